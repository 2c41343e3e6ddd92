/*
 * Counts down once per second from the given value to zero, passing each remaining count to the
 * callback before waiting. A start of 3 reports 3, 2, 1 and 0 over four seconds. Stop cancels the
 * current wait and ends the countdown after that tick.
 */
namespace GarreRia.Helpers
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Threading.Tasks;
    using MvvmCross.Platform;

    public class ScheduleTimer
    {
        private event Action<int> TimeElapsed;

        private bool _Stop;

        private int Time { get; set; }

        public CancellationTokenSource CancellationTokenSource { get; set; }

        public ScheduleTimer(int time, Action<int> timeElapsed)
        {
            this.Time = time;
            this.TimeElapsed = timeElapsed;
            this.CancellationTokenSource = new CancellationTokenSource();
           
        }

        public void Stop()
        {
            this._Stop = true;
            this.CancellationTokenSource.Cancel();
        }

        public async Task StartAsync()
        {
            // A negative start value skips the loop, so the callback is never called.
            for (int i = this.Time; i >= 0; i--)
            {
                TimeElapsed?.Invoke(i);
                try
                {
                    // When Stop cancels the token, this delay throws and the exception is traced.
                    // The _Stop check below then returns before another callback.
                    await Task.Delay(1000, this.CancellationTokenSource.Token);
                }
                catch (Exception e)
                {
                    Mvx.Trace(e.Message);
                }
                if (this._Stop) return;
            }
        }
    }
}
