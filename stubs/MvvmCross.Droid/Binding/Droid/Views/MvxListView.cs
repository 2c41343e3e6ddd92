// Stand-in of MvvmCross 5.1's bindable list controls (MvvmCross.Binding.Droid.Views) for building GarreRia off-device: plain, members that the project calls only; properties keep what is set.
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>
    /// A list whose items and row template live in its IMvxAdapter (an MvxAdapter unless one is
    /// given).
    /// </summary>
    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs)
            : this(context, attrs, new MvxAdapter(context))
        {
        }

        /// <summary>
        /// With a null adapter the subclass sets its own.
        /// </summary>
        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter)
            : base(context, attrs)
        {
            if (adapter != null)
                Adapter = adapter;
        }

        /// <summary>
        /// A new adapter takes over the items and row template of the one it replaces, so a
        /// template set on the list before the adapter still applies.
        /// </summary>
        public new IMvxAdapter Adapter
        {
            get { return base.Adapter as IMvxAdapter; }
            set
            {
                var existing = Adapter;
                if (existing == value)
                    return;
                if (existing != null && value != null)
                {
                    value.ItemTemplateId = existing.ItemTemplateId;
                    value.ItemsSource = existing.ItemsSource;
                }
                base.Adapter = value;
            }
        }

        public IEnumerable ItemsSource
        {
            get { return Adapter?.ItemsSource; }
            set
            {
                if (Adapter != null)
                    Adapter.ItemsSource = value;
            }
        }

        public int ItemTemplateId
        {
            get { return Adapter?.ItemTemplateId ?? 0; }
            set
            {
                if (Adapter != null)
                    Adapter.ItemTemplateId = value;
            }
        }

        public ICommand ItemClick { get; set; }
    }

    public class MvxExpandableListView : ExpandableListView
    {
        public MvxExpandableListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public MvxExpandableListView(Context context, IAttributeSet attrs, MvxExpandableListAdapter adapter)
            : base(context, attrs)
        {
            if (adapter != null)
                SetAdapter(adapter);
        }

        public ICommand ItemClick { get; set; }
    }

    public class MvxSpinner : Spinner
    {
        public MvxSpinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public IEnumerable ItemsSource { get; set; }

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }
    }

    public class MvxGridView : GridView
    {
        public MvxGridView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public IEnumerable ItemsSource { get; set; }

        public int ItemTemplateId { get; set; }

        public ICommand ItemClick { get; set; }
    }
}
