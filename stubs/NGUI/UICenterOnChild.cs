// Stand-in for NGUI: UICenterOnChild (with this game's additions: CurrIndex, beforeCenterFinished).
// CenterOn(index) centres the scroll view on that child at once: it becomes CurrIndex, then
// beforeCenterFinished(index) and onFinished are called.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback();
	public delegate void OnCenterIndexCallback(int index);

	public OnCenterCallback onFinished;
	public OnCenterIndexCallback beforeCenterFinished;
	private int currIndex;

	// The child centred last.
	public int CurrIndex
	{
		get { return currIndex; }
	}

	public void CenterOn(int index)
	{
		if (index < 0 || index >= transform.childCount)
		{
			return;
		}
		currIndex = index;
		if (beforeCenterFinished != null)
		{
			beforeCenterFinished(index);
		}
		if (onFinished != null)
		{
			onFinished();
		}
	}
}
