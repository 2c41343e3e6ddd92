/*
 * Lays out a proposition market as rows of two prices. SetOddsModel pairs consecutive Groups (0
 * with 1, 2 with 3, and so on) into PropositionVersusOddsViewModel rows. It builds the list on the
 * first call and refreshes the existing rows in place afterwards. Each row shares this view
 * model's OddsUpdater and MarketDelegate.
 */
using GarreRia.Models;
using System.Collections.Generic;

namespace GarreRia.ViewModels
{
	public class PropositionOddsViewModel : MoreOddsViewModel
	{
		/// <summary>
		/// Height grows by 60 for each extra row on a base of 100: three rows give 100 + 60 × 2 =
		/// 220. Items must be set before this is read.
		/// </summary>
		public override int OddsCellHeight => 100 + 60 * (Items.Count - 1);

		private PropositionOddsModel _PropositionOddsModel;

		public PropositionOddsModel PropositionOddsModel
		{
			get => _PropositionOddsModel;
			set { _PropositionOddsModel = value; }
		}

		private List<PropositionVersusOddsViewModel> _Items;

		public List<PropositionVersusOddsViewModel> Items
		{
			get => _Items;
			set
			{
				_Items = value;
				RaisePropertyChanged(() => Items);
			}
		}


		public override void SetOddsModel(OddsModel oddsModel)
		{
			_PropositionOddsModel = oddsModel as PropositionOddsModel;

			if (Items == null)
			{
				var count = _PropositionOddsModel.Groups.Count;

				var items = new List<PropositionVersusOddsViewModel>();
				// Stepping by two over an odd count, such as 5 groups, gives the rows (0,1), (2,3)
				// and (4,null).
				for (var i = 0; i < count; i += 2)
				{
					var firstOdds = _PropositionOddsModel.Groups[i];
					var secondOdds = i + 1 < count ? _PropositionOddsModel.Groups[i + 1] : null;

					var item = new PropositionVersusOddsViewModel();
					// Only the row built from index 0 gets IsFirst.
					item.IsFirst = i == 0;
					item.OddsUpdater = OddsUpdater;
					item.MarketDelegate = MarketDelegate;
					item.SetParameterVersusOdds(firstOdds, secondOdds);
					items.Add(item);
				}

				Items = items;
			}
			else
			{
				var count = _PropositionOddsModel.Groups.Count;

				var index = 0;
				for (var i = 0; i < count; i += 2)
				{
					var firstOdds = _PropositionOddsModel.Groups[i];
					var secondOdds = i + 1 < count ? _PropositionOddsModel.Groups[i + 1] : null;

					// Rows are never added after the first build, so extra groups from
					// later updates are dropped.
					if (index < Items.Count)
					{ Items[index++].SetParameterVersusOdds(firstOdds, secondOdds); }
				}

				// Rows left without data by a smaller update are removed.
				if (index < Items.Count)
				{ Items = Items.GetRange(0, index); }
			}
		}
	}
}
