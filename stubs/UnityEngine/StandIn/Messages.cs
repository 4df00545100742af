// Stands in for the Unity engine: finding and calling script methods by name (magic methods, SendMessage,
// Invoke, StartCoroutine by name). Public and private methods of the class and its base classes are found.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Messages
	{
		private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		/// <summary>The instance method of that name taking argCount parameters (0 or 1), or null.</summary>
		internal static MethodInfo Find(Type type, string name, int argCount)
		{
			string key = type.AssemblyQualifiedName + ":" + name + ":" + argCount;
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
					{
						found = m;
						break;
					}
			cache[key] = found;
			return found;
		}

		/// <summary>Calls the method, logging what it throws as Unity does.</summary>
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Calls methodName on one component: with the value when it takes one parameter, else without.</summary>
		internal static object Call(Component c, string methodName, object value, bool report)
		{
			bool called;
			object r = CallOne(c, methodName, value, out called);
			if (!called && report)
				Debug.LogError("Method " + c.GetType().Name + "." + methodName + " not found");
			return r;
		}

		private static object CallOne(Component c, string methodName, object value, out bool called)
		{
			MethodInfo m = Find(c.GetType(), methodName, 1);
			called = true;
			if (m != null)
				return Invoke(c, m, new[] { value });
			m = Find(c.GetType(), methodName, 0);
			if (m != null)
				return Invoke(c, m, null);
			called = false;
			return null;
		}

		/// <summary>Calls methodName on every script of the GameObject; true when one has it.
		/// As in Unity, an inactive GameObject gets no messages.</summary>
		internal static bool Send(GameObject go, string methodName, object value)
		{
			bool any = false;
			if (!go.activeInHierarchy)
				return false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour))
					continue;
				bool called;
				CallOne(c, methodName, value, out called);
				any |= called;
			}
			return any;
		}
	}
}
