/*
 * Drives the NPC shop screen. It fills one item table with either the shop's goods or the buy-back
 * list, depending on the selected tab, and colours each price against the player's gold. Buy,
 * buy-back and bulk-sell clicks become confirmation dialogs and then trade requests through
 * NPCShowWindowManage. The manager assigns shopWindowData before calling Init, and InitLis runs
 * later, once the backpack reports it has loaded. tempGo records the tab on screen. shopSendData
 * carries a pending purchase from sendBuy to the confirm callback, and bulk selling reads the
 * selection held by NBackPackWindowManager.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;

/// <summary>
/// 交易过程窗口
/// </summary>
public class NPCShowWindow : UIWindow
{
	#region 变量
	/// <summary>
	/// A pending purchase, filled by sendBuy and read by onClickPanelEvent when the player
	/// confirms; isUseBindCopper is kept as a byte because sendShopTrade takes moneyType as a byte.
	/// </summary>
	public class ShopSendData
	{
		public int buyID;
		public int buyCount;
		public byte isUseBindCopper;
	}
	/// <summary>
	/// Once SetShopData sets this it is not cleared here, so every later rebuild prepends a null
	/// group and shifts the real groups up by one tab index.
	/// </summary>
	private bool isAddNull;
	public NpcShopWindowData shopWindowData;
	public DiKuangWindowManager.BackDelegate backOnClick;
	/// <summary>
	/// Index of the tab currently shown; starting at -1 means the first click on any tab always
	/// rebuilds, and SetShopGoBackData only draws when this is 2.
	/// </summary>
	public int tempGo = -1;
	public string currUUid;
	/// <summary>
	/// 保存要示发送的窗口值
	/// </summary>
	ShopSendData shopSendData ;
	#endregion

	#region 方法重写
	public override void Init()
	{
		shopWindowData.lotShellSpr.value = true;
		UpDataShopLotShellBtn();
	}

	/// <summary>
	/// 添加监听
	/// </summary>
	public void InitLis()
	{
		UIEventListener.Get(shopWindowData.shellBtn).onClick += ShopBtnClick;
		for (int i = 0; i < shopWindowData.buyShellSelectUitable.children.Count; i++) {
			GameObject go = shopWindowData.buyShellSelectUitable.children[i].gameObject;
			UIEventListener.Get(go).onClick += OnToggle;
		}
		// lotShellSpr drives the backpack's multi-select mode through OnChange.
		EventDelegate.Add(shopWindowData.lotShellSpr.onChange, OnChange); 
	}

	void OnChange()
	{
		// Toggle off opens the backpack's multi-select mode and toggle on closes it; open tips are
		// closed and the sell button recoloured because the selection may have changed.
		if (!shopWindowData.lotShellSpr.value) {
			NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect(true,null);
		} else {
			NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect(false,null);
		}
		ItemTipsWindowManager.GetInstance.CloseAllTips();
		UpDataShopLotShellBtn();
	}

	/// <summary>
	/// 选中切换卡
	/// </summary>
	/// <param name="go"></param>
	void OnToggle(GameObject go)
	{
		// IndexOf returns -1 for an object that is not a tab, which is stored but draws nothing;
		// clicking the third tab gives 2 and shows the buy-back list.
		int index = shopWindowData.buyShellSelectUitable.children.IndexOf(go.transform);
		if (tempGo == index) {
			return;
		}
		tempGo = index;
		if (index >= 0) {
			if (index == 0) {
				SetShopData (0,false);
			} else if (index == 1) {
				SetShopData (1, false);
			} else if (index == 2) { 
				SetShopGoBackData (); 
			}
		}
	}

	/// <summary>
	/// 货币更新
	/// </summary>
	public void upDataCopper()
	{
		for (int i = 0; i < shopWindowData.itemList.children.Count; i++) {
			ShopItemMod t = shopWindowData.itemList.children [i].GetComponent<ShopItemMod> ();
			t.hasCopper = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst ().CurrencyInfo.GetAllGoldCoinsCount ();
			// money.text holds the integer price written by SetShopData or SetShopGoBackData; with
			// price 500 and 300 gold both labels turn red, and with 300 gold and price 300 they
			// stay white.
			if (int.Parse (t.money.text) > MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst ().CurrencyInfo.GetAllGoldCoinsCount ()) {
				t.money.color = Color.red;
				t.zongJia.color = Color.red;
			} else {
				t.money.color = Color.white;
				t.zongJia.color = Color.white;
			}
		}
	}

	/// <summary>
	/// 设置购买
	/// </summary>
	public void SetShopData(int type = 0 ,bool isRev = true)
	{
		if (shopWindowData == null || shopWindowData.itemList == null) {
			return;
		}
		shopWindowData.itemList.DestroyChildren();
		shopWindowData.scrollBar.value = 0;

		// Groups come from ShopData.zItem in the dictionary's enumeration order, so tab index j
		// selects the j-th group.
		List<itemGroupVo> itemGroup = new List<itemGroupVo> (ShopData.GetInstance().zItem.Values);
		// With a non-zero tab requested, only one group and isRev true, a null is prepended and
		// tab 1 is switched on; for example type 1 with one group gives [null, group], and index 1
		// finds the real group.
		if (type > 0 && itemGroup.Count <= 1 && isRev) {
			isAddNull = true;
			shopWindowData.buyShellSelectUitable.children [1].GetComponent<UIToggle> ().value = true;
		}
		if (isAddNull) {
			itemGroup.Insert (0, null);
		}
		// Only the group whose index equals type is drawn; a null placeholder at that index leaves
		// the table empty.
		for (int j = 0; j < itemGroup.Count; j++) {
			if (j == type) {
				itemGroupVo toItem = itemGroup [j];
				if (toItem != null) {
					List<itemVo> toItemList = new List<itemVo> (toItem.itemList.Values);
					for (int i = 0; i < toItemList.Count; i++) {
						itemVo it = toItemList [i];
						GameObject go = shopWindowData.itemList.AddItemToTable ("0");
						ShopItemMod t = go.GetComponent<ShopItemMod> ();
						t.id = it.itemID;
						Table_ItemContent item = TableManager.GetItemContent (it.itemID);
						t.itemName.text = item.name;
						t.money.text = item.buyPrice.ToString ();
						t.desc.text = item.shopDes;
						
						UIEventListener.Get (t.lookBtn).onClick = LookItem;
						// New goods use sendBuy as the buy callback and an empty uuid, since they
						// have no instance id yet.
						t.setWindowData (t.id, sendBuy,item.buyPrice, string.Empty, item.name,item.grade);
						t.hasCopper = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst ().CurrencyInfo.currentGoldCoinsCount;
						
						itemSprite sprite = t.item.GetComponent<itemSprite> ();
						MelroLix.ARpg.GameInfo.ItemInfo info = new MelroLix.ARpg.GameInfo.ItemInfo ();
						// The tip icon is built from table data alone, with ModelID set to the
						// table id and a count of 1.
						info.ItemType = -1;
						info.ModelID = t.id;
						info.ItemNum = 1;
						info.grade_limit = item.grade;
						sprite.SetItemInfo (info, true, false, false);
					}
				}
			}
		}

		shopWindowData.itemList.Reposition ();
		// upDataCopper replaces hasCopper with the total gold count and sets the price colours.
		upDataCopper ();
	}

	/// <summary>
	/// 回购
	/// </summary>
	public void SetShopGoBackData()
	{
		// The manager calls this whenever buy-back data arrives, so the data is stored but drawn
		// only while the buy-back tab is selected.
		if (tempGo != 2) {
			return;
		}
		shopWindowData.scrollBar.value = 0;
		shopWindowData.itemList.DestroyChildren ();
		for (int i = 0; i < ShopData.GetInstance().goBackItemList.Count; i++) {
			MelroLix.ARpg.GameInfo.ItemInfo info = ShopData.GetInstance().goBackItemList [i];
			Table_ItemContent t = TableManager.GetItemContent (info.ModelID);

			GameObject go = shopWindowData.itemList.AddItemToTable ("0");
			ShopItemMod mod = go.GetComponent<ShopItemMod> ();
			UIEventListener.Get (mod.lookBtn).onClick = LookItem;
			info.ItemPos = 0;
			// The item's IndexID becomes the row's uuid, which sendGoBackBuy sends to identify the
			// item being bought back.
			mod.uuid = new System.Text.StringBuilder (info.IndexID);
			mod.itemName.text = t.name;
			// Buy-back rows are priced at salePrice, whereas new goods use buyPrice.
			mod.money.text = t.salePrice.ToString ();
			mod.desc.text = t.shopDes;
			mod.num = info.ItemNum;
			mod.setWindowData (mod.id, sendGoBackBuy, t.salePrice, mod.uuid.ToString(),t.name,t.grade);
			mod.hasCopper = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst ().CurrencyInfo.currentGoldCoinsCount;
			itemSprite sprite = mod.item.GetComponent<itemSprite> ();
			sprite.SetItemInfo (info, true, false, false);
		}

		shopWindowData.itemList.Reposition ();
		upDataCopper ();
	}

	public void LookItem(GameObject go)
	{
		// Finds the row whose look button was clicked and shows tips for that row's ModelID.
		for (int i = 0; i < shopWindowData.itemList.children.Count; i++) {
			ShopItemMod t = shopWindowData.itemList.children [i].GetComponent<ShopItemMod> ();
			if (t.lookBtn == go) {
				ItemTipsWindowManager.GetInstance.ShowItemTips (t.item.GetComponent<itemSprite> ().itemInfo.ModelID);
				break;
			}
		}
	}

	public void Close()
	{
	}
	#endregion

	#region//一些方法交互

	public void UpDataShopLotShellBtn()
	{
		if(shopWindowData == null) return;
		UISprite  t = shopWindowData.shellBtn.transform.FindChild ("Background").GetComponent<UISprite> ();
		// White only when multi-select is open and at least one item is selected, otherwise gray;
		// ShopBtnClick checks the same conditions before selling.
		if (NBackPackWindowManager.GetInstance().isOpenLotSelectState && NBackPackWindowManager.GetInstance().selectItemPos != null && NBackPackWindowManager.GetInstance().selectItemPos.Count > 0) {
			t.color = Color.white;
		} else {
			t.color = Color.gray;
		}
	}

	void sendBuy(int buyItemID, int isUseBindCopper, int buyCount, string uuid,string itemName,int itemGrade)
	{
		shopSendData = new ShopSendData ();
		shopSendData.buyCount = buyCount;
		shopSendData.buyID = buyItemID;
		shopSendData.isUseBindCopper = (byte)isUseBindCopper;
		Table_ItemContent t = TableManager.GetItemContent (buyItemID);
		// Total cost is the table buyPrice times the count, for example 120 × 5 = 600.
		int money = t.buyPrice * buyCount;
		// The bracketed arguments wrap the amount, count and item name in colour markup, and "[-]"
		// closes each one.
		string str = StringUtil.GetText("是否花费{0}{1}金币{2}购买{3}{4}{5}个{6}{7}{8}？", new object[]{"[ffdc73]",GetMoneyString(money),"[-]","[ffdc73]",buyCount,"[-]",t.GetItemColorBBCode(), itemName,"[-]"});
		ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("购买物品"), str, onClickPanelEvent, null, (byte)0, true);

	}

	string GetMoneyString(int money)
	{
		// Above 99999 the amount is shown in units of ten thousand with a "w" suffix, for example
		// 250000 gives "25w", while 99999 is shown in full.
		return money > 99999 ? string.Format ("{0}w", money * 0.0001f) : money.ToString ();
	}

	/// <summary>
	/// 点击确定购买
	/// </summary>
	/// <param name="state"></param>
	/// <param name="data"></param>
	void onClickPanelEvent(bool state, object data)
	{
		// Confirming sends a type 0 (buy) trade for the current npcType and keeps shopSendData;
		// cancelling discards it.
		if (state && shopSendData != null) {
			NPCShowWindowManage.GetInstance ().sendShopTrade (0, (byte)ShopData.GetInstance ().npcType, shopSendData.buyID, shopSendData.buyCount, shopSendData.isUseBindCopper);
		} else {
			shopSendData = null;
		}
	}

	/// <summary>
	/// 购买回购的背包中的道具
	/// </summary>
	/// <param name="buyItemID"></param>
	/// <param name="isUseBindCopper"></param>
	/// <param name="buyCount"></param>
	public void sendGoBackBuy(int buyItemID, int isUseBindCopper, int buyCount, string uuid,string  itemName,int grade)
	{
		// Only uuid reaches the server; the other parameters exist to match the row callback
		// signature.
		NPCShowWindowManage.GetInstance ().sendShopGoBackBuy (uuid);
	}
	/// <summary>
	/// 出售背包
	/// </summary>
	void lotShell( bool state, object data)
	{
		// Sends one type 1 trade per selected backpack position, each with count 1 and moneyType
		// 1; afterwards OpenOrCloseLotSelect(true) and a button refresh run whether or not the
		// player confirmed.
		if(state && NBackPackWindowManager.GetInstance().selectItemPos != null){
			for (int i = 0; i < NBackPackWindowManager.GetInstance().selectItemPos.Count; i++) {
				NPCShowWindowManage.GetInstance ().sendShopTrade (1, (byte)ShopData.GetInstance ().npcType, NBackPackWindowManager.GetInstance ().selectItemPos [i], 1, 1);
			}
		}
		NBackPackWindowManager.GetInstance().OpenOrCloseLotSelect(true,null);
		UpDataShopLotShellBtn();
	}

	/// <summary>
	/// 批量出售按钮
	/// </summary>
	public void ShopBtnClick( GameObject go )
	{
		// If any selected item has grade above 2, a warning dialog with lotShell as its callback
		// is shown instead; for grades 1 and 3 the dialog appears, and for grades 1 and 2 the
		// items sell at once.
		if (shopWindowData.shellBtn == go) {
			if (NBackPackWindowManager.GetInstance ().selectItemPos != null 
				&& NBackPackWindowManager.GetInstance ().isOpenLotSelectState 
				&& NBackPackWindowManager.GetInstance().selectItemPos.Count > 0) {
				for (int i = 0; i < NBackPackWindowManager.GetInstance ().selectItemPos.Count; i++) {
					MelroLix.ARpg.GameInfo.ItemInfo info = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)NBackPackWindowManager.GetInstance().selectItemPos[i]);
					Table_ItemContent t = TableManager.GetItemContent (info.ModelID);
					if (t.grade > 2) {
						ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("注意"), StringUtil.GetText("选择出售的物品中有价值不菲的物品，确定出售吗？"), lotShell, null, null, false);
						return;
					}
				}
				lotShell (true,null);
			}
		}
	}
	#endregion
}
