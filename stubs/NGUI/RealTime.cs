// Stand-in for NGUI: RealTime, the time that runs on while the game is paused.
using UnityEngine;

public static class RealTime
{
	public static float time
	{
		get { return Time.realtimeSinceStartup; }
	}
}
