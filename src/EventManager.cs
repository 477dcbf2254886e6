using System;
using System.Collections.Generic;

/// <summary>
/// Static message hub; events are keyed by an enum value (its type and name) or by a string.
/// Listeners whose component has been destroyed are dropped.
/// </summary>
public static class EventManager
{
	static Dictionary<string, List<Delegate>> table = new Dictionary<string, List<Delegate>>();

	/// <summary>
	/// Type name plus value, so same-named members of two enums get different keys.
	/// </summary>
	static string Key(object e) { return e.GetType().FullName + "." + e.ToString(); }

	static bool Dead(Delegate d)
	{
		UnityEngine.Object o = d.Target as UnityEngine.Object;
		// Only a destroyed Unity object compares equal to null here; static and non-Unity targets
		// never count as dead.
		return !ReferenceEquals(o, null) && o == null;
	}

	static void Add(object e, Delegate d)
	{
		List<Delegate> list;
		if (!table.TryGetValue(Key(e), out list))
			table[Key(e)] = list = new List<Delegate>();
		if (!list.Contains(d))
			list.Add(d);
	}

	static List<Delegate> Live(object e)
	{
		List<Delegate> list;
		if (!table.TryGetValue(Key(e), out list))
			return new List<Delegate>();
		list.RemoveAll(Dead);
		// Returns a copy, so listeners may add listeners during a broadcast.
		return new List<Delegate>(list);
	}

	public static void AddListener(object e, Action a) { Add(e, a); }
	public static void AddListener<T>(object e, Action<T> a) { Add(e, a); }
	public static void AddListener<T, U>(object e, Action<T, U> a) { Add(e, a); }
	public static void AddListener<T, U, V>(object e, Action<T, U, V> a) { Add(e, a); }

	public static void Broadcast(object e)
	{
		foreach (Delegate d in Live(e))
		{
			Action a = d as Action;
			// A listener with another signature is skipped, as is one destroyed earlier in this
			// same broadcast.
			if (a != null && !Dead(d)) a();
		}
	}

	public static void Broadcast<T>(object e, T t)
	{
		foreach (Delegate d in Live(e))
		{
			Action<T> a = d as Action<T>;
			if (a != null && !Dead(d)) a(t);
		}
	}

	public static void Broadcast<T, U>(object e, T t, U u)
	{
		foreach (Delegate d in Live(e))
		{
			Action<T, U> a = d as Action<T, U>;
			if (a != null && !Dead(d)) a(t, u);
		}
	}

	public static void Broadcast<T, U, V>(object e, T t, U u, V v)
	{
		foreach (Delegate d in Live(e))
		{
			Action<T, U, V> a = d as Action<T, U, V>;
			if (a != null && !Dead(d)) a(t, u, v);
		}
	}
}
