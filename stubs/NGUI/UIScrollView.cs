// Stand-in for NGUI: UIScrollView, a clipped area whose content is dragged. The stand-in keeps the
// scroll position on its scroll bars; nothing is clipped.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;

	// Back to the start.
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, true);
	}

	// x and y run from 0 (start) to 1 (end).
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (!updateScrollbars)
		{
			return;
		}
		if (horizontalScrollBar != null)
		{
			horizontalScrollBar.value = x;
		}
		if (verticalScrollBar != null)
		{
			verticalScrollBar.value = y;
		}
	}

	// A turn of the mouse wheel: delta moves the vertical bar by a tenth per unit (up for positive).
	public void Scroll(float delta)
	{
		if (verticalScrollBar != null)
		{
			verticalScrollBar.value = verticalScrollBar.value - delta * 0.1f;
		}
	}

	// A drag on the content; the stand-in moves nothing.
	public void Drag()
	{
	}
}
