using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

/// <summary>
/// Shows the tip of an item, a piece of equipment or a skill in the window made for it (the
/// equipment tip for equipment, ItemTipWindowManager for other items, SkillTipsWindowManager for
/// skills), and closes them all together.
/// </summary>
public class ItemTipsWindowManager
{
    private static ItemTipsWindowManager instance;

    public static ItemTipsWindowManager GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemTipsWindowManager();
            }
            return instance;
        }
    }

    public bool HasTipsOpen()
    {
        return ItemTipWindowManager.GetInstance().IsOpen || EquipTipsWindowManager.GetInstance().IsOpen || SkillTipsWindowManager.GetInstance().IsOpen;
    }

    public void CloseAllTips()
    {
        if (ItemTipWindowManager.GetInstance().IsOpen)
        {
            ItemTipWindowManager.GetInstance().Close();
        }
        if (EquipTipsWindowManager.GetInstance().IsOpen)
        {
            EquipTipsWindowManager.GetInstance().Close();
        }
        if (SkillTipsWindowManager.GetInstance().IsOpen)
        {
            SkillTipsWindowManager.GetInstance().Close();
        }
    }

    /// <summary>
    /// The tip of an item model as the item table gives it.
    /// </summary>
    public void ShowItemTips(int modelId)
    {
        ShowTips(new ItemInfo(modelId));
    }

    public void ShowItemTips(uint modelId)
    {
        ShowItemTips((int)modelId);
    }

    /// <summary>
    /// An item another player linked in chat; what the tip shows is its model.
    /// </summary>
    public void ShowPlayerItemTips(int roleId, string indexId, int modelId)
    {
        ShowItemTips(modelId);
    }

    /// <summary>
    /// An item of the player's own, by its position in the backpack or on the body.
    /// </summary>
    public void ShowPlayerSelfItemTips(short itemPos)
    {
        ShowTips(PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(itemPos));
    }

    /// <summary>
    /// An item of the player's own, by its id; compareInfo is not used.
    /// </summary>
    public void ShowPlayerSelfItemTips(string indexId, ItemInfo compareInfo = null)
    {
        ShowTips(PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByUuid(indexId));
    }

    public void ShowRewardGoodTips(int goodsId)
    {
        ItemTipWindowManager.GetInstance().ShowRewardGoodTips(goodsId);
    }

    public void ShowSkillTips(int skillId)
    {
        CloseAllTips();
        SkillTipsWindowManager.GetInstance().Open(skillId);
    }

    /// <summary>
    /// An escort goods tip with its price.
    /// </summary>
    public void ShowYunBiaoItemTips(int modelId, int price)
    {
        ItemTipWindowManager.GetInstance().ShowYunBiaoItemTips(new ItemInfo(modelId), price);
    }

    public void ShowYunBiaoItemTips(uint modelId, int price)
    {
        ShowYunBiaoItemTips((int)modelId, price);
    }

    private void ShowTips(ItemInfo info)
    {
        if (info == null)
        {
            return;
        }
        if (info.ItemType == (int)ItemType.OUTFIT)
        {
            EquipTipsWindowManager.GetInstance().ShowEquipTips(info);
        }
        else
        {
            ItemTipWindowManager.GetInstance().ShowItemTips(info);
        }
    }
}
