/*
 * Third-party bank payment page. It loads the bank list, defaults to the first bank, and lets the
 * user pick another in a SelectBankDialogViewModel; the base commit then sends BankCode in the
 * payment URL. The dialog's ItemSelectedCommand calls back into this class, which updates both its
 * own selection and the dialog's. Loading fetches the banks first and then runs the base load,
 * which copies the limits from PayData.
 */
using System;
using System.Threading.Tasks;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
	public class ThirdPayViewModel : BasePayViewModel
	{
		public ThirdPayViewModel (string title, IDataService dataService, IDeviceService deviceService, IDialogService dialogService, INetworkResetService resetService) 
			: base(dataService, deviceService, dialogService, resetService)
		{
			Title = title;
			_ActionId = "3";

			SelectBank = new SelectBankDialogViewModel ();
			SelectBank.ItemSelectedCommand = new MvxCommand<BankModel> (ExecuteItemSelectedCommand);
		}

		public Action ShowDialog { get; set; }

		//	银行选择(三方支付）
		public SelectBankDialogViewModel SelectBank { get; set; }

		//	银行列表(三方支付）
		private System.Collections.Generic.List<BankModel> _BankItems;

		//	手动选中(三方支付）
		private BankModel _SelectedItem;

		/// <summary>
		/// Copies the chosen bank's code and name into bound properties. A null value changes the
		/// selection but keeps the previous code and name, and no change notice is raised for
		/// SelectedItem itself.
		/// </summary>
		public BankModel SelectedItem {
			get { return _SelectedItem; }
			set { 
				_SelectedItem = value;
				if (_SelectedItem != null)
				{
					BankCode = _SelectedItem.BankCode;
					BankName = _SelectedItem.BankName;
				}
			}
		}

		private string _BankName;

		public string BankName {
			get { return _BankName; }
			set { 
				_BankName = value;
				RaisePropertyChanged (() => BankName);
			}
		}

		private IMvxCommand _OpenBankCommand;

		public IMvxCommand OpenBankCommand {
			get {
				return _OpenBankCommand ?? (_OpenBankCommand = new MvxCommand (ExecuteOpenBankCommand));
			}
		}

		private void ExecuteOpenBankCommand()
		{
			// Does nothing until a non-empty list has loaded; the view's ShowDialog callback must
			// also be set for the dialog to appear.
			if (_BankItems != null && _BankItems.Count > 0) {
				SelectBank.Items = _BankItems;
				SelectBank.SelectedItem = SelectedItem;
				if (ShowDialog != null) {
					ShowDialog ();
				}
			}
		}

		private void ExecuteItemSelectedCommand(BankModel model)
		{
			SelectedItem = model;
			SelectBank.SelectedItem = SelectedItem;
		}

		protected override async Task ExecuteLoadDataCommandAsync()
		{
			// Returns while a load is already running. The flag is cleared before the base load
			// runs, and the base load sets it again.
			if (IsLoading)
			{
				return;
			}

			IsInNormalStatus = IsLoading = true;

			var method = new GetThirdPayBankListMethod();

			var result = await _ResetService.Execute(method);

			IsInNormalStatus = IsLoading = false;


			if (result != null)
			{
				_BankItems = result.Items;
				if (_BankItems != null && _BankItems.Count > 0)
				{
					//	设置默认银行
					SelectedItem = _BankItems [0];
				}
			}

			await base.ExecuteLoadDataCommandAsync ();
		}
	}
}
