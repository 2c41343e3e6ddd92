/*
 * Backs the personal center screen. It builds a fixed menu of four entries (bind phone, bind
 * email, bank cards, change password), each linked to a navigation command. The phone and email
 * entries open either a bind screen or a change screen, depending on whether the data service
 * already stores that value. The real name comes from the data service and decides whether user
 * info counts as set. It is read again whenever an edit-user-info success message arrives.
 */
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class PersonalExpandViewModel : BaseViewModel
    {
        /// <summary>
        /// Keeps the messenger subscription alive; without a referenced token MvvmCross drops it.
        /// </summary>
        private readonly MvxSubscriptionToken _Token;
        private readonly IMvxMessenger _Messenger;
        private readonly IDeviceService _DeviceService;
        private readonly IDataService _DataService;
        private readonly IMvxNavigationService _NavigationService;
        private bool _IsSetUserInfo;
        private List<PersonalItemModel> _MenuItems;
        private string _RealName;

        public IMvxCommand BindPhoneCommand { get; set; }
        public IMvxCommand BindEmailCommand { get; set; }
        public IMvxCommand EditUserInfoCommand { get; set; }
        public IMvxCommand BankCardListCommand { get; set; }
        public IMvxCommand ModifyPasswordCommand { get; set; }

        public PersonalExpandViewModel(IMvxMessenger messenger, IDataService dataService,
            IDeviceService deviceService, IMvxNavigationService navigationService)
        {
            Title = "个人中心";

            _Messenger = messenger;
            _DataService = dataService;
            _DeviceService = deviceService;
            _NavigationService = navigationService;

            BindPhoneCommand = new MvxAsyncCommand(ExecuteBindPhoneCommand);
            BindEmailCommand = new MvxAsyncCommand(ExecuteBindEmailCommand);
            EditUserInfoCommand = new MvxAsyncCommand(ExecuteEditUserInfoCommand);
            BankCardListCommand = new MvxAsyncCommand(ExecuteBankCardListCommand);
            ModifyPasswordCommand = new MvxAsyncCommand(ExecuteModifyPasswordCommand);

            // The commands are created above because each menu entry keeps a reference to its
            // command. Creating them after this list would leave the entries with null commands.
            _MenuItems = new List<PersonalItemModel>
            {
                new PersonalItemModel
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "绑定手机",
                    ImageName = "ICBindPhone",
                    ExecuteIndicator = BindPhoneCommand
                },
                new PersonalItemModel()
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "绑定邮箱",
                    ImageName = "ICBindEmail",
                    ExecuteIndicator = BindEmailCommand
                },
                new PersonalItemModel()
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "银行卡",
                    ImageName = "ICBindBankCard",
                    ExecuteIndicator = BankCardListCommand
                },
                new PersonalItemModel()
                {
                    PositionType = PersonalItemModel.PositionEnum.Bottom,
                    Name = "修改密码",
                    ImageName = "ICModifyPasswd",
                    ExecuteIndicator = ModifyPasswordCommand
                }
            };

            // A non-empty real name from the data service marks the user info as already filled
            // in.
            RealName = _DataService.RealName;

            IsSetUserInfo = !string.IsNullOrEmpty(RealName);

            // Subscribes last, after the fields the handler reads have been set.
            _Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);
        }

        private void OnLocationMessage(LocationMessage message)
        {
            // Only the edit success message matters here. It refreshes the name and the flag from
            // the data service, which by then should hold the edited values.
            if (message.MessageType == MessageEnum.EDIT_USERINFO_SUCCESS)
            {
                RealName = _DataService.RealName;

                IsSetUserInfo = !string.IsNullOrEmpty(RealName);
            }
        }

        /// <summary>
        /// 执行绑定邮箱命令
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteBindEmailCommand()
        {
            // With no stored email the user is sent to bind one; otherwise the user is sent to
            // change the existing one.
            if (string.IsNullOrEmpty(_DataService.Email))
            {
                await _NavigationService.Navigate<BindEmailViewModel>();
            }
            else
            {
                await _NavigationService.Navigate<ChangeEmailViewModel>();
            }
        }

        /// <summary>
        /// 执行绑定手机命令
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteBindPhoneCommand()
        {
            // Same choice as for email: bind when no phone is stored, change when one is.
            if (string.IsNullOrEmpty(_DataService.Phone))
            {
                await _NavigationService.Navigate<BindPhoneViewModel>();
            }
            else
            {
                await _NavigationService.Navigate<ChangePhoneViewModel>();
            }
        }

        /// <summary>
        /// 执行编辑个人信息命令
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteEditUserInfoCommand()
        {
            // Editing is allowed only while no real name is set. Once IsSetUserInfo is true, the
            // command does nothing.
            if (IsSetUserInfo)
                return;
            await _NavigationService.Navigate<EditUserInfoViewModel>();
        }

        /// <summary>
        /// 执行银行卡列表命令
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteBankCardListCommand()
        {
            await _NavigationService.Navigate<BankCardListViewModel>();
        }

        /// <summary>
        /// 执行修改登录密码命令
        /// </summary>
        private async Task ExecuteModifyPasswordCommand()
        {
            await _NavigationService.Navigate<ModifyPasswordViewModel>();
        }

        public bool IsSetUserInfo
        {
            get { return _IsSetUserInfo; }
            // SetProperty stores the value and raises a change notification only when the value
            // actually differs.
            set { this.SetProperty(ref _IsSetUserInfo, value); }
        }

        public List<PersonalItemModel> MenuItems
        {
            get { return _MenuItems; }
            set { this.SetProperty(ref _MenuItems, value); }
        }

        public string RealName
        {
            get { return _RealName; }
            set { this.SetProperty(ref _RealName, value); }
        }
    }
}
