using UnityEngine;

/// <summary>
/// One point of the map window: its icon, name and name background, and the tile and map a
/// click paths to.
/// </summary>
public class MapPointItemData : MonoBehaviour
{
    public UISprite pointPosSpt;
    public UISprite bgSprite;
    public UILabel nameLbl;
    public int pos_x;
    public int pos_y;
    public int mapId;
}
