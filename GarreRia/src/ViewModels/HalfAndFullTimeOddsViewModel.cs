/*
 * Shows the half-time/full-time market as a three-by-three grid of prices. SetOddsModel takes a
 * HalfAndFullTimeOddsModel and reads its Groups list by position, from index 0 through 8. It
 * copies each group's formatted price and float state into a bindable text/state pair, and the
 * matching OddsId getters read the same positions from the stored model. ExecuteClickOddsCommand
 * maps a cell index back to one of those ids and passes it to MarketDelegate. SetOddsModel must
 * run before any id getter or click, because they read the stored model.
 */
using System;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class HalfAndFullTimeOddsViewModel : MoreOddsViewModel
	{
		/// <summary>
		/// Fixed row height for the grid, independent of the model.
		/// </summary>
		public override Int32 OddsCellHeight => 215;

		/// <summary>
		/// Ids are read live from the model stored by SetOddsModel, so after an update they match
		/// the latest groups rather than a copy.
		/// </summary>
		public String HomeHomeOddsId => _HalfAndFullTimeModel.Groups[0].OddsId;

		/// <summary>
		/// Formatted text for the cell, written by SetOddsModel through FormatOdds.
		/// </summary>
		private String _HomeHomeOdds;

		public String HomeHomeOdds
		{
			get => _HomeHomeOdds;
			set => SetProperty(ref _HomeHomeOdds, value);
		}

		/// <summary>
		/// Float state from OddsUpdater for this cell's id; it keeps its default until a positive
		/// price is seen.
		/// </summary>
		private OddsFloatState _HomeHomeOddsState;

		public OddsFloatState HomeHomeOddsState
		{
			get => _HomeHomeOddsState;
			set => SetProperty(ref _HomeHomeOddsState, value);
		}

		public String HomeDrawOddsId => _HalfAndFullTimeModel.Groups[1].OddsId;

		private String _HomeDrawOdds;

		public String HomeDrawOdds
		{
			get => _HomeDrawOdds;
			set => SetProperty(ref _HomeDrawOdds, value);
		}

		private OddsFloatState _HomeDrawOddsState;

		public OddsFloatState HomeDrawOddsState
		{
			get => _HomeDrawOddsState;
			set => SetProperty(ref _HomeDrawOddsState, value);
		}

		public String HomeAwayOddsId => _HalfAndFullTimeModel.Groups[2].OddsId;

		private String _HomeAwayOdds;

		public String HomeAwayOdds
		{
			get => _HomeAwayOdds;
			set => SetProperty(ref _HomeAwayOdds, value);
		}

		private OddsFloatState _HomeAwayOddsState;

		public OddsFloatState HomeAwayOddsState
		{
			get => _HomeAwayOddsState;
			set => SetProperty(ref _HomeAwayOddsState, value);
		}

		public String DrawHomeOddsId => _HalfAndFullTimeModel.Groups[3].OddsId;

		private String _DrawHomeOdds;

		public String DrawHomeOdds
		{
			get => _DrawHomeOdds;
			set => SetProperty(ref _DrawHomeOdds, value);
		}

		private OddsFloatState _DrawHomeOddsState;

		public OddsFloatState DrawHomeOddsState
		{
			get => _DrawHomeOddsState;
			set => SetProperty(ref _DrawHomeOddsState, value);
		}

		public String DrawDrawOddsId => _HalfAndFullTimeModel.Groups[4].OddsId;

		private String _DrawDrawOdds;

		public String DrawDrawOdds
		{
			get => _DrawDrawOdds;
			set => SetProperty(ref _DrawDrawOdds, value);
		}

		private OddsFloatState _DrawDrawOddsState;

		public OddsFloatState DrawDrawOddsState
		{
			get => _DrawDrawOddsState;
			set => SetProperty(ref _DrawDrawOddsState, value);
		}

		public String DrawAwayOddsId => _HalfAndFullTimeModel.Groups[5].OddsId;

		private String _DrawAwayOdds;

		public String DrawAwayOdds
		{
			get => _DrawAwayOdds;
			set => SetProperty(ref _DrawAwayOdds, value);
		}

		private OddsFloatState _DrawAwayOddsState;

		public OddsFloatState DrawAwayOddsState
		{
			get => _DrawAwayOddsState;
			set => SetProperty(ref _DrawAwayOddsState, value);
		}

		public String AwayHomeOddsId => _HalfAndFullTimeModel.Groups[6].OddsId;

		private String _AwayHomeOdds;

		public String AwayHomeOdds
		{
			get => _AwayHomeOdds;
			set => SetProperty(ref _AwayHomeOdds, value);
		}

		private OddsFloatState _AwayHomeOddsState;

		public OddsFloatState AwayHomeOddsState
		{
			get => _AwayHomeOddsState;
			set => SetProperty(ref _AwayHomeOddsState, value);
		}

		public String AwayDrawOddsId => _HalfAndFullTimeModel.Groups[7].OddsId;

		private String _AwayDrawOdds;

		public String AwayDrawOdds
		{
			get => _AwayDrawOdds;
			set => SetProperty(ref _AwayDrawOdds, value);
		}

		private OddsFloatState _AwayDrawOddsState;

		public OddsFloatState AwayDrawOddsState
		{
			get => _AwayDrawOddsState;
			set => SetProperty(ref _AwayDrawOddsState, value);
		}

		public String AwayAwayOddsId => _HalfAndFullTimeModel.Groups[8].OddsId;

		private String _AwayAwayOdds;

		public String AwayAwayOdds
		{
			get => _AwayAwayOdds;
			set => SetProperty(ref _AwayAwayOdds, value);
		}

		private OddsFloatState _AwayAwayOddsState;

		public OddsFloatState AwayAwayOddsState
		{
			get => _AwayAwayOddsState;
			set => SetProperty(ref _AwayAwayOddsState, value);
		}

		/// <summary>
		/// Set only by SetOddsModel; the as-cast yields null when a different OddsModel subtype is
		/// passed.
		/// </summary>
		private HalfAndFullTimeOddsModel _HalfAndFullTimeModel { get; set; }

		/// <summary>
		/// Groups needs at least nine entries. Each cell's text is refreshed on every call, but
		/// OddsUpdater is asked for its state only when the price is above zero. For zero or
		/// negative prices the previous state stays in place, so a cell that drops to no price
		/// keeps whatever float indicator it last had.
		/// </summary>
		public override void SetOddsModel(OddsModel oddsModel)
		{
			_HalfAndFullTimeModel = oddsModel as HalfAndFullTimeOddsModel;

			// Index 0 feeds HomeHome, and each following block steps one index per cell up to
			// index 8 for AwayAway, in the same order the id getters and the click switch use.
			HomeHomeOdds = FormatOdds(_HalfAndFullTimeModel.Groups[0].Odds);
			if (_HalfAndFullTimeModel.Groups[0].Odds > 0)
			{ HomeHomeOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[0].OddsId); }

			HomeDrawOdds = FormatOdds(_HalfAndFullTimeModel.Groups[1].Odds);
			if (_HalfAndFullTimeModel.Groups[1].Odds > 0)
			{ HomeDrawOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[1].OddsId); }

			HomeAwayOdds = FormatOdds(_HalfAndFullTimeModel.Groups[2].Odds);
			if (_HalfAndFullTimeModel.Groups[2].Odds > 0)
			{ HomeAwayOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[2].OddsId); }

			DrawHomeOdds = FormatOdds(_HalfAndFullTimeModel.Groups[3].Odds);
			if (_HalfAndFullTimeModel.Groups[3].Odds > 0)
			{ DrawHomeOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[3].OddsId); }

			DrawDrawOdds = FormatOdds(_HalfAndFullTimeModel.Groups[4].Odds);
			if (_HalfAndFullTimeModel.Groups[4].Odds > 0)
			{ DrawDrawOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[4].OddsId); }

			DrawAwayOdds = FormatOdds(_HalfAndFullTimeModel.Groups[5].Odds);
			if (_HalfAndFullTimeModel.Groups[5].Odds > 0)
			{ DrawAwayOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[5].OddsId); }

			AwayHomeOdds = FormatOdds(_HalfAndFullTimeModel.Groups[6].Odds);
			if (_HalfAndFullTimeModel.Groups[6].Odds > 0)
			{ AwayHomeOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[6].OddsId); }

			AwayDrawOdds = FormatOdds(_HalfAndFullTimeModel.Groups[7].Odds);
			if (_HalfAndFullTimeModel.Groups[7].Odds > 0)
			{ AwayDrawOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[7].OddsId); }

			AwayAwayOdds = FormatOdds(_HalfAndFullTimeModel.Groups[8].Odds);
			if (_HalfAndFullTimeModel.Groups[8].Odds > 0)
			{ AwayAwayOddsState = OddsUpdater.StateForOddsId(_HalfAndFullTimeModel.Groups[8].OddsId); }
		}

		/// <summary>
		/// oddsIndex follows the same 0 to 8 order as Groups; a value outside that range falls
		/// through the switch and nothing is sent.
		/// </summary>
		public override void ExecuteClickOddsCommand(Int32 oddsIndex)
		{
			switch (oddsIndex)
			{
				case 0: MarketDelegate.DidClickOdds(HomeHomeOddsId); break;
				case 1: MarketDelegate.DidClickOdds(HomeDrawOddsId); break;
				case 2: MarketDelegate.DidClickOdds(HomeAwayOddsId); break;
				case 3: MarketDelegate.DidClickOdds(DrawHomeOddsId); break;
				case 4: MarketDelegate.DidClickOdds(DrawDrawOddsId); break;
				case 5: MarketDelegate.DidClickOdds(DrawAwayOddsId); break;
				case 6: MarketDelegate.DidClickOdds(AwayHomeOddsId); break;
				case 7: MarketDelegate.DidClickOdds(AwayDrawOddsId); break;
				case 8: MarketDelegate.DidClickOdds(AwayAwayOddsId); break;
			}
		}
	}
}
