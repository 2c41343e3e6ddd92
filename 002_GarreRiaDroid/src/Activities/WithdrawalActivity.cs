using Android.App;
using Android.Widget;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using GarreRia.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using GarreRia.Models;
using Android.Content.PM;
using GarreRia.Droid.Dialogs;

namespace GarreRia.Droid.Activities
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WithdrawalActivity : BaseActivity<WithdrawalViewModel>
    {
        protected override int _ResourceId
        {
            get
            {
                return Resource.Layout.WithdrawalLayout;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var bindingSet = this.CreateBindingSet<WithdrawalActivity, WithdrawalViewModel>();
            bindingSet.Apply();
        }
        protected override void OnStart()
        {
            base.OnStart();
            // OnStart runs again each time the screen returns to the foreground, so this flag
            // keeps the data load, the balance refresh and the dialog handler to a single run.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.LoadDataCommand.Execute();
            ViewModel.RefreshBalanceCommand.Execute();
            ViewModel.IsInitialized = true;
            // The handler is attached only once, because of the flag above; attaching it on each
            // start would open several bank-card dialogs for a single request.
            ViewModel.ShowDialog += () =>
            {
                var dialog = new SelectBankCardDialog()
                {
                    DataContext = ViewModel.SelectBankCard,
                };
                dialog.Show(SupportFragmentManager.BeginTransaction(), "SelectBankCardDialog");
            };
        }
    }
}
