/*
 * Shows a three-way home/draw/away market. SetOddsModel keeps the Odds1x2Model and writes each
 * formatted price to its bindable text. It asks OddsUpdater for a float state only when that price
 * is above zero. ExecuteClickOddsCommand maps index 0, 1 or 2 to the home, draw or away id and
 * passes it to MarketDelegate.
 */
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using System;
using System.Linq.Expressions;

namespace GarreRia.ViewModels
{
	public class ScoreTeamOddsViewModel : MoreOddsViewModel
	{
		/// <summary>
		/// Fixed cell height for one row of three prices.
		/// </summary>
		public override Int32 OddsCellHeight => 100;

		/// <summary>
		/// Ids are read live from the model stored by SetOddsModel, so that call must come first.
		/// </summary>
		public String HomeOddsId => _Odds1x2Model.HomeOddsId;

		private String _HomeOdds;

		public String HomeOdds
		{
			get => _HomeOdds;
			set => SetProperty(ref _HomeOdds, value);
		}

		private OddsFloatState _HomeOddsState;

		public OddsFloatState HomeOddsState
		{
			get => _HomeOddsState;
			set => SetProperty(ref _HomeOddsState, value);
		}

		public String DrawOddsId => _Odds1x2Model.DrawOddsId;

		private String _DrawOdds;

		public String DrawOdds
		{
			get => _DrawOdds;
			set => SetProperty(ref _DrawOdds, value);
		}

		private OddsFloatState _DrawOddsState;

		public OddsFloatState DrawOddsState
		{
			get => _DrawOddsState;
			set => SetProperty(ref _DrawOddsState, value);
		}

		public String AwayOddsId => _Odds1x2Model.AwayOddsId;

		private String _AwayOdds;

		public String AwayOdds
		{
			get => _AwayOdds;
			set => SetProperty(ref _AwayOdds, value);
		}

		private OddsFloatState _AwayOddsState;

		public OddsFloatState AwayOddsState
		{
			get => _AwayOddsState;
			set => SetProperty(ref _AwayOddsState, value);
		}

		private Odds1x2Model _Odds1x2Model { get; set; }

		public override void SetOddsModel(OddsModel oddsModel)
		{
			_Odds1x2Model = oddsModel as Odds1x2Model;

			HomeOdds = FormatOdds(_Odds1x2Model.HomeOdds);
			// A zero or negative price leaves the earlier state unchanged rather than resetting
			// it.
			if (_Odds1x2Model.HomeOdds > 0)
			{ HomeOddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.HomeOddsId); }

			DrawOdds = FormatOdds(_Odds1x2Model.DrawOdds);
			if (_Odds1x2Model.DrawOdds > 0)
			{ DrawOddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.DrawOddsId); }

			AwayOdds = FormatOdds(_Odds1x2Model.AwayOdds);
			if (_Odds1x2Model.AwayOdds > 0)
			{ AwayOddsState = OddsUpdater.StateForOddsId(_Odds1x2Model.AwayOddsId); }
		}

		/// <summary>
		/// Indexes other than 0, 1 and 2 do nothing.
		/// </summary>
		public override void ExecuteClickOddsCommand(Int32 oddsIndex)
		{
			if (oddsIndex == 0)
			{ MarketDelegate.DidClickOdds(HomeOddsId); }
			else if (oddsIndex == 1)
			{ MarketDelegate.DidClickOdds(DrawOddsId); }
			else if (oddsIndex == 2)
			{ MarketDelegate.DidClickOdds(AwayOddsId); }

		}
	}
}
