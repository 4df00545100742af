// Stand-in for NGUI: UIScrollBar (with this game's addition: onScrollLast). value runs from 0
// (start) to 1 (end); reaching the end while CanCallBack is set clears CanCallBack and calls
// onScrollLast once.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public delegate void VoidDelegate();

	public bool CanCallBack;
	public VoidDelegate onScrollLast;
	private float scrollValue;

	public float value
	{
		get { return scrollValue; }
		set
		{
			scrollValue = Mathf.Clamp01(value);
			if (scrollValue >= 1f && CanCallBack && onScrollLast != null)
			{
				CanCallBack = false;
				onScrollLast();
			}
		}
	}
}
