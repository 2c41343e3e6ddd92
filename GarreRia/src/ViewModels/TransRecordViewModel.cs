/*
 * Shows a paged list of transaction records for the type and day count chosen on the search
 * screen. Initialize stores both values, picks a title and empty-status text from the type, and
 * runs the first load, which also sets the loading, empty, normal and error status flags. Refresh
 * reloads from the first offset and replaces the list, while load-more requests the next offset
 * and appends to it. All three loads build the same date range from the day count, run each record
 * through ExtendData, and advance _PageIndex by the page size after a successful response.
 */
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using GarreRia.Methods;
using GarreRia.Helpers;
using GarreRia.Models;
using GarreRia.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class TransRecordViewModel : BaseViewModelWithStatus<TransSearchRecordData>
    {
        private readonly IDataService _DateService;
        private readonly INetworkResetService _ResetService;

        private Int32 _TransType { get; set; } = 0;

        private Int32 _TransTime { get; set; } = 0;

        /// <summary>
        /// Holds a record offset rather than a page number. It grows by PageSize after each
        /// successful load and returns to 0 on the initial load and on refresh.
        /// </summary>
        private Int32 _PageIndex { get; set; } = 0;

        public IMvxCommand InitializeDataCommand { get; set; }

        public TransRecordViewModel(IDataService dataService,INetworkResetService resetService)
        {
            _DateService = dataService;
            _ResetService = resetService;
            InitializeDataCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteInitializeDataCommand);
        }

        #region UI属性

        private MvxObservableCollection<TransRecordModel> _Items;

        public MvxObservableCollection<TransRecordModel> Items
        {
            get { return _Items; }
            set
            {
                SetProperty(ref _Items, value);
            }
        }

        #endregion

        public override Task Initialize(TransSearchRecordData parameter)
        {
            return Task.Run(()=>
            {
                _TransType = parameter.TransType;
                _TransTime = parameter.TransTime;
                // Types outside 1 to 4 leave Title unchanged, so the empty-status text uses
                // whatever title was already set.
                switch (parameter.TransType)
                {
                    case 1: Title = "存款记录"; break;
                    case 2: Title = "提款记录"; break;
                    case 3: Title = "转账记录"; break;
                    case 4: Title = "红利记录"; break;
                }

                EmptyStatusText = $"阁下没有任何{Title}。";

                // Started without awaiting, so Initialize completes before the first request
                // finishes.
                InitializeDataCommand.Execute();
            });
        }

        protected async Task ExecuteInitializeDataCommand()
        {
            // Checking both IsBusy and IsLoadMore keeps a refresh from running while a load-more
            // is in flight, and the reverse.
            if (IsBusy || IsLoadMore)
                return;

            var now = DateTime.Now;
            // The range includes today: a day count of 7 starts 6 days back, a count of 1 starts
            // today, and the end date is tomorrow.
            var startTime = now.AddDays(-(_TransTime - 1));
            var endTime = now.AddDays(1);

            _PageIndex = 0;

            var mtd = new GetTransListMethod
            {
                TranType = _TransType,
                StartTime = startTime.ToString("yyyy-MM-dd"),
                Endtime = endTime.ToString("yyyy-MM-dd"),
                PageIndex = _PageIndex,
            };
            IsInLoadingStatus = IsBusy = true;
            var resp = await _ResetService.Execute<TransRecordResponse>(mtd);
            IsInLoadingStatus = IsBusy = false;

            if(resp!=null && resp.Items!=null)
            {
                foreach (var item in resp.Items)
                {
                    item.ExtendData();
                }
                // A full page means more data may follow. For example, with a page size of 20,
                // receiving 20 records keeps load-more on, while receiving 15 turns it off.
                IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;
                Items = new MvxObservableCollection<TransRecordModel>(resp.Items);
                _PageIndex += mtd.PageSize;

                if (Items.Count <= 0)
                {
                    IsInEmptyStatus = true;
                }
                else
                {
                    IsInNormalStatus = true;
                }
            }
            else
            {
                // A null response and a null item list both count as failure here.
                IsInErrorStatus = true;
            }

        }

        #region Command

        private IMvxCommand _LoadDataCommand;
        public IMvxCommand LoadDataCommand
        {
            get { return _LoadDataCommand ?? (_LoadDataCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteLoadDataCommand)); }
        }

        private IMvxCommand _LoadMoreDataCommand;
        public IMvxCommand LoadMoreDataCommand
        {
            get { return _LoadMoreDataCommand ?? (_LoadMoreDataCommand = new MvvmCross.Core.ViewModels.MvxAsyncCommand(ExecuteLoadMoreDataCommand)); }
        }


        private async Task ExecuteLoadDataCommand()
        {
            if (IsBusy || IsLoadMore)
                return;

            var now = DateTime.Now;
            var startTime = now.AddDays(-(_TransTime - 1));
            var endTime = now.AddDays(1);

            _PageIndex = 0;

            var mtd = new GetTransListMethod
            {
                TranType = _TransType,
                StartTime = startTime.ToString("yyyy-MM-dd"),
                Endtime = endTime.ToString("yyyy-MM-dd"),
                PageIndex = _PageIndex,
            };

            // Unlike the initial load, this does not touch the status flags, so a failed refresh
            // keeps the current list and status.
            IsBusy = true;
            var resp = await _ResetService.Execute<TransRecordResponse>(mtd);
            IsBusy = false;

            if (resp != null && resp.Items != null)
            {
                foreach (var item in resp.Items)
                {
                    item.ExtendData();
                }
                IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;
                Items = new MvxObservableCollection<TransRecordModel>(resp.Items);
                _PageIndex += mtd.PageSize;
            }
        }
        private async Task ExecuteLoadMoreDataCommand()
        {
            if (IsBusy || IsLoadMore)
                return;

            var now = DateTime.Now;
            var startTime = now.AddDays(-(_TransTime - 1));
            var endTime = now.AddDays(1);

            var mtd = new GetTransListMethod
            {
                TranType = _TransType,
                StartTime = startTime.ToString("yyyy-MM-dd"),
                Endtime = endTime.ToString("yyyy-MM-dd"),
                PageIndex = _PageIndex,
            };

            // IsLoadMore rather than IsBusy marks this request, and the guard at the top of each
            // load checks both.
            IsLoadMore = true;
            var resp = await _ResetService.Execute<TransRecordResponse>(mtd);
            IsLoadMore = false;

            if (resp != null && resp.Items != null)
            {
                IsCanLoadingMore = resp.Items.Count >= mtd.PageSize;
                foreach (var item in resp.Items)
                {
                    item.ExtendData();
                }
                // Appends to the list created by an earlier successful load, so this relies on
                // Items having been set before.
                Items.AddRange(resp.Items);
                _PageIndex += mtd.PageSize;
            }
        }


        #endregion
    }
}
