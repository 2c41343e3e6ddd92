/*
 * Tracks which more-odds section is selected. Choosing a section clears IsSelected on every view
 * model in _ViewModels, marks the chosen one, and passes its index to the optional
 * MoveToSelectedCellAction callback.
 */
using System;
using MvvmCross.Core.ViewModels;
using GarreRia.Services;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class MoreOddsBetViewModel : BaseMoreOddsViewModel
    {
        public Action<int> MoveToSelectedCellAction { get; set; }

        public IMvxCommand OddsItemSelectedCommand { get; set; }

        public MoreOddsBetViewModel(IDataService dataService, INetworkResetService resetService) : base(dataService, resetService)
        {
            this.OddsItemSelectedCommand = new MvxCommand<MoreOddsViewModel>(this.ExecuteOddsItemSelectedCommand);
        }

        private void ExecuteOddsItemSelectedCommand(MoreOddsViewModel model)
        {
            // Stays 0 if the model is not in the list, so the callback then receives 0.
            int selectedModelIndex = 0;
            for (int i = 0; i < this._ViewModels.Count; i++)
            {
                var vm = this._ViewModels[i];
                if (vm == model)
                {
                    selectedModelIndex = i;
                }
                vm.IsSelected = false;
            }
            model.IsSelected = true;
            if (this.MoveToSelectedCellAction != null)
            {
                this.MoveToSelectedCellAction(selectedModelIndex);
            }
        }
    }
}
