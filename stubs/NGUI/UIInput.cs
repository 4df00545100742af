// Stand-in for NGUI: UIInput, a text field. It keeps its value (shown on its label, if it has
// one); each change calls onChange. A new value goes through the validation (Integer keeps a
// whole number) and onValidate character by character, as if typed.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum Validation
	{
		None,
		Integer,
	}

	// Checks each typed character: returns the character to add, or '\0' to drop it.
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public UILabel label;
	public Validation validation = Validation.None;
	public OnValidate onValidate;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	private string text = string.Empty;

	public string value
	{
		get { return text; }
		set
		{
			string v = Validate(value ?? string.Empty);
			if (v == text)
			{
				return;
			}
			text = v;
			if (label != null)
			{
				label.text = text;
			}
			EventDelegate.Execute(onChange);
		}
	}

	private void Awake()
	{
		// The label is the input's own child label unless one was given.
		if (label == null)
		{
			label = GetComponentInChildren<UILabel>();
		}
	}

	// Keeps the characters that the validation and onValidate let through, one by one.
	private string Validate(string v)
	{
		StringBuilder sb = new StringBuilder();
		foreach (char ch in v)
		{
			char c = ch;
			if (validation == Validation.Integer && !((c >= '0' && c <= '9') || (c == '-' && sb.Length == 0)))
			{
				continue;
			}
			if (onValidate != null)
			{
				c = onValidate(sb.ToString(), sb.Length, c);
			}
			if (c != '\0')
			{
				sb.Append(c);
			}
		}
		return sb.ToString();
	}
}
