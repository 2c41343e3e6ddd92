/*
 * Holds a download link passed in at construction; when the user confirms, it asks the device
 * service to open that link.
 */
using MvvmCross.Core.ViewModels;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class DownloadBetAppViewModel : BaseViewModel
    {
        #region Fields

        readonly IDeviceService _DeviceService;

        public IMvxCommand ConfirmCommand { get; set; }

        public string DownloadAppUrl { get; set; }

        #endregion

        public DownloadBetAppViewModel(IDeviceService deviceService, string downloadAppUrl)
        {
            DownloadAppUrl = downloadAppUrl;
            _DeviceService = deviceService;

            ConfirmCommand = new MvxCommand(ExecuteConfirmCommand);
        }

        void ExecuteConfirmCommand()
        {
            // A null or empty link makes confirming do nothing rather than handing an empty
            // address to the device service.
            if (!string.IsNullOrEmpty(DownloadAppUrl))
            {
                _DeviceService.OpenUrl(DownloadAppUrl);
            }
        }
    }
}
