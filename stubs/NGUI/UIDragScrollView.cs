// Stand-in for NGUI: UIDragScrollView, passes drags on its GameObject to scrollView.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	private void OnDrag(Vector2 delta)
	{
		if (scrollView != null)
		{
			scrollView.Drag();
		}
	}
}
