/*
 * Holds one selection in the parlay slip as display strings plus flags for odds moving up or down.
 * DeleteCommand forwards the row's OddsId to the owner-supplied DeleteOddsCommand.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Models
{
    public class ParlayBettingSportModel
    {
        private IMvxCommand _DeleteCommand;

        public string OddsId { get; set; }
        public string StatusMessage { get; set; }
        public string Odds { get; set; }
        public string OddsName { get; set; }
        public string OddsString { get; set; }
        public string Home { get; set; }
        public string Away { get; set; }
        public string DateTime { get; set; }
        public string Competition { get; set; }
        public string SelectedBet { get; set; }
        public bool OddsInscreased { get; set; }
        public bool OddsDescreased { get; set; }
        public IMvxCommand DeleteOddsCommand { get; set; }

        public IMvxCommand DeleteCommand
        {
            get
            {
                // Created once on first read; DeleteOddsCommand is looked up at execution, so it
                // may be set after binding, and while it is null executing does nothing.
                return _DeleteCommand ?? (_DeleteCommand = new MvxCommand(() => { DeleteOddsCommand?.Execute(OddsId); }));
            }
        }
    }
}
