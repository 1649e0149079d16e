// Stand-in for Microsoft.Practices.Prism.PubSubEvents (not served by any registry): only the members TelreLix calls.
namespace Microsoft.Practices.Prism.PubSubEvents
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;

    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public abstract class EventBase
    {
        public SynchronizationContext SynchronizationContext { get; set; }
    }

    /// <summary>One event instance per event type; UIThread subscribers run on the context current where the aggregator was made.</summary>
    public class EventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                EventBase existing;
                if (!events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType { SynchronizationContext = synchronizationContext };
                    events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    /// <summary>Holds its subscribers weakly (static methods strongly) and calls the live ones on Publish.</summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            lock (subscriptions)
            {
                subscriptions.Add(new Subscription(action, threadOption));
            }
        }

        public void Publish(TPayload payload)
        {
            Subscription[] snapshot;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.GetAction() == null);
                snapshot = subscriptions.ToArray();
            }
            foreach (var subscription in snapshot)
            {
                var action = subscription.GetAction();
                if (action == null)
                {
                    continue;
                }
                // BackgroundThread subscribers run synchronously on the publishing thread in this
                // stub, whereas Prism runs them on a thread-pool task. A UIThread subscriber also
                // runs on the publishing thread when no SynchronizationContext was captured; in
                // that case Prism's Subscribe would already have thrown InvalidOperationException.
                if (subscription.ThreadOption == ThreadOption.UIThread && SynchronizationContext != null)
                {
                    SynchronizationContext.Post(state => action(payload), null);
                }
                else
                {
                    action(payload);
                }
            }
        }

        private class Subscription
        {
            private readonly Action<TPayload> staticAction;
            private readonly WeakReference target;
            private readonly MethodInfo method;

            internal Subscription(Action<TPayload> action, ThreadOption threadOption)
            {
                ThreadOption = threadOption;
                if (action.Target == null)
                {
                    staticAction = action;
                }
                else
                {
                    target = new WeakReference(action.Target);
                    method = action.Method;
                }
            }

            internal ThreadOption ThreadOption { get; private set; }

            internal Action<TPayload> GetAction()
            {
                if (staticAction != null)
                {
                    return staticAction;
                }
                var liveTarget = target.Target;
                return liveTarget == null ? null : (Action<TPayload>)method.CreateDelegate(typeof(Action<TPayload>), liveTarget);
            }
        }
    }
}
