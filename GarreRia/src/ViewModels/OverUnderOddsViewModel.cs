/*
 * Presents an over/under market as one child row per line group. The rows are built on the first
 * model assignment and refreshed afterwards, and the cell height grows with each row.
 */
using System.Collections.Generic;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class OverUnderOddsViewModel : MoreOddsViewModel
	{
        /// <summary>
        /// Reads Items, so a model must be assigned first. Two rows give 70 + 32 = 102.
        /// </summary>
        public override int OddsCellHeight { get { return 70 + (32 * (Items.Count - 1)); } }

		OverUnderOddsModel _OverUnderOddsModel;
		public OverUnderOddsModel OverUnderOddsModel
		{
			get { return _OverUnderOddsModel; }
			set { _OverUnderOddsModel = value; }
		}

        List<ParameterVersusOddsViewModel> _Items;
		public List<ParameterVersusOddsViewModel> Items
		{
			get { return _Items; }
			set { _Items = value; RaisePropertyChanged(()=> Items); }
		}

		public override void SetOddsModel(OddsModel oddsModel)
		{
			_OverUnderOddsModel = oddsModel as OverUnderOddsModel;
			if (Items == null)
			{
				var items = new List<ParameterVersusOddsViewModel>();
				for (var index = 0; index < _OverUnderOddsModel.Groups.Count; index++)
				{
					var oddsModel2 = _OverUnderOddsModel.Groups[index];
                    var item = new ParameterVersusOddsViewModel();
					// Only the first row is flagged. Every row gets this cell's updater and
					// delegate at build time, so later changes to them do not reach rows that
					// already exist.
					item.IsFirst = index == 0;
                    item.OddsUpdater = this.OddsUpdater;
                    item.MarketDelegate = this.MarketDelegate;
                    item.ParameterVersusOdds = (ParameterVersusOddsModel)oddsModel2;
					items.Add(item);
				}
				Items = items;
			}
			else
			{
				foreach (var groupOddsModel in _OverUnderOddsModel.Groups)
				{
					foreach (var item in Items)
					{
						if (groupOddsModel == item.ParameterVersusOdds)
						{
                            item.ParameterVersusOdds = (ParameterVersusOddsModel)groupOddsModel;
						}
					}
				}
			}
		}
	}
}
