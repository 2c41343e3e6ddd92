/*
 * Backs a date picker list by holding the items to show. When one is selected through
 * ItemSelectedCommand, it passes that item's Id to the callback supplied by its creator.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class SelectEarlyDateViewModel : BaseViewModel
    {
        /// <summary>
        /// Receives the chosen item's Id and may be null.
        /// </summary>
        public Action<int> HandleSelectDate { get; set; }
        public IMvxCommand ExitCommand { get; set; }

        public IMvxCommand ItemSelectedCommand { get; set; }

        List<EarlyDateItemModel> _Items = new List<EarlyDateItemModel>();

        public SelectEarlyDateViewModel(int selectIndex, List<EarlyDateItemModel> items, Action<int> handleSelectDate)
        {

            Items = items;
            HandleSelectDate = handleSelectDate;
            ExitCommand = new MvxCommand(() => this.ExecuteExitCommand());
            // The typed MvxCommand hands the bound item to the handler.
            ItemSelectedCommand = new MvxCommand<EarlyDateItemModel>((model) => this.ExecuteItemSelectedCommand(model));
        }

        public List<EarlyDateItemModel> Items
        {
            get { return this._Items; }
            set { 
                SetProperty(ref _Items, value);
            }
        }

        #region Method

        void ExecuteExitCommand()
        {
            
        }

        void ExecuteItemSelectedCommand(EarlyDateItemModel model)
        {
            // The null-conditional call skips the callback when none was supplied.
            HandleSelectDate?.Invoke(model.Id);
        }

        #endregion
    }
}
