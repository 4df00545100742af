// Stand-in for NGUI: TweenAlpha, fades the widget of its GameObject (or, without one, every widget
// under it) from alpha `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	private float value
	{
		get
		{
			UIWidget[] widgets = TweenColor.Widgets(gameObject);
			return widgets.Length > 0 ? widgets[0].alpha : 1f;
		}
		set
		{
			foreach (UIWidget widget in TweenColor.Widgets(gameObject))
			{
				widget.alpha = value;
			}
		}
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		tween.EndIfInstant();
		return tween;
	}

	protected override void Sample(float t)
	{
		value = Mathf.Lerp(from, to, t);
	}
}
