// StrangeIoC replacement (own code, written from the game's callers): the event dispatcher. A
// dispatch first runs the commands bound to the event, then calls its listeners, synchronously.
using System;
using System.Collections.Generic;

namespace strange.extensions.dispatcher.api
{
    public interface IDispatcher
    {
        void Dispatch(object eventType);

        void Dispatch(object eventType, object data);
    }

    /// <summary>
    /// Something told of every dispatch, such as the command binder.
    /// </summary>
    public interface ITriggerable
    {
        void Trigger(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    using strange.extensions.dispatcher.api;

    public interface IEvent
    {
        object type { get; set; }

        object target { get; set; }

        object data { get; set; }
    }

    public interface IEventDispatcher : IDispatcher
    {
        void AddListener(object evt, Action callback);

        void AddListener(object evt, Action<IEvent> callback);

        void RemoveListener(object evt, Action callback);

        void RemoveListener(object evt, Action<IEvent> callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    using strange.extensions.dispatcher.api;
    using strange.extensions.dispatcher.eventdispatcher.api;

    public class TmEvent : IEvent
    {
        public TmEvent(object type, IEventDispatcher target, object data)
        {
            this.type = type;
            this.target = target;
            this.data = data;
        }

        public object type { get; set; }

        public object target { get; set; }

        public object data { get; set; }
    }

    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();
        private readonly List<ITriggerable> triggerClients = new List<ITriggerable>();

        public void AddTriggerable(ITriggerable client)
        {
            triggerClients.Add(client);
        }

        public void Dispatch(object eventType)
        {
            Dispatch(eventType, null);
        }

        public void Dispatch(object eventType, object data)
        {
            foreach (var client in triggerClients.ToArray())
            {
                // Triggerables get the raw data here, and the command binder then builds its own
                // TmEvent from it. StrangeIoC's EventDispatcher instead wraps the data in an event
                // first and passes that event to them.
                client.Trigger(eventType, data);
            }
            if (!listeners.TryGetValue(eventType, out var callbacks))
            {
                return;
            }
            foreach (var callback in callbacks.ToArray())
            {
                if (callback is Action plain)
                {
                    plain();
                }
                else
                {
                    ((Action<IEvent>)callback)(new TmEvent(eventType, this, data));
                }
            }
        }

        public void AddListener(object evt, Action callback)
        {
            Add(evt, callback);
        }

        public void AddListener(object evt, Action<IEvent> callback)
        {
            Add(evt, callback);
        }

        public void RemoveListener(object evt, Action callback)
        {
            Remove(evt, callback);
        }

        public void RemoveListener(object evt, Action<IEvent> callback)
        {
            Remove(evt, callback);
        }

        private void Add(object evt, Delegate callback)
        {
            if (!listeners.TryGetValue(evt, out var callbacks))
            {
                listeners[evt] = callbacks = new List<Delegate>();
            }
            if (!callbacks.Contains(callback))
            {
                callbacks.Add(callback);
            }
        }

        private void Remove(object evt, Delegate callback)
        {
            if (listeners.TryGetValue(evt, out var callbacks))
            {
                callbacks.Remove(callback);
            }
        }
    }
}
