/*
 * Shows three wallet balances (main, hold and sportsbook) as display strings and reloads them
 * through the network service. Each wallet has its own loading flag and a lazily built async
 * command. The command returns at once while its flag is set. Otherwise it sends a
 * GetUserWalletMethod with the wallet code and hands the code and balance from the reply to
 * RefreshWalletCodeBalance, which formats the number into the matching property. A null reply puts
 * a fixed placeholder text into that wallet's property instead, and RefreshBalanceCommand starts
 * all three loads together.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using GarreRia.Methods;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
	public class BalanceViewModel : BaseViewModelWithStatus
	{
		protected readonly IDataService _DataService;
		protected readonly INetworkResetService _ResetService;

		public BalanceViewModel(IDataService dataService, INetworkResetService resetService)
		{
			_DataService = dataService;
			_ResetService = resetService;
		}

		/// <summary>
		/// Starts as "0" until the first successful load; hold and sport start with a different
		/// placeholder text.
		/// </summary>
		private string _MainBalance = "0";

		public string MainBalance {
			get { return _MainBalance; }
			set { 
				_MainBalance = value;
				RaisePropertyChanged (() => MainBalance);
			}
		}

		private bool _IsLoadingMainBalance;

		public bool IsLoadingMainBalance {
			get { return _IsLoadingMainBalance; }
			set {
				_IsLoadingMainBalance = value;
				RaisePropertyChanged (() => IsLoadingMainBalance);
			}
		}

		private IMvxCommand _LoadMainBalanceCommand;

		public IMvxCommand LoadMainBalanceCommand {
			get {
				// Built on first read and then reused, so every binding shares one command
				// instance.
				return _LoadMainBalanceCommand ?? (_LoadMainBalanceCommand = new MvxAsyncCommand (ExecuteLoadMainBalanceCommand));
			}
		}

		private async Task ExecuteLoadMainBalanceCommand()
		{
			// Prevents a second request for this wallet while an earlier call is still awaiting
			// its reply.
			if (IsLoadingMainBalance)
			{
				return;
			}
			var method = new GetUserWalletMethod ();
			method.WalletCode = "main";
			IsLoadingMainBalance = true;
			var result = await _ResetService.Execute (method);
			// Cleared before the null check, so the flag drops on both the reply path and the null
			// path.
			IsLoadingMainBalance = false;

			if (result == null)
			{
				MainBalance = "维护中";
				return;
			}

			// Uses the wallet code from the reply, so the property updated is the one the server
			// names; a code other than main, hold or sportsbook changes nothing.
			RefreshWalletCodeBalance (result.WalletCode, result.Balance);
		}

		private string _HoldBalance = "对接中";

		public string HoldBalance {
			get { return _HoldBalance; }
			set { 
				_HoldBalance = value;
				RaisePropertyChanged (() => HoldBalance);
			}
		}

		private bool _IsLoadingHoldBalance;

		public bool IsLoadingHoldBalance {
			get { return _IsLoadingHoldBalance; }
			set {
				_IsLoadingHoldBalance = value;
				RaisePropertyChanged (() => IsLoadingHoldBalance);
			}
		}

		private IMvxCommand _LoadHoldBalanceCommand;

		public IMvxCommand LoadHoldBalanceCommand {
			get {
				return _LoadHoldBalanceCommand ?? (_LoadHoldBalanceCommand = new MvxAsyncCommand (ExecuteLoadHoldBalanceCommand));
			}
		}

		private async Task ExecuteLoadHoldBalanceCommand()
		{
			if (IsLoadingHoldBalance)
			{
				return;
			}
			var method = new GetUserWalletMethod ();
			method.WalletCode = "hold";
			IsLoadingHoldBalance = true;
			var result = await _ResetService.Execute (method);
			IsLoadingHoldBalance = false;

			if (result == null)
			{
				HoldBalance = "维护中";
				return;
			}

			RefreshWalletCodeBalance (result.WalletCode, result.Balance);
		}

		private string _SportBalance = "对接中";

		public string SportBalance {
			get { return _SportBalance; }
			set { 
				_SportBalance = value;
				RaisePropertyChanged (() => SportBalance);
			}
		}

		private bool _IsLoadingSportBalance;

		public bool IsLoadingSportBalance {
			get { return _IsLoadingSportBalance; }
			set {
				_IsLoadingSportBalance = value;
				RaisePropertyChanged (() => IsLoadingSportBalance);
			}
		}

		private IMvxCommand _LoadSportBalanceCommand;

		public IMvxCommand LoadSportBalanceCommand {
			get {
				return _LoadSportBalanceCommand ?? (_LoadSportBalanceCommand = new MvxAsyncCommand (ExecuteLoadSportBalanceCommand));
			}
		}

		private async Task ExecuteLoadSportBalanceCommand()
		{
			if (IsLoadingSportBalance)
			{
				return;
			}
			var result = 0.0;

			if (IsLoadingSportBalance)
			{
				return;
			}
			var method = new GetUserWalletMethod ();
			method.WalletCode = "sportsbook";
			IsLoadingSportBalance = true;
			var response = await _ResetService.Execute (method);
			IsLoadingSportBalance = false;

			if (response == null)
			{
				SportBalance = "维护中";
				return;
			}
			result = response.Balance;

			// Unlike the other two loads, this passes a fixed "sportsbook" code, so only the
			// balance is taken from the reply.
			RefreshWalletCodeBalance ("sportsbook", result);
		}

		private IMvxCommand _RefreshBalanceCommand;

		public IMvxCommand RefreshBalanceCommand {
			get {
				return _RefreshBalanceCommand ?? (_RefreshBalanceCommand = new MvxCommand (ExecuteRefreshBalanceCommand));
			}
		}

		/// <summary>
		/// Execute on each async command starts its task without waiting for it, so the three
		/// requests run at the same time and each property updates when its own reply arrives.
		/// </summary>
		private void ExecuteRefreshBalanceCommand()
		{
			LoadMainBalanceCommand.Execute ();
			LoadHoldBalanceCommand.Execute ();
			LoadSportBalanceCommand.Execute ();
		}

		/// <summary>
		/// "F" gives fixed-point text with the culture's default decimal count, e.g. 12.5 becomes
		/// "12.50" where that count is two. Unknown codes fall to the default branch and are
		/// ignored.
		/// </summary>
		protected void RefreshWalletCodeBalance(string walletCode, double balance)
		{
			switch (walletCode) {
			case "main":
				MainBalance = balance.ToString ("F");
				break;
			case "hold":
				HoldBalance = balance.ToString ("F");
				break;
			case "sportsbook":
				SportBalance = balance.ToString ("F");
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Reads a formatted balance back as a number. Only "main" and "sportsbook" are looked up;
		/// any other code leaves the value empty, so TryParse returns false and balance is 0. It
		/// also returns false while the property still holds non-numeric placeholder text.
		/// </summary>
		protected bool GetBalanceByCode(string code, out float balance)
		{
			var value = string.Empty;
			switch (code) {
			case "main":
				value = _MainBalance;
				break;
			case "sportsbook":
				value = _SportBalance;
				break;
			default:
				break;
			}

			return float.TryParse (value, out balance);
		}
	}
}
