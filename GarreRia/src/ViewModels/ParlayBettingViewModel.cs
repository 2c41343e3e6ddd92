/*
 * Holds a parlay betting slip: a BettingModel of picked selections is turned into the display
 * lists of selections and bet kinds, the totals and the status text that views bind to. Adding or
 * removing a pick builds a new model and sends it through the reset service. On a non-null reply,
 * DidChangeModel re-runs on the main thread. Placing the bet follows the same path with stakes
 * attached and marks the slip as betted. After a successful bet, the results list is built and the
 * slip is cleared. While selections exist, a schedule timer re-sends the current slip, and each
 * non-null update reply restarts that timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Text;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using GarreRia.Models;
using GarreRia.Methods;
using Newtonsoft.Json.Linq;
using GarreRia.Services;
using GarreRia.Helpers;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Callers normally reach one shared slip through CurrentParlayBetting. The public constructor
    /// also allows separate instances with the given services.
    /// </summary>
    public class ParlayBettingViewModel : BaseViewModel
    {
        /// <summary>
        /// Limits a parlay to ten selections. StartScheduleTimer also uses it as the starting
        /// countdown value.
        /// </summary>
        private const int MaxParlayBetCount = 10;

        /// <summary>
        /// Invoked by DidChangeModel after the display lists are rebuilt and before the totals are
        /// recounted.
        /// </summary>
        public Action RefreshViewAction { get; set; }

        /// <summary>
        /// Invoked when a placed bet succeeds, before the results list is built.
        /// </summary>
        public Action ShowParlayBettingResultsView { get; set; }

        private bool _IsLoading;
        /// <summary>
        /// Set to true around the add and place server calls, but not around the timed update.
        /// Unlike the SetProperty-based properties, it raises a change notification even when the
        /// value is unchanged.
        /// </summary>
        public bool IsLoading
        {
            get { return this._IsLoading; }
            set
            {
                this._IsLoading = value;
                this.RaisePropertyChanged(() => this.IsLoading);
            }
        }

        /// <summary>
        /// Null until the first pick and again after a successful bet. Add, remove and place
        /// replies replace it; the timed refresh updates it in place.
        /// </summary>
        public BettingModel BettingModel { get; set; }

        #region ParlayBettingHeaderViewModel

        private bool _IsValidated;
        /// <summary>
        /// False when the last model carried an error message, or had no sports left while still
        /// holding parameters.
        /// </summary>
        public bool IsValidated
        {
            get { return this._IsValidated; }
            set
            {
                this.SetProperty(ref this._IsValidated, value);
            }
        }

        private bool _IsBetted;
        /// <summary>
        /// True once a place-bet reply reports success. While it is true, DidChangeModel ignores
        /// new models until AddParlayWithEvent clears it.
        /// </summary>
        public bool IsBetted
        {
            get { return this._IsBetted; }
            set
            {
                this.SetProperty(ref _IsBetted, value);
            }
        }

        private bool _IsMightKickOut;
        /// <summary>
        /// Only ever set to true in this class. While set, it replaces the default status text with
        /// a re-login hint.
        /// </summary>
        public bool IsMightKickOut
        {
            get { return this._IsMightKickOut; }
            set
            {
                this.SetProperty(ref this._IsMightKickOut, value);
            }
        }

        private string _ErrorMessage;
        public string ErrorMessage
        {
            get { return this._ErrorMessage; }
            set
            {
                this.SetProperty(ref this._ErrorMessage, value);
            }
        }

        private string _StatusMessage;
        public string StatusMessage
        {
            get { return this._StatusMessage; }
            set
            {
                this.SetProperty(ref this._StatusMessage, value);
            }
        }

        public string AlertMessage { get; set; }

        private string _KindName;
        public string KindName
        {
            get { return this._KindName; }
            set
            {
                this.SetProperty(ref this._KindName, value);
            }
        }

        private string _KindPlaceHolder;
        public string KindPlaceHolder
        {
            get { return this._KindPlaceHolder; }
            set
            {
                this.SetProperty(ref this._KindPlaceHolder, value);
            }
        }

        private string _KindBetLimit;
        public string KindBetLimit
        {
            get { return this._KindBetLimit; }
            set
            {
                this.SetProperty(ref this._KindBetLimit, value);
            }
        }

        private string _InputKindAmount;
        /// <summary>
        /// Copies the typed amount onto the first bet kind's ClipAmount, so the header input and
        /// the first detail row stay in step. DidChangeModel sets it back from that row after each
        /// rebuild.
        /// </summary>
        public string InputKindAmount
        {
            get { return this._InputKindAmount; }
            set
            {
                this.SetProperty(ref this._InputKindAmount, value);
                if (this._FirstKindBetting != null)
                {
                    this._FirstKindBetting.ClipAmount = this._InputKindAmount;
                }
            }
        }

        /// <summary>
        /// Points at Details[0] after each rebuild that yields bet kinds; the header properties
        /// copy its name, max bet text and min bet text.
        /// </summary>
        private ParlayBettingDetailModel _FirstKindBetting;
       

        #endregion

        #region ParlayBettingPickViewModel

        private List<ParlayBettingSportModel> _Sports;
        /// <summary>
        /// One display row per selection in BettingModel.Sports, rebuilt on every model change.
        /// </summary>
        public List<ParlayBettingSportModel> Sports
        {
            get { return this._Sports; }
            set
            {
                this.SetProperty(ref this._Sports, value);
            }
        }

        
        #endregion

        #region ParlayBettingShoreViewModel

        private List<ParlayBettingDetailModel> _Details;
        /// <summary>
        /// One row per bet kind. Each row carries the stake the user entered, which survives
        /// rebuilds by position.
        /// </summary>
        public List<ParlayBettingDetailModel> Details
        {
            get { return this._Details; }
            set
            {
                this.SetProperty(ref this._Details, value);
            }
        }

        private List<object> _BettingResults;
        /// <summary>
        /// Mixed list: one StatementBetViewModel per selection, followed by one StatementViewModel
        /// per bet kind that was placed.
        /// </summary>
        public List<object> BettingResults
        {
            get { return this._BettingResults; }
            set
            {
                this.SetProperty(ref this._BettingResults, value);
            }
        }

        private int _TotalBetCount;
        /// <summary>
        /// Set to the number of selections by CountBettedStakeAndMightWin and reset to zero after a
        /// successful bet.
        /// </summary>
        public int TotalBetCount
        {
            get { return this._TotalBetCount; }
            set
            {
                this._TotalBetCount = value;
                this.RaisePropertyChanged(() => this.TotalBetCount);
            }
        }

        public string _TotalStake;
        public string TotalStake
        {
            get { return this._TotalStake; }
            set { this.SetProperty(ref this._TotalStake, value); }
        }

        public string _TotalMightWin;
        public string TotalMightWin
        {
            get { return this._TotalMightWin; }
            set { this.SetProperty(ref _TotalMightWin, value); }
        }

        /// <summary>
        /// The model's currency code in brackets, e.g. "(USD)", or "(RMB)" when the model gives
        /// none.
        /// </summary>
        public string Currency { get; set; }

        #endregion

        #region 依賴注入

        private readonly IDataService _DataService;
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;

        #endregion

        #region Singleton

        private static ParlayBettingViewModel _CurrentParlayBetting;

        /// <summary>
        /// On the first call, creates the shared slip with its three services resolved from the
        /// MvvmCross container. Later calls return that same instance until
        /// ResetCurrentParlayBetting.
        /// </summary>
        public static ParlayBettingViewModel CurrentParlayBetting()
        {
            if (_CurrentParlayBetting == null)
            {
                _CurrentParlayBetting = new ParlayBettingViewModel(
                    Mvx.Resolve<IDataService>(),
                    Mvx.Resolve<IDialogService>(),
                    Mvx.Resolve<INetworkResetService>()
                );
            }

            return _CurrentParlayBetting;
        }

        /// <summary>
        /// Drops the shared instance so the next CurrentParlayBetting call builds a fresh, empty
        /// slip.
        /// </summary>
        public static void ResetCurrentParlayBetting()
        {
            _CurrentParlayBetting = null;
        }

        public ParlayBettingViewModel(IDataService dataService, IDialogService dialogService, INetworkResetService resetService)
        {
            _DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;
        }

        #endregion

        #region Scheduled update

        public ScheduleTimer UpdateScheduleTimer { get; set; }

        private int _CountDownTime;
        private IMvxCommand _ScheduleUpdateCommand;
        public void StartScheduleTimer()
        {
            // Without a model or with no selections, no timer is started.
            if (this.BettingModel == null || this.BettingModel.Sports == null || this.BettingModel.Sports.Count <= 0)
            {
                return;
            }
            this._CountDownTime = MaxParlayBetCount;
            // Stops any earlier timer so only one countdown drives updates.
            this.UpdateScheduleTimer?.Stop();
            // The callback records each index it receives. At index 0 it runs UpdateBetCommand,
            // which calls this method again on a non-null reply, so the refresh repeats.
            this.UpdateScheduleTimer = new ScheduleTimer(10, index =>
            {
                this._CountDownTime = index;
                if (index == 0)
                {
                    this.UpdateBetCommand.Execute();
                }
            });
            // The timer is started through an async command, so this method returns without
            // awaiting the countdown.
            this._ScheduleUpdateCommand = new MvxAsyncCommand(async () =>
            {
                await this.UpdateScheduleTimer.StartAsync();
            });
            this._ScheduleUpdateCommand.Execute();
        }

        #endregion

        #region 当投注内容发生变化时

        /// <summary>
        /// Rebuilds every display property from BettingModel. isBetting is true only for a
        /// place-bet reply. The callers in this class run it on the main thread through
        /// InvokeOnMainThread.
        /// </summary>
        public void DidChangeModel(bool isBetting)
        {
            // After a successful bet, later replies are ignored so the results stay on screen.
            if (this.IsBetted)
            {
                return;
            }

            // && binds tighter than ||, so this rejects a model with an error message, or one with
            // no sports but some parameters. An empty model with no parameters passes and empties
            // the lists.
            if (!string.IsNullOrEmpty(this.BettingModel.ErrorMessage) ||
                this.BettingModel.Sports.Count == 0 && this.BettingModel.Parameters.Count > 0)
            {
                this.IsValidated = false;
                this._DialogService.Toast(!string.IsNullOrEmpty(this.BettingModel.ErrorMessage) ?
                                          this.BettingModel.ErrorMessage : "Error found, please contact the customer service for help.");
                return;
            }

            this.IsValidated = true;
            this.ErrorMessage = null;
            this.StatusMessage = null;

            // Only a place-bet reply with BetSuccess marks the slip as betted; the add, remove and
            // update paths pass false.
            this.IsBetted = isBetting && this.BettingModel.Status == BetStatus.BetSuccess;

            // convert Sports
            List<ParlayBettingSportModel> sportsList = new List<ParlayBettingSportModel>();
            foreach (BettingSportModel sportModel in this.BettingModel.Sports)
            {
                // Odds are shown with fixed decimals, e.g. 1.85 as "@1.85". An OddsParameter of
                // "0" is left out of OddsString; any other value follows the bet name after five
                // spaces. Every row shares RemoveBetCommand as its delete command.
                ParlayBettingSportModel item = new ParlayBettingSportModel
                {
                    OddsId = sportModel.OddsId,
                    StatusMessage = sportModel.StatusMessage,
                    Odds = string.Format("@{0:F}", sportModel.Odds),
                    OddsName = sportModel.OddsName,
                    OddsString = sportModel.OddsParameter == "0" ? sportModel.BetName : string.Format("{0}     {1}", sportModel.BetName, sportModel.OddsParameter),
                    Home = sportModel.Home,
                    Away = sportModel.Away,
                    Competition = sportModel.Competition,
                    DateTime = string.Format("{0} {1}", sportModel.Date, sportModel.Time),
                    SelectedBet = SelectedBetFrom(sportModel),

                    OddsInscreased = sportModel.DidOddsInscreased(),
                    OddsDescreased = sportModel.DidOddsDescreased(),
                    DeleteOddsCommand = this.RemoveBetCommand
                };
                sportsList.Add(item);
            }

            this.Sports = sportsList;

            // convert Details
            StringBuilder statusMessageBuilder = new StringBuilder();
            List<ParlayBettingDetailModel> detailsList = new List<ParlayBettingDetailModel>();
            foreach (BettingDetailModel detailModel in this.BettingModel.Details)
            {
                // Before betting, any kind with a max bet of zero or less flags a possible
                // kick-out. After betting, kinds with no stake are skipped, so only placed kinds
                // are listed.
                if (!this.IsBetted)
                {
                    if (!this.IsMightKickOut && detailModel.MaxBet <= 0)
                    {
                        this.IsMightKickOut = true;
                    }
                }
                else
                {
                    if (detailModel.Stake <= 0)
                    {
                        continue;
                    }
                }

                if (!string.IsNullOrEmpty(detailModel.StatusMessage))
                {
                    // Each message is prefixed with the order name and combination count, e.g.
                    // "3x4 M". Entries are separated by the two characters backslash and n.
                    if (statusMessageBuilder.Length > 0)
                    {
                        statusMessageBuilder.Append("\\n");
                    }
                    statusMessageBuilder.AppendFormat("{0}x{1} {2}", detailModel.OrderName, detailModel.NumberOfCombinations,
                                                      detailModel.StatusMessage);
                }

                // MinBet and MaxBet become display text, and the numeric max is kept in
                // MaxBetValue. Each row's CountMightWin hook recounts the slip totals.
                ParlayBettingDetailModel item = new ParlayBettingDetailModel
                {
                    StatusMessage = detailModel.StatusMessage,

                    Name = detailModel.OrderName,
                    ParlayCount = detailModel.NumberOfCombinations,
                    MinBet = string.Format("最低投注{0:F}元", detailModel.MinBet),
                    MaxBet = string.Format("￥{0:F}", detailModel.MaxBet),
                    MaxBetValue = detailModel.MaxBet,
                    WinOdds = this.BettingModel.WinOddsForSport(null, detailModel),
                    Stake = detailModel.Stake,
                    OrderNo = detailModel.OrderNo.ToString(),
                    CountMightWin = this.CountBettedStakeAndMightWin

                };
                detailsList.Add(item);
            }

            // Stakes from the previous rows are carried over by position, only where the kind name
            // at the same index matches. For example, a stake of 50 on "3x1" at row 0 survives a
            // refresh that still lists "3x1" first, and ClipAmount becomes "50". A zero stake
            // leaves ClipAmount empty.
            if (this.Details != null && this.Details.Count > 0)
            {
                for (int i = 0; i < this.Details.Count; i++)
                {
                    if (i < detailsList.Count && this.Details[i].Name.Equals(detailsList[i].Name))
                    {
                        detailsList[i].Stake = this.Details[i].Stake;
                        detailsList[i].ClipAmount = this.Details[i].Stake > 0 ? this.Details[i].Stake.ToString() : string.Empty;
                    }
                }
            }

            this.Details = detailsList;

            // The header shows the first bet kind. With no kinds, its fields are emptied, which
            // through InputKindAmount's setter also clears ClipAmount on the row _FirstKindBetting
            // still holds.
            if (this.Details != null && this.Details.Count > 0)
            {
                this._FirstKindBetting = this.Details[0];
                this.KindName = this._FirstKindBetting.Name;
                this.KindBetLimit = this._FirstKindBetting.MaxBet;
                this.KindPlaceHolder = this._FirstKindBetting.MinBet;
                this.InputKindAmount = this._FirstKindBetting.ClipAmount;
            }
            else
            {
                this.KindName = string.Empty;
                this.KindBetLimit = string.Empty;
                this.KindPlaceHolder = string.Empty;
                this.InputKindAmount = string.Empty;
            }

            // update status message
            switch (this.BettingModel.Status)
            {
                case BetStatus.BetUnavailble:
                case BetStatus.BetUnavailble2:
                    this.StatusMessage = "您的帐户已被冻结";
                    break;
                case BetStatus.BetUnavailble3:
                    this.StatusMessage = "请删除无效选项以进行过关投注。";
                    break;
                case BetStatus.BetUnavailble4:
                    this.StatusMessage = "Error found, please contact the customer service for help.";
                    break;
                case BetStatus.BetSuccess:
                    if (isBetting)
                    {
                        this.StatusMessage = "投注成功。";
                    }
                    break;
                default:
                    this.StatusMessage = this.IsMightKickOut ? "您可能需要重新登录才能下注。" : statusMessageBuilder.ToString();
                    break;
            }

            if (!string.IsNullOrEmpty(this.BettingModel.Currency))
            {
                this.Currency = string.Format("({0})", this.BettingModel.Currency);
            }
            else
            {
                this.Currency = "(RMB)";
            }

            // 刷新界面
            this.RefreshViewAction?.Invoke();
            // Totals are recounted after the view refresh, so the total labels update through
            // their own change notifications.
            this.CountBettedStakeAndMightWin();

            // Any status text is toasted unless the bet succeeded, so the success text appears
            // only on the page.
            if (this.BettingModel.Status != BetStatus.BetSuccess && !string.IsNullOrEmpty(this.StatusMessage))
            {
                this._DialogService.Toast(this.StatusMessage);
            }

            // A successful bet stops the timed refresh and builds the results. It then clears the
            // slip: BettingModel becomes null, and Sports and Details are emptied in place without
            // a property change.
            if (this.IsBetted)
            {
                this.ShowParlayBettingResultsView?.Invoke();
                this.UpdateScheduleTimer?.Stop();

                List<object> results = new List<object>();

                foreach (var item in Sports)
                {
                    var statementBetViewModel = new StatementBetViewModel
                    {
                        HomeTeam = item.Home,
                        AwayTeam = item.Away,
                        OddsString = string.Format("{0} {1} {2}", item.OddsName, item.OddsString, item.Odds),
                        BetTime = item.DateTime,
                        Completition = item.Competition
                    };
                    results.Add(statementBetViewModel);
                }

                foreach (var item in this.Details)
                {
                    // Each kind's possible win is WinOdds times stake, e.g. 3.5 × 20 = 70. The bet
                    // time is the device's local clock at this moment.
                    var parlayDetail = new StatementViewModel
                    {
                        OddsName = item.Name,
                        OrderNo = item.OrderNo,
                        BetDateTime = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                        Stake = item.Stake.ToString(),
                        EarnPice = (item.WinOdds * item.Stake).ToString()
                    };
                    results.Add(parlayDetail);
                }

                this.BettingResults = results;
                this.TotalBetCount = 0;
                this.BettingModel = null;
                this.Sports.Clear();
                this.Details.Clear();
            }
        }

        /// <summary>
        /// Total stake multiplies each kind's stake by its combination count; possible win
        /// multiplies the stake by the kind's WinOdds. For example, 10 on a 3x4 kind and 20 on a
        /// 3x1 kind give a total stake of 10×4 + 20×1 = 60. Details and Sports must both be
        /// non-null when this is called.
        /// </summary>
        public void CountBettedStakeAndMightWin()
        {
            float stake = 0;
            float mightWin = 0;
            foreach (var item in this.Details)
            {
                stake += item.Stake * item.ParlayCount;
                mightWin += item.Stake * item.WinOdds;
            }

            this.TotalStake = string.Format("￥{0:F}", stake);
            this.TotalBetCount = this.Sports.Count;
            this.TotalMightWin = string.Format("￥{0:F}", mightWin);
        }

        #endregion

        #region Command

        private IMvxCommand _PlaceBetCommand;
        /// <summary>
        /// Each command is created on first access and cached, so a property always returns the
        /// same instance.
        /// </summary>
        public IMvxCommand PlaceBetCommand
        {
            get
            {
                return this._PlaceBetCommand ??
                    (this._PlaceBetCommand = new MvxAsyncCommand(this.ExecutePlaceBetCommand));
            }
        }

        private IMvxCommand<BettingModel> _AddBetCommand;
        /// <summary>
        /// Takes a ready BettingModel and sends it. Both adding and removing selections go through
        /// this command.
        /// </summary>
        public IMvxCommand<BettingModel> AddBetCommand
        {
            get
            {
                return this._AddBetCommand ??
                    (this._AddBetCommand = new MvxAsyncCommand<BettingModel>(this.ExecuteAddBetCommand));
            }
        }

        private IMvxCommand _UpdateBetCommand;
        public IMvxCommand UpdateBetCommand
        {
            get
            {
                return this._UpdateBetCommand ??
                    (this._UpdateBetCommand = new MvxAsyncCommand(this.ExecuteUpdateBetCommand));
            }
        }

        private IMvxCommand _RemoveBetCommand;
        /// <summary>
        /// Bound to each selection row. It wraps the row's odds id in a one-item list for
        /// RemoveParlayWithOddsIds.
        /// </summary>
        public IMvxCommand RemoveBetCommand
        {
            get
            {
                return this._RemoveBetCommand ??
                    (this._RemoveBetCommand = new MvxCommand<string>(oddsId =>
                    {
                        var list = new List<string>();
                        list.Add(oddsId);
                        this.RemoveParlayWithOddsIds(list);
                    }));
            }
        }

        public void AddParlayWithEvent(GenericEventModel eventModel, OddsModel oddsModel, string oddsId)
        {
            // Cleared first so a new pick after a finished bet is accepted by DidChangeModel
            // again.
            this.IsBetted = false;
            this.AddParlayWithParameterModel(
                BettingParameterModel.BettingParameterWithEvent(eventModel, oddsModel, oddsId, false));
        }

        public void AddParlayWithParameterModel(BettingParameterModel parameter)
        {
            // The first pick creates the model from that parameter and marks it as a parlay rather
            // than a single bet.
            if (this.BettingModel == null)
            {
                this.BettingModel = new BettingModel();
                this.BettingModel = this.BettingModel.InitWithParameter(parameter);
                this.BettingModel.Single = false;
            }

            // A new model is built; the current one is only replaced when the server replies.
            var newBettingModel = this.BettingModel.BettingModelByAddingParameter(parameter);

            // An eleventh selection is refused with a toast, and nothing is sent.
            if (newBettingModel.Parameters.Count > MaxParlayBetCount)
            {
                this._DialogService.Toast("过关投注最多可以选择十个投注项目。");
                return;
            }
             
            this.AddBetCommand.Execute(newBettingModel);
        }

        /// <summary>
        /// Needs a non-null BettingModel. When no parameters remain, the emptied model is applied
        /// on the main thread with no server call, which empties the lists.
        /// </summary>
        public void RemoveParlayWithOddsIds(List<string> oddsIds)
        {
            var newBettingModel = this.BettingModel.BettingModelByRemovingOddsIds(oddsIds);

            if (newBettingModel.Parameters != null && newBettingModel.Parameters.Count > 0)
            {
                this.AddBetCommand.Execute(newBettingModel);
            }
            else
            {
                this.InvokeOnMainThread(() =>
                {
                    this.BettingModel = newBettingModel;
                    this.DidChangeModel(false);
                });
            }
        }

        /// <summary>
        /// Sends the candidate model's selections as an AddBetMethod. On a non-null reply, the
        /// model is filled from the reply and made current. A null reply leaves the previous slip
        /// unchanged and shows no message.
        /// </summary>
        private async Task ExecuteAddBetCommand(BettingModel bettingModel)
        {
            var betOdds = bettingModel.ConvertParameters();
            var method = new AddBetMethod
            {
                Bets = betOdds,
                Single = bettingModel.Single
            };

            this.IsLoading = true;
            var result = await this._ResetService.Execute(method);
            this.IsLoading = false;

            if (result != null)
            {
                this.InvokeOnMainThread(() =>
                {
                    bettingModel.Initialize(result);
                    this.BettingModel = bettingModel;
                    this.DidChangeModel(false);
                });
            }
        }

        /// <summary>
        /// Timer-driven refresh of the current slip, run without the loading flag.
        /// </summary>
        private async Task ExecuteUpdateBetCommand()
        {
            var bettingModel = this.BettingModel;
            var betOdds = bettingModel.ConvertParameters();

            var method = new AddBetMethod
            {
                Bets = betOdds,
                Single = bettingModel.Single
            };

            var result = await this._ResetService.Execute(method);

            if (result != null)
            {
                this.InvokeOnMainThread(() =>
                {
                    // Applies the reply only if the slip still holds the model it was built from.
                    if (this.BettingModel == bettingModel)
                    {
                        bettingModel.Initialize(result);
                        this.DidChangeModel(false);
                    }
                    // The timer restarts even when the reply was discarded because the slip
                    // changed, but not when the reply is null.
                    this.StartScheduleTimer();
                });
            }
        }

        /// <summary>
        /// Sends one chip per bet kind in Details order, zero stakes included.
        /// </summary>
        private async Task ExecutePlaceBetCommand()
        {
            if (this.Details == null)
            {
                this._DialogService.Toast("没有可用的投注选项。");
                return;
            }

            bool anyBetting = false;
            var chips = new List<float>();

            foreach (var detailModel in Details)
            {
                anyBetting |= detailModel.Stake > 0;
                chips.Add(detailModel.Stake);
            }

            // Refuses unless at least one kind has a positive stake; chips is empty only when
            // Details is empty.
            if (chips.Count == 0 || !anyBetting)
            {
                this._DialogService.Toast("没有可用的投注选项。");
                return;
            }

            // The model built here is the one sent and, on a reply, made current with isBetting
            // true.
            var newBettingModel = this.BettingModel.BettingModelByUpdateParameters();
            var betOdds = newBettingModel.ConvertParameters();

            var method = new PlaceBetMethod
            {
                Bets = betOdds,
                Chips = chips,
                Single = newBettingModel.Single
            };

            this.IsLoading = true;
            var data = await this._ResetService.Execute(method);
            this.IsLoading = false;

            if (data != null)
            {
                this.InvokeOnMainThread(() =>
                {
                    newBettingModel.Initialize(data);
                    this.BettingModel = newBettingModel;
                    this.DidChangeModel(true);
                });
            }
        }

        #endregion

        #region Util

        /// <summary>
        /// Joins odds name, parlay title, an optional odds parameter and the odds with fixed
        /// decimals. For example, names A and B, parameter 0.5 and odds 1.9 give "A    B    0.5 @
        /// 1.90". Unlike OddsString, a parameter of "0" is still shown.
        /// </summary>
        public static string SelectedBetFrom(BettingSportModel sportModel)
        {
            var result = new StringBuilder();
            result.Append(sportModel.OddsName);
            result.Append("    ");
            result.Append(sportModel.ParlayTitle);
            result.Append("    ");
            if (!string.IsNullOrEmpty(sportModel.OddsParameter))
            {
                result.Append(sportModel.OddsParameter);
                result.Append(" ");
            }
            result.AppendFormat("@ {0:F}", sportModel.Odds);
            return result.ToString();
        }

        #endregion
    }
}
