/*
 * Runs an asynchronous callback over and over with a fixed millisecond delay until Stop sets a
 * flag and cancels the shared token source. StartBeforeAsync calls the callback before each wait,
 * while StartAsync waits first. Both trace exceptions and keep looping, so a failing callback does
 * not end the loop.
 */
namespace GarreRia.Helpers
{
    using System;
    using System.Threading.Tasks;
    using System.Threading;
    using MvvmCross.Platform;

    public class AsyncTimer
    {
        private event Func<Task> TimeExecute;

        /// <summary>
        /// Checked only at the end of each pass, so Stop takes effect once the current callback
        /// finishes and the delay ends or is cancelled.
        /// </summary>
        private bool _Stop;

        private int _Time { get; set; }

        public CancellationTokenSource CancellationTokenSource { get; set; }


        public AsyncTimer(int startTime, Func<Task> timeElapsed)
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
                    await this.TimeExecute.Invoke();
                    await Task.Delay(_Time, CancellationTokenSource.Token);
                }

                catch (Exception e)
                {
                    Mvx.Trace(e.Message);
                    // ContinueWith absorbs the cancellation, so after Stop this delay ends at once
                    // without throwing and the loop then sees _Stop and exits.
                    await Task.Delay(_Time, CancellationTokenSource.Token).ContinueWith(t => { });
                }
            } while (!this._Stop);
        }

        public async Task StartAsync()
        {
            do
            {
                try
                {
                    // When Stop cancels the token, this delay throws and the callback is skipped.
                    // The exception is traced, and the _Stop check then ends the loop.
                    await Task.Delay(_Time, CancellationTokenSource.Token);
                    await this.TimeExecute.Invoke();
                }
                catch (Exception e)
                {
                    Mvx.Trace(e.Message);
                }
            } while (!this._Stop);
        }
    }
}
