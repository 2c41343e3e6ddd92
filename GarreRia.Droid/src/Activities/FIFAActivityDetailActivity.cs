/*
 * Shows the detail page of the prize-pool promotion, with a progress overlay while its view model
 * is busy. OnCreate binds the layout. OnStart then attaches, once per view model, a handler that
 * opens the reward dialog each time the view model raises ShowActivityGetRewardDialog.
 */
using Android.App;
using Android.OS;
using GarreRia.ViewModels;
using GarreRia.Droid.Dialogs;
using MvvmCross.Binding.BindingContext;
using Android.Content.PM;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FIFAActivityDetailActivity : BaseActivity<FIFAActivityDetailViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.activity_fifa_activity_detail;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<FIFAActivityDetailActivity, FIFAActivityDetailViewModel>();
            // The progress overlay is visible exactly while IsBusy is true.
            bindingSet.Bind(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            bindingSet.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Attached once per view model, so coming back to the screen does not open the reward
            // dialog twice.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.IsInitialized = true;
            // Each raise builds a new dialog on whatever DialogViewModel holds at that moment, and
            // shows it under its class name as the fragment tag.
            ViewModel.ShowActivityGetRewardDialog += () =>
            {
                var dialog = new FIFAActivityGetRewardDialog
                {
                    DataContext = ViewModel.DialogViewModel,
                };
                dialog.Show(SupportFragmentManager.BeginTransaction(), nameof(FIFAActivityGetRewardDialog));
            };
        }
    }
}
