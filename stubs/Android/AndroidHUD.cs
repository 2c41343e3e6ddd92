// Stand-in of AndroidHUD (progress and message overlays) for building GarreRia off-device: plain, members that the project calls only; each overlay writes one line to standard output.
using System;
using Android.App;
using Android.Content;

namespace AndroidHUD
{
    public enum MaskType
    {
        Black = 3,
    }

    /// <summary>
    /// One overlay at a time. A progress overlay stays as CurrentDialog until dismissed; a
    /// message overlay replaces it and is taken as gone at once (its time-out is not waited for).
    /// </summary>
    public class AndHUD
    {
        private readonly object _Lock = new object();

        public static AndHUD Shared { get; } = new AndHUD();

        public Dialog CurrentDialog { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            lock (_Lock)
            {
                Close();
                Console.WriteLine("[Android] HUD progress: " + status);
                CurrentDialog = new Dialog(context, 0) { IsShowing = true };
            }
        }

        public void ShowToast(Context context, string status, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, bool centered = true, Action clickCallback = null, Action cancelCallback = null)
        {
            ShowMessage("HUD toast", status);
        }

        public void ShowError(Context context, string status = null, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            ShowMessage("HUD error", status);
        }

        public void ShowSuccess(Context context, string status = null, MaskType maskType = MaskType.Black, TimeSpan? timeout = null, Action clickCallback = null, Action cancelCallback = null)
        {
            ShowMessage("HUD success", status);
        }

        public void Dismiss(Context context = null)
        {
            lock (_Lock)
            {
                Close();
            }
        }

        private void ShowMessage(string kind, string status)
        {
            lock (_Lock)
            {
                Close();
                Console.WriteLine("[Android] " + kind + ": " + status);
            }
        }

        private void Close()
        {
            CurrentDialog?.Dismiss();
            CurrentDialog = null;
        }
    }
}
