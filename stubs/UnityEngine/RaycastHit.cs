// Stands in for the Unity engine: UnityEngine.RaycastHit, what a ray of the stand-in's Physics met.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }

		public Transform transform
		{
			get { return collider == null ? null : collider.transform; }
		}
	}
}
