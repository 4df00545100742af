// Stands in for the Unity engine: UnityEngine.Input. There is no keyboard, mouse or touch screen:
// one pointer (the mouse's left button, which is also touch 0) and the keys are driven through
// StandIn.InputDriver by whoever plays the player's input (the stand-in player's input script).
// What the driver does between two frames is what the next frame sees.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Vector3 pointer;
		internal static int downFrame = -1;
		internal static int upFrame = -1;
		internal static int moveFrame = -1;
		internal static readonly Dictionary<KeyCode, int> keyFrames = new Dictionary<KeyCode, int>();

		public static Vector3 mousePosition
		{
			get { return pointer; }
		}

		/// <summary>1 from the frame the pointer goes down to the frame it comes up, else 0.</summary>
		public static int touchCount
		{
			get { return downFrame >= 0 && Runtime.frameCount >= downFrame && (upFrame < downFrame || Runtime.frameCount <= upFrame) ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount)
				throw new System.ArgumentOutOfRangeException("index", "Index out of bounds.");
			int f = Runtime.frameCount;
			TouchPhase phase = f == downFrame ? TouchPhase.Began : f == upFrame ? TouchPhase.Ended : f == moveFrame ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = pointer, phase = phase };
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			int frame;
			return keyFrames.TryGetValue(key, out frame) && frame == Runtime.frameCount;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Runtime.frameCount == downFrame;
		}
	}
}

namespace UnityEngine.StandIn
{
	/// <summary>Plays the player's pointer and keys into Input for the frames that follow.</summary>
	public static class InputDriver
	{
		/// <summary>The pointer goes down at a screen point (y up from the bottom).</summary>
		public static void Down(Vector2 position)
		{
			Input.pointer = position;
			Input.downFrame = Runtime.frameCount + 1;
		}

		/// <summary>The pointer, held, moves to a screen point.</summary>
		public static void Move(Vector2 position)
		{
			Input.pointer = position;
			Input.moveFrame = Runtime.frameCount + 1;
		}

		/// <summary>The pointer comes up where it is.</summary>
		public static void Up()
		{
			Input.upFrame = Runtime.frameCount + 1;
		}

		/// <summary>A key goes down (and up again) in the next frame.</summary>
		public static void Key(KeyCode key)
		{
			Input.keyFrames[key] = Runtime.frameCount + 1;
		}

		internal static void Reset()
		{
			Input.pointer = Vector3.zero;
			Input.downFrame = Input.upFrame = Input.moveFrame = -1;
			Input.keyFrames.Clear();
		}
	}
}
