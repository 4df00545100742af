// Stand-in for NGUI: NGUITools, helpers on GameObjects of the UI.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	private static string clipboardText = string.Empty;

	// The system clipboard; the stand-in keeps the text itself.
	public static string clipboard
	{
		get { return clipboardText; }
		set { clipboardText = value; }
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
		{
			go.SetActive(state);
		}
	}

	// Shows or hides each child of go (go itself is left as it is).
	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
		{
			t.GetChild(i).gameObject.SetActive(state);
		}
	}

	// Puts go and everything under it on layer.
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		SetChildLayer(go.transform, layer);
	}

	// Puts everything under t (not t itself) on layer.
	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	// The first T on go or on one of its parents, or null.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
		{
			return null;
		}
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform t) where T : Component
	{
		for (; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}

	// Every T on go and under it, hidden ones included (also callable as go.FindInChildren<T>()).
	public static List<T> FindInChildren<T>(this GameObject go) where T : Component
	{
		return new List<T>(go.GetComponentsInChildren<T>(true));
	}

	public static Vector3 Round(Vector3 v)
	{
		v.x = Mathf.Round(v.x);
		v.y = Mathf.Round(v.y);
		v.z = Mathf.Round(v.z);
		return v;
	}

	// Destroys obj; a GameObject is first taken out of its parent.
	public static void Destroy(Object obj)
	{
		if (obj == null)
		{
			return;
		}
		GameObject go = obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
		}
		Object.Destroy(obj);
	}

	// Widgets under go would be redrawn; the stand-in draws nothing.
	public static void MarkParentAsChanged(GameObject go)
	{
	}

	// Plays clip on the listener's audio source (adding one if it has none).
	public static void PlaySound(AudioListener listener, AudioClip clip, float volume = 1f, float pitch = 1f, bool loop = false)
	{
		if (listener == null || clip == null)
		{
			return;
		}
		AudioSource source = listener.audio;
		if (source == null)
		{
			source = listener.gameObject.AddComponent<AudioSource>();
		}
		source.pitch = pitch;
		source.loop = loop;
		if (loop)
		{
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}
		else
		{
			source.PlayOneShot(clip, volume);
		}
	}
}
