// Stand-in for NGUI: UIAtlas, a texture holding many named sprites. The stand-in keeps only the
// sprites' names and sizes, listed in `sprites` as "name:width:height" entries separated by
// commas (a view sets it, e.g. UIAtlas(sprites=icon_1:64:64,icon_2:32:32)).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public class SpriteData
	{
		public string name;
		public int width;
		public int height;
	}

	public string sprites = string.Empty;

	// The sprite of that name, or null.
	public SpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(sprites))
		{
			return null;
		}
		foreach (string entry in sprites.Split(','))
		{
			string[] parts = entry.Trim().Split(':');
			if (parts[0] != name)
			{
				continue;
			}
			SpriteData sprite = new SpriteData();
			sprite.name = name;
			if (parts.Length >= 3)
			{
				int.TryParse(parts[1], out sprite.width);
				int.TryParse(parts[2], out sprite.height);
			}
			return sprite;
		}
		return null;
	}

	public SpriteData GetSprites(string name)
	{
		return GetSprite(name);
	}
}
