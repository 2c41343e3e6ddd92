// Stand-in of MvvmCross 5.1's list adapters (MvvmCross.Binding.Droid.Views) for building GarreRia off-device: plain, members that the project calls only; rows are list item views over the Android stand-in's empty views.
using System;
using System.Collections;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>
    /// Gives one row per item of ItemsSource, inflated from ItemTemplateId and bound to the item.
    /// </summary>
    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private IEnumerable _ItemsSource;

        public MvxAdapter(Context context)
            : this(context, new MvxAndroidBindingContext(new MvxLayoutInflaterHolder(() => context)))
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        protected MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected Context Context { get; }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public virtual IEnumerable ItemsSource
        {
            get { return _ItemsSource; }
            set
            {
                _ItemsSource = value;
                NotifyDataSetChanged();
            }
        }

        public virtual int ItemTemplateId { get; set; }

        public override int Count => ItemsSource?.Count() ?? 0;

        public virtual object GetRawItem(int position)
        {
            return ItemsSource?.ElementAt(position);
        }

        /// <summary>
        /// Items are not Java objects off-device: null.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent, ItemTemplateId);
        }

        protected virtual View GetView(int position, View convertView, ViewGroup parent, int templateId)
        {
            if (ItemsSource == null)
                return null;
            return GetBindableView(convertView, GetRawItem(position), parent, templateId);
        }

        /// <summary>
        /// Reuses convertView when it holds (in Tag) a row of the same template, else creates a
        /// row; then binds it to dataContext.
        /// </summary>
        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            var viewToUse = convertView?.Tag as IMvxListItemView;
            if (viewToUse == null || viewToUse.TemplateId != templateId)
            {
                viewToUse = CreateBindableView(dataContext, parent, templateId);
                viewToUse.Content.Tag = viewToUse;
            }
            BindBindableView(dataContext, viewToUse);
            return viewToUse.Content;
        }

        protected virtual IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new MvxListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        protected virtual void BindBindableView(object source, IMvxListItemView viewToUse)
        {
            viewToUse.DataContext = source;
        }
    }

    /// <summary>
    /// Groups are the items of ItemsSource and each group's children are its own items; group rows
    /// use GroupTemplateId and child rows ItemTemplateId.
    /// </summary>
    public class MvxExpandableListAdapter : MvxAdapter, IExpandableListAdapter
    {
        public MvxExpandableListAdapter(Context context)
            : base(context)
        {
        }

        public MvxExpandableListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
            : base(context, bindingContext)
        {
        }

        public int GroupTemplateId { get; set; }

        public int GroupCount => Count;

        public virtual int GetChildrenCount(int groupPosition)
        {
            return (GetRawGroup(groupPosition) as IEnumerable)?.Count() ?? 0;
        }

        public virtual Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public virtual object GetRawGroup(int groupPosition)
        {
            return GetRawItem(groupPosition);
        }

        public virtual object GetRawItem(int groupPosition, int position)
        {
            return (GetRawGroup(groupPosition) as IEnumerable)?.ElementAt(position);
        }

        public virtual View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawGroup(groupPosition), parent, GroupTemplateId);
        }

        public virtual View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawItem(groupPosition, childPosition), parent, ItemTemplateId);
        }

        public virtual void OnGroupExpanded(int groupPosition)
        {
        }

        public virtual void OnGroupCollapsed(int groupPosition)
        {
        }
    }
}
