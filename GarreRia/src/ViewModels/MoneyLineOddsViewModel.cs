/*
 * Shows a two-way market. It formats the home and away prices from the assigned model and fetches
 * each price's up/down state from OddsUpdater. A tapped index becomes the matching price id, which
 * is passed to MarketDelegate.
 */
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class MoneyLineOddsViewModel : MoreOddsViewModel
	{
        public override int OddsCellHeight { get { return 70; } }

		MoneyLineOddsModel _MoneyLineOddsModel { get; set; }

        public string HomeOddsId { get { return _MoneyLineOddsModel.HomeOddsId; } }
		string _HomeOdds;
		public string HomeOdds
		{
			get { return _HomeOdds; }
            set { SetProperty(ref _HomeOdds, value); }
		}
		OddsFloatState _HomeOddsState;
		public OddsFloatState HomeOddsState
		{
			get { return _HomeOddsState; }
			set { SetProperty(ref _HomeOddsState, value); }
		}

        public string AwayOddsId { get { return _MoneyLineOddsModel.AwayOddsId; } }
		string _AwayOdds;
		public string AwayOdds
		{
			get { return _AwayOdds; }
            set { SetProperty(ref _AwayOdds, value); }
		}
		OddsFloatState _AwayOddsState;
		public OddsFloatState AwayOddsState
		{
			get { return _AwayOddsState; }
            set { SetProperty(ref _AwayOddsState, value); }
		}

		public override void SetOddsModel(OddsModel oddsModel)
		{
			_MoneyLineOddsModel = oddsModel as MoneyLineOddsModel;
			// A zero price shows the fixed zero-price text from FormatOdds; any other price shows
			// two decimals, so 1.85 becomes "1.85".
			HomeOdds = FormatOdds(_MoneyLineOddsModel.HomeOdds);
			// A price of zero or less skips the lookup, so its state keeps the last value it had.
			// OddsUpdater must be set before the model is assigned.
			if (_MoneyLineOddsModel.HomeOdds > 0f)
			{
				HomeOddsState = OddsUpdater.StateForOddsId(_MoneyLineOddsModel.HomeOddsId);
			}
			AwayOdds = FormatOdds(_MoneyLineOddsModel.AwayOdds);
			if (_MoneyLineOddsModel.AwayOdds > 0f)
			{
				AwayOddsState = OddsUpdater.StateForOddsId(_MoneyLineOddsModel.AwayOddsId);
			}
		}

        /// <summary>
        /// Index 0 is home and index 1 is away; any other index does nothing.
        /// </summary>
        public override void ExecuteClickOddsCommand(int oddsIndex) 
        {
            if (oddsIndex == 0)
            {
                MarketDelegate.DidClickOdds(HomeOddsId);
                return;
            }
            
            if (oddsIndex == 1)
            {
                MarketDelegate.DidClickOdds(AwayOddsId);
                return;
            }
        }
    }
}
