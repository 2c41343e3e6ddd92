/*
 * Drives the detail screen of a prize-pool activity. Initialize copies an FIFAActivityInfoModel
 * into bindable properties and turns its Actionstatus code into state flags, which the view binds
 * to choose which panel to show. Two commands call the network service behind the shared IsBusy
 * guard. One re-reads the status and resets the same flags. The other claims the reward and either
 * fills DialogViewModel and fires ShowActivityGetRewardDialog or shows a toast.
 */
using System.Threading.Tasks;
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using GarreRia.Services;
using System;
using GarreRia.Methods;
namespace GarreRia.ViewModels
{
    public class FIFAActivityDetailViewModel : BaseViewModel<FIFAActivityInfoModel>
    {
        #region Command
        public IMvxCommand GetRewardCommand { get; set; }
        public IMvxCommand CheckStatusCommand { get; set; }
        public IMvxCommand GoFIFAActivityRecordCommand { get; set; }
        #endregion
        #region Data Source
        #endregion
        #region Field
        /// <summary>
        /// _DialogService shows the toast when a reward claim fails, and _ResetService sends both
        /// network requests made here.
        /// </summary>
        private readonly IDialogService _DialogService;
        private readonly INetworkResetService _ResetService;

        private string _Description;
        private string _HomeTeam;
        private string _HomeTeamImage;
        private string _AwayTeam;
        private string _AwayTeamImage;
        private string _CompeitionName;
        private string _Score;
        /// <summary>
        /// Participant thresholds and per-goal pool increases for three tiers; tier n pairs
        /// _JoinNumbern with _BonusRewardn in the Description text.
        /// </summary>
        private int _JoinNumber1;
        private int _JoinNumber2;
        private int _JoinNumber3;
        private int _BonusReward1;
        private int _BonusReward2;
        private int _BonusReward3;
        private string _BonusPool;
        private int _JoinNumber;
        private int _WinNumber;
        /// <summary>
        /// Ready-made tip strings for the prepare, waiting and finished panels, each built in
        /// Initialize from one field of the parameter.
        /// </summary>
        private string _PrepareStateTips;
        private string _WaitingStateTips;
        private string _FinishedStateTips;
        #endregion
        #region Delegate and Event

        #endregion
        #region Property
        private bool _IsInRunningView;
        /// <summary>
        /// Starts true so the prepare panel is the one shown before Initialize has run; the other
        /// state flags start false.
        /// </summary>
        private bool _IsInPrepareState = true;
        private bool _IsInRunningState;
        private bool _IsInWaitingState;
        private bool _IsInGetRewardState;
        private bool _IsInFinishedState;
        /// <summary>
        /// Replaced only when a reward claim succeeds; the view reads it when
        /// ShowActivityGetRewardDialog fires, so it is assigned first.
        /// </summary>
        public FIFAActivityGetRewardViewModel DialogViewModel { get; set; }
        #endregion
        #region Constructor
        public FIFAActivityDetailViewModel(IDialogService dialogService,INetworkResetService resetService)
        {
            Title = "疯狂奖池";
            _DialogService = dialogService;
            _ResetService = resetService;
            GetRewardCommand = new MvxAsyncCommand(ExecuteGetRewardCommand);
            CheckStatusCommand = new MvxAsyncCommand(ExecuteCheckStatusCommand);
            GoFIFAActivityRecordCommand = new MvxCommand(ExecuteGoFIFAActivityRecordCommand);
        }

        #endregion

        #region Lifecycle
        /// <summary>
        /// Runs the mapping on a thread-pool task and returns that task; a null parameter faults
        /// the returned task. Actionstatus codes map one-to-one: "1" prepare, "2" running, "3"
        /// waiting, "4" get reward, "5" finished. For example "3" sets IsInWaitingState and
        /// IsInRunningView and clears the rest, while any other code, or null, clears all five
        /// state flags and leaves only IsInRunningView true.
        /// </summary>
        public override Task Initialize(FIFAActivityInfoModel parameter)
        {
            return Task.Run(() =>
            {
                IsInPrepareState = parameter.Actionstatus == "1";
                // IsInRunningView is the complement of IsInPrepareState, so the view switches
                // between two layouts, with the remaining flags choosing within the running one.
                IsInRunningView = (parameter.Actionstatus == "1") ? false : true;
                IsInRunningState = parameter.Actionstatus == "2";
                IsInWaitingState = parameter.Actionstatus == "3";
                IsInGetRewardState = parameter.Actionstatus == "4";
                IsInFinishedState = parameter.Actionstatus == "5";
                HomeTeam = parameter.HomeName;
                HomeTeamImage = parameter.HomeImage;
                AwayTeam = parameter.AwayName;
                AwayTeamImage = parameter.AwayImage;
                Score = parameter.DefaultScore;
                CompeitionName = parameter.CompetitionName;
                // The JoinNmber properties are the setters for _JoinNumber1 to _JoinNumber3.
                JoinNmber1 = parameter.JoinNumber1;
                JoinNmber2 = parameter.JoinNumber2;
                JoinNmber3 = parameter.JoinNumber3;
                JoinNumber = parameter.JoinNumber;
                BonusReward1 = parameter.Reward1;
                BonusReward2 = parameter.Reward2;
                BonusReward3 = parameter.Reward3;
                BonusPool = parameter.ActionTotalPrize;
                PrepareStateTips = $"参与截止时间:{parameter.EndTime}";
                WaitingStateTips = $"奖励发放日期:{parameter.GiveRewardTime}";
                FinishedStateTips = $"每人分得奖金{parameter.AvgAmount}元";
                // Reads CompeitionName, HomeTeam, AwayTeam and the JoinNmber and BonusReward
                // properties assigned above, so it must stay after them; placed earlier it would
                // show the old values, null or zero on first run. For example, JoinNmber1 = 100
                // and BonusReward1 = 50 give a first tier line with a threshold of 100 and a
                // per-goal increase of 50.
                Description = $"* 由Beplay官方指定{CompeitionName} {HomeTeam}vs{AwayTeam} 的比赛作为此次活动赛事。\n\n* 满足条件的用户均可参与活动，活动详细规则请仔细阅读“活动规则”。\n\n* 成功参与活动且活动注单获胜的用户，将瓜分活动奖池中的奖金。\n\n* 参与人数≥{JoinNmber1}，每球奖池增加{BonusReward1}.\n\n* 参与人数≥{JoinNmber2}，每球奖池增加{BonusReward2}.\n\n* 参与人数≥{JoinNmber3}，每球奖池增加{BonusReward3}.\n\n* 参与截止时间：{parameter.EndTime}";

            });
        }

        #endregion
        #region Public
        #endregion
        #region Command Methods
        /// <summary>
        /// Opens the history list with no parameter; FIFAActivityRecordViewModel fetches its own
        /// data through its LoadDataCommand.
        /// </summary>
        private void ExecuteGoFIFAActivityRecordCommand()
        {
            ShowViewModel<FIFAActivityRecordViewModel>();
        }
        /// <summary>
        /// The IsBusy check makes a second tap while a request is pending return at once; the same
        /// flag also guards the status check.
        /// </summary>
        private async Task ExecuteGetRewardCommand()
        {
            if (IsBusy)
            {
                return;
            }
            var method = new FIFAActivityGetRewardMethod();

            IsBusy = true;
            var response = await _ResetService.Execute<FIFAGetRewardResponse>(method);
            // IsBusy is cleared before the response is examined, so a null response, which shows
            // nothing, still frees the screen for another try.
            IsBusy = false;
            if (response != null)
            {
                // Result handling is marshalled to the main thread because it opens a dialog or a
                // toast.
                InvokeOnMainThread(() =>
                 {
                     // Status 0 means the claim succeeded; any other value shows the server
                     // message as a toast.
                     if (response.Status==0)
                     {
                         // DialogViewModel is assigned before the callback so the dialog the view
                         // opens can read the message; with no callback set nothing opens, but
                         // DialogViewModel is still replaced.
                         DialogViewModel = new FIFAActivityGetRewardViewModel(response.Message);
                         ShowActivityGetRewardDialog?.Invoke();
                     }
                     else
                     {
                         _DialogService.Toast(response.Message);
                     }
                 });
            }
        }
        /// <summary>
        /// Sends the status check with the same IsBusy guard; the status it returns sets the state
        /// flags as Initialize does.
        /// </summary>
        private async Task ExecuteCheckStatusCommand()
        {
            if (IsBusy)
            {
                return;
            }
            var method = new FIFAActivityCheckStatusMethod();
            IsBusy = true;
            var response = await _ResetService.Execute<FIFACheckStatusResponse>(method);
            IsBusy = false;
            // A null response leaves every state flag as it was; a code outside "1" to "5" leaves
            // only IsInRunningView true.
            if (response != null)
            {
                IsInPrepareState = response.Actionstatus == "1";
                IsInRunningView = response.Actionstatus != "1";
                IsInRunningState = response.Actionstatus == "2";
                IsInWaitingState = response.Actionstatus == "3";
                IsInGetRewardState = response.Actionstatus == "4";
                IsInFinishedState = response.Actionstatus == "5";
            }
        }
        #endregion
        #region Func Methods
       
        #endregion

        #region Property 
        public string Description
        {
            get { return _Description; }
            set { SetProperty(ref _Description, value); }
        }

        public string HomeTeam
        {
            get { return _HomeTeam; }
            set { SetProperty(ref _HomeTeam, value); }
        }
        public string HomeTeamImage
        {
            get { return _HomeTeamImage; }
            set { SetProperty(ref _HomeTeamImage, value); }
        }
        public string AwayTeam
        {
            get { return _AwayTeam; }
            set { SetProperty(ref _AwayTeam, value); }
        }
        public string AwayTeamImage
        {
            get { return _AwayTeamImage; }
            set { SetProperty(ref _AwayTeamImage, value); }
        }
        public string CompeitionName
        {
            get { return _CompeitionName; }
            set { SetProperty(ref _CompeitionName, value); }
        }

        public string Score
        {
            get { return _Score; }
            set { SetProperty(ref _Score, value); }
        }
        public int JoinNmber1
        {
            get { return _JoinNumber1; }
            set { SetProperty(ref _JoinNumber1, value); }
        }
        public int JoinNmber2
        {
            get { return _JoinNumber2; }
            set { SetProperty(ref _JoinNumber2, value); }
        }
        public int JoinNmber3
        {
            get { return _JoinNumber3; }
            set { SetProperty(ref _JoinNumber3, value); }
        }
        public int BonusReward1
        {
            get { return _BonusReward1; }
            set { SetProperty(ref _BonusReward1, value); }
        }
        public int BonusReward2
        {
            get { return _BonusReward2; }
            set { SetProperty(ref _BonusReward2, value); }
        }
        public int BonusReward3
        {
            get { return _BonusReward3; }
            set { SetProperty(ref _BonusReward3, value); }
        }
        public string BonusPool
        {
            get { return _BonusPool; }
            set { SetProperty(ref _BonusPool, value); }
        }

        public int JoinNumber
        {
            get { return _JoinNumber; }
            set { SetProperty(ref _JoinNumber, value); }
        }

        public int WinNumber
        {
            get { return _WinNumber; }
            set { SetProperty(ref _WinNumber, value); }
        }
        public string PrepareStateTips
        {
            get { return _PrepareStateTips; }
            set { SetProperty(ref _PrepareStateTips, value); }
        }
        public string WaitingStateTips
        {
            get { return _WaitingStateTips; }
            set { SetProperty(ref _WaitingStateTips, value); }
        }
        public string FinishedStateTips
        {
            get { return _FinishedStateTips; }
            set { SetProperty(ref _FinishedStateTips, value); }
        }

        public bool IsInPrepareState
        {
            get { return _IsInPrepareState; }
            set { SetProperty(ref _IsInPrepareState, value); }
        }
        public bool IsInRunningView
        {
            get { return _IsInRunningView; }
            set { SetProperty(ref _IsInRunningView, value); }
        }
        public bool IsInRunningState
        {
            get { return _IsInRunningState; }
            set { SetProperty(ref _IsInRunningState, value); }
        }
        public bool IsInWaitingState
        {
            get { return _IsInWaitingState; }
            set { SetProperty(ref _IsInWaitingState, value); }
        }
        public bool IsInGetRewardState
        {
            get { return _IsInGetRewardState; }
            set { SetProperty(ref _IsInGetRewardState, value); }
        }
        public bool IsInFinishedState
        {
            get { return _IsInFinishedState; }
            set { SetProperty(ref _IsInFinishedState, value); }
        }
        /// <summary>
        /// Set by the view to open the reward dialog; ExecuteGetRewardCommand invokes it on the
        /// main thread and skips it when null.
        /// </summary>
        public Action ShowActivityGetRewardDialog { get; set; }
        #endregion

    }
}
