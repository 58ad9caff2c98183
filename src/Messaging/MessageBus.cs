/*
 * A synchronous bus keyed by the event's exact runtime type. Publish runs, in subscription order,
 * every handler subscribed under that type.
 */
using System;
using System.Collections.Generic;

namespace Zaltanix.Messaging
{
    public interface IMessageBusEvent
    {
    }

    public interface IMessageBus
    {
        void Subscribe<T>(Action<IMessageBusEvent> handler);
        void Publish(IMessageBusEvent eventData);
    }

    public class MessageBus : IMessageBus
    {
        private readonly Dictionary<Type, Action<IMessageBusEvent>> handlers = new();

        public void Subscribe<T>(Action<IMessageBusEvent> handler)
        {
            // Adding to a missing key's null delegate yields just the handler, and subscribing the
            // same handler twice makes it run twice.
            handlers[typeof(T)] = handlers.GetValueOrDefault(typeof(T)) + handler;
        }

        public void Publish(IMessageBusEvent eventData)
        {
            // An event with no subscribers is dropped, and handlers under base types or interfaces
            // never match.
            handlers.GetValueOrDefault(eventData.GetType())?.Invoke(eventData);
        }
    }
}
