/*
 * Presents the password-change screen from ModifyPasswordLayout in portrait orientation, bound to
 * ModifyPasswordViewModel. Only OnCreate is overridden, so the screen does nothing when it starts
 * or stops.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using SeldeDor.Droid;
using Android.Content.PM;

namespace GarreRia.Droid.Activities
{
    /// <summary>
    /// Portrait lock means a device rotation does not recreate the activity and rebuild its binding
    /// set.
    /// </summary>
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ModifyPasswordActivity : BaseActivity<ModifyPasswordViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.ModifyPasswordLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // No extra bindings; the layout's bindings are applied after base.OnCreate so the
            // views already exist.
            var bindingSet = this.CreateBindingSet<ModifyPasswordActivity, ModifyPasswordViewModel>();
            bindingSet.Apply();
        }
    }
}
