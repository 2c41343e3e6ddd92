using System;
using System.Collections.Generic;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Base of the odds screens: the shared data and network services, the toolbar menu, and the
    /// dialogs the view shows when the matching action is invoked.
    /// </summary>
    public class BaseViewModelWithToolbar : BaseViewModelWithStatus
    {
        protected INetworkResetService _ResetService;
        LastBetOrdersViewModel _LastBetOrdersViewModel;
        IMvxCommand _MenuItemSelectedCommand;
        IMvxCommand _ShowLastBetOrdersCommand;

        /// <summary>
        /// The shared data service.
        /// </summary>
        public IDataService DataService { get; set; }

        public List<MenuToolItemModel> MenuToolItems { get; set; }

        /// <summary>
        /// Runs the tapped menu item's action.
        /// </summary>
        public IMvxCommand MenuItemSelectedCommand
        {
            get { return _MenuItemSelectedCommand ?? (_MenuItemSelectedCommand = new MvxCommand<MenuToolItemModel>(item => item.ExecuteIndicator?.Execute())); }
        }

        public SelectCompletitionViewModel SelectCompletitionViewModel { get; set; }

        /// <summary>
        /// Asks the view to show the recent bets (the toolbar's bets button).
        /// </summary>
        public IMvxCommand ShowLastBetOrdersCommand
        {
            get { return _ShowLastBetOrdersCommand ?? (_ShowLastBetOrdersCommand = new MvxCommand(() => ShowLastBetOrdersDialog?.Invoke())); }
        }

        public LastBetOrdersViewModel LastBetOrdersViewModel
        {
            get { return _LastBetOrdersViewModel ?? (_LastBetOrdersViewModel = new LastBetOrdersViewModel(DataService, _ResetService)); }
        }

        public ParlayBettingViewModel CurrentParlayBetting
        {
            get { return ParlayBettingViewModel.CurrentParlayBetting(); }
        }

        public Action ShowSelectCompletitionDialog { get; set; }
        public Action ShowSelectOddsTypeDialog { get; set; }
        public Action ShowSelectOddsSortTypeDialog { get; set; }
        public Action ShowLastBetOrdersDialog { get; set; }
        public Action ShowParlayBettingDialog { get; set; }

        public BaseViewModelWithToolbar(IDataService dataService, INetworkResetService resetService)
        {
            DataService = dataService;
            _ResetService = resetService;
        }

        public virtual void HandleSelectDate(int selectIndex)
        {
        }

        public virtual void HandleSelectOddsType(int oddsType)
        {
        }

        public virtual void HandleSelectOddsSortType(int sortOddsType)
        {
        }

        public virtual void HandleSelectCompletition(List<int> completitionIds)
        {
        }
    }
}
