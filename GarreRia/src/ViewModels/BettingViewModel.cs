/*
 * Runs the screen for one bet. The constructor builds BettingModel from an event, its odds and an
 * odds id. LoadBetCommand sends an AddBetMethod request and fills the display properties from the
 * first detail entry and first sport entry of the response. A 10-step countdown then repeats that
 * request. Text typed into InputAmountChip is checked against the bet limits and gives the
 * possible win. PlaceBetCommand sends one chip, shows the result and reports it through the two
 * Action callbacks. WagerStatusCommand checks the placed order by OrderNo. IsLoading keeps refresh
 * and placement requests from overlapping.
 */
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Helpers;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;
using System.Linq.Expressions;

namespace GarreRia.ViewModels
{
    public class BettingViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// 选择的博彩模型
        /// </summary>
        public BettingModel BettingModel { get; set; }

        /// <summary>
        /// 投注金额
        /// </summary>
        public float Stake
        {
            get { return _Stake; }
            set
            {
                SetProperty(ref _Stake, value);
            }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        public long OrderNo
        {
            get { return _OrderNo; }
            set
            {
                SetProperty(ref _OrderNo, value);
            }
        }

        /// <summary>
        /// The getter ANDs the data flag with the amount flag, while the setter writes only the
        /// data flag. Valid server data with an empty or out-of-range amount therefore still reads
        /// false.
        /// </summary>
        public bool IsValidated
        {
            get { return _IsValidated && _IsAmountValidated; }
            set
            {
                _IsValidated = value;
                RaisePropertyChanged(() => IsValidated);
            }
        }

        /// <summary>
        /// Raises the change for IsValidated, not for itself, so bindings to the combined flag
        /// update when the amount's validity changes.
        /// </summary>
        public bool IsAmountValidated
        {
            get { return _IsAmountValidated; }
            set
            {
                _IsAmountValidated = value;
                RaisePropertyChanged(() => IsValidated);
            }
        }

        /// <summary>
        /// Set true only by UpdateDetails(true) when the status is success or confirming; no shown
        /// code sets it back to false.
        /// </summary>
        public bool IsBetted
        {
            get { return _IsBetted; }
            set
            {
                _IsBetted = value;
                RaisePropertyChanged(() => IsBetted);
            }
        }

        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public bool IsShowNormal
        {
            get { return _IsShowNormal; }
            set
            {
                _IsShowNormal = value;
                RaisePropertyChanged(() => IsShowNormal);
            }
        }

        /// <summary>
        /// Starts as true through its field initializer and is cleared only after the first load
        /// whose server data passes UpdateDetails.
        /// </summary>
        public bool IsShowLoading
        {
            get { return _IsShowLoading; }
            set
            {
                _IsShowLoading = value;
                RaisePropertyChanged(() => IsShowLoading);
            }
        }

        public string StatusMessage
        {
            get { return _StatusMessage; }
            set
            {
                _StatusMessage = value;
                RaisePropertyChanged(() => StatusMessage);
            }
        }

        public string CompetitionName
        {
            get { return _CompetitionName; }
            set
            {
                _CompetitionName = value;
                RaisePropertyChanged(() => CompetitionName);
            }
        }

        public string PeriodName
        {
            get { return _PeriodName; }
            set
            {
                _PeriodName = value;
                RaisePropertyChanged(() => PeriodName);
            }
        }

        public string HomeTeamName
        {
            get { return _HomeTeamName; }
            set
            {
                _HomeTeamName = value;
                RaisePropertyChanged(() => HomeTeamName);
            }
        }

        public string AwayTeamName
        {
            get { return _AwayTeamName; }
            set
            {
                _AwayTeamName = value;
                RaisePropertyChanged(() => AwayTeamName);
            }
        }

        public string Score
        {
            get { return _Score; }
            set
            {
                _Score = value;
                RaisePropertyChanged(() => Score);
            }
        }

        public string Balance
        {
            get { return _Balance; }
            set
            {
                _Balance = value;
                RaisePropertyChanged(() => Balance);
            }
        }

        public string OddsName
        {
            get { return _OddsName; }
            set
            {
                _OddsName = value;
                RaisePropertyChanged(() => OddsName);
            }
        }

        public string OddsString
        {
            get { return _OddsString; }
            set
            {
                _OddsString = value;
                RaisePropertyChanged(() => OddsString);
            }
        }

        public bool OddsInscreased
        {
            get { return _OddsInscreased; }
            set
            {
                _OddsInscreased = value;
                RaisePropertyChanged(() => OddsInscreased);
            }
        }

        private bool _OddsDescreased { get; set; }

        public bool OddsDescreased
        {
            get { return _OddsDescreased; }
            set
            {
                _OddsDescreased = value;
                RaisePropertyChanged(() => OddsDescreased);
            }
        }

        public string Currency
        {
            get { return _Currency; }
            set
            {
                _Currency = value;
                RaisePropertyChanged(() => Currency);
            }
        }

        /// <summary>
        /// Display text only; validation reads MinBetValue and MaxBetValue.
        /// </summary>
        public string MinBet
        {
            get { return _MinBet; }
            set
            {
                _MinBet = value;
                RaisePropertyChanged(() => MinBet);
            }
        }

        public string MaxBet
        {
            get { return _MaxBet; }
            set
            {
                _MaxBet = value;
                RaisePropertyChanged(() => MaxBet);
            }
        }

        public float MinBetValue
        {
            get { return _MinBetValue; }
            set
            {
                _MinBetValue = value;
                RaisePropertyChanged(() => MinBetValue);
            }
        }

        public float MaxBetValue
        {
            get { return _MaxBetValue; }
            set
            {
                _MaxBetValue = value;
                RaisePropertyChanged(() => MaxBetValue);
            }
        }

        public string MightWin
        {
            get { return _MightWin; }
            set
            {
                _MightWin = value;
                RaisePropertyChanged(() => MightWin);
            }
        }

        /// <summary>
        /// Counts down with each ScheduleTimer tick; at 0 the timer callback runs UpdateBetCommand.
        /// </summary>
        public int CountDownTime
        {
            get { return _CountDownTime; }
            set
            {
                _CountDownTime = value;
                RaisePropertyChanged(() => CountDownTime);
            }
        }

        /// <summary>
        /// Parses the typed amount and checks it against the limits held at the time it is typed.
        /// For example, with limits 10 and 500, "50" is valid and MightWin becomes 50 × WinOdds as
        /// currency, while "abc" is invalid and shows "0". A later refresh that changes the limits
        /// does not recheck this text.
        /// </summary>
        public string InputAmountChip
        {
            get { return _InputAmountChip; }
            set
            {
                _InputAmountChip = value;
                RaisePropertyChanged(() => InputAmountChip);

                float amt = 0;

                if (Single.TryParse(_InputAmountChip, out amt))
                {
                    IsAmountValidated = amt >= MinBetValue && amt <= MaxBetValue;

                    MightWin = MightWinForBet(amt);
                }
                else
                {
                    IsAmountValidated = false;

                    MightWin = "0";
                }

            }
        }

        /// <summary>
        /// Multiplier set by UpdateDetails through BettingModel.WinOddsForSport; MightWinForBet
        /// multiplies the stake by it.
        /// </summary>
        public float WinOdds { get; set; }

        public float LossOdds { get; set; }

        /// <summary>
        /// True when the detail's MaxBet is exactly 0. The refresh path then shows a re-login
        /// message instead of the sport's status.
        /// </summary>
        public bool MightKickOut { get; set; }

        public BetStatus Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set
            {
                _ErrorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        #endregion
        
        #region Private variables

        private float _Stake;
        public long _OrderNo;

        private bool _IsValidated;
        private bool _IsAmountValidated;
        private bool _IsBetted;
        private bool _IsLoading;
        private bool _IsShowNormal;
        /// <summary>
        /// Starts true so the loading view shows before the first successful load.
        /// </summary>
        private bool _IsShowLoading = true;
        private string _StatusMessage;

        private string _CompetitionName;
        private string _PeriodName;
        private string _HomeTeamName;
        private string _AwayTeamName;
        private string _Score;
        private string _Balance;
        private string _OddsName;
        private string _OddsString;
        private bool _OddsInscreased;
        private string _Currency;
        private string _MinBet;
        private string _MaxBet;
        private float _MinBetValue;
        private float _MaxBetValue;
        private string _MightWin;
        private int _CountDownTime;

        private string _InputAmountChip;
        private BetStatus _Status;
        private string _ErrorMessage;

        /// <summary>
        /// Network calls in this class go through _ResetService; _DataService only supplies the
        /// counter that wager-status requests increment.
        /// </summary>
        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;


        #endregion

        #region Bet commands

        /// <summary>
        /// Starts WagerStatusAsyncTimer, whose callback is ExecuteWagerStatusCommand.
        /// </summary>
        public IMvxCommand WagerStatusCommand { get; set; }

        public LastBetsAsyncTimer WagerStatusAsyncTimer { get; set; }
      
        #endregion

        /// <summary>
        /// Invoked when placement returns null or leaves IsBetted false.
        /// </summary>
        public Action PlaceBetDidFailured { get; set; }

        public Action PlaceBetDidSuccessed { get; set; }

        #region Construct

        /// <summary>
        /// Only builds the model, the timer and the wager command; no request is sent until
        /// LoadBetCommand runs.
        /// </summary>
        public BettingViewModel(
            IDataService dataService,
            IDialogService dialogService,
            INetworkResetService resetService,
            GenericEventModel eventModel,
            OddsModel oddsModel,
            string oddsId,
            bool isInplay)
        {
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;

            BettingModel = new BettingModel().InitWithParameter(
                BettingParameterModel.BettingParameterWithEvent(eventModel, oddsModel, oddsId, isInplay));

            // The timer is given 2000 and ExecuteWagerStatusCommand, which returns true once the
            // order's status is decided.
            WagerStatusAsyncTimer = new LastBetsAsyncTimer(2000, ExecuteWagerStatusCommand);

            WagerStatusCommand = new MvxAsyncCommand(async () => await WagerStatusAsyncTimer.StartBeforeAsync());

        }

        /// <summary>
        /// Reads only the first detail entry and the first sport entry. If either is missing or the
        /// model has an error, it clears IsValidated, copies the error and returns, leaving the
        /// other display properties as they were. isBetting picks the placement message set (true)
        /// or the load and refresh set (false).
        /// </summary>
        private void UpdateDetails(bool isBetting)
        {
            BettingDetailModel detailModel = BettingModel.Details != null && BettingModel.Details.Count > 0 ? BettingModel.Details[0] : null;
            BettingSportModel sportModel = BettingModel.Sports != null && BettingModel.Sports.Count > 0 ? BettingModel.Sports[0] : null;

            if (!string.IsNullOrEmpty(BettingModel.ErrorMessage)
                || detailModel == null
                || sportModel == null)
            {
                IsValidated = false;

                ErrorMessage = BettingModel.ErrorMessage;

                return;
            }

            IsValidated = true;

            ErrorMessage = string.Empty;

            MightKickOut = detailModel.MaxBet == 0f;

            // Success and confirming copy Stake and OrderNo. A non-zero OrderNo then blocks any
            // further placement and is the key that wager-status checks look up.
            if (isBetting)
            {
                switch (BettingModel.Status)
                {
                    case BetStatus.BetSuccess:

                        IsBetted = true;

                        Stake = detailModel.Stake;

                        OrderNo = detailModel.OrderNo;

                        StatusMessage = "投注成功。";

                        break;

                    case BetStatus.BetUnavailble:
                    case BetStatus.BetUnavailble2:

                        StatusMessage = "您的帐户已被冻结";

                        break;

                    case BetStatus.BetUnavailble3:

                        StatusMessage = "请删除无效选项以进行过关投注。";

                        break;

                    case BetStatus.BetUnavailble4:

                        StatusMessage = "Error found, please contact the customer service for help.";

                        break;

                    case BetStatus.BetConfirming:
                    case BetStatus.BetConfirming2:

                        IsBetted = true;

                        Stake = detailModel.Stake;

                        OrderNo = detailModel.OrderNo;

                        StatusMessage = "注单正在确认中。";

                        break;

                    // Falls back in order: the detail's message, then the sport's message, then
                    // the combined summary/detail text, then a generic error.
                    default:

                        if (!string.IsNullOrEmpty(detailModel.StatusMessage))
                        {
                            StatusMessage = detailModel.StatusMessage;
                        }
                        else if (!string.IsNullOrEmpty(sportModel.StatusMessage))
                        {
                            StatusMessage = sportModel.StatusMessage;
                        }
                        else
                        {
                            string statusMessaage = SportStatusMessage(sportModel);

                            if (string.IsNullOrEmpty(statusMessaage))
                            {
                                statusMessaage = "Error found, please contact the customer service for help.";
                            }

                            StatusMessage = statusMessaage;
                        }

                        break;
                }

            }
            else
            {
                switch (BettingModel.Status)
                {
                    case BetStatus.BetUnavailble:
                    case BetStatus.BetUnavailble2:

                        StatusMessage = "您的帐户已被冻结";

                        break;

                    case BetStatus.BetUnavailble3:

                        StatusMessage = "请删除无效选项以进行过关投注";

                        break;

                    case BetStatus.BetUnavailble4:

                        StatusMessage = "Error found, please contact the customer service for help.";

                        break;
                    // On refresh there is no summary text; MightKickOut comes first, then the
                    // sport's own message, then only the detail text (score, handicap or odds
                    // changed).
                    default:

                        if (MightKickOut)
                        {
                            StatusMessage = "您可能需要重新登录才能下注";
                        }
                        else if (!string.IsNullOrEmpty(sportModel.StatusMessage))
                        {
                            StatusMessage = sportModel.StatusMessage;
                        }
                        else
                        {
                            StatusMessage = SportStatusDetailMessage(sportModel);
                        }

                        break;
                }
            }


            // Copied after the message is chosen, so bindings see the status and its message from
            // the same response.
            Status = BettingModel.Status;

            CompetitionName = sportModel.Competition;

            PeriodName = sportModel.PeriodName;

            HomeTeamName = sportModel.Home;

            AwayTeamName = sportModel.Away;

            Score = "VS";

            // For example, HomeScore 1 and AwayScore 0 give Score "1-0", and OddsName becomes
            // "OddsName BetName(1-0)". Without a displayed score, Score stays "VS".
            if (sportModel.DisplayScore)
            {
                Score = string.Format("{0}-{1}", sportModel.HomeScore, sportModel.AwayScore);

                OddsName = string.Format("{0} {1}({2})", sportModel.OddsName, sportModel.BetName, Score);
            }
            else
            {
                OddsName = string.Format("{0}", sportModel.BetName);
            }

            // Names longer than 8 characters are cut to 8 and get "..." appended, so a
            // 10-character name shows as 11 characters.
            var displayOdds = sportModel.OddsName;
            if (displayOdds.Length > 8)
            {
                displayOdds = displayOdds.Substring(0, 8);
                displayOdds += "...";
            }
            // A parameter other than empty or "0" is shown before the odds. Otherwise the odds
            // shown fall back to EOdds when Odds is exactly 0, e.g. Odds 0 and EOdds 1.85 give
            // "@1.85".
            if (!string.IsNullOrEmpty(sportModel.OddsParameter) && sportModel.OddsParameter != "0")
            {
                OddsString = string.Format("{0} {1} @ {2:F}", displayOdds, sportModel.OddsParameter, sportModel.Odds);
            }
            else
            {
                OddsString = string.Format("{0} @{1:F}", displayOdds, sportModel.Odds.Equals(0f) ? sportModel.EOdds : sportModel.Odds);
            }

            var stake = "投注额:";
            // Without a currency in the model, Currency keeps its earlier value.
            if (!string.IsNullOrEmpty(BettingModel.Currency))
            {
                Currency = string.Format("{0}{1}", stake, BettingModel.Currency);
            }

            // With MinBet 10 and MaxBet 500 this gives "最低投注10" and MaxBet "10-500".
            MinBet = string.Format("最低投注{0}", detailModel.MinBet);

            MaxBet = string.Format("{0}-{1}", detailModel.MinBet, detailModel.MaxBet);


            MinBetValue = detailModel.MinBet;

            MaxBetValue = detailModel.MaxBet;

            WinOdds = BettingModel.WinOddsForSport(sportModel, detailModel);

            LossOdds = BettingModel.LossOddsForSport(sportModel, detailModel);

            OddsInscreased = sportModel.DidOddsInscreased();

            OddsDescreased = sportModel.DidOddsDescreased();

        }

        public string FormatMoney(float money)
        {
            // The "C" specifier formats with the current culture's currency symbol and decimal
            // places.
            return string.Format("{0:C}", money);
        }

        /// <summary>
        /// With WinOdds 0.9 and a stake of 100, this formats 90 as currency.
        /// </summary>
        public string MightWinForBet(float money)
        {
            return FormatMoney(money * WinOdds);
        }

        /// <summary>
        /// Same as MightWinForBet but uses LossOdds.
        /// </summary>
        public string MightLossForBet(float money)
        {
            return FormatMoney(money * LossOdds);
        }

        /// <summary>
        /// Joins the two parts. Both present give "summary，detail。", one present gives "part。", and
        /// none give an empty string, which the caller replaces with a generic error.
        /// </summary>
        private string SportStatusMessage(BettingSportModel model)
        {
            string sumaryMessage = SportStatusSumaryMessage(model);

            string statusMessage = SportStatusDetailMessage(model);

            if (string.IsNullOrEmpty(sumaryMessage) && string.IsNullOrEmpty(statusMessage))
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(sumaryMessage) && !string.IsNullOrEmpty(statusMessage))
            {
                return string.Format("{0}，{1}。", sumaryMessage, statusMessage);
            }

            return string.Format("{0}。", !string.IsNullOrEmpty(sumaryMessage) ? sumaryMessage : statusMessage);
        }

        /// <summary>
        /// Checked in a fixed order, so a model that reports open wins over paused, and paused wins
        /// over closed.
        /// </summary>
        private string SportStatusSumaryMessage(BettingSportModel model)
        {
            if (model.DidOpened())
            {
                return "接受投注";
            }
            else if (model.DidPaused())
            {
                return "暂停投住";
            }
            else if (model.DidClosed())
            {
                return "已关闭受注";
            }

            return string.Empty;
        }

        /// <summary>
        /// A score change takes priority over a handicap change, which takes priority over an odds
        /// change; only one is reported.
        /// </summary>
        private string SportStatusDetailMessage(BettingSportModel model)
        {
            if (model.DidScoreChanged())
            {
                return "比分已更改";
            }
            else if (model.DidParameterChanged())
            {
                return "让球已更改";
            }
            else if (model.DidOddsChanged())
            {
                return "赔率已更改";
            }

            return string.Empty;
        }

        #endregion

        #region Scheduled update
        public ScheduleTimer UpdateScheduleTimer { get; set; }
        public virtual bool IsInplay
        {
            get
            {
                // Reads the first request parameter; the constructor builds the parameters from
                // its isInplay argument.
                return BettingModel.Parameters[0].Inplay;
            }
        }

        /// <summary>
        /// Public. Each load or refresh creates a new source and passes its token to that add-bet
        /// request, so cancelling affects only the latest one. Placement requests do not use it.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }

        #endregion

        #region Bet commands

        private IMvxCommand _LoadBalanceCommand;
        public IMvxCommand LoadBalanceCommand
        {
            // Each command is created once, on first access, and then reused.
            get { return _LoadBalanceCommand ?? (_LoadBalanceCommand = new MvxAsyncCommand(ExecuteLoadBalanceCommand)); }
        }

        private IMvxCommand _LoadBetCommand;
        public IMvxCommand LoadBetCommand
        {
            get { return _LoadBetCommand ?? (_LoadBetCommand = new MvxAsyncCommand(ExecuteLoadBetCommand)); }
        }

        private IMvxCommand _UpdateBetCommand;
        public IMvxCommand UpdateBetCommand
        {
            get { return _UpdateBetCommand ?? (_UpdateBetCommand = new MvxAsyncCommand(ExecuteUpdateBetCommand)); }
        }

        private IMvxCommand _PlaceBetCommand;
        public IMvxCommand PlaceBetCommand
        {
            get { return _PlaceBetCommand ?? (_PlaceBetCommand = new MvxAsyncCommand(ExecutePlaceBetCommand)); }
        }

        public async Task ExecuteLoadBalanceCommand()
        {
            // Asks for the "sportsbook" wallet. A null response shows the maintenance text;
            // otherwise the balance is shown with two decimals.
            var getUserWaletMethod = new GetUserWalletMethod() { WalletCode = "sportsbook" };

            var walletResp = await _ResetService.Execute<GetUserWalletResponse>(getUserWaletMethod);

            if (walletResp == null)
            {
                Balance = "维护中";
            }
            else
            {
                Balance = walletResp.Balance.ToString("F2");
            }


        }

        /// <summary>
        /// First load of the bet. It does nothing when the model yields no parameters. A null
        /// response only sets a network error message, and the loading view stays up.
        /// </summary>
        public async Task ExecuteLoadBetCommand()
        {
            var betOdds = BettingModel.ConvertParameters();

            if (betOdds == null || betOdds.Count <= 0)
            {
                Mvx.Trace("缺少必要的参数 Parameters");

                return;
            }

            CancellationTokenSource = new CancellationTokenSource();

            var addBetMethod = new AddBetMethod()
            {
                Bets = betOdds,

                Single = BettingModel.Single,
            };


            // IsBusy is set here rather than IsLoading, so a refresh or placement is not blocked
            // by this first load.
            IsBusy = true;

            var response = await _ResetService.Execute<JObject>(addBetMethod, CancellationTokenSource.Token);

            IsBusy = false;

            if (response != null)
            {
                BettingModel.Initialize(response);

                UpdateDetails(false);


                // Reads the raw field, not IsValidated, because no amount has been entered yet.
                // IsValidated would be false here even for good data.
                if (_IsValidated)
                {
                    StartScheduleTimer();

                    IsShowLoading = false;

                    IsShowNormal = true;
                }

            }
            else
            {
                ErrorMessage = "网络状况不佳，请稍后再试～";
            }


        }

        /// <summary>
        /// Resets the countdown and stops any earlier timer, so restarts from refresh do not leave
        /// two timers running. Each successful refresh calls this again, which keeps the cycle
        /// going. The command runs without being awaited.
        /// </summary>
        public void StartScheduleTimer()
        {
            CountDownTime = 10;

            UpdateScheduleTimer?.Stop();

            UpdateScheduleTimer = new ScheduleTimer(10, (index) =>
            {
                CountDownTime = index;
                if (index == 0)
                {
                    UpdateBetCommand.Execute();
                }
            });

            _ScheduleUpdateCommand = new MvxAsyncCommand(async () =>
            {
                await UpdateScheduleTimer.StartAsync();
            });

            _ScheduleUpdateCommand.Execute();

        }

        private IMvxCommand _ScheduleUpdateCommand { get; set; }

        /// <summary>
        /// Skips the tick while another refresh or a placement is in flight. It works on an updated
        /// copy and swaps it in only for a non-null response. A null response does not restart the
        /// countdown, so refreshing stops until StartScheduleTimer runs again.
        /// </summary>
        public async Task ExecuteUpdateBetCommand()
        {
            if (IsLoading)
            {
                return;
            }

            try
            {
                BettingModel bettingModel = BettingModel.BettingModelByUpdateParameters();

                var betOdds = bettingModel.ConvertParameters();
                if (betOdds == null || betOdds.Count <= 0)
                {
                    Mvx.Trace("缺少必要的参数 Parameters");

                    return;
                }

                CancellationTokenSource = new CancellationTokenSource();

                var addBetMethod = new AddBetMethod()
                {
                    Bets = betOdds,

                    Single = bettingModel.Single,
                };


                IsLoading = true;

                var response = await _ResetService.Execute<JObject>(addBetMethod, CancellationTokenSource.Token);

                IsLoading = false;

                if (response != null)
                {
                    bettingModel.Initialize(response);

                    BettingModel = bettingModel;

                    UpdateDetails(false);

                    StartScheduleTimer();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building or sending the request are only traced; the current
                // BettingModel is kept.
                Mvx.Trace("请求超时～～" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Places one bet with the typed amount. The amount is re-parsed and range-checked here
        /// because the command can run whatever IsAmountValidated says.
        /// </summary>
        public async Task ExecutePlaceBetCommand()
        {
            // Once an order number exists the same screen cannot place a seldedor.
            if (IsLoading || OrderNo != 0)
            {
                return;
            }

            float amountChip;
            if (!Single.TryParse(_InputAmountChip, out amountChip))
            {
                _DialogService.Toast("请输入正确的金额，亲。");

                return;
            }

            if (amountChip < MinBetValue || amountChip > MaxBetValue)
            {
                _DialogService.Toast("请输入正确的金额，亲。");
                return;
            }

            // Sends an updated copy of the parameters, so the shown model is replaced only when a
            // response arrives.
            BettingModel bettingModel = this.BettingModel.BettingModelByUpdateParameters();
            var betOdds = bettingModel.ConvertParameters();
            if (betOdds == null || betOdds.Count <= 0)
            {
                Mvx.Trace("缺少必要的参数 Parameters");

                return;
            }

            // The request carries exactly one chip, the parsed amount.
            var placeBetMethod = new PlaceBetMethod()
            {
                Bets = betOdds,
                Chips = new List<float>
                {
                    amountChip,
                },
                Single = bettingModel.Single,
            };

            // Clearing the flag during the request turns the combined IsValidated off. It is set
            // back to true afterwards for any outcome, and UpdateDetails may then clear it again.
            IsValidated = false;

            IsLoading = true;

            var response = await _ResetService.Execute<JObject>(placeBetMethod);

            IsLoading = false;

            IsValidated = true;

            if (response != null)
            {

                bettingModel.Initialize(response);

                BettingModel = bettingModel;

                UpdateDetails(true);

                // IsBetted can only be true here if this response reported success or confirming,
                // since an earlier OrderNo would have stopped the method at the guard.
                if (IsBetted)
                {
                    MightWin = MightWinForBet(amountChip);

                    PlaceBetDidSuccessed?.Invoke();
                }
                else
                {

                    PlaceBetDidFailured?.Invoke();
                }

            }
            else
            {
                // On a null response the model is not replaced, and only the status text and
                // failure callback change.
                StatusMessage = "投注请求已超时，请重新投注～";

                PlaceBetDidFailured?.Invoke();
            }


        }

        #endregion

        #region Get wagerStatus

        /// <summary>
        /// Checks the order by OrderNo. It returns true and sets Status when the first record's
        /// "ts" is 1 or 2 (success) or any other non-zero value (general error). It returns false
        /// when "ts" is 0, when the "bid" does not match, or when there is no response.
        /// </summary>
        private async Task<bool> ExecuteWagerStatusCommand()
        {
            var getBebInfoByOrderNo = new WagerStatusMethod()
            {
                OrderNo = OrderNo,

                SecondTimeZone = ++_DataService.SecondTimeZone,

            };

            var response = await _ResetService.Execute<JObject>(getBebInfoByOrderNo);
            if (response != null)
            {
                // Only the first element of the "t" array is examined.
                var wagers = response["t"]?.ToObject<JArray>();

                var wager = wagers?.First?.ToObject<JObject>();

                if (wager != null && wager["bid"].ToObject<long>() == OrderNo)
                {
                    var status = wager["ts"].ToObject<int>();

                    if (status == 1 || status == 2)
                    {
                        BettingModel.Status = BetStatus.BetSuccess;

                        Status = BettingModel.Status;

                        return true;
                    }
                    else if (status != 0)
                    {
                        BettingModel.Status = BetStatus.BetGeneralError;

                        Status = BettingModel.Status;

                        return true;
                    }
                }
            }

            return false;
        }
        #endregion

    }
}
