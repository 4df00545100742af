// Stand-in for NGUI: UICamera, the camera that sends the UI's input events. The first enabled
// UICamera is the main one; it is also the one whose event runs (the stand-in has one pointer).
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	private static readonly List<UICamera> list = new List<UICamera>();

	// The touch (or mouse button, -1 for the left) of the current event.
	public static int currentTouchID = -1;

	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera cam in list)
			{
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
				{
					return cam.GetComponent<Camera>();
				}
			}
			return null;
		}
	}

	// The camera of the current event.
	public static Camera currentCamera
	{
		get { return mainCamera; }
	}

	private void Awake()
	{
		list.Add(this);
	}

	private void OnDestroy()
	{
		list.Remove(this);
	}
}
