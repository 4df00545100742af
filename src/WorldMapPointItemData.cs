using UnityEngine;

/// <summary>
/// One map of the world map: the map it stands for, its name and level labels, the mark of the
/// player's own map and the selection tip.
/// </summary>
public class WorldMapPointItemData : MonoBehaviour
{
    public int mapId;
    public UILabel mapName;
    public UILabel mapLevel;
    public GameObject mySelfPoint;
    public GameObject tipSelect;
}
