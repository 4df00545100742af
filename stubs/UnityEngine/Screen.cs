// Stands in for the Unity engine: UnityEngine.Screen, a fixed 1280x720 display.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}

		public static int sleepTimeout { get; set; }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}
}
