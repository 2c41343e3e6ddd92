/*
 * Shows a parlay statement detail screen; its own code only creates and applies an empty binding
 * set over the base activity.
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

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ParlayStatementDetailActivity : BaseActivity<ParlayStatementDetailViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.ParlayStatementDetailLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<ParlayStatementDetailActivity, ParlayStatementDetailViewModel>();
            // The set declares no bindings here, so Apply adds nothing beyond what the layout
            // itself binds.
            bindingSet.Apply();
        }
    }
}
