/*
 * Shows the member's bank cards and lets the user delete each one after a confirm dialog. Loading
 * fetches the list through the network service, attaches DeleteItemCommand to every returned card
 * and replaces BankCardItems. A row's delete stores that card in _SelectedBankCardItem and shows a
 * dialog whose confirm runs DeleteCardItemCommand, which calls the server and removes the card
 * when the response is non-null. A BIND_BANKCARD_SUCCESS message, which NewBankCardViewModel
 * publishes after adding a card, triggers a reload. Loading is guarded by IsBusy and deleting by
 * IsLoading, which are two separate flags.
 */
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class BankCardListViewModel : BaseViewModel
    {
        public IMvxCommand LoadDataCommand { get; set; }
        public IMvxCommand DeleteItemCommand { get; set; }
        public IMvxCommand NewBankCardCommand { get; set; }
        public IMvxCommand DeleteCardItemCommand { get; set; }

        /// <summary>
        /// Set by the view. It is invoked after DialogViewModel has been replaced, so the view
        /// reads the new dialog. If it is unset, no dialog appears and nothing gets deleted.
        /// </summary>
        public System.Action ShowDialog { get; set; }
        public AlertDialogViewModel DialogViewModel { get; private set; }

        private readonly IMvxMessenger _Messenger;
        private readonly INetworkResetService _ResetService;
        /// <summary>
        /// Holding the token keeps the messenger subscription alive, because MvvmCross drops a
        /// subscription once its token is collected.
        /// </summary>
        private readonly MvxSubscriptionToken _Token;
        private readonly IMvxNavigationService _NavigationService;
        private bool _IsLoading;

        public BankCardListViewModel(IMvxMessenger messenger, INetworkResetService resetService,IMvxNavigationService navigationService)
        {
            Title = "银行管理";
            _Messenger = messenger;
            _ResetService = resetService;
            _NavigationService = navigationService;
            _Token = _Messenger.Subscribe<Messages.LocationMessage>(OnLocationMessage);
            IsCanLoadingMore = false;
            LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
            DeleteItemCommand = new MvxCommand<MemberBankModel>(ExecuteDeleteItemCommand);
            NewBankCardCommand = new MvxCommand(ExecuteNewBankCardCommand);
            DeleteCardItemCommand = new MvxAsyncCommand(ExecuteDeleteCardItemCommand);
        }

        private void OnLocationMessage(Messages.LocationMessage message)
        {
            if (message.MessageType == Messages.MessageEnum.BIND_BANKCARD_SUCCESS)
            {
                LoadDataCommand.Execute();
            }
        }

        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        private bool _IsEmpty;
        public bool IsEmpty
        {
            get { return _IsEmpty; }
            set
            {
                _IsEmpty = value; 
                RaisePropertyChanged(() => IsEmpty);
            }
        }

        private MvxObservableCollection<MemberBankModel> _BankCardItems;
        private MemberBankModel _SelectedBankCardItem { get; set; }

        public MvxObservableCollection<MemberBankModel> BankCardItems
        {
            get { return _BankCardItems; }
            set
            {
                _BankCardItems = value;
                RaisePropertyChanged(() => BankCardItems);
            }
        }

        private void ExecuteNewBankCardCommand()
        {
            _NavigationService.Navigate<NewBankCardViewModel>();
        }

        private void ExecuteDeleteItemCommand(MemberBankModel model)
        {
            // Ignored while a delete request is running, so the stored card cannot be swapped in
            // the middle of a request.
            if (IsLoading) return;
            _SelectedBankCardItem = model;


            // The dialog's confirm is wired straight to DeleteCardItemCommand, which reads the
            // card stored just above.
            DialogViewModel = new AlertDialogViewModel("提示", "确定删除这张银行卡吗?")
            {
                ConfirmCommand = DeleteCardItemCommand
            };
            ShowDialog?.Invoke();
        }

        private async Task ExecuteDeleteCardItemCommand()
        {
            if (IsLoading) return;
            try
            {
                var method = new DeleteBankCardMethod
                {
                    BankCardId = _SelectedBankCardItem.BankId
                };
                IsLoading = true;
                var response = await _ResetService.Execute<ResponseBase>(method);
                IsLoading = false;

                // A null response leaves the card in the list, and the selection is cleared either
                // way.
                if (response != null)
                {
                    BankCardItems?.Remove(_SelectedBankCardItem);
                }

                _SelectedBankCardItem = null;
                // Recomputed after removal. For example, deleting the only card leaves Count at 0,
                // so IsEmpty becomes true.
                IsEmpty = BankCardItems.Count <= 0;
            }
            catch (Exception ex)
            {
                // Failures are only traced, and no message reaches the user.
                Mvx.Trace("Exception:" + ex.StackTrace);
            }
        }

        private async Task ExecuteLoadDataCommand()
        {
            if (IsBusy) return;

            var method = new GetBankCardListMethod();
            IsBusy = true;
            var response = await _ResetService.Execute<BankCardListResponse>(method);
            IsBusy = false;

            // If there is no response or no Items, the current list and IsEmpty are kept
            // unchanged.
            if (response?.Items != null)
            {
                for (int i = 0; i < response.Items.Count; i++)
                {
                    // Each model carries the list's command, so the row's delete binding calls
                    // back into ExecuteDeleteItemCommand with that model as its parameter.
                    response.Items[i].DeleteItemCommand = DeleteItemCommand;
                }
                // The collection is replaced as a whole rather than merged, so after a reload it
                // holds exactly the returned items.
                BankCardItems = new MvxObservableCollection<MemberBankModel>(response.Items);
                IsEmpty = response.Items.Count <= 0;
            }
        }
    }
}
