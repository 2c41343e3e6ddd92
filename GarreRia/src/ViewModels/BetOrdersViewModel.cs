/*
 * Builds the parent view model for bet orders: it sets its title and creates two child record view
 * models, one for uncompleted and one for completed orders, passing both the same data, dialog and
 * network-reset services.
 */
using GarreRia.Models;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class BetOrdersViewModel : BaseViewModel
    {
        public BetOrderRecordsViewModel CompletedViewModel { get; set; }
        public UnBetOrderRecordsViewModel UnCompletedViewModel { get; set; }

        public BetOrdersViewModel(IDataService dataService, IDialogService dialogService, INetworkResetService resetService)
        {
            Title = "投注记录";
            UnCompletedViewModel = new UnBetOrderRecordsViewModel(dataService, dialogService, resetService);
            CompletedViewModel = new BetOrderRecordsViewModel(dataService, dialogService, resetService);
        }
    }
}
