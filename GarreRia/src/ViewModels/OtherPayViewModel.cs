/*
 * Pay page for third-party and large Alipay deposits, told apart by the action id. With id "5",
 * CommitCommand is replaced by an async command that validates the amount, sends a
 * TopSpeedAlipayMethod and navigates to OtherPaySuccessViewModel with the reply. Any other id
 * keeps the base commit that opens the payment URL.
 */
using System;
using System.Threading.Tasks;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
	public class OtherPayViewModel : BasePayViewModel
	{
		private readonly IMvxNavigationService _NavigationSerivice;

		//	otherPay可能会用于三方支付和大额支付宝
		/// <summary>
		/// Initializes a new instance of the <see cref="GarreRia.ViewModels.OtherPayViewModel"/> class.
		/// </summary>
		/// <param name="actionId">Action identifier. 1为三方支付 5为大额支付宝</param>
		public OtherPayViewModel(string actionId, string title, IDataService dataService, IDeviceService deviceService, IDialogService dialogService, INetworkResetService resetService, IMvxNavigationService navigationService) 
				: base(dataService, deviceService, dialogService, resetService)
		{
			Title = title;
			_ActionId = actionId;
			_NavigationSerivice = navigationService;

			// CommitCommand is only swapped here; the base constructor has already assigned the
			// synchronous version.
			if (_ActionId == "5") {
				CommitCommand = new MvxAsyncCommand (ExecuteCommitCommandAsync);
			}
		}
			
		protected override async Task ExecuteCommitCommandAsync()
		{
			float amount;
			if (!float.TryParse(_Amount, out amount))
			{
				_DialogService.Toast("请填写正确的金额!");
				return;
			}

			if (amount > _MaxAmount)
			{
				_DialogService.Toast(string.Format("输入金额不能超过{0}!", _MaxAmount));
				return;
			}

			if (amount < _MinAmount)
			{
				_DialogService.Toast(string.Format("输入金额不能低于{0}!", _MinAmount));
				return;
			}

			// Rejects amounts whose whole part ends in 00. For example, 500 fails, and 1200.7
			// fails because it is truncated to 1200, while 1250 passes. This check runs only after
			// the min and max checks.
			if ((int)amount % 100 == 0)
			{
				_DialogService.Toast(string.Format("存款金额个位和十位不能同时为0!"));
				return;
			}

			var method = new TopSpeedAlipayMethod ();
			method.Amount = amount;

			// Marks the page busy while the request is out; a null reply leaves the user on this
			// page with no message.
			IsBusy = true;
			var result = await _ResetService.Execute (method);
			IsBusy = false;

			if (result != null) {
				await _NavigationSerivice.Navigate<OtherPaySuccessViewModel, TopSpeedAlipayResponse> (result);
			}
		}
	}
}
