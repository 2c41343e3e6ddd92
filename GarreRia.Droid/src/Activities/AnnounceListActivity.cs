/*
 * Shows the announcement list screen in portrait orientation from AnnounceListLayout, bound to
 * AnnounceListViewModel. The binding set adds nothing in code. On the first OnStart it runs the
 * view model's load command, and later starts skip the load because the IsInitialized flag is kept
 * on the view model.
 */
using Android.Support.V7.Widget;
using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using GarreRia.Models;
using GarreRia.Droid.Controls;
using Android.Content.PM;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AnnounceListActivity : BaseActivity<AnnounceListViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.AnnounceListLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<AnnounceListActivity, AnnounceListViewModel>();
            bindingSet.Apply();
        }
        protected override void OnStart()
        {
            // base.OnStart runs before the check, so the base start handling happens on every
            // start, including those that skip the load.
            base.OnStart();
            // The flag is set before the load starts, so a quick stop and start while loading does
            // not begin a second load.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;
            ViewModel.LoadDataCommand.Execute();
        }
    }
}
