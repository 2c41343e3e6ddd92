// Working replacement of MvvmCross 5.1's main-thread dispatcher for building and running GarreRia off-device.
using System;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Platform.Core
{
    /// <summary>
    /// Runs an action on the user-interface thread; a platform may register one.
    /// </summary>
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }

    /// <summary>
    /// Runs an action through the registered dispatcher, or inline when there is none.
    /// </summary>
    internal static class MvxMainThread
    {
        public static void Run(Action action)
        {
            var container = MvxIoCContainer.Instance;
            if (container.CanResolve(typeof(IMvxMainThreadDispatcher)))
                ((IMvxMainThreadDispatcher)container.Resolve(typeof(IMvxMainThreadDispatcher))).RequestMainThreadAction(action);
            else
                action();
        }
    }
}
