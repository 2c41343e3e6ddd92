/*
 * Loads the user's recent bet orders and exposes them with a load status. The command stops if a
 * load is already running, requests the data through the network reset service, and then picks a
 * completed or uncompleted parser based on OrderState. The parsed list goes to BetOrderItems,
 * which notifies bindings.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using MvvmCross.Core.ViewModels;

using GarreRia.Methods;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class LastBetOrdersViewModel : BaseViewModelWithStatus
    {
        readonly IDataService _DataService;
        readonly INetworkResetService _ResetService;
        List<LastBetOrderViewModel> _BetOrderItems;

        public IMvxCommand LoadLastBetsCommand { get; set; }

        public OrderStateEnum OrderState { get; set; }

        public LastBetOrdersViewModel(IDataService dataService, INetworkResetService resetService)
        {
            _DataService = dataService;
            _ResetService = resetService;
            LoadLastBetsCommand = new MvxAsyncCommand(ExecuteLoadLastBetsCommand);
        }

        /// <summary>
        /// Status moves to Loading, then ends as Error when the response is null, Empty when the
        /// list has no items, or Normal otherwise.
        /// </summary>
        async Task ExecuteLoadLastBetsCommand()
        {
            if (IsBusy)
                return;

            Status = StatusEnum.Loading;
            // The prefix increment stores the new value on the data service and also passes it to
            // this request, so each load sends a value one higher than the last.
            var method = new GetLastBetsMethod { SecondTimeZone = ++_DataService.SecondTimeZone };
            var data = await _ResetService.Execute<JObject>(method);
            if (data != null)
            {
                Dictionary<string, object> content = null;
                // OrderState decides which parser reads the shared response.
                switch (OrderState)
                {
                    case OrderStateEnum.Completed:
                        content = LastBetOrderViewModel.LoadCompletedBetOrders(data);
                        break;
                    case OrderStateEnum.UnCompleted:
                        content = LastBetOrderViewModel.LoadUnCompletedBetOrders(data);
                        break;
                }

                // Both parsers return a dictionary, and the order list sits under the "b" key.
                BetOrderItems = (List<LastBetOrderViewModel>)content["b"];
                Status = BetOrderItems.Count > 0 ? StatusEnum.Normal : StatusEnum.Empty;
            }
            else
            {
                Status = StatusEnum.Error;
            }
        }

        public List<LastBetOrderViewModel> BetOrderItems
        {
            get { return _BetOrderItems; }
            set
            {
                _BetOrderItems = value;
                RaisePropertyChanged(() => BetOrderItems);
            }
        }
    }
}
