using System;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Odds format picker: European or Hong Kong. Picking one hands its OddsType value to
    /// HandleSelectOddsType, which saves it and reloads the odds.
    /// </summary>
    public class SelectOddsTypeViewModel : BaseViewModel
    {
        readonly OddsType _OddsType;

        public Action<int> HandleSelectOddsType { get; set; }

        public IMvxCommand SelectEuroCommand { get; set; }

        public IMvxCommand SelectHongKongCommand { get; set; }

        public SelectOddsTypeViewModel(OddsType oddsType, Action<int> handleSelectOddsType)
        {
            _OddsType = oddsType;
            HandleSelectOddsType = handleSelectOddsType;
            SelectEuroCommand = new MvxCommand(() => HandleSelectOddsType?.Invoke((int)OddsType.OddsEuro));
            SelectHongKongCommand = new MvxCommand(() => HandleSelectOddsType?.Invoke((int)OddsType.OddsHK));
        }

        public bool IsEuro => _OddsType == OddsType.OddsEuro;

        /// <summary>
        /// Any type other than European counts as Hong Kong, as the menu label does.
        /// </summary>
        public bool IsHongKong => !IsEuro;
    }
}
