// Stands in for the Unity engine: UnityEngine.Resources, reading Application.dataPath + "/Resources/".
// "<path>.prefab" is a view (see StandIn/ViewReader.cs) and gives a GameObject template (an asset: not in
// the scene, its components not awakened); "<path>.txt", "<path>.bytes" or the exact file gives a TextAsset.
// Art that is not there (Material, Texture, Shader, Font, AudioClip, AnimationClip) is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache()
		{
			cache.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found = Find(path);
			if (found != null && systemTypeInstance.IsInstanceOfType(found))
				return found;
			return Placeholder(systemTypeInstance, Path.GetFileName(path));
		}

		private static Object Find(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o) && o != null)
				return o;
			string basePath = Path.Combine(Application.dataPath, "Resources", path);
			o = null;
			if (File.Exists(basePath + ".prefab"))
				o = ViewReader.Read(File.ReadAllText(basePath + ".prefab"), Path.GetFileName(path));
			else
				foreach (string file in new[] { basePath + ".txt", basePath + ".bytes", basePath })
					if (File.Exists(file))
					{
						o = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
						break;
					}
			if (o != null)
				cache[path] = o;
			return o;
		}

		/// <summary>A blank named object for art types, null for everything else.</summary>
		internal static Object Placeholder(Type type, string name)
		{
			Object o = null;
			if (type == typeof(Material))
				o = new Material((Shader)null);
			else if (type == typeof(Texture) || type == typeof(Texture2D))
				o = new Texture2D(0, 0);
			else if (type == typeof(Shader))
				o = new Shader();
			else if (type == typeof(Font))
				o = new Font();
			else if (type == typeof(AudioClip))
				o = new AudioClip();
			else if (type == typeof(AnimationClip))
				o = new AnimationClip();
			if (o != null)
				o.name = name;
			return o;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}
