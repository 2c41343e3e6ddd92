/*
 * Drives the more-odds screen for one match chosen through DataService. It fills the match header
 * (score, period, clock, red cards) and loads every market once. It splits the markets between an
 * all-market child view model and a first-half one, then polls for changes on a timer. Each full
 * load cancels the earlier request and recreates both timers; each poll either rebuilds the
 * children or passes them updated models, depending on whether new odds appeared. The children
 * call back through IOddsUpdater for price arrows and through IMoreOddsAllMarketDelegate for taps,
 * which become a single bet or a combined-slip entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using GarreRia.Helpers;
using GarreRia.Methods;
using GarreRia.Messages;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Threading;
using GarreRia.Extensions;
using Timer = GarreRia.Helpers.Timer;

namespace GarreRia.ViewModels
{
    public class MoreBetViewModel : BaseMoreOddsViewModel, IOddsUpdater, IMoreOddsAllMarketDelegate
    {
        SportId _SportId;
        string _Score;
        string _Time;
        public int _HomeRedCard;
        public int _AwayRedCard;

        readonly IDeviceService _DeviceService;
        readonly IDialogService _DialogService;
        /// <summary>
        /// The token is kept so the foreground subscription stays alive, since MvvmCross messenger
        /// subscriptions end once their token is collected.
        /// </summary>
        readonly MvxSubscriptionToken _Token;

        /// <summary>
        /// Invoked after a single bet is built into BettingViewModel; when it is null, nothing is
        /// shown.
        /// </summary>
        public Action ShowBettingOddsDialog { get; set; }
        public BettingViewModel BettingViewModel { get; set; }

        public SportId SportId
        {
            get { return _SportId; }
            set { _SportId = value; RaisePropertyChanged(() => SportId); }
        }
        public string HomeTeamName { get; set; }
        public string AwayTeamName { get; set; }
        public Boolean IsInParlay { get; set; }
        public Boolean IsInPlay { get; set; }
        /// <summary>
        /// True only for football, which is also the only sport that gets a running clock here.
        /// </summary>
        public Boolean HasScore { get; set; }
        public string Period { get; set; }
        public string LiveMatchId { get; set; }
        /// <summary>
        /// Needs both a match id and the user's video flag. IsLiveVideo keeps a one-time copy taken
        /// in the constructor.
        /// </summary>
        public Boolean IsLiveVideoMatch { get { return !string.IsNullOrEmpty(LiveMatchId) && DataService.UserInfo.IsLiveVideoEnable; } }

        public string LiveMatchUrl { get; set; }

        public Boolean IsLiveVideo { get; set; }

        public string Score
        {
            get { return _Score; }
            set { _Score = value; RaisePropertyChanged(() => Score); }
        }
        public string Date { get; set; }
        public string Time
        {
            get { return _Time; }
            set { _Time = value; RaisePropertyChanged(() => Time); }
        }

        public int HomeRedCard
        {
            get { return _HomeRedCard; }
            set { _HomeRedCard = value; RaisePropertyChanged(() => HomeRedCard); }
        }

        public int AwayRedCard
        {
            get { return _AwayRedCard; }
            set { _AwayRedCard = value; RaisePropertyChanged(() => AwayRedCard); }
        }

        /// <summary>
        /// Holds the parsed response, the Version sent with each poll, and the changed-id map that
        /// StateForOddsId reads.
        /// </summary>
        MoreBetModel MoreBetModel { get; set; }
        /// <summary>
        /// Timestamp and Seconds together form the match clock: Seconds is the elapsed match time
        /// at Timestamp, and int.MaxValue means no clock is running.
        /// </summary>
        public DateTime Timestamp { get; set; }
        public int Seconds { get; set; }

        /// <summary>
        /// Only the full load passes this token; polls run without one.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }

        public AsyncTimer UpdateOddsTimer { get; set; }
        public Timer UpdateTimer { get; set; }

        public IMvxCommand LoadOddsCommand { get; set; }
        public IMvxCommand UpdateOddsCommand { get; set; }
        public IMvxCommand UpdateTimerCommand { get; set; }
        public MoreOddsBetViewModel AllMarketViewModel { get; set; }
        public MoreOddsBetViewModel HalfFirstViewModel { get; set; }

        public MoreBetViewModel(IMvxMessenger messenger, IDataService dataService, IDeviceService deviceService, IDialogService dialogService, INetworkResetService resetService) : base(dataService, resetService)
        {
            this.DataService = dataService;
            _DialogService = dialogService;
            _ResetService = resetService;
            _DeviceService = deviceService;
            _Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);
            IsInPlay = dataService.MoreBetIsInPlay;
            IsInParlay = dataService.MoreBetIsInParlay;
            SportId = (SportId)dataService.MoreBetSportId;
            HasScore = SportId == SportId.Football;
            var eventModel = dataService.MoreBetEventModel;
            HomeTeamName = eventModel.HomeTeam;
            AwayTeamName = eventModel.AwayTeam;
            LiveMatchId = eventModel.LiveMatchId;
            // Drops the last five characters of MainUrl before appending the page name and the
            // match id.
            LiveMatchUrl = string.Format("{0}/sportradder.aspx?matchId={1}", this._ResetService.MainUrl.Substring(0, this._ResetService.MainUrl.Length - 5), LiveMatchId);
            IsLiveVideo = IsLiveVideoMatch;
            // Request template: the odds type is the last one saved on the device, and the UI bet
            // type asks for the all-market view.
            MoreBetModel = new MoreBetModel
            {
                EventModels = new List<GenericEventModel> { eventModel },
                EventId = eventModel.Id,
                IsInPlay = dataService.MoreBetIsInPlay,
                IsInParlay = dataService.MoreBetIsInParlay,
                UiBetType = OddsUiBetType.OddsAllMarket,
                OddsType = (OddsType)deviceService.GetDefaultsInteger("LastOddsType"),
            };
            // Fills the header from the cached event before any network call is made.
            SetWithEventModel(eventModel);

            LoadOddsCommand = new MvxAsyncCommand(ExecuteLoadOddsCommand);
            // Both children call back into this object for price arrows and for taps.
            this.AllMarketViewModel = new MoreOddsBetViewModel(this.DataService, this._ResetService)
            {
                OddsUpdater = this,
                MarketDelegate = this
            };
            this.HalfFirstViewModel = new MoreOddsBetViewModel(this.DataService, this._ResetService)
            {
                OddsUpdater = this,
                MarketDelegate = this
            };
        }

        /// <summary>
        /// Returning to the foreground reloads everything, which also restarts both timers. The
        /// IsBusy guard drops the reload if a load is already running.
        /// </summary>
        void OnLocationMessage(LocationMessage message)
        {
            if (message.MessageType == MessageEnum.WILL_ENTER_FOREGROUND)
            {
                LoadOddsCommand.Execute();
            }
        }

        async Task ExecuteLoadOddsCommand()
        {
            // A second load started while one is in flight is dropped, not queued.
            if (IsBusy) return;

            Status = StatusEnum.Loading;

            // Stops both timers and cancels any earlier full load before a new token is made.
            UpdateTimer?.Stop();
            UpdateOddsTimer?.Stop();
            CancellationTokenSource?.Cancel();
            CancellationTokenSource = new CancellationTokenSource();

            // Version 0 with IsFirstLoad set marks this as the full load; polls send the model's
            // stored Version instead.
            var mtd = new GetSportMoreOddsMethod
            {
                EventId = MoreBetModel.EventId,
                IsFirstLoad = true,
                IsInPlay = MoreBetModel.IsInPlay,
                IsInParlay = MoreBetModel.IsInParlay,
                OddsType = (int)MoreBetModel.OddsType,
                OddsUiBetType = PageOddsViewModel.NameOfUiBetType(MoreBetModel.UiBetType),
                Version = 0,
            };

            IsBusy = true;

            var data = await _ResetService.Execute(mtd, CancellationTokenSource.Token);
            IsBusy = false;

            // A null result only sets the error status. The timers stay stopped until a later load
            // succeeds.
            if (data != null)
            {
                Status = StatusEnum.Normal;
                InvokeOnMainThread(() =>
                {
                    try
                    {
                        // If the raw response text still holds a "{0}" placeholder, nothing is
                        // applied and no timer restarts, even though Status is already Normal.
                        if (mtd.OriginalData.IndexOf("{0}") >= 0) return;

                        // The order matters: parse first, then the header from the first event,
                        // then both children. The header step needs the EventModels that
                        // Initialize fills.
                        MoreBetModel.Initialize(data);
                        SetWithEventModel(MoreBetModel.EventModels[0]);
                        FlattenMapLoadOdds(MoreBetModel.EventModels);

                        UpdateTimer?.Stop();
                        // Clock timer with interval 1000: each tick calls UpdateOddsTime to
                        // advance the displayed match time.
                        UpdateTimer = new Timer(1000, UpdateOddsTime);
                        UpdateTimerCommand = new MvxAsyncCommand(async () =>
                        {
                            await UpdateTimer.StartAsync();
                        });
                        UpdateTimerCommand.Execute();

                        UpdateOddsTimer?.Stop();
                        // Polls with an interval of 20000 while in play and 60000 otherwise.
                        UpdateOddsTimer = new AsyncTimer(IsInPlay ? 20000 : 60000, ExecuteUpdateOddsCommand);
                        UpdateOddsCommand = new MvxAsyncCommand(async () =>
                        {
                            await UpdateOddsTimer.StartAsync();
                        });
                        UpdateOddsCommand.Execute();
                    }
                    catch (Exception ex)
                    {
                        // Errors while applying the data are only traced, not shown to the user.
                        Mvx.Trace(ex.StackTrace);
                    }
                });
            }
            else
            {
                Status = StatusEnum.Error;
            }
        }

        async Task ExecuteUpdateOddsCommand()
        {
            // Same request as the full load, except that IsFirstLoad is false and the stored
            // Version is sent.
            var mtd = new GetSportMoreOddsMethod
            {
                EventId = MoreBetModel.EventId,
                IsFirstLoad = false,
                IsInPlay = MoreBetModel.IsInPlay,
                IsInParlay = MoreBetModel.IsInParlay,
                OddsType = (int)MoreBetModel.OddsType,
                OddsUiBetType = PageOddsViewModel.NameOfUiBetType(MoreBetModel.UiBetType),
                Version = MoreBetModel.Version,
            };

            // Runs without a cancellation token, and a null result leaves everything unchanged.
            var data = await _ResetService.Execute(mtd);

            if (data != null)
            {
                InvokeOnMainThread(() =>
                {
                    // UpdateOdds returns whether new odds arrived. EventModels is read only after
                    // it has run.
                    var haveNewOdds = MoreBetModel.UpdateOdds(data);
                    var lastEventModels = this.MoreBetModel.EventModels;

                    // If the event list is empty after the update, the screen closes.
                    if (lastEventModels == null || lastEventModels.Count <= 0)
                    {
                        this.CloseCommand.Execute();
                        return;
                    }

                    this.SetWithEventModel(lastEventModels[0]);
                    try
                    {
                        // New odds go through the full rebuild path; otherwise the children
                        // receive the plain model lists to update.
                        if (haveNewOdds)
                        {
                            this.FlattenMapLoadOdds(lastEventModels);
                        }
                        else
                        {
                            this.FlattenMapUpdateOdds(lastEventModels);
                        }
                    }
                    catch (Exception ex)
                    {
                        Mvx.Trace("MoreBetModel:" + ex.StackTrace);
                    }
                });
            }
        }

        /// <summary>
        /// Fills the header fields from one event. In play, it shows the score and, for football,
        /// parses the "mm:ss" time into the clock. Before play, it shows "VS" with the date and
        /// kick-off time and turns the clock off.
        /// </summary>
        void SetWithEventModel(GenericEventModel eventModel)
        {
            if (IsInPlay)
            {
                Period = eventModel.PeriodTypeAbbr;
                Score = String.Format("{0}-{1}", eventModel.HomeScore, eventModel.AwayScore);
                if (SportId == SportId.Football)
                {
                    var times = eventModel.Time.Split(new char[] { ':' });
                    if (times.Length == 2)
                    {
                        // "45:30" gives 45 * 60 + 30 = 2730 seconds, stamped with the current time
                        // so SecondsOffset counts from here.
                        Seconds = int.Parse(times[0]) * 60 + int.Parse(times[1]);
                        Timestamp = DateTime.Now;
                    }
                    else
                    {
                        // Any other time format turns the clock off.
                        Seconds = int.MaxValue;
                    }
                    if (Period == "半场")
                    {
                        Time = "H.T";
                    }
                }
                // An empty time shows "LIVE!". While the clock is running, UpdateOddsTime then
                // replaces this with the computed mm:ss.
                Time = string.IsNullOrEmpty(eventModel.Time) ? "LIVE!" : eventModel.Time;
                UpdateOddsTime();
            }
            else
            {
                Score = "VS";
                Date = eventModel.Date;
                var dates = Date.Split(new char[] { '/' });
                // Only a date with exactly two parts is rebuilt; any other shape is kept as given.
                if (dates != null && dates.Length == 2)
                {
                    Date = string.Format("{0}/{1}", dates[0], dates[1]);
                }
                Period = Date;
                Time = eventModel.Time;
                // Before play there is no running clock.
                Seconds = int.MaxValue;
            }
            HomeRedCard = eventModel.HomeRedCard;
            AwayRedCard = eventModel.AwayRedCard;
        }

        /// <summary>
        /// Called by the clock timer and after each header refresh; does nothing while the clock is
        /// off.
        /// </summary>
        public void UpdateOddsTime()
        {
            if (Seconds != int.MaxValue)
            {
                Seconds += SecondsOffset();
                // 2730 seconds plus a 3-second offset gives 2733, shown as "45:33". Minutes are
                // not capped at 59.
                Time = string.Format("{0:D2}:{1:D2}", Seconds / 60, Seconds % 60);
            }
        }

        /// <summary>
        /// Builds the node lists for a full rebuild. Named AllOdds entries are split by the marker
        /// in RuleName: matching ones go to HalfFirstViewModel and the rest to AllMarketViewModel.
        /// Proposition and non-proposition odds always go to the all-market list. Team names come
        /// from the first event.
        /// </summary>
        void FlattenMapLoadOdds(List<GenericEventModel> eventModels)
        {
            var allMarketOddsNodes = new List<OddsNode>();
            var halfFirstOddsNodes = new List<OddsNode>();
            foreach (var eventModel in eventModels)
            {
                if (eventModel.AllOdds != null)
                {
                    foreach (var oddsModel in eventModel.AllOdds)
                    {
                        // Null or nameless entries are skipped here, but not in the two lists
                        // below.
                        if (oddsModel == null || string.IsNullOrEmpty(oddsModel.Name)) continue;

                        var node = new OddsNode { OddsModel = oddsModel, EventModel = eventModel };
                        if (oddsModel.RuleName.Contains("上半场"))
                        {
                            halfFirstOddsNodes.Add(node);
                        }
                        else
                        {
                            allMarketOddsNodes.Add(node);
                        }
                    }
                }
                if (eventModel.PropositionOdds != null)
                {
                    foreach (var oddsModel in eventModel.PropositionOdds)
                    {
                        var node = new OddsNode { OddsModel = oddsModel, EventModel = eventModel };
                        allMarketOddsNodes.Add(node);
                    }
                }
                if (eventModel.NonPropositionOdds != null)
                {
                    foreach (var oddsModel in eventModel.NonPropositionOdds)
                    {
                        var node = new OddsNode { OddsModel = oddsModel, EventModel = eventModel };
                        allMarketOddsNodes.Add(node);
                    }
                }
            }
            this.AllMarketViewModel.FlattenMapLoadOdds(eventModels[0].HomeTeam, eventModels[0].AwayTeam, allMarketOddsNodes);
            this.HalfFirstViewModel.FlattenMapLoadOdds(eventModels[0].HomeTeam, eventModels[0].AwayTeam, halfFirstOddsNodes);
        }

        /// <summary>
        /// Uses the same split as FlattenMapLoadOdds but passes bare models. The two methods must
        /// stay in step so each update reaches the child that holds that market.
        /// </summary>
        void FlattenMapUpdateOdds(List<GenericEventModel> eventModels)
        {
            var allMarketOddsModels = new List<OddsModel>();
            var halfFirstOddsModels = new List<OddsModel>();
            foreach (var eventModel in eventModels)
            {
                if (eventModel.AllOdds != null)
                {
                    foreach (var oddsModel in eventModel.AllOdds)
                    {
                        if (oddsModel == null || string.IsNullOrEmpty(oddsModel.Name)) continue;

                        if (oddsModel.RuleName.Contains("上半场"))
                        {
                            halfFirstOddsModels.Add(oddsModel);
                        }
                        else
                        {
                            allMarketOddsModels.Add(oddsModel);
                        }
                    }
                }
                if (eventModel.PropositionOdds != null)
                {
                    allMarketOddsModels.AddRange(eventModel.PropositionOdds);
                }
                if (eventModel.NonPropositionOdds != null)
                {
                    allMarketOddsModels.AddRange(eventModel.NonPropositionOdds);
                }
            }

            this.AllMarketViewModel.FlattenMapUpdateOdds(allMarketOddsModels);
            this.HalfFirstViewModel.FlattenMapUpdateOdds(halfFirstOddsModels);
        }

        /// <summary>
        /// Implements IOddsUpdater: an id found in UpdatedIds maps true to up and false to down. An
        /// id that is missing, or a missing map, gives no arrow.
        /// </summary>
        public OddsFloatState StateForOddsId(string id)
        {
            if (MoreBetModel.UpdatedIds != null && MoreBetModel.UpdatedIds.ContainsKey(id))
            {
                return !MoreBetModel.UpdatedIds[id] ? OddsFloatState.OddsStateDown : OddsFloatState.OddsStateUp;
            }
            return OddsFloatState.OddsStateNone;
        }

        /// <summary>
        /// Worked example: 2.7 s after Timestamp, this returns 2 and moves Timestamp on by 2 s.
        /// </summary>
        public int SecondsOffset()
        {
            var now = DateTime.Now;
            var diff = (now - Timestamp).TotalSeconds;
            // Timestamp moves on by the whole seconds only, so the cut-off fraction is carried
            // over to the next call.
            Timestamp = Timestamp.AddSeconds((int)diff);
            return (int)diff;
        }

        /// <summary>
        /// Looks the tapped id up in the whole match. An unknown id is ignored. In a combined bet
        /// the price is added to the shared combined slip; otherwise a new single bet is built. Either
        /// way the view is asked to show it.
        /// </summary>
        public void DidClickOdds(string oddsId)
        {
            if (MoreBetModel.EventModels.Count <= 0) return;

            OddsModel oddsModel;
            GenericEventModel eventModel;
            // Fills both outputs from the id; if either is null, the tap ends here.
            MoreBetModel.OddsById(oddsId, out oddsModel, out eventModel);
            if (oddsModel == null || eventModel == null) return;

            if (IsInParlay)
            {
                // The combined slip is shared across the app, and its dialog callback is optional.
                ParlayBettingViewModel.CurrentParlayBetting().AddParlayWithEvent(eventModel, oddsModel, oddsId);
                ShowParlayBettingDialog?.Invoke();
            }
            else
            {
                // Each tap replaces BettingViewModel with a new one built for the tapped price.
                BettingViewModel = new BettingViewModel(this.DataService, this._DialogService, this._ResetService, eventModel, oddsModel, oddsId, MoreBetModel.IsInPlay);
                ShowBettingOddsDialog?.Invoke();
            }
        }
    }
}
