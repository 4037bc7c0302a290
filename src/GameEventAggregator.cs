/*
 * Routes named events to handlers registered by Unity objects, and holds each subscriber through a
 * weak reference so that destroyed objects drop out. Listen adds an entry under the event name.
 * Emit takes a pruned copy of that event's live entries and calls them newest first. CallListener
 * tries each handler as a two-argument delegate, then a one-argument one, then one with no
 * arguments. Dead entries are pruned on each emit, and for all events whenever a scene loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameEventAggregator
{
	/// <summary>
	/// Every static method shares this table, and each list keeps subscription order, so the last
	/// index holds the newest listener.
	/// </summary>
	static Dictionary<string, List<WeakListener>> _listeners = new Dictionary<string, List<WeakListener>>(128);

	static GameEventAggregator()
	{
	    // Use this to flush old listeners after the scene is changed
		SceneManager.sceneLoaded += SceneLoaded;
	}

    static void SceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        FlushStaleListeners();
    }

	public static void ClearAllListeners()
	{
		_listeners.Clear();
	}

	public static void FlushStaleListeners()
	{
		// Flush all event listeners with behaviours that have been destroyed
		// (because in that case UnityEngine.Object will be null)
		foreach (var evKey in _listeners.Keys.ToArray())
		{
			var listeners = _listeners[evKey];
			listeners.RemoveAll(l => !l.IsAlive);
			// A key with no live listeners is removed entirely, so a later emit for it returns
			// null early.
			if (listeners.Count == 0)
			{
				_listeners.Remove(evKey);
			}
		}
	}

	public static void Emit(string eventName)
	{
		var listeners = GetLiveListeners(eventName);
		if (listeners != null)
		{
			// Walk backwards, so handlers run newest first.
			for (int i = listeners.Count - 1; i >= 0; i--)
			{
				CallListener(listeners[i]);
			}
		}
	}

	public static void Emit<T>(string eventName, T param0)
	{
		var listeners = GetLiveListeners(eventName);
		if (listeners != null)
		{
			for (int i = listeners.Count - 1; i >= 0; i--)
			{
				CallListener(listeners[i], param0);
			}
		}
	}

	public static void Emit<T, U>(string eventName, T param0, U param1)
	{
		var listeners = GetLiveListeners(eventName);
		if (listeners != null)
		{
			for (int i = listeners.Count - 1; i >= 0; i--)
			{
				CallListener(listeners[i], param0, param1);
			}
		}
	}

	static void CallListener<T, U>(WeakListener listener, T param0, U param1)
	{
		// The stored handler is typed as object, so the emit's parameter types choose the cast.
		// For example, Emit("x", 1, "a") matches only an Action<int, string>; otherwise it falls
		// back and drops the second argument.
		var f = listener.Handler as Action<T, U>;
		if (f != null)
		{
			f.Invoke(param0, param1);
		}
		else
		{
            // Try using one-argument version instead.
			CallListener(listener, param0);
		}
	}

	static void CallListener<T>(WeakListener listener, T param0)
	{
		Action<T> f = listener.Handler as Action<T>;
		if (f != null)
		{
			f.Invoke(param0);
		}
		else
		{
			// Try using non-argument version instead.
			CallListener(listener);
		}
	}

	static void CallListener(WeakListener listener)
	{
		var f = listener.Handler as Action;
		if (f != null)
		{
			f.Invoke();
		}
		else
		{
			// Reached when no delegate shape matches, such as a handler that expects arguments the
			// emit did not supply.
			Debug.LogWarningFormat("Handler for event was of unexpected type. Listener is '{0}'",
					listener.Listener.Target);
		}
	}

	static List<WeakListener> GetLiveListeners(string eventName)
	{
	    // Null means nobody has subscribed, or every subscriber was flushed. A copy is returned, so
	    // a handler that listens or stops listening during the emit does not shift the walk.
	    if (!_listeners.ContainsKey(eventName)) return null;

		List<WeakListener> listeners = _listeners[eventName];
		for (int i = listeners.Count - 1; i >= 0; i--)
		{
			if (!listeners[i].IsAlive)
			{
				listeners.RemoveAt(i);
			}
		}
		return new List<WeakListener>(listeners);
	}



	public static void Listen(this UnityEngine.Object listener, string eventName, Action handler)
	{
		AddListener(eventName, listener, handler);
	}

	public static void Listen<T>(this UnityEngine.Object listener, string eventName, Action<T> handler)
	{
		AddListener(eventName, listener, handler);
	}

	public static void Listen<T, U>(this UnityEngine.Object listener, string eventName, Action<T, U> handler)
	{
		AddListener(eventName, listener, handler);
	}

	static void AddListener(string eventName, UnityEngine.Object listener, object handler)
	{
		if (!_listeners.ContainsKey(eventName))
		{
			// Why 16? It seems reasonable
			_listeners[eventName] = new List<WeakListener>(16);
		}
		// Subscribing twice adds two entries, so the handler then runs twice per emit.
		_listeners[eventName].Add(new WeakListener(listener, handler));
	}

	public static void StopListening(this UnityEngine.Object listener, string eventName)
	{
        List<WeakListener> listeners;
		if (_listeners.TryGetValue(eventName, out listeners))
		{
			// Dead entries are skipped in this match and stay until the next prune. Every live
			// handler this object added for the event is removed.
			listeners.RemoveAll(l => l.IsAlive && l.Listener.Target == listener);
		}
	}

	class WeakListener
	{
		public readonly WeakReference Listener;
		public readonly object Handler;

		public WeakListener(UnityEngine.Object listener, object handler)
		{
			this.Listener = new WeakReference(listener);
			this.Handler = handler;
		}

		public bool IsAlive
		{
			get
			{
				// Both checks are needed, because a destroyed Unity object can still be reachable
				// in managed memory yet compare equal to null.
				return Listener.IsAlive && Listener.Target as UnityEngine.Object != null;
			}
		}
	}
}
