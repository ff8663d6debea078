// A stand-in for the messenger that the game broadcasts through, holding only what src/ calls:
// Broadcast delivers to the listeners added under the message's name, and to none without complaint.
using System;
using System.Collections.Generic;

public enum MessengerMode
{
	DONT_REQUIRE_LISTENER
}

public static class Messenger<T>
{
	static readonly Dictionary<string, Action<T>> listeners = new Dictionary<string, Action<T>>();

	public static void AddListener(string eventType, Action<T> handler)
	{
		Action<T> existing;
		listeners.TryGetValue(eventType, out existing);
		listeners[eventType] = existing + handler;
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		Action<T> handler;
		if(listeners.TryGetValue(eventType, out handler))
		{
			handler(arg1);
		}
	}
}
