/*
 * Polls an asynchronous check at a fixed millisecond interval until the check returns true or Stop
 * is called. The check runs before each wait, and a true result sets the stop flag and leaves the
 * loop at once. An exception is traced and followed by a delay whose cancellation is swallowed.
 */
namespace GarreRia.Helpers
{
    using System;
    using System.Threading.Tasks;
    using System.Threading;
    using MvvmCross.Platform;

    public class LastBetsAsyncTimer
    {
        private event Func<Task<bool>> TimeExecute;

        private bool _Stop;

        private int _Time { get; set; }

        private int _CycleCount { get; set; }

        public CancellationTokenSource CancellationTokenSource { get; set; }

        public LastBetsAsyncTimer(int startTime, Func<Task<bool>> timeElapsed)
        {
            this._Time = startTime;
            this.TimeExecute = timeElapsed;
            this.CancellationTokenSource = new CancellationTokenSource();
        }

        public void Stop()
        {
            this._Stop = true;
            this.CancellationTokenSource.Cancel();
        }

        public async Task StartBeforeAsync()
        {
            do
            {
                try
                {
                    // A true result ends polling with no further delay. For example, the results
                    // false, false, true give three calls and two waits.
                    if (await this.TimeExecute.Invoke())
                    {
                        _Stop = true;
                        break;
                    }
                    await Task.Delay(_Time, CancellationTokenSource.Token);
                }
                catch (Exception e)
                {
                    Mvx.Trace(e.Message);
                    // After Stop cancels the token, this delay completes at once instead of
                    // throwing, so the loop reaches the _Stop check and ends.
                    await Task.Delay(_Time, CancellationTokenSource.Token).ContinueWith(t => { });
                }
            } while (!this._Stop);
        }
    }
}
