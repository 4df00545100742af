// Stand-in for NGUI: TweenRotation, turns its GameObject (local Euler angles) from `from` to `to`.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = Begin<TweenRotation>(go, duration);
		tween.from = go.transform.localEulerAngles;
		tween.to = rot.eulerAngles;
		tween.EndIfInstant();
		return tween;
	}

	protected override void Sample(float t)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, t));
	}
}
