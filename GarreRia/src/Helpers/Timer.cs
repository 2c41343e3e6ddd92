/*
 * Runs a callback repeatedly with a fixed delay in milliseconds between runs until Stop is called.
 * StartAsync invokes the callback first and then waits on the cancellation token, while Stop both
 * sets the flag and cancels the pending wait, so the loop ends without waiting out the delay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace GarreRia.Helpers
{
    public class Timer
    {
        private bool _Stop;

        public CancellationTokenSource CancellationTokenSource { get; set; }

        private int Time { get; set; }
        private event Action TimeElapsed;
        public Timer(int startTime, Action timeElapsed)
        {
            Time = startTime;
            TimeElapsed = timeElapsed;
            CancellationTokenSource = new CancellationTokenSource();
        }
        public void Stop()
        {
            _Stop = true;
            CancellationTokenSource.Cancel();
        }
        public async Task StartAsync()
        {
            do
            {
                TimeElapsed?.Invoke();
                try
                {
                    await Task.Delay(Time, CancellationTokenSource.Token);
                }
                catch (Exception e)
                {
                    // Cancellation from Stop arrives here as a TaskCanceledException, which is
                    // traced, and the loop condition then ends the run.
                    Mvx.Trace(e.Message);
                }
            } while (!_Stop);
        }
    }
}
