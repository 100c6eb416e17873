// Stand-in for the outside Messenger script that the game's scripts use for their events: listeners
// are added and removed by event name, and a broadcast calls each listener of that name once.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

/// <summary>
/// Events with no argument, and the listeners of every event by name.
/// </summary>
public static class Messenger
{
    internal static readonly Dictionary<string, Delegate> s_EventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
        Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        Remove(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        Delegate listeners;
        if (s_EventTable.TryGetValue(eventType, out listeners))
        {
            ((Callback)listeners)();
        }
    }

    internal static void Add(string eventType, Delegate handler)
    {
        Delegate listeners;
        s_EventTable.TryGetValue(eventType, out listeners);
        s_EventTable[eventType] = Delegate.Combine(listeners, handler);
    }

    internal static void Remove(string eventType, Delegate handler)
    {
        Delegate listeners;
        if (s_EventTable.TryGetValue(eventType, out listeners))
        {
            listeners = Delegate.Remove(listeners, handler);
            if (listeners == null)
            {
                s_EventTable.Remove(eventType);
            }
            else
            {
                s_EventTable[eventType] = listeners;
            }
        }
    }
}

/// <summary>
/// Events with one argument.
/// </summary>
public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler)
    {
        Messenger.Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        Messenger.Remove(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1)
    {
        Delegate listeners;
        if (Messenger.s_EventTable.TryGetValue(eventType, out listeners))
        {
            ((Callback<T>)listeners)(arg1);
        }
    }
}
