using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// Another player as the server sends it for the look-other panel of the backpack (25006): who
/// the player is, the worn equipment and the attributes.
/// </summary>
public class LookOtherPlayerInfo
{
    public int roleId;
    public string name;
    public int level;
    public int occupation;
    public int battlePower;                             //战斗力
    public List<ItemInfo> equipList = new List<ItemInfo>();
    public List<PropInfo> propList = new List<PropInfo>();
}
