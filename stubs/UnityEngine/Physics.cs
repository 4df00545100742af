// Stands in for the Unity engine: UnityEngine.Physics. The physics world is the enabled colliders
// of the active GameObjects: a ray hits a BoxCollider's box or a SphereCollider's sphere (in the
// collider's own space, so position, rotation and scale count) on a layer that the mask holds.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity, -1);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, -1);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(ray, distance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			return RaycastAll(ray, float.PositiveInfinity, -1);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			return RaycastAll(ray, distance, -1);
		}

		/// <summary>Every collider the ray meets within distance, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Runtime.AllGameObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float t;
					if (c.enabled && Intersect(c, ray, out t) && t <= distance)
						hits.Add(new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t });
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		// The ray in the collider's space keeps its parameter, so t is the world distance.
		private static bool Intersect(Collider c, Ray ray, out float t)
		{
			Transform tr = c.transform;
			Vector3 o = tr.InverseTransformPoint(ray.origin);
			Vector3 d = tr.InverseTransformPoint(ray.origin + ray.direction) - o;
			BoxCollider box = c as BoxCollider;
			if (box != null)
				return IntersectBox(o, d, box.center - box.size * 0.5f, box.center + box.size * 0.5f, out t);
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
				return IntersectSphere(o - sphere.center, d, sphere.radius, out t);
			t = 0f;
			return false;
		}

		private static bool IntersectBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
		{
			float near = 0f, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i])
					{
						t = 0f;
						return false;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			t = near;
			return near <= far;
		}

		private static bool IntersectSphere(Vector3 o, Vector3 d, float r, out float t)
		{
			float a = Vector3.Dot(d, d), b = 2f * Vector3.Dot(o, d), k = Vector3.Dot(o, o) - r * r;
			float disc = b * b - 4f * a * k;
			t = 0f;
			if (a == 0f || disc < 0f)
				return false;
			float sq = (float)System.Math.Sqrt(disc);
			float t1 = (-b - sq) / (2f * a), t2 = (-b + sq) / (2f * a);
			t = t1 >= 0f ? t1 : t2;
			return t >= 0f;
		}
	}
}
