// Stand-in for NGUI: UITexture, a widget that shows a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	// Takes the texture's own size.
	public void MakePixelPerfect()
	{
		if (mainTexture != null)
		{
			SetDimensions(mainTexture.width, mainTexture.height);
		}
	}
}
