// Stands in for the Unity engine: renderers and cloth (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Behaviour
	{
		private Material[] mats = new Material[0];

		public Material material
		{
			get
			{
				if (mats.Length == 0)
					mats = new[] { new Material((Shader)null) };
				return mats[0];
			}
			set { mats = new[] { value }; }
		}

		public Material[] sharedMaterials
		{
			get { return mats; }
			set { mats = value ?? new Material[0]; }
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
	}

	public class SkinnedCloth : Behaviour
	{
		public float worldAccelerationScale { get; set; } = 1f;
	}
}
