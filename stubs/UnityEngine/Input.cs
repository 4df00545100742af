// Stands in for the Unity engine: UnityEngine.Input. No keyboard, mouse or touch: nothing is ever pressed.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static int touchCount
		{
			get { return 0; }
		}

		/// <summary>There are no touches, so every index is out of range.</summary>
		public static Touch GetTouch(int index)
		{
			throw new System.ArgumentOutOfRangeException("index", "Index out of bounds.");
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}
	}
}
