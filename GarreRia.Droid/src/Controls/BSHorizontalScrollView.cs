/*
 * Turns a horizontal scroll view into a page-snapping pager, with the current page origin kept in
 * _BaseScrollX. Each layout scrolls fully right and sets the origin to one view width. When the
 * finger lifts, OnTouchEvent measures how far the drag moved from that origin. It then either
 * snaps back or moves one whole width left or right, shifting the origin to match. Touches are not
 * consumed at all unless IsScrollEnable is set.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarreRia.Droid.Controls
{
    public class BSHorizontalScrollView : HorizontalScrollView
    {
        /// <summary>
        /// Drag threshold in pixels: a release more than 200 px past the page origin in either
        /// direction changes page, and anything within it snaps back.
        /// </summary>
        private int _ScrollX = 200;

        private int _BaseScrollX { get; set; }

        private int _ScreenWidth { get; set; }

        private int _ScreenHeight { get; set; }

        public bool IsScrollEnable { get; set; }

        public BSHorizontalScrollView(Context context) :
            base(context)
        { }

        public BSHorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        { }

        public BSHorizontalScrollView(Context context, IAttributeSet attrs) :
            base(context, attrs)
        { }

        public BSHorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        { }
        
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            this.FullScroll(FocusSearchDirection.Right);
            // Each layout pass resets the page origin to one view width, so a page change made by
            // dragging does not survive a new layout.
            _BaseScrollX = this.Width;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            MotionEventActions action = e.Action;

            if (IsScrollEnable)
            {

                if (action == MotionEventActions.Up)
                {
                    int overScrollWidth = GetBaseScrollX();
                    // Example with width 1080 and origin 1080: releasing at ScrollX 1380 gives an
                    // offset of 300, above 200, so it scrolls to 2160 and the origin becomes 2160;
                    // releasing at 1180 gives 100 and snaps back to 1080.
                    if (overScrollWidth > _ScrollX)
                    {
                        BaseSmoothScrollTo(this.Width);
                        // The scroll target is computed before the origin moves, because
                        // BaseSmoothScrollTo adds the current origin.
                        _BaseScrollX += this.Width;
                    }
                    else if (overScrollWidth > 0)
                    {
                        BaseSmoothScrollTo(0);
                    }
                    else if (overScrollWidth > -_ScrollX)
                    {
                        BaseSmoothScrollTo(0);
                    }
                    else
                    {
                        BaseSmoothScrollTo(-this.Width);
                        _BaseScrollX -= this.Width;
                    }
                    return true;
                }

                // Down and Move go to normal scrolling, so the content follows the finger until
                // release.
                return base.OnTouchEvent(e);
            }
            else
            {
                // Returning false when disabled means the view does not consume the gesture.
                return false;
            }
        }

        private int GetBaseScrollX()
        {
            // Negative when the content sits left of the page origin.
            return this.ScrollX - _BaseScrollX;
        }

        private void BaseSmoothScrollTo(int x)
        {
            this.SmoothScrollTo(x + _BaseScrollX, 0);
        }
    }
}
