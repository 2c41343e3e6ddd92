/*
 * Shows the form for adding a bank card, with spinners for bank name, province, city and district
 * that all use the same item and drop-down layouts. On the first start for a view model, it asks
 * the view model to load the bank list and the provinces. The view model's busy flag drives the
 * progress indicator.
 */
using Android.App;
using GarreRia.Droid.Controls;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using SeldeDor.Droid;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NewBankCardActivity : BaseActivity<NewBankCardViewModel>
    {
        protected override int _ResourceId => Resource.Layout.activity_new_bank_card;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var bankNameSpinner = FindViewById<CustomMvxSpinner>(Resource.Id.bankNameSpinner);
            bankNameSpinner.ItemTemplateId         = Resource.Layout.item_spinner_view;
            bankNameSpinner.DropDownItemTemplateId = Resource.Layout.item_spinner_drop_view;

            var provinceSpinner = FindViewById<CustomMvxSpinner>(Resource.Id.provinceSpinner);
            provinceSpinner.ItemTemplateId         = Resource.Layout.item_spinner_view;
            provinceSpinner.DropDownItemTemplateId = Resource.Layout.item_spinner_drop_view;

            var citySpinner = FindViewById<CustomMvxSpinner>(Resource.Id.citySpinner);
            citySpinner.ItemTemplateId         = Resource.Layout.item_spinner_view;
            citySpinner.DropDownItemTemplateId = Resource.Layout.item_spinner_drop_view;

            var districtSpinner = FindViewById<CustomMvxSpinner>(Resource.Id.districtSpinner);
            districtSpinner.ItemTemplateId         = Resource.Layout.item_spinner_view;
            districtSpinner.DropDownItemTemplateId = Resource.Layout.item_spinner_drop_view;

            var set = this.CreateBindingSet<NewBankCardActivity, NewBankCardViewModel>();
            set.Bind<BindableProgress>(_BindableProgress).For(x => x.Visible).To(vm => vm.IsBusy);
            set.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // OnStart runs each time the screen becomes visible again, so this flag keeps the bank
            // and province lists from loading more than once for each view model.
            if (ViewModel.IsInitialized)
            {
                return;
            }

            // The flag is set before the commands run, so it is already true while they execute.
            ViewModel.IsInitialized = true;
            ViewModel.GetBankListCommand.Execute();
            ViewModel.GetProvincesCommand.Execute();
        }
    }
}
