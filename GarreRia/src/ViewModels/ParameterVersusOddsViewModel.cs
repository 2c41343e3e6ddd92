/*
 * Binds a two-sided market in which each side carries a parameter text along with its price.
 * Assigning ParameterVersusOdds recomputes the formatted odds and float states. It then raises
 * change notifications for the model and for the id and parameter getters, which read the model
 * directly and so cannot notify on their own. ExecuteClickOddsCommand passes the clicked side's id
 * to MarketDelegate.
 */
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class ParameterVersusOddsViewModel : MoreOddsViewModel
    {
        private ParameterVersusOddsModel _ParameterVersusOdds;
        public ParameterVersusOddsModel ParameterVersusOdds
        {
            get { return _ParameterVersusOdds; }
            set
            {
                _ParameterVersusOdds = value;
                // Runs before the notifications so that bound views read the new odds together
                // with the new parameters.
                this.SetParameterVersusOdds();
                this.RaisePropertyChanged(() => this.ParameterVersusOdds);
                this.RaisePropertyChanged(() => this.HomeOddsId);
                this.RaisePropertyChanged(() => this.HomeParameter);
                this.RaisePropertyChanged(() => this.AwayOddsId);
                this.RaisePropertyChanged(() => this.AwayParameter);
            }
        }

        /// <summary>
        /// A plain flag that notifies on every set, even when the value is unchanged; nothing in
        /// this class reads it.
        /// </summary>
        private bool _IsFirst;
        public bool IsFirst
        {
            get { return _IsFirst; }
            set { _IsFirst = value; this.RaisePropertyChanged(() => this.IsFirst); }
        }

        public string HomeOddsId { get { return this._ParameterVersusOdds.HomeOddsId; } }

        /// <summary>
        /// Not stored locally, so it changes only through the notification raised by the
        /// ParameterVersusOdds setter.
        /// </summary>
        public string HomeParameter { get { return this._ParameterVersusOdds.HomeParameter; } }

        private string _HomeOdds;
        public string HomeOdds
        {
            get { return _HomeOdds; }
            set { this.SetProperty(ref _HomeOdds, value); }
        }

        private OddsFloatState _HomeOddsState;
        public OddsFloatState HomeOddsState
        {
            get { return _HomeOddsState; }
            set { this.SetProperty(ref _HomeOddsState, value); }
        }

        public string AwayOddsId { get { return this._ParameterVersusOdds.AwayOddsId; } }

        private string _AwayOdds;
        public string AwayOdds
        {
            get { return _AwayOdds; }
            set { this.SetProperty(ref _AwayOdds, value); }
        }

        public string AwayParameter { get { return this._ParameterVersusOdds.AwayParameter; } }

        private OddsFloatState _AwayOddsState;
        public OddsFloatState AwayOddsState
        {
            get { return _AwayOddsState; }
            set { this.SetProperty(ref _AwayOddsState, value); }
        }

        /// <summary>
        /// Public, so it can be re-run on the current model. ParameterVersusOdds must be set first.
        /// State is touched only for positive odds; otherwise the last state is kept.
        /// </summary>
        public void SetParameterVersusOdds()
        {
            this.HomeOdds = MoreOddsViewModel.FormatOdds(this._ParameterVersusOdds.HomeOdds);
            if (_ParameterVersusOdds.HomeOdds > 0)
            {
                this.HomeOddsState = OddsUpdater.StateForOddsId(_ParameterVersusOdds.HomeOddsId);
            }

            this.AwayOdds = MoreOddsViewModel.FormatOdds(this._ParameterVersusOdds.AwayOdds);
            if (_ParameterVersusOdds.AwayOdds > 0)
            {
                this.AwayOddsState = OddsUpdater.StateForOddsId(_ParameterVersusOdds.AwayOddsId);
            }
        }

        /// <summary>
        /// Index 0 reports the home id and 1 the away id; other indices are ignored.
        /// </summary>
        public override void ExecuteClickOddsCommand(int oddsIndex)
        {
            if (oddsIndex == 0)
            {
                MarketDelegate.DidClickOdds(this.HomeOddsId);
            }
            else if (oddsIndex == 1)
            {
                MarketDelegate.DidClickOdds(this.AwayOddsId);
            }
        }
    }
}
