/*
 * Lets the user move an amount between two wallets, each shown as a Thing whose Id is the wallet
 * code sent in requests and whose Value is the label. Choosing the source wallet replaces the
 * destination list with a single wallet and selects it: sportsbook for main, main for anything
 * else. The amount text enables the commit button whenever it parses as a number. Committing then
 * checks the format, checks that both wallets report a balance through GetBalanceByCode and that
 * the source covers the amount, and only then sends the transfer request. After success it clears
 * the amount and reloads the balances of the wallets involved.
 */
using GarreRia.Methods;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
	/// <summary>
	/// Pairs a wallet code (Id) with its display label (Value).
	/// </summary>
	public class Thing
	{
		public string Id { get; set; }
		public string Value { get; set; }

		public Thing(string id, string value)
		{
			Id = id;
			Value = value;
		}

		/// <summary>
		/// Returning Value makes any display that goes through ToString show the label.
		/// </summary>
		public override string ToString()
		{
			return Value;
		}

		/// <summary>
		/// Equality uses only Value, so two Things with the same label but different Ids count as
		/// equal; GetHashCode matches this, with a null Value hashing to 0.
		/// </summary>
		public override bool Equals(object obj)
		{
			var t = obj as Thing;
			if (t == null) return false;
			return t.Value == this.Value;
		}

		public override int GetHashCode()
		{
			return Value == null ? 0 : Value.GetHashCode();
		}
	}

    public class TransferViewModel : BalanceViewModel
    {
        private readonly IMvxMessenger _Messenger;
        private readonly IDialogService _DialogService;

        public TransferViewModel(IMvxMessenger messenger,
            IDataService dataService,
            IDialogService dialogService,
            INetworkResetService resetService)
            : base(dataService, resetService)
        {
			_TransferOutItems = new List<Thing>() {
				new Thing ("main", "中心钱包"),
				new Thing ("sportsbook", "体育"),
			};
			// Assigned to the backing fields, so the setter's destination rebuild does not run
			// here and the destination list above is set to match by hand. These are new
			// instances, but Equals on Value makes them equal to the matching list entries.
			_SelectedTransferOutItem = new Thing ("main", "中心钱包");

			_TransferInItems = new List<Thing> () {
				new Thing ("sportsbook", "体育"),
			};
			_SelectedTransferInItem = new Thing ("sportsbook", "体育");

            Title = "转账";
            _Messenger = messenger;
            _DialogService = dialogService;
        }

        private List<Thing> _TransferOutItems;
		public List<Thing> TransferOutItems
        {
            get { return _TransferOutItems; }
            set
            {
                _TransferOutItems = value;
                this.RaisePropertyChanged(() => this.TransferOutItems);
            }
        }

        private Thing _SelectedTransferOutItem;
		public Thing SelectedTransferOutItem
        {
            get { return _SelectedTransferOutItem; }
            set
            {
                _SelectedTransferOutItem = value;
                this.RaisePropertyChanged(() => this.SelectedTransferOutItem);

                // The destination always differs from the source here: main sends to sportsbook,
                // and any other source sends to main. The single entry is selected at once.
                if (_SelectedTransferOutItem.Id == "main")
                {
					TransferInItems = new List<Thing>{
                        new Thing("sportsbook","体育"),
                    };

                    this.SelectedTransferInItem = this._TransferInItems[0];
                }
                else
                {
					TransferInItems = new List<Thing> {
						new Thing ("main", "中心钱包"),
                    };

                    this.SelectedTransferInItem = _TransferInItems[0];
                }
            }
        }

        private List<Thing> _TransferInItems;
		public List<Thing> TransferInItems
        {
            get { return _TransferInItems; }
            set
            {
                _TransferInItems = value;
                this.RaisePropertyChanged(() => this.TransferInItems);
            }
        }

        private Thing _SelectedTransferInItem;
		public Thing SelectedTransferInItem
        {
            get { return _SelectedTransferInItem; }
            set
            {
                _SelectedTransferInItem = value;
                this.RaisePropertyChanged(() => this.SelectedTransferInItem);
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

                float amount;
                // Only the number format decides the button; balance and wallet checks happen on
                // commit. Empty text fails the parse, so clearing Amount disables the button.
                IsCommitEnable = float.TryParse(_Amount, out amount);
            }
        }

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get { return _CommitCommand ?? (_CommitCommand = new MvxAsyncCommand(ExecuteCommitCommand)); }
        }

        private async Task ExecuteCommitCommand()
        {
            if (IsBusy)
            {
                return;
            }

            var amount = 0f;
            // When either wallet is "aggame" only whole numbers pass: "12.5" is refused with a
            // toast, while "12" becomes 12f.
            if (this.SelectedTransferInItem.Id == "aggame" || this._SelectedTransferOutItem.Id == "aggame")
            {
                int temp;
                if (!int.TryParse(_Amount, out temp))
                {
                    _DialogService.Toast("AG娱乐城,不支持小数!请填写整数金额!");
                    return;
                }
                amount = temp;
            }
            else if (!float.TryParse(_Amount, out amount))
            {
                _DialogService.Toast("请填写正确的金额!");
                return;
            }

            float sourceBalance;
            // A false result means there is no usable balance for that wallet, reported as
            // maintenance; both wallets must pass before the amount is compared.
            if (!GetBalanceByCode(this._SelectedTransferOutItem.Id, out sourceBalance))
            {
                _DialogService.Toast("转出产品钱包维护中,暂时无法使用!");
                return;
            }

            float destBalance;
            if (!GetBalanceByCode(this._SelectedTransferInItem.Id, out destBalance))
            {
                _DialogService.Toast("转入产品钱包维护中,暂时无法使用!");
                return;
            }

            // Only a strictly larger amount fails: with a source balance of 100, an amount of 150
            // is refused and 100 passes.
            if (amount > sourceBalance)
            {
                _DialogService.Toast("转出钱包余额不足!");
                return;
            }

            var method = new TransferMethod()
            {
                Amount = float.Parse(this.Amount),
                Source = this._SelectedTransferOutItem.Id,
                Dest = this._SelectedTransferInItem.Id
            };
            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(method);
            IsBusy = false;
            if (response != null)
            {
                // Clearing Amount also turns IsCommitEnable off through its setter.
                Amount = string.Empty;
                this._DialogService.ToastSuccess("转账成功！");

                // Only the wallets involved are reloaded; a main-to-sportsbook transfer runs both
                // commands.
                if (this._SelectedTransferInItem.Id == "main" || this._SelectedTransferOutItem.Id == "main")
                {
                    LoadMainBalanceCommand.Execute();
                }
                if (this._SelectedTransferInItem.Id == "sportsbook" || this._SelectedTransferOutItem.Id == "sportsbook")
                {
                    LoadSportBalanceCommand.Execute();
                }
            }
        }
    }
}
