/*
 * Shows the find-password-by-phone screen from its layout. The binding set created here is applied
 * without adding any bindings, after the base activity's setup in base.OnCreate has run.
 */
using Android.App;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class FindPasswordByPhoneActivity : BaseActivity<FindPasswordByPhoneViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_find_password_by_phone;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            var set = this.CreateBindingSet<FindPasswordByPhoneActivity, FindPasswordByPhoneViewModel>();
            set.Apply();
        }
    }
}
