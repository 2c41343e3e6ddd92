/*
 * Lays out child views 0 to 8 as a 3×3 grid of square cells, each one third of the width wide. The
 * overlay drawing view at child index 9 is stretched over the whole group. The first layout hands
 * the circle array and the Verification command to that overlay, and later Verification
 * assignments are forwarded straight to it.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Droid.Controls
{
    public class GestureUnLockViewGroup : ViewGroup
    {
        /// <summary>
        /// Each circle is inset from its cell by one sixth of the cell width on every side.
        /// </summary>
        const int BaseNum = 6; 

        private IMvxCommand _Verification;

        private GestureUnLockDrawline _Drawline;

        /// <summary>
        /// The setter forwards to the overlay only after the first layout has captured it; a value
        /// set earlier is handed over during that layout.
        /// </summary>
        public IMvxCommand Verification
        {
            get { return _Verification; }
            set
            {
                _Verification = value;

                if (_Drawline != null)
                {
                    _Drawline.Verification = this._Verification;
                }
            }
        }

        public GestureUnLockViewGroup(Context context) : base(context) { }

        public GestureUnLockViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public GestureUnLockViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public GestureUnLockViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        /// <summary>
        /// Works only after the first layout, since _Drawline is assigned there.
        /// </summary>
        public void UnInitCircles()
        {
            _Drawline.UnInitCircles();
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int pWith = this.Width / 3;
            GestureUnLockView[] circle = new GestureUnLockView[9];

            for (int i = 0; i < 9; i++)
            {
                int row = i / 3;
                int column = i % 3;
                View childView = this.GetChildAt(i);
                // Example with width 900: cells are 300 wide and the inset is 50, so child 4 (row
                // 1, column 1) spans 350 to 550 on both axes.
                childView.Layout(
                    column * pWith + pWith / BaseNum,
                    row * pWith + pWith / BaseNum,
                    column * pWith + pWith - pWith / BaseNum,
                    row * pWith + pWith - pWith / BaseNum);
                // A child that is not a GestureUnLockView becomes a null entry in the array.
                circle[i] = childView as GestureUnLockView;
            }

            View drawline = this.GetChildAt(9);
            drawline.Layout(0, 0, this.Width, this.Height);
            // The overlay and circle array are captured once; later layouts move the children but
            // keep the first array.
            if (_Drawline == null)
            {
                _Drawline = drawline as GestureUnLockDrawline;
                _Drawline.Verification = this.Verification;
                _Drawline.Circles = circle;
            }
        }
    }
}
