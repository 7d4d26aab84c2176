/*
 * Keeps two name-keyed tables of ModuleHandler delegates, one for actions and one for events, each
 * guarded by its own lock. An action name maps to a single handler, while an event name collects
 * handlers into one multicast delegate. Performing or raising fetches the delegate under the lock
 * and invokes it after the lock is released, so a handler can add or remove registrations without
 * blocking on the table.
 */
using System.Collections.Generic;

namespace PELDEBEX.Client.Framework
{
    /// <summary>
    /// The actions and events of one module. The default module, the client's event hub, is one of these.
    /// The ifAsync flags are kept for the callers: handlers run on the thread that performs or raises.
    /// </summary>
    public class ModuleCore
    {
        private readonly Dictionary<string, ModuleHandler> m_actions = new Dictionary<string, ModuleHandler>();
        private readonly Dictionary<string, ModuleHandler> m_events = new Dictionary<string, ModuleHandler>();

        public void AddSupportedAction(string action, ModuleHandler handler, bool ifAsync)
        {
            lock (m_actions)
            {
                // Indexer assignment rather than Add: registering a second handler under the same
                // name replaces the first instead of throwing.
                m_actions[action] = handler;
            }
        }

        public System.EventArgs PerformAction(string action, object sender, System.EventArgs e)
        {
            ModuleHandler handler;
            lock (m_actions)
            {
                m_actions.TryGetValue(action, out handler);
            }
            return handler?.Invoke(action, sender, e);
        }

        public void AddSupportedEvent(string eventName, ModuleHandler handler, bool ifAsync)
        {
            lock (m_events)
            {
                m_events.TryGetValue(eventName, out ModuleHandler handlers);
                // For a new name the lookup yields null, and null + handler is just the handler.
                m_events[eventName] = handlers + handler;
            }
        }

        public void RemoveSupportedEvent(string eventName, ModuleHandler handler)
        {
            lock (m_events)
            {
                if (m_events.TryGetValue(eventName, out ModuleHandler handlers))
                {
                    // Removing the only handler leaves the name mapped to null, which
                    // RaiseSupportedEvent then treats as having no handlers.
                    m_events[eventName] = handlers - handler;
                }
            }
        }

        public void RaiseSupportedEvent(string eventName, object sender, System.EventArgs e)
        {
            ModuleHandler handlers;
            lock (m_events)
            {
                m_events.TryGetValue(eventName, out handlers);
            }
            handlers?.Invoke(eventName, sender, e);
        }
    }
}
