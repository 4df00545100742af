// Stand-in for the EasyTouch library: EasyJoystick, an on-screen stick. There is no touch screen:
// whoever drives the stand-in (the player's input script) sets JoystickAxis. While it is not zero
// the joystick reports a touch start once, then a move each frame (while enable is set); when it
// goes back to zero, a move end and a touch up.
using System.Collections.Generic;
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public enum JoystickAnchor
	{
		UpperLeft,
	}

	public delegate void JoystickHandler(MovingJoystick move);

	public static event JoystickHandler On_JoystickTouchStart;
	public static event JoystickHandler On_JoystickMove;
	public static event JoystickHandler On_JoystickMoveEnd;
	public static event JoystickHandler On_JoystickTouchUp;

	// Whether the stick reports moves.
	public bool enable = true;
	public bool enableXaxis = true;
	public bool enableYaxis = true;
	public bool showTouch = true;
	public JoystickAnchor JoyAnchor = JoystickAnchor.UpperLeft;
	// The stick's centre from the anchor corner, in screen pixels (y down from the top).
	public Vector2 JoystickPositionOffset;
	public float TouchSize = 35f;
	public float ZoneRadius = 100f;
	public Color touchColor = Color.white;

	// The joysticks that exist, for EasyTouch.
	internal static readonly List<EasyJoystick> all = new List<EasyJoystick>();

	private Vector2 axis;
	private bool touched;

	// The direction of the stick, each axis from -1 to 1; zero is released.
	public Vector2 JoystickAxis
	{
		get { return axis; }
		set { axis = new Vector2(Mathf.Clamp(value.x, -1f, 1f), Mathf.Clamp(value.y, -1f, 1f)); }
	}

	// Puts the stick back to rest at once, without events.
	public void replay()
	{
		axis = Vector2.zero;
		touched = false;
	}

	// Where a finger holding the stick is, in screen pixels (y up from the bottom).
	internal Vector2 FingerPosition
	{
		get
		{
			Vector2 centre = new Vector2(JoystickPositionOffset.x, Screen.height - JoystickPositionOffset.y);
			return centre + axis * ZoneRadius;
		}
	}

	private void Awake()
	{
		all.Add(this);
	}

	private void OnDestroy()
	{
		all.Remove(this);
	}

	private void Update()
	{
		if (axis != Vector2.zero)
		{
			if (!touched)
			{
				touched = true;
				Raise(On_JoystickTouchStart);
			}
			if (enable)
			{
				Raise(On_JoystickMove);
			}
		}
		else if (touched)
		{
			touched = false;
			Raise(On_JoystickMoveEnd);
			Raise(On_JoystickTouchUp);
		}
	}

	private void Raise(JoystickHandler handler)
	{
		if (handler == null)
		{
			return;
		}
		MovingJoystick move = new MovingJoystick();
		move.joystick = this;
		move.joystickAxis = new Vector2(enableXaxis ? axis.x : 0f, enableYaxis ? axis.y : 0f);
		handler(move);
	}
}
