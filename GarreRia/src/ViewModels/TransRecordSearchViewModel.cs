/*
 * Collects a transaction type and a time range from two fixed option lists and opens the
 * transaction record list with them. Each option is a Thing that holds a numeric id string and a
 * label. The search command parses both selected ids and passes them to TransRecordViewModel in a
 * TransSearchRecordData. Type ids 1 to 4 match the titles TransRecordViewModel picks, and time ids
 * are day counts that it turns into a date range.
 */
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarreRia.Services;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Navigation parameter. TransType is a type id from 1 to 4, and TransTime is a number of days
    /// counted back, including today.
    /// </summary>
    public class TransSearchRecordData
    {
        public Int32 TransType { get; set; }

        public Int32 TransTime { get; set; }
    }


    public class TransRecordSearchViewModel:BaseViewModel
    {
        private readonly IMvxNavigationService _NavigationService;
        private readonly IDataService _DataService;
        public TransRecordSearchViewModel(IDataService dataService,IMvxNavigationService navigationService)
        {
            // The first argument of each Thing is parsed as an integer on search, so every id here
            // must stay numeric.
            _TypeItems = new List<Thing>
                           {
                               new Thing("1","存款"),
                               new Thing("2","提款"),
                               new Thing("3","转账"),
                               new Thing("4","红利")
                           };

            _SelectedTypeItem = new Thing("1", "存款");

            // Ids are day counts: 3 makes the result list start two days before today, and 30
            // makes it start 29 days before.
            _TimeItems = new List<Thing>
                           {
                               new Thing("1","今天"),
                               new Thing("3","三天"),
                               new Thing("7","七天"),
                               new Thing("30","一个月")
                           };

            _SelectedTimeItem = new Thing("1", "今天");

            Title = "交易记录";
            _DataService = dataService;
            _NavigationService = navigationService;
        }

        #region Ui属性

        /// <summary>
        /// 交易类型
        /// </summary>
        private List<Thing> _TypeItems;

        public List<Thing> TypeItems
        {
            get { return _TypeItems; }
            set
            {
                _TypeItems = value;
                RaisePropertyChanged(() => TypeItems);
            }
        }

        /// <summary>
        /// 默认选择的交易类型
        /// </summary>
        private Thing _SelectedTypeItem;

        public Thing SelectedTypeItem
        {
            get { return _SelectedTypeItem; }
            set
            {
                _SelectedTypeItem = value;
                RaisePropertyChanged(() => SelectedTypeItem);
            }
        }
       

        /// <summary>
        /// 交易时间
        /// </summary>
        private List<Thing> _TimeItems;

        public List<Thing> TimeItems
        {
            get { return _TimeItems; }
            set
            {
                _TimeItems = value;
                RaisePropertyChanged(() => TimeItems);
            }
        }

        /// <summary>
        /// 默认选择的交易时间
        /// </summary>
        private Thing _SelectedTimeItem;

        public Thing SelectedTimeItem
        {
            get { return _SelectedTimeItem; }
            set
            {
                _SelectedTimeItem = value;
                RaisePropertyChanged(() => SelectedTimeItem);
            }
        }

        #endregion

        #region Command属性

        private IMvxCommand _SearchCommand;

        public IMvxCommand SearchCommand
        {
            get { return _SearchCommand ?? (_SearchCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteSearchCommand)); }
        }


        /// <summary>
        /// With the defaults, type id 1 and time id 1 produce TransType 1 and TransTime 1; the list
        /// screen shows these under its first title with a range starting today.
        /// </summary>
        private async Task ExecuteSearchCommand()
        {
            var parmer = new TransSearchRecordData();
            parmer.TransType = int.Parse(_SelectedTypeItem.Id);
            parmer.TransTime = int.Parse(_SelectedTimeItem.Id);

            await _NavigationService.Navigate<TransRecordViewModel, TransSearchRecordData>(parmer);
        }

        #endregion
    }
}
