// Stand-in for NGUI: UIToggle, a check box. A click flips its value; each change shows or hides
// activeSprite (its alpha), sets current to the toggle and calls onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	// The toggle whose onChange is running.
	public static UIToggle current;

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

	private void OnClick()
	{
		value = !value;
	}
}
