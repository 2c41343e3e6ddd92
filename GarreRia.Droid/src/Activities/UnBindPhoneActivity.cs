/*
 * Shows the phone-unbinding screen using the UnBindPhoneLayout resource and its view model.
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
using MvvmCross.Droid.Support.V4;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UnBindPhoneActivity : BaseActivity<UnBindPhoneViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.UnBindPhoneLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<UnBindPhoneActivity, UnBindPhoneViewModel>();
            // No bindings are declared on this set, so this screen's behavior comes from the
            // layout and base activity.
            bindingSet.Apply();
        }
    }
}
