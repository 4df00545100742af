// Stands in for the Unity engine: UnityEngine.Bounds, an axis-aligned box.
namespace UnityEngine
{
	public struct Bounds
	{
		private Vector3 boxCenter;
		private Vector3 boxExtents;

		public Bounds(Vector3 center, Vector3 size)
		{
			boxCenter = center;
			boxExtents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return boxCenter; }
			set { boxCenter = value; }
		}

		public Vector3 size
		{
			get { return boxExtents * 2f; }
			set { boxExtents = value * 0.5f; }
		}

		public Vector3 min
		{
			get { return boxCenter - boxExtents; }
		}

		public Vector3 max
		{
			get { return boxCenter + boxExtents; }
		}

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			boxExtents = (max - min) * 0.5f;
			boxCenter = min + boxExtents;
		}

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			SetMinMax(new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z)),
				new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z)));
		}

		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
		}
	}
}
