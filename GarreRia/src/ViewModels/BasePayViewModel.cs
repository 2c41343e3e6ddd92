/*
 * Base class for each deposit method page. It holds the amount, bank code and limits, loads them
 * from a DepositModel, and validates the typed amount before opening a payment URL on the device.
 * The owner must set PayData before LoadDataCommand runs, because the load copies the minimum,
 * maximum, URL and payment id from it and picks normal or maintenance status from its IsEnable
 * flag. CommitCommand then checks the amount against those copied limits. Subclasses override the
 * load and commit steps and can replace CommitCommand with an async command that calls
 * ExecuteCommitCommandAsync.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using GarreRia.Models;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
	public class BasePayViewModel : BaseViewModelWithStatus
	{
		protected readonly IDataService _DataService;
		protected readonly IDeviceService _DeviceService;
		protected readonly IDialogService _DialogService;
		protected readonly INetworkResetService _ResetService;

		public BasePayViewModel (IDataService dataService, IDeviceService deviceService, IDialogService dialogService, INetworkResetService resetService)
		{
			_DataService = dataService;
			_DeviceService = deviceService;
			_DialogService = dialogService;
			_ResetService = resetService;

			// Commands are created here and have public setters, so a subclass constructor can
			// replace one after this runs.
			CommitCommand = new MvxCommand (ExecuteCommitCommand);
			LoadDataCommand = new MvxAsyncCommand (ExecuteLoadDataCommandAsync);
			SelectAmountCommand = new MvxCommand<string> (ExecuteSelectAmountCommand);
		}

		#region Public Property
		/// <summary>
		/// 银行代码
		/// </summary>
		private string _BankCode = "ICBC";

		/// <summary>
		/// Defaults to "ICBC" and is sent as the BankCode query parameter on commit; a subclass can
		/// overwrite it from a chosen bank.
		/// </summary>
		public string BankCode {
			get { return _BankCode; }
			set {
				SetProperty (ref _BankCode, value);
			}
		}

		public IMvxCommand CommitCommand {
			get;
			set;
		}

		private string _AmountPlaceholder = "请输入充值金额！";

		public string AmountPlaceholder {
			get { return _AmountPlaceholder; }
			set {
				SetProperty (ref _AmountPlaceholder, value);
			}
		}

		private bool _IsCommitEnable = true;

		public bool IsCommitEnable {
			get { return _IsCommitEnable; }
			set { 
				_IsCommitEnable = value;
				RaisePropertyChanged (() => IsCommitEnable);
			}
		}

		private bool _IsLoading;

		public bool IsLoading {
			get { return _IsLoading; }
			set {
				SetProperty (ref _IsLoading, value);
			}
		}

		protected string _BankCardNumber;

		public string BankCardNumber {
			get { return _BankCardNumber; }
			set {
				SetProperty (ref _BankCardNumber, value);
			}
		}

		protected string _Amount;

		public string Amount {
			get { return _Amount; }
			set { 
				_Amount = value;
				RaisePropertyChanged (() => Amount);
			}
		}

		#endregion

		#region Command

		public IMvxCommand SelectAmountCommand { get; set; }

		/// <summary>
		/// Lets the view fill in the amount from a preset button; the value is only checked on
		/// commit.
		/// </summary>
		private void ExecuteSelectAmountCommand(string amount)
		{
			Amount = amount;
		}

		public IMvxCommand LoadDataCommand {
			get;
			set;
		}

		#endregion

		public DepositModel PayData { get; set; }

		protected string _ActionId { get; set; }

		protected string _PayUrl { get; set; }

		protected string _PaymentId { get; set; }

		protected float _MinAmount { get; set; }

		protected float _MaxAmount { get; set; }

		protected virtual async Task ExecuteLoadDataCommandAsync()
		{
			// Sets both the status flag and the local loading flag; both are cleared after the
			// copy finishes.
			IsInLoadingStatus = IsLoading = true;
			await Task.Run (() => {
				_MinAmount = PayData.MinAmount;
				_MaxAmount = PayData.MaxAmount;
				_PayUrl = PayData.PaymentUrl;
				_PaymentId = PayData.PaymentId;
				// Puts the limits into the input prompt, e.g. limits of 100 and 5000 appear as the
				// minimum and maximum.
				AmountPlaceholder = string.Format ("请输入充值金额！最小{0}，最大{1}", _MinAmount, _MaxAmount);
				if (PayData.IsEnable) {
					IsInNormalStatus = true;
				}
				else {
					IsInMaintainStatus = true;
				}
			});
			IsInLoadingStatus = IsLoading = false;
		}

		/// <summary>
		/// Does nothing here; it only has work in subclasses that override it and bind
		/// CommitCommand to it.
		/// </summary>
		protected virtual async Task ExecuteCommitCommandAsync()
		{
			await Task.Run (() => {
			});
		}

		protected virtual void ExecuteCommitCommand()
		{
			try {
				float amount;
				// A null, empty or non-numeric amount fails parsing and only shows a toast.
				if (!float.TryParse (_Amount, out amount)) {
					_DialogService.Toast ("请填写正确的金额!");
					return;
				}

				// Both bounds are inclusive: with a range of 100 to 5000, the values 100 and 5000
				// pass, while 99.9 and 5000.1 are rejected.
				if (amount > _MaxAmount) {
					_DialogService.Toast (string.Format ("输入金额不能超过{0}!", _MaxAmount));
					return;
				}

				if (amount < _MinAmount) {
					_DialogService.Toast (string.Format ("输入金额不能低于{0}!", _MinAmount));
					return;
				}

				// With no payment URL, the commit passes validation but opens nothing.
				if (!string.IsNullOrEmpty (_PayUrl)) {
					// The client code sent is 5 on iOS and 6 on any other device type.
					var client = _DeviceService.DeviceType == DeviceType.Ios ? 5 : 6;

					// Sends the raw Amount text rather than the parsed float. The query also
					// carries the payment id as SiteCode, a fixed payType of 0, the user name, the
					// bank code and the card number.
					var url = string.Format("{0}?SiteCode={1}&payType={2}&MemberName={3}&Amount={4}&BankCode={5}&Client={6}&param1={7}", _PayUrl, _PaymentId, 0, 
						_DataService.UserName, _Amount, _BankCode, client, BankCardNumber);
					_DeviceService.OpenUrl (url);
				}
			} catch (Exception e) {
				// Any exception is only traced, so the user sees no message.
				Mvx.Trace ("ExecuteCommitCommand:" + e.Message);
			}
		}
	}
}
