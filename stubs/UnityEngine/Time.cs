// Stands in for the Unity engine: UnityEngine.Time. Time is simulated: each frame of StandIn.Runtime
// advances it by Runtime.DeltaTime (scaled by timeScale); realtimeSinceStartup advances unscaled.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Time
	{
		public static float time
		{
			get { return Runtime.time; }
		}

		public static float deltaTime
		{
			get { return Runtime.DeltaTime * Runtime.timeScale; }
		}

		public static float fixedDeltaTime
		{
			get { return Runtime.fixedDeltaTime; }
			set { Runtime.fixedDeltaTime = value; }
		}

		public static float timeScale
		{
			get { return Runtime.timeScale; }
			set { Runtime.timeScale = value; }
		}

		public static int frameCount
		{
			get { return Runtime.frameCount; }
		}

		public static float realtimeSinceStartup
		{
			get { return Runtime.realtime; }
		}
	}
}
