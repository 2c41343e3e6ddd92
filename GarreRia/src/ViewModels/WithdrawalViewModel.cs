/*
 * Runs the withdrawal screen: it loads the withdrawal limits and the member's bank cards, works
 * out which prerequisite the user still lacks, and submits a withdrawal to the selected card. A
 * private State, recomputed by RefreshState from the open flag, the data service's real name and
 * phone, and the card list, is mirrored into four booleans the view binds to. Messenger notices
 * about binding a phone, editing user info or binding a card trigger a state refresh or a full
 * reload. Committing checks the amount against the main balance, sends the request and reloads
 * balances. It then opens the transaction record after a short pause.
 */
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class WithdrawalViewModel : BalanceViewModel
    {
        /// <summary>
        /// Null until the card list loads; RefreshState and the card picker treat null and empty
        /// alike.
        /// </summary>
        private List<MemberBankModel> _BankCardItems;

        /// <summary>
        /// Holding the token keeps the messenger subscription alive, since MvvmCross drops a
        /// subscription once its token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _Token;
		private readonly IDialogService _DialogService;
        private readonly IMvxMessenger _Messenger;
        private readonly IMvxNavigationService _NavigationService;

        public enum StateEnum
        {
			/// <summary>
			/// NONE
			/// </summary>
			NONE = 0x00,
			/// <summary>
			/// NORMAL
			/// </summary>
			NORMAL = 0x01,
			/// <summary>
			/// DISABLE
			/// </summary>
			DISABLE = 0x02,
			/// <summary>
			/// NEED_BIND_REALNAME
			/// </summary>
			NEED_BIND_REALNAME = 0x03,
			/// <summary>
			/// NEED_BIND_PHONE
			/// </summary>
			NEED_BIND_PHONE = 0x04,
			/// <summary>
			/// NEED_BIND_BANKCARD
			/// </summary>
			NEED_BIND_BANKCARD = 0x05,
        }

        private StateEnum _State;
        /// <summary>
        /// Each assignment sets exactly one flag for NORMAL and the NEED_ states and clears all
        /// four for NONE and DISABLE, so at most one flag is ever true.
        /// </summary>
        private StateEnum State
        {
            get { return _State; }
            set
            {
                _State = value;
                this.IsNormalState = _State == StateEnum.NORMAL;
                this.IsNeedBindRealName = _State == StateEnum.NEED_BIND_REALNAME;
                this.IsNeedBindPhone = _State == StateEnum.NEED_BIND_PHONE;
                this.IsNeedBindBankCard = _State == StateEnum.NEED_BIND_BANKCARD;
            }
        }

        private bool _IsNormalState;
        public bool IsNormalState
        {
            get { return _IsNormalState; }
            set
            {
                _IsNormalState = value;
                this.RaisePropertyChanged(() => this.IsNormalState);
            }
        }

        private bool _IsNeedBindRealName;
		public bool IsNeedBindRealName
		{
			get { return _IsNeedBindRealName; }
			set
			{
				_IsNeedBindRealName = value;
				this.RaisePropertyChanged(() => this.IsNeedBindRealName);
			}
		}

        private bool _IsNeedBindPhone;
		public bool IsNeedBindPhone
		{
			get { return _IsNeedBindPhone; }
			set
			{
				_IsNeedBindPhone = value;
				this.RaisePropertyChanged(() => this.IsNeedBindPhone);
			}
		}

        private bool _IsNeedBindBankCard;
		public bool IsNeedBindBankCard
		{
			get { return _IsNeedBindBankCard; }
			set
			{
				_IsNeedBindBankCard = value;
				this.RaisePropertyChanged(() => this.IsNeedBindBankCard);
			}
		}

		public WithdrawalViewModel(IMvxMessenger messenger,
			IDataService dataService,
			IDialogService dialogService,
			INetworkResetService resetService,
			IMvxNavigationService navigationService)
			: base(dataService,
				 resetService)
		{
			Title = "提款";
			_Messenger = messenger;
			_DialogService = dialogService;
			_NavigationService = navigationService;
			SelectBankCard = new SelectBankCardDialogViewModel()
			{
				ItemSelectedCommand = new MvxCommand<MemberBankModel>(ExecuteItemSelectedCommand)
			};

			_Token = messenger.Subscribe<GarreRia.Messages.LocationMessage>(OnLocationMessage);
		}

		private void OnLocationMessage(GarreRia.Messages.LocationMessage message)
        {
            // Phone or user-info changes only need the state recomputed from the data service; a
            // newly bound card needs the card list fetched again, so the whole load runs.
            if (message.MessageType == GarreRia.Messages.MessageEnum.BIND_PHONE_SUCCESS || 
                message.MessageType == GarreRia.Messages.MessageEnum.EDIT_USERINFO_SUCCESS)
            {
				RefreshState();
            }
            else if (message.MessageType == GarreRia.Messages.MessageEnum.BIND_BANKCARD_SUCCESS)
            {
				LoadDataCommand.Execute();
            }
        }


		/// <summary>
		/// Checks run in priority order: withdrawals closed, then real name, then phone, then
		/// cards. The first missing item wins, so a user lacking both name and phone sees only the
		/// name prompt.
		/// </summary>
		private void RefreshState()
		{
			if (!_IsOpenWithdrawal)
			{
				this.State = StateEnum.DISABLE;
			}
			else
			{
				if (string.IsNullOrEmpty(_DataService.RealName))
				{
					this.State = StateEnum.NEED_BIND_REALNAME;
				}
				else if (string.IsNullOrEmpty(_DataService.Phone))
				{
					this.State = StateEnum.NEED_BIND_PHONE;
				}
				else if (_BankCardItems == null || _BankCardItems.Count <= 0)
				{
					this.State = StateEnum.NEED_BIND_BANKCARD;
				}
				else
				{
					this.State = StateEnum.NORMAL;
				}
			}
		}

		private float _MinAmount { get; set; }
		private float _MaxAmount { get; set; }
        /// <summary>
        /// Stays false until a settings reply arrives; while it is false, RefreshState always gives
        /// DISABLE.
        /// </summary>
        private bool _IsOpenWithdrawal { get; set; }

		private bool _IsLoading;
		public bool IsLoading
		{
			get { return _IsLoading; }
			set
			{
				_IsLoading = value;
				RaisePropertyChanged(() => IsLoading);
			}
		}

		public SelectBankCardDialogViewModel SelectBankCard { get; set; }

		/// <summary>
		/// Set by the view to open the card picker; OpenBankCardCommand skips the call when it is
		/// null.
		/// </summary>
		public Action ShowDialog { get; set; }

		private IMvxCommand _LoadDataCommand;
		public IMvxCommand LoadDataCommand
		{
			get { return _LoadDataCommand ?? (_LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand)); }
		}

		private IMvxCommand _OpenBankCardCommand;
		public IMvxCommand OpenBankCardCommand
		{
			get { return _OpenBankCardCommand ?? (_OpenBankCardCommand = new MvxCommand(ExecuteOpenBankCardCommand)); }
		}

		private IMvxCommand _GoBindPhoneCommand;
		public IMvxCommand GoBindPhoneCommand
		{
			get { return _GoBindPhoneCommand ?? (_GoBindPhoneCommand = new MvxCommand(ExecuteGoBindPhoneCommand)); }
		}

		private IMvxCommand _GoBindRealNameCommand;
		public IMvxCommand GoBindRealNameCommand
		{
			get { return _GoBindRealNameCommand ?? (_GoBindRealNameCommand = new MvxCommand(ExecuteGoBindRealNameCommand)); }
		}

        private IMvxCommand _GoTransRecordCommand;
		public IMvxCommand GoTransRecordCommand
		{
			get { return _GoTransRecordCommand ?? (_GoTransRecordCommand = new MvxAsyncCommand(ExecuteGoTransRecordCommand)); }
		}

		private IMvxCommand _GoBindBankCardCommand;
		public IMvxCommand GoBindBankCardCommand
		{
			get { return _GoBindBankCardCommand ?? (_GoBindBankCardCommand = new MvxCommand(ExecuteGoBindBankCardCommand)); }
		}

		private MemberBankModel _SelectedItem;
		public MemberBankModel SelectedItem
		{
			get { return _SelectedItem; }
			set
			{
				_SelectedItem = value;
				// Null leaves the bank fields at their last values. A card sets code, then number,
				// then name.
				if (_SelectedItem != null)
				{
                    this.BankCode = _SelectedItem.BankCode;
                    this.BankNumber = _SelectedItem.AccountNumber;
                    this.BankName = _SelectedItem.BankName;
				}
			}
		}

        private string _BankCode = "CCB";
		public string BankCode
		{
			get { return _BankCode; }
			set
			{
				_BankCode = value;
				this.RaisePropertyChanged(() => this.BankCode);
			}
		}

		private string _BankName;
		public string BankName
		{
			// The getter appends the card number to the name, so name "Bank" with number "1234"
			// reads "Bank1234". SelectedItem sets BankNumber before BankName, so the change raised
			// for BankName already reads the new number.
			get { return _BankName + _BankNumber; }
			set
			{
				_BankName = value;
				this.RaisePropertyChanged(() => this.BankName);
			}
		}

		private string _BankNumber;
		public string BankNumber
		{
			get { return _BankNumber; }
			set
			{
				_BankNumber = value;
				this.RaisePropertyChanged(() => this.BankNumber);
			}
		}

        private bool _IsCommitEnable;
        public bool IsCommitEnable
        {
            get { return _IsCommitEnable; }
            set
            {
                _IsCommitEnable = value;
                this.RaisePropertyChanged(() => this.IsCommitEnable);
            }
        }

        private string _Amount;
        public string Amount
        {
            get { return _Amount; }
            set
            {
                _Amount = value;
                this.RaisePropertyChanged(() => this.Amount);
                var amount = 0f;
                if (float.TryParse(_Amount, out amount))
                {
                    // The button is on only inside the loaded limits, ends included. With limits
                    // 100 and 5000, "50" and "abc" disable it, while "100" or "5000" enable it.
                    // Before the limits load both are 0, so only an amount of 0 enables it.
                    IsCommitEnable = amount <= _MaxAmount && amount >= _MinAmount;
                }
                else
                {
                    IsCommitEnable = false;
                }
            }
        }

        private string _AmountPlaceholder;
        public string AmountPlaceholder
        {
            get { return _AmountPlaceholder; }
            set
            {
                _AmountPlaceholder = value;
                this.RaisePropertyChanged(() => this.AmountPlaceholder);
            }
        }

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get { return _CommitCommand ?? (_CommitCommand = new MvxAsyncCommand(ExecuteCommitCommand)); }
        }

		private void ExecuteGoBindPhoneCommand()
		{
			ShowViewModel<BindPhoneViewModel>();
		}

		private void ExecuteGoBindRealNameCommand()
		{
			ShowViewModel<EditUserInfoViewModel>();
		}

		private void ExecuteGoBindBankCardCommand()
		{
			ShowViewModel<NewBankCardViewModel>();
		}
        
        private void ExecuteItemSelectedCommand(MemberBankModel model)
        {
            this.SelectedItem = model;
            this.SelectBankCard.SelectedItem = this.SelectedItem;
        }

        private async Task ExecuteGoTransRecordCommand()
        {
            var data = new TransSearchRecordData()
            {
                TransType = 2,
                TransTime = 30,
            };
            // Opens the transaction record with fixed values for the search type and time span.
            await _NavigationService.Navigate<TransRecordViewModel, TransSearchRecordData>(data);
        }

		private void ExecuteOpenBankCardCommand()
		{
			// Opens nothing until cards are loaded; the dialog gets the current list and selection
			// each time.
			if (_BankCardItems != null && _BankCardItems.Count > 0)
			{
				this.SelectBankCard.Items = _BankCardItems;
				this.SelectBankCard.SelectedItem = this.SelectedItem;
				if (ShowDialog != null)
				{
					ShowDialog();
				}
			}
		}
		private async Task ExecuteLoadDataCommand()
		{
			if (IsLoading)
			{
				return;
			}

			var method1 = new WithdrawalSettingMethod();

			// Both requests run one after the other under a single loading flag, so a second load
			// started meanwhile returns at the guard.
			this.IsInLoadingStatus = IsLoading = true;
			var response1 = await _ResetService.Execute<WithdrawalSettingResponse>(method1);
			var method2 = new GetBankCardListMethod();
			var response2 = await _ResetService.Execute<BankCardListResponse>(method2);
			this.IsInLoadingStatus = IsLoading = false;
			// The card branch runs first, and its RefreshState may still give DISABLE, because the
			// open flag only turns true in the settings branch below, which refreshes again. A
			// failed settings request leaves the limits and the open flag from any earlier load.
			if (response2 != null)
			{
				_BankCardItems = response2.Items;
				if (_BankCardItems != null && _BankCardItems.Count > 0)
				{
					// The first card becomes the default withdrawal target.
					this.SelectedItem = _BankCardItems[0];
				}

				RefreshState();
			}

            if (response1 != null)
            {
                this._MinAmount = response1.MinAmount;
                this._MaxAmount = response1.MaxAmount;

                this.AmountPlaceholder = string.Format("请输入提款金额！最小{0}，最大{1}", _MinAmount, _MaxAmount);

                this._IsOpenWithdrawal = true;
                RefreshState();
            }
		}

		private async Task ExecuteCommitCommand()
		{
			if (IsBusy)
			{
				return;
			}

			float amount;
			// Only the format is checked here; the minimum and maximum are enforced through
			// IsCommitEnable in the Amount setter, not in this method.
			if (!float.TryParse(Amount, out amount))
			{
				this._DialogService.Toast("请输入正确的金额!");
				return;
			}

			// A balance that is not numeric (maintenance text) counts as 0, so any amount is refused.
			float balance;
			float.TryParse(MainBalance, out balance);
			if (amount > balance)
			{
				this._DialogService.Toast("钱包余额不足!");
				return;				
			}

			var method = new WithdrawalMethod()
			{
				Amount = amount,
				BankCardId = this._SelectedItem.BankId,
			};

			IsBusy = true;
			var response = await _ResetService.Execute<ResponseBase>(method);
			IsBusy = false;
			if (response != null)
			{
				// Clearing Amount disables the button; both the main and the held balance are
				// reloaded.
				Amount = string.Empty;
				LoadMainBalanceCommand.Execute();
                LoadHoldBalanceCommand.Execute();
                this._DialogService.ToastSuccess("您的提款已经提交审核!");

                // After a one-second pause, the user is sent on to the transaction record through
                // GoTransRecordCommand.
                await Task.Delay(1000);
                this.GoTransRecordCommand.Execute();
			}
		}
    }
}
