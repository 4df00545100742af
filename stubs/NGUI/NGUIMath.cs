// Stand-in for NGUI: NGUIMath. Widget bounds come from the widgets' width, height and pivot.
using UnityEngine;

public static class NGUIMath
{
	// 0xRRGGBBAA to a color.
	public static Color IntToColor(int val)
	{
		float inv = 1f / 255f;
		Color c = Color.black;
		c.r = inv * ((val >> 24) & 0xFF);
		c.g = inv * ((val >> 16) & 0xFF);
		c.b = inv * ((val >> 8) & 0xFF);
		c.a = inv * (val & 0xFF);
		return c;
	}

	// The box around the active widgets on and under t (hidden ones too with considerInactive), in
	// t's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform t, bool considerInactive = false)
	{
		return CalculateBounds(t, t, considerInactive);
	}

	// The box around the active widgets on and under t, in world space.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform t)
	{
		return CalculateBounds(t, null, false);
	}

	private static Bounds CalculateBounds(Transform t, Transform space, bool considerInactive)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>(considerInactive);
		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in widgets)
		{
			if (!w.enabled && !considerInactive)
			{
				continue;
			}
			foreach (Vector3 corner in Corners(w))
			{
				Vector3 world = w.transform.TransformPoint(corner);
				Vector3 p = space != null ? space.InverseTransformPoint(world) : world;
				if (!any)
				{
					b = new Bounds(p, Vector3.zero);
					any = true;
				}
				else
				{
					b.Encapsulate(p);
				}
			}
		}
		return b;
	}

	// The widget's corners in its own space, by its pivot.
	private static Vector3[] Corners(UIWidget w)
	{
		float x0;
		float y0;
		switch (w.pivot)
		{
			case UIWidget.Pivot.Left:
				x0 = 0f;
				y0 = -w.height * 0.5f;
				break;
			case UIWidget.Pivot.BottomLeft:
				x0 = 0f;
				y0 = 0f;
				break;
			default:
				x0 = -w.width * 0.5f;
				y0 = -w.height * 0.5f;
				break;
		}
		return new Vector3[]
		{
			new Vector3(x0, y0, 0f),
			new Vector3(x0 + w.width, y0 + w.height, 0f),
		};
	}
}
