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

		/// <summary>How many materials the renderer has (a view sets it), each a blank one.</summary>
		public int materialCount
		{
			get { return mats.Length; }
			set
			{
				mats = new Material[value];
				for (int i = 0; i < value; i++)
					mats[i] = new Material((Shader)null);
			}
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
