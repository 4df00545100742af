// Stand-in for NGUI: UIPlayTween, plays the tweens of tweenTarget (its own GameObject if unset).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play(bool forward)
	{
		if (!enabled)
		{
			return;
		}
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		foreach (UITweener tween in target.GetComponents<UITweener>())
		{
			if (forward)
			{
				tween.PlayForward();
			}
			else
			{
				tween.PlayReverse();
			}
		}
	}
}
