/*
 * Backs the past-activities list: LoadDataCommand fetches the activity history through the network
 * service under the IsBusy guard and publishes it as Items for the view to bind.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
namespace GarreRia.ViewModels
{
    public class FIFAActivityRecordViewModel:BaseViewModel
    {
        #region Command
        public IMvxCommand LoadDataCommand { get; set; }
        #endregion
        #region Data Source
        #endregion
        #region Field
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;
        /// <summary>
        /// Stays null until the first load returns a non-null response.
        /// </summary>
        private List<FIFAActivityHistoryModel> _Items;
        #endregion
        #region Delegate and Event

        #endregion
        #region Property

        #endregion
        #region Constructor
        public FIFAActivityRecordViewModel(IDialogService dialogService,INetworkResetService resetService)
        {
            Title = "往期活动";
            _DialogService = dialogService;
            _ResetService = resetService;
            LoadDataCommand = new MvxAsyncCommand(ExecuteLoadDataCommand);
        }
        #endregion

        #region Lifecycle
        #endregion
        #region Public
        #endregion
        #region Command Methods
        private async Task ExecuteLoadDataCommand()
        {
            if (IsBusy)
            {
                return;
            }
            var method = new FIFAActivityHistoryMethod();
            IsBusy = true;
            var response = await _ResetService.Execute<ArrayResponse<FIFAActivityHistoryModel>>(method);
            IsBusy = false;
            if (response!=null)
            {
                // A new list is built from response.Items each time, so SetProperty sees a
                // different reference and notifies the view even when the contents match; a null
                // Items would make the List constructor throw ArgumentNullException.
                Items = new List<FIFAActivityHistoryModel>(response.Items);
            }
        }
        #endregion
        #region Func Methods

        #endregion
        #region Property 
        public List<FIFAActivityHistoryModel> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value); }
        }
        #endregion

    }
}
