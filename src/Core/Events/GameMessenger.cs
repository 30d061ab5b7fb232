/*
 * Keeps one multicast delegate per event name: adding combines a listener into it, removing takes
 * one out, and a broadcast first prunes listeners of destroyed objects, then calls the rest from a
 * copied list. Every listener of a name must match the signature it is broadcast with, or the cast
 * in Broadcast throws.
 */
using System;
using System.Collections.Generic;

namespace Assets.Classes.Core.Events
{
    /// <summary>
    /// Named events, with no argument or one typed argument. A broadcast calls the listeners
    /// registered when it began, and skips listeners whose object has been destroyed.
    /// </summary>
    public static class GameMessenger
    {
        private static readonly Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

        public static void AddListener(string eventName, Action listener)
        {
            Add(eventName, listener);
        }

        public static void AddListener<T>(string eventName, Action<T> listener)
        {
            Add(eventName, listener);
        }

        public static void RemoveListener(string eventName, Action listener)
        {
            Delegate current;
            if (listeners.TryGetValue(eventName, out current))
            {
                // Delegate.Remove takes out the last matching occurrence; removing the only
                // listener leaves null under the name, which GetLiveListeners treats as empty.
                listeners[eventName] = Delegate.Remove(current, listener);
            }
        }

        public static void Broadcast(string eventName)
        {
            foreach (var listener in GetLiveListeners(eventName))
            {
                ((Action)listener)();
            }
        }

        public static void Broadcast<T>(string eventName, T arg)
        {
            foreach (var listener in GetLiveListeners(eventName))
            {
                ((Action<T>)listener)(arg);
            }
        }

        private static void Add(string eventName, Delegate listener)
        {
            Delegate current;
            // An unknown name leaves current null, and Combine with null returns the listener
            // itself; adding the same listener twice makes it run twice.
            listeners.TryGetValue(eventName, out current);
            listeners[eventName] = Delegate.Combine(current, listener);
        }

        /// <summary>
        /// Listeners of destroyed objects (a reloaded scene leaves them behind) are dropped here.
        /// </summary>
        private static List<Delegate> GetLiveListeners(string eventName)
        {
            var live = new List<Delegate>();
            Delegate current;
            if (!listeners.TryGetValue(eventName, out current) || current == null)
            {
                return live;
            }

            foreach (var listener in current.GetInvocationList())
            {
                // Unity's == reports destroyed objects as null; listeners of static methods have
                // no target, fail the type test and are kept.
                if (listener.Target is UnityEngine.Object target && target == null)
                {
                    current = Delegate.Remove(current, listener);
                }
                else
                {
                    live.Add(listener);
                }
            }
            // The pruned delegate is written back, so each dead listener is removed only once.
            listeners[eventName] = current;
            return live;
        }
    }
}
