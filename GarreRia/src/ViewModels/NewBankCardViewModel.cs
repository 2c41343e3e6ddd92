/*
 * Collects and submits a new bank card: the account number, bank, province, city, an optional
 * area, and an SMS code sent to the user's phone. The constructor copies the real name and phone
 * from the data service and derives a State that tells the view whether the user must first bind a
 * real name or a phone; bind-success messages refresh both values. Lookup lists are loaded on
 * demand and cascade: choosing a province loads its cities, and choosing a city loads its areas.
 * On Windows Phone each loader also auto-selects its first entry, which chains the next load.
 * Commit checks the inputs, posts the card, publishes BIND_BANKCARD_SUCCESS and closes the screen
 * two seconds later.
 */
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
    public class NewBankCardViewModel : BaseViewModel
    {
        /// <summary>
        /// Names the prerequisite, if any, that blocks adding a card. RefreshState picks one value,
        /// and the State setter exposes it as IsNeedBindRealName and IsNeedBindPhone.
        /// </summary>
        public enum StateEnum
        {
            /// <summary>
            /// 正常
            /// </summary>
            NORMAL,
            /// <summary>
            /// 需要绑定真实姓名
            /// </summary>
            NEED_BIND_REALNAME,
            /// <summary>
            /// 需要绑定手机
            /// </summary>
            NEED_BIND_PHONE
        }

        private readonly IDeviceService _DeviceService;

        /// <summary>
        /// Holding the token keeps the messenger subscription alive for the life of this view
        /// model.
        /// </summary>
        private readonly MvxSubscriptionToken _Token;
        private readonly IMvxMessenger _Messenager;
        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;
        private readonly IMvxNavigationService _NavigationService;

        public NewBankCardViewModel(IMvxMessenger messenager,IDataService dataService,IDeviceService deviceService, IDialogService dialogService, INetworkResetService resetService,IMvxNavigationService navigationService)
        {
            Title = "添加银行卡";
            _Messenager = messenager;
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;
            _DeviceService = deviceService;
            _NavigationService = navigationService;
            // Assigning Phone through its setter also sets IsGetCodeEnable, so the get-code button
            // starts enabled only when a phone is known.
            OwnerName = dataService.RealName;
            Phone = dataService.Phone;
            _Token = messenager.Subscribe<Messages.LocationMessage>(OnLocationMessage);
            RefreshState();
        }
        private void OnLocationMessage(Messages.LocationMessage message)
        {
            // These two messages mean the phone or real name may have changed on another screen,
            // so the cached values and State are read again from the data service.
            if(message.MessageType== Messages.MessageEnum.BIND_PHONE_SUCCESS
                ||message.MessageType== Messages.MessageEnum.EDIT_USERINFO_SUCCESS)
            {
                OwnerName = _DataService.RealName;
                Phone = _DataService.Phone;
                RefreshState();
            }
        }

        private void RefreshState()
        {
            // The real name is checked before the phone, so a user missing both is sent to bind
            // the real name first. For example, RealName "" with Phone null gives
            // NEED_BIND_REALNAME.
            if (string.IsNullOrEmpty(_DataService.RealName))
            {
                State = StateEnum.NEED_BIND_REALNAME;
            }
            else if (string.IsNullOrEmpty(_DataService.Phone))
            {
                State = StateEnum.NEED_BIND_PHONE;
            }
            else
            {
                State = StateEnum.NORMAL;
            }
        }

        private StateEnum _State;
        /// <summary>
        /// Private, because the view binds only to the two derived flags. The setter assigns both
        /// flags together, so at most one of them is true.
        /// </summary>
        private StateEnum State
        {
            get { return _State; }
            set
            {
                _State = value;
                IsNeedBindRealName = _State == StateEnum.NEED_BIND_REALNAME;
                IsNeedBindPhone = _State == StateEnum.NEED_BIND_PHONE;
            }
        }

        private bool _IsNeedBindRealName;

        public bool IsNeedBindRealName
        {
            get { return _IsNeedBindRealName; }
            set { SetProperty(ref _IsNeedBindRealName, value); }
        }

        private bool _IsNeedBindPhone;

        public bool IsNeedBindPhone
        {
            get { return _IsNeedBindPhone; }
            set { SetProperty(ref _IsNeedBindPhone, value); }
        }

        private bool _IsLoading;

        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        private bool _IsCommitEnable = true;
        public bool IsCommitEnable
        {
            get { return _IsCommitEnable; }
            set
            {
                _IsCommitEnable = value;
                RaisePropertyChanged(() => IsCommitEnable);
            }
        }

        private bool _IsGetCodeEnable;
        public bool IsGetCodeEnable
        {
            get { return _IsGetCodeEnable; }
            set
            {
                _IsGetCodeEnable = value;
                RaisePropertyChanged(() => IsGetCodeEnable);
            }
        }

        /// <summary>
        /// The default text of the get-code button, which is restored when the countdown reaches
        /// zero.
        /// </summary>
        private string _GetCodeButtonText = "获取";

        public string GetCodeButtonText
        {
            get { return _GetCodeButtonText; }
            set
            {
                _GetCodeButtonText = value;
                RaisePropertyChanged(() => GetCodeButtonText);
            }
        }

        private string _OwnerName;

        public string OwnerName
        {
            get { return _OwnerName; }
            set { SetProperty(ref _OwnerName, value); }
        }

        private string _BankCardNumber;

        public string BankCardNumber
        {
            get { return _BankCardNumber; }
            set { SetProperty(ref _BankCardNumber, value); }
        }

        private List<Thing> _ProvinceItems;

        public List<Thing> ProvinceItems
        {
            get { return _ProvinceItems; }
            set { SetProperty(ref _ProvinceItems, value); }
        }

        private Thing _SelectedProvinceItem;

        public Thing SelectedProvinceItem
        {
            get { return _SelectedProvinceItem; }
            set
            {
                // Selecting a province starts the city load with the province Id parsed as an int.
                // Ids are written from LocationItem.Id in ExecuteGetProvincesCommand, so they
                // parse. Setting the selection to null loads nothing.
                SetProperty(ref _SelectedProvinceItem, value);
                if (_SelectedProvinceItem != null)
                    GetCitysCommand.Execute(int.Parse(_SelectedProvinceItem.Id));
            }
        }

        private List<Thing> _CityItems;
        public List<Thing> CityItems
        {
            get { return _CityItems; }
            set { SetProperty(ref _CityItems, value); }
        }

        private Thing _SelectedCityItem;
        public Thing SelectedCityItem
        {
            get { return _SelectedCityItem; }
            set
            {
                // Selecting a city starts the area load with its parsed Id, in the same way as the
                // province setter.
                SetProperty(ref _SelectedCityItem, value);
                if (_SelectedCityItem != null)
                    GetAreasCommand.Execute(int.Parse(_SelectedCityItem.Id));
            }
        }

        private List<Thing> _AreaItems;
        public List<Thing> AreaItems
        {
            get { return _AreaItems; }
            set { SetProperty(ref _AreaItems, value); }
        }

        private Thing _SelectedAreaItem;
        public Thing SelectedAreaItem
        {
            get { return _SelectedAreaItem; }
            set { SetProperty(ref _SelectedAreaItem, value); }
        }

        private string _Phone;
        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone
        {
            get { return _Phone; }
            set
            {
                SetProperty(ref _Phone, value);
                // The get-code button follows the phone: a null or empty phone disables it.
                IsGetCodeEnable = !string.IsNullOrEmpty(_Phone);
            }
        }

        private string _Code;
        /// <summary>
        /// 验证
        /// </summary>
        public string Code
        {
            get { return _Code; }
            set { SetProperty(ref _Code, value); }
        }

        private List<Thing> _BankItems;
        public List<Thing> BankItems
        {
            get { return _BankItems; }
            set { SetProperty(ref _BankItems, value); }
        }

        private Thing _SelectedBankItem;
        public Thing SelectedBankItem
        {
            get { return _SelectedBankItem; }
            set { SetProperty(ref _SelectedBankItem, value); }
        }

        private IMvxCommand _GetBankListCommand;
        public IMvxCommand GetBankListCommand
        {
            get
            {
                // Each command is created on first access and reused after that.
                return _GetBankListCommand ?? (_GetBankListCommand = new MvxAsyncCommand(ExecuteGetBankListCommand));
            }
        }

        private IMvxCommand _GetProvincesCommand;
        public IMvxCommand GetProvincesCommand
        {
            get
            {
                return _GetProvincesCommand ??
                    (_GetProvincesCommand = new MvxAsyncCommand(ExecuteGetProvincesCommand));
            }
        }

        private IMvxCommand<int> _GetCitysCommand;
        public IMvxCommand<int> GetCitysCommand
        {
            get
            {
                // MvxAsyncCommand<int> passes the province id through to ExecuteGetCitysCommand.
                return _GetCitysCommand ??
                    (_GetCitysCommand = new MvxAsyncCommand<int>(ExecuteGetCitysCommand));
            }
        }


        private IMvxCommand<int> _GetAreasCommand;
        public IMvxCommand<int> GetAreasCommand
        {
            get
            {
                return _GetAreasCommand ??
                    (_GetAreasCommand = new MvxAsyncCommand<int>(ExecuteGetAreasCommand));
            }
        }

        private IMvxCommand _GetCodeCommand;

        public IMvxCommand GetCodeCommand
        {
            get
            {
                return _GetCodeCommand ??
                    (_GetCodeCommand = new MvxAsyncCommand(ExecuteGetCodeCommand));
            }
        }

        private IMvxCommand _CommitCommand;
        public IMvxCommand CommitCommand
        {
            get
            {
                return _CommitCommand ??
                    (_CommitCommand = new MvxAsyncCommand(ExecuteCommitCommand));
            }
        }

        private IMvxCommand _GoBindPhoneCommand;

        public IMvxCommand GoBindPhoneCommand
        {
            get
            {
                return _GoBindPhoneCommand ??
                    (_GoBindPhoneCommand = new MvxCommand(ExecuteGoBindPhoneCommand));
            }
        }

        private IMvxCommand _GoBindRealNameCommand;

        public IMvxCommand GoBindRealNameCommand
        {
            get
            {
                return _GoBindRealNameCommand ??
                    (_GoBindRealNameCommand = new MvxCommand(ExecuteGoBindRealNameCommand));
            }
        }

        private void ExecuteGoBindPhoneCommand()
        {
            _NavigationService.Navigate<BindPhoneViewModel>();
        }

        private void ExecuteGoBindRealNameCommand()
        {
            _NavigationService.Navigate<EditUserInfoViewModel>();
        }

        private async Task ExecuteGetBankListCommand()
        {
            // The bank list load has no IsLoading guard, so it can overlap the location loads.
            var method = new GetOutBankListMethod();
            var response = await _ResetService.Execute<BankListResponse>(method);

            if (response!=null)
            {
                var thingItems = new List<Thing>();

                foreach (var item in response.Items)
                {
                    // The bank type number becomes the Thing's Id, which commit later parses back
                    // into AddBankMethod.BankType.
                    thingItems.Add(new Thing(item.BankType.ToString(), item.BankName));
                }
                BankItems = thingItems;

                // Only Windows Phone gets a default bank; on other devices the bank starts
                // unselected.
                if (_DeviceService.DeviceType==DeviceType.WindowsPhone)
                    SelectedBankItem = BankItems?.First();
            }
            
        }

        private async Task ExecuteGetProvincesCommand()
        {
            // If any location lookup is already running, this call returns without loading.
            if (IsLoading) return;
            var method = new GetProvinceListMethod();
            IsLoading = true;
            var response = await _ResetService.Execute<ArrayResponse<LocationItem>>(method);
            // IsLoading is cleared before the selection below, so the city load it chains is not
            // blocked by the guard.
            IsLoading = false;

            if (response != null)
            {
                var thingItems = new List<Thing>();

                foreach (var item in response.Items)
                {
                    thingItems.Add(new Thing(item.Id.ToString(), item.Name));
                }
                ProvinceItems = thingItems;

                // On Windows Phone, selecting the first province runs its setter. That loads the
                // province's cities, which select their first city and load its areas in turn.
                if (_DeviceService.DeviceType == DeviceType.WindowsPhone)
                    SelectedProvinceItem = thingItems?.First();
            }
        }

        private async Task ExecuteGetCitysCommand(int provinceId)
        {
            if (IsLoading) return;
            var method = new GetCityListMethod
            {
                ProvinceId = provinceId
            };
            IsLoading = true;
            var response = await _ResetService.Execute<ArrayResponse<LocationItem>>(method);
            IsLoading = false;

            if (response != null)
            {
                var thingItems = new List<Thing>();

                foreach (var item in response.Items)
                {
                    thingItems.Add(new Thing(item.Id.ToString(), item.Name));
                }
                CityItems = thingItems;
                // On other devices the city is reset to null, so a city from the previous province
                // cannot be submitted. An empty list also gives null.
                if (_DeviceService.DeviceType == DeviceType.WindowsPhone)
                    SelectedCityItem = CityItems.Count>0?CityItems.First():null;
                else
                    SelectedCityItem = null;
            }
        }

        private async Task ExecuteGetAreasCommand(int cityId)
        {
            if (IsLoading) return;
            var method = new GetAreaListMethod
            {
                CityId = cityId
            };
            IsLoading = true;
            var response = await _ResetService.Execute<ArrayResponse<LocationItem>>(method);
            IsLoading = false;

            if (response != null)
            {
                var thingItems = new List<Thing>();

                foreach (var item in response.Items)
                {
                    thingItems.Add(new Thing(item.Id.ToString(), item.Name));
                }
                AreaItems = thingItems;
                // As with cities, the area is reset to null on other devices, or when the list is
                // empty, so a stale area is not sent.
                if (_DeviceService.DeviceType == DeviceType.WindowsPhone)
                    SelectedAreaItem = AreaItems.Count > 0 ? AreaItems.First() : null;
                else
                    SelectedAreaItem = null;
            }
        }


        private async Task ExecuteGetCodeCommand()
        {
            if (IsBusy) return;

            var method = new SendPhoneCodeMethod()
            {
                Phone = Phone,
                Type = "3"
            };
            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(method);
            IsBusy = false;

            // On success the button is disabled and its text counts down from "60s". The callback
            // receives the remaining seconds t: for example, t = 59 shows "59s", and t <= 0
            // re-enables the button with its default text.
            if (response != null)
            {
                IsGetCodeEnable = false;
                GetCodeButtonText = string.Format("{0}s", 60);
                await StartCountDownAsync(60, (t) =>
                {
                    if (t <= 0)
                    {
                        IsGetCodeEnable = true;
                        GetCodeButtonText = "获取";
                    }
                    else
                    {
                        GetCodeButtonText = string.Format("{0}s", t);
                    }
                });
            }

        }

        private async Task ExecuteCommitCommand()
        {
            if (IsBusy) return;
            // The checks only test for null and run in this order, stopping with a toast at the
            // first gap. An empty string for the card number or the code passes, and the area is
            // not required.
            if (_BankCardNumber == null)
            {
                _DialogService.Toast("亲，银行账号要填写哦!");
                return;
            }
            if (_SelectedBankItem == null)
            {
                _DialogService.Toast("亲，银行名称要选择哦!");
                return;
            }
            if (_SelectedProvinceItem == null)
            {
                _DialogService.Toast("亲，省份要选择哦!");
                return;
            }
            if (_SelectedCityItem == null)
            {
                _DialogService.Toast("亲，城市要选择哦!");
                return;
            }

            if (_Code == null)
            {
                _DialogService.Toast("亲，验证码要填写哦!");
                return;
            }


            var method=new AddBankMethod
            {
                BankType=int.Parse(_SelectedBankItem.Id),
                BankAccount=BankCardNumber,
                Province=_SelectedProvinceItem.Value,
                City=_SelectedCityItem.Value,
                Area=_SelectedAreaItem==null?"0": _SelectedAreaItem.Value,
                Code=Code
            };

            IsBusy = true;
            var response = await _ResetService.Execute<ResponseBase>(method);
            IsBusy = false;

            // A null response shows nothing and leaves the form open for another try.
            if (response!=null)
            {
                _DialogService.ToastSuccess("添加成功！");
                // BankCardListViewModel reloads its list when it receives this message.
                _Messenager.Publish(new Messages.LocationMessage(this)
                {
                    MessageType= Messages.MessageEnum.BIND_BANKCARD_SUCCESS
                });
                // The screen closes two seconds after the success toast.
                await Task.Delay(2000)
                    .ContinueWith((arg)=> {
                        Close(this);
                });
            }
            
        }

    }
}
