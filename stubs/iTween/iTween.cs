// Stand-in for the iTween animation library. MoveTo adds an iTween to the GameObject that moves
// its (world) position to the target over the given seconds in Update, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutExpo,
	}

	private Vector3 from;
	private Vector3 to;
	private float time;
	private float elapsed;
	private EaseType easeType = EaseType.easeOutExpo;

	// Name, value, name, value ... into a table for the Hashtable forms.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	// Moves target to position over time seconds.
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	// Reads "position" (Vector3), "time" (seconds) and "easeType" (EaseType) from args.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		// A new move replaces the one running on target.
		foreach (iTween running in target.GetComponents<iTween>())
		{
			running.enabled = false;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = args.Contains("position") ? (Vector3)args["position"] : tween.from;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		if (args.Contains("easeType"))
		{
			tween.easeType = (EaseType)args["easeType"];
		}
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		transform.position = Vector3.Lerp(from, to, Ease(t));
		if (t >= 1f)
		{
			Destroy(this);
		}
	}

	private float Ease(float t)
	{
		switch (easeType)
		{
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default:
				return t;
		}
	}
}
