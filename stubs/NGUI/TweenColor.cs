// Stand-in for NGUI: TweenColor, changes the color of the widget of its GameObject (or, without
// one, of every widget under it) from `from` to `to`.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		UIWidget[] widgets = Widgets(go);
		tween.from = widgets.Length > 0 ? widgets[0].color : Color.white;
		tween.to = color;
		tween.EndIfInstant();
		return tween;
	}

	protected override void Sample(float t)
	{
		Color c = Color.Lerp(from, to, t);
		foreach (UIWidget widget in Widgets(gameObject))
		{
			widget.color = c;
		}
	}

	// The widget of go, or every widget under it when go has none.
	internal static UIWidget[] Widgets(GameObject go)
	{
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null)
		{
			return new UIWidget[] { widget };
		}
		return go.GetComponentsInChildren<UIWidget>();
	}
}
