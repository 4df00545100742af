// Stand-in for NGUI: UILabel, a text widget. It keeps its text and style values; the stand-in's
// text dump shows the text.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	public string text = string.Empty;
	public Font trueTypeFont;
	public int fontSize = 20;
	public FontStyle fontStyle = FontStyle.Normal;
	public bool applyGradient;
	public int maxLineCount;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Left;
	// This game's addition: whether the label breaks lines itself.
	public bool CustomNewLine = true;

	// The label's size in pixels.
	public Vector2 pixelSize
	{
		get { return new Vector2(width, height); }
	}

	// The text as drawn (nothing when disabled or empty), on one line.
	public override string DumpInfo()
	{
		if (!enabled || string.IsNullOrEmpty(text))
		{
			return null;
		}
		return text.Replace("\r", "").Replace("\n", "\\n");
	}
}
