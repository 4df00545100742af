/*
 * Drives a window with an instance panel, a shop panel and two popups. On Init it draws the
 * instance cards from the manager's stored reply, takes over the back button and selects the first
 * card. Button handlers switch between panels and turn confirmations into requests through
 * XuanJiWindowManager or ActivityWindowManager. Selection lives in tempInstXunaJi and InstID. The
 * shop is built into shownShopItems, whose indices travel in button names and confirmation data. A
 * Tick countdown shows the time until the next refresh and is removed in Clean.
 */
using UnityEngine;
using System.Collections.Generic;
using ZLib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class XuanJiWindow:UIWindow {
    XuanJiWindowData windowData;
    System.Action updateTimeLeft;
    /// <summary>
    /// The card now highlighted; its check sprite is turned off when another card is clicked.
    /// </summary>
    XuanJiWindowData.InstShowInXuanJi tempInstXunaJi;
    /// <summary>
    /// Instance ID parsed from the selected card's name; 0 means no card is selected yet and blocks
    /// entering.
    /// </summary>
    int InstID;
    /// <summary>
    /// Set true the first time the shop table is built; after that, InitShop returns early.
    /// </summary>
    bool refreshShop = false;
    List<XuanJiShop> shownShopItems;
    public override void Init(Window data)
    {
        windowData = (XuanJiWindowData)data;
        base.Init();
        InitInstShow();
        DiKuangWindowManager.GetInstance().ChangeBtn(true, BackOnClick);
    }

    /// <summary>
    /// Closes the innermost layer first: the VIP popup, then the description popup. From the
    /// instance panel it closes this window and opens the activity window on its instance tab. From
    /// the shop it returns to the instance panel.
    /// </summary>
    void BackOnClick() {
        if (windowData.vipLevelUpPanel.activeInHierarchy) {
            windowData.vipLevelUpPanel.SetActive(false);
            return;
        }
        if (windowData.playDesPanel.activeInHierarchy) {
            windowData.playDesPanel.SetActive(false);
            return;
        }
        if (windowData.instPanel.activeInHierarchy)
        {
            DiKuangWindowManager.GetInstance().OnClickClose();
            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
        }
        else
        {
            windowData.instPanel.SetActive(true);
            windowData.shopPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Counts down from the captured timeLeft on each Tick call, registered at a 1f interval. The
    /// previous callback is removed first, so a second call never leaves two countdowns running.
    /// Example: timeLeft 2 shows the formatted 2, 1 and 0, then at -1 the callback removes itself.
    /// </summary>
    public void SetUpdateTime(long timeLeft)
    {
        Tick.RemoveCallback(updateTimeLeft);
        updateTimeLeft = () =>
        {
            // Also stops once Clean has set windowData to null.
            if (windowData == null || windowData.updateTimeLabel == null || timeLeft < 0L)
            {
                Tick.RemoveCallback(updateTimeLeft);
                return;
            }
            windowData.updateTimeLabel.text = string.Format("{0}", TTools.GetHMS(timeLeft, 1));
            timeLeft--;
        };
        Tick.AddCallback(updateTimeLeft, 1f, 0U);
    }

    public override void Clean()
    {
        Tick.RemoveCallback(updateTimeLeft);
        windowData = null;
        base.Clean();
    }
    /// <summary>
    /// Hides the instance panel until the instance reply has arrived. Otherwise it restarts the
    /// countdown, fills the count and currency labels and rebuilds every card from the reply's inst
    /// list.
    /// </summary>
    public void InitInstShow() {
        if (XuanJiWindowManager.GetInstance().xuanJiInstData == null)
        {
            windowData.instPanel.SetActive(false);
            return;
        }
        SetUpdateTime(XuanJiWindowManager.GetInstance().xuanJiInstData.UpdateTime);
        windowData.instPanel.SetActive(true);
        List<XuanJiInst> xuanJiInsts = XuanJiWindowManager.GetInstance().xuanJiInstData.inst;
        if (xuanJiInsts == null)
        {
            return;
        }

        windowData.vipAddLabel.text = StringUtil.GetText("[b0f5ff]贵族额外次数    {0}/{1}",XuanJiWindowManager.GetInstance().xuanJiInstData.vipCompleteTimes, XuanJiWindowManager.GetInstance().xuanJiInstData.vipTimes);
        windowData.todayTimeNumLabel.text = StringUtil.GetText("[3cadd2]今日通关次数    {0}/{1}", XuanJiWindowManager.GetInstance().xuanJiInstData.todayCompleteTimes, XuanJiWindowManager.GetInstance().xuanJiInstData.todayTimes); 
        windowData.totalMoney.text = WanFaNum();

        // Each template reads xuanJiInsts[i], so the reply must hold at least as many instances as
        // there are templates. Each card is named "index_instID", and InstOnClick splits that name
        // apart.
        for (int i = 0; i < windowData.instTemplateObjs.Length; i++)
        {
            
            UIEventListener.Get(windowData.instTemplateObjs[i].selfObj).onClick = InstOnClick;
            windowData.instTemplateObjs[i].selfObj.name = string.Format("{0}_{1}", i, xuanJiInsts[i].instID);
            windowData.instTemplateObjs[i].checkSpri.SetActive(false);
            windowData.instTemplateObjs[i].title.text = xuanJiInsts[i].instName;
            
            IconManager.SetIcon(ResourcesReferenceTypeEnum.XuanJIInst, windowData.instTemplateObjs[i].bgSprite, xuanJiInsts[i].spriteID);
            // Lights the first starRecom stars: with starRecom 3 and five star objects, j 0 to 2
            // are shown and 3 and 4 are hidden.
            for (int j = 0; j < windowData.instTemplateObjs[i].starObjs.Length; j++)
            {
                if (j <= xuanJiInsts[i].starRecom - 1)
                {
                    windowData.instTemplateObjs[i].starObjs[j].SetActive(true);
                }
                else {
                    windowData.instTemplateObjs[i].starObjs[j].SetActive(false);
                }
            }

            // Old reward rows are destroyed before new ones are added, so a redraw after a refresh
            // does not stack rows. A row whose item has no table entry stays in the table but gets
            // no icon, count or click handler.
            windowData.instTemplateObjs[i].instProductTable.DestroyChildren();
            for (int k = 0; k < xuanJiInsts[i].profitItems.Count; k++)
            {
                // Rows are named "k_itemID"; ProfitItemOnClick reads the item ID after the '_'.
                GameObject obj = windowData.instTemplateObjs[i].instProductTable.AddItemToTable(string.Format("{0}_{1}", k, xuanJiInsts[i].profitItems[k].itemID));

                XuanJiItemData itemData = obj.GetComponent<XuanJiItemData>();
                Table_ItemContent tItemCon = TableManager.GetItemContent(xuanJiInsts[i].profitItems[k].itemID);
                if (tItemCon == null) {
                    continue;
                }
                IconManager.SetIcon(ResourcesReferenceTypeEnum.XuanJIInst, itemData.iconSpt, tItemCon.icon_id);
                int qualityIconID = tItemCon.GetEquipQualityIconId();
                IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYunShop, itemData.qualitySpt, qualityIconID);
                itemData.itemCount.text = xuanJiInsts[i].profitItems[k].itemNum.ToString();
                UIEventListener.Get(obj).onClick = ProfitItemOnClick;

            }
        }

        // Selects the first card on every draw, which also sets InstID; this needs at least one
        // template.
        InstOnClick(windowData.instTemplateObjs[0].selfObj);

    }
    /// <summary>
    /// Updates both currency labels after a 0.5f delay, with the shop label copying the instance
    /// label. The callback checks windowData because the window may be cleaned before the delay
    /// ends.
    /// </summary>
    public void RefreshXuanJi()
    {
        Tick.AddDelayCallback(() =>
        {
            if(windowData == null) return;
            windowData.totalMoney.text = WanFaNum();
            windowData.shopMoney.text = windowData.totalMoney.text; 
        }, 0.5f);
    }
    void ProfitItemOnClick(GameObject go) {
        ItemTipsWindowManager.GetInstance.ShowItemTips(int.Parse(go.name.Split('_')[1]));
    }

	void InstOnClick(GameObject go){
        if (windowData == null) {
            return;
        }
        // The part before '_' picks the template and the part after is the instance ID; for
        // example, "1_2005" selects template 1 and sets InstID to 2005.
        string[] tempStr = go.name.Split('_');
        if (tempInstXunaJi != null)
        {
            tempInstXunaJi.checkSpri.SetActive(false);
        }
        tempInstXunaJi = windowData.instTemplateObjs[int.Parse(tempStr[0])];
        tempInstXunaJi.checkSpri.SetActive(true);
        InstID = int.Parse(go.name.Split('_')[1]);
	}


    /// <summary>
    /// Counts the player's items with ID 31; both panels show this total.
    /// </summary>
    private string WanFaNum() {
        return string.Format("[b0f5ff]{0}", PlayerGameInfo.GetInst().GoodsInfo.GetItemTotalCountByID(31));
    }



    public override void AddListenerEvent()
    {
        UIEventListener.Get(windowData.exchangeBtn).onClick = ExchangeBtnOnClick;
        UIEventListener.Get(windowData.updateBtn).onClick = UpdateInstBtnOnClick;
        UIEventListener.Get(windowData.enterInstBtn).onClick = EnterInstBtnOnClick;
        UIEventListener.Get(windowData.playDesBtn).onClick = ShowPlayDesOnClick;
        UIEventListener.Get(windowData.playDesCloseBtn).onClick = ClosePlayDesBtnOnClick;
        UIEventListener.Get(windowData.playDesKnowBtn).onClick = ClosePlayDesBtnOnClick;

    }


    void ClosePlayDesBtnOnClick(GameObject go) {
        windowData.playDesPanel.SetActive(false);
    }
    void ShowPlayDesOnClick(GameObject go) {
        if (windowData.vipLevelUpPanel.activeInHierarchy) {
            windowData.vipLevelUpPanel.SetActive(false);
        }
        windowData.playDesPanel.SetActive(true);
	}
    /// <summary>
    /// Entering is free while today's completions are below todayTimes. Past that, if every VIP
    /// extra run is used the VIP popup opens; otherwise a confirmation asks to pay instMoney.
    /// Example: todayTimes 3 with 3 done, and vipTimes 2 with 1 done, leads to the paid
    /// confirmation.
    /// </summary>
    void EnterInstBtnOnClick(GameObject go) {
        if (InstID == 0) {
            return;
        }
        if (XuanJiWindowManager.GetInstance().xuanJiInstData.todayCompleteTimes >= XuanJiWindowManager.GetInstance().xuanJiInstData.todayTimes) {
            if (XuanJiWindowManager.GetInstance().xuanJiInstData.vipTimes == XuanJiWindowManager.GetInstance().xuanJiInstData.vipCompleteTimes)
            {
                ShowVipWarning(InstID);
            }
            else {
                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认进入"), StringUtil.GetText("是否花费[ffdc73]") + XuanJiWindowManager.GetInstance().xuanJiInstData.instMoney + StringUtil.GetText("个晶钻[-]进入副本?"), ConfirmEnterInst);
            }
                
        }
        else
        {//进入副本
            ActivityWindowManager.GetInstance().Send_24000(InstID);
        }
	}
	
    /// <summary>
    /// If the reply gives no next VIP level, the suggestion comes from the player's VIP level:
    /// below 2 suggests level 2, below 4 suggests 4, and below 6 suggests 6, each adding that many
    /// runs. At 6 or above it sends the entry request directly and shows no popup. Otherwise it
    /// uses the reply's next level and run count.
    /// </summary>
    void ShowVipWarning(int instID) {
        int insertLevel = 0;
        int insertTimes = 0;
        if(XuanJiWindowManager.GetInstance().xuanJiInstData.nextVipLevel==0){
            if (PlayerGameInfo.GetInst().VipInfo.vipLevel < 2)
            {
                insertLevel = 2;
                insertTimes = 2;
            }
            else if (PlayerGameInfo.GetInst().VipInfo.vipLevel < 4)
            {
                insertLevel = 4;
                insertTimes = 4;
            }
            else if (PlayerGameInfo.GetInst().VipInfo.vipLevel < 6)
            {
                insertLevel = 6;
                insertTimes = 6;
            }
            else {
                ActivityWindowManager.GetInstance().Send_24000(instID);
                return;
            }
        }
        else {
            insertLevel = XuanJiWindowManager.GetInstance().xuanJiInstData.nextVipLevel;
            insertTimes = XuanJiWindowManager.GetInstance().xuanJiInstData.netVipTimes;
        }
        windowData.vipLevelUpPanel.SetActive(true);
        windowData.vipLevelUpMsg.text = StringUtil.GetText("[b0f5ff]贵族[ffdc73]{0}[b0f5ff]可增加副本每日通关次数上限[ffdc73]{1}[b0f5ff]次", insertLevel, insertTimes); 
        // Handlers are assigned with = each time, so opening the popup again does not stack calls.
        UIEventListener.Get(windowData.beVipBtn).onClick = BevipBtnOnClick;
        UIEventListener.Get(windowData.beVipClose).onClick = CloseBeVipPanel;
        if (windowData.playDesPanel.activeInHierarchy)
        {
            windowData.playDesPanel.SetActive(false);
        }
    }
    void CloseBeVipPanel(GameObject go) {
        windowData.vipLevelUpPanel.SetActive(false);
    }

    void BevipBtnOnClick(GameObject go) {
        VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.VIP);
    }

    void ConfirmEnterInst(bool state, object data) {
        if (state)
        {
            ActivityWindowManager.GetInstance().Send_24000(InstID);
        }
    }
    /// <summary>
    /// On confirmation, ConfirmUpdateInst sends the instance request with 1, and the new reply
    /// redraws the cards through SetInstData.
    /// </summary>
    void UpdateInstBtnOnClick(GameObject go) {
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认刷新"), StringUtil.GetText("是否花费[ffdc73]") +
            XuanJiWindowManager.GetInstance().xuanJiInstData.money + StringUtil.GetText("个晶钻[-]刷新副本?"), ConfirmUpdateInst);
    }
    void ConfirmUpdateInst(bool state, object data) {
        if (state)
        {
            XuanJiWindowManager.GetInstance().SendInstCommand(1);
        }
    }

    void ExchangeBtnOnClick(GameObject go) {
        if (windowData == null) {
            return;
        }
        // The shop panel is activated before InitShop runs because InitShop returns early while
        // that panel is hidden; the VIP popup is closed as well.
        windowData.shopPanel.SetActive(true);
        windowData.instPanel.SetActive(false);
        windowData.vipLevelUpPanel.SetActive(false);
        InitShop();
    }

    public void InitShop() {
        List<XuanJiShop> items= XuanJiWindowManager.GetInstance().xuanJiShopData;
        // Returns early when there is no data, when the shop has already been built, or when the
        // shop panel is hidden.
        if (items == null || items.Count <= 0 || refreshShop || !windowData.shopPanel.activeInHierarchy) { return; }
        windowData.shopTable.DestroyChildren();
        refreshShop = true;
        // A copy of the list, so the indices stored in button names keep pointing at the same
        // entries even if the manager later replaces its list.
        shownShopItems = new List<XuanJiShop>(items);
        windowData.shopMoney.text = WanFaNum();
        for (int i = 0; i < items.Count;i++ )
        {
            XuanJiShop shopItem = items[i];
            GameObject obj = windowData.shopTable.AddItemToTable(string.Format("{0}", i));
            XuanJiItemData itemData = obj.GetComponent<XuanJiItemData>();
            // The button name is the index into shownShopItems that redeenBtnOnClick and
            // ConfirmBuyItem parse back.
            itemData.redeemBtnObj.name = i.ToString();
            UIEventListener.Get(itemData.redeemBtnObj).onClick = redeenBtnOnClick;
            Table_ItemContent tItemCon = TableManager.GetItemContent(shopItem.itemID);
            // Rows without a table entry keep their redeem handler but get no name, icon, price,
            // count or tip handler.
            if (tItemCon == null) {
                continue;
            }
            itemData.nameLbl.text = string.Format("{0}{1}", tItemCon.GetItemColorBBCode(), tItemCon.name);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.XuanJIInst, itemData.iconSpt, tItemCon.icon_id);
            int qualityIconID = tItemCon.GetEquipQualityIconId();
            IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYunShop, itemData.qualitySpt, qualityIconID);
            itemData.consumeCountLbl.text = shopItem.itemPrice.ToString();
            itemData.itemBtnObj.name = shopItem.itemID.ToString();
            itemData.itemCount.text = shopItem.itemNum.ToString();
            UIEventListener.Get(itemData.itemBtnObj).onClick = shopItemTipsShowOnClick;
            
        }
        windowData.shopTable.Reposition();
    }
    void redeenBtnOnClick(GameObject go) {
        int index = int.Parse(go.name);
        XuanJiShop toBuy = shownShopItems[index];
        if (toBuy == null) {
            return;
        }
        // The total cost is the bundle size times the unit price; for example, 5 items at 20 each
        // cost 100.
        int consumeNum = toBuy.itemNum * toBuy.itemPrice;
        string itemName = TableManager.GetItemContent(toBuy.itemID).name;
        // The row index is passed as the confirmation data so ConfirmBuyItem can find the entry
        // again.
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认购买"), StringUtil.GetText("是否花费[ffdc73]{0}个万法符[-]购买{1}个{2}?", consumeNum, toBuy.itemNum, itemName), ConfirmBuyItem,null,go.name);
    }
    /// <summary>
    /// The entry is looked up again by index in the list the shop was built from.
    /// </summary>
    void ConfirmBuyItem(bool state, object data) {
        if (state) {
            string index = (string)data;
            XuanJiShop toBuy = shownShopItems[int.Parse(index)];
            XuanJiWindowManager.GetInstance().SendShopBuyCommand(toBuy.itemID, toBuy.itemNum);
        }
    }
    
    /// <summary>
    /// InstShop named the tip button after the item ID, and the name is parsed here.
    /// </summary>
    void shopItemTipsShowOnClick(GameObject go) {
        ItemTipsWindowManager.GetInstance.ShowItemTips(int.Parse(go.name));
    }
}
