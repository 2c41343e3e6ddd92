/*
 * An ImageView that acts as one round point of a gesture pattern. X and Y give its centre in its
 * parent: a view at x 100 with width 60 reports X 130. OutterRadius is half its width. IsClicked
 * swaps between two drawables. Every constructor sets IsClicked to false, so the view always
 * starts with the drawable that setter picks for false rather than whatever the layout specified.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace GarreRia.Droid.Controls
{
    public class GestureUnLockView : ImageView
    {
        public int X => (int)(GetX() + Width / 2);

        public int Y => (int)(GetY() + Height / 2);

        private bool _IsClicked;
        public bool IsClicked
        {
            get => _IsClicked;
            set
            {
                _IsClicked = value;
                if (_IsClicked)
                    SetImageResource(Resource.Drawable.center_point_normal);
                else
                    SetImageResource(Resource.Drawable.center_point_down);
            }
        }

        public int OutterRadius => Width / 2;

        public GestureUnLockView(Context context) : base(context)
        {
            IsClicked = false;
        }

        public GestureUnLockView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            IsClicked = false;
        }

        public GestureUnLockView(Context context, IAttributeSet attrs, int defStyleAttr) 
            : base(context, attrs, defStyleAttr)
        {
            IsClicked = false;
        }

        public GestureUnLockView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) 
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            IsClicked = false;
        }
    }
}
