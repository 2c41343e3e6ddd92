using System;
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    /// <summary>
    /// Sort order picker: by competition or by match time. Picking one hands its OddsSortType value
    /// to HandleSelectOddsSortType, which saves it and reloads the odds.
    /// </summary>
    public class SelectOddsSortTypeViewModel : BaseViewModel
    {
        readonly OddsSortType _SortType;

        public Action<int> HandleSelectOddsSortType { get; set; }

        public IMvxCommand SelectByCompetitionCommand { get; set; }

        public IMvxCommand SelectByTimeCommand { get; set; }

        public SelectOddsSortTypeViewModel(OddsSortType sortType, Action<int> handleSelectOddsSortType)
        {
            _SortType = sortType;
            HandleSelectOddsSortType = handleSelectOddsSortType;
            SelectByCompetitionCommand = new MvxCommand(() => HandleSelectOddsSortType?.Invoke((int)OddsSortType.OddsByCompetition));
            SelectByTimeCommand = new MvxCommand(() => HandleSelectOddsSortType?.Invoke((int)OddsSortType.OddsByEventTime));
        }

        public bool IsByCompetition => _SortType == OddsSortType.OddsByCompetition;

        /// <summary>
        /// Any order other than by competition counts as by time, as the menu label does.
        /// </summary>
        public bool IsByTime => !IsByCompetition;
    }
}
