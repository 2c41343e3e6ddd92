/*
 * Holds one row of a proposition market: two named prices side by side, where the second may be
 * absent. SetParameterVersusOdds replaces both models and refreshes the text and state pairs.
 * Names and ids are read from the stored models, and ExecuteClickOddsCommand forwards the chosen
 * id to MarketDelegate. OddsUpdater and MarketDelegate must be assigned before
 * SetParameterVersusOdds is called or a click happens.
 */
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using System;
using System.Linq.Expressions;

namespace GarreRia.ViewModels
{
	public class PropositionVersusOddsViewModel : MoreOddsViewModel
	{
		private OddsModel FirstVersusOdds { get; set; }
		private OddsModel SecondVersusOdds { get; set; }

		public String FirstName => FirstVersusOdds.Name;

		private Boolean _IsFirst;
		public Boolean IsFirst
		{
			get => _IsFirst;
			set { _IsFirst = value; RaisePropertyChanged(() => IsFirst); }
		}

		public String FirstOddsId => FirstVersusOdds.OddsId;

		private String _FirstOdds;

		public String FirstOdds
		{
			get => _FirstOdds;
			set => SetProperty(ref _FirstOdds, value);
		}

		private OddsFloatState _FirstOddsState;

		public OddsFloatState FirstOddsState
		{
			get => _FirstOddsState;
			set => SetProperty(ref _FirstOddsState, value);
		}

		/// <summary>
		/// Read only when SecondVersusOdds is set; the row's second slot can hold null.
		/// </summary>
		public String SecondName => SecondVersusOdds.Name;

		public String SecondOddsId => SecondVersusOdds.OddsId;

		private String _SecondOdds;

		public String SecondOdds
		{
			get => _SecondOdds;
			set => SetProperty(ref _SecondOdds, value);
		}

		private OddsFloatState _SecondOddsState;

		public OddsFloatState SecondOddsState
		{
			get => _SecondOddsState;
			set => SetProperty(ref _SecondOddsState, value);
		}

		public void SetParameterVersusOdds(OddsModel firstOdds, OddsModel secondOdds)
		{
			FirstVersusOdds = firstOdds;
			SecondVersusOdds = secondOdds;

			FirstOdds = FormatOdds(FirstVersusOdds.Odds);
			// The state is refreshed only for a positive price; otherwise the earlier state stays.
			if (FirstVersusOdds.Odds > 0)
			{ FirstOddsState = OddsUpdater.StateForOddsId(FirstVersusOdds.OddsId); }

			// The second price can be null for the last row of an odd count; its text and state
			// are then cleared.
			if (SecondVersusOdds != null)
			{
				SecondOdds = FormatOdds(SecondVersusOdds.Odds);
				if (SecondVersusOdds.Odds > 0)
				{ SecondOddsState = OddsUpdater.StateForOddsId(SecondVersusOdds.OddsId); }
			}
			else
			{
				SecondOdds = null;
				SecondOddsState = OddsFloatState.OddsStateNone;
			}
		}

		/// <summary>
		/// Index 0 clicks the first price and index 1 the second if it is present; any other index,
		/// or 1 with no second price, sends nothing.
		/// </summary>
		public override void ExecuteClickOddsCommand(Int32 oddsIndex)
		{
			if (oddsIndex == 0)
			{ MarketDelegate.DidClickOdds(FirstOddsId); }
			else if (oddsIndex == 1 && SecondVersusOdds != null)
			{ MarketDelegate.DidClickOdds(SecondOddsId); }
		}
	}
}
