/*
 * Drives a deposit screen where the user picks a bank from a loaded list and enters an amount
 * within limits. Loading fetches the bank list through the reset service and preselects the first
 * bank. It takes the minimum and maximum from PayData, and PayData together with the bank list
 * decides whether the screen shows normal, maintenance or error status. The bank picker is a
 * SelectBankDialogViewModel whose item-selected command feeds back into SelectedItem, and the view
 * supplies ShowDialog to open it. Committing checks the amount against the loaded limits, sends a
 * deposit request for the selected bank, stores the reply on the data service and then shows the
 * detail screen.
 */
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class TopSpeedPayViewModel : BasePayViewModel
    {
        /// <summary>
        /// Picker dialog state; its Items and SelectedItem are copied from this model each time
        /// OpenBankCommand runs.
        /// </summary>
        public SelectBankDialogViewModel SelectBank { get; set; }

        /// <summary>
        /// Set by the view; while it is null, OpenBankCommand still fills SelectBank but nothing is
        /// shown.
        /// </summary>
        public Action ShowDialog { get; set; }

        public TopSpeedPayViewModel(string title,
            IDataService dataService,
            IDeviceService deviceService,
            IDialogService dialogService,
            INetworkResetService resetService)
            : base(dataService,
                  deviceService,
                  dialogService,
                  resetService)
        {
            Title = title;
            // Choices made in the dialog come back through ExecuteItemSelectedCommand, which keeps
            // SelectedItem and the dialog's selection in step.
            SelectBank = new SelectBankDialogViewModel()
            {
                ItemSelectedCommand = new MvxCommand<BankModel>(ExecuteItemSelectedCommand)
            };
            CommitCommand = new MvxAsyncCommand(ExecuteCommitCommandAsync);
        }

        private List<BankModel> _BankItems;
        private BankModel _SelectedItem;
        public BankModel SelectedItem
        {
            get { return _SelectedItem; }
            // Null clears the selection but leaves BankCode and BankName at their last values; a
            // bank fills both from the model.
            set
            {
                _SelectedItem = value;
                if (_SelectedItem != null)
                {
                    this.BankCode = _SelectedItem.BankCode;
                    this.BankName = _SelectedItem.BankName;
                }
            }
        }

        private string _BankName;
        public string BankName
        {
            get { return _BankName; }
            set
            {
                _BankName = value;
                this.RaisePropertyChanged(() => this.BankName);
            }
        }

        private IMvxCommand _OpenBankCommand;
        public IMvxCommand OpenBankCommand
        {
            get { return _OpenBankCommand ?? (_OpenBankCommand = new MvxCommand(ExecuteOpenBankCommand)); }
        }

        private void ExecuteOpenBankCommand()
        {
            // Does nothing before a successful load or when the bank list came back empty.
            if (_BankItems != null && _BankItems.Count > 0)
            {
                this.SelectBank.Items = _BankItems;
                this.SelectBank.SelectedItem = this.SelectedItem;
                if (ShowDialog != null)
                {
                    ShowDialog();
                }
            }
        }

        private void ExecuteItemSelectedCommand(BankModel model)
        {
            this.SelectedItem = model;
            this.SelectBank.SelectedItem = this.SelectedItem;
        }

        protected override async Task ExecuteLoadDataCommandAsync()
        {
            if (IsLoading)
            {
                return;
            }
            // Set before the await, so a second load started during the request returns at the
            // IsLoading check.
            this.IsInLoadingStatus = IsLoading = true;
            var method1 = new GetTopSpeedPayBankListMethod();
            var response1 = await _ResetService.Execute<BankListResponse>(method1);
            this.IsInLoadingStatus = IsLoading = false;
            if (response1 != null)
            {
                _BankItems = response1.Items;
                if (_BankItems != null && _BankItems.Count > 0)
                {
                    this.SelectedItem = _BankItems[0];
                }
            }

            // Limits come from PayData, not from the bank list reply; without PayData the screen
            // goes to error status even if banks loaded.
            if (this.PayData != null)
            {
                _MinAmount = this.PayData.MinAmount;
                _MaxAmount = this.PayData.MaxAmount;

                this.AmountPlaceholder = string.Format("请输入充值金额！最小{0}，最大{1}", _MinAmount, _MaxAmount);

                // Limits alone are not enough: with no bank to pick, the screen shows maintenance
                // instead of the form.
                if (_BankItems != null && _BankItems.Count > 0)
                {
                    this.IsInNormalStatus = true;
                }
                else
                {
                    this.IsInMaintainStatus = true;
                }
            }
            else
            {
                this.IsInErrorStatus = true;
            }
        }

        protected override async Task ExecuteCommitCommandAsync()
        {
            if (IsBusy)
            {
                return;
            }

            float amount;
            // Checks run in order: parse, then maximum, then minimum. With limits 10 and 500,
            // "abc" gets the format toast, "600" the maximum toast and "5" the minimum toast.
            if (!float.TryParse(_Amount, out amount))
            {
                this._DialogService.Toast("请填写正确的金额!");
                return;
            }

            if (amount > _MaxAmount)
            {
                this._DialogService.Toast($"输入金额不能超过{_MaxAmount}!");
                return;
            }
            if (amount < _MinAmount)
            {
                this._DialogService.Toast($"输入金额不能低于{_MinAmount}!");
                return;
            }

            var method2 = new DepositMethod()
            {
                Mode = 2,
                Amount = amount,
                BankType = this.SelectedItem.BankType,
            };
            // IsBusy covers only the request, so a second tap during it returns at the guard
            // above.
            IsBusy = true;
            var response2 = await _ResetService.Execute<DepositReponse>(method2);
            IsBusy = false;
            if (response2 != null)
            {
                // The deposit reply is kept on the shared data service before
                // TopSpeedPayDetailViewModel is shown.
                this._DataService.TopSpeedPayData = response2;
                this.ShowViewModel<TopSpeedPayDetailViewModel>();
            }
        }
    }
}
