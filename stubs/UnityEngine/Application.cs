// Stands in for the Unity engine: UnityEngine.Application, run as a desktop player.
// dataPath is the folder "Assets" beside the program (src/Game.csproj copies Resources and StreamingAssets there).
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Assets"); }
		}

		public static string streamingAssetsPath
		{
			get { return dataPath + "/StreamingAssets"; }
		}

		public static string persistentDataPath
		{
			get { return Runtime.PersistentDataPath; }
		}

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS())
					return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static bool runInBackground { get; set; }

		public static string loadedLevelName
		{
			get { return Runtime.levelName; }
		}

		/// <summary>At the end of the frame, destroys every root GameObject not kept by DontDestroyOnLoad, names the new level
		/// and instantiates its objects (the view Resources/Scene/&lt;name&gt;.unity, if there is one).</summary>
		public static void LoadLevel(string name)
		{
			Runtime.LoadLevel(name);
		}

		/// <summary>Asks the player to stop: Runtime.QuitRequested turns true.</summary>
		public static void Quit()
		{
			Runtime.QuitRequested = true;
		}
	}
}
