/*
 * Shows the top-speed pay detail screen from its layout. The binding set created here is applied
 * without adding any bindings, after the base activity's setup has run.
 */
using Android.App;
using Android.OS;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TopSpeedPayDetailActivity : BaseActivity<TopSpeedPayDetailViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_top_speed_pay_detail;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var set = this.CreateBindingSet<TopSpeedPayDetailActivity, TopSpeedPayDetailViewModel>();
            set.Apply();
        }
    }
}
