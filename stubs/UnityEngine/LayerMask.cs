// Stands in for the Unity engine: UnityEngine.LayerMask. Unity's built-in layers keep their numbers;
// any other layer name gets the next free user layer (8 and up) the first time it is asked for.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly List<string> names = new List<string>
		{
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
		};

		private int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.mask = intVal;
			return m;
		}

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			int i = names.IndexOf(layerName);
			if (i >= 0)
				return i;
			if (names.Count >= 32)
				return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}
