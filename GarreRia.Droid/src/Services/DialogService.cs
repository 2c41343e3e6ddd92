/*
 * Shows short AndHUD messages over the current top activity. Each of the four methods posts its
 * work to the main looper, so it can be called from any thread. Each closes any HUD dialog that is
 * already showing, so messages replace one another rather than stacking. Each then shows a
 * two-second message with a black mask. The methods differ only in the AndHUD call they make. If
 * there is no top activity when the posted work runs, the message is dropped without notice.
 */
using System;
using AndroidHUD;
using GarreRia.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace GarreRia.Droid.Services
{
    public class DialogService : IDialogService
    {
        public void Toast(string message)
        {
            // The activity is resolved inside the posted lambda. It is therefore the one on top
            // when the main thread runs the work, not when Toast was called.
            var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(() => {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                if (mvxCurrentTopActivity != null)
                {
                    var activity = mvxCurrentTopActivity.Activity;
                    if (activity != null)
                    {
                        var dialog = AndHUD.Shared.CurrentDialog;
                        // IsShowing is checked so that a dialog already dismissed is not dismissed
                        // again.
                        if (dialog != null && dialog.IsShowing)
                        {
                            dialog.Dismiss();
                        }

                        // TimeSpan.FromSeconds(2) sets how long the toast stays before AndHUD
                        // hides it.
                        AndHUD.Shared.ShowToast(activity, message, MaskType.Black, TimeSpan.FromSeconds(2));
                    }
                }
            });
        }

        public void ToastError(string message)
        {
            var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(() => {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                if (mvxCurrentTopActivity != null)
                {
                    var activity = mvxCurrentTopActivity.Activity;
                    if (activity != null)
                    {
                        var dialog = AndHUD.Shared.CurrentDialog;
                        if (dialog != null && dialog.IsShowing)
                        {
                            dialog.Dismiss();
                        }

                        // ShowError is the only call that differs from Toast.
                        AndHUD.Shared.ShowError(activity, message, MaskType.Black, TimeSpan.FromSeconds(2));
                    }
                }
            });
        }

        public void ToastInNetwork(string message)
        {
            var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(() => {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                if (mvxCurrentTopActivity != null)
                {
                    var activity = mvxCurrentTopActivity.Activity;
                    if (activity != null)
                    {
                        var dialog = AndHUD.Shared.CurrentDialog;
                        if (dialog != null && dialog.IsShowing)
                        {
                            dialog.Dismiss();
                        }

                        // This is the same as Toast except for the extra false argument passed to
                        // ShowToast.
                        AndHUD.Shared.ShowToast(activity, message, MaskType.Black, TimeSpan.FromSeconds(2), false);
                    }
                }
            });
        }

        public void ToastSuccess(string message)
        {
            var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            handler.Post(() => {
                var mvxCurrentTopActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
                if (mvxCurrentTopActivity != null)
                {
                    var activity = mvxCurrentTopActivity.Activity;
                    if (activity != null)
                    {
                        var dialog = AndHUD.Shared.CurrentDialog;
                        if (dialog != null && dialog.IsShowing)
                        {
                            dialog.Dismiss();
                        }

                        // ShowSuccess is the only call that differs from Toast.
                        AndHUD.Shared.ShowSuccess(activity, message, MaskType.Black, TimeSpan.FromSeconds(2));
                    }
                }
            });
        }
    }
}
