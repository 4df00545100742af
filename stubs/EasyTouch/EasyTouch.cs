// Stand-in for the EasyTouch library: EasyTouch, the touch input manager. There is no touch
// screen: the fingers are those holding the joysticks (see EasyJoystick).
using UnityEngine;

public static class EasyTouch
{
	private static Camera touchCamera;
	private static bool guiCamera;

	// The screen position (y up from the bottom) of the finger on the joystick named name.
	public static Vector2 GetFingerPos(string name)
	{
		foreach (EasyJoystick stick in EasyJoystick.all)
		{
			if (stick.name == name)
			{
				return stick.FingerPosition;
			}
		}
		return Vector2.zero;
	}

	// The camera that touches are seen through.
	public static void SetCamera(Camera cam, bool guiCam)
	{
		touchCamera = cam;
		guiCamera = guiCam;
	}
}
