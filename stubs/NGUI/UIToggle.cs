// Stand-in for NGUI: UIToggle, a check box. A click flips its value; each change shows or hides
// activeSprite (its alpha), sets current to the toggle and calls onChange. Toggles of one group
// (not 0) are a radio group: switching one on switches the others off, and a click on the one
// that is on leaves it on. A disabled toggle ignores clicks.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	// The toggle whose onChange is running.
	public static UIToggle current;

	private static readonly List<UIToggle> all = new List<UIToggle>();

	// The radio group; 0 is none.
	public int group;
	// The check mark.
	public UIWidget activeSprite;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private bool isChecked;

	public bool value
	{
		get { return isChecked; }
		set
		{
			if (isChecked == value)
			{
				return;
			}
			isChecked = value;
			if (isChecked && group != 0)
			{
				foreach (UIToggle other in all.ToArray())
				{
					if (other != this && other.group == group)
					{
						other.value = false;
					}
				}
			}
			if (activeSprite != null)
			{
				activeSprite.alpha = isChecked ? 1f : 0f;
			}
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	private void Awake()
	{
		all.Add(this);
	}

	private void OnDestroy()
	{
		all.Remove(this);
	}

	private void OnClick()
	{
		if (enabled && (group == 0 || !value))
		{
			value = !value;
		}
	}
}
