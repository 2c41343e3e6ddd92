/*
 * Copies text to the Android system clipboard. The clipboard manager is fetched through the
 * current top activity on the first call and then kept in a static property that every instance
 * shares.
 */
using GarreRia.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace GarreRia.Droid.Services
{
    public class ClipboardService : IClipboardService
    {
        public static Android.Content.ClipboardManager AndroidClipboardManager { get; private set; }
        public void CopyToClipboard(string text)
        {
            // The first copy needs a live top activity to resolve the manager. Later copies reuse
            // the cached one without touching the activity.
            if (AndroidClipboardManager == null)
            {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                var activity = mvxCurrentTopActivity.Activity;
                AndroidClipboardManager = (Android.Content.ClipboardManager)activity.GetSystemService(Android.Content.Context.ClipboardService);
            }
            AndroidClipboardManager.Text = text;
        }
    }
}
