// Stand-in for NGUI: UIWidget, the base of every drawn element (label, sprite, texture).
// Size, depth, pivot and color are plain values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Left,
		Center,
		BottomLeft,
	}

	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// The nearest widget or panel above this one, or null.
	public MonoBehaviour parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIWidget widget = t.GetComponent<UIWidget>();
				if (widget != null)
				{
					return widget;
				}
				UIPanel panel = t.GetComponent<UIPanel>();
				if (panel != null)
				{
					return panel;
				}
			}
			return null;
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
