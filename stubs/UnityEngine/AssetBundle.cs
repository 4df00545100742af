// Stands in for the Unity engine: UnityEngine.AssetBundle. A bundle's bytes are a view in the text format of
// StandIn/ViewReader.cs: mainAsset is its root GameObject template, and Load/LoadAsync return it.
// Bytes that are not a view make a TextAsset of them instead.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		private Object main;

		private AssetBundle(byte[] bytes, string name)
		{
			this.name = name;
			main = ViewReader.TryRead(bytes, name);
			if (main == null)
				main = new TextAsset(name, bytes);
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return File.Exists(path) ? new AssetBundle(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path)) : null;
		}

		internal static AssetBundle FromBytes(byte[] bytes, string name)
		{
			return new AssetBundle(bytes, name);
		}

		public Object mainAsset
		{
			get { return main; }
		}

		public Object Load(string name)
		{
			return Load(name, typeof(Object));
		}

		public Object Load(string name, Type type)
		{
			return main != null && type.IsInstanceOfType(main) ? main : null;
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			return new AssetBundleRequest(Load(name, type));
		}

		/// <summary>Unload(true) also destroys the objects loaded from the bundle.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects && main != null)
				DestroyImmediate(main);
			main = null;
		}
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		private readonly Object loaded;

		internal AssetBundleRequest(Object asset)
		{
			loaded = asset;
		}

		public Object asset
		{
			get { return loaded; }
		}
	}
}
