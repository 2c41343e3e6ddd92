/*
 * Shows one in-play football event as a single row of odds buttons: 1x2, handicap and over/under,
 * each with a home and an away side (plus a draw side for 1x2). GenerateViewModels picks the first
 * odds model of each bet type from the event and passes it to the matching Set…OddsModel method.
 * Each of those methods fills the bindable odds text, handicap label and float-state properties,
 * which raise change notifications through SetProperty. The odds id getters read from the stored
 * models, so they only work after the matching Set…OddsModel call. Clicks map a button index to
 * one of those ids and forward it to the market delegate, and Update advances the match clock
 * shown in Time.
 */
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class InplayFootBallEventViewModel : GenericEventViewModel
    {
        /// <summary>
        /// Group behind the handicap buttons; set only by SetHandicapOddsModel, which also copies
        /// its values into the bindable fields below.
        /// </summary>
        private ParameterVersusOddsModel _HandicapOddsModel;

        /// <summary>
        /// Group behind the over/under buttons; HomeOverUnderParameter and both over/under id
        /// getters read straight from it.
        /// </summary>
        private ParameterVersusOddsModel _OverUnderOddsModel;

        public Odds1x2Model _Odds1x2Model { get; set; }

        /// <summary>
        /// Display strings and float states for each button; they are bound to the UI and change
        /// only through their property setters.
        /// </summary>
        private string _Home1x2Odds;
        private OddsFloatState _Home1x2OddsState;
        private string _Draw1x2Odds;
        private OddsFloatState _Draw1x2OddsState;
        private string _Away1x2Odds;
        private OddsFloatState _Away1x2OddsState;

        private string _HomeHandicapOdds;
        private OddsFloatState _HomeHandicapOddsState;
        private string _AwayHandicapOdds;
        private OddsFloatState _AwayHandicapOddsState;
        /// <summary>
        /// Only one of the two handicap labels is kept non-empty at a time; see
        /// SetHandicapOddsModel.
        /// </summary>
        private string _HomeHandicapParameter;
        private string _AwayHandicapParameter;


        private string _HomeOverUnderOdds;
        private OddsFloatState _HomeOverUnderOddsState;
        private string _AwayOverUnderOdds;
        private OddsFloatState _AwayOverUnderOddsState;

        public Odds1x2Model Odds1x2Model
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

        /// <summary>
        /// Ids are not cached; each getter reads the current model, so it reflects the latest
        /// Set…OddsModel call.
        /// </summary>
        public string Home1x2OddsId
        {
            get
            {
                return _Odds1x2Model.HomeOddsId;
            }
        }
        public string Home1x2Odds
        {
            get { return _Home1x2Odds;}
            set{ SetProperty(ref _Home1x2Odds, value); }
        }
        public OddsFloatState Home1x2OddsState
        {
            get { return _Home1x2OddsState;}
            set{ SetProperty(ref _Home1x2OddsState, value); }
        }

        public string Draw1x2OddsId
        {
            get
            {
                return _Odds1x2Model.DrawOddsId;
            }
        }
        public string Draw1x2Odds
        {
            get { return _Draw1x2Odds; }
            set { SetProperty(ref _Draw1x2Odds, value); }
        }
        public OddsFloatState Draw1x2OddsState
        {
            get { return _Draw1x2OddsState; }
            set { SetProperty(ref _Draw1x2OddsState, value); }
        }


        public string Away1x2OddsId
        {
            get
            {
                return _Odds1x2Model.AwayOddsId;
            }
        }
        public string Away1x2Odds
        {
            get { return _Away1x2Odds;}
            set{ SetProperty(ref _Away1x2Odds, value); }
        }
        public OddsFloatState Away1x2OddsState
        {
            get { return _Away1x2OddsState;}
            set{ SetProperty(ref _Away1x2OddsState, value); }
        }



        public string HomeHandicapOddsId
        {
            get
            {
                return _HandicapOddsModel.HomeOddsId;
            }
        }

        public string HomeHandicapParameter
        {
            get { return _HomeHandicapParameter; }
            set { SetProperty(ref _HomeHandicapParameter, value); }
        }
        public string HomeHandicapOdds
        {
            get { return _HomeHandicapOdds;}
            set{ SetProperty(ref _HomeHandicapOdds, value); }
        }
        public OddsFloatState HomeHandicapOddsState
        {
            get { return _HomeHandicapOddsState;}
            set{ SetProperty(ref _HomeHandicapOddsState, value); }
        }

        public string AwayHandicapOddsId
        {
            get
            {
                return _HandicapOddsModel.AwayOddsId;
            }
        }
        public string AwayHandicapParameter
        {
            get { return _AwayHandicapParameter; }
            set { SetProperty(ref _AwayHandicapParameter, value); }
        }
        public string AwayHandicapOdds
        {
            get { return _AwayHandicapOdds;}
            set{ SetProperty(ref _AwayHandicapOdds, value); }
        }
        public OddsFloatState AwayHandicapOddsState
        {
            get { return _AwayHandicapOddsState;}
            set{ SetProperty(ref _AwayHandicapOddsState, value); }
        }


        public string HomeOverUnderOddsId
        {
            get
            {
                return _OverUnderOddsModel.HomeOddsId;
            }
        }
        /// <summary>
        /// Unlike the handicap labels, this one is read from the model on each get and raises no
        /// change notification of its own.
        /// </summary>
        public string HomeOverUnderParameter
        {
            get
            {
                return _OverUnderOddsModel.HomeParameter;
            }
        }
        public string HomeOverUnderOdds
        {
            get { return _HomeOverUnderOdds; }
            set { SetProperty(ref _HomeOverUnderOdds, value ); }
        }
        public OddsFloatState HomeOverUnderOddsState
        {
            get { return _HomeOverUnderOddsState; }
            set { SetProperty(ref _HomeOverUnderOddsState, value); }
        }
        public string AwayOverUnderOddsId
        {
            get
            {
                return _OverUnderOddsModel.AwayOddsId;
            }
        }
        public string AwayOverUnderOdds
        {
            get { return _AwayOverUnderOdds;}
            set{ SetProperty(ref _AwayOverUnderOdds, value); }
        }
        public OddsFloatState AwayOverUnderOddsState
        {
            get { return _AwayOverUnderOddsState;}
            set{ SetProperty(ref _AwayOverUnderOddsState, value); }
        }

        /// <summary>
        /// The int from the view is cast to AllMarketOddsButton, so its values must match that
        /// enum. Any index without a case here leaves the id as "0", and the delegate is still
        /// called with it.
        /// </summary>
        public override void ExecuteClickOddsCommand(int oddsIndex)
        {
            string oddsId = "0";
            switch ((AllMarketOddsButton)oddsIndex)
            {
                case AllMarketOddsButton.Home1x2:
                    oddsId = Home1x2OddsId;
                    break;
                case AllMarketOddsButton.Draw1x2:
                    oddsId = Draw1x2OddsId;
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

            }

            MarkertDelegate?.DidClickOdds(oddsId, _EventModel);
        }

        /// <summary>
        /// Only forwards the event; the delegate decides what the "more bets" action opens.
        /// </summary>
        public override void ExecuteClickMoreBetOddsCommand()
        {
            MarkertDelegate?.DidClickMoreBetOdds(_EventModel);
        }

        /// <summary>
        /// int.MaxValue marks an event with no running clock, and then Time is left unchanged.
        /// Otherwise the value from SecondsOffset is added and the total is shown as minutes and
        /// seconds, each padded to two digits: for example, 125 seconds becomes "02:05" and 3725
        /// becomes "62:05", since minutes are not wrapped into hours.
        /// </summary>
        public override void Update()
        {
            if (Seconds != int.MaxValue)
            {
                Seconds += SecondsOffset();
                Time = string.Format("{0:D2}:{1:D2}", Seconds / 60, Seconds % 60);
            }
        }

        /// <summary>
        /// Keeps only the first usable odds model of each bet type found in AllOdds; later ones of
        /// the same type are ignored. If the `as` cast gives null because the object has a
        /// different class, the slot stays null, so a later model of that type can still fill it.
        /// </summary>
        public override void GenerateViewModels()
        {
            Odds1x2Model odds1x2Model = null;
            HandicapOddsModel handicapOddsModel = null;
            OverUnderOddsModel overUnderOddsModel = null;
            foreach (OddsModel oddsModel in _EventModel.AllOdds)
            {
                switch (oddsModel.BetType)
                {
                    case OddsBetType.OddsBet1x2:
                        {
                            if (odds1x2Model == null)
                            {
                                odds1x2Model = oddsModel as Odds1x2Model;
                            }
                            break;
                        }
                    case OddsBetType.OddsBetHandicap:
                        {
                            if (handicapOddsModel == null)
                            {
                                handicapOddsModel = oddsModel as HandicapOddsModel;
                            }
                            break;
                        }
                    case OddsBetType.OddsBetOverUnder:
                        {
                            if (overUnderOddsModel == null)
                            {
                                overUnderOddsModel = oddsModel as OverUnderOddsModel;
                            }
                            break;
                        }
                    default:
                        break;
                }
            }

            if (odds1x2Model != null)
            {
                Set1x2OddsModel(odds1x2Model);
            }

            // Handicap and over/under models hold groups, and only the first group is shown in
            // this row.
            if (handicapOddsModel != null)
            {
                SetHandicapOddsModel(handicapOddsModel.Groups[0] as ParameterVersusOddsModel);
            }

            if (overUnderOddsModel != null)
            {
                SetOverUnderOddsModel(overUnderOddsModel.Groups[0] as ParameterVersusOddsModel);
            }
        }

        /// <summary>
        /// Formatted odds are always written. Float states are only looked up for odds above zero,
        /// so a zero or negative price keeps whatever state that button had before.
        /// </summary>
        public void Set1x2OddsModel(Odds1x2Model odds1x2Model)
        {
            _Odds1x2Model = odds1x2Model;

            Home1x2Odds = FormatOdds(_Odds1x2Model.HomeOdds);
            if (_Odds1x2Model.HomeOdds > 0)
            {
                Home1x2OddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.HomeOddsId);
            }

            Draw1x2Odds = FormatOdds(_Odds1x2Model.DrawOdds);
            if (_Odds1x2Model.DrawOdds > 0)
            {
                Draw1x2OddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.DrawOddsId);
            }

            Away1x2Odds = FormatOdds(_Odds1x2Model.AwayOdds);
            if (_Odds1x2Model.AwayOdds > 0)
            {
                Away1x2OddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.AwayOddsId);
            }

        }


        /// <summary>
        /// Fills the handicap side of the row and keeps the same rule as the other setters: a state
        /// is looked up only for odds above zero.
        /// </summary>
        public void SetHandicapOddsModel(ParameterVersusOddsModel handicapOddsModel)
        {
            _HandicapOddsModel = handicapOddsModel;

            HomeHandicapParameter = TrimParameterSymbol(_HandicapOddsModel.HomeParameter);
            HomeHandicapOdds = FormatOdds(_HandicapOddsModel.HomeOdds);
            if (_HandicapOddsModel.HomeOdds > 0)
            {
                HomeHandicapOddsState = OddsUpdater.StateForOddsId(_HandicapOddsModel.HomeOddsId);
            }

            // Only one side carries the handicap label. If the home parameter trims to a non-empty
            // string, the away label is cleared; the away label is shown only when the home one is
            // empty.
            if (!string.IsNullOrEmpty(HomeHandicapParameter))
            {
                AwayHandicapParameter = null;
            }
            else
            {
                AwayHandicapParameter = TrimParameterSymbol(_HandicapOddsModel.AwayParameter);
            }
            AwayHandicapOdds = FormatOdds(_HandicapOddsModel.AwayOdds);
            if (_HandicapOddsModel.AwayOdds > 0)
            {
                AwayHandicapOddsState = OddsUpdater.StateForOddsId(_HandicapOddsModel.AwayOddsId);
            }

        }


        /// <summary>
        /// Over/under has no stored label fields; the line is read through HomeOverUnderParameter.
        /// </summary>
        public void SetOverUnderOddsModel(ParameterVersusOddsModel overUnderOddsModel)
        {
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
    }
}
