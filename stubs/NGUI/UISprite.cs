// Stand-in for NGUI: UISprite, a widget that shows one sprite of an atlas. It keeps the sprite's
// name; the stand-in's text dump shows it.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;
	public float fillAmount = 1f;

	// Takes the sprite's own size from the atlas.
	public void MakePixelPerfect()
	{
		if (atlas == null)
		{
			return;
		}
		UIAtlas.SpriteData sprite = atlas.GetSprite(spriteName);
		if (sprite != null)
		{
			SetDimensions(sprite.width, sprite.height);
		}
	}

	// The sprite's name (nothing when disabled or unset).
	public override string DumpInfo()
	{
		if (!enabled || string.IsNullOrEmpty(spriteName))
		{
			return null;
		}
		return spriteName;
	}
}
