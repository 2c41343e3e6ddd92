/*
 * Shows the transfer screen with from and to spinners that share the same item and drop-down
 * layouts. On the first start for a view model, it asks the view model to refresh the balance.
 */
using Android.App;
using GarreRia.Droid.Controls;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class TransferActivity : BaseActivity<TransferViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_transfer;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var fromSpinner = FindViewById<CustomMvxSpinner>(Resource.Id.fromSpinner);
            fromSpinner.ItemTemplateId         = Resource.Layout.item_spinner_view;
            fromSpinner.DropDownItemTemplateId = Resource.Layout.item_spinner_drop_view;

            var toSpinner = FindViewById<CustomMvxSpinner>(Resource.Id.toSpinner);
            toSpinner.ItemTemplateId         = Resource.Layout.item_spinner_view;
            toSpinner.DropDownItemTemplateId = Resource.Layout.item_spinner_drop_view;

            var set = this.CreateBindingSet<TransferActivity, TransferViewModel>();
            set.Apply();
        }
        
        protected override void OnStart()
        {
            base.OnStart();

            // OnStart runs each time the screen becomes visible again, so this flag limits the
            // balance refresh to once for each view model.
            if (ViewModel.IsInitialized)
            {
                return;
            }

            ViewModel.IsInitialized = true;
            ViewModel.RefreshBalanceCommand.Execute();
        }
    }
}
