/*
 * Presents one sporting event in a list row: teams, score, period, match clock, red cards, a
 * live-video flag and the extra-bet count, plus commands for tapping odds, the more-bets link and
 * the collect toggle. Assigning a new EventModel or calling UpdateEventModel runs
 * GenerateViewModels and then SetWithEventModel, which chooses what to show from IsInPlay and
 * HasScore; those two flags are only read here, so they must be set before the model. Update,
 * GenerateViewModels and the two click handlers are empty hooks for subclasses. Seconds and
 * Timestamp keep a clock reading that SecondsOffset advances, and static helpers format odds and
 * handicap strings.
 */
using System;
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using GarreRia.Extensions;

namespace GarreRia.ViewModels
{
    public class GenericEventViewModel : MvxNotifyPropertyChanged
    {
        IMvxCommand _ClickOddsCommand;
        /// <summary>
        /// Created once on first read; the int argument is the tapped odds index handed to
        /// ExecuteClickOddsCommand.
        /// </summary>
        public IMvxCommand ClickOddsCommand => _ClickOddsCommand??(_ClickOddsCommand = new MvxCommand<int>(ExecuteClickOddsCommand));

        IMvxCommand _ClickMoreBetOddsCommand;
        public IMvxCommand ClickMoreBetOddsCommand => _ClickMoreBetOddsCommand??(_ClickMoreBetOddsCommand = new MvxCommand(ExecuteClickMoreBetOddsCommand));

        public IMvxCommand<GenericEventViewModel> ItemCollectCommand { get;set;}
        IMvxCommand _ClickItemCollectCommand;
        /// <summary>
        /// The flag is flipped before ItemCollectCommand runs, so the receiver sees the new state;
        /// PageOddsViewModel adds to the collection when IsCollect is true and removes otherwise.
        /// </summary>
        public IMvxCommand ClickItemCollectCommand => _ClickItemCollectCommand??(_ClickItemCollectCommand = new MvxCommand(()=>{
            IsCollect = !IsCollect;
            ItemCollectCommand?.Execute(this);
        })); 

        public IOddsAllMarketDelegate MarkertDelegate { get; set; }
        public IOddsUpdater OddsUpdater { get; set; }
        protected GenericEventModel _EventModel;
        public GenericEventModel EventModel { 
            get => _EventModel;
            set
            {
                // Reassigning the same instance does nothing; UpdateEventModel refreshes even when
                // the instance is unchanged.
                if(_EventModel != value)
                {
                    _EventModel = value;
                    GenerateViewModels();
                    SetWithEventModel(_EventModel);
                }
            }
        }
        /// <summary>
        /// These plain properties are filled by SetWithEventModel without raising change
        /// notifications.
        /// </summary>
        public string TypeName { get; set; }
        public bool IsInPlay { get; set; }
        public bool HasScore { get; set; }
        public string Score { get; set; }
        public string Date { get; set; }

        bool _IsCollect;
        public bool IsCollect { 
            get => _IsCollect;
            set => SetProperty(ref _IsCollect, value);
        }
        bool _IsLiveVideo;
        public bool IsLiveVideo
        {
            get => _IsLiveVideo;
            set => SetProperty(ref _IsLiveVideo, value);
        }
        string _Time;
        public string Time { 
            get => _Time;
            set
            {
                _Time = value;
                RaisePropertyChanged(()=>Time);
            }
        }

        public int _HomeRedCard = 0;
        public int HomeRedCard { 
            get => _HomeRedCard;
            set
            {
                _HomeRedCard = value;
                RaisePropertyChanged(()=>HomeRedCard);
            }
        }

        public int _AwayRedCard = 0;
        public int AwayRedCard {
            get => _AwayRedCard;
            set
            {
                _AwayRedCard = value;
                RaisePropertyChanged(()=>AwayRedCard);
            }
        }
        string _Period;
        public string Period { 
            get => _Period;
            set
            {
                _Period = value;
                RaisePropertyChanged(()=>Period);
            }
        }

        public string HomeTeam { get; set; }
        public string AwayTeam { get; set; }

        string _MoreBetText;
        public string MoreBetText { 
            get => _MoreBetText;
            set
            {
                _MoreBetText = value;
                RaisePropertyChanged(()=>MoreBetText);
            }
        }
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Match clock in seconds as read at Timestamp; int.MaxValue marks that no running clock is
        /// known.
        /// </summary>
        public int Seconds { get; set; }

        public virtual void Update()
        {

        }

        public virtual void GenerateViewModels()
        {
        }

        public virtual void UpdateEventModel(GenericEventModel eventModel)
        {
            // Same steps as the EventModel setter but without the equality check, so a mutated
            // instance is re-read.
            _EventModel = eventModel;
            GenerateViewModels();
            SetWithEventModel(_EventModel);
        }

        void SetWithEventModel(GenericEventModel eventModel)
        {
            // In-play rows show period and score; others show "VS" with a kickoff date and time.
            if (IsInPlay)
            {
                Period = eventModel.PeriodTypeAbbr;
                if (HasScore)
                {
                    
                    Score = string.Format("{0}-{1}", eventModel.HomeScore, eventModel.AwayScore);
                    // A clock like "35:20" gives 35*60+20 = 2120 seconds, stamped with the current
                    // time so SecondsOffset can advance it; each part goes through int.Parse.
                    var times = eventModel.Time.Split(':');
                    
                    if(times.Length == 2)
                    {
                        Seconds = int.Parse(times[0])*60+int.Parse(times[1]);
                        Timestamp = DateTime.Now;
                    }
                    else
                    {
                        // Any other clock shape means no running time; a period of "半场" shows
                        // "H.T" instead.
                        if(Period =="半场")
                        {
                            Time = "H.T";
                        }
                        Seconds = int.MaxValue;
                    }
                   

                }
                else
                {
                    // Without a score clock, the raw time text is shown, or "LIVE!" when it is
                    // null or empty.
                    Time = string.IsNullOrEmpty(eventModel.Time)
                          ? "LIVE!" : eventModel.Time;
                    Score = string.Format("{0}-{1}", eventModel.HomeScore, eventModel.AwayScore);
                    Seconds = int.MaxValue;
                }
                // Update runs only for in-play events, after score, period and clock have been
                // set.
                Update();
            }
            else
            {
                Score = "VS";
                // A not-yet-in-play event that is flagged IsLive shows "LIVE!" as its period.
                Period = eventModel.IsLive ? "LIVE!" : string.Empty;
                Date = eventModel.Date;
                string[] dates = Date.Split('/');
                // A date of exactly two '/'-separated parts is rebuilt from those two parts; other
                // shapes are kept as given.
                if(dates != null&&dates.Length==2)
                {
                    Date = string.Format("{0}/{1}",dates[0],dates[1]);
                }
                Time = eventModel.Time;
                Seconds = int.MaxValue;
            }

            HomeRedCard = eventModel.HomeRedCard;
            TypeName = eventModel.TypeName;
            AwayRedCard = eventModel.AwayRedCard;
            HomeTeam = eventModel.HomeTeam;
            AwayTeam = eventModel.AwayTeam;
            // A live-video icon is shown whenever LiveMatchId is non-empty.
            IsLiveVideo = !string.IsNullOrEmpty(eventModel.LiveMatchId);
            // A count of 12 shows "+12"; zero or less shows nothing.
            MoreBetText = eventModel.SingleLineMoreBetCount > 0 ? string.Format("+{0}", eventModel.SingleLineMoreBetCount) : string.Empty;

        }

        #region 点击赔率
        public virtual void ExecuteClickOddsCommand(int oddsIndex)
        {
        }

        public virtual void ExecuteClickMoreBetOddsCommand()
        {
        }
        #endregion


        /// <summary>
        /// Returns the whole seconds since the last call or clock reading and moves Timestamp on by
        /// that many seconds, so each interval is counted once. For example, a 1.9 s gap returns 1.
        /// </summary>
        public int SecondsOffset()
        {
            DateTime now = DateTime.Now;
            double offset = (now - Timestamp).TotalSeconds;
            int wholeSeconds = (int)offset;
            // Only the whole seconds are added, so the leftover fraction (0.9 s in the example
            // above) carries into the next gap.
            Timestamp = Timestamp.AddSeconds(wholeSeconds);
            return wholeSeconds;
        }

        /// <summary>
        /// Zero odds show "关闭"; others use the "F" format, e.g. 2f gives "2.00" under a culture
        /// with two default decimals.
        /// </summary>
        public static string FormatOdds(float odds)
        {
            if(odds.Equals(0))
            {
                return "关闭";
            }
            return odds.ToString("F");
        }
    
        /// <summary>
        /// Zero odds show nothing; "G" gives the shortest form, so 2f gives "2" and 1.5f gives
        /// "1.5".
        /// </summary>
        public static string FormatOdds2(float odds)
        {
            if (odds.Equals(0))
            {
                return string.Empty;
            }
            return odds.ToString("G");
        }
        /// <summary>
        /// A leading "+" clears the value and a leading "-" is dropped: "-0.5" gives "0.5", "+0.5"
        /// gives an empty string, and "0.5" is returned unchanged.
        /// </summary>
        public static string TrimParameterSymbol(string param)
        {
            if(param.HasPrefix("+"))
            {
                return string.Empty;
            }
            else if(param.HasPrefix("-"))
            {
                return param.Substring(1);
            }
            return param;
        }
    }
}
