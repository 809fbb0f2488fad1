using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Events by name: scripts start and stop listening with a UnityAction and trigger an event with an
/// optional payload. A listener that starts or stops while an event runs takes effect from the next
/// trigger on.
/// </summary>
public static class EventManager
{
    private static Dictionary<string, List<UnityAction<object>>> eventDictionary = new Dictionary<string, List<UnityAction<object>>>();

    public static void StartListening(string eventName, UnityAction<object> listener)
    {
        List<UnityAction<object>> listeners;
        if (!eventDictionary.TryGetValue(eventName, out listeners))
        {
            listeners = new List<UnityAction<object>>();
            eventDictionary.Add(eventName, listeners);
        }
        listeners.Add(listener);
    }

    public static void StopListening(string eventName, UnityAction<object> listener)
    {
        List<UnityAction<object>> listeners;
        if (eventDictionary.TryGetValue(eventName, out listeners))
        {
            // Delegates compare by target and method, so a new but equal delegate stops the listener.
            listeners.Remove(listener);
        }
    }

    public static void TriggerEvent(string eventName)
    {
        TriggerEvent(eventName, null);
    }

    public static void TriggerEvent(string eventName, object ob)
    {
        List<UnityAction<object>> listeners;
        if (eventDictionary.TryGetValue(eventName, out listeners))
        {
            foreach (UnityAction<object> listener in listeners.ToArray())
            {
                listener(ob);
            }
        }
    }
}
