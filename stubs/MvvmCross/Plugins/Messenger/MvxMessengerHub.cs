// Working replacement of MvvmCross 5.1's messenger hub for building and running GarreRia off-device.
using System;
using System.Collections.Generic;
using MvvmCross.Platform.Core;

namespace MvvmCross.Plugins.Messenger
{
    /// <summary>
    /// Delivers each published message to the live subscribers of its type.
    /// </summary>
    internal class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Type, List<WeakReference<MvxSubscriptionToken>>> _Subscriptions =
            new Dictionary<Type, List<WeakReference<MvxSubscriptionToken>>>();
        private readonly object _Lock = new object();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(typeof(TMessage), message => deliveryAction((TMessage)message));
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            return Add(typeof(TMessage), message => MvxMainThread.Run(() => deliveryAction((TMessage)message)));
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<MvxSubscriptionToken> live;
            lock (_Lock)
            {
                List<WeakReference<MvxSubscriptionToken>> list;
                // The message's runtime type picks the subscribers here. MvvmCross itself looks up
                // typeof(TMessage), and falls back to the runtime type only when TMessage is
                // MvxMessage.
                if (!_Subscriptions.TryGetValue(message.GetType(), out list))
                    return;
                live = new List<MvxSubscriptionToken>();
                foreach (var reference in list)
                {
                    MvxSubscriptionToken token;
                    if (reference.TryGetTarget(out token))
                        live.Add(token);
                }
                list.RemoveAll(r => !r.TryGetTarget(out _));
            }
            foreach (var token in live)
                token.Deliver(message);
        }

        private MvxSubscriptionToken Add(Type messageType, Action<object> deliver)
        {
            MvxSubscriptionToken token = null;
            token = new MvxSubscriptionToken(deliver, () => Remove(messageType, token));
            lock (_Lock)
            {
                List<WeakReference<MvxSubscriptionToken>> list;
                if (!_Subscriptions.TryGetValue(messageType, out list))
                    _Subscriptions[messageType] = list = new List<WeakReference<MvxSubscriptionToken>>();
                list.Add(new WeakReference<MvxSubscriptionToken>(token));
            }
            return token;
        }

        private void Remove(Type messageType, MvxSubscriptionToken token)
        {
            lock (_Lock)
            {
                List<WeakReference<MvxSubscriptionToken>> list;
                if (_Subscriptions.TryGetValue(messageType, out list))
                    list.RemoveAll(r => !r.TryGetTarget(out var target) || target == token);
            }
        }
    }
}
