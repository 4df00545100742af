// Stand-in for NGUI: UIRoot, the top of the UI. The stand-in's screen needs no scaling.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	// How many UI units one screen pixel is.
	public float pixelSizeAdjustment
	{
		get { return 1f; }
	}
}
