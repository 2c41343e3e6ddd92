/*
 * Backs the customer service screen. Its single command opens the customer service URL, taken from
 * the network reset service, through the device service. The constructor sets the title and
 * creates the command once.
 */
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using GarreRia.Methods;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
	public class CustomerServiceViewModel : BaseViewModel
    {
        public IMvxCommand GoCustomerServiceCommand { get; set; } 

        #region 依赖注入

        private readonly IDeviceService _DeviceService;
        private readonly INetworkResetService _ResetService;

        #endregion

        public CustomerServiceViewModel(IDeviceService deviceService, INetworkResetService resetService)
        {
            this.Title = "客服中心";
            this._ResetService = resetService;
            this._DeviceService = deviceService;

            // Assigned once here. The public setter lets a caller replace it, but nothing in this
            // class does.
            this.GoCustomerServiceCommand = new MvxCommand(this.ExecuteGoCustomerServiceCommand);
        }

        /// <summary>
        /// The URL is read each time the command runs, not when the view model is built.
        /// </summary>
        private void  ExecuteGoCustomerServiceCommand()
        {
            this._DeviceService.OpenUrl(this._ResetService.CustomerServiceUrl);
        }
    }
}
