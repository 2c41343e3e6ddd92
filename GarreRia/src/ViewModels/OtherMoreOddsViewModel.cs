/*
 * Shows and refreshes the odds of one sporting event for a more-odds page; the class summary says
 * this covers every market except the main win and over/under ones. The constructor copies the
 * selected event from the data service into MoreBetModel, with that event first in its list, and
 * fills the header fields from it. LoadOddsCommand makes a first request, initializes MoreBetModel
 * and flattens its odds into nodes for the base class. It then starts a polling timer whose
 * updates either rebuild or refresh those nodes. The instance acts as the base class's OddsUpdater
 * and MarketDelegate, so clicks on odds come back here to open a single or parlay betting dialog.
 */
using System;
using GarreRia.Helpers;
using GarreRia.Messages;
using GarreRia.Methods;
using GarreRia.Models;
using GarreRia.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace GarreRia.ViewModels
{
	/// <summary>
	/// 除了独赢(让球｜滚球让局)｜大小(大/小让局)外的所有玩法
	/// </summary>
	public class OtherMoreOddsViewModel : MoreOddsBetViewModel, IOddsUpdater, IMoreOddsAllMarketDelegate
	{
		private readonly IDeviceService _DeviceService;

		//View的接口(桥接器模式)
		public Action ShowBettingOddsDialog { get; set; }
		private SportId _SportId = SportId.Football;

		//下注窗口的视图模型
		public BettingViewModel BettingViewModel { get; set; }

		public SportId SportId
		{
			get { return _SportId; }
			set
			{
				_SportId = value;
				RaisePropertyChanged(() => SportId);
			}
		}

		public string HomeTeamName { get; set; }

		public string AwayTeamName { get; set; }

		public bool IsInPlay { get; set; }

		public bool IsInParlay { get; set; }

		public bool HasScore { get; set; }

		public string Period { get; set; }

		private string _Score = "";

		public string Score
		{
			get
			{
				return _Score;
			}

			set
			{
				_Score = value;
				RaisePropertyChanged(() => this.Score);
			}
		}

		public string Date { get; set; }

		private string _Time = "";

		public string Time
		{
			get
			{
				return _Time;
			}

			set
			{
				_Time = value;
				RaisePropertyChanged(() => this.Time);
			}
		}

		public string LiveMatchId { get; set; }

		public bool IsLiveVideoMatch
		{
			// True only when the event carries a live match id and the user info has live video
			// enabled.
			get { return !String.IsNullOrEmpty(LiveMatchId) && DataService.UserInfo.IsLiveVideoEnable; }
		}

		private readonly IDialogService _DialogService;

		private readonly MvxSubscriptionToken _Token;

		//时间戳=============
		public DateTime Timestamp { get; set; }

		public int Seconds { get; set; } = 0;

		public CancellationTokenSource CancellationTokenSource { get; set; }

		public AsyncTimer UpdateOddsTimer { get; set; }

		//＝＝＝更多玩法赔率＝＝
		private MoreBetModel MoreBetModel { get; set; }

		public IMvxCommand UpdateOddsCommand { get; set; }
		public IMvxCommand LoadOddsCommand { get; set; }

		//倒计时
		public IMvxCommand UpdateTimerCommand { get; set; }

		public OtherMoreOddsViewModel(IMvxMessenger messenger, IDataService dataService,
		IDeviceService deviceService, IDialogService dialogService, INetworkResetService resetService)
            : base(dataService, resetService)
		{
			this.DataService = dataService;
			_DialogService = dialogService;
			this._ResetService = resetService;
			_DeviceService = deviceService;
			// The token is kept in a field because the MvvmCross messenger subscribes by weak
			// reference by default, so a dropped token would end the subscription.
			_Token = messenger.Subscribe<LocationMessage>(OnLocationMessage);
			IsInPlay = dataService.MoreBetIsInPlay;
			IsInParlay = dataService.MoreBetIsInParlay;

			//通过数据初始化赔率
			SportId = (SportId)dataService.MoreBetSportId;
			var eventModel = dataService.MoreBetEventModel;
			HomeTeamName = eventModel.HomeTeam;
			AwayTeamName = eventModel.AwayTeam;
			LiveMatchId = eventModel.LiveMatchId;

			MoreBetModel = new MoreBetModel();
			MoreBetModel.EventModels = new List<GenericEventModel>();
			MoreBetModel.EventModels.Add(eventModel); //第1个为主玩法
			MoreBetModel.EventId = eventModel.Id;
			MoreBetModel.IsInPlay = dataService.MoreBetIsInPlay;
			MoreBetModel.IsInParlay = dataService.MoreBetIsInParlay;
			MoreBetModel.UiBetType = OddsUiBetType.OddsAllMarket;
			// The odds format comes from the device defaults key "LastOddsType", stored as an
			// integer and cast to OddsType.
			MoreBetModel.OddsType = (OddsType)deviceService.GetDefaultsInteger("LastOddsType");

			// Fills the header before any network load, so the page shows teams and time at once.
			SetWithEventModel(eventModel);

			LoadOddsCommand = new MvxAsyncCommand(ExecuteLoadOddsCommand);

			//代理＝＝＝
			OddsUpdater = this;
			MarketDelegate = this;
		}

		private void OnLocationMessage(LocationMessage message)
		{
			// Reloads everything when the app returns to the foreground; ExecuteLoadOddsCommand
			// ignores the call if a load is already running.
			if (message.MessageType == MessageEnum.WILL_ENTER_FOREGROUND)
			{
				LoadOddsCommand.Execute();
			}
		}

		private async Task ExecuteLoadOddsCommand()
		{
			// IsBusy only covers the request itself, so it blocks overlapping first loads but not
			// timer updates.
			if (IsBusy) return;

			Status = StatusEnum.Loading;
			// A new token source is made per load, and only this first-load request receives a
			// token.
			CancellationTokenSource = new CancellationTokenSource();
			var mtd = new GetSportMoreOddsMethod()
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
			var data = await _ResetService.Execute<JObject>(mtd, CancellationTokenSource.Token);
			IsBusy = false;
			if (data != null)
			{
				Status = StatusEnum.Normal;

				// Model changes and bound properties are applied on the UI thread.
				InvokeOnMainThread(() =>
				{
					//下单过滤
					if (mtd.OriginalData.IndexOf("{0}", System.StringComparison.Ordinal) >= 0)
					{
						return;
					}

					// If the raw response contains the literal "{0}", the block returns here:
					// nothing is initialized and no timer starts, although Status is already
					// Normal.
					MoreBetModel.Initialize(data);

					var models = MoreBetModel.EventModels;
					if (models != null && models.Count > 0)
					{
						SetWithEventModel(MoreBetModel.EventModels[0]);
						FlattenMapLoadOdds(models);

						//刷新赔率定时器
						UpdateOddsTimer?.Stop();
						// The interval is 20000 for in-play events and 60000 otherwise.
						UpdateOddsTimer = new AsyncTimer(IsInPlay ? 20000 : 60000,
							 ExecuteUpdateOddsCommand);

						UpdateOddsCommand = new MvxAsyncCommand(async () =>
						{
							await UpdateOddsTimer.StartAsync();
						});

						UpdateOddsCommand.Execute();
					}
				});
			}
			else
			{
				Status = StatusEnum.Error;
			}
		}

		/// <summary>
		/// Timer callback. It has no IsBusy guard or cancellation token and sends
		/// MoreBetModel.Version so the service can return changes since the last response.
		/// </summary>
		async Task ExecuteUpdateOddsCommand()
		{
			var mtd = new GetSportMoreOddsMethod()
			{
				EventId = MoreBetModel.EventId,
				IsFirstLoad = false,
				IsInPlay = MoreBetModel.IsInPlay,
				IsInParlay = MoreBetModel.IsInParlay,
				OddsType = (int)MoreBetModel.OddsType,
				OddsUiBetType = PageOddsViewModel.NameOfUiBetType(MoreBetModel.UiBetType),
				Version = MoreBetModel.Version,
			};

			var data = await _ResetService.Execute<JObject>(mtd);

			if (data != null)
			{
				InvokeOnMainThread(() =>
				{
					// The value returned by UpdateOdds chooses a full rebuild of the nodes (true)
					// or an in-place refresh of the existing ones (false).
					var isSport = MoreBetModel.UpdateOdds(data);
					var models = MoreBetModel.EventModels;
					// An update that leaves no event models closes the page.
					if (models == null || models.Count <= 0)
					{
						CloseCommand.Execute();
						return;
					}

					SetWithEventModel(models[0]);
					if (isSport)
					{
						FlattenMapLoadOdds(models);
					}
					else
					{
						FlattenMapUpdateOdds(models);
					}
				});
			}
		}

		/// <summary>
		/// Pairs every odds entry with its owning event, walking each event's AllOdds, then
		/// PropositionOdds, then NonPropositionOdds in that order. AllOdds entries are skipped when
		/// null or unnamed, while the other two lists are added unfiltered. The team names come
		/// from the first event, so callers pass only non-empty lists.
		/// </summary>
		void FlattenMapLoadOdds(List<GenericEventModel> eventModels)
		{
			var nodes = new List<OddsNode>();
			foreach (var eventModel in eventModels)
			{
				if (eventModel.AllOdds != null)
				{
					foreach (var odds in eventModel.AllOdds)
					{
						if (odds != null && !string.IsNullOrEmpty(odds.Name))
						{
							var node = new OddsNode();
							node.OddsModel = odds;
							node.EventModel = eventModel;
							nodes.Add(node);
						}
					}
				}

				if (eventModel.PropositionOdds != null)
				{
					//滚球玩法
					foreach (var odds in eventModel.PropositionOdds)
					{
						var node = new OddsNode();
						node.OddsModel = odds;
						node.EventModel = eventModel;
						nodes.Add(node);
					}
				}

				if (eventModel.NonPropositionOdds != null)
				{
					//滚球玩法
					foreach (var odds in eventModel.NonPropositionOdds)
					{
						var node = new OddsNode();
						node.OddsModel = odds;
						node.EventModel = eventModel;
						nodes.Add(node);
					}
				}
			}

			FlattenMapLoadOdds(eventModels[0].HomeTeam, eventModels[0].AwayTeam, nodes);
		}

		/// <summary>
		/// Applies the same order and filtering as the load path, but hands the base class bare
		/// OddsModel objects to refresh rather than new nodes.
		/// </summary>
		void FlattenMapUpdateOdds(List<GenericEventModel> eventModels)
		{
			var allOdds = new List<OddsModel>();
			foreach (var eventModel in eventModels)
			{
				if (eventModel.AllOdds != null)
				{
					foreach (var odds in eventModel.AllOdds)
					{
						if (odds != null && !string.IsNullOrEmpty(odds.Name))
						{
							allOdds.Add(odds);
						}
					}
				}

				if (eventModel.PropositionOdds != null)
				{
					allOdds.AddRange(eventModel.PropositionOdds);
				}

				if (eventModel.NonPropositionOdds != null)
				{
					allOdds.AddRange(eventModel.NonPropositionOdds);
				}
			}

			base.FlattenMapUpdateOdds(allOdds);
		}

		void SetWithEventModel(GenericEventModel eventModel)
		{
			Date = eventModel.Date;
			// Score receives the raw date text before Date is reformatted below.
			Score = Date;
			// Period is "LIVE!" for live events and empty otherwise.
			Period = eventModel.IsLive ? "LIVE!" : string.Empty;
			var splitDate = Date.Split('/');
			if (splitDate != null && splitDate.Length == 2)
			{
				Date = string.Format("{0}/{1}", splitDate[0], splitDate[1]);
			}
			Time = eventModel.Time;
		}

		//＝＝＝IOddsUpdater
		public OddsFloatState StateForOddsId(string id)
		{
			// UpdatedIds maps an odds id to its direction of change: false gives Down, true gives
			// Up. A missing map or id gives None.
			if (MoreBetModel.UpdatedIds != null && MoreBetModel.UpdatedIds.ContainsKey(id))
			{
				if (!MoreBetModel.UpdatedIds[id])
				{
					return OddsFloatState.OddsStateDown;
				}
				else
				{
					return OddsFloatState.OddsStateUp;
				}
			}

			return OddsFloatState.OddsStateNone;
		}

		/// <summary>
		/// Returns the whole seconds since the previous call and moves the mark on by that many
		/// seconds, so each interval is counted once. Example: calls 12.8 s apart return 12.
		/// </summary>
		public int SecondsOffset()
		{
			var now = DateTime.Now;
			var offset = now - Timestamp;
			Timestamp = Timestamp.AddSeconds((int)offset.TotalSeconds);
			return (int)offset.TotalSeconds;
		}

		//＝＝IMoreOddsAllMarketDelegate
		public void DidClickOdds(string oddsId)
		{
			// OddsById looks up the odds and its owning event by id; a dialog opens only when both
			// are found.
			if (MoreBetModel.EventModels.Count > 0)
			{
				OddsModel odds;
				GenericEventModel eventModel;
				MoreBetModel.OddsById(oddsId, out odds, out eventModel);

				//串关
				if (odds != null && eventModel != null)
				{
					if (IsInParlay)
					{
						// Parlay picks are added to the shared CurrentParlayBetting() collection
						// rather than to a view model owned by this page.
						ParlayBettingViewModel.CurrentParlayBetting().AddParlayWithEvent(eventModel, odds, oddsId);
						ShowParlayBettingDialog?.Invoke();
					}
					else
					{
                        // Each single-bet click builds a fresh BettingViewModel, which carries the
                        // chosen odds and the model's in-play flag.
                        BettingViewModel = new BettingViewModel(DataService, _DialogService, _ResetService, eventModel, odds, oddsId, MoreBetModel.IsInPlay);
						ShowBettingOddsDialog?.Invoke();
					}
				}
			}
		}
	}
}
