/*
 * Shows the dialog_top_speed_alipay_guide layout in a centered dialog with no title bar, closed by
 * its confirm button or a touch outside. The class derives from the non-generic MvxDialogFragment
 * and keeps its own _Dialog field, so the confirm handler can cancel the same dialog that
 * OnCreateDialog returned.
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
    public class TopSpeedAlipayGuideDialog:MvxDialogFragment
    {
        private Dialog _Dialog;

        public override Dialog OnCreateDialog (Bundle savedInstanceState)
        {
            // The binding context must exist before inflation, because BindingInflate attaches the
            // layout's bindings through it.
            EnsureBindingContextSet (savedInstanceState);
            _Dialog = new Dialog (Activity, Resource.Style.DialogFragmentNoFloating);
            var view = this.BindingInflate (GarreRia.Droid.Resource.Layout.dialog_top_speed_alipay_guide, null);
            var confirmButton = view.FindViewById<Button> (Resource.Id.confirm_button);
        
            confirmButton.Click+= (object sender, EventArgs e) => {
                _Dialog.Cancel ();
            };
            // Must come before SetContentView, because Android rejects window feature requests
            // once content is set.
            _Dialog.RequestWindowFeature ((int)WindowFeatures.NoTitle);
            _Dialog.SetContentView (view);
            _Dialog.SetCanceledOnTouchOutside (true);
           
            // The centered gravity applies only once the edited attributes are set back on the
            // window.
            var window = _Dialog.Window;
            var wlp = window.Attributes;
            wlp.Gravity = GravityFlags.Center;
            window.Attributes = wlp;
            return _Dialog;
        }
    }
}
