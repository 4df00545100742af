// Stands in for the Unity engine: quality, render and lightmap settings, the device, the movie player
// and the sleep timeout. Values are kept and have no effect.
using System;

namespace UnityEngine
{
	public static class QualitySettings
	{
		private static int level = 3;

		public static float lodBias { get; set; } = 1f;

		public static int GetQualityLevel()
		{
			return level;
		}

		public static void SetQualityLevel(int index)
		{
			level = index;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Color ambientLight { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	/// <summary>A desktop machine.</summary>
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			// The machine name stands in for the identifier; Unity derives its own identifier
			// instead.
			get { return Environment.MachineName; }
		}

		public static string deviceModel
		{
			get { return "PC"; }
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.ToString(); }
		}

		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}

		public static int systemMemorySize
		{
			// Fixed in this stub; Unity reports the machine's real memory in megabytes.
			get { return 8192; }
		}
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			return false;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
