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
            // The handler is attached on each start and detached on each stop, so only the
            // visible screen opens a single bank-card dialog for a request.
            ViewModel.ShowDialog += OnShowDialog;
            // OnStart runs again each time the screen returns to the foreground, so this flag
            // keeps the data load and the balance refresh to a single run.
            if (ViewModel.IsInitialized)
                return;
            ViewModel.LoadDataCommand.Execute();
            ViewModel.RefreshBalanceCommand.Execute();
            ViewModel.IsInitialized = true;
        }

        protected override void OnStop()
        {
            ViewModel.ShowDialog -= OnShowDialog;
            base.OnStop();
        }

        private void OnShowDialog()
        {
            var dialog = new SelectBankCardDialog()
            {
                DataContext = ViewModel.SelectBankCard,
            };
            dialog.Show(SupportFragmentManager.BeginTransaction(), "SelectBankCardDialog");
        }
    }
}
