// Stands in for the Unity engine: the UnityEngine.Rendering namespace, which src names in a using line.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off = 0,
		On = 1,
	}
}
