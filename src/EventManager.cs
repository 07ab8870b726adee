/*
 * A global registry of multicast callbacks, keyed first by target object and then by event name. A
 * handler only runs when the dispatcher uses the same target instance as the listener, such as
 * SocketManager.instance.
 */
using System.Collections.Generic;
using ZALMERIOEngine.EventListener;

namespace ZALMERIOEngine.Managers
{
    public class EventManager
    {
        public static EventManager instance = new EventManager();
        Dictionary<object, Dictionary<string, EventCallback>> listeners = new Dictionary<object, Dictionary<string, EventCallback>>();

        Dictionary<string, EventCallback> Of(object target)
        {
            if (!listeners.ContainsKey(target))
            {
                listeners[target] = new Dictionary<string, EventCallback>();
            }
            return listeners[target];
        }

        public void AddEventListener(object target, string name, EventCallback handler)
        {
            EventCallback handlers;
            Of(target).TryGetValue(name, out handlers);
            // Delegate + appends, so adding the same handler twice makes it run twice per
            // dispatch.
            Of(target)[name] = handlers + handler;
        }

        public void RemoveEventListener(object target, string name, EventCallback handler)
        {
            EventCallback handlers;
            if (Of(target).TryGetValue(name, out handlers))
            {
                // Delegate - removes the last equal handler. Removing the only one leaves null,
                // which DispatchEvent skips.
                Of(target)[name] = handlers - handler;
            }
        }

        public void DispatchEvent(object target, string name, params object[] args)
        {
            EventCallback handlers;
            if (Of(target).TryGetValue(name, out handlers) && handlers != null)
            {
                // A null args array passed explicitly becomes one null element, so handlers can
                // still read args[0].
                handlers(args ?? new object[] { null });
            }
        }
    }
}
