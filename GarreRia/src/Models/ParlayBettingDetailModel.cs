/*
 * Holds one parlay bet type's limits, odds and stake for an editable row. Typing into ClipAmount
 * updates Stake and then calls CountMightWin so the owner can recompute the possible win.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace GarreRia.Models
{
    public class ParlayBettingDetailModel : MvxNotifyPropertyChanged
    {
        private string _StatusMessage;
        private string _ClipAmount;

        public Action CountMightWin { get; set; }
        public string StatusMessage {
            get { return _StatusMessage; }
            set
            {
                SetProperty(ref _StatusMessage, value);
            }
        }
        public string Name { get; set; }
        public int ParlayCount { get; set; }
        public string MinBet { get; set; }
        public string MaxBet { get; set; }
        public float MaxBetValue { get; set; }
        public float WinOdds { get; set; }
        public float Stake { get; set; }
        public string OrderNo { get; set; }
        public string ClipAmount
        {
            get { return _ClipAmount; }
            set {
                SetProperty(ref _ClipAmount, value);
                float parsed;
                // Text that is empty or fails to parse sets Stake to 0, so "12.5" gives 12.5 and
                // "abc" gives 0.
                if (float.TryParse(_ClipAmount, out parsed))
                {
                    Stake = parsed;
                }
                else
                {
                    Stake = 0;
                }
                // Runs even when the text did not change, because the result of SetProperty is not
                // checked; setting Stake directly calls nothing.
                CountMightWin?.Invoke();
            }
        }
    }
}
