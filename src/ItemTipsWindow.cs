/*
 * Fills the item tip panel and handles its buttons. Init stores the data object and the manager,
 * and AddListenerEvent wires the close, background, batch, use and two stall buttons. The Show
 * methods copy the name, level, description, icon, grade and price from the item table. They then
 * pick which buttons appear, and what those buttons say, from the item's owner and position,
 * BackPackManager.openPanelType, the item kind and which other windows are open. The click
 * handlers read those label texts and the same panel type back to choose the request to send, and
 * each handler ends by closing the tip through ItemTipWindowManager.
 */
using System;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

/// <summary>
/// 道具Tip窗口
/// </summary>
public class ItemTipsWindow : UIWindow
{
    public ItemTipWindowData _windowData = null;

    /// <summary>
    /// 道具Tip用 窗口管理类
    /// </summary>
    private ItemTipWindowManager _windowManager = null;

    /// <summary>
    /// The click handlers compare button labels with these fields by exact string equality, and
    /// ShowItemTips writes the same fields, so a text changed here changes both sides together.
    /// </summary>
    private string USE_TEXT = StringUtil.GetText("[b0f5ff]使用");
    private string SELL_TEXT = StringUtil.GetText("[b0f5ff]出售");
    private string SMELT_INSET_TEXT = StringUtil.GetText("[b0f5ff]熔炼");
    private string UPGRADE_INSET_TEXT = StringUtil.GetText("[b0f5ff]升级");
    /// <summary>
    /// Saved before the confirm dialog opens, because UseItem receives only the dialog result and
    /// reads the item position and model id from here.
    /// </summary>
    private int _jDCardItemPos;
    private int _jDCardItemModelID;
    //UI界面监听添加
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        // Returns before wiring anything when the data or its itemTipsData is missing; the two
        // stall buttons share onClick, which tells them apart by reference.
        if (_windowData == null)
            return;
        var data = _windowData.itemTipsData;
        if (data == null)
            return;

        //点击关闭按钮
        UIEventListener.Get(data.CloseBtn).onClick += onClick;
        //点击主窗口的任意地方
        UIEventListener.Get(_windowData.lockScene).onClick += onClick;
        //点击批量售卖
        UIEventListener.Get(data.batchBtn).onClick += onClickBatchButton;
        //点击使用按钮
        UIEventListener.Get(data.useNormalBtn).onClick += onClickUseButton;

        //坦尾点击购买
        UIEventListener.Get(data.TanWeiItemBuy).onClick += onClick;
        //坦尾点击查看
        UIEventListener.Get(data.TanWeiItemLook).onClick += onClick;

    }

    void onClick(GameObject go)
    {
        // ItemTipWindowManager.Close turns the joystick back on, so while the level award window
        // is open the joystick is switched off again right after, and the stall actions below are
        // skipped.
        if(LevelAwardWindowManager.GetInst().IsOpen)
        {
            ItemTipWindowManager.GetInstance().Close();
            MainWindowManager.GetInstance().JoystickActive = false;
            return;
        }
        // The stall buttons send 0 for buy and 1 for look before the shared close below.
        if (go == _windowData.itemTipsData.TanWeiItemBuy)
        {
            BaiTanWindowManage.GetInstance().TipsBtnClick(0);
        }
        if (go == _windowData.itemTipsData.TanWeiItemLook)
        {
            BaiTanWindowManage.GetInstance().TipsBtnClick(1);
        }
        ItemTipWindowManager.GetInstance().Close();
    }

    private void onClickBatchButton(GameObject go)
    {
        // The label text decides the action; a missing button or label leaves the text empty,
        // which matches neither branch, so the tip only closes.
        UILabel lbl = null;
        string t = string.Empty;
        if (_windowData != null && _windowData.itemTipsData != null && _windowData.itemTipsData.batchBtn != null)
        {
            lbl = _windowData.itemTipsData.batchBtn.GetComponentInChildren<UILabel>();
        }
        if (lbl != null)
        {
            t = lbl.text;
        }
        //熔炼
        if (t.Equals(SMELT_INSET_TEXT))
        {
            if (_windowData.itemTipsData != null)
            {
                // itemPos is narrowed to short, so a position above 32767 wraps; for example,
                // 40000 becomes -25536.
                short pos = (short)_windowData.itemTipsData.itemPos;
                EquipWindowManager.GetInstance().SmeltInsetConfirm(_windowData.itemTipsData.modelID, pos);
            }
        }
        //批量出售
        else if (t.Equals(SELL_TEXT))
        {
            // Sells the first selected backpack position rather than this tip's itemPos, and sends
            // nothing when the selection is null or empty.
            if (NBackPackWindowManager.GetInstance().selectItemPos != null && NBackPackWindowManager.GetInstance().selectItemPos.Count > 0)
            {
                int pos = NBackPackWindowManager.GetInstance().selectItemPos[0];
                BackPackManager.GetInstance().sendShopTrade(1, ShopData.GetInstance().npcType, pos, 1, 1);
            }
        }
        ItemTipWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// The upgrade label is checked first and returns on its own. After that, the MoHe window takes
    /// precedence over panel type. Panel types other than 5, 8 and 2 (the stall) only close the tip.
    /// </summary>
    private void onClickUseButton(GameObject go)
    {
        // Returns without closing the tip when the button or the data is missing.
        if (go == null || _windowData == null || _windowData.itemTipsData == null)
            return;
        //升级按钮
        if (_windowData.itemTipsData.useNormalBtn.GetComponentInChildren<UILabel>().text.Equals(UPGRADE_INSET_TEXT))
        {
            // In this file the upgrade label is written only for kind 6 items, in the default
            // panel-type case of ShowItemTips.
            short pos = (short)_windowData.itemTipsData.itemPos;
            EquipWindowManager.GetInstance().UpgradeInset(_windowData.itemTipsData.modelID, pos);
            ItemTipWindowManager.GetInstance().Close();
            return;
        }

        // [CORE] 墨盒装备合成图纸
        if (MoHeWindowManager.GetInstance().IsOpen)
        {
            MoHeWindowManager.GetInstance().ReadyCompoundEquip();
        }
        else
        {
            switch (BackPackManager.GetInstance().openPanelType)
            {
                case 5:
                    Table_ItemContent itemContent = TableManager.GetItemContent(_windowData.itemTipsData.modelID);
                    // canBatch is checked before ITEM_KIND_JINGDONGKA, so a batchable item of that
                    // kind opens the batch window without any confirmation.
                    if (itemContent.canBatch)
                    {
                        BatchUseWindowManager.GetInstance().ShowBatchUseWindow(_windowData.itemTipsData.modelID,_windowData.itemTipsData.itemPos);
                    }
                    else if (itemContent.kind == ConstantConfig.ITEM_KIND_JINGDONGKA)
                    {
                        _jDCardItemPos = _windowData.itemTipsData.itemPos;
                        _jDCardItemModelID = _windowData.itemTipsData.modelID;
                        // Opens a confirmation with UseItem as the accept callback; the fields
                        // saved just above tell UseItem which item to use.
                        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("使用确认"),
                            StringUtil.GetText("使用此物品将会得到一个京东卡激活码，以邮件的形式发送到您的邮箱，您是否要使用？"), -1, false, true,
                            UseItem,(ConfirmWindowManager.BoolDelegate)null,null,null,true);
                    }
                    else
                    {
                        // Uses one item at the tip's position, narrowed to short, and plays that
                        // model's use sound.
                        BackPackManager.GetInstance().SendUseItemServer((short)_windowData.itemTipsData.itemPos, 1);
                        BackPackManager.GetInstance().PlayUseEquipSound(_windowData.itemTipsData.modelID);
                    }
                    break;
                case 8:
                    // 附件列表
                    MailWindowManager.GetInstance().AddGoodsToAccessoryUI();
                    break;
                case 2:
                    // 摊位放置
                    BaiTanWindowManage.GetInstance().ShowShellItem(_windowData.itemTipsData.itemPos);
                    break;
            }
        }
        
        ItemTipWindowManager.GetInstance().Close();
    }

    private void UseItem(bool state, bool autoBuy, object dat)
    {
        // Sends the use request only when the dialog result is true, and always with a quantity of
        // one.
        if (state)
        {
            BackPackManager.GetInstance().SendUseItemServer((short) _jDCardItemPos, 1);
            BackPackManager.GetInstance().PlayUseEquipSound(_jDCardItemModelID);
        }
    }

    public override void Close(bool byuser)
    {
        // Closes through the manager first so its icon unload and joystick restore run, then runs
        // the base close.
        _windowManager.Close();

        base.Close(byuser);
    }

    public override void Init(Window data)
    {
        // The cast requires an ItemTipWindowData; both fields are set before base.Init runs.
        this._windowData = (ItemTipWindowData)data;
        this._windowManager = ItemTipWindowManager.GetInstance();

        base.Init();
    }

    /// <summary>
    /// 显示奖励物品tips
    /// </summary>
    /// <param name="goodsId"></param>
    public void ShowRewardTips(int goodsId)
    {
        // Shows only the name, icon, description and the reward label for the goods id; the close
        // button, background, grade, buttons, price, binding, level and count rows are all hidden.
        _windowData.itemTipsWindow.SetActive(true);
        IconManager.SetItemIcon(ResourcesReferenceTypeEnum.Tips,_windowData.itemTipsData.itemIco, goodsId);
        Table_ItemContent item = TableManager.GetItemContent(goodsId);
        _windowData.itemTipsData.grade.gameObject.SetActive(false);
        _windowData.itemTipsData.itemName.text = string.Format("[99e3ff]{0}", item.name);
        _windowData.itemTipsData.text.text = string.Format("[99e3ff]{0}", item.description);

        _windowData.itemTipsData.CloseBtn.SetActive(false);
        _windowData.itemTipsData.tipsBackGround.gameObject.SetActive(false);
        _windowData.itemTipsData.goodsSprite.gameObject.SetActive(false);
        _windowData.itemTipsData.tipsLabel.text = "[99e3ff]" + StringUtil.GetText("奖励物品");

        _windowData.itemTipsData.rpDres.gameObject.SetActive(false);
        _windowData.itemTipsData.buttons.gameObject.SetActive(false);
        _windowData.itemTipsData.shoujiaObj.SetActive(false);
        _windowData.itemTipsData.bangDingObj.SetActive(false);
        _windowData.itemTipsData.levelObj.SetActive(false);
        _windowData.itemTipsData.totalCountObject.SetActive(false);
    }

    /// <summary>
    /// 坐骑道具信息
    /// </summary>
    /// <param name="info"></param>
    public void ShowMountItemTips(ItemInfo info)
    {
        _windowData.itemTipsWindow.SetActive(true);
        // Only x changes, to -260; y and z keep their current values before the normal fill.
        Vector3 trans = _windowData.itemTipsWindow.transform.localPosition;
        trans.x = -260;
        _windowData.itemTipsWindow.transform.localPosition = trans;
        ShowItemTips(info);
    }

    /// <summary>
    /// 显示护送物品
    /// </summary>
    public void ShowYunBiaoItemTips(ItemInfo info, int yunbiaoPrice)
    {
        ShowItemTips(info, true, yunbiaoPrice);
    }

    /// <summary>
    /// 显示带有道具ID的信息
    /// </summary>
    public void ShowItemTips(ItemInfo info, bool isYunbiaoItemTips = false, int yunbiaoPrice = 0)
    {
        // Returns before any change when info or its table row is missing; the panel is activated
        // before the itemTipsData check, so when itemTipsData is missing the panel is shown but
        // not filled.
        if (info == null)
            return;
        //查询道具
        Table_ItemContent item = TableManager.GetItemContent(info.ModelID);
		if (item == null) {
			return;
		}
        if (_windowData == null)
            return;

        if (_windowData.itemTipsWindow == null)
            return;

        _windowData.itemTipsWindow.SetActive(true);
        var data = _windowData.itemTipsData;
        if (data == null)
            return;

        data.itemName.text = string.Format("{0}{1}", item.GetItemColorBBCode(), item.name);
        data.lv.text = item.grade_limit.ToString();
        data.text.text = item.description;
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips,data.itemIco, item.icon_id);
        TipsCommonUtil.SetGrade(item.grade, data.grade);
        data.rpDres.text = item.rp_description.ToString();
        // The count row starts hidden and is shown again only for the player's own item below.
        data.totalCountObject.SetActive(false);

        //如果是护送物品，则显示特有内容
        if (isYunbiaoItemTips)
        {
            // For YunBiao goods, the price, binding and level rows and all buttons are hidden, the
            // YunBiao price is shown, and the description comes from shopDes instead.
            data.shoujiaObj.SetActive(false);
            data.bangDingObj.SetActive(false);
            data.levelObj.SetActive(false);
            //tips特有需求，自定义tips显示
            data.tipsLabel.text = StringUtil.GetText("货物");

            data.yunbiaoPriceContainer.SetActive(true);
            data.yunBiaoPriceLabel.text = yunbiaoPrice.ToString();
            //护送物品没有溶炼按钮，设置false
            data.buttons.gameObject.SetActive(false);
            //tips特有需求，替换原来的获取方式
            data.text.text = item.shopDes;
        }
        else
        {
            data.tipsLabel.text = StringUtil.GetText("物品");

            data.yunbiaoPriceContainer.SetActive(false);
            //设置物品价格
            TipsCommonUtil.SetPriceData(item.is_sale, data.price, item.salePrice);

            //背包的物品特有属性
            if (info.ItemPos > 0 && PlayerGameInfo.GetInst().Data != null &&
               (info.ItemRoleId == PlayerGameInfo.GetInst().Data.IndexID)
                && !ConfirmWindowManager.GetInstance.IsOpen)
            {
                // Reached only when the item has a position above zero, player data exists, its
                // role id matches the player's IndexID and no confirm window is open; otherwise
                // the else branch hides the batch and use buttons.
                data.totalCountObject.SetActive(true);
                GoodsInfo goods = PlayerGameInfo.GetInst().GoodsInfo;
                int count = 0;
                if (goods != null)
                {
                    count = goods.GetGoodsCount(info.ModelID);
                }
                data.totalCountLabel.text = string.Format("[3cadd2][[cccccc]{0}[3cadd2]]", count);
                
                data.bindable.text = info.ItemIsBinding ? StringUtil.GetText("已绑定") : StringUtil.GetText("未绑定");
                data.batchBtn.SetActive(info.isBatchUse);
                // modelID and itemPos are kept for the click handlers; the use button starts
                // enabled, and the switch below disables it for panel type 1, for kind 3, and for
                // kind 6 without nextGemId.
                data.modelID = item.id;
                data.itemPos = info.ItemPos;

                // 坦尾交易栏内物品，不能使用
                _windowData.useButtonEnable = true;

                //批量出售按钮
                data.batchBtn.SetActive(true);
                GameObject lblObj = EngineExpand.GetChildByName(data.batchBtn, "Label", true);
                // If the batch button has no Label child with a UILabel, the method returns here
                // and the use button setup below is skipped.
                if (lblObj == null)
                    return;
                UILabel lbl = lblObj.GetComponent<UILabel>();
                if (lbl == null)
                    return;
                lbl.text = SELL_TEXT;

                // Panel types 0 and 9 give a use label, 1 a disabled use label, 2 a place label, 4
                // a chat-send label, and 8 a send label with batch hidden; any other type falls
                // through to the item-kind checks.
                switch (BackPackManager.GetInstance().openPanelType)
                {
                    //背包
                    case 0:
                    case 9:
                        _windowData.SetUseButtonText(USE_TEXT);
                        break;
                    //坦尾出售
                    case 1:
                        _windowData.useButtonEnable = false;
                        _windowData.SetUseButtonText(USE_TEXT);
                        break;
                    //坦尾购买
                    case 2:
                        _windowData.SetUseButtonText(StringUtil.GetText("[b0f5ff]放置"));
                        break;
                    //聊天框
                    case 4:
                        _windowData.SetUseButtonText(StringUtil.GetText("发送到聊天框"));
                        break;
                    // 附件邮件附件列表
                    case 8:
                        data.batchBtn.SetActive(false);
                        _windowData.SetUseButtonText(StringUtil.GetText("[b0f5ff]寄出"));
                        break;
                    default:

                        ///若为宝石等，设置为只有批量出售按钮
                        if (item.kind == 3)
                        {
                            _windowData.useButtonEnable = false;
                            _windowData.SetUseButtonText(USE_TEXT);
                        }
                        else if (item.kind == 6)
                        {
                            // For kind 6 the batch button becomes smelt and the use button becomes
                            // upgrade, enabled only when nextGemId is nonzero; with nextGemId 0
                            // the upgrade label shows but the button is disabled.
                            lbl.text = SMELT_INSET_TEXT;
                            data.batchBtn.SetActive(true);
                            ///如果有同名物品可以升级，则显示升级按钮
                            if (item.nextGemId != 0)
                            {
                                _windowData.useButtonEnable = true;
                            }
                            else
                            {
                                _windowData.useButtonEnable = false;
                            }
                            _windowData.SetUseButtonText(UPGRADE_INSET_TEXT);
                        }
                        else
                        {
                            _windowData.SetUseButtonText(USE_TEXT);
                        }
                        break;
                }

                //战局结算或聊天界面禁用/隐藏按钮
                if (FuBenJieSuanWindowManager.GetInstance().IsOpen || ChatWindowManager.GetInstance().IsShowing)
                {
                    // This runs after the labels are set and hides the whole button row while the
                    // settlement or chat window is showing.
                    data.buttons.gameObject.SetActive(false);
                }
            }
            else
            {
                // Items not owned by the player hide the binding row, batch and use buttons; the
                // stall or shop checks below may then show buttons again.
                if (data.bindable != null && data.bindable.transform.parent != null)
                {
                    data.bindable.transform.parent.gameObject.SetActive(false);
                }
                data.batchBtn.SetActive(false);
                _windowData.useButtonActive = false;
                //摊位tips
                if (BaiTanWindowManage.GetInstance().IsOpen)
                {
                    data.TanWeiItemBuy.SetActive(true);
                    data.TanWeiItemLook.SetActive(true);
                    data.buttons.gameObject.SetActive(true);
                    // On the stall both buy and look are shown, but buy is hidden when the item's
                    // role id equals the player's actor id.
                    if (ActorsManager.Instance.SelfPawn != null && 
                        (info.ItemRoleId == ActorsManager.Instance.SelfPawn.ActorId))
                    {
                        //如果元素是自己的，禁用购买按钮
                        data.TanWeiItemBuy.SetActive(false);
                    }
                }
                else if (SuiShenShopManager.GetInstance().IsOpen
                    && SuiShenShopManager.GetInstance().window != null
                    && SuiShenShopManager.GetInstance().window.shopWindowData != null
                    && SuiShenShopManager.GetInstance().window.shopWindowData.currShopOnShow == 2)
                {
                    data.buttons.gameObject.SetActive(true);
                    _windowData.useButtonActive = true;
                    data.batchBtn.SetActive(false);
                    UILabel lbl = data.useNormalBtn.GetComponentInChildren<UILabel>();
                    if (lbl != null)
                    {
                        lbl.text = StringUtil.GetText("回购");
                    }
                    // Assigning with = replaces every click handler on the use button, including
                    // onClickUseButton, so the button now triggers only the buy-back.
                    UIEventListener.Get(data.useNormalBtn).onClick = OnClickPurchaseBack;


                }
                else
                {
                    data.buttons.gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnClickPurchaseBack(GameObject obj)
    {

        // Does nothing when no uuid is selected; after sending, it closes all tips and clears the
        // uuid, so a second click sends nothing.
        string uuid = SuiShenShopManager.GetInstance().GetWindow().currUUid;
        if (!string.IsNullOrEmpty(uuid))
        {
            NPCShowWindowManage.GetInstance().sendShopGoBackBuy(uuid);
            ItemTipsWindowManager.GetInstance.CloseAllTips();
            SuiShenShopManager.GetInstance().GetWindow().currUUid = string.Empty;
        }
    }
}
