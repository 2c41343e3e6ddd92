/*
 * Shows an odd/even market as two prices, home and away, each with its own float state.
 * SetOddsModel casts the incoming model and formats both sides, and ExecuteClickOddsCommand
 * reports the clicked side's id to MarketDelegate.
 */
using MvvmCross.Core.ViewModels;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
    public class OddEvenOddsViewModel : MoreOddsViewModel
    {
        private OddEvenOddsModel _OddEvenOddsModel { get; set; }

        /// <summary>
        /// Fixed height, because this cell always shows exactly two prices.
        /// </summary>
        public override int OddsCellHeight { get { return 100; } }

        /// <summary>
        /// Read straight from the stored model, so it is valid only after SetOddsModel.
        /// </summary>
        public string HomeOddsId { get { return this._OddEvenOddsModel.HomeOddsId; } }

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

        public string AwayOddsId { get { return this._OddEvenOddsModel.AwayOddsId; } }

        private string _AwayOdds;
        public string AwayOdds
        {
            get { return _AwayOdds; }
            set { this.SetProperty(ref _AwayOdds, value); }
        }

        private OddsFloatState _AwayOddsState;
        public OddsFloatState AwayOddsState
        {
            get { return _AwayOddsState; }
            set { this.SetProperty(ref _AwayOddsState, value); }
        }

        public override void SetOddsModel(OddsModel oddsModel)
        {
            // Each call replaces the stored model, so the id getters report the latest model's
            // ids.
            this._OddEvenOddsModel = oddsModel as OddEvenOddsModel;
            this.HomeOdds = MoreOddsViewModel.FormatOdds(this._OddEvenOddsModel.HomeOdds);
            // Float state is read only for positive odds; otherwise the previous state stays
            // bound.
            if (_OddEvenOddsModel.HomeOdds > 0)
            {
                this.HomeOddsState = OddsUpdater.StateForOddsId(_OddEvenOddsModel.HomeOddsId);
            }

            this.AwayOdds = MoreOddsViewModel.FormatOdds(this._OddEvenOddsModel.AwayOdds);
            if (_OddEvenOddsModel.AwayOdds > 0)
            {
                this.AwayOddsState = OddsUpdater.StateForOddsId(_OddEvenOddsModel.AwayOddsId);
            }
        }

        /// <summary>
        /// Index 0 is home and 1 is away; any other index does nothing.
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
