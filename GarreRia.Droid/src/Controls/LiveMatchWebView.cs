/*
 * A WebView whose height always follows its width at a fixed ratio. OnMeasure keeps the width it
 * was offered and sets the height to 0.62 times that width, so 1000px wide gives 620px high. The
 * height offered by the parent is ignored.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;

namespace GarreRia.Droid.Controls
{
    public class LiveMatchWebView : WebView
    {
        private float _ScaleFactor = 0.62f;

        public LiveMatchWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            int width = MeasureSpec.GetSize(widthMeasureSpec);
            var widthMode = MeasureSpec.GetMode(widthMeasureSpec);

            int height = MeasureSpec.GetSize(heightMeasureSpec);
            var heightMode = MeasureSpec.GetMode(heightMeasureSpec);

            SetMeasuredDimension(width, (int) (width * _ScaleFactor));
		}
    }
}
