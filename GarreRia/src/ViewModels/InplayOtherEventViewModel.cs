/*
 * Turns one live event's list of markets into display text and price states, and forwards taps on
 * those prices. GenerateViewModels takes the first match-winner, handicap, over/under and odd/even
 * market from the event's AllOdds and hands each to its Set method. Each Set method stores the
 * model, writes formatted prices through SetProperty and, for positive prices, fetches a float
 * state from OddsUpdater. The id getters and the over/under parameter read those stored models on
 * every call, so a Set method must run before a tap or binding reads them. ExecuteClickOddsCommand
 * maps a button index to one of those ids for MarkertDelegate, and Update advances and reformats
 * the match clock.
 */
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Live match row carrying win, handicap, over/under and odd/even pairs, plus a running match
    /// clock. Each id getter throws while its market model is unset.
    /// </summary>
    public class InplayOtherEventViewModel : GenericEventViewModel
    {
        /// <summary>
        /// Public auto-property whose getter and setter sit beside Odds1x2Model. Set1x2OddsModel
        /// writes this property directly.
        /// </summary>
        public VersusOddsModel _Odds1x2Model { get; set; }
        /// <summary>
        /// Wraps the same storage as _Odds1x2Model, so a write through either name is seen by the
        /// other and by Home1x2OddsId and Away1x2OddsId.
        /// </summary>
        public VersusOddsModel Odds1x2Model
        {
            get
            {
                return _Odds1x2Model;
            }
            set
            {
                _Odds1x2Model = value;
            }
        }

        private ParameterVersusOddsModel _HandicapOddsModel;
        /// <summary>
        /// Assigning through this setter swaps the model but leaves the prices, parameters and
        /// states untouched; only SetHandicapOddsModel refreshes them. The two handicap ids follow
        /// the new model at once.
        /// </summary>
        public ParameterVersusOddsModel HandicapOddsModel
        {
            get
            {
                return _HandicapOddsModel;
            }
            set
            {
                _HandicapOddsModel = value;
            }
        }

        private ParameterVersusOddsModel _OverUnderOddsModel;
        /// <summary>
        /// As with the handicap model, a direct assignment here changes the ids and
        /// HomeOverUnderParameter, but not the stored price text or states.
        /// </summary>
        public ParameterVersusOddsModel OverUnderOddsModel
        {
            get
            {
                return _OverUnderOddsModel;
            }
            set
            {
                _OverUnderOddsModel = value;
            }
        }

        private OddEvenOddsModel _OddEvenOddsModel;
        /// <summary>
        /// A direct assignment changes only what the odd/even id getters return;
        /// SetOddEvenOddsModel is what refreshes the prices and states.
        /// </summary>
        public OddEvenOddsModel OddEvenOddsModel
        {
            get
            {
                return _OddEvenOddsModel;
            }
            set
            {
                _OddEvenOddsModel = value;
            }
        }

        //start of Odds properties
        public string Home1x2OddsId
        {
            get
            {
                // Read from the model on each call rather than cached, so it names the price of
                // whichever model was stored last.
                return _Odds1x2Model.HomeOddsId;
            }
        }

        private string _Home1x2Odds;
        public string Home1x2Odds
        {
            get
            {
                return _Home1x2Odds;
            }
            set
            {
                // Set1x2OddsModel writes FormatOdds output here even for a zero or negative price,
                // so the text can change while the state keeps its earlier value.
                SetProperty(ref _Home1x2Odds, value);
               
            }
        }

        private OddsFloatState _Home1x2OddsState;
        public OddsFloatState Home1x2OddsState
        {
            get
            {
                return _Home1x2OddsState;
            }
            set
            {
                // Filled from OddsUpdater by the same id that Home1x2OddsId returns, which ties
                // this state to that price.
                SetProperty(ref _Home1x2OddsState, value);
            }
        }


        public string Away1x2OddsId
        {
            get
            {
                return _Odds1x2Model.AwayOddsId;
            }
        }

        private string _Away1x2Odds;
        public string Away1x2Odds
        {
            get
            {
                return _Away1x2Odds;

            }
            set
            {
                SetProperty(ref _Away1x2Odds, value);
            }
        }

        private OddsFloatState _Away1x2OddsState;
        public OddsFloatState Away1x2OddsState
        {
            get
            {
                return _Away1x2OddsState;
            }
            set
            {
                SetProperty(ref _Away1x2OddsState, value);
            }
        }

        //-----
        public string HomeHandicapOddsId
        {
            get
            {
                return _HandicapOddsModel.HomeOddsId;
            }
        }

        private string _HomeHandicapParameter;
        public string HomeHandicapParameter
        {
            get
            {
                // Holds the trimmed home line as it was when SetHandicapOddsModel ran. Whether it
                // is empty decides whether the away line is shown.
                return _HomeHandicapParameter;
            }
            set
            {
                SetProperty(ref _HomeHandicapParameter, value);
            }
        }

        private string _HomeHandicapOdds;
        public string HomeHandicapOdds
        {
            get
            {
                return _HomeHandicapOdds;
            }
            set
            {
                var changed = SetProperty(ref _HomeHandicapOdds, value);
                
            }
        }

        private OddsFloatState _HomeHandicapOddsState;
        public OddsFloatState HomeHandicapOddsState
        {
            get
            {
                return _HomeHandicapOddsState;
            }
            set
            {
                SetProperty(ref _HomeHandicapOddsState, value);
            }
        }

        public string AwayHandicapOddsId
        {
            get
            {
                return _HandicapOddsModel.AwayOddsId;
            }
        }

        private string _AwayHandicapParameter;
        public string AwayHandicapParameter
        {
            get
            {
                return _AwayHandicapParameter;
            }
            set
            {
                // Set to null, not an empty string, whenever the home side carries the line.
                SetProperty(ref _AwayHandicapParameter, value);
            }
        }

        private string _AwayHandicapOdds;
        public string AwayHandicapOdds
        {
            get
            {
                return _AwayHandicapOdds;
            }
            set
            {
                SetProperty(ref _AwayHandicapOdds, value);
            }
        }

        private OddsFloatState _AwayHandicapOddsState;
        public OddsFloatState AwayHandicapOddsState
        {
            get
            {
                return _AwayHandicapOddsState;
            }
            set
            {
                SetProperty(ref _AwayHandicapOddsState, value);
            }
        }

        //-----

        public string HomeOverUnderOddsId
        {
            get
            {
                return _OverUnderOddsModel.HomeOddsId;
            }
        }

        /// <summary>
        /// Unlike the football row, this returns the raw home parameter with its symbol kept.
        /// </summary>
        public string HomeOverUnderParameter
        {
            get
            {
                // Read live from the model, so it follows a model assigned straight through
                // OverUnderOddsModel. It throws while that model is unset.
                return _OverUnderOddsModel.HomeParameter;
            }
        }

        private string _HomeOverUnderOdds;
        public string HomeOverUnderOdds
        {
            get
            {
                return _HomeOverUnderOdds;
            }
            set
            {
                SetProperty(ref _HomeOverUnderOdds, value);
            }
        }

        private OddsFloatState _HomeOverUnderOddsState;
        public OddsFloatState HomeOverUnderOddsState
        {
            get
            {
                return _HomeOverUnderOddsState;
            }
            set
            {
                SetProperty(ref _HomeOverUnderOddsState, value);
            }
        }

        public string AwayOverUnderOddsId
        {
            get
            {
                return _OverUnderOddsModel.AwayOddsId;
            }
        }

        private string _AwayOverUnderOdds;
        public string AwayOverUnderOdds
        {
            get
            {
                return _AwayOverUnderOdds;
            }
            set
            {
                SetProperty(ref _AwayOverUnderOdds, value);
            }
        }

        private OddsFloatState _AwayOverUnderOddsState;
        public OddsFloatState AwayOverUnderOddsState
        {
            get
            {
                return _AwayOverUnderOddsState;
            }
            set
            {
                SetProperty(ref _AwayOverUnderOddsState, value);
            }
        }

        //-----
        public string HomeOddEvenOddsId
        {
            get
            {
                return _OddEvenOddsModel.HomeOddsId;
            }
        }

        private string _HomeOddEvenOdds;
        public string HomeOddEvenOdds
        {
            get
            {
                return _HomeOddEvenOdds;
            }
            set
            {
                SetProperty(ref _HomeOddEvenOdds, value);
            }
        }

        private OddsFloatState _HomeOddEvenOddsState;
        public OddsFloatState HomeOddEvenOddsState
        {
            get
            {
                return _HomeOddEvenOddsState;
            }
            set
            {
                SetProperty(ref _HomeOddEvenOddsState, value);
            }
        }



        public string AwayOddEvenOddsId
        {
            get
            {
                return _OddEvenOddsModel.AwayOddsId;
            }
        }

        private string _AwayOddEvenOdds;
        public string AwayOddEvenOdds
        {
            get
            {
                return _AwayOddEvenOdds;
            }
            set
            {
                SetProperty(ref _AwayOddEvenOdds, value);
            }
        }

        private OddsFloatState _AwayOddEvenOddsState;
        public OddsFloatState AwayOddEvenOddsState
        {
            get
            {
                return _AwayOddEvenOddsState;
            }
            set
            {
                SetProperty(ref _AwayOddEvenOddsState, value);
            }
        }
 //end of Odds properties.


        public override void ExecuteClickOddsCommand(int oddsIndex)
        {
            // "0" is the sentinel for no selection. An index that matches no case leaves it
            // unchanged, and then nothing is sent to the bet slip.
            var oddsId = "0";
            // Each of the eight buttons reads one id getter. For example, an index that casts to
            // AwayHandicap yields the AwayOddsId of the stored handicap group.
            switch ((AllMarketOddsButton)oddsIndex)
            {
                case AllMarketOddsButton.Home1x2:
                    // Throws if the tapped market was never supplied, because the id getters
                    // dereference their model.
                    oddsId = Home1x2OddsId;
                    break;

                case AllMarketOddsButton.Away1x2:
                    oddsId = Away1x2OddsId;
                    break;

                case AllMarketOddsButton.HomeHandicap:
                    oddsId = HomeHandicapOddsId;
                    break;

                case AllMarketOddsButton.AwayHandicap:
                    oddsId = AwayHandicapOddsId;
                    break;

                case AllMarketOddsButton.HomeOverUnder:
                    oddsId = HomeOverUnderOddsId;
                    break;

                case AllMarketOddsButton.AwayOverUnder:
                    oddsId = AwayOverUnderOddsId;
                    break;

                case AllMarketOddsButton.HomeOddEven:
                    oddsId = HomeOddEvenOddsId;
                    break;

                case AllMarketOddsButton.AwayOddEven:
                    oddsId = AwayOddEvenOddsId;
                    break;
            }


            // An id that is itself the string "0" is treated like no selection and is not sent.
            if (oddsId != "0")
            {
                // Passes the tapped price id and its event to the delegate. The delegate may be
                // null, in which case the tap does nothing.
                MarkertDelegate?.DidClickOdds(oddsId, _EventModel);
            }
        }

        public override void ExecuteClickMoreBetOddsCommand()
        {
            // Hands over the whole event without looking at which markets it holds. With no
            // delegate the tap has no effect.
            MarkertDelegate?.DidClickMoreBetOdds(_EventModel);
        }

        public override void Update()
        {
            // int.MaxValue marks an unknown clock, so no time is advanced or shown.
            if (Seconds != int.MaxValue)
            {
                // The offset is added to the stored value and written back, so the total grows
                // from one call to the next rather than being recomputed from a fixed start.
                Seconds = Seconds + SecondsOffset();
                // Formats as minutes and seconds, for example 3725 seconds gives "62:05". Minutes
                // are not capped at 59.
                Time = string.Format("{0:D2}:{1:D2}", Seconds / 60, Seconds % 60);
            }
        }

        /// <summary>
        /// The first market of each type in AllOdds order wins. Handicap and over/under show only
        /// their first group, which must exist and be a ParameterVersusOddsModel or the setter
        /// throws.
        /// </summary>
        public override void GenerateViewModels()
        {
            // Each slot stays null until an entry of its bet type that also casts to the slot's
            // class is found.
            MoneyLineOddsModel odds1x2Model = null;
            HandicapOddsModel handicapModel = null;
            OverUnderOddsModel overUnderModel = null;
            OddEvenOddsModel oddevenModel = null;

            foreach(var odds in _EventModel.AllOdds)
            {
                switch (odds.BetType)
                {
                    case OddsBetType.OddsBetMoneyLine:
                        {
                            if(odds1x2Model == null)
                            {
                                // The as cast gives null on a class mismatch. So an entry marked
                                // money line that is not a MoneyLineOddsModel leaves the slot
                                // null, and a later money-line entry can still fill it.
                                odds1x2Model = odds as MoneyLineOddsModel;
                            }
                        }break;

                    case OddsBetType.OddsBetHandicap:
                        {
                            if(handicapModel == null)
                            {
                                // For example, with AllOdds holding handicap A and then handicap
                                // B, A is kept and B is skipped because the slot is no longer
                                // null.
                                handicapModel = odds as HandicapOddsModel;
                            }
                        }break;

                    case OddsBetType.OddsBetOverUnder:
                        {
                            if(overUnderModel == null)
                            {
                                overUnderModel = odds as OverUnderOddsModel;
                            }
                        }break;

                    case OddsBetType.OddsBetOddEven:
                        {
                            if(oddevenModel == null)
                            {
                                oddevenModel = odds as OddEvenOddsModel;
                            }
                        }break;
                    // Bet types outside these four are ignored by this row.
                    default:
                        break;
                }
            }

            // A market type missing from AllOdds leaves its Set method uncalled. Its earlier
            // strings, states and model then stay as they were, and on a first build its id
            // getters still throw.
            if(odds1x2Model!=null)
            {
               Set1x2OddsModel(odds1x2Model);
            }

            if (handicapModel != null)
            {
                SetHandicapOddsModel(handicapModel.Groups[0] as ParameterVersusOddsModel);
            }

            if(overUnderModel !=null)
            {
                SetOverUnderOddsModel(overUnderModel.Groups[0] as ParameterVersusOddsModel);
            }

            if(oddevenModel != null)
            {
                SetOddEvenOddsModel(oddevenModel);
            }
        }

        public void Set1x2OddsModel(MoneyLineOddsModel odds1x2Model)
        {
            // The model is stored before any price is read, so a null argument leaves the field
            // null and then throws on HomeOdds.
            _Odds1x2Model = odds1x2Model;

            Home1x2Odds = FormatOdds(_Odds1x2Model.HomeOdds);
            // A float state is fetched only for a positive price. With a zero or negative price
            // the state from the previous update is left in place.
            if (_Odds1x2Model.HomeOdds > 0)
            {
                Home1x2OddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.HomeOddsId);
            }

            // The away side is handled on its own, so one side can get a fresh state while the
            // other keeps its old one.
            Away1x2Odds = FormatOdds(_Odds1x2Model.AwayOdds);
            if (_Odds1x2Model.AwayOdds > 0)
            {
                Away1x2OddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.AwayOddsId);
            }
        }

        public void SetHandicapOddsModel(ParameterVersusOddsModel handicapOddsModel)
        {
            // Only the chosen group is kept, not the whole handicap market, so HandicapOddsModel
            // and both handicap ids refer to that group.
            _HandicapOddsModel = handicapOddsModel;

            // Only one side shows the handicap line. If the home parameter is non-empty after
            // trimming, the away label is cleared. Otherwise the away parameter is shown.
            HomeHandicapParameter = TrimParameterSymbol(_HandicapOddsModel.HomeParameter);
            // The price text is written whatever the price, while the state below is fetched only
            // for a positive one.
            HomeHandicapOdds = FormatOdds(_HandicapOddsModel.HomeOdds);
            if (_HandicapOddsModel.HomeOdds > 0)
            {
                HomeHandicapOddsState = OddsUpdater.StateForOddsId(_HandicapOddsModel.HomeOddsId);
            }

            // Depends on HomeHandicapParameter having just been set from the same model above, so
            // these two steps must stay in this order.
            if (!string.IsNullOrEmpty(HomeHandicapParameter))
            {
                AwayHandicapParameter = null;
            }
            else
            {
                // For example, with an empty home line, the away parameter is trimmed and shown
                // instead.
                AwayHandicapParameter = TrimParameterSymbol(_HandicapOddsModel.AwayParameter);
            }

            AwayHandicapOdds = FormatOdds(_HandicapOddsModel.AwayOdds);
            if (_HandicapOddsModel.AwayOdds > 0)
            {
                AwayHandicapOddsState = OddsUpdater.StateForOddsId(_HandicapOddsModel.AwayOddsId);
            }
        }

        public void SetOverUnderOddsModel(ParameterVersusOddsModel overUnderOddsModel)
        {
            // Unlike the handicap setter, no parameter is copied here, because
            // HomeOverUnderParameter reads the stored model directly.
            _OverUnderOddsModel = overUnderOddsModel;

            HomeOverUnderOdds = FormatOdds(_OverUnderOddsModel.HomeOdds);
            if (_OverUnderOddsModel.HomeOdds > 0)
            {
                HomeOverUnderOddsState = OddsUpdater.StateForOddsId(_OverUnderOddsModel.HomeOddsId);
            }

            AwayOverUnderOdds = FormatOdds(_OverUnderOddsModel.AwayOdds);
            if (_OverUnderOddsModel.AwayOdds > 0)
            {
                AwayOverUnderOddsState = OddsUpdater.StateForOddsId(_OverUnderOddsModel.AwayOddsId);
            }
        }

        /// <summary>
        /// Home and away here hold the odd and even prices of the one market.
        /// </summary>
        public void SetOddEvenOddsModel(OddEvenOddsModel oddevenOddsModel)
        {
            // A null argument is stored and then throws on HomeOdds, as with the other Set
            // methods.
            _OddEvenOddsModel = oddevenOddsModel;


            HomeOddEvenOdds = FormatOdds(_OddEvenOddsModel.HomeOdds);
            if (_OddEvenOddsModel.HomeOdds > 0)
            {
                HomeOddEvenOddsState = OddsUpdater.StateForOddsId(_OddEvenOddsModel.HomeOddsId);
            }

            // The even price goes to the Away properties, using the model's AwayOdds and
            // AwayOddsId.
            AwayOddEvenOdds = FormatOdds(_OddEvenOddsModel.AwayOdds);
            if (_OddEvenOddsModel.AwayOdds > 0)
            {
                AwayOddEvenOddsState = OddsUpdater.StateForOddsId(_OddEvenOddsModel.AwayOddsId);
            }
        }
    }
}
