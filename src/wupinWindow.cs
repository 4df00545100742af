/*
 * Item picker. On Start it clears the item table and adds one cell per goods entry returned for
 * arguments 101 and 599; clicking a cell stores its item in selectItemInfo.
 */
using UnityEngine;
using ZLib;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;

public class WuPinWindow : MonoBehaviour
{

    public ItemInfo selectItemInfo = null;
    private WuPinWindowData windowData;
	// Use this for initialization
    void Start()
    {
        this.windowData = this.transform.GetComponent<WuPinWindowData>();
        this.windowData.itemList.DestroyChildren();
        List<ItemInfo> itemInfoList = PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599);
        for (int i = 0; i < itemInfoList.Count; i++ )
        {
            GameObject item = this.windowData.itemList.AddItemToTable(string.Empty);

            itemSprite iSprite = item.GetComponent<itemSprite>();
            ItemInfo itemInfo = itemInfoList [i];
            iSprite.SetItemInfo(itemInfo, true, false, false);
            // Added with +=, but every cell is new after DestroyChildren, so handlers do not
            // stack.
            UIEventListener.Get(item).onClick += new UIEventListener.VoidDelegate(this.itemOnClick);
        }
    }
    private void itemOnClick(GameObject go)
    {
        this.selectItemInfo = go.GetComponent<itemSprite>().itemInfo;
    }
    /// <summary>
    /// Adds the offset to every child panel's depth, so depth 2 with offset 10 becomes 12. Calling
    /// it twice adds the offset twice.
    /// </summary>
    public void setDepth(int nUIdepth)
    {
        List<UIPanel> panels = this.gameObject.FindInChildren<UIPanel>();
        if (panels != null)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                panels[i].depth += nUIdepth;
            }
        }
    }

}
