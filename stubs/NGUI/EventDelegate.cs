// Stand-in for NGUI: EventDelegate, one entry of a widget's event list (onChange ...): a callback,
// or a method named on a target script, called without arguments.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	private Callback callback;

	public EventDelegate()
	{
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	private EventDelegate(Callback call)
	{
		callback = call;
	}

	// Adds callback to list (once).
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate del in list)
		{
			if (del.callback == callback)
			{
				return del;
			}
		}
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}

	internal void Execute()
	{
		if (callback != null)
		{
			callback();
			return;
		}
		if (target != null && !string.IsNullOrEmpty(methodName))
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(target, null);
			}
		}
	}

	// Calls every entry of list.
	internal static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate del in list.ToArray())
		{
			del.Execute();
		}
	}
}
