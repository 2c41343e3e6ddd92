/*
 * Exposes one football event's handicap and over/under prices as bindable display values.
 * GenerateViewModels picks the first handicap and first over/under odds from the event's list and
 * hands the first group of each to SetHandicapOddsModel or SetOverUnderOddsModel. Those setters
 * store the group, then fill in the line parameter, the formatted home and away odds and each
 * side's float state. The odds id getters read the stored groups directly, so they depend on a
 * setter having run first.
 */
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class GenericFootBallEventViewModel : GenericEventViewModel
    {
        private ParameterVersusOddsModel _HandicapOddsModel;
        /// <summary>
        /// Assigning this property only swaps the stored group; the shown parameter, odds and
        /// states change only through SetHandicapOddsModel.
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
        /// Reads straight from the stored handicap group, so it throws NullReferenceException until
        /// a non-null group has been stored.
        /// </summary>
        public string HomeHandicapOddsId
        {
            get
            {
                return _HandicapOddsModel.HomeOddsId;
            }
        }

        private string _HandicapParameter;
        public string HandicapParameter
        {
            get
            {
                return _HandicapParameter;
            }
            set
            {
                SetProperty(ref _HandicapParameter, value);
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
                SetProperty(ref _HomeHandicapOdds, value);
            }
        }

        /// <summary>
        /// Holds the value that OddsUpdater.StateForOddsId returned for the home handicap odds id
        /// when the group was last set.
        /// </summary>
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

        /// <summary>
        /// Like the handicap id getters, this needs a non-null over/under group to be stored first.
        /// </summary>
        public string HomeOverUnderOddsId
        {
            get
            {
                return _OverUnderOddsModel.HomeOddsId;
            }
        }

        /// <summary>
        /// Plain auto-property, so unlike its neighbours it is assigned without going through
        /// SetProperty.
        /// </summary>
        public string OverUnderParameter
        {
            get;
            set;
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

        /// <summary>
        /// Scans the event's odds once and keeps only the first entry of each bet type. For
        /// example, with odds [OverUnder A, Handicap B, Handicap C], B and A are used and C is
        /// ignored.
        /// </summary>
        public override void GenerateViewModels()
        {
            HandicapOddsModel handicapModel = null;
            OverUnderOddsModel overUnderModel = null;

            foreach(var odds in _EventModel.AllOdds)
            {
                switch (odds.BetType)
                {
                    case OddsBetType.OddsBetHandicap:
                        {
                            if(handicapModel == null)
                            {
                                // If the entry is not a HandicapOddsModel, the cast gives null and
                                // handicapModel stays null, so a later handicap entry can still be
                                // taken.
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
                }
            }

            // Only the first group is shown, so Groups needs at least one element; if that group
            // is not a ParameterVersusOddsModel, the cast passes null and the setter throws.
            if(handicapModel!=null)
            {
                SetHandicapOddsModel(handicapModel.Groups[0] as ParameterVersusOddsModel);
            }

            if(overUnderModel!=null)
            {
                SetOverUnderOddsModel(overUnderModel.Groups[0] as ParameterVersusOddsModel);
            }
        }

        /// <summary>
        /// Stores the group and derives every handicap display value from it. Each side's odds go
        /// through FormatOdds, and each side's state is looked up by that side's odds id.
        /// </summary>
        public void SetHandicapOddsModel(ParameterVersusOddsModel handicapOddsModel)
        {
            _HandicapOddsModel = handicapOddsModel;

            // The away side's parameter is the one line shown for the handicap.
            HandicapParameter = _HandicapOddsModel.AwayParameter;

            HomeHandicapOdds = FormatOdds(_HandicapOddsModel.HomeOdds);
            HomeHandicapOddsState = OddsUpdater.StateForOddsId(_HandicapOddsModel.HomeOddsId);

            AwayHandicapOdds = FormatOdds(_HandicapOddsModel.AwayOdds);
            AwayHandicapOddsState = OddsUpdater.StateForOddsId(_HandicapOddsModel.AwayOddsId);
        }

        /// <summary>
        /// Works like SetHandicapOddsModel, but the shown line comes from the home parameter after
        /// TrimParameterSymbol.
        /// </summary>
        public void SetOverUnderOddsModel(ParameterVersusOddsModel overUnderOddsModel)
        {
            _OverUnderOddsModel = overUnderOddsModel;

            OverUnderParameter = TrimParameterSymbol(_OverUnderOddsModel.HomeParameter);

            HomeOverUnderOdds = FormatOdds(_OverUnderOddsModel.HomeOdds);
            HomeOverUnderOddsState = OddsUpdater.StateForOddsId(_OverUnderOddsModel.HomeOddsId);

            AwayOverUnderOdds = FormatOdds(_OverUnderOddsModel.AwayOdds);
            AwayOverUnderOddsState = OddsUpdater.StateForOddsId(_OverUnderOddsModel.AwayOddsId);
        }
    }
}
