// Stand-in of MvvmCross 5.1's list item views and adapter interfaces (MvvmCross.Binding.Droid.Views) for building GarreRia off-device: plain, members that the project calls only.
using System.Collections;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Platform.Core;

namespace MvvmCross.Binding.Droid.Views
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    /// <summary>
    /// A list row: the view inflated from its template, bound to its item as data context.
    /// </summary>
    public interface IMvxListItemView : IMvxDataConsumer
    {
        View Content { get; }

        int TemplateId { get; }
    }

    /// <summary>
    /// The adapter of an MvxListView: the items and the row template.
    /// </summary>
    public interface IMvxAdapter : ISpinnerAdapter, IListAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }
    }

    /// <summary>
    /// A row is not itself a view: it wraps the view inflated from the template (Content) and
    /// holds the binding context of the row.
    /// </summary>
    public class MvxListItemView : Java.Lang.Object, IMvxListItemView, IMvxBindingContextOwner
    {
        public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            TemplateId = templateId;
            BindingContext = new MvxAndroidBindingContext(layoutInflaterHolder, dataContext);
            var inflater = layoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(context);
            Content = inflater.Inflate(templateId, parent, false);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext.DataContext; }
            set { BindingContext.DataContext = value; }
        }

        public View Content { get; set; }

        public int TemplateId { get; }
    }

    public static class MvxAttributeHelpers
    {
        /// <summary>
        /// Layout attributes are not read off-device, so no MvxItemTemplate is found: 0.
        /// </summary>
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs)
        {
            return 0;
        }
    }
}
