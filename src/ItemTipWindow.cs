/*
 * Builds the tooltip panels for bag items, equipment, fire parameters and skills, and turns clicks
 * on their buttons into requests sent through the game's manager singletons. Init must run first:
 * it casts the window data, hides every panel and attaches the shared click handlers. A show
 * method then switches on one panel, fills it from the item table and the ItemInfo, and sets
 * button labels and visibility from whichever other window is open. The same open-window state,
 * the button label text, and the modelID and itemPos stored in windowData decide later what each
 * click handler does. Most actions end by closing all tips through ItemTipsWindowManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// One instance drives every tip panel at once, so values written into windowData by one show call
/// stay there until the next show call overwrites them.
/// </summary>
public class ItemTipWindow : UIWindow
{
    /// <summary>
    /// Assigned in Init by casting the incoming data. It holds the panel objects and their widgets,
    /// plus the modelID and itemPos of the shown item, which the click handlers read back.
    /// </summary>
    public ItemTipsWindownData windowData;
    /// <summary>
    /// Colour prefix passed as the first format argument for the fire description in
    /// showFireParamTips.
    /// </summary>
    private string fireTipsColor = "[b0f5ff]";
    /// <summary>
    /// These two strings are written into the batch and use buttons for kind 6 items. The click
    /// handlers compare the button label against them with Equals, so both sides must resolve to
    /// the same text.
    /// </summary>
    private string SMELT_INSET_TEXT = StringUtil.GetText("熔炼"); //兼容服务端文字包
    private string UPGRADE_INSET_TEXT = StringUtil.GetText("升级"); //兼容服务端文字包

    public override void Init(Window data)
    {
        // Order matters here: initView hides every panel before the listeners are attached, so a
        // panel is visible only after a later show call.
        base.Init();
        // The cast throws InvalidCastException if Init receives any Window that is not an
        // ItemTipsWindownData.
        windowData = (ItemTipsWindownData)data;
        initView();
        initListener();

        // Fetched again after base.Init, so the label comparisons use the text resolved at Init
        // time rather than at field initialisation.
        SMELT_INSET_TEXT = StringUtil.GetText("熔炼"); //兼容服务端文字包
        UPGRADE_INSET_TEXT = StringUtil.GetText("升级"); //兼容服务端文字包
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    /// <summary>
    /// Handlers are attached with +=, so calling this twice on the same widgets would run every
    /// handler twice per click. Several buttons share onClick, which then works out the action by
    /// comparing the clicked object with the stored references. The show methods later replace
    /// upBtn and useBtn handlers with plain assignment.
    /// </summary>
    private void initListener()
    {
        ItemTipData itemData = windowData.itemTipsData;
        UIEventListener.Get(itemData.CloseBtn).onClick += onClick;
        UIEventListener.Get(itemData.batchBtn).onClick += onClickBatchButton;
        UIEventListener.Get(itemData.useBtn).onClick += onClickUseButton;
        UIEventListener.Get(itemData.TanWeiItemBuy).onClick += onClick;
        UIEventListener.Get(itemData.TanWeiItemLook).onClick += onClick;

        EquipTipsData equipData = windowData.equipTipsData;
        UIEventListener.Get(equipData.CloseBtn).onClick += onClick;
        // On the main panel upBtn goes through OnClickEquipLeftButton, which picks between sell,
        // place, attach and strengthen. On the comparison panel upBtn goes straight to
        // strengthening.
        UIEventListener.Get(equipData.upBtn).onClick += OnClickEquipLeftButton;
        UIEventListener.Get(equipData.downBtn).onClick += onClick;
        UIEventListener.Get(equipData.replaceBtn).onClick += onClick;
        UIEventListener.Get(equipData.TanWeiEquipBuy).onClick += onClick;
        UIEventListener.Get(equipData.TanWeiEquipLook).onClick += onClick;

        EquipTipsData duibiEquipData = windowData.equipDuibiTipsData;
        UIEventListener.Get(duibiEquipData.downBtn).onClick += onClick;
        UIEventListener.Get(duibiEquipData.upBtn).onClick += OnOpenStrengthenEquipPanel;
    }

    /// <summary>
    /// Acts only when the button label equals SMELT_INSET_TEXT, which showItemTipsWindow writes for
    /// kind 6 items. Any other label makes the click do nothing.
    /// </summary>
    void onClickBatchButton(GameObject go)
    {
        if (windowData.itemTipsData.batchBtn.GetComponentInChildren<UILabel>().text.Equals(SMELT_INSET_TEXT))
        {
            // itemPos is narrowed to short for the request. The trailing 0 is passed through
            // unchanged.
            short itemPos = (short)windowData.itemTipsData.itemPos;
            EquipWindowManager.GetInstance().SmeltInsetConfirm(windowData.itemTipsData.modelID, itemPos, 0);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
    }

    void onClickUseButton(GameObject go)
    {
        // The label test comes before every panel-type test, so an upgrade label wins whatever
        // panel is open. Branches run in order and only the first match acts. If nothing matches,
        // the tip stays open.
        if (windowData.itemTipsData.useBtn.GetComponentInChildren<UILabel>().text.Equals(UPGRADE_INSET_TEXT))
        {
            short itemPos = (short)windowData.itemTipsData.itemPos;
            EquipWindowManager.GetInstance().UpgradeInset(windowData.itemTipsData.modelID, itemPos, 0);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_AllEquipOpen)
        {
            // Sends one use request for the stored position, then plays the sound for the stored
            // model, then closes the tips.
            BackPackManager.GetInstance().SendUseItemServer((short)windowData.itemTipsData.itemPos, 1);
            
            BackPackManager.GetInstance().PlayUseEquipSound(windowData.itemTipsData.modelID);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_AllShopOpen
            || BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_SaleEquipOpen)
        {
            // Sale uses the backpack's first selected position, not itemTipsData.itemPos.
            // selectItemPos must hold at least one entry here.
            int currPos = NBackPackWindowManager.GetInstance().selectItemPos[0];
            BackPackManager.GetInstance().sendShopTrade(1, ShopData.GetInstance().npcType, currPos, 1, 1);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_ChatOpen)
        {
        }
        else if (MoHeWindowManager.GetInstance().IsOpen)
        {
            // This test runs after the chat test and before the mail test, so an open MoHe window
            // takes precedence over a mail panel.
            MoHeWindowManager.GetInstance().ReadyCompoundEquip();
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_MailOpen)
        {
            MailWindowManager.GetInstance().AddGoodsToAccessoryUI();
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
    }

    #region 打开装备强化界面
    void OnOpenStrengthenEquipPanel(GameObject go)
    {
        // Blocks only when the status list has an entry and its first entry is false. An empty
        // list lets the panel open.
        if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count > 0 && EquipWindowManager.GetInstance().equipOpenPartStatus[0] == false)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("装备功能未开启"));
            return;
        }

        // Closes the DiKuang window, opens the equipment window, then registers ChooseItem with
        // the button's name as its parameter. The show methods set that name to the item position.
        DiKuangWindowManager.GetInstance().OnClickClose();
        EquipWindowManager.GetInstance().Open();
        EquipWindowManager.GetInstance().SetOpenCallBack(ChooseItem, go.name);
    }

    void ChooseItem(System.Object param)
    {
        // Example: showEquipTipsWindow renamed upBtn to "5" for ItemPos 5, so this parses 5 and
        // selects that slot. A button name that is not an integer makes int.Parse throw
        // FormatException.
        int itemPos = int.Parse((string)param);
        EquipWindowManager.GetInstance().GetWindow().ChooseItem(itemPos);
    }
    #endregion

    /// <summary>
    /// Goes through the same open-window tests as the upBtn labels set in showEquipTipsWindow: shop
    /// sells, MoHe places, mail attaches. Any other state falls through to opening the strengthen
    /// panel for the position held in the button name.
    /// </summary>
    void OnClickEquipLeftButton(GameObject go)
    {
        //判断是否处于打开商店状态
        if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_AllShopOpen
            || BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_SaleEquipOpen)
        {
            int currPos = NBackPackWindowManager.GetInstance().selectItemPos[0];
            BackPackManager.GetInstance().sendShopTrade(1, ShopData.GetInstance().npcType, currPos, 1, 1);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (MoHeWindowManager.GetInstance().IsOpen)
        {
            MoHeWindowManager.GetInstance().ReadyCompoundEquip();
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_MailOpen)
        {
            MailWindowManager.GetInstance().AddGoodsToAccessoryUI();
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else
        {
            OnOpenStrengthenEquipPanel(go);
        }
    }

    void onClick(GameObject go)
    {
        // Checked before any button test. While the level award window is open, every click routed
        // here closes the tips and turns the joystick off, whichever button was pressed.
        if (LevelAwardWindowManager.GetInst().IsOpen)
        {
            ItemTipsWindowManager.GetInstance.CloseAllTips();
            MainWindowManager.GetInstance().JoystickActive = false;
            return;
        }
        // From here on the action is chosen by reference equality between the clicked GameObject
        // and the widgets stored in windowData. Each stall button forwards 0 for buy or 1 for
        // look.
        if (go == windowData.equipTipsData.TanWeiEquipBuy || go == windowData.itemTipsData.TanWeiItemBuy)
        {
            BaiTanWindowManage.GetInstance().TipsBtnClick(0);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (go == windowData.equipTipsData.TanWeiEquipLook || go == windowData.itemTipsData.TanWeiItemLook)
        {
            BaiTanWindowManage.GetInstance().TipsBtnClick(1);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (go == windowData.itemTipsData.CloseBtn || go == windowData.equipTipsData.CloseBtn)
        {
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (go == windowData.itemTipsData.batchBtn)
        {
        }
        else if (go == windowData.equipDuibiTipsData.CloseBtn)
        {
            windowData.equipDuibiTipsWindow.SetActive(false);

        }
        else if (go == windowData.equipTipsData.downBtn)
        {
            // Moves the item at the stored position to position 0 and then closes the tips.
            BackPackManager.GetInstance().SendChangeItemPosServer((short)windowData.equipTipsData.itemPos, 0);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (go == windowData.equipTipsData.replaceBtn)
        {
            // The target position comes from the item table row for the stored model, cast to
            // short, so the item is sent to its table slot.
            Table_ItemContent item = TableManager.GetItemContent(windowData.equipTipsData.modelID);
            BackPackManager.GetInstance().SendChangeItemPosServer((short)windowData.equipTipsData.itemPos, (short)item.position);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
        else if (go == windowData.equipDuibiTipsData.downBtn)
        {
            // Same move as the main panel's down button, but it uses the comparison panel's stored
            // position.
            BackPackManager.GetInstance().SendChangeItemPosServer((short)windowData.equipDuibiTipsData.itemPos, 0);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
    }

    /// <summary>
    /// Hides the batch, item, equipment, comparison and skill panels. Each show method switches on
    /// only the panel it needs.
    /// </summary>
    public void initView()
    {
        windowData.batchUseWindow.SetActive(false);
        windowData.itemTipsWindow.SetActive(false);
        windowData.equipTipsWindow.SetActive(false);
        windowData.equipDuibiTipsWindow.SetActive(false);
        windowData.FireSkillTipsWindow.SetActive(false);
    }

    //装备通用提示初始化
    void initEquipData(EquipTipsData data, Table_ItemContent content, ItemInfo info)
    {
        // Fills the fields shared by the main and comparison equipment panels. Callers store
        // modelID and itemPos and set the buttons first. Each attribute section is then built and
        // hidden when its source is empty, the outer table is repositioned, and the scroll bar is
        // reset to 0.
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, data.itemIco, content.icon_id);
        setGrade(content.grade, data.grade);
        data.itemName.text = content.name;
        // A role id of 0 marks a bag item, whose strengthen-star row is cleared. Any other owner
        // gets stars built from StrengthGrade.
        if (info.ItemRoleId == 0)
        {
            data.qiangHuaLVTable.DestroyChildren();
        }
        else
        {
            SetEquipStrengthGradeData(data, info.StrengthGrade);
        }
        data.lv.text = StringUtil.GetText("{0}级", content.grade_limit);
        data.part.text = GetPositionName(content.position);
        data.job.text = GetZhiyeName(content.occupation_id);
        // Bag items show full durability. Example: max 100 and current 40 give "40/100" on a worn
        // item and "100/100" for a bag item.
        var durability = info.ItemRoleId == 0 ? info.MaxDurability : info.CurrDurability;
        data.naiJiu.text = string.Format("{0}/{1}", durability, info.MaxDurability);
        data.zhanliMix.SetCombatPowerStr(info.GSValue);

        data.zhanLiGameobj.transform.Find("Label").gameObject.SetActive(false);
        data.zhanLiGameobj.transform.Find("Label").gameObject.SetActive(true);
        
        //roleID等于0 表示道具背包物品，道具背包的物品不显示战力、强化等级信息
        data.zhanLiGameobj.SetActive(info.ItemRoleId == 0 ? false : true);

        data.bindable.text = info.ItemIsBinding ? StringUtil.GetText("已绑定") : StringUtil.GetText("未绑定");

        SetPriceData(content.is_sale, data.price, content.salePrice);
        data.rpDres.text = content.rp_description.ToString();

        // 物品属性部分
        ItemTipsAttributeTemp baseTemp = data.baseAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp jinglianTemp = data.jinglianAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp hideTemp = data.hideAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp moheTemp = data.moheAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
		ItemTipsAttributeTemp qianzhuiTemp = data.qianzhuiAttribute.GetComponent<ItemTipsAttributeTemp>();
		// Each Prase method returns false when its source list is null or empty, and its section
		// is then deactivated. On true, the section's child table is repositioned so the new rows
		// are laid out.
		bool baseResult = PraseBaseAttribute(info, baseTemp.childTable);
        if (!baseResult)
        {
            data.baseAttributeAdd.SetActive(false);
        }
        else
        {
            baseTemp.childTable.Reposition();
        }

        bool jinglianResult = PraseJinglianAttribute(info, jinglianTemp.childTable);
        if (!jinglianResult)
        {
            data.jinglianAttributeAdd.SetActive(false);
        }
        else
        {
            jinglianTemp.childTable.Reposition();
        }

        bool hideResult = PraseYingChangAttribute(info, hideTemp.childTable);
        if (!hideResult)
        {
            data.hideAttributeAdd.SetActive(false);
        }
        else
        {
            hideTemp.childTable.Reposition();
        }

        bool moheResult = PraseMoheAttribute(info, moheTemp.childTable);
        if (!moheResult)
        {
            data.moheAttributeAdd.SetActive(false);
        }
        else
        {
            moheTemp.childTable.Reposition();
        }

		bool qianzhuiResult = PraseQianZhuiAttribute(info, qianzhuiTemp.childTable, qianzhuiTemp);
		if (!qianzhuiResult)
		{
			data.qianzhuiAttribute.SetActive(false);
		}
		else
		{
			qianzhuiTemp.childTable.Reposition();
		}

		// Runs after every section has been filled or hidden. Setting the bar value to 0 scrolls
		// the content back to its start.
		data.content.Reposition();
        data.bar.value = 0;
    }

    //设置装备强化等级
    void SetEquipStrengthGradeData(EquipTipsData data, int strengthGrade)
    {
        // Splits the grade into a star-sprite tier and a star count. An exact multiple of 10
        // becomes ten stars of the tier below. Examples: 23 gives tier 2 and 3 stars, 20 gives
        // tier 1 and 10 stars, 7 gives tier 0 and 7 stars, 0 gives no stars.
        int starId = strengthGrade / 10;
        int starNum = strengthGrade % 10;
        if (starNum == 0 && strengthGrade >= 10)
        {
            starNum = 10;
            starId -= 1;
        }
        // The sprite is set on the row template before the rows are destroyed and added again, so
        // the template already carries the new tier when the stars are added.
        data.qiangHuaLVTable.itemTemplate.transform.GetChild(0).GetComponent<UISprite>().spriteName = GetStarName(starId);
        data.qiangHuaLVTable.DestroyChildren();
        for (int i = 0; i < starNum; ++i)
            data.qiangHuaLVTable.AddItemToTable("0");
        data.qiangHuaLVTable.Reposition();
    }

    string GetStarName(int starId)
    {
        // Tiers 0 to 5 map to six sprite names. Any other tier, including negatives, falls back to
        // the first one.
        switch (starId)
        {
            case 0:
                return "品质星星-1";
            case 1:
                return "品质星星-2";
            case 2:
                return "品质星星-3";
            case 3:
                return "品质星星-4";
            case 4:
                return "品质星星-5";
            case 5:
                return "品质星星-6";
            default:
                return "品质星星-1";
        }
    }

    void showEquipDuibi(ItemInfo info)
    {

        // A null item, meaning nothing was found at the compared position, hides the comparison
        // panel and stops.
        if (info != null)
            windowData.equipDuibiTipsWindow.SetActive(true);
        else
        {
            windowData.equipDuibiTipsWindow.SetActive(false);
            return;
        }

        // Stored so that onClick's comparison down button moves this item. The button name carries
        // the position for ChooseItem.
        windowData.equipDuibiTipsData.modelID = info.ModelID;
        windowData.equipDuibiTipsData.itemPos = info.ItemPos;
        EquipTipsData data = windowData.equipDuibiTipsData;
        data.upBtn.gameObject.name = info.ItemPos.ToString();
        Table_ItemContent content = TableManager.GetItemContent(info.ModelID);
        data.state.text = StringUtil.GetText("[ffdc73]身上装备");
        initEquipData(data, content, info);
    }


    void showEquipTipsWindow(Table_ItemContent content, ItemInfo info)
    {
        // The plain assignment below throws away every upBtn handler, including a buy-back handler
        // left by an earlier call, and restores OnClickEquipLeftButton.
        windowData.equipTipsWindow.SetActive(true);
        EquipTipsData equipData = windowData.equipTipsData;
        UIEventListener.Get(equipData.upBtn).onClick = OnClickEquipLeftButton;
        // Three cases by owner: the local pawn's actor id, 0 for a bag item, and anything else,
        // which is treated as another owner.
        if (info.ItemRoleId == ActorsManager.Instance.SelfPawn.ActorId)
        {
            // Accepts positions 1 through 13, and only while the equipment window is closed. Every
            // other position for the same owner drops to the view-only layout below.
            if (info.ItemPos > 0 && info.ItemPos < 14 && EquipWindowManager.GetInstance().IsOpen == false)//这个物品是角色身上装备,并且不是点击强化界面装备（强化界面装备有提升按钮）
            {
                equipData.state.text = StringUtil.GetText("[ffdc73]身上装备");
                //显示按钮状态
                equipData.replaceBtn.SetActive(false);
                equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("提升");
                equipData.upBtn.gameObject.name = info.ItemPos.ToString();
                equipData.upBtn.SetActive(true);
                equipData.downBtn.SetActive(true);
            }
            else
            {
                equipData.state.text = StringUtil.GetText("查看装备");
                // An open stall window takes priority over every panel-type label.
                if (BaiTanWindowManage.GetInstance().IsOpen)
                {
                    equipData.TanWeiEquipBuy.SetActive(true);
                    equipData.TanWeiEquipLook.SetActive(true);
                    equipData.replaceBtn.SetActive(false);
                    equipData.downBtn.SetActive(false);
                    equipData.upBtn.SetActive(false);
                }
                else
                {
                    if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_MailOpen)
                    {
                        equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]寄出");
                        equipData.downBtn.SetActive(false);
                        equipData.replaceBtn.SetActive(false);
                    }
                    else if (BackPackManager.GetInstance().openPanelType >= eOpenPart.eBPT_AllEquipOpen)
                    {
                        equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("提升");
                        equipData.upBtn.gameObject.name = info.ItemPos.ToString();
                        equipData.downBtn.SetActive(false);
                        equipData.replaceBtn.SetActive(true);
                    }
                    else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_AllShopOpen
                        || BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_SaleEquipOpen)
                    {
                        equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("卖出");
                        equipData.downBtn.SetActive(false);
                        equipData.replaceBtn.SetActive(false);
                    }
                    else if (MoHeWindowManager.GetInstance().IsOpen)
                    {
                        equipData.downBtn.SetActive(false);
                        equipData.replaceBtn.SetActive(false);
                        equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]放置");
                    }
                    else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_ATSTOREOpen)
                    {
                        equipData.replaceBtn.SetActive(false);
                        equipData.downBtn.SetActive(false);
                        equipData.upBtn.SetActive(false);
                    }
                    else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_ChatOpen)
                    {
                        equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("发送到聊天框");
                        equipData.downBtn.SetActive(false);
                        equipData.replaceBtn.SetActive(false);
                    }
                    // Runs after the chain, so an open settlement window hides all three buttons
                    // whatever label was set above.
                    if (FuBenJieSuanWindowManager.GetInstance().IsOpen)
                    {
                        equipData.replaceBtn.SetActive(false);
                        equipData.downBtn.SetActive(false);
                        equipData.upBtn.SetActive(false);
                    }
                }
            }
        }
        else if (info.ItemRoleId == 0)
        {
            //物品背包-查看物品tips
            if ((SuiShenShopManager.GetInstance().IsOpen) 
                && (SuiShenShopManager.GetInstance().GetWindow() != null) 
                && (SuiShenShopManager.GetInstance().GetWindow().shopWindowData.currShopOnShow == (int)ConstantData.SHOP_MENUDATA.BUYOUTSHOP)
                )
            {
                equipData.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("回购");
                equipData.upBtn.SetActive(true);
                equipData.downBtn.SetActive(false);
                equipData.replaceBtn.SetActive(false);

                // Plain assignment replaces every click handler on upBtn, including
                // OnClickEquipLeftButton added in initListener. The button keeps only the buy-back
                // handler until the next equipment tip restores it.
                UIEventListener.Get(equipData.upBtn).onClick = OnClickPurchaseBack;
            }
            else
            {
                equipData.replaceBtn.SetActive(false);
                equipData.downBtn.SetActive(false);
                equipData.upBtn.SetActive(false);
                // Bag items outside buy-back also hide the parent of the binding label, not only
                // the label itself.
                equipData.bindable.transform.parent.transform.gameObject.SetActive(false);
            }

        }
        else
        {
            // 摆摊
            if (BaiTanWindowManage.GetInstance().IsOpen)
            {
                // Items owned by someone else get only the stall buy and look buttons, and only
                // when the stall window is open.
                equipData.TanWeiEquipBuy.SetActive(true);
                equipData.TanWeiEquipLook.SetActive(true);
                equipData.replaceBtn.SetActive(false);
                equipData.downBtn.SetActive(false);
                equipData.upBtn.SetActive(false);
            }
            else
            {
                equipData.replaceBtn.SetActive(false);
                equipData.downBtn.SetActive(false);
                equipData.upBtn.SetActive(false);
            }
        }
        // Stored before initEquipData so the down, replace and strengthen handlers act on this
        // model and position.
        equipData.modelID = content.id;
        equipData.itemPos = info.ItemPos;
        initEquipData(equipData, content, info);
    }

    void OnClickPurchaseBack(UnityEngine.GameObject obj)
    {
        // currUUid is read from the shop window. A null or empty value does nothing and leaves the
        // tip open.
        string _uuid = SuiShenShopManager.GetInstance().GetWindow().currUUid;
        if (!string.IsNullOrEmpty(_uuid))
        {
            NPCShowWindowManage.GetInstance().sendShopGoBackBuy(_uuid);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
            // Cleared after sending, so a second click on the same tip sends nothing.
            SuiShenShopManager.GetInstance().GetWindow().currUUid = string.Empty;
        }
    }

    void setGrade(int grade, UISprite gradeSprite)
    {
        // GSLevelID is indexed by the table grade. A 0 entry means there is no grade icon, so the
        // sprite is hidden.
        if (itemSprite.GSLevelID[grade] == 0)
        {
            gradeSprite.gameObject.SetActive(false);
        }
        else
        {
            gradeSprite.gameObject.SetActive(true);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, gradeSprite, itemSprite.GSLevelID[grade]);
        }
    }

    void showItemTipsWindow(Table_ItemContent content, ItemInfo info)
    {
        windowData.itemTipsWindow.SetActive(true);
        ItemTipData itemTips = windowData.itemTipsData;
        // Restores onClickUseButton on useBtn, replacing a buy-back handler that an earlier call
        // may have installed.
        UIEventListener.Get(itemTips.useBtn).onClick = onClickUseButton;
        itemTips.itemName.text = content.name;
        itemTips.lv.text = content.grade_limit + StringUtil.GetText("级");
        itemTips.text.text = content.description;
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, itemTips.itemIco, content.icon_id);
        setGrade(content.grade, itemTips.grade);
        SetPriceData(content.is_sale, itemTips.price, content.salePrice);
        itemTips.rpDres.text = content.rp_description.ToString();

        // Owned items need a positive position and a role id equal to the player's IndexID. Only
        // these get the bind state, action buttons and stored modelID and itemPos.
        if (info.ItemPos > 0 && info.ItemRoleId == PlayerGameInfo.GetInst().Data.IndexID)
        {
            itemTips.bindable.text = info.ItemIsBinding ? StringUtil.GetText("已绑定") : StringUtil.GetText("未绑定");
            // The batch button follows isBatchUse here, but the kind 6 branch below can force it
            // on.
            itemTips.batchBtn.SetActive(info.isBatchUse);
            itemTips.modelID = content.id;
            itemTips.itemPos = info.ItemPos;

            itemTips.useBtn.SetActive(true);
            // The panel type picks the use label. Item kind is checked only when no listed panel
            // type matches.
            if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_ItemOpen)
            {
                itemTips.useBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("使用");
            }
            else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_AllShopOpen || BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_SaleEquipOpen)
            {
                itemTips.useBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("卖出");
            }
            else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_CheckOut)
            {
                itemTips.useBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]放置");
            }
            else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_ChatOpen)
            {
                itemTips.useBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("发送到聊天框");
            }
            else if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_MailOpen)
            {
                itemTips.useBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]寄出");
            }
            else
            {
                // Kind 3 hides the use button. Kind 6 shows the smelt label, and the upgrade label
                // only while nextGemId is non-zero. These exact strings are what
                // onClickBatchButton and onClickUseButton test.
                if (content.kind == 3)
                {
                    itemTips.useBtn.SetActive(false);
                }
                else if (content.kind == 6)
                {
                    itemTips.batchBtn.GetChildByName("Label", true).GetComponent<UILabel>().text = SMELT_INSET_TEXT;
                    itemTips.batchBtn.SetActive(true);

                    if (content.nextGemId != 0)
                    {
                        itemTips.useBtn.GetComponentInChildren<UILabel>().text = UPGRADE_INSET_TEXT;
                        itemTips.useBtn.SetActive(true);
                    }
                    else
                    {
                        itemTips.useBtn.SetActive(false);
                    }
                }
            }
            if (FuBenJieSuanWindowManager.GetInstance().IsOpen)
            {
                // An open settlement window hides the whole button row, whatever was set above.
                itemTips.button.gameObject.SetActive(false);
            }
        }
        else
        {
            // Items that are not the player's own lose the bind row and both action buttons. Only
            // stall or buy-back can bring buttons back.
            itemTips.bindable.transform.gameObject.transform.parent.gameObject.SetActive(false);
            itemTips.batchBtn.SetActive(false);
            itemTips.useBtn.SetActive(false);
            if (BaiTanWindowManage.GetInstance().IsOpen)
            {
                itemTips.TanWeiItemBuy.SetActive(true);
                itemTips.TanWeiItemLook.SetActive(true);
                itemTips.button.gameObject.SetActive(true);
            }
            else if ((SuiShenShopManager.GetInstance().IsOpen)
                && (SuiShenShopManager.GetInstance().GetWindow() != null)
                && (SuiShenShopManager.GetInstance().GetWindow().shopWindowData.currShopOnShow == (int)ConstantData.SHOP_MENUDATA.BUYOUTSHOP)
                )
            {
                itemTips.button.gameObject.SetActive(true);
                itemTips.useBtn.SetActive(true);
                itemTips.batchBtn.SetActive(false);
                itemTips.useBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("回购");

                // Plain assignment replaces onClickUseButton on useBtn with the buy-back handler,
                // and it stays that way until the next item tip restores it.
                UIEventListener.Get(itemTips.useBtn).onClick = OnClickPurchaseBack;
            }
            else
            {
                itemTips.button.gameObject.SetActive(false);
            }
        }

        // Zeroes only z of the background's local position. x and y are kept.
        Vector3 backGroundpos = windowData.itemTipsBackGround.transform.localPosition;
        backGroundpos.z = 0;
        windowData.itemTipsBackGround.transform.localPosition = backGroundpos;
    }

    public void SetItemTipShowBeas(Table_ItemContent content)
    {
        // Shows the table description alone, with no ItemInfo, so there is no owner, position or
        // grade icon. The close button, the button row and the bind label are hidden.
        windowData.itemTipsWindow.SetActive(true);
        windowData.itemTipsData.CloseBtn.SetActive(false);
        ItemTipData itemTips = windowData.itemTipsData;
        itemTips.itemName.text = content.name;
        itemTips.lv.text = content.grade_limit + StringUtil.GetText("级");
        itemTips.text.text = content.description;
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, itemTips.itemIco, content.icon_id);
        SetPriceData(content.is_sale, itemTips.price, content.salePrice);
        itemTips.rpDres.text = content.rp_description.ToString();
        itemTips.button.gameObject.SetActive(false);
        itemTips.bindable.gameObject.SetActive(false);
        Vector3 backGroundpos = windowData.itemTipsBackGround.transform.localPosition;
        backGroundpos.z = 0;
        windowData.itemTipsBackGround.transform.localPosition = backGroundpos;
    }

    void SetPriceData(int isSale, UILabel priceLabel, int salePrice)
    {
        // The price container is the label's grandparent. It is shown with salePrice only when
        // isSale is above 0.
        GameObject priceSprite = priceLabel.gameObject.transform.parent.parent.gameObject;
        if (priceSprite == null)
        {
            return;
        }
        if (isSale > 0)
        {
            priceLabel.text = salePrice.ToString();
            priceSprite.SetActive(true);
        }
        else
        {
            priceSprite.SetActive(false);
        }
    }

    public void showMountItemTips(ItemInfo info)
    {
        windowData.itemTipsWindow.SetActive(true);

        // Moves the item panel to x -260 and keeps y and z, then fills it like any other item tip.
        var temp = windowData.itemTipsWindow.transform.localPosition;
        temp.x = -260;
        windowData.itemTipsWindow.transform.localPosition = temp;

        showInstanceItemTips(info);
    }

    public void showInstanceItemTips(ItemInfo info)
    {
        Table_ItemContent content = TableManager.GetItemContent(info.ModelID);
        showItemTipsWindow(content, info);
    }

    //角色装备
    public void showEquipTips(ItemInfo info)
    {
        // The main tip is shown first. A comparison with the worn item follows only when the panel
        // is not mail, ItemPos is above 14, checkout is not open, the equipment, settlement and
        // MoHe windows are closed, and the shop panel is not open.
        Table_ItemContent content = TableManager.GetItemContent(info.ModelID);
        showEquipTipsWindow(content, info);
        if (BackPackManager.GetInstance().openPanelType == eOpenPart.eBPT_MailOpen)
            return;
        if (info.ItemPos > 14 && BackPackManager.GetInstance().openPanelType != eOpenPart.eBPT_CheckOut
            && EquipWindowManager.GetInstance().IsOpen != true && FuBenJieSuanWindowManager.GetInstance().IsOpen != true && MoHeWindowManager.GetInstance().IsOpen != true
            )
        {
            Table_ItemContent body = TableManager.GetItemContent(info.ModelID);
            if (body == null)
            {
                return;
            }
            // Looks up the player's item at the table slot position. Example: a bag item at
            // ItemPos 20 with table position 3 is compared with whatever sits at position 3. A
            // null result hides the comparison panel.
            ItemInfo duibi = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)body.position);
            if (BackPackManager.GetInstance().openPanelType != eOpenPart.eBPT_AllShopOpen)
            {
                showEquipDuibi(duibi);
            }
        }
    }

    //显示Params的Tips
    public void showFireParamTips(int fireId)
    {
        // Every row and its children are cleared before filling, so repeated calls do not pile up
        // icons. Rows whose key never appears stay hidden.
        windowData.FireTipsWindow.SetActive(true);
        windowData.fireTipsData.vitalityParObj.SetActive(false);
        windowData.fireTipsData.temperatureParObj.SetActive(false);
        windowData.fireTipsData.intelligenceParObj.SetActive(false);
        windowData.fireTipsData.energyParObj.SetActive(false);
        windowData.fireTipsData.energy.DestroyChildren(true);
        windowData.fireTipsData.intelligence.DestroyChildren(true);
        windowData.fireTipsData.vitality.DestroyChildren(true);
        windowData.fireTipsData.temperature.DestroyChildren(true);

        Table_FireTemplate fire = TableManager.GetFireTempById(fireId);
        windowData.fireTipsData.fireName.text = string.Format("[{0}]", fire.name);
        windowData.fireTipsData.desc.text = StringUtil.GetText("{0}吞噬消耗{1}点斗气", fireTipsColor, fire.costDouqi);
        if (!fire.prop_param.Equals(""))
        {
            // prop_param is a comma-separated list of key:value pairs. Each value divided by 10,
            // as an integer, gives the icon count. Example: "501:35,503:20" puts 3 icons in the
            // vitality row and 2 in the intelligence row. Keys other than these four are ignored,
            // and a value under 10 shows its row with no icons.
            var paramStrings = fire.prop_param.Split(',');
            for (int i = 0; i < paramStrings.Length; i++)
            {
                var paramPair = paramStrings[i].Split(':');
                int propValue = int.Parse(paramPair[1]);
                int count = propValue / 10;
                if (int.Parse(paramPair[0]) == 501)
                {
                    for (int j = 0; j < count; j++)
                    {
                        // Copies are parented to the row with zero position and unit scale. The
                        // Reposition calls at the end set their final layout.
                        var itemObj = (GameObject)Instantiate(windowData.fireTipsData.vitality.itemTemplate);
                        itemObj.transform.parent = windowData.fireTipsData.vitality.transform;
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = Vector3.one;
                    }
                    windowData.fireTipsData.vitalityParObj.SetActive(true);
                }
                else if (int.Parse(paramPair[0]) == 502)
                {
                    for (int j = 0; j < count; j++)
                    {
                        var itemObj = (GameObject)Instantiate(windowData.fireTipsData.temperature.itemTemplate);
                        itemObj.transform.parent = windowData.fireTipsData.temperature.transform;
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = Vector3.one;
                    }
                    windowData.fireTipsData.temperatureParObj.SetActive(true);
                }
                else if (int.Parse(paramPair[0]) == 503)
                {
                    for (int j = 0; j < count; j++)
                    {
                        var itemObj = (GameObject)Instantiate(windowData.fireTipsData.intelligence.itemTemplate);
                        itemObj.transform.parent = windowData.fireTipsData.intelligence.transform;
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = Vector3.one;
                    }
                    windowData.fireTipsData.intelligenceParObj.SetActive(true);
                }
                else if (int.Parse(paramPair[0]) == 504)
                {
                    for (int j = 0; j < count; j++)
                    {
                        var itemObj = (GameObject)Instantiate(windowData.fireTipsData.energy.itemTemplate);
                        itemObj.transform.parent = windowData.fireTipsData.energy.transform;
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = Vector3.one;
                    }
                    windowData.fireTipsData.energyParObj.SetActive(true);
                }
            }
        }
        // The four rows are repositioned before their parent container, so the container lays out
        // rows that have already been arranged.
        windowData.fireTipsData.energy.Reposition();
        windowData.fireTipsData.intelligence.Reposition();
        windowData.fireTipsData.vitality.Reposition();
        windowData.fireTipsData.temperature.Reposition();
        windowData.fireTipsData.propParObj.Reposition();

    }

    public void ShowSkillTips(int skillId)
    {
        // The public form shows the tip at the origin and uses type 1 for the Tips icon set.
        Vector3 tipsPosition = Vector3.zero;
        ShowSkillTips(skillId, tipsPosition, 1);
    }

    private void ShowSkillTips(int skillId, Vector3 tipsPosition, int type = 1)
    {
        windowData.FireSkillTipsWindow.SetActive(true);
        windowData.FireSkillTipsWindow.transform.localPosition = tipsPosition;
        // Type 1 takes the skill icon from the Tips resources, and any other value from the Fire
        // resources.
        if (type == 1)
        {
            IconManager.SetSkillIcon(ResourcesReferenceTypeEnum.Tips, windowData.OtherFireSkillData.SkillIcon, skillId);
        }
        else
        {
            IconManager.SetSkillIcon(ResourcesReferenceTypeEnum.Fire, windowData.OtherFireSkillData.SkillIcon, skillId);
        }

        Table_SkillContent skillCon = TableManager.GetSkillContent(skillId);
        windowData.OtherFireSkillData.fireSkillName.text = string.Format("[{0}]", skillCon.name);

        SkillGui_ID skillVO = PlayerGameInfo.GetInst().SkillInfo.GetSkillVO(skillId);
        // Falls back to level 1 when the player has no record of the skill, so unlearned skills
        // show first-level data.
        int level = 1;
        if (skillVO != null)
        {
            level = skillVO.skillLevel;
        }

        Table_SkillLevelDesct skillLevelInfo = skillCon.GetSkillLevelDesc(level);
        windowData.OtherFireSkillData.SkillLavel.text = level.ToString();
        // The table time is divided by 1000 for display. Example: 2500 shows "2.5s".
        windowData.OtherFireSkillData.cdTime.text = string.Format("{0}s", skillLevelInfo.cdTime / 1000f);
        windowData.OtherFireSkillData.distance.text = skillLevelInfo.distance.ToString();
        windowData.OtherFireSkillData.douqiDemand.text = skillLevelInfo.douqiDemand.ToString();
        windowData.OtherFireSkillData.skillDesc.maxLineCount = 5;
        windowData.OtherFireSkillData.skillDesc.text = skillLevelInfo.skillDesc;
    }

    //显示技能箱的技能Tips
    public void showFireSkillTips(int skillId, int posId)
    {
        // Positions 1 to 6 get fixed offsets. 0 resizes the background to 452 by 324 and keeps the
        // current position, as does any other value. Icons then come from the Fire set.
        Vector3 tipsPosition = windowData.FireSkillTipsWindow.transform.localPosition;
        switch (posId)
        {
            case 1:
                tipsPosition = new Vector3(40f, -185f);
                break;
            case 2:
                tipsPosition = new Vector3(-110 , -185f);
                break;
            case 3:
                tipsPosition = new Vector3(110f, -185f);
                break;
            case 4:
                tipsPosition = new Vector3(-110f, -80f);
                break;
            case 5:
                tipsPosition = new Vector3(-160, -15f);
                break;
            case 6:
                tipsPosition = new Vector3(215, 45);
                break;
            case 0:
                windowData.OtherFireSkillData.fireSkillName.transform.parent.parent.FindChild("Background").GetComponent<UISprite>().SetDimensions(452, 324);
                break;
        }
        ShowSkillTips(skillId, tipsPosition, 2);
    }

    //显示奖励物品Tips
    public void showRewardTips(int goodsid)
    {
        // Reward tips set the icon from the goods id, wrap name and description in the colour
        // code, and hide the grade, close button, background, button row, price, bind and level
        // objects.
        windowData.itemTipsWindow.SetActive(true);

        IconManager.SetItemIcon(ResourcesReferenceTypeEnum.Tips, windowData.itemTipsData.itemIco, goodsid);
        Table_ItemContent content = TableManager.GetItemContent(goodsid);
        windowData.itemTipsData.grade.gameObject.SetActive(false);
        windowData.itemTipsData.itemName.text = string.Format("[99e3ff][{0}]", content.name);
        windowData.itemTipsData.text.text = string.Format("[99e3ff][{0}]", content.description);
        windowData.itemTipsData.CloseBtn.SetActive(false);

        windowData.itemTipsData.tipsBackGround.gameObject.SetActive(false);        
        windowData.itemTipsData.goodsSprite.gameObject.SetActive(false);
        windowData.itemTipsData.tipsLabel.text = "[99e3ff]" + StringUtil.GetText("奖励物品");
        windowData.itemTipsData.rpDres.gameObject.SetActive(false);
        windowData.itemTipsData.button.gameObject.SetActive(false);
        windowData.itemTipsData.shoujiaObj.SetActive(false);
        windowData.itemTipsData.bangDingObj.SetActive(false);
        windowData.itemTipsData.levelObj.SetActive(false);


    }

    //显示通用装备Tips
    public void showEquipTips(Table_ItemContent content)
    {

    }

    string GetPropertyName(int type)
    {
        // Property names come from ResourcesManager, and every attribute row uses them for its
        // title.
        return ResourcesManager.GetInst().GetPropertyName(type);
    }

    string GetPositionName(int type)
    {
        // Slot values not listed fall to the unknown-item label.
        switch (type)
        {
            case (int)eEquip.eEquip_WEAPON:
                return StringUtil.GetText("武器");
            case (int)eEquip.eEquip_HEAD:
                return StringUtil.GetText("帽子");
            case (int)eEquip.eEquip_BREAST:
                return StringUtil.GetText("上衣");
            case (int)eEquip.eEquip_LEG:
                return StringUtil.GetText("裤子");
            case (int)eEquip.eEquip_SHOES:
                return StringUtil.GetText("护腕");
            case (int)eEquip.eEquip_CLOAK:
                return StringUtil.GetText("护肩");
            case (int)eEquip.eEquip_BELT:
                return StringUtil.GetText("腰带");
            case (int)eEquip.eEquip_BOOTS:
                return StringUtil.GetText("鞋子");
            case (int)eEquip.eEquip_RING:
                return StringUtil.GetText("戒指");
            case (int)eEquip.eEquip_NECK:
                return StringUtil.GetText("项链");
            case (int)eEquip.eEquip_MAGIC_TALISMAN:
                return StringUtil.GetText("护符");
            default:
                return StringUtil.GetText("未知物品");
        }
    }

    string GetZhiyeName(int type)
    {
        // Values 0 to 4 map to class labels. Anything else returns an empty string, which leaves
        // the label blank.
        switch (type)
        {
            case 0:
                return StringUtil.GetText("全职业");
            case 1:
                return StringUtil.GetText("斗士");
            case 2:
                return StringUtil.GetText("游侠");
            case 3:
                return StringUtil.GetText("猎杀者");
            case 4:
                return StringUtil.GetText("元素师");
            default:
                return string.Empty;
        }
    }

    bool PraseBaseAttribute(ItemInfo itemInfo, UITable table)
    {
        List<PropInfo> propList = itemInfo.BasePropList;
        List<PropInfo> strengthList = itemInfo.StrengthInfo;
        // An empty base list hides the section. When the base list has entries, StrengthInfo is
        // read in the loop and must not be null.
        if (propList == null || propList.Count <= 0)
            return false;
        table.DestroyChildren();
        for (int i = 0; i < propList.Count; ++i)
        {
            PropInfo prop = propList[i];
            // Row names are the index padded to ten digits, so ordering by name matches index
            // order. Example: 10 becomes "0000000010" and sorts after "0000000009".
            GameObject attribute = table.AddItemToTable(i.ToString("D10"));
            var attributeTemp = attribute.GetComponent<ItemTipsCellTemp>();
            // A row without the cell component keeps its added object but gets no text.
            if (attributeTemp == null)
                continue;
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, prop.nKey, attributeTemp.icon);
            attributeTemp.title.text = "[99e3ff]" + GetPropertyName(prop.nKey);
			// A positive max is shown as a range. Example: fValue 10 and fMaxValue 5 give "10-15".
			// Otherwise the row shows "+10".
			if (prop.fMaxValue > 0)
			{
				attributeTemp.addValue.text = string.Format("{0} {1}-{2}", "[99e3ff]", prop.fValue,prop.fValue + prop.fMaxValue);
			}
			else
			{
				attributeTemp.addValue.text = string.Format("{0}+{1}", "[99e3ff]", prop.fValue);
			}
            
            attributeTemp.addValue1.gameObject.SetActive(false);
            // Every strengthen entry with the same key rewrites addValue1, so the last match wins.
            // A zero value leaves the row active but empty.
            for (int j = 0; j < strengthList.Count; ++j)
            {
                PropInfo strengthProp = strengthList[j];
                if (strengthProp.nKey == prop.nKey)
                {
                    attributeTemp.addValue1.gameObject.SetActive(true);
                    attributeTemp.addValue1.text = strengthProp.fValue == 0 ? string.Empty : StringUtil.GetText("{0}[强化 +{1}]", "[6cd950]", strengthProp.fValue);
                }
            }
        }
        return true;
    }

    bool PraseJinglianAttribute(ItemInfo itemInfo, UITable table)
    {
        // The section is shown only when refine values exist, but its rows come from fFourValue.
        // Each row adds the first refine value with the same key. Example: 30 and a matching 12
        // show 42.
        List<PropInfo> optionList = itemInfo.fRefineValue;
        List<PropInfo> fourValueLst = itemInfo.fFourValue;
        if (optionList == null || optionList.Count <= 0)
            return false;
        table.DestroyChildren();
        for (int i = 0; i < fourValueLst.Count; ++i)
        {
            var fourInfo = fourValueLst[i];
            var optionObj = table.AddItemToTable(i.ToString("D4"));
            ItemTipsCellTemp optionTemp = optionObj.GetComponent<ItemTipsCellTemp>();
            optionTemp.title.text = "[99e3ff]" + GetPropertyName(fourInfo.nKey);
            optionTemp.addValue.text = string.Format("{0}{1}", "[6cd950]", fourInfo.fValue);

            for (int j = 0; j < optionList.Count; ++j)
            {
                var option = optionList[j];
                if (fourInfo.nKey == option.nKey)
                {
                    optionTemp.addValue.text = string.Format("{0}{1}", "[6cd950]", fourInfo.fValue + option.fValue);
                    break;
                }
            }
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, fourInfo.nKey, optionTemp.icon);
        }

        return true;
    }

    bool PraseYingChangAttribute(ItemInfo itemInfo, UITable table)
    {
        // Identify entries are shown in grey, one row per entry with its property icon.
        List<PropInfo> hideList = itemInfo.IdentifyInfo;
        if (hideList == null || hideList.Count <= 0)
            return false;
        table.DestroyChildren();
        for (int i = 0; i < hideList.Count; ++i)
        {
            var hide = hideList[i];
            var hideObj = table.AddItemToTable(i.ToString("D4"));
            ItemTipsCellTemp hideTemp = hideObj.GetComponent<ItemTipsCellTemp>();
            hideTemp.title.text = string.Format("{0}{1}", "[7a7a7a]", GetPropertyName(hide.nKey));
            hideTemp.addValue.text = string.Format("{0}{1}", "[7a7a7a]", hide.fValue);
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, hide.nKey, hideTemp.icon);
        }
        return true;
    }
    bool PraseMoheAttribute(ItemInfo itemInfo, UITable table)
    {

        // Insets with an empty value list are skipped. If every inset is skipped, the table is
        // left empty and false hides the section. Skipped indices leave gaps in the row names but
        // keep the order.
        List<ItemInsetInfo> itemInset = itemInfo.mItemInsertInfo;
        if (itemInset == null || itemInset.Count <= 0)
            return false;
        table.DestroyChildren();
        for (int i = 0; i < itemInset.Count; ++i)
        {
            var moheInset =  itemInset[i];

            if (moheInset.vallist.Count == 0)
            {
                continue;
            }
            var moheObj = table.AddItemToTable(i.ToString("D4"));
            ItemTipsCellTemp moheTemp = moheObj.GetComponent<ItemTipsCellTemp>();
            Table_ItemContent item = TableManager.GetItemContent(moheInset.id);
            // The title takes its colour from the inset item's own BBCode, followed by the item
            // name. The value column is left empty.
            moheTemp.title.text = string.Format("{0}{1}", item.GetItemColorBBCode(), item.name);
            moheTemp.addValue.text = string.Empty;
            IconManager.SetInsetTypeIconBy(moheInset.insetType, moheTemp.icon);
        }
        if (table.children.Count == 0)
            return false;
        return true;
    }

    /// <summary>
    /// 解析武器的铭文属性信息
    /// </summary>
    bool PraseQianZhuiAttribute(ItemInfo itemInfo, UITable table, ItemTipsAttributeTemp attTemp)
    {
        // The section header on attTemp is rewritten for every entry, so it ends up showing the
        // last entry's name and requirement.
        List<SmritiInfo> itemInset = itemInfo.smritiInfo;
        if (itemInset == null || itemInset.Count <= 0)
            return false;

        table.DestroyChildren();

        for (int i = 0; i < itemInset.Count; ++i)
        {
            var moheInset = itemInset[i];

            // The row is added before the attribute check, so an entry with no attributes leaves a
            // blank row. Only the first attribute of each entry is shown.
            var moheObj = table.AddItemToTable(i.ToString("D10"));
            attTemp.title.text = StringUtil.GetText("{0}{1}需求{2}","[298cac]", moheInset.atrriName, TableManager.DouHun_GetRealmByNodeId(moheInset.soulFight)); 

            ItemTipsCellTemp moheTemp = moheObj.GetComponent<ItemTipsCellTemp>();
            if(moheInset.attriList.Count == 0)
                continue;
            PropInfo prop = moheInset.attriList[0];
            moheTemp.title.text = string.Format("{0}{1}", "[99e3ff]", GetPropertyName(prop.nKey));
            moheTemp.addValue.text = string.Format("{0}+{1}", "[6cd950]", prop.fValue);
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, prop.nKey, moheTemp.icon);
        }
        return true;
    }
}
