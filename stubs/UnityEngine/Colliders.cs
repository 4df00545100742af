// Stands in for the Unity engine: colliders, the shapes that the stand-in's Physics casts rays at.
namespace UnityEngine
{
	public class Collider : Behaviour
	{
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}
}
