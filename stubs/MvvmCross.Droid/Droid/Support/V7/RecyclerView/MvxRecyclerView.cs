// Stand-in of MvvmCross 5.1's bindable recycler view (MvvmCross.Droid.Support.V7.RecyclerView) for building GarreRia off-device: plain, members that the project calls only; properties keep what is set.
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public class MvxRecyclerView : global::Android.Support.V7.Widget.RecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public IEnumerable ItemsSource { get; set; }

        public int ItemTemplateId { get; set; }

        public ICommand ItemClick { get; set; }
    }
}
