// Stand-in for NGUI: UITweener, the base of the tweens. While enabled it moves its value from
// `from` to `to` over `duration` seconds in Update (after `delay`), then, played once, disables
// itself and calls `callback`. Played in a loop it starts over at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
	}

	public delegate void CallBack();

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	// Called when a tween played once reaches its end.
	public CallBack callback;

	// 0 at `from`, 1 at `to`.
	private float factor;
	private bool forward = true;
	private bool delayStarted;
	private float delayLeft;

	/// <summary>
	/// Adds the tween to go (or takes the one it has) and starts it from the start over duration
	/// seconds: no delay, played once, no callback.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.style = Style.Once;
		tween.delay = 0f;
		tween.duration = duration;
		tween.callback = null;
		tween.factor = 0f;
		tween.forward = true;
		tween.delayStarted = false;
		tween.enabled = true;
		return tween;
	}

	// Plays from the current point towards `to`.
	public void PlayForward()
	{
		Play(true);
	}

	// Plays from the current point back towards `from`.
	public void PlayReverse()
	{
		Play(false);
	}

	// Goes back to the start of the current direction and shows that value.
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		delayStarted = false;
		Sample(factor);
	}

	private void Play(bool playForward)
	{
		forward = playForward;
		delayStarted = false;
		enabled = true;
	}

	protected virtual void Update()
	{
		float delta = Time.deltaTime;
		if (!delayStarted)
		{
			delayStarted = true;
			delayLeft = delay;
		}
		if (delayLeft > 0f)
		{
			delayLeft -= delta;
			if (delayLeft > 0f)
			{
				return;
			}
			delta = -delayLeft;
		}

		float step = duration > 0f ? delta / duration : 1f;
		factor += forward ? step : -step;

		if (style == Style.Loop)
		{
			factor = factor - Mathf.Floor(factor);
			Sample(factor);
			return;
		}

		bool finished = forward ? factor >= 1f : factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (finished)
		{
			enabled = false;
			if (callback != null)
			{
				callback();
			}
		}
	}

	// A tween without duration shows its end value at once and finishes (its Begin calls this once
	// from and to are set).
	protected void EndIfInstant()
	{
		if (duration <= 0f)
		{
			factor = 1f;
			Sample(1f);
			enabled = false;
			if (callback != null)
			{
				callback();
			}
		}
	}

	// Shows the value at this point of the way (0 = from, 1 = to).
	protected abstract void Sample(float t);
}
