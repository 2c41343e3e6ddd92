/*
 * Presents a handicap market as a list of child rows, one per line group of the assigned handicap
 * model, and sizes its cell to fit them. The first model assigned builds the rows; later
 * assignments only refresh rows whose model matches. OddsUpdater and MarketDelegate must be set
 * before that first assignment, or the rows get nulls.
 */
using System.Collections.Generic;
using GarreRia.Models;

namespace GarreRia.ViewModels
{
	public class HandicapOddsViewModel : MoreOddsViewModel
	{
		/// <summary>
		/// The base height grows by 32 for each extra row: three groups give 70 + 64 = 134, and one
		/// group gives 70.
		/// </summary>
		public override int OddsCellHeight { get { return 70 + (32 * (_Items.Count - 1)); } }

		HandicapOddsModel _HandicapOddsModel;
		public HandicapOddsModel HandicapOddsModel
		{
			get { return _HandicapOddsModel; }
			set { _HandicapOddsModel = value; }
		}

		List<ParameterVersusOddsViewModel> _Items;
		public List<ParameterVersusOddsViewModel> Items
		{
			get { return _Items; }
            set { _Items = value; RaisePropertyChanged(() => Items); }
		}

        public override void SetOddsModel(OddsModel oddsModel)
		{
			_HandicapOddsModel = oddsModel as HandicapOddsModel;
			if (Items == null)
			{
				var items = new List<ParameterVersusOddsViewModel>();
				for (var index = 0; index < _HandicapOddsModel.Groups.Count; index++)
				{
					var oddsModel2 = _HandicapOddsModel.Groups[index];
                    var item = new ParameterVersusOddsViewModel();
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
				// The number of rows is fixed after the first build, so a group with no matching
				// row is not added.
				foreach (var groupOddsModel in _HandicapOddsModel.Groups)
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
