// Stand-in for the EasyTouch library: MovingJoystick, what a joystick event reports.
public class MovingJoystick
{
	// The joystick that sent the event.
	public EasyJoystick joystick;
	// Its direction, each axis from -1 to 1 (an axis that is switched off reads 0).
	public UnityEngine.Vector2 joystickAxis;
}
