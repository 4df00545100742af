// Stands in for the Unity engine: UnityEngine.Random. It starts from a fixed seed (again at Runtime.Reset)
// so that runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random rng = new System.Random(1);

		internal static void Reseed()
		{
			rng = new System.Random(1);
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}

		/// <summary>An int in [min, max), or min when max &lt;= min.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}
	}
}
