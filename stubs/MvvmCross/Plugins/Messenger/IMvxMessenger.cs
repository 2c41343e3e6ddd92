// Working replacement of MvvmCross 5.1's messenger interface for building and running GarreRia off-device.
using System;

namespace MvvmCross.Plugins.Messenger
{
    /// <summary>
    /// Publishes messages to subscribers. A subscription lives as long as its token: the
    /// messenger holds the token weakly, the token holds the delivery action.
    /// </summary>
    public interface IMvxMessenger
    {
        /// <summary>Delivers on the publishing thread.</summary>
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        /// <summary>Delivers through the main-thread dispatcher.</summary>
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;

        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }
}
