/*
 * Hosts the change-email screen, inflating ChangeEmailLayout in portrait orientation and binding
 * it to ChangeEmailViewModel. Its one binding in code shows the progress view exactly while IsBusy
 * is true, matching the email-binding screen. The view model's busy state is therefore the single
 * switch for the spinner.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using Android.Content.PM;
using SeldeDor.Droid;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangeEmailActivity : BaseActivity<ChangeEmailViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.ChangeEmailLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The binding set is typed to this activity and its view model, so the IsBusy path is
            // checked at compile time.
            var bindingSet = this.CreateBindingSet<ChangeEmailActivity, ChangeEmailViewModel>();
            // The progress indicator is visible exactly while the view model reports IsBusy.
            bindingSet.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            bindingSet.Apply();
        }
    }
}
