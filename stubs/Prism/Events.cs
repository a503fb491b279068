// Stand-in for the event aggregator of Prism (Prism.Events, see README): synchronous publish/subscribe, one event per type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    /// <summary>
    /// Empty in this stub. In Prism, SubscriptionToken is IDisposable, disposing it unsubscribes,
    /// and events also take it in Unsubscribe and Contains. Here the token can only be returned, so
    /// a handler is removed only through Unsubscribe with the handler itself.
    /// </summary>
    public class SubscriptionToken
    {
    }

    public abstract class EventBase
    {
    }

    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEvent), out existing))
                {
                    existing = new TEvent();
                    _events.Add(typeof(TEvent), existing);
                }
                return (TEvent)existing;
            }
        }
    }

    /// <summary>
    /// Handlers run synchronously on the publishing thread, whatever ThreadOption says; subscribers are
    /// always held strongly.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption,
            bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription(action, filter, new SubscriptionToken());
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token;
        }

        /// <summary>Removes the first subscription of this handler.</summary>
        public void Unsubscribe(Action<TPayload> action)
        {
            lock (_subscriptions)
            {
                int index = _subscriptions.FindIndex(s => s.Action == action);
                if (index >= 0)
                    _subscriptions.RemoveAt(index);
            }
        }

        public void Publish(TPayload payload)
        {
            List<Subscription> current;
            lock (_subscriptions)
                current = _subscriptions.ToList();
            foreach (var subscription in current)
            {
                if (subscription.Filter == null || subscription.Filter(payload))
                    subscription.Action(payload);
            }
        }

        private class Subscription
        {
            public Subscription(Action<TPayload> action, Predicate<TPayload> filter, SubscriptionToken token)
            {
                Action = action;
                Filter = filter;
                Token = token;
            }

            public Action<TPayload> Action { get; }

            public Predicate<TPayload> Filter { get; }

            public SubscriptionToken Token { get; }
        }
    }
}
