// Stand-in for NGUI: NGUIText, the text layout helpers; only the alignment values are used.
public static class NGUIText
{
	public enum Alignment
	{
		Left,
		Center,
	}
}
