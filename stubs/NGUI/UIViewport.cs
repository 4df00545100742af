// Stand-in for NGUI: UIViewport, fits a camera's view to a part of the UI seen by sourceCamera.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
}
