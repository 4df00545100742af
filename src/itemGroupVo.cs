using System.Collections.Generic;

/// <summary>
/// One goods group (tab) of an NPC shop: its goods by item id.
/// </summary>
public class itemGroupVo
{
    public Dictionary<int, itemVo> itemList = new Dictionary<int, itemVo>();
}
