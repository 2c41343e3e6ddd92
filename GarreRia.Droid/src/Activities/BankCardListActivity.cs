/*
 * Hosts the bank card list screen and ties the shared progress indicator to the view model's
 * IsBusy flag. The first OnStart runs the data load once. Between OnStart and OnStop, each
 * ShowDialog event from the view model opens an alert dialog bound to DialogViewModel.
 */
namespace GarreRia.Droid.Activities
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using GarreRia.Droid.Dialogs;
    using GarreRia.ViewModels;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Droid.Support.V4;

    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class BankCardListActivity : BaseActivity<BankCardListViewModel>
    {
		protected override int _ResourceId => Resource.Layout.activity_bank_card_list;
		
		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

			var sideMenuButton = FindViewById<ImageView>(Resource.Id.menu_side_iv_menu_button);
			// The side menu button is optional in the layout. When present, it is made visible and
			// starts adding a new bank card.
			if (sideMenuButton != null)
			{
				sideMenuButton.Visibility = ViewStates.Visible;
				sideMenuButton.Click += (sender, e) =>
				{
					ViewModel.NewBankCardCommand.Execute();
				};
			}

			var bindingSet = this.CreateBindingSet<BankCardListActivity, BankCardListViewModel>();
            bindingSet.Bind(_BindableProgress)
                .For(x=>x.Visible)
                .To(vm => vm.IsBusy);
            bindingSet.Apply();
        }

		protected override void OnStart()
		{
			base.OnStart();

			// Guards the first load so it runs once, not on every OnStart.
			if (!ViewModel.IsInitialized)
			{
				ViewModel.IsInitialized = true;

				ViewModel.LoadDataCommand.Execute();
			}

			ViewModel.ShowDialog += OnShowDialog;
		}

		protected override void OnStop()
		{
			// This pairs with the subscription in OnStart, so each start adds exactly one handler
			// and a stopped activity receives no dialog requests.
			ViewModel.ShowDialog -= OnShowDialog;
			base.OnStop();
		}

		private void OnShowDialog()
		{
			var dialog = new Dialogs.AlertDialog { DataContext = ViewModel.DialogViewModel };
			dialog.Show(SupportFragmentManager.BeginTransaction(), "AlertDialog");
		}
    }
}
