// Working replacement of MvvmCross 5.1's messenger subscription token for building and running GarreRia off-device.
using System;

namespace MvvmCross.Plugins.Messenger
{
    /// <summary>
    /// Keeps a subscription alive; disposing it (or dropping it) ends the subscription.
    /// </summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _Unsubscribe;

        internal MvxSubscriptionToken(Action<object> deliver, Action unsubscribe)
        {
            Deliver = deliver;
            _Unsubscribe = unsubscribe;
        }

        internal Action<object> Deliver { get; private set; }

        public void Dispose()
        {
            _Unsubscribe();
        }
    }
}
