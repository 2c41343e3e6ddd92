// Working replacement of MvvmCross 5.1's main-thread dispatching base for building and running GarreRia off-device.
using System;

namespace MvvmCross.Platform.Core
{
    public abstract class MvxMainThreadDispatchingObject
    {
        protected void InvokeOnMainThread(Action action)
        {
            MvxMainThread.Run(action);
        }
    }
}
