using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Kept on an atlas prefab: Awake readies the atlas for use, handing it the sprite list kept
    /// here when it has none of its own. IconManager calls it again after loading the prefab.
    /// </summary>
    public class UIAtlasObject : MonoBehaviour
    {
        public string sprites = string.Empty;

        public void Awake()
        {
            UIAtlas atlas = GetComponent<UIAtlas>();
            if (atlas != null && string.IsNullOrEmpty(atlas.sprites))
            {
                atlas.sprites = sprites;
            }
        }
    }
}
