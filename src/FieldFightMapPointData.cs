using UnityEngine;

/// <summary>
/// One stronghold point of the field fight map: its map and the tile it transfers to (set in the
/// view), and the label of its map name and state.
/// </summary>
public class FieldFightMapPointData : MonoBehaviour
{
    public int mapId;
    public int x;
    public int y;
    public UILabel nameLbl;
}
