/*
 * Caps the list's vertical overscroll at 100 density-independent pixels, converted once at
 * construction. The list can then be pulled past its ends by that distance, whatever limit the
 * framework passes in.
 */
using Android.Widget;
using Android.Content;
using Android.Util;
using MvvmCross.Binding.Droid.Views;

namespace GarreRia.Droid.Controls
{
    public class BounceListView : MvxListView
    {
        private const int MAX_OVERSCROLL_Y = 100;

        private int _NewMaxOverScrollY;

        public BounceListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public BounceListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
        {
            Init();
        }

        private void Init()
        {
            Android.Util.DisplayMetrics metrics = this.Resources.DisplayMetrics;
            float desity = metrics.Density;
            // Example: density 2.0 gives 200 pixels, and density 1.5 gives 150.
            _NewMaxOverScrollY = (int)(desity * MAX_OVERSCROLL_Y);
        }

        protected override bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
        {
            // The caller's maxOverScrollY is replaced, while the horizontal limit passes through
            // unchanged.
            return base.OverScrollBy(deltaX, deltaY, scrollX, scrollY, scrollRangeX, scrollRangeY, maxOverScrollX, _NewMaxOverScrollY, isTouchEvent);
        }
    }
}
