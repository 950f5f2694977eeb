using System;
using System.Collections.Generic;

/// <summary>
/// Named events between the game's scripts. Listeners of a name are called in the order added,
/// CoreEvent listeners without and GameEvent listeners with the info (null when none is given).
/// A listener added or removed during a dispatch counts from the next one.
/// </summary>
public static class EventManager
{
	private static Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public static void AddListener(string eventName, CoreEvent listener)
	{
		Add(eventName, listener);
	}

	public static void AddListener(string eventName, GameEvent listener)
	{
		Add(eventName, listener);
	}

	public static void RemoveListener(string eventName, CoreEvent listener)
	{
		Remove(eventName, listener);
	}

	public static void RemoveListener(string eventName, GameEvent listener)
	{
		Remove(eventName, listener);
	}

	public static void DispatchEvent(string eventName)
	{
		DispatchEvent(eventName, null);
	}

	public static void DispatchEvent(string eventName, GameEventInfo info)
	{
		Delegate[] current;
		// Wagers remove their listeners from their finalizers, on another thread.
		lock(listeners)
		{
			List<Delegate> list;
			if(!listeners.TryGetValue(eventName, out list))
				return;
			current = list.ToArray();
		}

		foreach(Delegate listener in current)
		{
			if(listener is CoreEvent)
			{
				((CoreEvent)listener)();
			}
			else
			{
				((GameEvent)listener)(info);
			}
		}
	}

	private static void Add(string eventName, Delegate listener)
	{
		lock(listeners)
		{
			List<Delegate> list;
			if(!listeners.TryGetValue(eventName, out list))
			{
				list = new List<Delegate>();
				listeners.Add(eventName, list);
			}
			list.Add(listener);
		}
	}

	private static void Remove(string eventName, Delegate listener)
	{
		lock(listeners)
		{
			List<Delegate> list;
			if(listeners.TryGetValue(eventName, out list))
				list.Remove(listener);
		}
	}
}
