/*
 * Counts down whole seconds from the start value, raising TimeElapsed after each one-second wait
 * with the seconds still left.
 */
namespace GarreRia.Helpers
{
    using MvvmCross.Platform;
    using System;
    using System.Threading.Tasks;

    public class DelayTimer
    {
        private bool _started;

        public int Time { get; private set; }
        public event EventHandler<int> TimeElapsed;

        public DelayTimer(int startTime)
        {
            this.Time = startTime;
        }

        public async Task StartAsync()
        {
            // A second call made while the countdown is running returns at once.
            if (_started) return;
            _started = true;

            while (this._started && this.Time > 0)
            {
                await Task.Delay(1000);
                // The non-short-circuit & always decrements. For example, Time 3 raises 2, 1 and
                // 0, then stops because Time reached 0.
                this._started = this._started & --this.Time != 0;
                TimeElapsed?.Invoke(this, this.Time);
            }
        }
    }
}
