/*
 * Keeps one shared map from event names to multicast delegates. AddEventListener combines a
 * listener into a name's entry and RemoveEventListener takes the last matching copy out.
 * InvokeEvent calls a name's listeners in the order they were added, with the given argument, and
 * does nothing for unknown or emptied names.
 */
using System;
using System.Collections.Generic;

//事件名
public class EventNameList
{
    public const string ChangeLanguage = "ChangeLanguage";
}

/// <summary>
/// Plain event hub: listeners are kept by event name and get the object passed to InvokeEvent.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher instance;

    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventDispatcher();
            }
            return instance;
        }
    }

    private Dictionary<string, Action<object>> events = new Dictionary<string, Action<object>>();

    public void AddEventListener(string eventName, Action<object> listener)
    {
        Action<object> handlers;
        events.TryGetValue(eventName, out handlers);
        // For a new name, TryGetValue leaves handlers null, and null + listener is just the
        // listener. Adding the same listener twice makes it run twice.
        events[eventName] = handlers + listener;
    }

    public void RemoveEventListener(string eventName, Action<object> listener)
    {
        Action<object> handlers;
        if (events.TryGetValue(eventName, out handlers))
        {
            events[eventName] = handlers - listener;
        }
    }

    public void InvokeEvent(string eventName, object arg)
    {
        Action<object> handlers;
        if (events.TryGetValue(eventName, out handlers) && handlers != null)
        {
            handlers(arg);
        }
    }
}
