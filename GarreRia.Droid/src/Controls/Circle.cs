/*
 * Wraps an ImageView as a round point. X and Y give its centre in its parent, found by adding half
 * its size to its position. OutterRadius is half its width. Setting IsClicked swaps between two
 * drawables. Image must be assigned before any member is read.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarreRia.Droid.Controls
{
    public class Circle
    {
        public int X => (int)(Image.GetX() + Image.Width / 2);

        public int Y => (int)(Image.GetY() + Image.Height / 2);

        private bool _IsClicked;
        public bool IsClicked
        {
            get => _IsClicked;
            set
            {
                _IsClicked = value;
                if (_IsClicked)
                    Image.SetImageResource(Resource.Drawable.center_point_normal);
                else
                    Image.SetImageResource(Resource.Drawable.center_point_down);
            }
        }

		public int OutterRadius => Image.Width / 2;

        public ImageView Image { get; set; }
    }
}
