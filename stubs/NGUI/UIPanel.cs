// Stand-in for NGUI: UIPanel, draws the widgets under it in one batch. depth, the clip region and
// the render queue settings are plain values; nothing is clipped.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue
	{
		Automatic,
		StartAt,
	}

	public int depth;
	// Centre x, centre y, width, height.
	public Vector4 baseClipRegion;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
}
