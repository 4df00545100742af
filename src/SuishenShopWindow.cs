/*
 * Drives the shop panel beside the backpack. It fills item rows from server goods lists, switches
 * between normal, VIP and buyback tabs, and handles buying, refreshing and bulk selling.
 * shopWindowData holds the widgets and the current tab in currShopOnShow, where 0 is normal, 1 is
 * VIP and 2 is buyback; shop requests use currShopOnShow + 1 as the shop type. Init runs before
 * InitLis, which wires the click handlers and the lot-sell toggle. Through OnChange, that toggle
 * switches the backpack's lot selection, and ShopBtnClick sells the selected positions. Purchases
 * and refreshes go through a confirmation dialog whose callback sends the request.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;

public class SuiShenShopWindow : UIWindow
{
	/// <summary>
	/// Bound by SuiShenShopManager after the resource loads; read by nearly every method here.
	/// </summary>
	public ShopWindowData shopWindowData;
	public DiKuangWindowManager.BackDelegate backOnClick;
    /// <summary>
    /// Uuid of the buyback row last inspected through LookItem.
    /// </summary>
    public string currUUid;
    public int tempGo = -1;
    public static bool isAdd = false;
    public override void Init()
	{
        // A VIP level of 8 or more shows the VIP tab and narrows the other two tabs to fit it.
        if (PlayerGameInfo.GetInst().VipInfo.vipLevel >= 8)
        {
            SetVipShopShowHide(true);
        }
        else 
        {
            SetVipShopShowHide(false);
        }
        base.Init();

        // currShopOnShow + 1 is the shop type; OnReceiveGoodsList drops replies whose type does
        // not match the tab showing.
        SuiShenShopManager.GetInstance().RequestShopGoodsList((byte)(shopWindowData.currShopOnShow + 1));

        NPCShowWindowManage.GetInstance().sendShopOpen(1012, 2);
        
        // Toggle on means lot selection is off, so the sell button is tinted grey right after.
        shopWindowData.lotShellSpr.value = true;
        UpDataShopLotShellBtn();
    }

    public void InitLis() 
    {
        (shopWindowData.buyShellSelectUitable.children[0].GetComponent<UIToggle>()).value = true;
        // Tab and refresh clicks replace any earlier handler, while the last three buttons below
        // are appended with +=.
        UIEventListener.Get(shopWindowData.refreshBtnObj).onClick = new UIEventListener.VoidDelegate(OnClickRefreshBtn);
        UIEventListener.Get(shopWindowData.normalShop).onClick = new UIEventListener.VoidDelegate(OnClickShopToggles);
        UIEventListener.Get(shopWindowData.goBackBuy).onClick = new UIEventListener.VoidDelegate(OnClickShopToggles);
        UIEventListener.Get(shopWindowData.vipShop).onClick = new UIEventListener.VoidDelegate(OnClickShopToggles);
        UIEventListener.Get(shopWindowData.shellBtn).onClick += ShopBtnClick;
        // storageBtn and baiTanBtn share OnClickBaiTan, which tells them apart by the clicked
        // object.
        UIEventListener.Get(shopWindowData.storageBtn).onClick += OnClickBaiTan;
        UIEventListener.Get(shopWindowData.baiTanBtn).onClick += OnClickBaiTan;

        // OnChange runs on every value change of the toggle, including changes made from code such
        // as OnChangeLotShell.
        EventDelegate.Add(shopWindowData.lotShellSpr.onChange, OnChange);
    }

    public void OnChangeLotShell() 
    {
        // Once InitLis has registered OnChange, clearing the toggle opens lot selection in the
        // backpack.
        shopWindowData.lotShellSpr.value = false;
    }

    void OnChange()
    {

        // The toggle works in reverse: off opens lot selection, on closes it.
        if (!shopWindowData.lotShellSpr.value)
        { 
            NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect(true);
        }
        else { 
            NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect(false);
        }

        // Any open item tips close and the sell button is re-tinted after each switch.
        ItemTipsWindowManager.GetInstance.CloseAllTips();
        UpDataShopLotShellBtn();
    }
    //更新连续出售按钮
    public void UpDataShopLotShellBtn() 
    {
        if (shopWindowData == null) 
        {
            return;
        }
        // White only when lot selection is open with at least one position selected, grey
        // otherwise; this is just a tint, and ShopBtnClick checks the same conditions itself.
        UISprite tBackground = shopWindowData.shellBtn.transform.FindChild("Background").GetComponent<UISprite>();
        if (NBackPackWindowManager.GetInstance().isOpenLotSelectState && NBackPackWindowManager.GetInstance().selectItemPos != null
            && NBackPackWindowManager.GetInstance().selectItemPos.Count > 0)
        {
            tBackground.color = Color.white;
        }
        else
        {
            tBackground.color = Color.gray;
        }
    }

    void ShowActivity(GameObject obj, bool show = true)
    {
        // SetActive helper that skips a null object.
        if (null != obj)
        {
            obj.SetActive(show);
        }
    }

    void ShopBtnClick(GameObject go) 
    {
        if (shopWindowData.shellBtn == go) 
        {
            // Nothing happens unless lot selection is open with a non-empty selection.
            if (NBackPackWindowManager.GetInstance().selectItemPos != null && NBackPackWindowManager.GetInstance().isOpenLotSelectState
                && NBackPackWindowManager.GetInstance().selectItemPos.Count > 0)
            {
                for (int i = 0; i < NBackPackWindowManager.GetInstance().selectItemPos.Count; i++)
                {
                    ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)NBackPackWindowManager.GetInstance().selectItemPos[i]);
                    Table_ItemContent itemConetnt = TableManager.GetItemContent(itemInfo.ModelID);
                    // The first selected item above grade 2 stops the scan and turns the sale into
                    // a confirmation that lotShell answers; with no such item, lotShell runs at
                    // once as if confirmed.
                    if (itemConetnt.grade > 2)
                    {
                        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("注意"), StringUtil.GetText("选择出售的物品中有价值不菲的物品，确定出售吗？"), lotShell);
                        return;
                    }
                }
                lotShell(true, null);
                
            }
        }
    }

    void lotShell(bool state,object data) 
    {
        if (NBackPackWindowManager.GetInstance().selectItemPos != null)
        {
           
            // A declined confirmation sends nothing.
            if (state)
            {
                for (int i = 0; i < NBackPackWindowManager.GetInstance().selectItemPos.Count; i++)
                {
                    // Sends one sell trade per selected position.
                    NPCShowWindowManage.GetInstance().sendShopTrade(1, (byte)ShopData.GetInstance().npcType, NBackPackWindowManager.GetInstance().selectItemPos[i], 1, 1);
                }
            }
            // Whether or not the sale was confirmed, lot selection is reopened and the sell button
            // re-tinted.
            NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect(true);
            UpDataShopLotShellBtn();
        }
    }

	private void OnClickBaiTan(GameObject go)
	{
		if (shopWindowData.storageBtn == go) 
		{
			// Storage needs level 45; below that a message is shown and the shop stays open.
			if(PlayerGameInfo.GetInst().Data.Level < 45f)
			{
				SystemMessageManager.GetInst().Msg(StringUtil.GetText("该功能45级开启！"));
				return;
			}
            // The shop closes before the next window opens; this branch leaves the backpack open,
            // while the other branch closes it.
            SuiShenShopManager.GetInstance().Close();
			MoHeWindowManager.GetInstance().Open();
		} 
		else if(shopWindowData.baiTanBtn == go)
		{
			// baiTanBtn needs level 30 and closes both the backpack and the shop first.
			if(PlayerGameInfo.GetInst().Data.Level < 30f)
			{
				SystemMessageManager.GetInst().Msg(StringUtil.GetText("该功能30级开启！"));
				return;
			}
            NBackPackWindowManager.GetInstance().Close();
            SuiShenShopManager.GetInstance().Close();
            BaiTanWindowManage.GetInstance().Open();
		}
	}
	
	
	/// <summary>
	/// 点击查看查看
	/// </summary>
	/// <param name="go"></param>
	public void LookItem(GameObject go)
	{
		// Scans the rows for the one whose look button was clicked, shows its tips and records its
		// uuid; the first match ends the search.
		for (int i = 0; i < shopWindowData.itemList.children.Count; i++) {
			ShopItemMod mod = shopWindowData.itemList.children[i].GetComponent<ShopItemMod>();
			if(mod.lookBtn == go)
			{
				ItemTipsWindowManager.GetInstance.ShowItemTips(mod.item.GetComponent<itemSprite>().itemInfo.ModelID);
                currUUid = mod.uuid.ToString();
				return;
			}
		}
	}
	public void OnReceiveGoodsList(Command_ShopGoodsListBack cmdData)
	{      
		// Replies for another tab are ignored; for example, on the VIP tab (1) only shopType 2 is
		// drawn.
		if (shopWindowData.currShopOnShow != (cmdData.shopType - 1)) 
		{
			return;
		}
		// Old rows are removed before the new list is built.
		shopWindowData.itemList.DestroyChildren();

		shopWindowData.refreshTimesLeft = cmdData.refreshTimes;
		// Refresh cost turns red when it exceeds the bound plus unbound balance of the matching
		// currency, otherwise light blue; a cost of 500 against 300 gold gives [FF4242]500.
		// OnClickRefreshBtn later parses the number back out of this text.
		if (cmdData.shopType == (byte)PurchaseType.GoldBuy)
		{
			if (cmdData.nextRefreshCost > GetAllGoldCount()) 
			{
				shopWindowData.refreshPriceLbl.text = string.Format("[FF4242]{0}",cmdData.nextRefreshCost);
			} 
			else 
			{
				shopWindowData.refreshPriceLbl.text = string.Format("[b0f5ff]{0}",cmdData.nextRefreshCost);
			}
			shopWindowData.refreshIconSpr.spriteName = "金币";
		} 
		else if (cmdData.shopType == (byte)PurchaseType.VipBuy)
		{
			if (cmdData.nextRefreshCost > GetAllDiamondCount())
			{
				shopWindowData.refreshPriceLbl.text = string.Format("[FF4242]{0}",cmdData.nextRefreshCost);
			} 
			else 
			{
				shopWindowData.refreshPriceLbl.text = string.Format("[b0f5ff]{0}",cmdData.nextRefreshCost);
			}
			shopWindowData.refreshIconSpr.spriteName = "晶钻";
		}
		// refreshToday of 1 selects the today text; any other value selects tomorrow.
		shopWindowData.nextRefreshTimeLbl.text = string.Format("{0}{1}{2}",StringUtil.GetText("下次刷新时间:"), cmdData.refreshToday == 1 ? StringUtil.GetText("今天") : StringUtil.GetText("明天"), cmdData.refreshTime);
 
		// info is indexed from 0 to blockCount - 1, one row per entry.
		for(int i = 0 ; i < cmdData.blockCount ; i ++)
		{
			GameObject item  =  shopWindowData.itemList.AddItemToTable(i.ToString(), -1);
			// Rows are named by index so the alphabetic table sort at the end orders them by name.
			item.name = i.ToString();
			ShopItemMod mod = item.GetComponent<ShopItemMod>();
			Table_ItemContent content = TableManager.GetItemContent(cmdData.info[i].itemID);
			if(content == null)
			{
				return;
			}
			UISprite tBackground = mod.item.transform.FindChild("物品").GetComponent<UISprite>();
			IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, tBackground, content.icon_id);

            int equipQualityResult = content.GetEquipQualityIconId();
            // A quality icon id of 0 or less hides the grade icon.
            if (equipQualityResult <= 0)
            {
                mod.gradeIconSpr.gameObject.SetActive(false);
            }
            else
            {
                mod.gradeIconSpr.gameObject.SetActive(true);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, mod.gradeIconSpr.GetComponent<UISprite>(), equipQualityResult);
            }
            // buyType 1 is priced in gold and any other value in diamonds; the red or blue price
            // uses that currency's balance.
            mod.consumeIconSpr.spriteName = cmdData.info[i].buyType == 1 ? "金币" : "晶钻";
			if (cmdData.info[i].buyType == 1) 
			{
				if (cmdData.info[i].price > GetAllGoldCount()) 
				{
					mod.consumePriceLbl.text = string.Format("[FF4242]{0}",cmdData.info[i].price);
				} 
				else 
				{
					mod.consumePriceLbl.text = string.Format("[b0f5ff]{0}",cmdData.info[i].price);
				}
			}
			else 
			{
				if (cmdData.info[i].price > GetAllDiamondCount()) 
				{
					mod.consumePriceLbl.text = string.Format("[FF4242]{0}",cmdData.info[i].price);
				} 
				else 
				{
					mod.consumePriceLbl.text = string.Format("[b0f5ff]{0}",cmdData.info[i].price);
				}
			}
			mod.itemCount.text = cmdData.info[i].itemCount.ToString();
			mod.itemName.text = string.Format("{0}{1}", content.GetItemColorBBCode(),content.name);
			mod.desc.text = content.shopDes;
			mod.soldOutIcon.SetActive(!cmdData.info[i].onSale);
			// These fields are read back by OnClickGoods and the purchase request.
			mod.onSale = cmdData.info[i].onSale;
			mod.goodsId = cmdData.info[i].gridID;
			mod.itemID = cmdData.info[i].itemID;
			mod.price = cmdData.info[i].price;
			mod.purchaseType = cmdData.info[i].buyType;
			item.transform.localScale = Vector3.one;
			// Clicking the row starts a purchase; clicking the icon only shows tips.
			UIEventListener.Get(mod.wholeItemColliderObj).onClick = OnClickGoods;
			UIEventListener.Get(mod.itemColliderObj).onClick = OnClickGoodsIcon;
		}
		UITable table = shopWindowData.itemList;
		// Sorting is forced to alphabetic before Reposition so the rows follow their index names.
		if (table.sorting != UITable.Sorting.Alphabetic) 
		{
			table.sorting = UITable.Sorting.Alphabetic;
		}
		table.Reposition();
	}
	
	public int GetAllGoldCount()
	{
		// Bound plus unbound gold; 200 bound and 300 unbound gives 500, the figure that gold
		// prices are compared against.
		return PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount + PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount;
	}
	
	public int GetAllDiamondCount()
	{
		// The same sum for diamonds, used for VIP-priced goods and refreshes.
		return PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount;
	}

	public void Close()
	{

	}

    /// <summary>
    /// 设置是否显示Vip商店
    /// </summary>
    /// <param name="show"></param>
    private void SetVipShopShowHide(bool show)
    {
        // Does nothing until the window data is bound.
        if (shopWindowData == null) 
        {
            return;
        }
        if (show)
        {
            // With the VIP tab shown, the normal and buyback tabs shrink to 126-wide backgrounds
            // and shift so that three tabs fit.
            BoxCollider normalBoxCollider = shopWindowData.normalShop.GetComponent<BoxCollider>();
            normalBoxCollider.size = new Vector3(113, 48.5f, 0);
            Transform normalTran = shopWindowData.normalShop.transform;
            normalTran.localPosition = new Vector3(63.5f, -28.5f, 0);
            normalTran.FindChild("Background").GetComponent<UIWidget>().SetDimensions(126, 35);
            normalTran.FindChild("Checkmark").GetComponent<UIWidget>().SetDimensions(127, 57);

            BoxCollider goBackBuyBoxCollider = shopWindowData.goBackBuy.GetComponent<BoxCollider>();
            goBackBuyBoxCollider.size = new Vector3(130, 55f, 0);
            Transform goBackBuyTran = shopWindowData.goBackBuy.transform;
            goBackBuyTran.localPosition = new Vector3(317.5f, -28.5f, 0);
            goBackBuyTran.FindChild("Background").GetComponent<UIWidget>().SetDimensions(126, 35);
            goBackBuyTran.FindChild("Checkmark").GetComponent<UIWidget>().SetDimensions(127, 57);

            shopWindowData.vipShop.SetActive(true);
        }
        else
        {
            // Without the VIP tab, the two remaining tabs widen to 180 and are spaced further
            // apart.
            shopWindowData.vipShop.SetActive(false);

            BoxCollider normalBoxCollider = shopWindowData.normalShop.GetComponent<BoxCollider>();
            normalBoxCollider.size = new Vector3(180, 48.5f, 0);
            Transform normalTran = shopWindowData.normalShop.transform;
            normalTran.localPosition = new Vector3(102f, -28.5f, 0);
            normalTran.FindChild("Background").GetComponent<UIWidget>().SetDimensions(180, 35);
            normalTran.FindChild("Checkmark").GetComponent<UIWidget>().SetDimensions(180, 57);

            BoxCollider goBackBuyBoxCollider = shopWindowData.goBackBuy.GetComponent<BoxCollider>();
            goBackBuyBoxCollider.size = new Vector3(180, 55f, 0);
            Transform goBackBuyTran = shopWindowData.goBackBuy.transform;
            goBackBuyTran.localPosition = new Vector3(293f, -28.5f, 0);
            goBackBuyTran.FindChild("Background").GetComponent<UIWidget>().SetDimensions(180, 35);
            goBackBuyTran.FindChild("Checkmark").GetComponent<UIWidget>().SetDimensions(180, 57);
        }
    }

	private void OnClickRefreshBtn(GameObject obj)
	{
		if(shopWindowData == null)
		{
			return ;
		}
		// Recovers the cost from the label: "[FF4242]500" splits on ']' into "[FF4242" and "500",
		// so cost is 500. A label without ']' gives a single part and returns without a prompt.
		string[] array = (shopWindowData.refreshPriceLbl.text).Split(']');
		if(array.Length < 2)
		{
			return;
		}
		int cost = int.Parse(array[1]);
		string tip;
		// Only the normal shop's prompt includes the refresh count.
		if (shopWindowData.currShopOnShow == 0)						//普通
		{
			tip = StringUtil.GetText("是否花费{0}金币 刷新商品列表？\\n(今日已刷新{1}次)", cost, shopWindowData.refreshTimesLeft);
		}
		else														//vip
		{
			tip = StringUtil.GetText("是否花费{0}晶钻 刷新商品列表？", cost);
		}
		ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认刷新"), tip, -1,false, true, ClickRefreshBtn);
	}

    private void ClickRefreshBtn(bool state,bool autoBuy,object data)
    {
        if (state)
        {
            // Sends the refresh for the current tab's shop type, currShopOnShow + 1.
            BackPackManager.GetInstance().RequestRefreshItems((byte)(shopWindowData.currShopOnShow + 1));
        }
    }

	private void OnClickShopToggles(GameObject obj)
	{
        // Each tab click resets the scrollbar to 0 before the content changes.
        shopWindowData.scrollBar.value = 0;
		if (obj == shopWindowData.normalShop)
		{
			shopWindowData.currShopOnShow = 0;
			SetRefreshHideorShow(true);
			BackPackManager.GetInstance().RequestShopGoodsList((byte)PurchaseType.GoldBuy);
		}
		else if (obj == shopWindowData.vipShop)
		{
			shopWindowData.currShopOnShow = 1;
			SetRefreshHideorShow(true);
			BackPackManager.GetInstance().RequestShopGoodsList((byte)PurchaseType.VipBuy);
		}
		// Buyback is drawn from the list held locally with no request sent, and the refresh bar is
		// hidden.
		if (obj == shopWindowData.goBackBuy)
		{
			shopWindowData.currShopOnShow = 2;
			ShowPurchaseBackList();
			SetRefreshHideorShow(false);
		}
	}

	private void SetRefreshHideorShow(bool show)
	{
		// The refresh bar's parent is shown or hidden as a whole.
		shopWindowData.refreshBtnObj.transform.parent.gameObject.SetActive(show);
		if (show) 
		{
			// With the bar shown, the clip region is centred at (0,10) with size 385 by 430, and
			// the empty-buyback placeholder is hidden; without the bar, the region is 386 by 486
			// centred at (0,38).
			shopWindowData.shopPanel.baseClipRegion = new Vector4(0, 10, 385, 430);
            shopWindowData.nonBuy.SetActive(false);
		}
		else 
		{
			shopWindowData.shopPanel.baseClipRegion = new Vector4(0, 38, 386, 486);
		}
	}
	
	public void ShowPurchaseBackList()
	{
		// The manager calls this whenever buyback data arrives, so it returns unless the buyback
		// tab is showing.
		if (shopWindowData.currShopOnShow != 2)
		{
			return;
		}
        shopWindowData.scrollBar.value = 0;
		shopWindowData.itemList.DestroyChildren();
		for (int i = 0; i < ShopData.GetInstance().goBackItemList.Count; i++)
		{
			ItemInfo itemInfo = ShopData.GetInstance().goBackItemList[i];
			Table_ItemContent content = TableManager.GetItemContent(itemInfo.ModelID);
			GameObject obj = shopWindowData.itemList.AddItemToTable("0", -1);
			ShopItemMod mod = obj.GetComponent<ShopItemMod>();
			// With the icon collider off, clicks reach only the whole-row collider, which opens
			// LookItem.
			mod.itemColliderObj.GetComponent<BoxCollider>().enabled = false;
			UIEventListener.Get(obj.GetComponent<ShopItemMod>().wholeItemColliderObj).onClick = LookItem;
			//回购物ID暂定为0
			itemInfo.ItemPos = 0;
			mod.uuid = new System.Text.StringBuilder(itemInfo.IndexID);
			mod.itemName.text = content.name;
			mod.itemCount.text = itemInfo.ItemNum.ToString();
			mod.money.text = content.salePrice.ToString();
			mod.desc.text = content.shopDes;
			mod.num = itemInfo.ItemNum;
			// sendGoBackBuy becomes the row's buy callback and sends the buyback request by uuid.
			mod.setWindowData(mod.id,sendGoBackBuy,content.salePrice,mod.uuid.ToString(),content.name,content.grade);
            // Only unbound gold is given to the row.
            mod.hasCopper = PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount;
			itemSprite sprite = mod.item.GetComponent<itemSprite>();
			sprite.SetItemInfo(itemInfo,true,false,false);
		}
		// An empty list shows the nonBuy placeholder.
		if(ShopData.GetInstance().goBackItemList.Count == 0)
		{
            shopWindowData.nonBuy.SetActive(true);
		}
        else
        {
            shopWindowData.nonBuy.SetActive(false);
        }
		shopWindowData.itemList.Reposition();
	}

	/// <summary>
	/// OnClickGoods
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnClickGoods(GameObject obj)
	{
		// The clicked collider sits two levels below the ShopItemMod; a sold-out row shows a
		// message and stops.
		if(obj.transform.parent.parent.GetComponent<ShopItemMod>().onSale == false)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有库存了"));
			return;
		}
        ShopItemMod mod = obj.transform.parent.parent.GetComponent<ShopItemMod>();

        ///////////添加提示///////////
        string moneyTypeText;
        // The VIP purchase type and the value 4 are priced in diamonds.
        if (mod.purchaseType == (byte)PurchaseType.VipBuy || mod.purchaseType == 4)
            moneyTypeText = new System.Text.StringBuilder(StringUtil.GetText("晶钻")).ToString();
        else //暂时默认为金币
            moneyTypeText = new System.Text.StringBuilder(StringUtil.GetText("金币")).ToString();
        Table_ItemContent tableItemContent = TableManager.GetItemContent(mod.itemID);
        // Amount, currency and count are wrapped in ffdc73 color tags closed by [-], and the item
        // name takes its quality color.
        string showTipText = StringUtil.GetText("是否花费{0}{1}{2}{3}购买{4}{5}{6}个{7}{8}{9}？", "[ffdc73]", GetMoneyString(mod.price), moneyTypeText, "[-]", "[ffdc73]", mod.itemCount.text, "[-]", tableItemContent.GetItemColorBBCode(), tableItemContent.name, "[-]");
        // The row is passed as callback data so that OnClickConfirmPurchase knows what to buy.
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认购买"), showTipText, -1,false, true, OnClickConfirmPurchase,null,null,mod);
        ///////////添加提示///////////
	}

    private string GetMoneyString(int money)
    {
        // Amounts above 99999 are scaled by 0.0001 and given a V suffix, so 150000 shows as 15V.
        if (money > 99999)
        {
            return string.Format("{0}V", money * 0.0001F);
        }
        return money.ToString();
    }

    private void OnClickConfirmPurchase(bool state,bool autoBuy, object data)
    {
        if (state && data != null)
        {
            ShopItemMod mod = (ShopItemMod)data;
            if (mod != null)
            {
                // purchaseType + 1 is passed on, and the sound plays once the request has gone to
                // the manager.
                SuiShenShopManager.GetInstance().RequestPurchaseGoods(mod.goodsId, mod.itemID, (byte)(mod.purchaseType + 1));
                SoundManager.Play(214, WindowSoundSource.BeiBao);
            }
        }
    }

	/// <summary>
	/// OnClickGoodsIcon
	/// </summary>
	/// <param name="obj">Object.</param>
	public void OnClickGoodsIcon(GameObject obj)
	{
		// Icon clicks show tips for the row's item id without buying.
		ShopItemMod mod = obj.transform.parent.parent.GetComponent<ShopItemMod>();
		if (mod != null)
		{
			ItemTipsWindowManager.GetInstance.ShowItemTips(mod.itemID);
		}		
	}
	
	public void sendGoBackBuy(int buyItemID, int isUseBindCopper, int buyCount,string uuid,string itemName,int grade)
	{
		// Only uuid is sent; the other parameters exist to match the row's callback signature.
		NPCShowWindowManage.GetInstance().sendShopGoBackBuy(uuid);
	}
}
