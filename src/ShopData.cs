using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// The NPC shop open now (25001): the NPC, its shop type, its goods by group id, and the items
/// the player sold that can be bought back. The reply is read into a fresh ShopData and copied
/// into the one of GetInstance.
/// </summary>
public class ShopData
{
    private static ShopData instance;

    public int npcID;
    public byte npcType;
    public Dictionary<int, itemGroupVo> zItem = new Dictionary<int, itemGroupVo>();
    public List<ItemInfo> goBackItemList = new List<ItemInfo>();

    public static ShopData GetInstance()
    {
        if (instance == null)
        {
            instance = new ShopData();
        }
        return instance;
    }
}
