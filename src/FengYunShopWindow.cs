/*
 * Shows the goods grid for one of two shop types and turns player clicks into network requests.
 * Clicking a toggle sets currToggle and asks the manager to request that type's list. The server
 * reply reaches initGoodsList, which drops it if its type no longer matches currToggle, then
 * rebuilds the grid and caches each cell's grid id, item id and price on its JiaZuCBGItemData.
 * Redeem clicks read those cached values to build a purchase request. ResetSoldItemState uses the
 * same cached values to mark the bought cell once the purchase reply arrives.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;

public class FengYunShopWindow : UIWindow
{
    /// <summary>
    /// Shop type values that are sent to the server and compared with shopType in replies.
    /// </summary>
    private const int TYPE_NORMAL = 1;
    private const int TYPE_SENIOR = 2;

    private FengYunShopWindowData data;
    /// <summary>
    /// Starts at TYPE_NORMAL, which matches the type 1 list the manager requests each time the
    /// window loads.
    /// </summary>
    public int currToggle = TYPE_NORMAL;

    public FengYunShopWindow()
    {
    }
    public override void Init(Window dat)
    {
        data = (FengYunShopWindowData)dat;
        // Every toggle gets the same handler, which tells them apart by GameObject name.
        for (int i = 0; i < data.toggles.Count; i++)
        {
            UIEventListener.Get(data.toggles[i]).onClick = OnClickToggles;
        }
        base.Init(data);
    }

    public void OnClickToggles(GameObject obj)
    {
        // If a toggle's name matches neither case, currToggle stays unchanged and the request
        // below fetches the current type again.
        switch (obj.name)
        {
            case "普通":
                currToggle = TYPE_NORMAL;
                break;
            case "高级":
                currToggle = TYPE_SENIOR;
                break;
        }

        FengYunShopWindowManager.GetInst().RequestShopInfo(currToggle);
    }

    public void initGoodsList(FengYunShopBack shopInfo)
    {
        // A reply for a type the player has since switched away from is ignored, so a late reply
        // cannot overwrite the list on screen.
        if (shopInfo == null || currToggle != shopInfo.shopType)
        {
            return;
        }

        // The manager's Close sets data to null, so a reply that arrives after closing stops here.
        if (data == null || data.honourPoint == null)
        {
            return;
        }

        data.honourPoint.text = shopInfo.honourPoint.ToString();

        // Only the normal shop shows the refresh control. Its label puts one of two localized day
        // words, chosen by refreshToday == 1, before the time. Its cost is stored on the manager
        // for the confirm prompt.
        if (currToggle == TYPE_NORMAL && shopInfo.shopType == TYPE_NORMAL)
        {
            data.refreshBtn.transform.parent.gameObject.SetActive(true);
            data.refreshTime.text = (shopInfo.refreshToday == 1 ? StringUtil.GetText("今天") : StringUtil.GetText("明天")) + shopInfo.refreshTime;
            FengYunShopWindowManager.GetInst().nextRefreshCost = shopInfo.refreshCost;
            UIEventListener.Get(data.refreshBtn).onClick = OnClickRefreshBtn;
        }
        else if (currToggle == TYPE_SENIOR && shopInfo.shopType == TYPE_SENIOR)
        {
            data.refreshBtn.transform.parent.gameObject.SetActive(false);
        }

        int goodsNumber = shopInfo.gridCount;
        // Old cells are destroyed before the rebuild. gridCount, not the length of info, sets how
        // many entries are read.
        data.goodsContainer.DestroyChildren();

        for (int i = 0; i < goodsNumber; i++)
        {
            GoodsInShopInfo goodsInShopInfo = shopInfo.info[i];
            Table_ItemContent item = TableManager.GetItemContent(goodsInShopInfo.itemID);
            // The cell is named after its grid id, but the icon button is named after the item id
            // so that OnClickItemIcon can parse it back.
            GameObject go = data.goodsContainer.AddItemToTable(goodsInShopInfo.gridID.ToString());
            JiaZuCBGItemData itemData = go.GetComponent<JiaZuCBGItemData>();
            itemData.itemBtnObj.name = goodsInShopInfo.itemID.ToString();
            itemData.nameLbl.text = string.Format("{0}{1}", item.GetItemColorBBCode(), item.name);
            itemData.itemCount.text = goodsInShopInfo.itemCount.ToString();
            IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYunShop, itemData.iconSpt, item.icon_id);

            int qualityIcon = item.GetEquipQualityIconId();
            IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYunShop, itemData.qualitySpt, qualityIcon);
            itemData.consumeCountLbl.text = goodsInShopInfo.price.ToString();

            // Sold state is handled only for the normal shop: when onSale is false, the cell shows
            // the redeemed marker and hides the redeem button.
            if (shopInfo.shopType == TYPE_NORMAL)
            {
                if (goodsInShopInfo.onSale == true)
                {
                    itemData.redeemedObj.SetActive(false);
                }
                else
                {
                    itemData.redeemedObj.SetActive(true);
                    itemData.redeemBtnObj.SetActive(false);
                }
            }
            // SendRedeemRequest reads these cached values back, and ResetSoldItemState matches
            // against them.
            itemData.cachedItemKey = goodsInShopInfo.gridID;
            itemData.cachedItemModeId = goodsInShopInfo.itemID;
            itemData.cachedNeetValue = goodsInShopInfo.price;
            UIEventListener.Get(itemData.redeemBtnObj).onClick = OnClickRedeemBtn;
            UIEventListener.Get(itemData.itemBtnObj).onClick = OnClickItemIcon;
        }
        data.goodsContainer.Reposition();
    }

    /// <summary>
    /// Applies a purchase reply. It updates the point total and, for the normal shop, marks as
    /// redeemed every cell whose cached grid id and item id both equal the reply's values.
    /// </summary>
    public void ResetSoldItemState(FengYunShopPurchaseBack info)
    {
        if (data == null || data.honourPoint == null)
        {
            return;
        }
        data.honourPoint.text = info.honourPoint.ToString();
        if (info.shopType == TYPE_NORMAL)
        {
            for (int i = 0; i < data.goodsContainer.mChildren.Count; i++)
            {
                JiaZuCBGItemData itemData = data.goodsContainer.mChildren[i].GetComponent<JiaZuCBGItemData>();
                if (itemData.cachedItemKey == info.gridId && itemData.cachedItemModeId == info.itemId)
                {
                    itemData.redeemedObj.SetActive(true);
                    itemData.redeemBtnObj.SetActive(false);
                }
            }
        }
    }

    private void OnClickRefreshBtn(GameObject obj)
    {
        // The prompt shows the cost that the last normal-shop initGoodsList stored on the manager.
        string text = StringUtil.GetText("是否确认消耗 {0}荣誉 进行刷新？", FengYunShopWindowManager.GetInst().nextRefreshCost);
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认刷新"), text, OnClickPanelEvent);
    }
    void OnClickPanelEvent(bool state, object data)
    {
        // Only a true state from the confirm window sends the refresh command.
        if (state == true)
        {
            RequestCommand refreshCommand = new RequestCommand();
            refreshCommand.add(100503);
            refreshCommand.add((byte)1);
            Net.VSendMessage(refreshCommand);
        }
    }

    private void OnClickRedeemBtn(GameObject obj)
    {
        // The redeem button sits two levels below the cell object that holds JiaZuCBGItemData.
        JiaZuCBGItemData jiaZuCBGItemData = obj.transform.parent.parent.GetComponent<JiaZuCBGItemData>();
        SendRedeemRequest(jiaZuCBGItemData);
    }

    private void OnClickItemIcon(GameObject obj)
    {
        // initGoodsList set the icon button's name to the item id, so parsing the name gives the
        // template id for the tips window.
        int templateId = int.Parse(obj.name);
        ItemTipsWindowManager.GetInstance.ShowItemTips(templateId);
    }

    /// <summary>
    /// Builds the purchase request from the current shop type as a byte, the cached grid id
    /// narrowed to a short, and the cached item id.
    /// </summary>
    private void SendRedeemRequest(JiaZuCBGItemData itemData)
    {
        RequestCommand requestCommand = new RequestCommand();
        requestCommand.add(100501);
        requestCommand.add((byte)currToggle);
        requestCommand.add((short)itemData.cachedItemKey);
        requestCommand.add(itemData.cachedItemModeId);
        Net.VSendMessage(requestCommand);
    }
}
