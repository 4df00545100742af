/*
 * Drives a two-tab window, a VIP panel and a diamond-purchase panel, forwarding button clicks to
 * the VipWindowManager singleton, while its public Open and Set methods take data and fill the UI.
 * The VIP tab holds one plate per level, marks plates up to the player's level as active, and when
 * the centered plate changes it asks the manager for that level's table row and gift state to fill
 * privilege rows, gift items and the gift purchase button. The diamond tab fills its goods rows on
 * the first update tick that finds the table populated, then refreshes the first-purchase bonus
 * display. IsShowVipPanel keeps the two toggles and containers mutually exclusive.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using ZLib;

public class VipWindow : UIWindow
{
    public VipWindowData windowData;
    /// <summary>
    /// Cached in Init and used by every handler, so Init must run before any listener fires.
    /// </summary>
    private VipWindowManager _windowManager;
    /// <summary>
    /// Stored by OpenDiamondGoodsPanel and read by position against the goods table's children in
    /// SetDiamondGoodsInfo.
    /// </summary>
    private List<DiamondGoodInfo> _diamondGoodInfos;

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();

        UIEventListener.Get(windowData.vipToggleButton.gameObject).onClick += OnOpenVipPanel;
        UIEventListener.Get(windowData.purchaseDiamondToggleButton.gameObject).onClick += OnOpenPurchaseDiamondPanel;
        UIEventListener.Get(windowData.closeButton).onClick += OnClosePanel;

        // Assigned rather than added, so it replaces any earlier finish handler; each time
        // centering finishes, the centered plate becomes the selected level.
        windowData.vipPanel.vipPlatesCenter.onFinished = OnSelectedVipPlate;
        UIEventListener.Get(windowData.vipPanel.purchaseVipGiftButton).onClick += OnPurchaseVipGift;
    }

    void OnClosePanel(GameObject go)
    {
        Close(true);
    }

    void OnOpenPurchaseDiamondPanel(GameObject go)
    {
        if (windowData == null || windowData.vipToggleButton == null || windowData.diamondGoodsPanel == null
            || windowData.diamondGoodsPanel.bar == null)
        {
            return;
        }
        windowData.vipToggleButton.value = true;
        _windowManager.OpenPurchaseDiamondPanel();
        // Scrollbar is returned to the top after the manager switches panels.
        windowData.diamondGoodsPanel.bar.value = 0;
    }

    private void OnOpenVipPanel(GameObject go)
    {
        _windowManager.OpenVipPanel();
        if (windowData != null && windowData.vipPanel != null && windowData.vipPanel.bar != null)
        {
            windowData.vipPanel.bar.value = 0;
        }
    }

    private void OnPurchaseVipGift(GameObject go)
    {
        // Buys the gift of the level last chosen through OnSelectedVipPlate.
        _windowManager.purchaseVipGift(_windowManager.selectedVipLevel);
    }

    public override void Close(bool byuser)
    {
        // Manager is closed before the base window so its state is released first.
        _windowManager.Close();
        base.Close(byuser);
    }

    public override void Init(Window data)
    {
        windowData = (VipWindowData)data;
        _windowManager = VipWindowManager.GetInstance();

        // 修复商品列表排列错位的BUG
        windowData.diamondGoodsPanel.diamondGoodsTable.Reposition();
        // Reposition runs before base.Init so the goods table layout is rebuilt as the window
        // opens.
        base.Init();
    }

    public void SetVipLevel(int vipLevel)
    {
        UITable table = windowData.vipPanel.vipPlatesTable;

        // Plate at index i is active when i+1 <= vipLevel; with vipLevel 3 the first three plates
        // light up and the rest are dimmed.
        for (int i = 0; i < table.mChildren.Count; i++)
        {
            GameObject child = table.mChildren[i].gameObject;
            VipPlateData vipData = child.GetComponent<VipPlateData>();
            bool isActivate = i+1 <= vipLevel ? true : false;
            vipData.IsActivate(isActivate);
        }
    }

    public void SetVipLevelCount(int vipLevelCount)
    {
        if (windowData == null)
        {
            return;
        }

        // Old plates are destroyed first so repeated calls never stack duplicates.
        windowData.vipPanel.vipPlatesTable.DestroyChildren();
        for (int i = 0; i < vipLevelCount; i++)
        {
            // Indexes below 10 get a leading zero, giving names "00" to "09", then "10" onward;
            // each plate then stores its one-based level.
            string itemName = i < 10 ? string.Format("0{0}", i) : i.ToString();
            GameObject newGo = windowData.vipPanel.vipPlatesTable.AddItemToTable(itemName);
            VipPlateData vipData = newGo.GetComponent<VipPlateData>();
            vipData.VipLevel = (i + 1);
        }
    }

    public void SetTargetVipInfo(Table_VipModeContent vipContent, bool isPurchasedGift)
    {
        if (windowData == null || windowData.vipPanel == null)
        {
            return;
        }

        // Level 0 is never shown as active, even though every player level is at least 0.
        bool isActivate = vipContent.level <= _windowManager.vipInfo.vipLevel && vipContent.level != 0 ? true : false;
        windowData.vipPanel.isOpenLabel.text = isActivate ? StringUtil.GetText("[ffdc73]已激活") : StringUtil.GetText("[ffdc73]未激活");

        SetVipDescriptions(vipContent.priviledgeIdsList, vipContent.level);
        SetVipGifts(vipContent.outItems);

        // The gift area is hidden for levels not yet reached, so the purchase controls below are
        // only set for active levels.
        if (isActivate == false)
        {
            windowData.vipPanel.purchaseVipGiftPanel.SetActive(false);
            return;
        }
        windowData.vipPanel.purchaseVipGiftPanel.SetActive(true);
        // Unbought gifts show their cost and a buy button; bought ones hide the cost and show the
        // purchased button instead.
        if (isPurchasedGift == false)
        {
            windowData.vipGiftCostObject.SetActive(true);
            windowData.vipGiftCostLabel.text = vipContent.giftCost.ToString();
            windowData.vipPanel.purchaseVipGiftButton.SetActive(true);
            windowData.vipPanel.purchasedVipGiftButton.SetActive(false);
        }
        else
        {
            windowData.vipGiftCostObject.SetActive(false);
            windowData.vipPanel.purchaseVipGiftButton.SetActive(false);
            windowData.vipPanel.purchasedVipGiftButton.SetActive(true);
        }
    }

    private void SetVipGifts(List<MelroLix.ARpg.GameInfo.ItemInfo> list)
    {
        // Old gift items are cleared, then one item per entry is added with its model id and
        // count.
        windowData.vipPanel.vipGiftTable.DestroyChildren();
        for (int i = 0; i < list.Count; i++)
        {
            var itemInfo = list[i];
            GameObject newGo = windowData.vipPanel.vipGiftTable.AddItemToTable(i.ToString());
            SetItemInfo(newGo, itemInfo.ModelID, itemInfo.ItemNum);
        }
    }

    private void SetItemInfo(GameObject go, int id, int itemCount = 1)
    {
        itemSprite sprite = go.GetComponent<itemSprite>();
        if (sprite == null)
        {
            return;
        }
        // A fresh ItemInfo is built from the id so the icon shows the given count.
        MelroLix.ARpg.GameInfo.ItemInfo item = new MelroLix.ARpg.GameInfo.ItemInfo(id);
        item.ItemNum = itemCount;
        sprite.SetItemInfo(item, false, false, true);
    }

    private void SetVipDescriptions(List<int> list, int vipLevel)
    {
        windowData.vipPanel.vipDescriptionTable.DestroyChildren();
        // 将除了VIP1以为的VIP等级特权数置于列表的最上方
        if (vipLevel > 1)
        {
            // For levels above 1, row 1 is a summary line pointing to the level below, so table
            // privileges start at row 2.
            string text = StringUtil.GetText("包含贵族{0}级的所有特权", vipLevel - 1);
            AddPriviledgeMessage(1, text);
        }

        for (int i = 0; i < list.Count; i++)
        {
            int priviledgeId = list[i];
            Table_PrivilegeModeContent priviledge = TableManager.GetVipPriviledge(priviledgeId);
            // Missing privileges are skipped without renumbering, so the row number stays tied to
            // the list position and a gap can appear.
            if (priviledge == null)
            {
                continue;
            }

            // With vipLevel 3 the first privilege gets row 2; with vipLevel 1 it gets row 1.
            int index = vipLevel > 1 ? i + 2 : i + 1;
            AddPriviledgeMessage(index, priviledge.desc_18);
        }

        // 重置表格滚动条到初始位置
        UIScrollView scrollView = windowData.vipPanel.vipDescriptionTable.gameObject.GetComponent<UIScrollView>();
        // Needs a UIScrollView with a vertical scrollbar on the description table's object.
        scrollView.verticalScrollBar.gameObject.GetComponent<UIScrollBar>().value = 0;
    }

    private void AddPriviledgeMessage(int index, string text)
    {
        GameObject itemObject = windowData.vipPanel.vipDescriptionTable.AddItemToTable(index.ToString());
        // Each row prefab must have child labels with these exact names.
        UILabel priviledgeIndex = itemObject.GetChildByName("序号", true).GetComponent<UILabel>();
        UILabel descriptionLabel = itemObject.GetChildByName("说明", true).GetComponent<UILabel>();
        priviledgeIndex.text = index.ToString();
        descriptionLabel.text = text;
    }

    public void SetVipExp(float percent, int currentExp, int totalExp, int needDiamonds, int nextVipLevel)
    {
        windowData.vipExpPanel.vipExpBar.value = percent;
        // At 26 the diamonds-needed group is hidden and the max-level tip shown instead.
        if (nextVipLevel == 26)
        {
            windowData.vipExpPanel.needDiamondsToNextVipLevel.transform.parent.gameObject.SetActive(false);
            windowData.vipExpPanel.vipMaxLevelTipsLabel.gameObject.SetActive(true);
        }
        else
        {
            windowData.vipExpPanel.vipMaxLevelTipsLabel.gameObject.SetActive(false);
            windowData.vipExpPanel.needDiamondsToNextVipLevel.transform.parent.gameObject.SetActive(true);
            windowData.vipExpPanel.needDiamondsToNextVipLevel.text = needDiamonds.ToString();
            windowData.vipExpPanel.nextVipLevelLabel.text = nextVipLevel.ToString();
        }


        // Progress text shows raw numbers, e.g. "150/300", independent of the percent given to the
        // bar.
        windowData.vipExpPanel.vipExpPercent.text = string.Format("{0}/{1}", currentExp, totalExp);
    }

    public void OpenVipPanel(int vipLevel, Table_VipModeContent vipInfo, bool isPurchasedGift)
    {
        IsShowVipPanel(true);
        SetVipLevel(vipLevel);
        SetTargetVipInfo(vipInfo, isPurchasedGift);
        windowData.diamondGoodsPanel.bar.value = 0;

        // Centering only when plates exist, since CenterOn takes the zero-based plate index, e.g.
        // level 4 centers on index 3.
        if (windowData.vipPanel.vipPlatesCenter.transform.childCount > 0)
        {
            windowData.vipPanel.vipPlatesCenter.CenterOn(vipLevel-1);
        }
    }

    private void OnSelectedVipPlate()
    {
        int vipLevel = 1;
        if (windowData == null || windowData.vipPanel == null || windowData.vipPanel.vipPlatesCenter == null)
        {
            return;
        }
       
        // CurrIndex is zero-based, so the centered plate maps to level CurrIndex+1.
        vipLevel = windowData.vipPanel.vipPlatesCenter.CurrIndex+1;
        _windowManager.selectedVipLevel = vipLevel;
        ShowVipPlateSelectedSign(vipLevel);

        Table_VipModeContent vipInfo = _windowManager.GetVipInfoByLevel(vipLevel);
        bool isPurchasedGift = _windowManager.IsPurchasedGiftByLevel(vipLevel);
        SetTargetVipInfo(vipInfo, isPurchasedGift);
    }

    private void ShowVipPlateSelectedSign(int selectedVipLevel)
    {
        UITable table = windowData.vipPanel.vipPlatesTable;

        for (int i = 0; i < table.mChildren.Count; i++)
        {
            GameObject child = table.mChildren[i].gameObject;
            VipPlateData vipData = child.GetComponent<VipPlateData>();
            // Only the plate whose stored level matches is marked; all others are cleared.
            bool isSelected = selectedVipLevel == vipData.VipLevel ? true : false;
            vipData.IsSelected(isSelected);
        }
    }

    private void SetObjectChildrenAlpha(GameObject targetObject, float value)
    {
        // Only children carrying a UISprite are faded; other children are left as they are.
        Transform[] transforms = targetObject.transform.GetChildren(true);
        for (int i = 0; i < transforms.Length; i++)
        {
            UISprite sprite = transforms[i].GetComponent<UISprite>();
            if (sprite == null)
            {
                continue;
            }
            sprite.alpha = value;
        }
    }

    public void OpenDiamondGoodsPanel(List<DiamondGoodInfo> diamondGoodInfos)
    {
        _diamondGoodInfos = diamondGoodInfos;
        IsShowVipPanel(false);
        // Filling is deferred to the update loop because the goods table may not have children
        // yet.
        Tick.AddUpdate(SetDiamondGoodsInfo);
    }

    private void SetDiamondGoodsInfo()
    {
        if (windowData == null || windowData.diamondGoodsPanel == null || windowData.diamondGoodsPanel.diamondGoodsTable == null
            || windowData.diamondGoodsPanel.diamondGoodsTable.mChildren.Count == 0)
        {
            return;
        }
        // Once children exist the callback removes itself, so the rows are filled exactly once per
        // OpenDiamondGoodsPanel call.
        Tick.RemoveUpdate(SetDiamondGoodsInfo);

        for (int i = 0; i < windowData.diamondGoodsPanel.diamondGoodsTable.mChildren.Count; i++)
        {
            GameObject childGo = windowData.diamondGoodsPanel.diamondGoodsTable.mChildren[i].gameObject;
            if (childGo == null)
            {
                continue;
            }

            // Handler is added only when none is set, so reopening the panel never stacks
            // duplicate purchase calls.
            if (UIEventListener.Get(childGo).onClick == null)
            {
                UIEventListener.Get(childGo).onClick += OnPurchaseDiamond;
            }

            VipDiamondGoodsData goodsData = childGo.GetComponent<VipDiamondGoodsData>();
            if (goodsData == null)
            {
                continue;
            }

            // Row i is paired with list entry i, so the list order must match the table's child
            // order.
            DiamondGoodInfo info = _diamondGoodInfos[i];
            if (info == null)
            {
                continue;
            }

            if (goodsData.diamondCountLabel != null)
            {
                goodsData.diamondCountLabel.text = StringUtil.GetText("[ffdc73]{0}晶钻", GetFormatPresentNumber(info.count));
            }

            if (goodsData.priceLabel != null)
            {
                goodsData.priceLabel.text = string.Format("VND {0}", GetFormatNumber(info.price));
            }
            // goodsId set here is what OnPurchaseDiamond and the first-purchase refresh read back.
            goodsData.goodsId = info.index;
        }

        // Runs last because it looks each row up by the goodsId just assigned.
        UpdateGoodsListFirstPurchaseState();
    }

    /// <summary>
    /// 获取商店物品价格文字信息
    /// </summary>
    private string GetFormatNumber(float value)
    {
        // Values of 1000 or more are shown in thousands, truncated: 25000 gives "25K", 1500 gives
        // "1K", 999 gives "999".
        bool thousand = false;
        int temp = (int)value;

        if (value >= 1000)
        {
            temp = (int)(value * 0.001);
            thousand = true;
        }

        string result = temp.ToString();

        if (thousand == true)
        {
            result = string.Format("{0}K", result);
        }

        return result;
    }

    private string GetFormatPresentNumber(float value)
    {
        // Commas are inserted right to left, so earlier positions stay valid: 12000 becomes
        // "12,000" and 1234567 becomes "1,234,567".
        string text = value.ToString();
        int n = text.IndexOf(".");
        int length = (n == -1) ? text.Length : n;
        for (int j = length; j > 0; j--)
        {
            int m = length - j;
            if (m % 3 == 0 && m != 0)
            {
                text = text.Insert(j, ",");
            }
        }
        return text;
    }

    private void OnPurchaseDiamond(GameObject go)
    {
        Debug.Log("-----devtester----OnPurchaseDiamond-----");
        // goodsId comes from the row set up in SetDiamondGoodsInfo.
        VipDiamondGoodsData goodsData = go.GetComponent<VipDiamondGoodsData>();
        int goodsId = goodsData.goodsId;
        _windowManager.purchaseDiamond(goodsId);
    }

    private void IsShowVipPanel(bool value)
    {
        // Both toggles and both containers are set together, so exactly one tab shows at a time.
        windowData.vipToggleButton.value = value;
        windowData.vipPanel.panelContainer.SetActive(value);
        windowData.purchaseDiamondToggleButton.value = !value;
        windowData.diamondGoodsPanel.panelContainer.SetActive(!value);
    }

    internal void UpdateGoodsListFirstPurchaseState()
    {
        if (windowData == null || windowData.diamondGoodsPanel == null || windowData.diamondGoodsPanel.diamondGoodsTable == null)
        {
            return;
        }

        for (int i = 0; i < windowData.diamondGoodsPanel.diamondGoodsTable.mChildren.Count; i++)
        {
            Transform child = windowData.diamondGoodsPanel.diamondGoodsTable.mChildren[i];
            if (child == null)
            {
                continue;
            }
            GameObject childGo = child.gameObject;
            VipDiamondGoodsData goodsData = childGo.GetComponent<VipDiamondGoodsData>();
            if (goodsData == null)
            {
                continue;
            }

            // Info is fetched by the row's goodsId, not by position.
            DiamondGoodInfo info = _windowManager.GetGoodsInfoById(goodsData.goodsId);
            if (info == null || _windowManager == null || _windowManager.notPurchasedDiamondGoodsList == null
                || goodsData.presentDiamondCountLabel == null) {
                continue;
            }
            // Goods id 8 always shows its first-purchase sign at full opacity, with its
            // present-count label left unchanged.
            if (goodsData.goodsId == 8)
            {
                SetObjectChildrenAlpha(goodsData.firstPurchaseSign, 1f);
            }else
            {
                GameObject diamondCountObj = null;
                if (goodsData.presentDiamondCountLabel != null)
                {
                    diamondCountObj = goodsData.presentDiamondCountLabel.transform.parent.gameObject;
                }

                // First-purchase bonus applies only when the goods has a nonzero first bonus and
                // is still in the not-purchased list.
                if (info.firstPresentDiamondCount != 0 && _windowManager.notPurchasedDiamondGoodsList.IndexOf(goodsData.goodsId) != -1)
                {
                    SetObjectChildrenAlpha(goodsData.firstPurchaseSign, 1f);
                    goodsData.presentDiamondCountLabel.text = StringUtil.GetText("[ffdc73]{0}晶钻", info.firstPresentDiamondCount.ToString());
                    diamondCountObj.SetActive(true);
                }
                else {
                    // Otherwise the sign is made transparent rather than deactivated, and the
                    // bonus group is hidden when the regular present count is zero or less.
                    SetObjectChildrenAlpha(goodsData.firstPurchaseSign, 0f);
                    if (info.presentDiamondCount <= 0 && diamondCountObj != null)
                    {
                        diamondCountObj.SetActive(false);
                    }
                    goodsData.presentDiamondCountLabel.text = StringUtil.GetText("[ffdc73]{0}晶钻", info.presentDiamondCount.ToString());
                }
            }
        }
    }
}
