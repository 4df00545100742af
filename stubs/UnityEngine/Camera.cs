// Stands in for the Unity engine: UnityEngine.Camera. Nothing renders; WorldToScreenPoint and
// ScreenPointToRay use a simple consistent perspective projection onto the Screen size, or for an
// orthographic camera (the UI's) a parallel one, orthographicSize world units from the middle to
// the top of the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private static Camera current;

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public float[] layerCullDistances { get; set; } = new float[32];

		/// <summary>The first enabled camera tagged "MainCamera" in the scene.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		public static void SetupCurrent(Camera cur)
		{
			current = cur;
		}

		private float Aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>Half the height of the view at that distance in front of the camera.</summary>
		private float HalfHeight(float distance)
		{
			if (orthographic)
				return orthographicSize;
			return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeight(v.z);
			if (halfH == 0f)
				halfH = 1E-06f;
			float halfW = halfH * Aspect;
			return new Vector3((v.x / halfW + 1f) * 0.5f * Screen.width, (v.y / halfH + 1f) * 0.5f * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeight(position.z);
			float halfW = halfH * Aspect;
			var v = new Vector3((position.x / Screen.width * 2f - 1f) * halfW, (position.y / Screen.height * 2f - 1f) * halfH, position.z);
			return transform.position + transform.rotation * v;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(ViewportToScreenPoint(position));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}
}
