/*
 * Drives a tabbed recharge-reward window with five panels: first recharge gift, daily recharge
 * gift, two fund panels (debark and grow) and a noble gift panel. SetData must run first. It
 * stores the widget holder, wires the tab buttons and sets their red dots. SetAwardPanel then
 * hides every panel, builds the chosen one from the PlayerGameInfo singleton and records it in
 * showType. Claim clicks send requests through JiangLiWindowManager or RechargeWindowManager. The
 * results come back through RefreshWindow, RefreshDebarkAwardButton, RefreshFirstButton and
 * RefreshNoblePanle, which redraw only the affected widgets. Close cancels the delayed noble-model
 * placement and nulls data, which makes the guarded methods return early afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using static MelroLix.ARpg.Engine.ResourceLoad;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

public class RechargeWindow : UIWindow
{
    /// <summary>
    /// Widget holder supplied by SetData and set to null by Close. Many methods return when it is
    /// null, but OpenEveryDayPanel, OpenDebarkAwardPanel, RefreshFirstButton and the noble refresh
    /// methods dereference it directly, so they must only run while the window is open.
    /// </summary>
    private RechargeWindowData data;
    //当前打开的是那个活动
    private int showType = 1;
    /// <summary>
    /// Daily-gift rows that were claimable (type 0) when OpenEveryDayPanel last built the list. The
    /// list is cleared at the start of each rebuild and again in Close.
    /// </summary>
    private List<everyDayButton> buttons = new List<everyDayButton>();
    /// <summary>
    /// One DebarkAward per debark-fund row, in row order. The position in this list equals the row
    /// name, so RefreshDebarkAwardButton can find a row again from the id the server echoes back.
    /// </summary>
    private List<DebarkAward> debarkButtons = new List<DebarkAward>();
    /// <summary>
    /// Grow-fund counterpart of debarkButtons, filled the same way by OpenGrowFundPanel and indexed
    /// the same way by RefreshDebarkAwardButton.
    /// </summary>
    private List<DebarkAward> growButtons = new List<DebarkAward>();

    //解封模型展示
    public MelroLix.ARpg.Game.Actor m_Photo;
    /// <summary>
    /// Wires every tab and the close button, then sets the tab red dots from current player state.
    /// It does not open any panel; the caller picks one with SetAwardPanel.
    /// </summary>
    public void SetData(RechargeWindowData Tdata)
    {
        this.data = Tdata;

        // Plain assignment replaces any earlier click handler, so calling SetData again does not
        // stack duplicate handlers on the tab buttons.
        UIEventListener.Get(data.firstData.B_button).onClick = OnClickFirstAward;

        UIEventListener.Get(data.everyData.B_button).onClick = OnClickEveryDay;

        UIEventListener.Get(data.debarkData.B_button).onClick = OnClickDebarkAward;

        UIEventListener.Get(data.growFundData.B_button).onClick = OnClickGrowFundAward;

        UIEventListener.Get(data.luxuryFundData.B_button).onClick = OnClickNobleGift;

        UIEventListener.Get(data.closeButton).onClick = OnCloseWindowEvent;

        // AwardState follows the encoding used in OpenFirstAwardPanel: -1 means not yet recharged,
        // 0 means claimable, 1 means already claimed. Only 0 lights the first-recharge dot.
        if(PlayerGameInfo.GetInst().AwardState == 0)
        {
            data.firstData.SetPointShow(true);
        }
        else
        {
            data.firstData.SetPointShow(false);
        }

        // The daily tab gets a dot when at least one daily entry has type 0 (claimable). With no
        // recharge data, show stays false and the dot is hidden.
        bool show = false;
        if (PlayerGameInfo.GetInst().CurrPlayerRecharge != null)
        {
            for (int i = 0; i < PlayerGameInfo.GetInst().CurrPlayerRecharge.awardList.Count; i++)
            {
                AwardRechargeInfo info = PlayerGameInfo.GetInst().CurrPlayerRecharge.awardList[i];

                if (info.type == 0)
                {
                    show = true;
                }
            }
        }

        // The noble dot depends on CurrPlayerNoble, which may not have arrived yet; ShowNoblePoint
        // then leaves the dot untouched.
        ShowNoblePoint();

        data.everyData.SetPointShow(show);

    }
    //显示贵族是否有可领取的奖励
    void ShowNoblePoint()
    {
        // Until the server has sent the noble ranks (CurrPlayerNoble), no dot shows.
        if (data == null || data.luxuryFundData == null || PlayerGameInfo.GetInst().CurrPlayerNoble == null)
        {
            return;
        }
        // The dot is cleared first so it turns off when no tier is claimable any more. The loop
        // then turns it on if any tier is NOBLE_CAN_GET.
        data.luxuryFundData.SetPointShow(false);
        for (int i = 0; i < PlayerGameInfo.GetInst().CurrPlayerNoble.noble.Count; i++)
        {
            NobleGiftInfo info = PlayerGameInfo.GetInst().CurrPlayerNoble.noble[i];

            if (info.Type == (byte)NobleState.NOBLE_CAN_GET)
            {
                data.luxuryFundData.SetPointShow(true);
            }
        }
    }

    /// <summary>
    /// Maps a tab index to its panel: 1 first recharge, 2 daily, 3 debark fund, 4 grow fund, 5
    /// noble gift. ClosePanel runs before the switch, so an index outside 1–5 leaves every panel
    /// hidden and showType unchanged.
    /// </summary>
    public void SetAwardPanel(int index)
    {
        if(data == null)
        {
            return;
        }
        ClosePanel();

        switch(index)
        {
            case 1:
                // Only the first-recharge branch also empties the daily table, so daily rows are
                // not kept while the first-recharge panel shows.
                data.everyDayTable.DestroyChildren();
                OpenFirstAwardPanel();
                // The highlight effect is moved under the chosen tab button. Its local position
                // and scale are reset so it sits centred at natural size, whatever parent it had
                // before.
                this.data.clickEffect.transform.parent = data.firstData.B_button.transform;
                this.data.clickEffect.transform.localPosition = Vector3.zero;
                this.data.clickEffect.transform.localScale = Vector3.one;
                // RefreshWindow compares a server update's id with showType and rebuilds the panel
                // only when that panel is the one on screen.
                this.showType = 1;
            break;

            case 2:
                OpenEveryDayPanel();
                this.data.clickEffect.transform.parent = data.everyData.B_button.transform;
                this.data.clickEffect.transform.localPosition = Vector3.zero;
                this.data.clickEffect.transform.localScale = Vector3.one;
                this.showType = 2;
            break;

            case 3:
                OpenDebarkAwardPanel();
                this.data.clickEffect.transform.parent = data.debarkData.B_button.transform;
                this.data.clickEffect.transform.localPosition = Vector3.zero;
                this.data.clickEffect.transform.localScale = Vector3.one;
                this.showType = 3;
            break;

            case 4:
                OpenGrowFundPanel();
                this.data.clickEffect.transform.parent = data.growFundData.B_button.transform;
                this.data.clickEffect.transform.localPosition = Vector3.zero;
                this.data.clickEffect.transform.localScale = Vector3.one;
                this.showType = 4;
            break;

            case 5:
                OpenNobleGiftPanel();
                this.data.clickEffect.transform.parent = data.luxuryFundData.B_button.transform;
                this.data.clickEffect.transform.localPosition = Vector3.zero;
                this.data.clickEffect.transform.localScale = Vector3.one;
                this.showType = 5;
            break;

            default:
            break;
        }
    }

    /// <summary>
    /// 点击打开每日礼包
    /// </summary>
    /// <param name="go"></param>
    public void OnClickEveryDay(GameObject go)
    {
        // The tab handlers ignore the clicked object and just forward a fixed index to
        // SetAwardPanel.
        SetAwardPanel(2);
    }
    /// <summary>
    /// 点击打开首充礼包
    /// </summary>
    /// <param name="go"></param>
    public void OnClickFirstAward(GameObject go)
    {
        SetAwardPanel(1);
    }
   
    /// <summary>
    /// 点击打开启程基金面板
    /// </summary>
    /// <param name="go"></param>
    public void OnClickDebarkAward(GameObject go)
    {
        SetAwardPanel(3);
    }
    /// <summary>
    /// 点击打开成长基金面板
    /// </summary>
    /// <param name="go"></param>
    public void OnClickGrowFundAward(GameObject go)
    {
        SetAwardPanel(4);
    }
    /// <summary>
    /// 点击打开贵族礼包界面
    /// </summary>
    /// <param name="go"></param>
    public void OnClickNobleGift(GameObject go)
    {
        SetAwardPanel(5);
    }
    /// <summary>
    /// 关闭所有面板
    /// </summary>
    public void ClosePanel()
    {
        // All-or-nothing guard: if any one of the five panel references is missing, no panel is
        // hidden at all.
        if(data == null || data.firstPanel == null || data.everyPanel == null ||
           data.debarkPanel == null || data.growPanel == null || data.luxuryPanel == null)
        {
            return;
        }
         data.firstPanel.SetActive(false);
         data.everyPanel.SetActive(false);
         data.debarkPanel.SetActive(false);
         data.growPanel.SetActive(false);
         data.luxuryPanel.SetActive(false);
    }

    /// <summary>
    /// 打开首充奖励界面
    /// </summary>
    public void OpenFirstAwardPanel()
    {
        // The first-recharge panel needs its grid, its claim button and the button's label and
        // sprite; if any is missing the panel is not even activated.
        if( data == null || data.firstPanel == null || data.firstItem == null || 
            data.firstButton == null || data.buttonText == null || data.buttonImg == null)
        {
            return;
        }
        data.firstPanel.SetActive(true);

        //刷新模型
        RefreshModel();

        // Earlier item icons are destroyed so reopening the panel does not append a second set of
        // rewards.
        data.firstItem.DestroyChildren();

        sbyte state = PlayerGameInfo.GetInst().AwardState;

        UIButtonScale uiScale = data.firstButton.GetComponent<UIButtonScale>();

        UIWindowPlaySound sound = data.firstButton.GetComponent<UIWindowPlaySound>();

        BoxCollider bo = data.firstButton.GetComponent<BoxCollider>();

        // If the claim button lacks any of these three components, the method returns after
        // activating the panel, so no reward icons are built.
        if(uiScale == null || sound == null || bo == null)
        {
            return;
        }

        // All three are re-enabled before the switch because the claimed branch turns them off.
        // Reopening after a state change would otherwise leave the button dead.
        uiScale.enabled = true;
        sound.enabled = true;
        bo.enabled = true;
        

        // An AwardState other than -1, 0 or 1 leaves the label, sprite and click handler as they
        // were.
        switch (state)
        {
            //充值
            case -1:
                data.buttonText.text = StringUtil.GetText("立刻充值");

                data.buttonImg.spriteName = data.receiveName;
                // Plain assignment replaces every handler, including a previously added
                // OnClickReceiveFirst, so an unrecharged player's click only opens the purchase
                // page.
                UIEventListener.Get(data.firstButton).onClick = OpenRechargePanel;

            break;
            //领取
            case 0:
                data.buttonText.text = StringUtil.GetText("领取");

                data.buttonImg.spriteName = data.receiveName;
                // Removing before adding keeps exactly one OnClickReceiveFirst subscription,
                // however often the panel is reopened.
                UIEventListener.Get(data.firstButton).onClick -= OnClickReceiveFirst;
                UIEventListener.Get(data.firstButton).onClick += OnClickReceiveFirst;
            break;
            //已领取
            case 1:

                data.buttonText.text = StringUtil.GetText("已领取");

                data.buttonImg.spriteName = data.notReceiveName;

                // Disabling the collider stops clicks from reaching the button at all, and the
                // scale and sound feedback go off with it.
                uiScale.enabled = false;
                sound.enabled = false;
                bo.enabled = false;
                break;
        }

        List<firstRecharge> awardInfolist = PlayerGameInfo.GetInst().awardList;

        
        GameObject itemTemplate = data.firstItem.itemTemplate;
        // The combat-power label shows RechargeWindowManager's powner value converted to a string,
        // and is set before the reward list is checked.
        if(data.attackText != null)
        {
            data.attackText.SetZhanLi(RechargeWindowManager.GetInstance().powner.ToString());
        }

        if (awardInfolist == null || itemTemplate == null)
        {
            return;
        }

        // One icon is cloned from the grid template per first-recharge reward. Entries with a
        // missing component, a null info or no item-table row are skipped and add no icon to the
        // grid.
        for (int i = 0; i < awardInfolist.Count; i++)   //克隆物品
        {
            GameObject itemInstance = (GameObject)MonoBehaviour.Instantiate(itemTemplate);    //实例化
            if (itemInstance == null)
            {
                continue;
            }

            itemInstance.SetActive(true);

            // This local named data shadows the window's data field inside the loop, which is why
            // the parent assignment below uses this.data.
            itemSpriteData data = itemInstance.GetComponent<itemSpriteData>();
            itemSprite s = itemInstance.GetComponent<itemSprite>();
            firstRecharge info = awardInfolist[i];
            
            if(data == null || s == null || info == null)
            {
                continue;
            }
            
            data.itemId = info.itemId;
            Table_ItemContent content = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(data.itemId);

            if (content == null)
            {
                continue;
            }

            // The same quantity is passed both to SetConsumeItem and to SetItemNum.
            s.SetConsumeItem(content.id, info.itemNum, false);

            s.SetItemNum(info.itemNum, false);

            //设置坐标
            itemInstance.transform.parent = this.data.firstItem.transform;
            itemInstance.transform.localScale = Vector3.one;
        }
        // Reposition runs once after all icons are parented so the grid lays them out together.
        data.firstItem.Reposition();
        
    }
    /// <summary>
    /// 点击领取首充物品
    /// </summary>
    /// <param name="go"></param>
    private void OnClickReceiveFirst(GameObject go)
    {
        // Asks for the first-recharge reward with the FIRSTREWARD operation. The handler then
        // unsubscribes itself so a second click cannot resend before the reply. RefreshFirstButton
        // or OpenFirstAwardPanel re-adds it when the state is again 0.
        JiangLiWindowManager.GetInstance().searchPackage((int)RECHARGEWINDOWOPERATE.FIRSTREWARD, 0, 0, 0);
        UIEventListener.Get(go).onClick -= OnClickReceiveFirst;
    }

    /// <summary>
    /// 点击领取每日充值奖励
    /// </summary>
    /// <param name="go"></param>
    private void OnClickEveryItem(GameObject go)
    {
        // go is the row's click button, and its grandparent is the row that OpenEveryDayPanel
        // renamed to the entry's jingzuan value. A row named "300" therefore sends 300. The button
        // must stay exactly two levels below the row, and int.Parse throws if the name is not
        // numeric.
        JiangLiWindowManager.GetInstance().searchPackage((int)RECHARGEWINDOWOPERATE.EVERYDAYAWARD, 0, int.Parse(go.transform.parent.parent.name),0);
        UIEventListener.Get(go).onClick -= OnClickEveryItem;
    }

    private void OnClickGetDebarkAward(GameObject go)
    {
        // The grandparent row is named after its index j, and 200 is added to form the id. Row 3
        // sends 203, which RefreshDebarkAwardButton splits into type 203 / 100 = 2 and row 203 %
        // 10 = 3.
        RechargeWindowManager.GetInstance().SendGetFun(int.Parse(go.transform.parent.transform.parent.name) + 200);
    }

    private void OnClickGotAwardMsg(GameObject go)
    {
        // Shown for rows already claimed. It has the same handler signature as the claim buttons
        // so it can be attached in their place.
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("已经领取过了，不能重复领取"), false, false);
    }
    private void OnClickCannotGetAwardMsg(GameObject go)
    {
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有达到领取条件"), false, false);
    }

    private void OnClickGetGrowFundAward(GameObject go)
    {
        // Same id scheme as the debark fund but with an offset of 100. Row 4 sends 104, which
        // decodes to type 1 and row 4.
        RechargeWindowManager.GetInstance().SendGetFun(int.Parse(go.transform.parent.transform.parent.name) + 100);
    }

    /// <summary>
    /// Selects a noble tier from the clicked button's parent name: VIP3 gives 0, VIP5 gives 1,
    /// VIP10 gives 2. Any other name keeps the previous nobleVipShow. The selection markers are
    /// still cleared and the label and claim button are still redrawn.
    /// </summary>
    private void OnClickShowVipGift(GameObject go)
    {
        if(data == null)
        {
            return;
        }
        string objname = go.transform.parent.name;
        // Every selection marker is hidden first, so only the chosen tier's marker ends up
        // visible.
        for (int i = 0; i < data.vip.Length; i++)
        {
            data.vip[i].B_Point.SetActive(false);
        }
        switch (objname)
        {
            case "VIP3":
                nobleVipShow = 0;
                // This text is replaced by ShowNobleLable just below whenever the tier's item
                // exists in the item table; it only remains when the lookup fails.
                data.canGetGoods.text = StringUtil.GetText("成为贵族VIP3即可获得{0}武器", String.Empty);
                ShowNobleAttribute();
                data.vip[0].B_Point.SetActive(true);
                break;
            case "VIP5":
                nobleVipShow = 1;
                ShowNobleAttribute(1);
                data.canGetGoods.text = StringUtil.GetText("成为贵族VIP5即可获得{0}坐骑", String.Empty);
                data.vip[1].B_Point.SetActive(true);
                break;
            case "VIP10":
                nobleVipShow = 2;
                ShowNobleAttribute(2);
                data.canGetGoods.text = StringUtil.GetText("成为贵族VIP3即可获得{0}翅膀", String.Empty);
                data.vip[2].B_Point.SetActive(true);
                break;
        }
        // The parent name, such as "VIP5", is inserted directly into the label as the tier name.
        ShowNobleLable(objname);
        // The claim button and both red-dot sets are redrawn for the newly chosen tier.
        RefreshNobleButton(nobleVipShow);
       
    }
    /// <summary>
    /// 贵族说要获得的物品
    /// </summary>
    /// <param name="name"></param>
    void ShowNobleLable(string name)
    {
        // The previous tier's 3D model is destroyed before the new one starts loading, so two
        // previews never overlap.
        DeleteNobleShow();
        // nobleList is indexed by nobleVipShow (0–2). Each entry supplies the reward item id and
        // the model id for the preview.
        int itemId = PlayerGameInfo.GetInst().nobleList[nobleVipShow].itemId;
        Table_ItemContent item = TableManager.GetItemContent(itemId);
        if (item != null)
        {
            string itemName = item.name;
            // The bracketed hex codes are colour tags in the label text. The tier name and item
            // name are coloured differently from the surrounding words.
            data.canGetGoods.text =StringUtil.GetText(
                "[d19ee9]成为贵族[ffdc73]{0}[d19ee9]即可获得[ffdc73]{1}[d19ee9]", name, itemName);
        }
        int m_id = PlayerGameInfo.GetInst().nobleList[nobleVipShow].modleId;
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(m_id);
        if (modelInfo != null)
        {
            // The model is loaded asynchronously from an asset bundle, and OnLoadOver receives the
            // result. If the model id has no ModelInfo row, no preview is loaded.
            ResourceLoad.Load(modelInfo._filename, OnLoadOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE,
               false, int.MaxValue, true);
        }

    }


    #region 播放动画
    /// <summary>
    /// Callback from ResourceLoad. A null object leaves the current preview untouched. Otherwise
    /// any existing preview is destroyed, the loaded object is cloned, its animation is set to
    /// loop, and a repeating check positions the clone once it is active.
    /// </summary>
    public void OnLoadOver(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
    {
        
        if (obj != null)
        {
            if (noble3DShow != null)
            {
                UnityEngine.Object.DestroyImmediate(noble3DShow, true);
            }
            // The positioning runs through a TDelayInvok job named "noble3dInstantiat", repeating
            // every 0.3 seconds after a 0.3-second delay. Close and noble3dInstantiat cancel it by
            // that same name.
            noble3DShow = (GameObject)GameObject.Instantiate(obj);
            Animation a = noble3DShow.GetComponentInChildren<Animation>();
            if (a != null)
                a.wrapMode = WrapMode.Loop;
            //延时处理
            TDelayInvok.Instance.InvokeRepeating("noble3dInstantiat", noble3dInstantiat, 0.3f, 0.3f, null);
            
        }
        
    }
    /// <summary>
    /// Polls until the preview exists and is active, then cancels its own repeat so positioning
    /// happens once. It parents the model under the noble display node and applies a fixed
    /// placement chosen by tier and, for tier 0, by the player's occupation.
    /// </summary>
    public void noble3dInstantiat(object obj, ref bool cancelCallBack)
    {
        if (noble3DShow != null && noble3DShow.activeSelf)
        {
            TDelayInvok.Instance.CancelInvoke("noble3dInstantiat");
            if (data != null && data.noble3dShow != null)
            {
                noble3DShow.transform.parent = data.noble3dShow.transform;
                
            }
            // oc stays 0 when player data is missing. Tier 0 then matches no occupation case and
            // the model keeps its default transform.
            int oc = 0;
            if (PlayerGameInfo.GetInst().Data != null)
            {
                oc = PlayerGameInfo.GetInst().Data.Occupation;
            }
            switch (nobleVipShow)
            {
                // Tier 0 has a separate placement for each occupation 1–4, each with its own
                // position, Euler rotation and uniform scale. Other occupation values get no
                // placement.
                case 0:
                    switch (oc)
                    {
                        case 1:
                            noble3DShow.transform.localPosition = new Vector3(0f, -116f, -1100f);
                            noble3DShow.transform.localEulerAngles = new Vector3(3f, -180, -40f);
                            noble3DShow.transform.localScale = new Vector3(100f, 100f, 100f);
                            break;
                        case 2:
                            noble3DShow.transform.localPosition = new Vector3(-100f, 7f, -1100f);
                            noble3DShow.transform.localEulerAngles = new Vector3(-31f, 107, -13f);
                            noble3DShow.transform.localScale = new Vector3(168f, 168f, 168f);
                            break;
                        case 3:
                            noble3DShow.transform.localPosition = new Vector3(-57f, -93f, -1100f);
                            noble3DShow.transform.localEulerAngles = new Vector3(0f, 0, 25);
                            noble3DShow.transform.localScale = new Vector3(176f, 176f, 176f);
                            break;
                        case 4:
                            noble3DShow.transform.localPosition = new Vector3(-17f, -104f, -1100f);
                            noble3DShow.transform.localEulerAngles = new Vector3(-22, 172, -30);
                            noble3DShow.transform.localScale = new Vector3(180f, 180f, 180f);
                            break;
                    }
                    break;
                case 1:
                    noble3DShow.transform.localPosition = new Vector3(-50f, -100, -1100f);
                    // Tiers 1 and 2 set the rotation as raw quaternion components, not Euler
                    // angles as tier 0 does.
                    noble3DShow.transform.localRotation = new Quaternion(0, 180, 0, 0);
                    noble3DShow.transform.localScale = new Vector3(110f, 110f, 110f);
                    break;
                case 2:
                    noble3DShow.transform.localPosition = new Vector3(-50f, -200, -1100f);
                    noble3DShow.transform.localRotation = new Quaternion(0, 180, 0, 0);
                    noble3DShow.transform.localScale = new Vector3(50f, 50f, 50f);
                    break;
            }
            // Layer 19 is applied to the whole model hierarchy, the same layer CreatePlayerModel
            // gives the player photo.
            TTools.SetLayer(noble3DShow.transform, 19);

        }
    }
    #endregion
    //st:0 不可领取 1 已领取 2 可领取
    private void RefreshNobleButton(int name)
    {
        // All three state buttons are hidden before one is chosen, so an index or data problem
        // below leaves none visible.
        if (data == null || data.nobleCannotGetButton == null || data.nobleGotButton == null || data.nobleCanGetButton == null)
        {
            return;
        }
        data.nobleCannotGetButton.SetActive(false);
        data.nobleGotButton.SetActive(false);
        data.nobleCanGetButton.SetActive(false);

        // name is a tier index into CurrPlayerNoble.noble. Missing noble data or an index past the
        // end returns with all buttons hidden, and the red dots are not refreshed.
        if(PlayerGameInfo.GetInst().CurrPlayerNoble == null || PlayerGameInfo.GetInst().CurrPlayerNoble.noble == null || PlayerGameInfo.GetInst().CurrPlayerNoble.noble.Count <= name)
        {
            return;
        }
        NobleGiftInfo info = PlayerGameInfo.GetInst().CurrPlayerNoble.noble[name];

        if(info == null)
        {
            return;
        }
        switch (info.Type)
        {
            case 0:
                data.nobleCannotGetButton.SetActive(true);
                UIEventListener.Get(data.nobleCannotGetButton).onClick += OpenRechargePanel;
                break;
            case 1:
                data.nobleGotButton.SetActive(true);
                break;
            case 2:
                data.nobleCanGetButton.SetActive(true);
                // Remove-then-add keeps a single OnClickGetNoble subscription on the claim button
                // across refreshes.
                UIEventListener.Get(data.nobleCanGetButton).onClick -= OnClickGetNoble;
                UIEventListener.Get(data.nobleCanGetButton).onClick += OnClickGetNoble;
                break;
        }
        // Both the tab dot and the per-tier dots are redrawn after the button state changes.
        ShowNoblePoint();
        RefreshNobleRed();
    }

    private void OnClickGetNoble(GameObject go)
    {
        // The tier index is turned into the VIP level the request carries: 0 sends 3, 1 sends 5, 2
        // sends 10. Any other index sends nothing.
        switch (nobleVipShow)
        {
            case 0:
                RechargeWindowManager.GetInstance().SendGetNoble(3);
                break;
            case 1:
                RechargeWindowManager.GetInstance().SendGetNoble(5);
                break;
            case 2:
                RechargeWindowManager.GetInstance().SendGetNoble(10);
                break;
        }
    }
    
    /// <summary>
    /// Rebuilds the daily-gift list from CurrPlayerRecharge.awardList, one row per entry. There is
    /// no null guard, so the window data and recharge data must both exist when this runs.
    /// </summary>
    public void OpenEveryDayPanel()
    {
        buttons.Clear();
        GameObject template = data.everyDayTable.itemTemplate;

        data.everyDayTable.DestroyChildren();

        data.everyPanel.SetActive(true);

        for (int j = 0; j < PlayerGameInfo.GetInst().CurrPlayerRecharge.awardList.Count; j++ )
        {
            AwardRechargeInfo awardInfo = PlayerGameInfo.GetInst().CurrPlayerRecharge.awardList[j];
            GameObject row = (GameObject)MonoBehaviour.Instantiate(template);
            EveryDayItem item = row.GetComponent<EveryDayItem>();

            // The three button components are re-enabled on every row because only the claimed
            // case turns them off.
            item.clickButton.GetComponent<UIButtonScale>().enabled = true;
            item.clickButton.GetComponent<UIWindowPlaySound>().enabled = true;
            item.clickButton.GetComponent<BoxCollider>().enabled = true;

            switch(awardInfo.type)
            {   
                //不能领取
                case -1:
                    // Unreached tiers show the threshold after the prefix text, for example the
                    // prefix followed by 500. The diamond icon is visible, and a click opens the
                    // purchase page.
                    item.buttonText.text = StringUtil.GetText("满") + awardInfo.jingzuan.ToString();

                    item.jingzuanImg.alpha = 1;
                    item.buttonImg.spriteName = data.receiveName;

                    UIEventListener.Get(item.clickButton).onClick = OpenRechargePanel;
                    break;
                //可以领取
                case  0:
                    item.buttonText.text = StringUtil.GetText("领取");

                    everyDayButton button = new everyDayButton();

                    button.button = row;

                    button.buttonText = item.buttonText;

                    button.buttonImg = item.buttonImg;

                    buttons.Add(button);
                    
                    // The row is renamed to its jingzuan value so OnClickEveryItem can read it
                    // back from the clicked button's grandparent.
                    row.name = awardInfo.jingzuan.ToString();

                    item.jingzuanImg.alpha = 0;
                    item.buttonImg.spriteName = data.receiveName;

                    UIEventListener.Get(item.clickButton).onClick += OnClickEveryItem;
                    break;

                //已领取
                case 1:
                    // Claimed rows hide the diamond icon, switch to the grey sprite and become
                    // unclickable.
                    item.buttonText.text = StringUtil.GetText("已领取");

                    item.jingzuanImg.alpha = 0;

                    item.buttonImg.spriteName = data.notReceiveName;
                    item.clickButton.GetComponent<UIButtonScale>().enabled = false;
                    item.clickButton.GetComponent<UIWindowPlaySound>().enabled = false;
                    item.clickButton.GetComponent<BoxCollider>().enabled = false;
                    break;
            }

            //先将物品取消显示
            for(int i = awardInfo.awardItem.Count; i < 4; i++)
            {
                if (i == 0)
                {
                    (item.item1).gameObject.SetActive(false);
                }
                else if (i == 1)
                {
                    (item.item2).gameObject.SetActive(false);
                }
                else if (i == 2)
                {
                    (item.item3).gameObject.SetActive(false);
                }
                else if (i == 3)
                {
                    (item.item4).gameObject.SetActive(false);
                }
            }
            // Each of the four fixed slots is filled from awardInfo.awardItem[i] if that award
            // exists, otherwise it is hidden again. Rows therefore show at most four awards, and
            // later entries are ignored.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {

                    if (awardInfo.awardItem.Count > 0)
                    {
                        RechargeAwardItem info = awardInfo.awardItem[i];
                        // This local data shadows the window's data field, which is why the row
                        // parenting below uses this.data.
                        itemSpriteData data = item.item1;
                        itemSprite s = item.item1.GetComponent<itemSprite>();
                        data.itemId = info.itemId;
                        s.SetConsumeItem(data.itemId, info.itemSize, false);
                        s.SetItemNum(info.itemSize, false);
                    }
                    else
                    {
                        (item.item1).gameObject.SetActive(false);
                    }
                }
                if (i == 1)
                {
                    if (awardInfo.awardItem.Count > 1)
                    {
                        RechargeAwardItem info = awardInfo.awardItem[i];
                        itemSpriteData data = item.item2;
                        itemSprite s = item.item2.GetComponent<itemSprite>();
                        data.itemId = info.itemId;
                        s.SetConsumeItem(data.itemId, info.itemSize, false);
                        s.SetItemNum(info.itemSize, false);
                    }
                    else
                    {
                        (item.item2).gameObject.SetActive(false);
                    }
                }
                if (i == 2)
                {
                    if (awardInfo.awardItem.Count > 2)
                    {
                        RechargeAwardItem info = awardInfo.awardItem[i];

                        itemSpriteData data = item.item3;
                        itemSprite s = item.item3.GetComponent<itemSprite>();
                        data.itemId = info.itemId;
                        s.SetConsumeItem(data.itemId, info.itemSize, false);
                        s.SetItemNum(info.itemSize, false);
                    }
                    else
                    {
                        (item.item3).gameObject.SetActive(false);
                    }
                }
                if (i == 3)
                {
                    if (awardInfo.awardItem.Count > 3)
                    {
                        RechargeAwardItem info = awardInfo.awardItem[i];
                        itemSpriteData data = item.item4;
                        itemSprite s = item.item4.GetComponent<itemSprite>();
                        data.itemId = info.itemId;
                        // Only the fourth slot also writes the count straight into its itemNum
                        // label, before SetItemNum runs.
                        data.itemNum.text = info.itemSize.ToString();
                        s.SetConsumeItem(data.itemId, info.itemSize, false);
                        s.SetItemNum(info.itemSize, false);
                    }
                    else
                    {
                        (item.item4).gameObject.SetActive(false);
                    }
                }
            }

            row.transform.parent = this.data.everyDayTable.transform;
            row.transform.localScale = Vector3.one;        //需要重新设置缩放为1  
            // The table is repositioned after every added row, not once at the end.
            data.everyDayTable.Reposition();
        }
    }

    /// <summary>
    /// 打开充值界面
    /// </summary>
    /// <param name="go"></param>
    public void OpenRechargePanel(GameObject go)//打开充值界面
    {
        // Used as the click target wherever the player has not yet recharged enough, and opens the
        // diamond purchase tab of the VIP window.
        VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
    }
    /// <summary>
    /// 打开贵族特权界面
    /// </summary>
    /// <param name="go"></param>
    public void OpenVipPanel(GameObject go)
    {
        VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.VIP);
    }

    /// <summary>
    /// 打开启程基金界面
    /// </summary>
    public void OpenDebarkAwardPanel()
    {
        // Builds the debark-fund list, one row per configured tier in debarkList. Server state
        // comes from CurrPlayerDebark. There is no null guard on data, the config list or the
        // server data.
        List<debarkAwardItem> list = PlayerGameInfo.GetInst().debarkList;

        GameObject template = data.debarkAwardTable.itemTemplate;

        data.debarkAwardTable.DestroyChildren();

        data.debarkPanel.SetActive(true);
        debarkButtons.Clear();
        // The claimed total is reset and then summed again from the rows in the claimed state, so
        // it always matches what this build shows.
        PlayerGameInfo.GetInst().debarkAwardGotNum = 0;
        for (int j = 0; j < list.Count; j++)
        {
            
            GameObject row = (GameObject)MonoBehaviour.Instantiate(template);

            DebarkAward award = row.GetComponent<DebarkAward>();
            debarkButtons.Add(award);
            award.getButton.SetActive(false); 
            award.gotButton.SetActive(false);
            award.cannotGetButton.SetActive(false);
            // Server states are used only when the server list has exactly as many entries as the
            // config list. On any mismatch every row falls back to not-claimable.
            if (PlayerGameInfo.GetInst().CurrPlayerDebark.debarkList.Count == list.Count)
            {
                
                DebarkAwardInfo info = PlayerGameInfo.GetInst().CurrPlayerDebark.debarkList[j];

                // Fund row states are 0 not reached, 1 claimable and 2 claimed. This differs from
                // the noble tiers, where 1 is claimed and 2 is claimable.
                switch (info.Type)
                {
                    case 0:
                        award.cannotGetButton.SetActive(true);
                        UIEventListener.Get(award.cannotGetButton).onClick += OnClickCannotGetAwardMsg;
                        break;
                    case 1:
                        award.getButton.SetActive(true);
                        UIEventListener.Get(award.getButton).onClick += OnClickGetDebarkAward;
                        break;
                    case 2:
                        award.gotButton.SetActive(true);
                        // Claimed rows add their award amount to the total. For example, two
                        // claimed rows worth 100 and 150 give 250.
                        PlayerGameInfo.GetInst().debarkAwardGotNum += list[j].itemAwardNum;
                        UIEventListener.Get(award.gotButton).onClick += OnClickGotAwardMsg;
                        break;
                }
            }
            else
            { 
                award.cannotGetButton.SetActive(true);
                UIEventListener.Get(award.cannotGetButton).onClick += OnClickCannotGetAwardMsg;
            }
            // Rewritten on every pass, so after the loop it shows the final total against the
            // fixed 4450, for example "250/4450".
            data.debarkLable.text = string.Format("{0}/4450",PlayerGameInfo.GetInst().debarkAwardGotNum);
            
            debarkAwardItem debarkAward = list[j];
            award.returnCondition.text = string.Format("[7a5091]{0}[7a5091]",debarkAward.itemCondition);
            award.returnCount.text = string.Format("[7a5091]{0}[7a5091]",debarkAward.itemAwardNum.ToString());

            // The row index becomes the row's name, which OnClickGetDebarkAward parses, adds 200
            // to, and sends.
            row.name = j.ToString();

            row.transform.parent = this.data.debarkAwardTable.transform;
            row.transform.localScale = Vector3.one;        //需要重新设置缩放为1  
            data.debarkAwardTable.Reposition();

           
        }

        //如果是已经买过了, 就不显示领取
        if (PlayerGameInfo.GetInst().isOpenDebarkAward)
        {
            // Once the fund is bought, the activated marker replaces the buy button.
            data.debarkGetButton.SetActive(false);
            data.debarkGotButton.SetActive(true);
        }
        else //当不显示已激活的时候显示购买按钮, 并且给VIP相关
        {
            data.debarkGetButton.SetActive(true);
            UIEventListener.Get(this.data.debarkGetButton).onClick += OpenRechargePanel;
            data.debarkGotButton.SetActive(false);
        }
    }
    /// <summary>
    /// 打开成长基金界面
    /// </summary>
    public void OpenGrowFundPanel()
    {
        if (data == null)
        {
            return;
        }
        // Grow fund counterpart of OpenDebarkAwardPanel. It uses growFunList for config,
        // CurrPlayerGrow for server states and 6000 as the label's maximum, with the same 0/1/2
        // row states.
        List<debarkAwardItem> list = PlayerGameInfo.GetInst().growFunList;

        GameObject template = data.growFundTable.itemTemplate;

        data.growFundTable.DestroyChildren();

        data.growPanel.SetActive(true);
        growButtons.Clear();
        // Reset and re-summed over claimed rows exactly like debarkAwardGotNum.
        PlayerGameInfo.GetInst().growAwardGotNum = 0;
        for (int j = 0; j < list.Count; j++)
        {

            GameObject row = (GameObject)MonoBehaviour.Instantiate(template);

            DebarkAward award = row.GetComponent<DebarkAward>();
            growButtons.Add(award);
            award.gotButton.SetActive(false);
            award.getButton.SetActive(false);
            award.cannotGetButton.SetActive(false);
            // As with the debark fund, server states are used only when both lists have the same
            // length.
            if (PlayerGameInfo.GetInst().CurrPlayerGrow.debarkList.Count == list.Count)
            {

                DebarkAwardInfo info = PlayerGameInfo.GetInst().CurrPlayerGrow.debarkList[j];

                switch (info.Type)
                {
                    case 0:
                        award.cannotGetButton.SetActive(true);
                        UIEventListener.Get(award.cannotGetButton).onClick += OnClickCannotGetAwardMsg;
                        break;
                    case 1:
                        award.getButton.SetActive(true);
                        UIEventListener.Get(award.getButton).onClick += OnClickGetGrowFundAward;
                        break;
                    case 2:
                        award.gotButton.SetActive(true);
                        PlayerGameInfo.GetInst().growAwardGotNum += list[j].itemAwardNum;
                        UIEventListener.Get(award.gotButton).onClick += OnClickGotAwardMsg;
                        break;
                }
            }
            else
            {
                award.cannotGetButton.SetActive(true);
                UIEventListener.Get(award.cannotGetButton).onClick += OnClickCannotGetAwardMsg;
            }
            // Shows the running claimed total against 6000, for example "300/6000" after claiming
            // rows worth 100 and 200.
            data.growLable.text = string.Format("{0}/6000", PlayerGameInfo.GetInst().growAwardGotNum);

            debarkAwardItem info1 = list[j];
            award.returnCondition.text = string.Format("[7a5091]{0}[7a5091]", info1.itemCondition);
            award.returnCount.text = string.Format("[7a5091]{0}[7a5091]", info1.itemAwardNum.ToString());

            // The row index becomes the row name, which OnClickGetGrowFundAward parses and offsets
            // by 100.
            row.name = j.ToString();

            row.transform.parent = this.data.growFundTable.transform;
            row.transform.localScale = Vector3.one;        //需要重新设置缩放为1  
            data.growFundTable.Reposition();


        }

        //如果是已经买过了, 就不显示领取
        if (PlayerGameInfo.GetInst().isOpenGrowFund)
        {
            // A bought fund shows the activated marker; otherwise the buy button opens the
            // purchase page.
            data.growFundOpenButton.SetActive(false);
            data.growFundOpenedButton.SetActive(true);
        }
        else //当不显示已激活的时候显示购买按钮, 并且给VIP相关
        {
            data.growFundOpenButton.SetActive(true);
            UIEventListener.Get(this.data.growFundOpenButton).onClick += OpenRechargePanel;
            data.growFundOpenedButton.SetActive(false);
        }
    }
    /// <summary>
    /// 打开贵族礼包界面
    /// </summary>
    public void OpenNobleGiftPanel()
    {
        if(data == null)
        {
            return;
        }
        // Opening the noble panel always starts on the first tier (VIP3), whatever tier was chosen
        // last time.
        nobleVipShow = 0;
        if (data.luxuryPanel != null)
        {
            data.luxuryPanel.SetActive(true);
        }
        if (data.vip != null)
        {
            // All red dots and selection markers are cleared before the current state redraws
            // them.
            for (int i = 0; i < data.vip.Length; i++)
            {
                if (data.vip[i] == null)
                {
                    continue;
                }
                if (data.vip[i].B_Red != null)
                {
                    data.vip[i].B_Red.SetActive(false);
                }
                if (data.vip[i].B_Point != null)
                {
                    data.vip[i].B_Point.SetActive(false);
                }
            }
        }

        if (PlayerGameInfo.GetInst().nobleList != null)
        {
            // Each configured noble tier gets its reward icon on the matching circle button.
            // data.vip must have at least as many entries as nobleList, since it is indexed by the
            // same j.
            for (int j = 0; j < PlayerGameInfo.GetInst().nobleList.Count; j++)
            {
                itemSprite s = null;
                
                if (data.vip[j] != null && data.vip[j].B_CircleButton != null)
                {
                    itemSpriteData data1 = data.vip[j].B_CircleButton.GetComponent<itemSpriteData>();
                    s = data.vip[j].B_CircleButton.GetComponent<itemSprite>();
                }
                if(s != null && PlayerGameInfo.GetInst().nobleList != null && PlayerGameInfo.GetInst().nobleList[j] != null)
                {
                    s.SetConsumeItem(PlayerGameInfo.GetInst().nobleList[j].itemId, 1, false);
                    // Tips are turned off on these icons, so a tap selects the tier instead of
                    // showing item details.
                    s.isShowTip = false;
                }
            }
        }

        // nobleVipShow was just reset to 0, so the label and 3D preview show the VIP3 tier to
        // match the tier chosen below.
        ShowNobleLable("VIP3");

        if (PlayerGameInfo.GetInst().CurrPlayerNoble != null && PlayerGameInfo.GetInst().CurrPlayerNoble.noble != null)
        {
            for (int i = 0; i < PlayerGameInfo.GetInst().CurrPlayerNoble.noble.Count; i++)
            {
                if (data.vip[i] != null && data.vip[i].B_Button != null && data.vip[i].B_CircleButton != null)
                {
                    // Both the tier's bar button and circle icon select the tier. These handlers
                    // are added again each time the panel opens.
                    UIEventListener.Get(data.vip[i].B_Button).onClick += OnClickShowVipGift;
                    UIEventListener.Get(data.vip[i].B_CircleButton).onClick += OnClickShowVipGift;
                }
                if (PlayerGameInfo.GetInst().CurrPlayerNoble.noble[i] != null)
                {
                    byte st = PlayerGameInfo.GetInst().CurrPlayerNoble.noble[i].Type;
                    // A tier whose server state is NOBLE_CAN_GET gets its own red dot, in addition
                    // to the tab dot handled by ShowNoblePoint.
                    if (st == (byte)NobleState.NOBLE_CAN_GET)
                    {
                        if (data.vip[i] != null && data.vip[i].B_Red != null)
                        {
                            data.vip[i].B_Red.SetActive(true);
                        }
                    }
                }
            }
        }
        UIEventListener.Get(data.lookPrivilegeButton).onClick += OpenVipPanel;
        // The claim button starts out showing the state of tier 0, which matches the tier selected
        // on open.
        RefreshNobleButton(0);

        // Without an argument the attribute display uses tier 0, the per-occupation VIP3
        // attributes.
        ShowNobleAttribute();
        if(data.vip != null && data.vip[0] != null && data.vip[0].B_Point != null)
        {
            data.vip[0].B_Point.SetActive(true);
        }
    }
    /// <summary>
    /// Handles a server reply for one fund row. id is the value sent by the claim handlers: id /
    /// 100 selects the fund and id % 10 the row. For example, 203 gives fund type 2 and row 3. Only
    /// row indices 0–9 come back unchanged. State 1 marks the row as claimed; state 0 and any other
    /// value change nothing.
    /// </summary>
    public void RefreshDebarkAwardButton(short id , byte state)
    {
        int showId = id % 10;
        int type = id / 100;
        switch (state)
        {
            case 0:
                break;
            case 1:
                switch (type)
                {
                    case (int)FUN_TYPE.GROW_FUND:
                        growButtons[showId].getButton.SetActive(false);
                        growButtons[showId].cannotGetButton.SetActive(false);
                        growButtons[showId].gotButton.SetActive(true);
                        UIEventListener.Get(growButtons[showId].gotButton).onClick += OnClickGotAwardMsg;
                        // The label is reprinted from PlayerGameInfo's stored total, which this
                        // method does not change.
                        data.growLable.text = string.Format("{0}/6000", PlayerGameInfo.GetInst().growAwardGotNum);
                        // If the label sits inside a UITable, that table is re-laid out after the
                        // text change.
                        if (data.growLable.transform.parent.GetComponent<UITable>() != null)
                        {
                            data.growLable.transform.parent.GetComponent<UITable>().Reposition();
                        }
                        break;
                    case (int)FUN_TYPE.DEBARK_AWARD:
                        debarkButtons[showId].getButton.SetActive(false);
                        debarkButtons[showId].cannotGetButton.SetActive(false);
                        debarkButtons[showId].gotButton.SetActive(true);
                        UIEventListener.Get(debarkButtons[showId].gotButton).onClick += OnClickGotAwardMsg;
                        data.debarkLable.text = string.Format("{0}/4450", PlayerGameInfo.GetInst().debarkAwardGotNum);
                        if (data.debarkLable.transform.parent.GetComponent<UITable>() != null)
                        {
                            data.debarkLable.transform.parent.GetComponent<UITable>().Reposition();
                        }
                        break;
                }
                break;
        }

    }

    /// <summary>
    /// Redraws only the first-recharge claim button after a server update. Unlike
    /// OpenFirstAwardPanel, the recharge case leaves the click handler alone and nothing is
    /// re-enabled, while the claimed case also hides the tab dot.
    /// </summary>
    public void RefreshFirstButton(sbyte state)
    {
        switch (state)
        {
            //充值
            case -1:
                data.buttonText.text = StringUtil.GetText("立刻充值");

                data.buttonImg.spriteName = data.receiveName;
           
                break;
            //领取
            case 0:
                data.buttonText.text = StringUtil.GetText("领取");

                data.buttonImg.spriteName = data.receiveName;
                // Remove-then-add keeps a single claim subscription even if this runs again with
                // state 0.
                UIEventListener.Get(data.firstButton).onClick -= OnClickReceiveFirst;
                UIEventListener.Get(data.firstButton).onClick += OnClickReceiveFirst;
                break;
            //已领取
            case 1:

                data.buttonText.text = StringUtil.GetText("已领取");

                data.buttonImg.spriteName = data.notReceiveName;

                data.firstButton.GetComponent<UIButtonScale>().enabled = false;
                data.firstButton.GetComponent<UIWindowPlaySound>().enabled = false;
                data.firstButton.GetComponent<BoxCollider>().enabled = false;

                data.firstData.B_Point.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 刷新贵族面板
    /// </summary>
    public void RefreshNoblePanle()
    {
        // Redraws the claim button for the selected tier, then recomputes every tier dot. It also
        // adds the selection handlers again, and it requires CurrPlayerNoble and data.vip to be
        // present.
        RefreshNobleButton(nobleVipShow);
        for (int i = 0; i < PlayerGameInfo.GetInst().CurrPlayerNoble.noble.Count; i++)
        {
            data.vip[i].B_Red.SetActive(false);

            UIEventListener.Get(data.vip[i].B_Button).onClick += OnClickShowVipGift;
            UIEventListener.Get(data.vip[i].B_CircleButton).onClick += OnClickShowVipGift;

            byte state = PlayerGameInfo.GetInst().CurrPlayerNoble.noble[i].Type;
            if (state == (byte)NobleState.NOBLE_CAN_GET)
            {
                data.vip[i].B_Red.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The current noble 3D preview. OnLoadOver creates it, and DeleteNobleShow or the next
    /// successful load destroys it.
    /// </summary>
    GameObject noble3DShow;
    /// <summary>
    /// Selected noble tier: 0, 1 and 2 stand for VIP3, VIP5 and VIP10. It indexes nobleList,
    /// CurrPlayerNoble.noble and data.vip, and decides the request level in OnClickGetNoble.
    /// </summary>
    int nobleVipShow = 0;
    /// <summary>
    /// 蛋疼的属性显示
    /// </summary>
    /// <param name="nobleVipShow"></param>
    private void ShowNobleAttribute(int nobleVipShow = 0)
    {
        // The parameter shadows the nobleVipShow field, so the tier shown is the argument passed,
        // defaulting to 0, not the current selection.
        for (int i = 0; i < data.vip3NobleAttribute.Length; i++)
        {
            data.vip3NobleAttribute[i].SetActive(false);

        }
        data.vip5NobleAttribute.SetActive(false);
        data.vip10NobleAttribute.SetActive(false);
        switch (nobleVipShow)
        {
            case 0:
                // The VIP3 attributes are kept per occupation. For occupation 2 the entry at index
                // 1 is shown, so Occupation must be between 1 and the array length.
                data.vip3NobleAttribute[PlayerGameInfo.GetInst().Data.Occupation - 1].SetActive(true);
                break;
            case 1:
                data.vip5NobleAttribute.SetActive(true);
                break;
            case 2:
                data.vip10NobleAttribute.SetActive(true);
                break;
        }
    }
    public void RefreshNobleRed()
    {
        // Every tier dot is cleared first. Dots are then set only for tiers the server reports as
        // claimable, so a tier that was just claimed loses its dot.
        for (int i = 0; i < data.vip.Length; i++)
        {
            data.vip[i].B_Red.SetActive(false);
        }
        for (int i = 0; i < PlayerGameInfo.GetInst().CurrPlayerNoble.noble.Count; i++)
        {
            byte state = PlayerGameInfo.GetInst().CurrPlayerNoble.noble[i].Type;
            if (state == (byte)NobleState.NOBLE_CAN_GET)
            {
                data.vip[i].B_Red.SetActive(true);
            }
        }
    }
    public void OnCloseWindowEvent(GameObject go)
    {
        // Closing goes through the manager instead of calling Close directly.
        RechargeWindowManager.GetInstance().Close();
    }

    public override void Close(bool byuser)
    {
        // The pending model-placement job is cancelled first, because it reads data, which is
        // nulled just below.
        TDelayInvok.Instance.CancelInvoke("noble3dInstantiat");
        buttons.Clear();
        // After this, the guarded methods return early and SetData must run again before the
        // window is reused.
        data = null;
        base.Close(byuser);
    }
    /// <summary>
    /// 刷新面板
    /// </summary>
    public void RefreshWindow(int m_id)
    {
        // Called after a server update. m_id says which reward type changed. The tab dots are
        // always recomputed, but a panel is rebuilt only if it is the one currently shown.
        if(data == null || data.firstData == null || data.everyData == null)
        {
            return;
        }
        if (PlayerGameInfo.GetInst().AwardState == 0)
        {
            data.firstData.SetPointShow(true);
        }
        else
        {
            data.firstData.SetPointShow(false);
        }

        // Same daily-dot rule as in SetData: the dot shows if any entry is claimable.
        bool show = false;
        if (PlayerGameInfo.GetInst().CurrPlayerRecharge != null)
        {
            for (int i = 0; i < PlayerGameInfo.GetInst().CurrPlayerRecharge.awardList.Count; i++)
            {
                AwardRechargeInfo info = PlayerGameInfo.GetInst().CurrPlayerRecharge.awardList[i];

                if (info.type == 0)
                {
                    show = true;
                }
            }
        }
        data.everyData.SetPointShow(show);            //每日礼包可领取时小红点解除

        // Nothing is rebuilt when the update is for a panel that is not on screen. The new state
        // is read fresh when that tab is opened.
        if (m_id == showType)
        {
            if(m_id == (int)Recharge_type.FIST_RWECHARGE)
            {
                OpenFirstAwardPanel();
            }
            else if(m_id == (int)Recharge_type.EVERY_DAY_RECHARGE)
            {
                OpenEveryDayPanel();
            }
            else if(m_id == (int)Recharge_type.REBARK_FUND)
            {
                OpenDebarkAwardPanel();
            }
            else if(m_id == (int)Recharge_type.GROW_FUND)
            {
                OpenGrowFundPanel();
            }
        }

        // Lets the player data refresh its own first-recharge red-dot state after the window has
        // been redrawn.
        PlayerGameInfo.GetInst().RefreshFirstRed();
    }
    #region 模型展示  3D人物创建
    /// <summary>
    /// 设置模型装备
    /// </summary>
    public void RefreshModel()
    {
        // Replays the looping "standC" animation on the preview actor whenever the first-recharge
        // panel opens, if CreatePlayerModel has set one up.
        if (m_Photo != null)
        {
            ((MelroLix.ARpg.Game.PlayerPawn)m_Photo).PlayOnce("standC",1f,WrapMode.Loop);
        }
    }
    public void CreatePlayerModel()
    {
        // Fetches the preview actor by the fixed id 99999. If none exists, nothing is built and
        // m_Photo stays null.
        m_Photo = MelroLix.ARpg.Game.ActorsManager.Instance.GetActorById(99999);
        if (m_Photo != null)
        {
            m_Photo.ActorModule.VShow();
            ((MelroLix.ARpg.Game.PlayerPawn)m_Photo).Stand(false);
            m_Photo.Rotation = new Quaternion(0f, 180f, 0f, 0f);
            m_Photo.Rotation = new Quaternion(0f, 180f, 0f, 0f);
            // The actor's object is found under SpriteRoot by the name "playerPhoto". If several
            // match, the last one wins.
            Transform[] sobjs = EngineExpand.GetChildren(ActorsManager.Instance.SpriteRoot, true);
            GameObject sobj = null;
            for (int i = 0; i < sobjs.Length; i++)
            {
                if (sobjs[i].name.Equals("playerPhoto"))
                {
                    sobj = sobjs[i].gameObject;
                }
            }
            // If no such child exists yet, the actor is renamed so the second lookup finds it.
            if (sobj == null)
            {
                m_Photo.SetActorName("playerPhoto");
                sobj = EngineExpand.GetChildByName(ActorsManager.Instance.SpriteRoot, "playerPhoto", true).gameObject;
            }
            TTools.SetLayer(sobj.transform, 19);
            // The photo is detached and then reparented under the drag control node, then given a
            // fixed local scale and position.
            sobj.transform.parent = null;
            sobj.transform.parent = data.playerContorl.transform;
            sobj.transform.localScale = new Vector3(160f, 160, 160);
            sobj.transform.localPosition = new Vector3(0f, 0f, 200f);
            DragPhotoContorl dgControl = data.playerContorl.GetComponent<DragPhotoContorl>();
            // The drag control rotates whatever transform is set as its target, here the player
            // photo.
            data.playerContorl.GetComponent<DragPhotoContorl>().target = sobj.transform;


            // The first four first-recharge rewards give the preview's avatar parts. Entries 1, 2
            // and 3 fill the first three slots and entry 0 the fourth. The list needs at least
            // four entries, each with an item-table row.
            List<firstRecharge> awardInfolist = PlayerGameInfo.GetInst().awardList;
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent zb = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(awardInfolist[1].itemId);
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent yj = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(awardInfolist[2].itemId);
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent wq = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(awardInfolist[3].itemId);
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent fb = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(awardInfolist[0].itemId);

            ((MelroLix.ARpg.Game.PlayerPawn)m_Photo).ChangeAvatarAndWeapon(zb.avatar_id, yj.avatar_id, wq.avatar_id,fb.avatar_id, true, false);
        }
    }
    public void LoadOverPhoto()
    {
        // Puts the whole player control hierarchy on layer 19 and starts the looping "stand"
        // animation on the preview actor, which must already be set.
        TTools.SetLayer(this.data.playerContorl.transform, 19);

        ((MelroLix.ARpg.Game.PlayerPawn)m_Photo).PlayOnce("stand", 1f, WrapMode.Loop);
    }
   
    #endregion

    void DeleteNobleShow()
    {

        // Destroy takes effect at the end of the frame, unlike the DestroyImmediate used in
        // OnLoadOver. The field still points at the dying object until a new load replaces it.
        GameObject.Destroy(noble3DShow);
       
    }
}
