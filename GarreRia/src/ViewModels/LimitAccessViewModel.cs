/*
 * Backs a restricted-access screen whose single action opens an online customer-service page
 * through the device service.
 */
using MvvmCross.Core.ViewModels;
using GarreRia.Services;

namespace GarreRia.ViewModels
{
    public class LimitAccessViewModel : BaseViewModel
    {
        readonly IDeviceService _DeviceService;
        IMvxCommand _LinkServiceCommand;

        public LimitAccessViewModel(IDeviceService deviceService)
        {
            _DeviceService=deviceService;
        }

        #region link to online service command

        public IMvxCommand LinkServiceCommand
        {
            // The command is created on first read and reused on every later read.
            get { return _LinkServiceCommand ?? (_LinkServiceCommand = new MvxCommand(ExecuteLinkServiceCommand)); }
        }

        void ExecuteLinkServiceCommand()
        {
            _DeviceService.OpenUrl("https://lc.chat/now/LIVECHAT_LICENSE_ID");
        }
        #endregion
    }
}
