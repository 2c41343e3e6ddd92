/*
 * Builds the reward dialog in OnCreateDialog. The binding context is ensured first so that
 * BindingInflate can bind the layout to the DataContext the caller set. The view then goes into an
 * untitled, centred dialog.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using GarreRia.ViewModels;

namespace GarreRia.Droid.Dialogs
{
    /// <summary>
    /// Shows the message of a successful reward claim; the confirm button closes it.
    /// </summary>
    public class FIFAActivityGetRewardDialog : BaseDialogFragment<FIFAActivityGetRewardViewModel>
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            EnsureBindingContextSet(savedInstanceState);
            _Dialog = new Dialog(Activity, Resource.Style.DialogFragmentNoFloating);

            var view = this.BindingInflate(Resource.Layout.dialog_fifa_activity_get_reward, null);
            var confirmButton = view.FindViewById<Button>(Resource.Id.confirm_button);

            confirmButton.Click += (object sender, EventArgs e) => {
                // Cancel closes the dialog the same way as a tap outside it.
                _Dialog.Cancel();
            };

            _Dialog.RequestWindowFeature((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView(view);
            _Dialog.SetCanceledOnTouchOutside(true);

            var window = _Dialog.Window;
            var wlp = window.Attributes;
            // Only the gravity changes; the other window attributes are written back as they were
            // read.
            wlp.Gravity = GravityFlags.Center;
            window.Attributes = wlp;
            return _Dialog;
        }
    }
}
