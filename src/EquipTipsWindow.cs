/*
 * Displays an equipment tooltip popup, optionally beside a second comparison panel for the item
 * already worn in the same slot, and turns its buttons into server requests or calls into other
 * window managers. Init must run first to store the window data and manager, and AddListenerEvent
 * then wires the buttons of both panels. showEquipTips is the entry point: it fills the main panel
 * through showEquipTipsWindow, which picks button visibility and labels from the item's owner, its
 * position and which other windows are open, and it may fill the comparison panel through
 * showEquipDuibi. Both panels are filled by initEquipData, which hands each attribute section to a
 * Prase method that reports whether anything was shown.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class EquipTipsWindow : UIWindow
{
    /// <summary>
    /// Holds both panels: equipTipsData for the item being viewed and equipDuibiTipsData for the
    /// worn item. Each panel stores modelID and itemPos when it is filled, and the click handlers
    /// read those values back.
    /// </summary>
    public EquipTipsWindowData _windowData;
    /// <summary>
    /// Cached in Init and used only by Close(bool); the click handlers call
    /// EquipTipsWindowManager.GetInstance() directly instead.
    /// </summary>
    private EquipTipsWindowManager _windowManager;

    public EquipTipsWindow()
    {

    }

    /// <summary>
    /// Dereferences _windowData, so it runs after Init. The main panel gets close, up (a
    /// multi-purpose action), down, replace and two stall buttons. The comparison panel gets only
    /// its down and up buttons.
    /// </summary>
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        EquipTipsWindowData.EquipTipsData t = _windowData.equipTipsData;
        // lockScene gets its handler by assignment rather than +=, so clicking the backdrop runs
        // exactly this close handler.
        UIEventListener.Get(_windowData.lockScene).onClick = OnClose;
        UIEventListener.Get(t.CloseBtn).onClick += OnClose;
        UIEventListener.Get(t.upBtn).onClick += OnClickEquipLeftButton;
        UIEventListener.Get(t.downBtn).onClick += OnClickDownBtn;
        UIEventListener.Get(t.replaceBtn).onClick += OnClickReplaceBtn;
        UIEventListener.Get(t.TanWeiEquipBuy).onClick += OnClickTanWeiEquipBuy;
        UIEventListener.Get(t.TanWeiEquipLook).onClick += OnClickTanWeiEquipLook;

        EquipTipsWindowData.EquipTipsData d = _windowData.equipDuibiTipsData;
        // The comparison panel's up button goes straight to the strengthen panel and skips the
        // context dispatch in OnClickEquipLeftButton.
        UIEventListener.Get(d.downBtn).onClick += OnClickDuiBiDownButton;
        UIEventListener.Get(d.upBtn).onClick += OnOpenStrengthenEquipPanel;
    }

    void OnClose(GameObject go)
    {
        EquipTipsWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// Requests a move of the comparison item from its stored itemPos to position 0, the same
    /// target OnClickDownBtn uses. The popup closes even when the data is missing and nothing is
    /// sent.
    /// </summary>
    void OnClickDuiBiDownButton(GameObject go)
    {
        if(_windowData != null && _windowData.equipDuibiTipsData != null)
        {
            BackPackManager.GetInstance().SendChangeItemPosServer((short)_windowData.equipDuibiTipsData.itemPos, 0);
        }
        EquipTipsWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// Equips the viewed item. The source is the itemPos stored by showEquipTipsWindow, and the
    /// destination is the position field in the item table for that model.
    /// </summary>
    void OnClickReplaceBtn(GameObject go)
    {
        if(_windowData == null || _windowData.equipTipsData == null)
        {
            return;
        }

        Table_ItemContent it = TableManager.GetItemContent(_windowData.equipTipsData.modelID);

        if(it != null)
        {
            BackPackManager.GetInstance().SendChangeItemPosServer((short)_windowData.equipTipsData.itemPos, (short)it.position);
        }
        // The sound and the close still run when the table lookup fails and no move request is
        // sent.
        BackPackManager.GetInstance().PlayUseEquipSound(_windowData.equipTipsData.modelID);
        EquipTipsWindowManager.GetInstance().Close();
    }

    void OnClickDownBtn(GameObject go)
    {
        if(_windowData == null || _windowData.equipTipsData == null)
        {
            return;
        }

        // Sends the same move-to-0 request as the comparison panel's down button, but for the main
        // panel's item.
        BackPackManager.GetInstance().SendChangeItemPosServer((short)_windowData.equipTipsData.itemPos, 0);
        EquipTipsWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// The stall buttons pass 1 for look and 0 for buy to BaiTanWindowManage, and each then closes
    /// the popup.
    /// </summary>
    void OnClickTanWeiEquipLook(GameObject go)
    {
        BaiTanWindowManage.GetInstance().TipsBtnClick(1);
        EquipTipsWindowManager.GetInstance().Close();
    }

    void OnClickTanWeiEquipBuy(GameObject go)
    {
        BaiTanWindowManage.GetInstance().TipsBtnClick(0);
        EquipTipsWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// Handles the main up button, whose label showEquipTipsWindow changes per context. The first
    /// matching context wins: the MoHe window, then an open shop, then openPanelType 8, and
    /// otherwise the strengthen panel.
    /// </summary>
    void OnClickEquipLeftButton(GameObject go)
    {
        // Close is requested before the dispatch, so every branch below runs with the popup
        // already closing. The strengthen path calls Close a second time.
        EquipTipsWindowManager.GetInstance().Close();      

        if(MoHeWindowManager.GetInstance().IsOpen)
        {
            MoHeWindowManager.GetInstance().ReadyCompoundEquip();
            return;
        }

        // Only the first selected backpack position is traded. With no selection nothing is sent,
        // but the method still returns and never reaches the strengthen branch.
        if(NPCShowWindowManage.GetInstance().IsOpen || SuiShenShopManager.GetInstance().IsOpen)
        {
            if(NBackPackWindowManager.GetInstance().selectItemPos != null && NBackPackWindowManager.GetInstance().selectItemPos.Count > 0)
            {
                int itemPos = NBackPackWindowManager.GetInstance().selectItemPos[0];
                BackPackManager.GetInstance().sendShopTrade(1, ShopData.GetInstance().npcType, itemPos, 1, 1);
            }
            return;
        }

        // When openPanelType is 8, the item goes to MailWindowManager; every other value opens the
        // strengthen panel.
        int currType = BackPackManager.GetInstance().openPanelType;
        if(currType == 8)
        {//寄出
            MailWindowManager.GetInstance().AddGoodsToAccessoryUI();
        }
        else
        {//提升
            OnOpenStrengthenEquipPanel(go);
        }
    }
   
    /// <summary>
    /// go is the clicked up button. Its name was set to the item's ItemPos string by
    /// showEquipTipsWindow or showEquipDuibi, and that string is handed to EquipWindowManager as
    /// the callback argument for ChooseItem.
    /// </summary>
    void OnOpenStrengthenEquipPanel(GameObject go)
    {
        // An empty status list counts as enabled. Only an explicit false at index 0 shows the
        // message and skips opening the window.
        if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count > 0 && !EquipWindowManager.GetInstance().equipOpenPartStatus[0])
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("装备功能未开启"));
        }
        else
        {
            DiKuangWindowManager.GetInstance().OnClickClose(false);
            EquipWindowManager.GetInstance().Open();
            EquipWindowManager.GetInstance().SetOpenCallBack(ChooseItem, go.name);
        }

        EquipTipsWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// Receives the button name registered in OnOpenStrengthenEquipPanel. For example, a button
    /// renamed to "5" leads to _window.ChooseItem(5), and a null argument does nothing.
    /// </summary>
    void ChooseItem(object param)
    {
        if (param == null)
        {
            return;
        }

        int chooseType = int.Parse((string)param);
        EquipWindow _window = EquipWindowManager.GetInstance().GetWindow();

        if (_window != null)
        {
            _window.ChooseItem(chooseType);
        }
    }

    /// <summary>
    /// Closes through the cached manager first, then runs the base close.
    /// </summary>
    public override void Close(bool byuser)
    {
        _windowManager.Close();
        base.Close(byuser);
    }

    /// <summary>
    /// Must run before AddListenerEvent and showEquipTips. The data must be an EquipTipsWindowData,
    /// or the cast throws.
    /// </summary>
    public override void Init(Window data)
    {

        _windowData = (EquipTipsWindowData)data;
        _windowManager = EquipTipsWindowManager.GetInstance();
        base.Init();
    }

    /// <summary>
    /// Example: for an item at ItemPos 20, opened with the equipment, settlement and MoHe windows
    /// closed and openPanelType not 1, 2 or 8, the method finds the model's slot in the item table
    /// and shows the item worn in that slot beside it.
    /// </summary>
    public void showEquipTips(ItemInfo info)
    {
        Table_ItemContent content = TableManager.GetItemContent(info.ModelID);
        showEquipTipsWindow(content, info);

        // With openPanelType 8, the method returns right after the main panel is filled, so no
        // comparison is attempted.
        if(BackPackManager.GetInstance().openPanelType == 8)
        {
            return;
        }
        //如果ItemPos大于14 并且不是从装备面板打开
        if(info.ItemPos > 14 && BackPackManager.GetInstance().openPanelType != 2 &&
        !EquipWindowManager.GetInstance().IsOpen && !FuBenJieSuanWindowManager.GetInstance().IsOpen && !MoHeWindowManager.GetInstance().IsOpen
        )
        {
            Table_ItemContent itemContent = TableManager.GetItemContent(info.ModelID);

            if(itemContent == null)
            {
                return;
            }

            // The table position is used directly as an equipped ItemPos. A null result (nothing
            // worn there) makes showEquipDuibi hide the comparison panel.
            ItemInfo shenshang = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)itemContent.position);
            // Panel type 1 skips the comparison call entirely, so the comparison panel's active
            // state is left as it was.
            if(BackPackManager.GetInstance().openPanelType != 1)
            {
                showEquipDuibi(shenshang);
            }
        }
    }

    /// <summary>
    /// Null info hides the comparison panel and stops. Otherwise modelID and itemPos are stored
    /// first, so OnClickDuiBiDownButton can unequip this item.
    /// </summary>
    void showEquipDuibi(ItemInfo info)
    {
        if(info != null)
        {
            _windowData.equipDuibiTipsWindow.SetActive(true);
        }
        else
        {
            _windowData.equipDuibiTipsWindow.SetActive(false);
            return;
        }

        _windowData.equipDuibiTipsData.modelID = info.ModelID;
        _windowData.equipDuibiTipsData.itemPos = info.ItemPos;

        EquipTipsWindowData.EquipTipsData t = _windowData.equipDuibiTipsData;
        // Renaming the up button to the ItemPos is how OnOpenStrengthenEquipPanel later tells
        // ChooseItem which item to select.
        t.upBtn.gameObject.name = info.ItemPos.ToString();
        //判断装备是否可以提升
        if(info.isCanStrengthen)
        {
            // Same toggle as UpdateStrengthenButtonState, but the labels are left unchanged.
            t.upBtn.SetActive(true);
            t.upDisableBtn.SetActive(false);
        }
        else
        {
            t.upBtn.SetActive(false);
            t.upDisableBtn.SetActive(true);
        }

        Table_ItemContent content = TableManager.GetItemContent(info.ModelID);
        t.state.text = StringUtil.GetText("[ffdc73]身上装备");
        initEquipData(t, content, info);
    }
    

    /// <summary>
    /// Lays out the buttons for four ownership cases: the player's own item, ItemRoleId 0 (items
    /// shown from a shop), an item while the stall window is open, and anything else, which hides
    /// every action button. content must be non-null, because content.id is read at the end.
    /// </summary>
    void showEquipTipsWindow(Table_ItemContent content, ItemInfo info)
    {
        if(_windowData == null || _windowData.equipTipsWindow == null)
        {
            return;
        }

        _windowData.equipTipsWindow.SetActive(true);
        EquipTipsWindowData.EquipTipsData t = _windowData.equipTipsData;

        // upDisableBtn starts hidden and is shown again only by UpdateStrengthenButtonState.
        t.upDisableBtn.SetActive(false);
        //物品所属人是自己
        if (info.ItemRoleId == ActorsManager.Instance.SelfPawn.ActorId && !ConfirmWindowManager.GetInstance.IsOpen)
        {
            // ItemPos 1 to 13 with the equipment window closed counts as worn, offering unequip
            // and strengthen but not replace. Positions 0 and 14 take the else branch. Position 14
            // also gets no comparison in showEquipTips, which needs more than 14.
            if(info.ItemPos > 0 && info.ItemPos < 14 && !EquipWindowManager.GetInstance().IsOpen)//在装备面板打开
            {
                t.state.text = StringUtil.GetText("[ffdc73]身上装备");
                t.replaceBtn.SetActive(false);
                // The name is read back by OnOpenStrengthenEquipPanel as the ChooseItem argument.
                t.upBtn.gameObject.name = info.ItemPos.ToString();
                t.downBtn.SetActive(true);
                UpdateStrengthenButtonState(t.upBtn, t.upDisableBtn, info.isCanStrengthen);
            }
            else
            {
                t.state.text = StringUtil.GetText("查看装备");
                if (BaiTanWindowManage.GetInstance().IsOpen)//摆摊出售，针对装备
                {
                    t.TanWeiEquipBuy.SetActive(true);
                    t.TanWeiEquipLook.SetActive(true);
                    t.replaceBtn.SetActive(false);
                    t.downBtn.SetActive(false);
                    t.upBtn.SetActive(false);
                }
                else
                {
                    // The branches are tested in order and the first match wins. 8 is checked
                    // before the ">= 5" case, so type 8 relabels the up button instead of offering
                    // replace. Types below 5 other than 3 and 4, with no shop or MoHe window open,
                    // change no buttons here.
                    if (BackPackManager.GetInstance().openPanelType == 8)
                    {
                        t.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]寄出");
                        t.downBtn.SetActive(false);
                        t.replaceBtn.SetActive(false);
                    }
                    else if (BackPackManager.GetInstance().openPanelType >= 5 && !MoHeWindowManager.GetInstance().IsOpen && !NPCShowWindowManage.GetInstance().IsOpen && !SuiShenShopManager.GetInstance().IsOpen)//膜拜不显示替换
                    {//个人信息界面
                        t.upBtn.gameObject.name = info.ItemPos.ToString();
                        t.downBtn.SetActive(false);
                        t.replaceBtn.SetActive(true);
                        UpdateStrengthenButtonState(t.upBtn, t.upDisableBtn, info.isCanStrengthen);
                    }
                    else if (NPCShowWindowManage.GetInstance().IsOpen || SuiShenShopManager.GetInstance().IsOpen)//商店出售
                    {
                        t.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]卖出");
                        t.downBtn.SetActive(false);
                        t.replaceBtn.SetActive(false);
                    }
                    else if (MoHeWindowManager.GetInstance().IsOpen)//默合界面
                    {
                        t.downBtn.SetActive(false);
                        t.replaceBtn.SetActive(false);
                        t.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]放置");
                    }
                    else if (BackPackManager.GetInstance().openPanelType == 3)
                    {
                        t.replaceBtn.SetActive(false);
                        t.downBtn.SetActive(false);
                        t.upBtn.SetActive(false);
                    }
                    else if (BackPackManager.GetInstance().openPanelType == 4)
                    {
                        t.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("发送到聊天框");
                        t.downBtn.SetActive(false);
                        t.replaceBtn.SetActive(false);
                    }

                    // Runs after the whole chain, so an open settlement window or a showing chat
                    // hides every action button, whichever branch was taken.
                    if(FuBenJieSuanWindowManager.GetInstance().IsOpen || ChatWindowManager.GetInstance().IsShowing)
                    {
                        t.replaceBtn.SetActive(false);
                        t.downBtn.SetActive(false);
                        t.upBtn.SetActive(false);

                        t.upDisableBtn.SetActive(false);
                    }
                }
                
            }           
        }
        else if(info.ItemRoleId == 0)
        {
            // A shop item gets a usable up button only when the portable shop window is showing
            // shop view 2. Otherwise all actions are hidden, along with the parent of the binding
            // label.
            if (SuiShenShopManager.GetInstance().IsOpen && SuiShenShopManager.GetInstance().GetWindow() != null
                && SuiShenShopManager.GetInstance().GetWindow().shopWindowData.currShopOnShow == 2)
            {
                t.upBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]回购");
                t.upBtn.SetActive(true);
                t.downBtn.SetActive(false);
                t.replaceBtn.SetActive(false);
                // The assignment replaces every handler on upBtn, including
                // OnClickEquipLeftButton, so a click runs only the buy-back path.
                UIEventListener.Get(t.upBtn).onClick = OnClickPurchaseBack;
            }
            else
            {
                t.replaceBtn.SetActive(false);
                t.downBtn.SetActive(false);
                t.upBtn.SetActive(false);
                t.bindable.transform.parent.transform.gameObject.SetActive(false);
            }          
        }
        else if (BaiTanWindowManage.GetInstance().IsOpen)//摆摊操作
        {
            t.TanWeiEquipBuy.SetActive(true);
            t.TanWeiEquipLook.SetActive(true);
            t.replaceBtn.SetActive(false);
            t.downBtn.SetActive(false);
            t.upBtn.SetActive(false);
        }
        else
        {
            t.replaceBtn.SetActive(false);
            t.downBtn.SetActive(false);
            t.upBtn.SetActive(false);
            t.upDisableBtn.SetActive(false);
        }
        // Stored for OnClickReplaceBtn and OnClickDownBtn to read.
        t.modelID = content.id;
        t.itemPos = info.ItemPos;
        initEquipData(t, content, info);
    }

    /// <summary>
    /// 判断装备是否可以进行升级
    /// </summary>
    /// <param name="normalButton"></param>
    /// <param name="disableButton"></param>
    /// <param name="isCanStrengthen"></param>
    void UpdateStrengthenButtonState(GameObject normalButton, GameObject disableButton, bool isCanStrengthen)
    {
        // Exactly one of the two buttons is active afterwards, and whichever one is visible gets
        // the same label.
        if (isCanStrengthen)
        {
            normalButton.SetActive(true);
            disableButton.SetActive(false);
            normalButton.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]提升");
        }
        else
        {
            disableButton.SetActive(true);
            normalButton.SetActive(false);
            disableButton.GetComponentInChildren<UILabel>().text = StringUtil.GetText("[b0f5ff]提升");
        }        
    }

    /// <summary>
    /// Fills the fields shared by both panels and returns silently if any argument is null. Items
    /// with ItemRoleId 0 show model-level values: full durability, the table's combat power, and no
    /// strength markers.
    /// </summary>
    void initEquipData(EquipTipsWindowData.EquipTipsData data, Table_ItemContent content, ItemInfo info)
    {
        if(data == null || content== null || info == null)
        {
            return;
        }

        
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, data.itemIco, content.icon_id);
        TipsCommonUtil.SetGrade(content.grade, data.grade);

        data.itemName.text = string.Format("{0}{1}", content.GetItemColorBBCode(), content.name);

        if(info.ItemRoleId == 0)//商店里的道具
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

        // An owned item with CurrDurability 40 and MaxDurability 100 shows "40/100"; a shop item
        // with the same maximum shows "100/100".
        int naijiu = (info.ItemRoleId == 0) ? info.MaxDurability : (info.CurrDurability);
        data.naiJiu.text = string.Format("{0}/{1}", naijiu, info.MaxDurability);

        data.zhanliMix.SetCombatPowerStr((info.ItemRoleId == 0) ? content.modelCombatPower : info.GSValue);
        data.zhanLiGameobj.transform.Find("Label").gameObject.SetActive(false);
        data.zhanLiGameobj.transform.Find("Label").gameObject.SetActive(true);
        data.zhanLiGameobj.SetActive(true);
        data.bindable.text = info.ItemIsBinding ? StringUtil.GetText("已绑定") : StringUtil.GetText("未绑定");

        TipsCommonUtil.SetPriceData(content.is_sale, data.price, content.salePrice);

        data.rpDres.text = content.rp_description.ToString();

        ItemTipsAttributeTemp at1 = data.baseAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp at2 = data.jinglianAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp at3 = data.hideAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp at4 = data.moheAttributeAdd.GetComponent<ItemTipsAttributeTemp>();
        ItemTipsAttributeTemp at5 = data.qianzhuiAttribute.GetComponent<ItemTipsAttributeTemp>();

        // Each Prase method clears and refills its own table. A false result hides the whole
        // section, and a true result repositions its rows.
        if(!PraseBaseAttribute(info, at1.childTable))
        {
            data.baseAttributeAdd.SetActive(false);
        }
        else
        {
            at1.childTable.Reposition();
        }

        if(!PraseJinglianAttribute(info, at2.childTable))
        {
            data.jinglianAttributeAdd.SetActive(false);
        }
        else
        {
            at2.childTable.Reposition();
        }

        if(!PraseYingChangAttribute(info, at3.childTable))
        {
            data.hideAttributeAdd.SetActive(false);
        }
        else
        {
            at3.childTable.Reposition();
        }

        if(!PraseMoheAttribute(info, at4.childTable))
        {
            data.moheAttributeAdd.SetActive(false);
        }
        else
        {
            at4.childTable.Reposition();
        }
        
        if(!PraseQianZhuiAttribute(info, at5.childTable, at5))
        {
            data.qianzhuiAttribute.SetActive(false);
        }
        else
        {
            at5.childTable.Reposition();
        }

        // The outer layout is repositioned last, after every section has been filled or hidden,
        // and the scroll bar goes back to 0 each time a panel is filled.
        data.content.Reposition();
        data.bar.value = 0;
    }

    /// <summary>
    /// Sends a buy-back for the shop window's current UUID and then clears it, so a second click
    /// sends nothing. An empty UUID does nothing.
    /// </summary>
    void OnClickPurchaseBack(GameObject obj)
    {
        string uuid = SuiShenShopManager.GetInstance().GetWindow().currUUid;
        if (!string.IsNullOrEmpty(uuid))
        {
            NPCShowWindowManage.GetInstance().sendShopGoBackBuy(uuid);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
            SuiShenShopManager.GetInstance().GetWindow().currUUid = string.Empty;
        }
    }

    /// <summary>
    /// Splits the grade into a star tier (the tens) and a row of markers (the units). For example,
    /// 23 gives tier 2 with 3 markers, 7 gives tier 0 with 7 markers, and 0 gives no markers.
    /// </summary>
    void SetEquipStrengthGradeData(EquipTipsWindowData.EquipTipsData data, int strengthGrade)
    {
        if(data == null)
        {
            return;
        }
        //强化等级
        int t1 = strengthGrade / 10;
        int t2 = strengthGrade % 10;

        // Exact multiples of ten show a full row under the previous tier instead of an empty row:
        // 20 becomes tier 1 with 10 markers.
        if(t2 == 0 && strengthGrade >= 10)
        {
            t2 = 10;
            --t1;
        }

        // The template's star sprite is changed before the marker rows are rebuilt below.
        data.qiangHuaLVTable.itemTemplate.transform.GetChild(0).GetComponent<UISprite>().spriteName = GetStarName(t1);

        data.qiangHuaLVTable.DestroyChildren();
        for(int i = 0; i < t2; ++i)
        {
            data.qiangHuaLVTable.AddItemToTable("0");
        }

        data.qiangHuaLVTable.Reposition();
    }

    /// <summary>
    /// Tiers 0 to 5 map to six sprite names. Any other tier, negative or above 5, gets the same
    /// name as tier 0.
    /// </summary>
    string GetStarName(int starId)
    {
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

    /// <summary>
    /// Maps the item table's position to a slot label. Position 10 and any unlisted value get the
    /// unknown-item text.
    /// </summary>
    string GetPositionName(int type)
    {
        switch (type)
        {
            case 1:
                return StringUtil.GetText("武器");
            case 2:
                return StringUtil.GetText("帽子");
            case 3:
                return StringUtil.GetText("上衣");
            case 4:
                return StringUtil.GetText("裤子");
            case 5:
                return StringUtil.GetText("护腕");
            case 6:
                return StringUtil.GetText("护肩");
            case 7:
                return StringUtil.GetText("腰带");
            case 8:
                return StringUtil.GetText("鞋子");
            case 9:
                return StringUtil.GetText("戒指");
            case 11:
                return StringUtil.GetText("项链");
            case 12:
                return StringUtil.GetText("护符");
            default:
                return StringUtil.GetText("未知物品");
        }
    }

    /// <summary>
    /// Unlisted occupation ids return an empty string, which leaves the job label blank.
    /// </summary>
    string GetZhiyeName(int type)
    {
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

    /// <summary>
    /// Lists the base properties one row each, with any strength bonus for the same key in a second
    /// label. Returns false when there are no base properties, and the table is then left
    /// untouched.
    /// </summary>
    private bool PraseBaseAttribute(ItemInfo itemInfo, UITable table)
    {
        List<PropInfo> baseAttributes = itemInfo.BasePropList;              //平常基础数值
        List<PropInfo> fiveValue = itemInfo.StrengthInfo;	//强化基础数值

        if(baseAttributes == null || baseAttributes.Count <= 0)
        {
            return false;
        }

        table.DestroyChildren();
        for(int i = 0; i < baseAttributes.Count; ++i)
        {
            PropInfo baseProp = baseAttributes[i];

            // Row names are the index zero-padded to ten digits, so 3 becomes "0000000003" and the
            // names compare in index order.
            GameObject go = table.AddItemToTable(i.ToString("D10"));
            ItemTipsCellTemp temp = go.GetComponent<ItemTipsCellTemp>();

            if(temp == null)
            {
                continue;
            }
            
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, baseProp.nKey, temp.icon);
            temp.title.text = "[99e3ff]" + GetPropertyName(baseProp.nKey);

            // A positive fMaxValue shows a range: fValue 10 with fMaxValue 5 prints "10-15";
            // otherwise the row reads "+10".
            if(baseProp.fMaxValue > 0)
            {
                temp.addValue.text = string.Format("{0} {1}-{2}", "[99e3ff]", baseProp.fValue, baseProp.fValue + baseProp.fMaxValue);
            }
            else
            {
                temp.addValue.text = string.Format("{0}+{1}", "[99e3ff]", baseProp.fValue);
            }

            temp.addValue1.gameObject.SetActive(false);

            // Every matching strength entry is applied, so with duplicate keys the last one wins.
            // A match with value 0 makes the label active but empty.
            for(int j = 0; j < fiveValue.Count; ++j)
            {
                PropInfo insetProp = fiveValue[j];
                if(insetProp.nKey == baseProp.nKey)
                {
                    temp.addValue1.gameObject.SetActive(true);
                    temp.addValue1.text = insetProp.fValue == 0 ? string.Empty : StringUtil.GetText("{0}[强化 +{1}]", "[6cd950]", insetProp.fValue);
                }
            }
        }

        return true;
    }
    /// <summary>
    /// Rows come from fFourValue, and fRefineValue only adds to rows with the same key.
    /// </summary>
    private bool PraseJinglianAttribute(ItemInfo itemInfo, UITable table)
    {
        List<PropInfo> fRefineValue = itemInfo.fRefineValue; //精炼基础数值
        List<PropInfo> fFourValue = itemInfo.fFourValue;	//四象基础数值
        if (fRefineValue == null || fFourValue.Count <= 0)
        {
            return false;
        }

        table.DestroyChildren();
        for(int i = 0; i < fFourValue.Count; ++i)
        {
            PropInfo roleProp = fFourValue[i];
            GameObject go = table.AddItemToTable(i.ToString("D4"));
            ItemTipsCellTemp temp = go.GetComponent<ItemTipsCellTemp>();
            temp.title.text = "[99e3ff]"+GetPropertyName(roleProp.nKey);

            // Only the first refine entry with the same key is added: a four value of 3 plus a
            // refine value of 4 shows 7.
            float allValue = roleProp.fValue;
            for(int j = 0; j <fRefineValue.Count; ++j)
            {
                if(roleProp.nKey == fRefineValue[j].nKey)
                {
                    allValue = roleProp.fValue + fRefineValue[j].fValue;
                    break;
                }
            }
            // A total of exactly 0 is displayed as 2.
            allValue = allValue == 0 ? 2 : allValue;

            temp.addValue.text = string.Format("{0}{1}", "[6cd950]", allValue);
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, roleProp.nKey, temp.icon);
            
        }

        return true;
    }
    /// <summary>
    /// Adds one grey row per IdentifyInfo entry showing its raw value, and returns false when the
    /// list is null or empty.
    /// </summary>
    private bool PraseYingChangAttribute(ItemInfo itemInfo, UITable table)
    {
        List<PropInfo> roleProps = itemInfo.IdentifyInfo; //角色附加属性         
        if(roleProps == null || roleProps.Count <= 0)
        {
            return false;
        }

        table.DestroyChildren();
        for(int i = 0; i < roleProps.Count; ++i)
        {
            PropInfo roleProp = roleProps[i];

            GameObject go = table.AddItemToTable(i.ToString("D4"));
            ItemTipsCellTemp temp = go.GetComponent<ItemTipsCellTemp>();
            temp.title.text = string.Format("{0}{1}", "[7a7a7a]", GetPropertyName(roleProp.nKey));
            temp.addValue.text = string.Format("{0}{1}", "[7a7a7a]", roleProp.fValue);
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, roleProp.nKey, temp.icon);
        }

        return true;
    }
    /// <summary>
    /// Adds one row per inset entry, titled with the inset item's coloured name, with an icon
    /// chosen by inset type and a blank value label.
    /// </summary>
    private bool PraseMoheAttribute(ItemInfo itemInfo, UITable table)
    {
        List<ItemInsetInfo> insetInfos = itemInfo.mItemInsertInfo;

        if(insetInfos == null || insetInfos.Count <= 0)
        {
            return false;
        }

        table.DestroyChildren();
        for(int i = 0; i < insetInfos.Count; ++i)
        {
            ItemInsetInfo insetInfo = insetInfos[i];

            // Entries with an empty vallist add no row, so the result below depends on the table's
            // children rather than the list length.
            if(insetInfo.vallist.Count == 0)
            {
                continue;
            }

            GameObject go = table.AddItemToTable(i.ToString("D4"));
            ItemTipsCellTemp temp = go.GetComponent<ItemTipsCellTemp>();

            Table_ItemContent content = TableManager.GetItemContent(insetInfo.id);

            temp.title.text = string.Format("{0}{1}", content.GetItemColorBBCode(),content.name);
            temp.addValue.text = string.Empty;
            IconManager.SetInsetTypeIconBy(insetInfo.insetType, temp.icon);
        }

        // For example, two insets that both have an empty vallist make a non-empty list but add no
        // rows, and this check then returns false.
        if(table.children.Count == 0)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Every entry sets the shared section title, so the title ends up showing the last entry's
    /// name and requirement, even when that entry adds no rows.
    /// </summary>
    private bool PraseQianZhuiAttribute(ItemInfo itemInfo, UITable table, ItemTipsAttributeTemp attTemp)
    {
        List<SmritiInfo> smrities = itemInfo.smritiInfo;

        if(smrities == null || smrities.Count <= 0)
        {
            return false;
        }

        table.DestroyChildren();
        for(int i = 0; i < smrities.Count; ++i)
        {
            SmritiInfo smriti = smrities[i];

            attTemp.title.text = StringUtil.GetText("{0}{1}(需求{2})", "[298cac]", smriti.atrriName, TableManager.DouHun_GetRealmByNodeId(smriti.soulFight));

            if(smriti.attriList.Count == 0)
            {
                continue;
            }

            for(int j = 0; j < smriti.attriList.Count; ++j)
            {
                // Rows are named by the outer index, so all rows of one entry share a name, such
                // as "0000000001" for every property of the second entry.
                GameObject go = table.AddItemToTable(i.ToString("D10"));
                ItemTipsCellTemp temp = go.GetComponent<ItemTipsCellTemp>();

                PropInfo propInfo = smriti.attriList[j];

                temp.title.text = string.Format("{0}{1}", "[99e3ff]", GetPropertyName(propInfo.nKey));
                temp.addValue.text = string.Format("{0}+{1}", "[6cd950]", propInfo.fValue);
                IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Tips, propInfo.nKey, temp.icon);
            }
        }

        return true;
    }
    /// <summary>
    /// Thin wrapper that every attribute section uses to turn a property key into its display name.
    /// </summary>
    private string GetPropertyName(int type)
    {
        return ResourcesManager.GetInst().GetPropertyName(type);        
    }
}
