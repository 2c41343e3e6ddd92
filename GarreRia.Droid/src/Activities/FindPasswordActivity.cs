/*
 * Shows the find-password screen from its layout. The binding set created here is applied without
 * adding any bindings, after the base activity's own setup has run.
 */
using Android.App;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class FindPasswordActivity : BaseActivity<FindPasswordViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_find_password;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var set = this.CreateBindingSet<FindPasswordActivity, FindPasswordViewModel>();
            set.Apply();
        }
    }
}
