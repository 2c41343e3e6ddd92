/*
 * Shows the change-phone screen from its layout and, after the base activity has set itself up,
 * binds the progress indicator's visibility to the bound view model's busy flag.
 */
using Android.App;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ChangePhoneActivity : BaseActivity<ChangePhoneViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_change_phone;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var set = this.CreateBindingSet<ChangePhoneActivity, BindPhoneViewModel>();
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            set.Apply();
        }
    }
}
