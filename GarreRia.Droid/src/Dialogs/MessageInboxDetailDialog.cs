/*
 * Presents the dialog_message_inbox_detail layout in a centered dialog with no title bar, bound to
 * a MessageInboxDetailViewModel. OnCreateDialog binds and inflates the layout, lets the confirm
 * button or a touch outside close the dialog, and stores the dialog in the inherited _Dialog field
 * before returning it.
 */
using System;

using Android.OS;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Support.V4.App;
using Android.Widget;
using Android.Support.Design.Widget;

using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform;

using GarreRia.Droid.Extensions;
using GarreRia.Models;
using GarreRia.ViewModels;
using MvvmCross.Binding.Droid.Target;
using Android.Graphics.Drawables;
using Android.Text.Method;

namespace GarreRia.Droid.Dialogs
{
    public class MessageInboxDetailDialog:BaseDialogFragment<MessageInboxDetailViewModel>
    {
        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            // The binding context must be set first so that bindings in the inflated layout find
            // the view model.
            EnsureBindingContextSet (savedInstanceState);
            _Dialog = new Dialog (Activity, Resource.Style.DialogFragmentNoFloating);
            
            var view = this.BindingInflate (GarreRia.Droid.Resource.Layout.dialog_message_inbox_detail, null);
            var confirmButton = view.FindViewById<Button> (Resource.Id.confirm_button);
        
            confirmButton.Click+= (object sender, EventArgs e) => {
                _Dialog.Cancel ();
            };

            // Feature requests take effect only before SetContentView.
            _Dialog.RequestWindowFeature ((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView (view);
            _Dialog.SetCanceledOnTouchOutside (true);
           
            // The centered gravity applies only once the edited attributes are assigned back to
            // the window.
            var window = _Dialog.Window;
            var wlp = window.Attributes;
            wlp.Gravity = GravityFlags.Center;
            window.Attributes = wlp;
            return _Dialog;
        }
    }
}
