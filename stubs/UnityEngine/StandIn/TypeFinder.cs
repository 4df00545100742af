// Stands in for the Unity engine: finds a component class by its simple (or full) name over the loaded
// assemblies and the ones they reference, as the view reader and AddComponent(string) need.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class TypeFinder
	{
		private static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
		private static bool referencesLoaded;

		internal static Type Find(string name)
		{
			Type t;
			if (cache.TryGetValue(name, out t))
				return t;
			t = Search(name);
			if (t == null && !referencesLoaded)
			{
				LoadReferences();
				t = Search(name);
			}
			if (t != null)
				cache[name] = t;
			return t;
		}

		private static Type Search(string name)
		{
			Type best = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract || (t.Name != name && t.FullName != name))
						continue;
					// A class in the global namespace or in UnityEngine wins over a namesake elsewhere.
					if (best == null || t.Namespace == null || t.Namespace == "UnityEngine")
						best = t;
				}
			}
			return best;
		}

		private static void LoadReferences()
		{
			referencesLoaded = true;
			var seen = new HashSet<string>();
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0)
			{
				Assembly a = queue.Dequeue();
				if (!seen.Add(a.FullName))
					continue;
				foreach (AssemblyName n in a.GetReferencedAssemblies())
				{
					if (seen.Contains(n.FullName))
						continue;
					try
					{
						queue.Enqueue(Assembly.Load(n));
					}
					catch (Exception)
					{
					}
				}
			}
		}
	}
}
