/*
 * Base view model for a paged odds list. It holds the query state (sports, day index, page, odds
 * type, sort order and market filters), seeding odds type, sort and filters from device defaults,
 * and ExecuteLoadOddsCommand turns that state into a GetSportOddsMethod through
 * QueryOddsWithProgrammeId, cancelling any earlier request and stopping the update timer first.
 * Subclasses supply OddsModel, PageType and Versions, which are null or NotFound here, and build
 * CompetitionViewModels from the returned JSON. Toolbar choices and paging set _SwitchAction and
 * _OddsPage before reloading, and the collection helpers either mark events as collected or prune
 * the model to collected events or away from filtered competitions.
 */
using System;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using MvvmCross.Platform;
using System.Collections.Generic;
using GarreRia.Services;
using Newtonsoft.Json.Linq;
using GarreRia.Methods;
using GarreRia.Models;
using System.Threading;
using System.Linq;
using GarreRia.Helpers;

namespace GarreRia.ViewModels
{
    public class PageOddsViewModel : BaseViewModelWithToolbar,IOddsUpdater
    {
        protected MvxObservableCollection<GenericCompetitionViewModel> _CompetitionViewModels;
        protected readonly IDeviceService _DeviceService;
        #region 导航
        public Action DidSwitchToRefreshPage { get; set; }
        public Action<bool> DidSwitchToNextPage {get;set;}
        public Action<bool> DidSwitchToPreviousPage { get; set; }
        #endregion

        /// <summary>
        /// Replaced on every load; cancelled before the next load and when the view disappears.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; set; }
        public IMvxCommand LoadOddsCommand { get; set; }
        public IMvxCommand UpdateOddsCommand { get; set; }
        public IMvxCommand<GenericEventViewModel> ItemCollectCommand { get; set; }
        public IMvxCommand<OddsType> UpdSettingsCommand { get; set; }
        public AsyncTimer UpdateOddsTimer { get; set; }
        /// <summary>
        /// Starts true; while true, the query is marked as a first load and Versions are not sent.
        /// </summary>
        protected bool IsFirstLoad { get; set; }
        /// <summary>
        /// -10 means no day chosen; QueryOddsWithProgrammeId then leaves DateIndex as the string
        /// "null".
        /// </summary>
        protected int _OddsDayCountId { get; set; }
        protected  PageSwitchAction _SwitchAction { get; set; }
        public PageSwitchAction SwitchAction { 
            get => _SwitchAction;
            set => _SwitchAction=value;
        }
        public virtual bool IsInParlay { get; }
        protected ProgrammeId _ProgrammeId { get; set; }
        protected OddsType _OddsType { get; set; }
        protected OddsSortType _SortOddsType { get; set; }
        /// <summary>
        /// -1 means no page chosen yet; the request sends it as page 0.
        /// </summary>
        protected int _OddsPage { get; set; }
        protected List<int> _SportIds { get; set; }
        protected List<string> _SportNames { get; set; }
        protected bool _FilterFifteenMinuteGoals { get; set; }
        protected bool _FilterSpecials { get; set; }
        protected bool _FilterBasketballScore { get; set; }
        /// <summary>
        /// Reads OddsModel.PageNo, so it needs a subclass that supplies a non-null OddsModel.
        /// </summary>
        public virtual int CurrentPage => OddsModel.PageNo;
        
        public MvxObservableCollection<GenericCompetitionViewModel> CompetitionViewModels
        {
            get => _CompetitionViewModels;
            set
            {
                _CompetitionViewModels = value;
                RaisePropertyChanged(()=>CompetitionViewModels);
            }
        }
        /// <summary>
        /// When false, appearing neither resets nor reloads, and disappearing neither cancels nor
        /// stops the timer.
        /// </summary>
        protected bool IsNeedReloadInAppeared { get; set; }=true;
        public virtual bool HasNextPage
        {
            get
            {
                if(OddsModel != null)
                {
                    if(OddsModel.TotalPages > 1)
                    {
                        // PageNo of -1 is treated as page 0 here. Paging is offered only when
                        // TotalPages is above 1, so a single page never shows a next link, and
                        // the last page (index TotalPages - 1) shows none either.
                        return (OddsModel.PageNo==-1?0:OddsModel.PageNo) < OddsModel.TotalPages - 1;
                    }
                }
                return false;
            }
        }

        public virtual bool HasPreviousPage
        {
            get
            {
                if(OddsModel != null)
                {
                    // PageNo values of -1 and 0 both fail the first test, so the first page never
                    // offers a previous link.
                    return OddsModel.PageNo > 0&&OddsModel.TotalPages>1;
                }
                return false;
            }
        }

        /// <summary>
        /// These three are overridden by concrete pages; the base values mean no model, no page
        /// type and no versions.
        /// </summary>
        public virtual PageOddsModel OddsModel => null;
        public virtual OddsPageType PageType => OddsPageType.NotFound;
        public virtual List<int> Versions => null;

        // Built on each read, so the pickers open on the current choice.
        public SelectOddsTypeViewModel SelectOddsTypeViewModel => new SelectOddsTypeViewModel(_OddsType, HandleSelectOddsType);
        public SelectOddsSortTypeViewModel SelectOddsSortTypeViewModel => new SelectOddsSortTypeViewModel(_SortOddsType, HandleSelectOddsSortType);

        /// <summary>
        /// Odds type, sort order and filters are restored from device defaults; the integers are
        /// cast straight to their enums. UpdateOddsCommand is not assigned here.
        /// </summary>
        public PageOddsViewModel(IDataService dataService,IDeviceService deviceService, INetworkResetService resetService):base(dataService,resetService)
        {
            _DeviceService = deviceService;

            EmptyStatusText = "此项目当前没有任何盘口，去试试其他项目～";
            MaintainStatusText = "您的登录异常，请重新登录试试～";
            IsFirstLoad = true;
            _SwitchAction = PageSwitchAction.ToReresh;
            _OddsPage = -1;
            _OddsDayCountId = -10;
            _ProgrammeId = ProgrammeId.ProgrammeUnknown;
            _OddsType = (OddsType)deviceService.GetDefaultsInteger("LastOddsType");
            _SortOddsType = (OddsSortType)deviceService.GetDefaultsInteger("LastOddsSortType");

            _FilterFifteenMinuteGoals = deviceService.GetDefaultsBool("FilterFifteenMinuteGoals");
            _FilterSpecials = deviceService.GetDefaultsBool("FilterSpecicals");
            _FilterBasketballScore = deviceService.GetDefaultsBool("FilterBasketballScore");
            LoadOddsCommand= new MvxAsyncCommand(ExecuteLoadOddsCommand);
            UpdSettingsCommand = new MvxAsyncCommand<OddsType>(ExecuteUpdSettingsCommand);
            ItemCollectCommand = new MvxAsyncCommand<GenericEventViewModel>(ExecuteItemCollectCommand);
        }

        /// <summary>
        /// Each appearance returns to the first page and reloads, but only when sports are known
        /// and the command can run.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            if(!IsNeedReloadInAppeared)
            {
                return;
            }
            _OddsPage = -1;
            _SwitchAction = PageSwitchAction.ToReresh;
            if(_SportIds != null&&_SportIds.Count>0&&LoadOddsCommand.CanExecute())
            {
                LoadOddsCommand.Execute();
            }
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            if(!IsNeedReloadInAppeared)
            {
                return;
            }
            // Cancels any request in flight and stops the periodic updates while the page is
            // hidden.
            CancellationTokenSource?.Cancel();
            UpdateOddsTimer?.Stop();
        }

        public virtual void ResetCurrentPage()
        {
            // Back to the first page: -1 (no page chosen yet, asked as page 0) stays, any other
            // page becomes 0.
            _OddsPage = OddsModel.PageNo == -1 ? -1 : 0;
        }

        public virtual void LoadNextPage()
        {
            if(!HasNextPage)
            {
                return;
            }
            _SwitchAction = PageSwitchAction.ToNext;
            // PageNo -1 is shown as page 0, so the next page is 1; PageNo 2 becomes 3.
            _OddsPage = OddsModel.PageNo == -1 ? 1 : OddsModel.PageNo + 1;
            LoadOddsCommand.Execute();
        }

        public virtual void LoadPreviousPage()
        {
            if(!HasPreviousPage)
            {
                return;
            }
            _SwitchAction = PageSwitchAction.ToPrevious;
            // HasPreviousPage ensured PageNo is above 0, so this is at least 0.
            _OddsPage = OddsModel.PageNo - 1;
            LoadOddsCommand.Execute();
        }

        /// <summary>
        /// Sends the new odds type to the server and reloads only when a non-null result comes
        /// back.
        /// </summary>
        protected virtual async Task ExecuteUpdSettingsCommand(OddsType oddsType)
        {
            UpdSettingsMethod method = new UpdSettingsMethod();
            method.OddsType = (int)oddsType;
            JObject result = await _ResetService.Execute<JObject>(method);
            if(result != null)
            {
                LoadOddsCommand.Execute();
            }
        }

        protected virtual async Task ExecuteItemCollectCommand(GenericEventViewModel eventModel)
        {
            // IsCollect was already flipped by the row's ClickItemCollectCommand, so true means
            // the event was just collected.
            if(eventModel.IsCollect)
            {
                await DataService.AddIntoCollection(eventModel.EventModel.Id);
            }
            else
            {
                await DataService.RemoveFromCollection(eventModel.EventModel.Id);
            }
        }

        protected virtual async Task<JObject> ExecuteLoadOddsCommand()
        {
            // The IsBusy check keeps loads from overlapping; with no sports there is nothing to
            // ask for.
            if (IsBusy||_SportIds==null||_SportIds.Count<=0)
            {
                return null;
            }

            UpdateOddsTimer?.Stop();
            // The previous token is cancelled before a new source is made, so only the latest load
            // holds a live token.
            CancellationTokenSource?.Cancel();
            CancellationTokenSource = new CancellationTokenSource();
            // Competition ids come from the current OddsModel when one exists, so a chosen
            // competition filter survives reloads and page switches.
            GetSportOddsMethod method = QueryOddsWithProgrammeId(_ProgrammeId, PageType, _SportIds,
                _OddsDayCountId,OddsModel?.CompetitionIds, OddsUiBetType.OddsAllMarket,
                _OddsType, _SortOddsType, _OddsPage,IsFirstLoad,Versions,PageType==OddsPageType.Inplay);
            Status = StatusEnum.Loading;
            IsBusy = true;
            JObject result = await _ResetService.Execute<JObject>(method, CancellationTokenSource.Token);
            IsBusy = false;
           
            // A "syscode" key marks the maintenance state; IsBusy is already cleared, so a retry
            // can load again.
            if (result != null && result["syscode"] != null)
            {
            Status = StatusEnum.Maintain;
            return null;
            }
            // A null result, such as a failed call, is shown as an error; anything else as normal.
            Status = result == null ? StatusEnum.Error : StatusEnum.Normal;
            return result;
        }

        protected virtual async Task<JObject> ExecuteUpdateOddsCommand()
        {
            // Needs a non-null Versions; an empty list skips the request and returns null.
            if(Versions.Count <= 0)
            {
                return null;
            }
            // Unlike a full load, it reads sports and day from the loaded OddsModel and passes
            // isFirstLoad false, so Versions are sent with the request.
            GetSportOddsMethod method = QueryOddsWithProgrammeId(_ProgrammeId, PageType, OddsModel.SportIds,
                          OddsModel.DayCountFromToday, OddsModel.CompetitionIds, OddsUiBetType.OddsAllMarket,
                          _OddsType, _SortOddsType, _OddsPage, false, Versions,PageType == OddsPageType.Inplay);
            // Uses the timer's own cancellation source rather than CancellationTokenSource.
            return await _ResetService.Execute<JObject>(method, UpdateOddsTimer.CancellationTokenSource.Token);
        }

        #region 事件处理

        public override void HandleSelectDate(int selectIndex)
        {
            // Picking the current day again does nothing.
            if(_OddsDayCountId == selectIndex)
            {
                return;
            }
            _SwitchAction = PageSwitchAction.ToReresh;
            _OddsDayCountId = selectIndex;
            // The day is stored both here and on OddsModel, and the page resets before reloading.
            OddsModel.DayCountFromToday = selectIndex;
            ResetCurrentPage();
            LoadOddsCommand.Execute();
        }

        public override void HandleSelectOddsType(int oddsType)
        {
            // Picking the current type again does nothing.
            if((int)_OddsType == oddsType)
            {
                return;
            }
            _SwitchAction = PageSwitchAction.ToReresh;
            _OddsType = (OddsType)oddsType;
            if(OddsModel != null)
            {
                OddsModel.OddsType = _OddsType;
            }
            
            _DeviceService.SetDefaultsInteger("LastOddsType", oddsType);
            // No direct reload here; UpdSettingsCommand reloads once the server accepts the new
            // type.
            UpdSettingsCommand.Execute(_OddsType);
            foreach (var item in MenuToolItems)
            {
                // The "选择盘口" menu item shows "欧洲盘" for OddsEuro and "香港盘" for any other type.
                if(item.Name == "选择盘口")
                {
                    item.Description = _OddsType == OddsType.OddsEuro ? "欧洲盘" : "香港盘";
                }
            }
        }

        public override void HandleSelectOddsSortType(int sortOddsType)
        {
            // Nothing happens without a loaded model or when the sort order is unchanged.
            if (OddsModel == null||(int)_SortOddsType == sortOddsType)
            {
                return;
            }
            _SwitchAction = PageSwitchAction.ToReresh;
            _SortOddsType = (OddsSortType)sortOddsType;
            OddsModel.SortBy = _SortOddsType;
            _DeviceService.SetDefaultsInteger("LastOddsSortType", sortOddsType);
            LoadOddsCommand.Execute();
            foreach (var item in MenuToolItems)
            {
                if (item.Name == "排序规则")
                {
                    // The "排序规则" item shows "赛事排序" for OddsByCompetition and "时间排序" otherwise.
                    item.Description = _SortOddsType == OddsSortType.OddsByCompetition ? "赛事排序" : "时间排序";
                }
            }
        }

        public override void HandleSelectCompletition(List<int> completitionIds)
        {
            // No equality check: every call resets the page and reloads.
            OddsModel.CompetitionIds = completitionIds;
            _SwitchAction = PageSwitchAction.ToReresh;
            ResetCurrentPage();
            LoadOddsCommand.Execute();
        }

        #endregion
        protected void UpdateEventViewModel()
        {
            if(_CompetitionViewModels == null)
            {
                return;
            }
            // Each competition refreshes its own rows; null entries are skipped.
            foreach (GenericCompetitionViewModel item in _CompetitionViewModels)
            {
                item?.UpdateEventViewModels();
            }
        }

        #region 收藏处理
        public void DealWithOddsCollections()
        {
            // Needs CompetitionViewModels and each EventViewModels list to be built, as neither is
            // null-checked here.
            foreach (var item in CompetitionViewModels)
            {
                foreach (var eventModel in item.EventViewModels)
                {
                    eventModel.IsCollect = DataService.IsExistInCollection(eventModel.EventModel.Id);
                }
            }
        }

        public void FilterPageOddsCollections(PageOddsModel pageOdds)
        {
            int sportNum = pageOdds.SportCount;
            // Prunes each sport down to collected events; the model is changed in place.
            for (int i = 0; i < sportNum; i++)
            {
                FilterCollection(pageOdds.SportAtIndex(i));
            }
        }

        public void FilterPageOddsCompetitions(PageOddsModel pageOdds)
        {
            int sportNum = pageOdds.SportCount;
            for (int i = 0; i < sportNum; i++)
            {
                var theSport= pageOdds.SportAtIndex(i);
                var targets = FilterTargetsWithSportId(theSport.Id);
                // Sports with no filter phrases are left untouched.
                if(targets.Count > 0)
                {
                    FilterSport(theSport, targets);
                }
            }
        }

        public List<string> FilterTargetsWithSportId(SportId sportId)
        {
            var targets = new List<string>();
            switch (sportId)
            {
                // Football with both flags set yields five phrases, basketball with its flag
                // yields two, and every other sport yields none.
                case SportId.Football:
                    if(_FilterFifteenMinuteGoals)
                    {
                        targets.Add("15分钟进球");
                        targets.Add("15分钟角球");
                        targets.Add("15分钟罚牌");
                    }
                    if(_FilterSpecials)
                    {
                        targets.Add("特别投注");
                        targets.Add("特定球员");
                    }
                    break;
                case SportId.Basketball:
                    if(_FilterBasketballScore)
                    {
                        targets.Add("主队积分");
                        targets.Add("客队积分");
                    }
                    break;
                default:
                    break;
            }
            return targets;
        }

        /// <summary>
        /// Mutates the sport: each kept competition's AllEvents is replaced by its collected
        /// events, and competitions with none are dropped.
        /// </summary>
        public void FilterCollection(GenericSportModel sport)
        {
            if (sport.AllCompetitions == null)
            {
                return;
            }
            var competitions = new List<CompetitionModel>();
            foreach (var item in sport.AllCompetitions)
            {
                var events = new List<GenericEventModel>();
                foreach (var eventItem in item.AllEvents)
                {
                    if (DataService.IsExistInCollection(eventItem.Id))
                    {
                        events.Add(eventItem);
                    }
                }
                if (events.Count > 0)
                {
                    item.AllEvents = events;
                    competitions.Add(item);
                }
            }
            sport.AllCompetitions = competitions;
        }

        /// <summary>
        /// Drops every competition whose name contains any target phrase; the check is an ordinal
        /// substring match ignoring case.
        /// </summary>
        public void FilterSport(GenericSportModel sport,List<string> targets)
        {
            var competitions = new List<CompetitionModel>();
            foreach (var item in sport.AllCompetitions)
            {
                bool isAppend = true;
                foreach (var targetItem in targets)
                {
                    if (item.Name.IndexOf(targetItem, StringComparison.OrdinalIgnoreCase) != -1)
                    {
                        isAppend = false;
                        break;
                    }
                }
                if (isAppend)
                {
                    competitions.Add(item);
                }
            }
            sport.AllCompetitions = competitions;
        }
        #endregion
        public virtual OddsFloatState StateForOddsId(string id)
        {
            // Reads OddsModel, so a model must be loaded.
            return OddsModel.StateForOddsId(id);
        }


        /// <summary>
        /// Builds the odds request from explicit arguments instead of fields, so the load and
        /// update paths can pass different sources.
        /// </summary>
        protected GetSportOddsMethod QueryOddsWithProgrammeId(ProgrammeId programmeId,OddsPageType pageType,
            List<int> sportIds,int dayCountFromToday,List<int> competitionIds, OddsUiBetType uiBetType,
            OddsType oddsType,OddsSortType sortBy,int pageNo,bool isFirstLoad, List<int> versions,bool isInplay)
        {
            GetSportOddsMethod method = new GetSportOddsMethod();
            method.DateIndex = "null";
            method.DisplayType = -1;
            method.IsFirstLoad = isFirstLoad;
            method.IsInplay = isInplay;
            method.IPF = false;
            method.OddsType = (int)oddsType;
            method.ProgrammeId = (int)programmeId;
            // pageNo -1 or below is sent as page 0.
            method.PageNumber = 0;
            if(pageNo>-1)
            {
                method.PageNumber = pageNo;
            }
            method.PageType = (int)pageType;
            // Parlay pages send no sort order.
            if(pageType!=OddsPageType.Parlay)
            {
                method.SortBy = (int)sortBy;
            }
            // The request always asks for a page size of 480.
            method.PageCount = 480;
            method.OddsUiBetType = NameOfUiBetType(uiBetType);
            // A null or empty competition list leaves CompetitionIds unset on the request.
            if(competitionIds!=null&&competitionIds.Count>0)
            {
                method.CompetitionIds = competitionIds;
            }
            method.SportIds = sportIds;

            // Versions are sent only on non-first loads.
            if(!isFirstLoad)
            {
                method.Versions = versions;
            }
            // Only Early and Parlay pages carry a day index, and only when a day was chosen (not
            // -10); every other page keeps the string "null".
            switch (pageType)
            {
                case OddsPageType.Early:
                    if(dayCountFromToday!=-10)
                    {
                        method.DateIndex = dayCountFromToday;
                    }
                    break;
                case OddsPageType.Parlay:
                    if (dayCountFromToday != -10)
                    {
                        method.DateIndex = dayCountFromToday;
                    }
                    break;
                case OddsPageType.Today:
                    break;
                case OddsPageType.Inplay:
                    break;
                default:
                    break;
            }
            return method;
        }

        /// <summary>
        /// Maps each bet type to its request code; any other value gives null.
        /// </summary>
        public static string NameOfUiBetType(OddsUiBetType uiBetType)
        {
            switch (uiBetType)
            {
                case OddsUiBetType.OddsAllMarket:
                    return "am";
                case OddsUiBetType.Odds1x2:
                    return "ftht1x2";
                case OddsUiBetType.OddsTotalGoalAndOddEven:
                    return "tgoe";
                case OddsUiBetType.OddsHalfTimeAndFullTime:
                    return "htft";
                case OddsUiBetType.OddsCorrectScore:
                    return "cs";
                case OddsUiBetType.OddsFirstGoalAndLastGoal:
                    return "fglg";
                case OddsUiBetType.OddsOutright:
                    return "or";
                case OddsUiBetType.OddsSetBetting:
                    return "sb";
                case OddsUiBetType.OddsTotalGoalAndOddEvenHalfTime:
                    return "tgoeht";
                case OddsUiBetType.OddsCorrectScoreHalfTime:
                    return "csht";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Inverse of NameOfUiBetType: Odds1x2 gives "ftht1x2" and back, while an unknown code
        /// gives NotFound.
        /// </summary>
        public static OddsUiBetType UiBetTypeNamed(string name)
        {
            switch (name)
            {
                case "am":
                    return OddsUiBetType.OddsAllMarket;
                case "ftht1x2":
                    return OddsUiBetType.Odds1x2;
                case "tgoe":
                    return OddsUiBetType.OddsTotalGoalAndOddEven;
                case "htft":
                    return OddsUiBetType.OddsHalfTimeAndFullTime;
                case "cs":
                    return OddsUiBetType.OddsCorrectScore;
                case "fglg":
                    return OddsUiBetType.OddsFirstGoalAndLastGoal;
                case "or":
                    return OddsUiBetType.OddsOutright;
                case "sb":
                    return OddsUiBetType.OddsSetBetting;
                case "tgoeht":
                    return OddsUiBetType.OddsTotalGoalAndOddEvenHalfTime;
                case "csht":
                    return OddsUiBetType.OddsCorrectScoreHalfTime;
                default:
                    return OddsUiBetType.NotFound;
            }
        }
    }
}
