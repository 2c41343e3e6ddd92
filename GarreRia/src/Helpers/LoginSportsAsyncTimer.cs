/*
 * Retries an asynchronous attempt at a fixed millisecond interval, for a limited number of extra
 * tries, and reports whether it succeeded. StartBeforeAsync runs the attempt first, then waits and
 * retries while attempts fail and retries remain. Exceptions use up retries too.
 */
namespace GarreRia.Helpers
{
	using System;
	using System.Threading.Tasks;
    using System.Threading;
    using MvvmCross.Platform;

	public class LoginSportsAsyncTimer
	{
		private event Func <Task<bool>> TimeExecute;

		private bool _Stop;

		private int _Time { get; set; }

		private int _CycleCount { get; set; }

		/// <summary>
		/// Exposes the retries left; the value goes to -1 once the budget is used up.
		/// </summary>
		public int CycleCount
		{
			get { return this._CycleCount; }
		}

        public CancellationTokenSource CancellationTokenSource { get; set; }


		public LoginSportsAsyncTimer(int startTime, int cycleCount, Func <Task<bool>> timeElapsed)
		{
			this._Time = startTime;
			this._CycleCount = cycleCount;
			this.TimeExecute = timeElapsed;
            this.CancellationTokenSource = new CancellationTokenSource();
		}

		public void Stop()
		{
			this._Stop = true;
            this.CancellationTokenSource.Cancel();
		}

		public async Task<bool> StartBeforeAsync()
		{
			do
			{
				try
				{
					var isSuccess = await this.TimeExecute.Invoke();
					// The pre-decrement counts retries. With cycleCount 2, the first two failures
					// each wait and retry, and the third failure returns false. A success returns
					// true at once.
					if (!isSuccess && --this._CycleCount >= 0)
                    {
                        await Task.Delay(_Time, CancellationTokenSource.Token);
                    }
					else
					{
						this._Stop = true;
					    return isSuccess;
					}
				}
				catch (Exception e)
				{
					Mvx.Trace(e.Message);
					// Exceptions draw on the same budget, so failures and exceptions together
					// allow at most cycleCount + 1 attempts before false is returned.
					if (--this._CycleCount < 0)
					{
						return false;
					}
					await Task.Delay(_Time, CancellationTokenSource.Token).ContinueWith(t => { });
				}
			} while (!this._Stop);

			return false;
		}
	}
}
