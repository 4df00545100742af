// Stand-in for the EasyTouch library: VirtualScreen, the virtual resolution that EasyTouch scales
// positions to. Here it is the screen itself, as GetFingerPos works in screen pixels.
using UnityEngine;

public static class VirtualScreen
{
	public static float width
	{
		get { return Screen.width; }
	}

	public static float height
	{
		get { return Screen.height; }
	}
}
