using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace GarreRia.Droid
{
    /// <summary>
    /// Tints the status bar of an activity. It is called right after base.OnCreate; a later call
    /// replaces the colour of an earlier one.
    /// </summary>
    public static class StatusBarUtil
    {
        /// <summary>
        /// The status bar colour can be set from Lollipop (API 21) on; before that the bar keeps
        /// the colour of the theme.
        /// </summary>
        public static void SetColor(Activity activity, Color color)
        {
            if ((int)Build.VERSION.SdkInt < 21)
                return;

            var window = activity.Window;
            // The window paints the bar itself only when the bar is not translucent and the window
            // draws the system bar backgrounds.
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            window.SetStatusBarColor(color);
        }
    }
}
