/*
 * A text view that, when clicked, runs the Clicked command with an integer parsed from its Tag.
 * Clicks do nothing while the text is empty or equals the one excluded label. Constructors that
 * take attributes also centre the text.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace GarreRia.Droid.Controls
{
    public class OddsTextView : TextView
    {
        private ICommand _Clicked;

        public ICommand Clicked
        {
            get { return _Clicked; }
            set { _Clicked = value; }
        }

        /// <summary>
        /// This constructor keeps the default gravity, unlike the attribute constructors.
        /// </summary>
        public OddsTextView(Context context) : base(context)
        {
            Click += HandleOnClick;
        }

        public OddsTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.Gravity = GravityFlags.Center;
            Click += HandleOnClick;
        }

        public OddsTextView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            this.Gravity = GravityFlags.Center;
            Click += HandleOnClick;
        }

        public OddsTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.Gravity = GravityFlags.Center;
            Click += HandleOnClick;
        }

        public void HandleOnClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.Text) && this.Text != "关闭")
            {
                // Tag must hold an integer's text, so a Tag of "3" passes 3; a null Tag or
                // non-numeric text throws here.
                Clicked?.Execute(int.Parse(this.Tag.ToString()));
            }
        }
    }
}
