/*
 * Shows a three-way market. The home, draw and away prices are formatted from the assigned model,
 * and each is paired with an up/down state from OddsUpdater. A tap index is turned into the
 * matching price id and passed to MarketDelegate.
 */
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class Odds1x2ViewModel : MoreOddsViewModel
	{
        public override int OddsCellHeight { get { return 70; } }

        Odds1x2Model _Odds1x2Model { get; set; }

        /// <summary>
        /// The id getters read the model, so a model must be assigned before they are read or a tap
        /// is handled.
        /// </summary>
        public string HomeOddsId { get { return _Odds1x2Model.HomeOddsId; } }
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

        public string DrawOddsId { get { return _Odds1x2Model.DrawOddsId; } }
        string _DrawOdds;
		public string DrawOdds
		{
			get { return _DrawOdds; }
            set { SetProperty(ref _DrawOdds, value); }
		}
        OddsFloatState _DrawOddsState;
		public OddsFloatState DrawOddsState
		{
			get { return _DrawOddsState; }
            set { SetProperty(ref _DrawOddsState, value); }
		}

        public string AwayOddsId { get { return _Odds1x2Model.AwayOddsId; } }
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
			// Each price is set before its state. A zero price shows the fixed zero-price text;
			// any other price shows two decimals, so 2.1 becomes "2.10". Only a positive price
			// asks OddsUpdater, so a closed price keeps its previous state.
			_Odds1x2Model = oddsModel as Odds1x2Model;
            HomeOdds = FormatOdds(_Odds1x2Model.HomeOdds);
			if (_Odds1x2Model.HomeOdds > 0f)
			{
                HomeOddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.HomeOddsId);
			}
            DrawOdds = FormatOdds(_Odds1x2Model.DrawOdds);
            // The draw state is updated on its own, so a closed draw keeps its old arrow while
            // home and away are refreshed.
            if (_Odds1x2Model.DrawOdds > 0f)
            {
                DrawOddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.DrawOddsId);
            }
            AwayOdds = FormatOdds(_Odds1x2Model.AwayOdds);
			if (_Odds1x2Model.AwayOdds > 0f)
			{
                AwayOddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.AwayOddsId);
			}
        }

        /// <summary>
        /// Index 0 is home, 1 is draw and 2 is away; any other index is ignored.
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
                MarketDelegate.DidClickOdds(DrawOddsId);
                return;
            }

            if (oddsIndex == 2)
            {
                MarketDelegate.DidClickOdds(AwayOddsId);
                return;
            }
        }
    }
}
