/*
 * Builds a centered modal with no title bar from the dialog_alert layout, bound through MvvmCross
 * to an AlertDialogViewModel. Show adds the fragment through a fragment transaction, which leads
 * to OnCreateDialog. OnCreateDialog binds and inflates the layout, makes both buttons cancel the
 * dialog, and then sets the window's features and gravity.
 */
using System;

using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
using Android.Support.Design.Widget;
using Android.App;

using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;

using GarreRia.Droid.Extensions;
using MvvmCross.Platform;
using GarreRia.ViewModels;

namespace GarreRia.Droid.Dialogs
{
    public class AlertDialog : MvxDialogFragment<AlertDialogViewModel>
    {
        /// <summary>
        /// Kept so the button handlers created in OnCreateDialog cancel the same dialog instance
        /// that was returned.
        /// </summary>
        private Dialog _Dialog;

        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            // The binding context must exist before BindingInflate, which uses it to attach the
            // layout's bindings to the view model.
            EnsureBindingContextSet (savedInstanceState);
            _Dialog = new Dialog (Activity, Resource.Style.DialogFragmentNoFloating);

            var view = this.BindingInflate (GarreRia.Droid.Resource.Layout.dialog_alert, null);
            var layoutCancelButton = view.FindViewById<View> (Resource.Id.popup_dialog_layout_cancel_button);
            var layoutConfirmButton = view.FindViewById<View> (Resource.Id.popup_dialog_layout_confirm_button);

            // Both buttons only cancel the dialog; neither handler calls the view model.
            layoutCancelButton.Click += (sender, e) => {
                _Dialog.Cancel ();
            };

            layoutConfirmButton.Click += (sender, e) => {
                _Dialog.Cancel ();
            };

            // Must run before SetContentView, because Android rejects window feature requests once
            // content is set.
            _Dialog.RequestWindowFeature ((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView (view);
            _Dialog.SetCanceledOnTouchOutside (true);

            // The attributes are edited and then assigned back, because the window applies the new
            // gravity only on that assignment.
            var window = _Dialog.Window;
            var wlp = window.Attributes;
            wlp.Gravity = GravityFlags.Center;
            window.Attributes = wlp;
            return _Dialog;
        }

        public override void Show (Android.Support.V4.App.FragmentManager manager, string tag)
        {
            // Adds the fragment with its own transaction instead of the base Show. If Commit
            // throws, for example after the activity has saved its state, the exception is only
            // traced and the dialog does not appear.
            try {
                var transaction = manager.BeginTransaction ();
                transaction.Add (this, tag);
                transaction.Commit ();
            } catch (Exception e) {
                Mvx.Trace ("ABSDIALOGFRAG", "Exception", e);
                //Just incase commit() is called when the activity is going bye bye
            }
        }
    }
}
