/*
 * Shows the bank transfer details of a quick bank deposit so the user can copy each value. The
 * constructor reads TopSpeedPayData from the data service once, so it must be filled before this
 * page is created, and later changes to it are not shown. Four lazily built commands copy the
 * account holder name, account number, amount or remark to the clipboard, and each shows a success
 * toast.
 */
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using GarreRia.Methods;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
	public class TopSpeedPayDetailViewModel : BaseViewModel
	{
		private readonly IDialogService _DialogService;

		private readonly IClipboardService _ClipboardService;

		public TopSpeedPayDetailViewModel(IDataService dataService, IDialogService dialogService, IClipboardService clipboardService)
		{
			Title = "存款";

			_DialogService = dialogService;
			_ClipboardService = clipboardService;

			// Read only here; every field below is copied from this one record.
			var deposit = dataService.TopSpeedPayData;

			BankName = deposit.BankName;
			BankCode = deposit.BankCode;
			// The deposit record's account owner name goes into UserName, which the name copy
			// command uses.
			UserName = deposit.BankOwnerName;
			BankAccount = deposit.BankAccount;
			// Stored as text using the current culture's default number formatting, which is also
			// the exact text the amount copy puts on the clipboard.
			Amount = deposit.DepositAmount.ToString ();
			Address = deposit.BankAddress;
			Remark = deposit.Comments;
		}

		//	银行名称
		private string _BankName;

		public string BankName {
			get { return _BankName; }
			set { 
				_BankName = value;
				RaisePropertyChanged (() => BankName);
			}
		}

		//	银行代码
		private string _BankCode;

		public string BankCode {
			get { return _BankCode; }
			set { 
				_BankCode = value;
				RaisePropertyChanged (() => BankCode);
			}
		}

		//	开户姓名
		private string _UserName;

		public string UserName {
			get { return _UserName; }
			set { 
				_UserName = value;
				RaisePropertyChanged (() => UserName);
			}
		}

		//	转账账户
		private string _BankAccount;

		public string BankAccount {
			get { return _BankAccount; }
			set { 
				_BankAccount = value;
				RaisePropertyChanged (() => BankAccount);
			}
		}

		//	存款金额
		private string _Amount;

		public string Amount {
			get { return _Amount; }
			set { 
				_Amount = value;
				RaisePropertyChanged (() => Amount);
			}
		}

		//	开户地址
		private string _Address;

		public string Address {
			get { return _Address; }
			set { 
				_Address = value;
				RaisePropertyChanged (() => Address);
			}
		}

		//	认证码（附言）
		private string _Remark;

		public string Remark {
			get { return _Remark; }
			set { 
				_Remark = value;
				RaisePropertyChanged (() => Remark);
			}
		}

		private IMvxCommand _CopyUserNameCommand;

		public IMvxCommand CopyUserNameCommand {
			get {
				// Built on first read and then reused, like the other copy commands below.
				return _CopyUserNameCommand ?? (_CopyUserNameCommand = new MvxCommand (ExecuteCopyUserNameCommand));
			}
		}

		private IMvxCommand _CopyBankAccountCommand;

		public IMvxCommand CopyBankAccountCommand {
			get {
				return _CopyBankAccountCommand ?? (_CopyBankAccountCommand = new MvxCommand (ExecuteCopyBankAccountCommand));
			}
		}

		private IMvxCommand _CopyAmountCommand;

		public IMvxCommand CopyAmountCommand {
			get {
				return _CopyAmountCommand ?? (_CopyAmountCommand = new MvxCommand (ExecuteCopyAmountCommand));
			}
		}

		private IMvxCommand _CopyRemarkCommand;

		public IMvxCommand CopyRemarkCommand {
			get {
				return _CopyRemarkCommand ?? (_CopyRemarkCommand = new MvxCommand (ExecuteCopyRemarkCommand));
			}
		}

		private void ExecuteCopyUserNameCommand()
		{
			// Each copy handler reads the backing field at the moment it runs, so any value set
			// later through the property setter is what gets copied.
			_ClipboardService.CopyToClipboard (_UserName);
			_DialogService.ToastSuccess ("复制姓名成功!");
		}

		private void ExecuteCopyBankAccountCommand()
		{
			_ClipboardService.CopyToClipboard (_BankAccount);
			_DialogService.ToastSuccess ("复制卡号成功!");
		}

		private void ExecuteCopyAmountCommand()
		{
			_ClipboardService.CopyToClipboard (_Amount);
			_DialogService.ToastSuccess ("复制金额成功!");
		}

		private void ExecuteCopyRemarkCommand()
		{
			_ClipboardService.CopyToClipboard (_Remark);
			_DialogService.ToastSuccess ("复制附言成功!");
		}
	}
}
