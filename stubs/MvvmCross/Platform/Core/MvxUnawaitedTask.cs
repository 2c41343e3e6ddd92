// Working replacement of MvvmCross 5.1's handling of runs nobody awaits (commands, navigation) for building and running GarreRia off-device.
using System.Threading.Tasks;

namespace MvvmCross.Platform.Core
{
    internal static class MvxUnawaitedTask
    {
        /// <summary>
        /// A failure that happened before the task first yielded is rethrown to the caller, as a
        /// synchronous call would; a later one goes to the trace as an error.
        /// </summary>
        public static void Observe(Task task)
        {
            if (task.IsFaulted)
                task.GetAwaiter().GetResult();
            task.ContinueWith(t => Mvx.Error("Unawaited task failed: {0}", t.Exception.GetBaseException()),
                TaskContinuationOptions.OnlyOnFaulted | TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
