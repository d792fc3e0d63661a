/*
 * Keeps one multicast delegate per event class: Register appends a callback, Unregister strips it
 * out, and SendEvent invokes every callback stored for the event's exact runtime type, in the
 * order they were combined.
 */
using System.Collections.Generic;
using System;
using PelveBex.EvilOfDarkness.Client.Entity;

namespace PelveBex.EvilOfDarkness.Client.Entity
{
    // 이벤트 매니져
    public sealed class EventManager
    {
        // 이벤트 리스너 콜백
        public delegate void EventCallback<T>(T entityEvent) where T : EventBase;

        // 이벤트 테이블
        private Dictionary<Type, Delegate> eventTable = new Dictionary<Type, Delegate>();

        public void Register<T>(EventCallback<T> callback) where T : EventBase
        {
            Delegate d = null;

            if (!eventTable.TryGetValue(typeof(T), out d))
            {
                eventTable.Add(typeof(T), callback);
            }
            else
            {
                // Registering the same callback twice makes it run twice for each event.
                eventTable[typeof(T)] = Delegate.Combine((EventCallback<T>)d, callback);
            }
        }

        public void Unregister<T>(EventCallback<T> callback) where T : EventBase
        {
            if (!eventTable.ContainsKey(typeof(T)))
            {
                return;
            }
             
            // Removes the last matching occurrence; when no callbacks are left, the entry is
            // dropped so SendEvent finds no key.
            Delegate d = Delegate.Remove(eventTable[typeof(T)], callback);

            if (d == null)
            {
                eventTable.Remove(typeof(T));
            }
            else
            {
                eventTable[typeof(T)] = d;
            }
        }

        public void SendEvent(EventBase entityEvent)
        {
            if (!eventTable.ContainsKey(entityEvent.GetType()))
            {
                return;
            }

            // Lookup uses the exact runtime type, so listeners registered for a base class are not
            // reached; DynamicInvoke wraps a listener's exception in TargetInvocationException.
            eventTable[entityEvent.GetType()].DynamicInvoke(entityEvent);
        } 
    }
}//end of namespace
