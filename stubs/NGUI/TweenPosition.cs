// Stand-in for NGUI: TweenPosition, moves its GameObject's local (or, with worldSpace, world)
// position from `from` to `to`.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	private Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set
		{
			if (worldSpace)
			{
				transform.position = value;
			}
			else
			{
				transform.localPosition = value;
			}
		}
	}

	// Moves go from where it is to pos (local) over duration seconds.
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.worldSpace = false;
		tween.from = tween.value;
		tween.to = pos;
		tween.EndIfInstant();
		return tween;
	}

	// Moves go from `from` to `to` (local) over duration seconds, then calls callback.
	public static TweenPosition Begin(GameObject go, float duration, Vector3 from, Vector3 to, CallBack callback)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.worldSpace = false;
		tween.from = from;
		tween.to = to;
		tween.callback = callback;
		tween.value = from;
		tween.EndIfInstant();
		return tween;
	}

	protected override void Sample(float t)
	{
		value = Vector3.Lerp(from, to, t);
	}
}
