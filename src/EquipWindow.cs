/*
 * Runs the equipment window. Init casts the window data and wires the arrow, tab and list
 * listeners. It then selects the first tab, shows that tab's panel (loading its effect prefabs on
 * first use) and fills the bottom scroll list with the bag items the tab accepts. If a guide is
 * open for certain task ids, it starts a guide chain. Tab, selection and panel state live in
 * static fields and the instance of EquipWindowManager, so tab clicks, item clicks, presses and
 * the inset handlers all read and write the same state. The inset section reuses the same list
 * builder for bag gems and moves a chosen slot into a separate panel until that panel is closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using static MelroLix.ARpg.Engine.DelayInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

/// <summary>
/// A UIWindow subclass that holds no data of its own beyond the press timers and the inset
/// selection. Everything else is read through windowData or the EquipWindowManager singleton, so
/// this class only works while that manager is initialised.
/// </summary>
public class EquipWindow : UIWindow
{
    /// <summary>
    /// 窗口数据模型
    /// </summary>
    public EquipWindowData windowData;

    /// <summary>
    /// The value -1 means no press is being timed. OnPressEquipItemEvent overwrites it on every
    /// press and puts it back to -1 when the release comes before the threshold.
    /// </summary>
    private float startPressTime = -1f; //按下左键的时刻
    /// <summary>
    /// The threshold is in seconds and is compared against Time.realtimeSinceStartup differences.
    /// The equipment long-press tips in VTick and Update use it, and so does the delayed gem tips
    /// call scheduled in OnPressInsetItemEvent.
    /// </summary>
    private const float longPressDurationDela_t = 1f; //长按的触发时间

    /// <summary>
    /// This is true from a press until either an early release or the first tick that fires the
    /// tips. While it is true, further press-down events only refresh startPressTime and do not
    /// restart the state.
    /// </summary>
    private bool isPressing;

    /// <summary>
    /// VTick reads these three fields. When isPressOperation is true and at least one second has
    /// passed since pressOperationBtnTime, it calls LongPressOperationEquip once. It clears
    /// isPressingOperation in the same step, so the call does not repeat until some code sets that
    /// flag back to true.
    /// </summary>
    public bool isPressOperation = false;//长按操作
    public bool isPressingOperation = true;//长按操作
    public float pressOperationBtnTime = 0;//长按操作

    /// <summary>
    /// VTick sets this to true at the moment the accelerated operation call is made.
    /// </summary>
    public bool longPressSendOver = false;//长按操作

    /// <summary>
    /// The order matters. windowData must be assigned before InitUI, because InitUI and everything
    /// it calls dereference it. base.Init runs last, so the base class sees a window whose
    /// listeners, panel and list are already set up.
    /// </summary>
    public override void Init(Window data)
    {
        // This is a direct cast, so passing a Window that is not an EquipWindowData throws
        // InvalidCastException before any UI is touched.
        this.windowData = (EquipWindowData)data;
        this.InitUI();
        base.Init();
    }

    #region 控件初始化

    /// <summary>
    /// 初始化装备界面UI控件及相关事件绑定
    /// </summary>
    private void InitUI()
    {
        //当前装备切换左右按钮默认激活状态
        UIEventListener.Get(windowData.leftArrow).onPress = this.ArrowBehaviour;
        // Both arrows share one handler, and ArrowBehaviour tells them apart by comparing the
        // sender with leftArrow and RightArrow.
        UIEventListener.Get(windowData.RightArrow).onPress = this.ArrowBehaviour;

        // These static fields are reset on every opening, so leftover tab or selection state from
        // a previous opening does not carry over. ShowDataPanel and InitEquipInfoToScroolBar below
        // both read currentTabTitle.
        EquipWindowManager.currentTabTitle = TAB_TITLE.INTENSIFY; // 默认从强化标签页开始
        EquipWindowManager.currentSelectedEquip = null; // 默认不选中
        // The loop index i is used both as an array index and as a TAB_TITLE value, so the order
        // of titleBtns must match the order of the enum.
        for (int i = 0; i < windowData.titleBtns.Length; i++)
        {
            if (i == 0)
            {
                // Index 0 gets the visible checkmark and plays sound 205 on the Equip source. This
                // does not depend on currentTabTitle; the other tabs get alpha 0.
                windowData.titleBtns[i].transform.FindChild("Checkmark").GetComponent<UISprite>().alpha = 1;
                SoundManager.Play(205, WindowSoundSource.Equip, true);
            }
            else
            {
                windowData.titleBtns[i].transform.FindChild("Checkmark").GetComponent<UISprite>().alpha = 0;
            }
            //龙魂、铸造按钮隐藏
            if (i == (int)TAB_TITLE.RONG_LU || i == (int)TAB_TITLE.IDENTIFY)
            {
                // For RONG_LU and IDENTIFY, the button's parent is deactivated and the grandparent
                // UITable is repositioned so the remaining tabs close the gap. The continue means
                // these buttons never get a click listener.
                windowData.titleBtns[i].transform.parent.gameObject.SetActive(false);
                windowData.titleBtns[i].transform.parent.transform.parent.gameObject.GetComponent<UITable>().Reposition();
                continue;
            }
            UIEventListener.Get(windowData.titleBtns[i]).onClick = OnClickTitleBtnEvent;
            // A tab button without EquipWindowTitleData still gets its click listener but skips
            // the notice-point step.
            EquipWindowTitleData titleData = windowData.titleBtns[i].GetComponent<EquipWindowTitleData>();
            if (titleData != null)
            {
                UISprite noticePointSprite = titleData.noticePoint.GetComponent<UISprite>();
                if (noticePointSprite != null)
                {
                    Color c = noticePointSprite.color;
                    // The three-argument Color constructor sets alpha to 1, so the notice point
                    // keeps its hue but becomes fully opaque.
                    noticePointSprite.color = new Color(c.r, c.g, c.b);
                }
            }
        }

        // The panel visibility for the current tab is set first. The manager then resets panel
        // data with no selection. Finally the list is built with position -1, a value meant to
        // match no entry, so no selection flag is shown.
        ShowDataPanel();
        EquipWindowManager.GetInstance().SetPanelData(null, true); // 默认全部不可操作
        ProcessTitleBtnNotice();
        InitEquipInfoToScroolBar(-1); // 默认全部不选中
        // The guide runs after the list is built, because step 2 highlights the list's first child
        // and closes the window when the list has none.
        SetEquipGuideStep1();

        //四级界面， 要设置返回按钮
        DiKuangWindowManager.GetInstance().ChangeBtn(true, backToRolePlanel);
    }

    //设置强化引导状态一
    private void SetEquipGuideStep1()
    {
        //直接发起了强化精炼
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10116 && YinDaoWindowManager.GetInstance().IsOpen)
        {
            // For task 10116 with the guide open, there is no tab switch. The guide goes straight
            // to choosing an item on the current tab.
            SetEquipGuideStep2();
        }
        else if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12005 && YinDaoWindowManager.GetInstance().IsOpen)
        {
            // For task 12005, the tab click handler is called first. It can return early when
            // equipOpenPartStatus is too short, so the assignment and the repeated panel calls
            // below force JING_LIAN as the current tab either way.
            OnClickTitleBtnEvent(windowData.titleBtns[(int)TAB_TITLE.JING_LIAN]);
            EquipWindowManager.currentTabTitle = TAB_TITLE.JING_LIAN;

            ShowDataPanel();
            EquipWindowManager.GetInstance().SetPanelData(null, true); // 默认全部不可操作

            SetEquipGuideStep2();
        }
        // This check and the next are separate if statements, so they are evaluated even after one
        // of the branches above has run.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12094 && YinDaoWindowManager.GetInstance().IsOpen)
        {
            // This points the guide at the MOHE_XIANG_QIAN tab. The chain continues from
            // InitMoHePanel through ShowSelectEquipGuide, which only proceeds while the current
            // guide type is INSET__OPEN_PANEL.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__OPEN_PANEL, windowData.titleBtns[(int)TAB_TITLE.MOHE_XIANG_QIAN]);
        }

        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10170 && YinDaoWindowManager.GetInstance().IsOpen)
        {
            // The last argument is the continuation. The chain runs
            // ShowChuanChengSelectEquipGuide, then ShowChuanChengDescription, then
            // CloseChuanChengGuide, and each step is advanced by a screen click through
            // LockScreenOnClick.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CHUAN_CHENG__OPEN_PANEL, windowData.titleBtns[(int)TAB_TITLE.CHUANG_CHENG], null, ShowChuanChengSelectEquipGuide);
        }
    }
    private void ShowChuanChengSelectEquipGuide()
    {
        // This opens the select-equipment step with no target object. The next step is queued on
        // the next screen click rather than on a button press.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CHUAN_CHENG__SELECT_EQUIP);
        YinDaoWindowManager.GetInstance().LockScreenOnClick(ShowChuanChengDescription);
    }
    private void ShowChuanChengDescription()
    {
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CHUAN_CHENG__DESCRIPTION);
        YinDaoWindowManager.GetInstance().LockScreenOnClick(CloseChuanChengGuide);
    }
    private void CloseChuanChengGuide()
    {
        // The current task is delivered first and then the description guide is closed. This is
        // the last step of the chain started for task 10170.
        DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CHUAN_CHENG__DESCRIPTION);
    }

    //设置强化引导状态二
    private void SetEquipGuideStep2()
    {
        // This stays null unless the guide branch below picks the first list entry.
        GameObject firstEquipInScrollBar = null;
        // With an empty list, or if the guide has closed in the meantime, the else branch closes
        // the window and the current guide instead of pointing the guide at nothing.
        if (windowData.equipBarParentObj.mChildren.Count > 0
            && YinDaoWindowManager.GetInstance().IsOpen)
        {
            //强化或精炼教程
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10116
                || DiaNpcWindowManager.GetInstance().CurrentTaskId == 12005)
            {
                // mChildren holds the UITable's children in its own list order, and index 0 is the
                // entry the guide highlights.
                firstEquipInScrollBar = windowData.equipBarParentObj.mChildren[0].gameObject;

                //强化指引选中装备
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Equip_ChooseEquip, firstEquipInScrollBar, ClickEquipItem);
            }
        }
        else
        {
            //精炼教程要求有可精炼的装备，如果没有则无法执行教程过程。
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12005)
            {
                // Only the 12005 path shows a message before closing. Any other task closes
                // silently.
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有可以精炼的装备"), false, false);
            }

            EquipWindowManager.GetInstance().OnClickClose(null); // 关闭装备界面
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GetInstance().getCurrentGuideType());
            return;
        }
    }

    //当前装备切换左右按钮默认激活状态
    public void ArrowBehaviour(GameObject obj, bool bo)
    {
        // this == null uses Unity's overloaded equality, so a handler firing on a destroyed window
        // returns here instead of touching its fields.
        if (this == null || null == obj || null == windowData)
        {
            return;
        }
        // bo is true on press-down only, so each press scrolls once by 3.5 and the release does
        // nothing.
        if (bo)
        {
            if (obj.Equals(windowData.leftArrow))
            {
                UITable table = windowData.equipBarParentObj;
                if (null != table && 0 < table.transform.childCount)
                {
                    // The scroll view is reached through the first entry's UIDragScrollView, so an
                    // empty list or an entry without one makes the arrow do nothing.
                    Transform tf = table.transform.GetChild(0);
                    UIDragScrollView barScrollView = tf.GetComponent<UIDragScrollView>();
                    if (null != barScrollView && null != barScrollView.scrollView)
                    {
                        // A negative amount scrolls towards the start and a positive amount
                        // towards the end; the right arrow below uses +3.5.
                        barScrollView.scrollView.Scroll(-3.5f);
                    }
                }
            }
            else if (obj.Equals(windowData.RightArrow))
            {
                UITable table = windowData.equipBarParentObj;
                if (null != table && 0 < table.transform.childCount)
                {
                    Transform tf = table.transform.GetChild(0);
                    UIDragScrollView barScrollView = tf.GetComponent<UIDragScrollView>();
                    if (null != barScrollView && null != barScrollView.scrollView)
                    {
                        barScrollView.scrollView.Scroll(3.5f);
                    }
                }
            }
        }
    }

    private void backToRolePlanel()
    {
        // The back action closes the frame window (passing false) and then opens the role info
        // window in its place.
        DiKuangWindowManager.GetInstance().OnClickClose(false);
        RoleInfoWindowManager.GetInst().Open();
    }

    /// <summary>
    /// 5大标签页设置不同面板的显示
    /// </summary>
    private void ShowDataPanel()
    {
        // Exactly the panel whose tab index equals currentTabTitle is activated, and every other
        // panel with data is deactivated. The effect loads below are requested for every matching
        // panel name, active or not, and LoadEffects skips any id already recorded.
        bool isActive = false;
        for (int i = 0; i < windowData.titleBtns.Length; ++i)
        {
            EquipWindowTitleData titleData = windowData.titleBtns[i].GetComponent<EquipWindowTitleData>();
            // Tabs with no title data or no panel are skipped entirely, so their panels keep
            // whatever active state they had.
            if (titleData == null || titleData.controlPanelObj == null) continue;

            if (i == (int)EquipWindowManager.currentTabTitle)
            {
                isActive = true; // 当前稍后激活显示的面板
            }
            else
            {
                isActive = false;
            }

            if (titleData != null && titleData.controlPanelObj != null)
            {
                titleData.controlPanelObj.SetActive(isActive);

                string name = titleData.controlPanelObj.name;
                // Panels are matched by GameObject name, so renaming the panel object in the scene
                // stops its effects from loading.
                if (name == "强化")
                {
                    // OnLoadEffOver expects a List<GameObject> of parents and makes one clone per
                    // parent. OnLoadSingleEffOver expects a single GameObject parent, so
                    // intfyBothSideEffParObj and intfyCircleParObj must be lists.
                    LoadEffects(23566, OnLoadSingleEffOver, windowData.intfyNormalEffParObj);
                    LoadEffects(23567, OnLoadEffOver, windowData.intfyBothSideEffParObj);
                }
                else if (name == "精炼")
                {
                    LoadEffects(23562, OnLoadSingleEffOver, windowData.refineNormalEffParObj);
                    LoadEffects(23563, OnLoadSingleEffOver, windowData.refineSuccessEffParObj);
                    LoadEffects(23565, OnLoadSingleEffOver, windowData.refineUpEffParObj);
                    LoadEffects(23564, OnLoadSingleEffOver, windowData.refineDownEffparObj);

                }
                else if (name == "传承")
                {
                    LoadEffects(23557, OnLoadEffOver, windowData.intfyCircleParObj);
                    LoadEffects(23558, OnLoadSingleEffOver, windowData.chuanChengNormalEffParObj);
                    LoadEffects(23559, OnLoadSingleEffOver, windowData.chuanChengMiddleEffparObj);
                    LoadEffects(23560, OnLoadSingleEffOver, windowData.chuanChengStartEffParObj);
                    LoadEffects(23561, OnLoadSingleEffOver, windowData.chuanChengSuccEffParObj);
                }
            }
        }
    }

    #endregion

    #region 装备界面特效


    /// <summary>
    /// The effect id is recorded in the manager's effInfo dictionary before loading starts, so a
    /// repeat call for the same id does nothing, even while the first load is still in flight.
    /// Nothing in this class removes entries. If the model table has no row for the id, it returns
    /// without recording, so the next call tries again.
    /// </summary>
    private void LoadEffects(int effId, AssetNode.OnLoadOver LoadEffOver = null, object parObj = null)
    {
        if (!EquipWindowManager.GetInstance().effInfo.ContainsKey(effId))
        {
            Table_ModelInfo model = TableManager.GetModelInfo(effId);
            if (model == null)
            {
                return;
            }
            EquipWindowManager.GetInstance().effInfo.Add(effId, model.strFileName);
            // parObj travels through the loader as the opaque parameter and comes back as the
            // callback's third argument.
            ResourceLoad.Load(model.strFileName, LoadEffOver, null, parObj);
        }
    }

    /// <summary>
    /// This clones the loaded prefab once per parent in the list. For example, a list of two
    /// parents gives two effect instances. A null asset or null parameter creates nothing.
    /// </summary>
    private void OnLoadEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        if (parameter != null)
        {
            List<GameObject> parObj = (List<GameObject>)parameter;
            for (int i = 0; i < parObj.Count; ++i)
            {
                GameObject effGo = Instantiate(obj) as GameObject;
                // Local position zero and scale one place each clone at its parent's origin at the
                // parent's scale.
                effGo.SetParent(parObj[i]);
                effGo.transform.localPosition = Vector3.zero;
                effGo.transform.localScale = Vector3.one;
            }
        }
    }

    private void OnLoadSingleEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        if (parameter != null)
        {
            // The cast requires a single GameObject. A List<GameObject> passed to this callback
            // would throw here.
            GameObject parObj = (GameObject)parameter;
            GameObject effGo = Instantiate(obj) as GameObject;
            effGo.SetParent(parObj);
            effGo.transform.localPosition = Vector3.zero;
            effGo.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// This only hides the effect objects that belong to the current tab, reached through each
    /// panel's GetIns singleton. Tabs not listed here are left as they are.
    /// </summary>
    public void InitEffect()
    {
        if (EquipWindowManager.currentTabTitle == TAB_TITLE.INTENSIFY)
        {
            EquipIntensifyData.GetIns().normalIntensifyEffect.SetActive(false);
            EquipIntensifyData.GetIns().soulIntensifyEffect.SetActive(false);
        }
        if (EquipWindowManager.currentTabTitle == TAB_TITLE.JING_LIAN)
        {
            EquipJingLianData.GetIns().normalJLEffect.SetActive(false);
            EquipJingLianData.GetIns().diamondJLEffect.SetActive(false);
            EquipJingLianData.GetIns().successEffect.SetActive(false);
        }
        if (EquipWindowManager.currentTabTitle == TAB_TITLE.CHUANG_CHENG)
        {
            EquipChuangChengData.GetIns().chuanChengMiddleEffect.SetActive(false);
            EquipChuangChengData.GetIns().chuanChengLeftEffect.SetActive(false);
            EquipChuangChengData.GetIns().chuanChengRightEffect.SetActive(false);
        }
    }

    # endregion

    /// <summary>
    /// 初始化装备滚动列表
    /// </summary>
    public void InitEquipInfoToScroolBar(int equipPos)
    {
        if (windowData == null)
        {
            return;
        }

        // The old entries are cleared first, so the list only ever holds the current tab's items,
        // even when the tab yields no list.
        ClearDownItemList();

        // 根据标签页类型获得对应装备
        List<ItemInfo> currentTabEquips = null;

        // RONG_LU and IDENTIFY leave the list null, so UpdateItemList returns at once. The strip
        // then stays empty and the notice label keeps its previous text and visibility.
        switch (EquipWindowManager.currentTabTitle)
        {
            case TAB_TITLE.INTENSIFY:
                currentTabEquips = PlayerGameInfo.GetInst().GoodsInfo.GetCanIntensiveEquipInfoList();
                // The notice text is set even when the list will have items; UpdateItemList
                // decides whether the label is shown.
                windowData.defaultNoticeLblObj.GetComponent<UILabel>().text = StringUtil.GetText("背包中没有可强化的装备");
                break;
            case TAB_TITLE.JING_LIAN:
                currentTabEquips = PlayerGameInfo.GetInst().GoodsInfo.GetCanReFineList();
                windowData.defaultNoticeLblObj.GetComponent<UILabel>().text = StringUtil.GetText("背包中没有可精炼的装备");
                break;
            case TAB_TITLE.CHUANG_CHENG:
                currentTabEquips = PlayerGameInfo.GetInst().GoodsInfo.GetChuanChengEquipInfoList();
                windowData.defaultNoticeLblObj.GetComponent<UILabel>().text = StringUtil.GetText("背包中没有可传承的装备");
                break;

            case TAB_TITLE.RONG_LU: // 龙魂
                break;

            case TAB_TITLE.MOHE_XIANG_QIAN: // 魔核
                currentTabEquips = PlayerGameInfo.GetInst().GoodsInfo.GetCanXiangQianEquip();
                windowData.defaultNoticeLblObj.GetComponent<UILabel>().text = StringUtil.GetText("背包中没有可镶嵌的装备");
                break;

            case TAB_TITLE.MOHE_LIAN_HUA:
                // The MOHE_LIAN_HUA tab lists bag items of type BESET_GEM rather than equipment.
                currentTabEquips = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(ItemType.BESET_GEM);
                windowData.defaultNoticeLblObj.GetComponent<UILabel>().text = StringUtil.GetText("背包中没有可炼化的装备");
                break;

            case TAB_TITLE.IDENTIFY: // 铸造
                break;
        }

        UpdateItemList(currentTabEquips, equipPos, windowData.equipBarParentObj, windowData.defaultNoticeLblObj);
    }

    /// <summary>
    /// 创建并更新装备列表
    /// </summary>
    public void UpdateItemList(List<ItemInfo> itemList, int selectedItemPosition, UITable itemTable, GameObject emptyListNotice)
    {
        // selectedItemForUpdate ends up as the selection flag of the last entry whose position
        // matched, or stays null if none matched.
        GameObject selectedItemForUpdate = null;
        // Returning on a null list happens before the notice is touched, so the notice keeps its
        // previous state.
        if (null == itemList)
        {
            return;
        }

        if (itemList.Count > 0)
        {
            emptyListNotice.SetActive(false);
        }
        else
        {
            emptyListNotice.SetActive(true);
        }

        for (int i = 0; i < itemList.Count; ++i)
        {
            ItemInfo equip = itemList[i];
            Table_ItemContent equipContent = TableManager.GetItemContent(equip.ModelID);
            // Entries are named 10000 + i, so the third item becomes "10002". CreateEquipItem
            // returns that entry's selection-flag object only when its position equals
            // selectedItemPosition.
            GameObject item = CreateEquipItem((10000 + i).ToString(), equip, equipContent, selectedItemPosition, itemTable);
            if (item != null)
            {
                selectedItemForUpdate = item;
            }
        }
        // The table is laid out once after all entries exist, instead of once per added entry.
        itemTable.Reposition();
        if (selectedItemForUpdate != null)
        {
            // The matched entry's flag is turned on after layout. The manager's selectedFlagObj is
            // not updated here, but a later click still clears it because SetEquipItemNotSelected
            // switches off every entry's flag.
            selectedItemForUpdate.SetActive(true);
        }
    }

    private void ClearDownItemList()
    {
        // Children are gathered in one pass and destroyed in a second. Detaching while looping by
        // index would shift the remaining indices and skip entries.
        int childCount = windowData.equipBarParentObj.transform.childCount;
        List<GameObject> childs = new List<GameObject>();
        for (int i = 0; i < childCount; ++i)
        {
            GameObject child = windowData.equipBarParentObj.transform.GetChild(i).gameObject;
            if (null != child)
            {
                child.SetActive(false);
                childs.Add(child);
            }
        }

       for (int i = 0; i < childs.Count; ++i)
        {
            GameObject child = childs[i];
            if (null != child)
            {
                // Each child is detached before Destroy. Destroy only takes effect at the end of
                // the frame, and without detaching, the Reposition below and any childCount read
                // in the same frame would still see the old entries.
                child.transform.parent = null;
                Destroy(child);
            }
        }
        windowData.equipBarParentObj.Reposition();
        // The horizontal scrollbar is reset to 0 so a rebuilt list starts at its beginning. This
        // needs a UIScrollView with a horizontal scrollbar on the table object.
        windowData.equipBarParentObj.gameObject.GetComponent<UIScrollView>().horizontalScrollBar.gameObject.GetComponent<UIScrollBar>().value = 0f;
    }

    # region 装备的创建

    /// <summary>
    /// 创建装备列表 某些情况除外（如创建的是魔核炼化装备）
    /// </summary>
    private void CreateMoHeItem(ItemInfo equip, Table_ItemContent equipContent, int equipPos) { }

    private GameObject CreateEquipItem(string objName, ItemInfo equip, Table_ItemContent itemContent, int equipPos, UITable itemsTable)
    {
        GameObject selectedItemForUpdate = null;
        GameObject cloneObj = null;
        // Every list entry is a clone of equipItemTemplateObj, placed under the given table and
        // named by the caller.
        cloneObj = Instantiate(windowData.equipItemTemplateObj) as GameObject;
        cloneObj.name = objName;
        cloneObj.transform.parent = itemsTable.transform;
        // This is only a starting position; the caller's Reposition lays the entries out
        // afterwards.
        cloneObj.transform.localPosition = new Vector3(47, -40, 0);
        cloneObj.transform.localScale = Vector3.one;
        EquipItemData clonedData = cloneObj.GetComponent<EquipItemData>();
        SetitemShowRedTip(equip, clonedData);
        // The flag is remembered but switched off below. The caller activates it only after
        // layout.
        if (equip.ItemPos == equipPos)
        {
            selectedItemForUpdate = clonedData.selectedFlagObj; // 先不激活
        }
        NGUITools.SetActive(clonedData.selectedFlagObj.gameObject, false);

        IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, clonedData.equipIconSpt, itemContent.icon_id, false);
        // A quality icon id of 0 or less hides the quality frame; otherwise the frame is shown and
        // set to that icon.
        int qualityIconId = itemContent.GetEquipQualityIconId(false);
        if (qualityIconId <= 0)
        {
            clonedData.equipQualitySpt.gameObject.SetActive(false);
        }
        else
        {
            GameObject gameObject = clonedData.equipQualitySpt.gameObject;
            gameObject.SetActive(true);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, clonedData.equipQualitySpt, qualityIconId, false);
        }

        // Positions of 14 and below show both the "已装备" child and isUsedFlagObj. Higher positions
        // hide both.
        if (equip.ItemPos <= 14)
        {
            cloneObj.transform.FindChild("已装备").gameObject.SetActive(true);
            clonedData.isUsedFlagObj.SetActive(true);
        }
        else
        {
            cloneObj.transform.FindChild("已装备").gameObject.SetActive(false);
            clonedData.isUsedFlagObj.SetActive(false);
        }

        //数目
        clonedData.equipPos = equip.ItemPos;
        // The count label is shown only for a positive ItemNum, so a zero count shows no label
        // rather than "0".
        if (equip.ItemNum > 0)
        {
            clonedData.countLbl.gameObject.SetActive(true);
            clonedData.countLbl.text = equip.ItemNum + "";
        }
        else
        {
            clonedData.countLbl.gameObject.SetActive(false);
        }

        //按钮
        if (itemContent.kind == (int)ScreenContentType.MohexiangqianType)
        {
            // Entries whose table kind is MohexiangqianType get the inset handlers, which act on
            // the open inset slot. All other entries get the equipment selection handlers.
            UIEventListener.Get(cloneObj).onClick = OnClickInsetItemEvent;
            UIEventListener.Get(cloneObj).onPress = OnPressInsetItemEvent;
        }
        else
        {
            UIEventListener.Get(cloneObj).onClick = OnClickEquipItemEvent;
            UIEventListener.Get(cloneObj).onPress = OnPressEquipItemEvent;
        }

        return selectedItemForUpdate;
    }


    /// <summary>
    /// Red-point rules exist only for INTENSIFY, JING_LIAN and MOHE_XIANG_QIAN. On other tabs,
    /// redPointTip keeps whatever state the template had.
    /// </summary>
    private void SetitemShowRedTip(ItemInfo inf, EquipItemData item)
    {
        // The gold total is read once per entry from the manager and compared with each tab's cost
        // below.
        int goldCount = EquipWindowManager.GetInstance().GetAllGoldCount();
        Table_ItemContent tableInfo = TableManager.GetItemContent(inf.ModelID);
        //强化
        if (EquipWindowManager.currentTabTitle == TAB_TITLE.INTENSIFY)
        {
            // These are the bag counts of goods 700015 and 700016, checked against the two
            // material requirements of the item's current strengthen grade.
            int copperFixingNum = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700015);
            int copperDifficultNum = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700016);
            //获取强化材料
            Table_StrengthConsumeContent strengthConsumeInfo = TableManager.GetIntensifyConsumeInfo(inf.StrengthGrade);

            //判断装备品阶
            float needGold = strengthConsumeInfo.consumeCopperRadix * tableInfo.strengthen_copper_radix;

            // Either material is enough (OR), and gold must also cover needGold. For example,
            // consumeCopperRadix 100 times strengthen_copper_radix 1.5 gives 150, so a gold total
            // of 150 or more lights the point when a material count suffices.
            if (copperFixingNum >= strengthConsumeInfo.needMaterialNum ||
                copperDifficultNum >= strengthConsumeInfo.needSoulMaterialNum
                )
            {
                if (needGold <= goldCount)
                {
                    //可以强化一次
                    item.redPointTip.SetActive(true);
                }
                else
                {
                    item.redPointTip.SetActive(false);
                }
            }
            else
            {
                item.redPointTip.SetActive(false);
            }
        }
        //精炼
        else if (EquipWindowManager.currentTabTitle == TAB_TITLE.JING_LIAN)
        {
            // These are the bag counts of goods 700017 and 700019. Both are compared with the same
            // consumeItemCount.
            int proCount = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700017);
            int proDiaCount = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700019);

            //根据装备品阶来扣
            int consumeItemCount = inf.GetJingLianConsumeItemCount();
            // For example, grade_limit 3 gives 1500 gold needed.
            float needGold = tableInfo.grade_limit * 500;//精炼花费金币
            // Either material count reaching consumeItemCount passes, and the gold check then
            // decides.
            if (proCount >= consumeItemCount
                ||
                proDiaCount >= consumeItemCount)
            {
                if (goldCount >= needGold)
                {
                    //可以精炼一次
                    item.redPointTip.SetActive(true);
                }
                else
                {
                    item.redPointTip.SetActive(false);
                }
            }
            else
            {
                item.redPointTip.SetActive(false);
            }
        }
        //魔核镶嵌
        else if (EquipWindowManager.currentTabTitle == TAB_TITLE.MOHE_XIANG_QIAN)
        {
            // A slot counts only if its id is 0 (empty). Then, if any bag gem shares that slot's
            // insetType, the point is lit and the method returns on that first match. For example,
            // slots [id 5, id 0 of type X] plus a bag gem of type X lights the point.
            for (int i = 0, dataCount = inf.mItemInsertInfo.Count; i < dataCount; ++i)
            {
                if (inf.mItemInsertInfo[i].id == 0)
                {
                    // The bag gem list is fetched again for every empty slot.
                    List<ItemInfo> equipInfos = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(ItemType.BESET_GEM);
                    for (int j = 0; j < equipInfos.Count; ++j)
                    {
                        ItemInfo itemInfo = equipInfos[j];
                        Table_ItemContent tableEquipInfo = TableManager.GetItemContent(itemInfo.ModelID);
                        if (tableEquipInfo.insetType == inf.mItemInsertInfo[i].insetType)
                        {
                            item.redPointTip.SetActive(true);
                            return;
                        }
                    }
                }
            }
            // This is reached only when no empty slot had a matching gem, including when the item
            // has no slots.
            item.redPointTip.SetActive(false);

        }
    }
    /// <summary>
    /// The delayed call is keyed by "OnShowInsetTips". Any pending call is cancelled before a new
    /// one is scheduled, so only one is ever queued. Releasing within one second cancels it, so a
    /// short tap shows no tips.
    /// </summary>
    private void OnPressInsetItemEvent(GameObject go, bool state)
    {
        if (state)
        {
            TDelayInvok.Instance.CancelInvoke("OnShowInsetTips");
            // The pressed entry is passed along and comes back as the obj argument of
            // OnShowInsetTips.
            TDelayInvok.Instance.Invoke("OnShowInsetTips", new CallBack(OnShowInsetTips), longPressDurationDela_t, go);
        }
        else
        {
            TDelayInvok.Instance.CancelInvoke("OnShowInsetTips");
        }
    }
    private void OnShowInsetTips(object obj, ref bool cancelCallBack)
    {
        if (obj == null)
        {
            return;
        }
        // The tips use the equipPos stored on the entry by CreateEquipItem.
        EquipItemData item = (obj as GameObject).GetComponent<EquipItemData>();
        if (item == null)
        {
            return;
        }
        ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(item.equipPos);
    }

    # endregion


    /// <summary>
    /// This switches off the selection flag on every entry in the list. Entries without
    /// EquipItemData or without a flag are skipped.
    /// </summary>
    private void SetEquipItemNotSelected()
    {
        if (windowData == null)
        {
            return;
        }

        int childCount = 0;
        if (windowData.equipBarParentObj != null)
        {
            childCount = windowData.equipBarParentObj.transform.childCount;
        }
        for (int i = 0; i < childCount; i++)
        {
            EquipItemData itemData = null;
            if (windowData.equipBarParentObj != null &&
                windowData.equipBarParentObj.transform.GetChild(i) != null)
            {
                itemData = windowData.equipBarParentObj.transform.GetChild(i).GetComponent<EquipItemData>();
            }
            if (itemData != null && itemData.selectedFlagObj != null)
            {
                itemData.selectedFlagObj.gameObject.SetActive(false);
            }
        }

    }

    //指引默认选择装备界面左下角第一个装备
    public void ClickEquipItem(GameObject obj)
    {
        // This always targets the list's first entry, whatever object the guide passes in.
        if (windowData == null)
        {
            return;
        }
        GameObject firstEquipInScrollBar = null;
        if (null != windowData.equipBarParentObj && null != windowData.equipBarParentObj.mChildren && 0 < windowData.equipBarParentObj.mChildren.Count)
        {
            firstEquipInScrollBar = windowData.equipBarParentObj.mChildren[0].gameObject;
        }
        // OnClickEquipItemEvent accepts null. It then only clears the flags and returns, so an
        // empty list still reaches the guide checks below.
        OnClickEquipItemEvent(firstEquipInScrollBar);

        if (null == windowData.titleBtns)
        {
            return;
        }
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10116
                && YinDaoWindowManager.GetInstance().IsOpen)
        {
            // This walks from titleBtns[0]'s panel to the intensify button, stopping on the first
            // missing link so no guide opens. The guide targets index 0 as the intensify panel.
            if (0 < windowData.titleBtns.Length
                && null != windowData.titleBtns[0].GetComponent<EquipWindowTitleData>()
                && null != windowData.titleBtns[0].GetComponent<EquipWindowTitleData>().controlPanelObj
                && null != windowData.titleBtns[0].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipIntensifyData>()
                && null != windowData.titleBtns[0].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipIntensifyData>().commonIntensifyObj
                && null != windowData.titleBtns[0].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipIntensifyData>().commonIntensifyObj.GetComponent<EquipIntensifyItemData>()
                && null != windowData.titleBtns[0].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipIntensifyData>().commonIntensifyObj.GetComponent<EquipIntensifyItemData>().intensifyBtnObj)
            {
                GameObject intensifyBtn = windowData.titleBtns[0].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipIntensifyData>().commonIntensifyObj.GetComponent<EquipIntensifyItemData>().intensifyBtnObj;

                //普通强化指引
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Equip_IntensifyBtn, intensifyBtn, EquipWindowManager.GetInstance().ClickCommonIntensify, EquipWindowManager.GetInstance().YinDaoDelay);
            }
        }
        else if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12005
              && YinDaoWindowManager.GetInstance().IsOpen
              && 1 < windowData.titleBtns.Length && null != windowData.titleBtns[1].GetComponent<EquipWindowTitleData>()
                && null != windowData.titleBtns[1].GetComponent<EquipWindowTitleData>().controlPanelObj
                && null != windowData.titleBtns[1].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipJingLianData>()
                && null != windowData.titleBtns[1].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipJingLianData>().normalJingLianBtnObj)
        {
            // This follows the same chain through titleBtns[1]'s panel to the normal refine
            // button. No click callback is given, only YinDaoDelay.
            GameObject jinglianBtn = windowData.titleBtns[1].GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipJingLianData>().normalJingLianBtnObj;

            //精炼指引
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Equip_JingLianBtn, jinglianBtn, null, EquipWindowManager.GetInstance().YinDaoDelay);
        }
    }

    public void ChooseItem(int info)
    {
        // The first entry whose stored equipPos equals info is clicked. With no match, nothing
        // happens. Every child must carry EquipItemData, or GetComponent returns null and the
        // access throws.
        for (int i = 0; i < windowData.equipBarParentObj.transform.childCount; i++)
        {
            if (windowData.equipBarParentObj.transform.GetChild(i).GetComponent<EquipItemData>().equipPos == info)
            {
                OnClickEquipItemEvent(windowData.equipBarParentObj.transform.GetChild(i).gameObject);
                return;
            }
        }
    }

    public void OnClickEquipItemEvent(GameObject obj)
    {
        // All flags are cleared before the null check, so even a null click leaves nothing marked.
        SetEquipItemNotSelected();

        if (obj == null)
        {
            return;
        }

        EquipItemData equipedItem = obj.GetComponent<EquipItemData>();
        if (EquipWindowManager.GetInstance().selectedFlagObj != null)
        {
            // The previously selected flag is switched off before it is replaced, which covers
            // flags outside the current list too.
            EquipWindowManager.GetInstance().selectedFlagObj.SetActive(false); //之前选中的选中框状态失效
        }
        if (equipedItem != null)
        {
            EquipWindowManager.GetInstance().selectedFlagObj = equipedItem.selectedFlagObj;
            EquipWindowManager.GetInstance().selectedFlagObj.SetActive(true);
            // The position is resolved against the live bag data. If no item sits at that
            // position, the new flag still shows, but currentSelectedEquip and the panel keep
            // their previous values.
            short currentEquipPos = equipedItem.equipPos;
            if (PlayerGameInfo.GetInst().GoodsInfo != null)
            {
                ItemInfo selectedEquipInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(currentEquipPos);
                if (selectedEquipInfo != null)
                {
                    EquipWindowManager.currentSelectedEquip = selectedEquipInfo;
                    EquipWindowManager.GetInstance().SetPanelData(selectedEquipInfo);
                }
            }
        }
        // The temporary values are cleared only when a non-null object was clicked, because the
        // null case returned earlier.
        ItemInfo.fFourTempValue.Clear();
    }

    /// <summary>
    /// 恢复基本装备界面（只针对传承界面）
    /// </summary>
    public void ResetUI()
    {
        // Only CHUANG_CHENG has reset work. It re-activates every list entry that was deactivated
        // and re-lays out the table. All other tabs do nothing.
        switch (EquipWindowManager.currentTabTitle)
        {
            case TAB_TITLE.INTENSIFY:
                break;
            case TAB_TITLE.JING_LIAN:
                break;
            case TAB_TITLE.CHUANG_CHENG:
                int count = windowData.equipBarParentObj.transform.childCount;
                GameObject obj = null;
                for (int i = 0; i < count; ++i)
                {
                    obj = windowData.equipBarParentObj.transform.GetChild(i).gameObject;
                    if (!obj.activeSelf)
                    {
                        obj.SetActive(true);
                    }
                }
                windowData.equipBarParentObj.Reposition();
                break;
            case TAB_TITLE.RONG_LU:
                break;
            case TAB_TITLE.MOHE_XIANG_QIAN:
                break;
            case TAB_TITLE.MOHE_LIAN_HUA:
                break;
            case TAB_TITLE.IDENTIFY:
                break;
            default:
                break;
        }
    }

    private void OnPressEquipItemEvent(GameObject obj, bool isPress)
    {
        // The pressed entry becomes currentSelectedEquip on both press and release, before any
        // timing logic. The long-press tips therefore describe the entry touched last.
        EquipItemData equipedItem = obj.GetComponent<EquipItemData>();
        short currentEquipPos = equipedItem.equipPos;
        ItemInfo selectedEquipInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(currentEquipPos);
        EquipWindowManager.currentSelectedEquip = selectedEquipInfo;
        if (isPress)
        {
            // The start time is refreshed on every press-down, even when isPressing is already
            // true.
            startPressTime = Time.realtimeSinceStartup; // isTouch为真表示按下，则截取按下时间为开始计时时间
            if (isPressing)
            {
                return; // 不能连续发送重复的按下状态
            }
            isPressing = true; // 进入触发状态
        }
        else
        {
            // A release within one second cancels the pending tips. A later release leaves
            // isPressing unchanged, so if no tick has fired yet, the next one still shows the
            // tips.
            if (Time.realtimeSinceStartup - startPressTime <= longPressDurationDela_t)
            {
                isPressing = false; // 没有达到长按时间，重置按下状态
                startPressTime = -1f;
            }
        }
        ItemInfo.fFourTempValue.Clear();
    }

    public override void VTick(float deltaTime)
    {
        //长按触发装备Tips
        if (isPressing)
        {
            // For example, a press at 10.0 s seen at 11.2 s gives 1.2, which is at least 1, so the
            // tips fire. At 10.6 s nothing happens yet.
            float time = Time.realtimeSinceStartup - startPressTime;
            if (time >= longPressDurationDela_t)
            {
                // isPressing is cleared before showing the tips, so one long press opens them at
                // most once.
                isPressing = false;
                if (EquipWindowManager.currentSelectedEquip != null)
                {
                    ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(EquipWindowManager.currentSelectedEquip.IndexID);
                }
            }
        }

        //长按加速强化
        if (this.isPressOperation)
        {
            float pressOperTime = Time.realtimeSinceStartup - this.pressOperationBtnTime;
            // This fires once and then waits until isPressingOperation is set back to true by
            // other code.
            if (pressOperTime >= 1.0f && this.isPressingOperation)
            {
                this.isPressingOperation = false;
                this.longPressSendOver = true;
                EquipWindowManager.GetInstance().LongPressOperationEquip();
            }
        }
        // The base tick runs after this window's own checks.
        base.VTick(deltaTime);
    }

    /// <summary>
    /// Unity calls this once per frame, independently of VTick. Whichever of the two sees the
    /// expired timer first clears isPressing, so each long press shows tips through only one of
    /// them. That path decides whether the item is identified by IndexID or by ItemPos.
    /// </summary>
    void Update()
    {
        //长按触发装备Tips
        if (isPressing)
        {
            float time = Time.realtimeSinceStartup - startPressTime;
            if (time >= longPressDurationDela_t)
            {
                isPressing = false;
                if (EquipWindowManager.currentSelectedEquip != null)
                {
                    ItemTipsWindowManager.GetInstance.ShowItemTips(EquipWindowManager.currentSelectedEquip.ItemPos);
                }
            }
        }
    }

    private void ProcessTitleBtnNotice()
    {
    }

    /// <summary>
    /// 分页切换按钮点击事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickTitleBtnEvent(GameObject obj)
    {
        // This ignores clicks before setup and clicks with no sender.
        if (windowData == null || windowData.titleBtns == null || obj == null)
        {
            return;
        }

        int currentTitleIdx = (int)EquipWindowManager.currentTabTitle;
        // Clicking the tab that is already current does nothing, so its panel and selection are
        // not reset.
        if (windowData.titleBtns.Length > currentTitleIdx && obj.Equals(windowData.titleBtns[currentTitleIdx]))
        {
            return; // 避免重复点击
        }

        EquipWindowTitleData currentTitleData = null;
        for (int i = 0; i < windowData.titleBtns.Length; i++)
        {
            if (null == windowData.titleBtns[i])
            {
                continue;
            }
            if (windowData.titleBtns[i].Equals(obj))
            {
                // A tab opens only when equipOpenPartStatus has more than i entries; only the
                // count is checked. For example, with three entries, tabs 0 to 2 open and tab 3
                // shows the "功能暂未开启" message.
                if (null != EquipWindowManager.GetInstance().equipOpenPartStatus
                    && EquipWindowManager.GetInstance().equipOpenPartStatus.Count > i)
                {
                    // currentTitleIdx was captured before the switch, so it still points at the
                    // previous tab, whose checkmark is hidden here.
                    Transform checkMark = windowData.titleBtns[currentTitleIdx].transform.FindChild("Checkmark");
                    if (null != checkMark && null != checkMark.GetComponent<UISprite>())
                    {
                        //隐藏前一个标签
                        checkMark.GetComponent<UISprite>().alpha = 0;
                    }

                    // The new tab is stored before ShowDataPanel and SetPanelData run, because
                    // both depend on the current tab.
                    EquipWindowManager.currentTabTitle = (TAB_TITLE)i;
                    if (i == 0)
                    {
                        SoundManager.Play(205, WindowSoundSource.Equip, true);
                    }
                    //显示当前标签
                    if (obj.transform.FindChild("Checkmark") != null)
                    {
                        GameObject cur_select_obj = obj.transform.FindChild("Checkmark").gameObject;
                        if (null != cur_select_obj)
                        {
                            UISprite selectSprite = cur_select_obj.GetComponent<UISprite>();
                            if (selectSprite)
                            {
                                selectSprite.alpha = 1;
                            }
                        }
                    }

                    // The selection is cleared when tabs change, so the new panel never acts on an
                    // item chosen under another tab.
                    EquipWindowManager.currentSelectedEquip = null; // 置空对当前装备的引用
                    ShowDataPanel();
                    currentTitleData = windowData.titleBtns[i].GetComponent<EquipWindowTitleData>();
                    if (currentTitleData != null)
                    {
                        EquipWindowManager.GetInstance().SetPanelData(null, true); // 切换标签重置采集到的数据和显示
                        // The loop stops after the matching tab is handled. With no title data, it
                        // continues over the remaining buttons, which cannot match the same object
                        // again.
                        break;
                    }
                }
                else
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false);
                }
            }
        }
    }

    #region 魔核镶嵌

    /// <summary>
    /// 初始化面板数据
    /// </summary>
    /// <param name="selectedEquip"></param>
    public void InitMoHePanel(ItemInfo selectedEquip)
    {
        // With no equipment selected, six placeholder slots with id 0 and insetTypes 0 to 5 are
        // built, so every slot shows as an empty typed slot. UpdateInsetData indexes
        // insetData.insetList by the same index, so that list needs at least six entries.
        if (selectedEquip == null)
        {
            List<ItemInsetInfo> itemInsertInfoList = new List<ItemInsetInfo>();

            for (int i = 0; i < 6; i++)
            {
                ItemInsetInfo itemInsertInfo = new ItemInsetInfo();
                itemInsertInfo.insetType = (InsetType)i;
                itemInsertInfo.id = 0;
                itemInsertInfoList.Add(itemInsertInfo);
            }
            UpdateInsetData(itemInsertInfoList);
        }
        // When the selection is null, this blanks the header. Otherwise it fills the header and
        // refreshes the slots from the item's own data.
        SelectedEquipForInset(selectedEquip); //若选中的装备为空，则有数据来重置为不可操作面板
        UpdateMoNengList();
        ShowSelectEquipGuide();
    }
    private void ShowSelectEquipGuide()
    {
        // This continues only while a guide is open and its current type is INSET__OPEN_PANEL,
        // which is the step opened from SetEquipGuideStep1 for task 12094.
        if (YinDaoWindowManager.GetInstance().getCurrentGuideType() != YinDaoWindowManager.GUIDE_TYPE.INSET__OPEN_PANEL
            ||
            YinDaoWindowManager.GetInstance().IsOpen == false)
        {
            return;
        }
        GameObject firstEquipInScrollBar = null;
        if (windowData.equipBarParentObj.mChildren.Count <= 0)
        {
            // With nothing to highlight, the window and the current guide are both closed.
            EquipWindowManager.GetInstance().OnClickClose(null);
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GetInstance().getCurrentGuideType());
            return;
        }

        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12094)
        {
            firstEquipInScrollBar = windowData.equipBarParentObj.mChildren[0].gameObject;
            // Tapping the highlighted entry advances the chain to the slot step, then the gem
            // step, then the magic-energy step and finally the close-window step.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__SELECT_EQUIP, firstEquipInScrollBar, null, ShowSelectInsetSoltGuide);
        }
    }
    private void ShowSelectInsetSoltGuide()
    {
        // The slot step always targets the slot at index 2 of insetList.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__SELECT_INSET_SLOT, insetData.insetList[2].gameObject, null, ShowSelectInsetGuide);
    }
    private void ShowSelectInsetGuide()
    {
        // With an empty bag gem table, the chain stops here and no further guide step opens.
        if (insetData.backPackInsetTable.mChildren.Count > 0)
        {
            GameObject firstInset = insetData.backPackInsetTable.mChildren[0].gameObject;
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__SELECT_INSET, firstInset, null, ShowLookOverMagicEnergysGuide);
        }
    }

    /// <summary>
    /// 显示魔核选择界面被选中装备信息
    /// </summary>
    /// <param name="equip"></param>
    public void SelectedEquipForInset(ItemInfo equip)
    {
        // This uses the EquipItemData on the inset panel's header object, not on a list entry.
        EquipItemData equipData = insetData.selectedEquip.GetComponent<EquipItemData>();

        // A null item hides both icons and blanks the name. The slots are not touched in this
        // case.
        if (equip == null)
        {
            equipData.equipIconSpt.gameObject.SetActive(false);
            equipData.equipQualitySpt.gameObject.SetActive(false);
            equipData.equipNameLbl.text = string.Empty;
        }
        else
        {
            // The header object is renamed to the item's position number as text.
            insetData.selectedEquip.name = equip.ItemPos.ToString();

            Table_ItemContent equipContent = TableManager.GetItemContent(equip.ModelID);
            equipData.equipIconSpt.gameObject.SetActive(true);
            // The quality frame is switched on first and hidden again below if the item has no
            // quality icon.
            equipData.equipQualitySpt.gameObject.SetActive(true);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, equipData.equipIconSpt, equipContent.big_icon_id, false);
            int qualityIconId = equipContent.GetEquipQualityIconId(false);
            if (qualityIconId <= 0)
            {
                equipData.equipQualitySpt.gameObject.SetActive(false);
            }
            else
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, equipData.equipQualitySpt, qualityIconId, false);
            }
            // The item name is prefixed with the item's colour BBCode, so the label shows it in
            // its quality colour.
            equipData.equipNameLbl.text = string.Format("{0}{1}", equipContent.GetItemColorBBCode(), equipContent.name);
            UIEventListener.Get(insetData.selectedEquip.gameObject).onClick = EquipWindowManager.GetInstance().ShowEquipTips;

            // The slots are refreshed from this item's own insert list, which decides which slots
            // are locked, empty or filled.
            UpdateInsetData(equip.mItemInsertInfo);
        }
    }


    /// <summary>
    /// 获取魔核数据
    /// </summary>
    private MoHeData insetData
    {
        // This is looked up again on every access: the MoHeData on the manager's current panel
        // object, or null when there is no panel. It is not cached, so it follows tab switches.
        // Each access costs a GetComponent call.
        get
        {
            if (EquipWindowManager.GetInstance().GetCurrentPanelObj() == null)
            {
                return null;
            }
            return EquipWindowManager.GetInstance().GetCurrentPanelObj().GetComponent<MoHeData>();
        }
    }

    /// <summary>
    /// 更新已经镶嵌里的装备信息
    /// </summary>
    /// <param name="insetList"></param>
    private void UpdateInsetData(List<ItemInsetInfo> insetList)
    {
        // Each slot is driven by the entry at the same index. An id of -1 marks the slot locked
        // and hides it, an id of 0 makes it an empty slot of that type, and any other id is
        // applied as a filled slot. Slots are clickable only while an item is selected.
        for (int i = 0; i < insetList.Count; ++i)
        {
            InsetItemData item = insetData.insetList[i];
            ItemInsetInfo itemData = insetList[i];
            if (EquipWindowManager.currentSelectedEquip == null)
            {
                UIEventListener.Get(item.gameObject).onClick = null;
            }
            else
            {
                UIEventListener.Get(item.gameObject).onClick = OnSelectedInset;
            }
            if (itemData.id == -1)
            {
                item.isUnlock = false;
                item.gameObject.SetActive(false);
            }
            else
            {
                item.index = i;
                // While the selection panel is open, hidden slots are not re-shown, so only the
                // slot that was moved stays visible.
                if (!insetData.insetSelectedPanel.activeSelf)
                {
                    item.gameObject.SetActive(true);
                }
                if (itemData.id == 0)
                {
                    setInsetType(item, itemData.insetType);
                }
                else if (item.gameObject.activeSelf)
                {
                    setInsetData(item, itemData);
                }
            }
        }

        // If the selection panel is open, clicking the selected slot again refreshes its costs and
        // the bag gem list against the updated data.
        if (insetData.insetSelectedPanel.activeSelf
            &&
            selectedInsetSlot != null)
        {
            OnSelectedInset(selectedInsetSlot.gameObject);
        }
    }

    /// <summary>
    /// This marks the slot unlocked and empty with gem id 0, and shows the unequipped view with
    /// type art and a type label. The red point is shown only when the bag holds a gem of this type
    /// and an item is selected.
    /// </summary>
    public void setInsetType(InsetItemData insetItem, InsetType type)
    {
        insetItem.insetType = (int)type;
        insetItem.isUnlock = true;
        insetItem.insetId = 0;
        insetItem.unequipedObject.SetActive(true);
        insetItem.equipedObject.SetActive(false);
        string text = EquipWindowManager.GetInstance().GetInsetTypeTextBy((int)type, true);
        // The sprite name is built from the first form of the type text, returned by
        // GetInsetTypeTextBy(type, true). The label below uses the second form, returned with
        // false.
        insetItem.typeIcon.spriteName = string.Format("装备-魔核界面-魔核属性底-{0}", text);
        text = EquipWindowManager.GetInstance().GetInsetTypeTextBy((int)type, false);
        insetItem.typeNameLabel.text = StringUtil.GetText("{0}属性", text);
        if (GetInsetListByType(type).Count > 0 && EquipWindowManager.currentSelectedEquip != null)
        {
            insetItem.redPoint.SetActive(true);
        }
        else
        {
            insetItem.redPoint.SetActive(false);
        }
    }

    /// <summary>
    /// 设置镶嵌栏数据
    /// </summary>
    /// <param name="insetItem"></param>
    /// <param name="itemData"></param>
    public void setInsetData(InsetItemData insetItem, ItemInsetInfo itemData)
    {
        // The slot is marked unlocked and filled, and it records the gem id that the smelt,
        // level-up and demount handlers send to the manager.
        insetItem.insetType = (int)itemData.insetType;
        insetItem.isUnlock = true;
        insetItem.insetId = itemData.id;
        insetItem.unequipedObject.SetActive(false);
        insetItem.equipedObject.SetActive(true);
        // If the gem id has no table row, the icons and level keep their old values, but the
        // attribute rows below are still rebuilt.
        Table_ItemContent bit = TableManager.GetItemContent(itemData.id);
        if (bit != null)
        {
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, insetItem.qualitySprite, bit.GetEquipQualityIconId(true), false);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, insetItem.itemIcon, bit.icon_id, false);
            insetItem.level.text = string.Format("[b0f5ff]LV{0}", bit.insetLevel);
        }
        // Rows are destroyed and recreated, one per entry in vallist, and named with D4, as in
        // "0000" and "0001".
        insetItem.attributeTable.DestroyChildren();
        for (int i = 0; i < itemData.vallist.Count; ++i)
        {
            PropInfo pi = itemData.vallist[i];
            GameObject go = insetItem.attributeTable.AddItemToTable(i.ToString("D4"));
            UILabel attName = EngineExpand.GetChildByName(go, "Label", true).GetComponent<UILabel>();
            UISprite attIcon = EngineExpand.GetChildByName(go, "Sprite", true).GetComponent<UISprite>();
            string name = ResourcesManager.GetInst().GetPropertyName(pi.nKey);

            string value = pi.fValue.ToString();
            // Only these two properties get a percent sign, and they are matched by their
            // localised names.
            if (name == StringUtil.GetText("暴击减伤") || name == StringUtil.GetText("暴击伤害"))
                value = string.Format("{0}%", pi.fValue);

            // NGUI colour codes are used here: the name in one colour, closed by [-], then the
            // value after a plus sign in another. A name X with value 12 gives "[99e3ff]X[-]
            // [7fffb2]+12".
            attName.text = string.Format("{0}{1}[-] {2}+{3}", "[99e3ff]", name, "[7fffb2]", value);

            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.Equip, pi.nKey, attIcon);
            go.GetComponent<UITable>().Reposition();
        }
        insetItem.attributeTable.Reposition();
        // A filled slot never shows a red point.
        insetItem.redPoint.SetActive(false);
    }

    /// <summary>
    /// This is the slot open in the selection panel, or null while the panel is closed.
    /// UpdateInsetData, the bag gem list and the smelt, level-up, demount and inset handlers all
    /// read it.
    /// </summary>
    private InsetItemData selectedInsetSlot;
    public void OnSelectedInset(GameObject gameObject)
    {
        if (insetData == null)
        {
            return;
        }

        InsetItemData insetItem = gameObject.GetComponent<InsetItemData>();
        // The panel is activated before the slot is moved into it and the bag list is built.
        insetData.insetSelectedPanel.SetActive(true);

        // The slot must be stored before ShowPackBackInsetsList, which filters bag gems by this
        // slot's type.
        selectedInsetSlot = insetItem;

        HideUnselectedInsetSlots(gameObject); // 隐藏未选中的镶嵌孔
        ShowPackBackInsetsList(); // 显示背包中与选中的镶嵌孔相同类型的魔核列表

        // The equipment strip stays hidden until OnCloseInsetOprationPanel shows it again.
        windowData.equipBarParentObj.gameObject.SetActive(false); // 隐藏下侧装备栏

        // An empty slot only prompts for a gem from the bag. A filled slot shows the operation
        // panel with upgrade costs.
        if (insetItem.insetId == 0)
        {
            insetData.operationPanel.SetActive(false);
            insetData.selectInsetTipsLabel.SetActive(true);//显示“请从包中选择魔核”
        }
        else
        {
            insetData.selectInsetTipsLabel.SetActive(false);
            insetData.operationPanel.SetActive(true);//显示操作面板
            Table_ItemContent magicNech = TableManager.GetItemContent(insetItem.insetId);
            CurrencyInfo myCurrencyInfo = PlayerGameInfo.GetInst().CurrencyInfo;
            // Bound and current gold are added together and compared with at least. For example,
            // 300 + 200 = 500 against an upgradeCopper of 500 counts as enough.
            bool isCostEnough = myCurrencyInfo.bindGoldCoinsCount + myCurrencyInfo.currentGoldCoinsCount >= magicNech.upgradeCopper;
            int count = PlayerGameInfo.GetInst().CurrencyInfo.GetMagicEnergyByInsetType((int)magicNech.magicType);
            // Magic energy must be strictly greater than the requirement. For example, 50 against
            // an upgradeMagic of 50 counts as not enough, so its cost text turns red.
            bool isMoNengEnough = count > magicNech.upgradeMagic;
            // The "[ff3333]" prefix is used only when a cost is short; otherwise the prefix is
            // empty and the label keeps its default colour.
            string greenText = isCostEnough ? string.Empty : "[ff3333]";

            string redText = isMoNengEnough ? string.Empty : "[ff3333]";

            insetData.levelUpCostGoldLabel.text = string.Format("{0}{1}", greenText, magicNech.upgradeCopper);
            insetData.levelUpCostMoNengLabel.text = string.Format("{0}{1}{2}", redText, EquipWindowManager.GetInstance().GetInsetTypeTextBy((int)magicNech.magicType, false), magicNech.upgradeMagic);

            insetData.levelUpCostMoNengIcon.spriteName = GetMoNengIconNameBy(magicNech.magicType);

            // These handlers are bound each time a filled slot opens and unbound in
            // OnCloseInsetOprationPanel.
            UIEventListener.Get(insetData.smeltButton).onClick = OnSmeltInset;
            UIEventListener.Get(insetData.demountButton).onClick = OnDemountInset;
            UIEventListener.Get(insetData.levelUpButton).onClick = OnLevelUpInset;

            // A nextGemId of 0 hides the level-up button, both cost labels, the energy icon and
            // the "Sprite" child under the gold label's parent.
            bool nextGemFlag = magicNech.nextGemId == 0 ? false : true;
            GameObject SpriteMap = EngineExpand.GetChildByName(insetData.levelUpCostGoldLabel.gameObject.transform.parent, "Sprite", true).gameObject;
            SpriteMap.SetActive(nextGemFlag);
            insetData.levelUpButton.SetActive(nextGemFlag);
            insetData.levelUpCostGoldLabel.gameObject.SetActive(nextGemFlag);
            insetData.levelUpCostMoNengLabel.gameObject.SetActive(nextGemFlag);
            insetData.levelUpCostMoNengIcon.gameObject.SetActive(nextGemFlag);
        }

        // Tapping the panel background closes it, and the two arrows scroll the bag gem list.
        UIEventListener.Get(insetData.insetSelectedPanelBackground).onClick = OnCloseInsetOprationPanel;
        UIEventListener.Get(insetData.leftArrowButton).onPress = ScrollInsetList;
        UIEventListener.Get(insetData.rightArrowButton).onPress = ScrollInsetList;
    }

    private void ShowUpgradeInsetGuide()
    {
        // This opens the upgrade guide at the level-up button with no continuation.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__UPGRADE_INSET, insetData.levelUpButton);
    }
    public void ShowCloseInsetPanelGuide()
    {
        // When the screen is clicked, this closes the selection panel first, returning the slot to
        // its place, and then moves on to the magic-energy guide step.
        Action actionShowLookOverMagicEnergys = delegate
        {
            OnCloseInsetOprationPanel(null);
            ShowLookOverMagicEnergysGuide();
        };
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__CLOSE_INSET_PANEL);
        YinDaoWindowManager.GetInstance().LockScreenOnClick(actionShowLookOverMagicEnergys);
    }
    private void ShowLookOverMagicEnergysGuide()
    {
        // One screen click advances this step to the close-window guide.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__LOOK_OVER_MAGIC_ENERGYS);
        YinDaoWindowManager.GetInstance().LockScreenOnClick(ShowCloseEquipGuide);
    }

    private void ShowCloseEquipGuide()
    {
        // Clicking the close button ends the guide and then calls AcceptQuestResp with the current
        // task id.
        Action actionFromTaskDeliver = delegate
        {
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW);
            DiaNpcWindowManager.GetInstance().AcceptQuestResp(DiaNpcWindowManager.GetInstance().CurrentTaskId); // 从任务面板交付任务魔核镶嵌任务
        }; // 点击关闭按钮关闭装备界面，发送接取任务
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose, null, actionFromTaskDeliver);
    }
    public void ScrollInsetList(GameObject obj, bool bo)
    {
        // This acts only on press-down, with a panel present and at least one bag gem. A sender
        // that is neither arrow scrolls by 0.
        if (bo && insetData != null && 0 < insetData.backPackInsetTable.transform.childCount)
        {
            float distance = 0;
            if (obj.Equals(insetData.leftArrowButton))
            {
                distance = -3.5f;
            }
            else if (obj.Equals(insetData.rightArrowButton))
            {
                distance = 3.5f;
            }
            // The scroll view is reached through the first gem row's UIDragScrollView, the same
            // way ArrowBehaviour does it for the equipment strip.
            Transform tf = insetData.backPackInsetTable.transform.GetChild(0);
            UIDragScrollView barScrollView = tf.gameObject.GetComponent<UIDragScrollView>();
            if (null != barScrollView)
            {
                barScrollView.scrollView.Scroll(distance);
            }
        }
    }


    private void ShowPackBackInsetsList()
    {
        // This needs selectedInsetSlot to be set, because its insetType selects which bag gems are
        // listed.
        List<ItemInfo> InsetList = GetInsetListByType((InsetType)selectedInsetSlot.insetType);
        insetData.backPackInsetTable.DestroyChildren();
        // The scrollbar is reset so the rebuilt gem list starts at its beginning.
        insetData.backPackInsetTable.gameObject.GetComponent<UIScrollView>().horizontalScrollBar.gameObject.GetComponent<UIScrollBar>().value = 0f;
        // This passes -1, so no gem row is marked. Rows whose kind is MohexiangqianType get
        // OnClickInsetItemEvent, so tapping one inserts it.
        UpdateItemList(InsetList, -1, insetData.backPackInsetTable, insetData.emptyInsetNoticy.gameObject);
    }


    private List<ItemInfo> GetInsetListByType(InsetType insetType)
    {
        // This keeps bag gems whose table insetType equals the requested type. Gems without a
        // table row are skipped rather than throwing.
        List<ItemInfo> packInsetData = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(ItemType.BESET_GEM);
        List<ItemInfo> inserInfoList = new List<ItemInfo>();
        for (int i = 0; i < packInsetData.Count; ++i)
        {
            ItemInfo item = packInsetData[i];
            Table_ItemContent itemContent = TableManager.GetItemContent(item.ModelID);
            if (itemContent != null
                &&
                itemContent.insetType == insetType)
            {
                inserInfoList.Add(item);
            }
        }
        return inserInfoList;
    }


    private string GetMoNengIconNameBy(InsetType type)
    {
        // This builds the sprite name from the same first form of the type text that setInsetType
        // uses for its slot art.
        return string.Format("装备-魔核界面-魔核属性-{0}", EquipWindowManager.GetInstance().GetInsetTypeTextBy((int)type, true));
    }


    private GameObject copyObj;
    /// <summary>
    /// This is the parent the selected slot had before it was moved into the selection panel, used
    /// to put it back on close.
    /// </summary>
    private Transform insetParent;
    private void HideUnselectedInsetSlots(GameObject obj)
    {
        // A slot that is already inside the panel is left where it is, so insetParent is not
        // overwritten with the panel itself.
        if (obj.transform.parent.Equals(insetData.insetSelectedPanel.transform))
        {
            return;
        }
        insetParent = obj.transform.parent;
        obj.SetActive(false);
        // The slot is moved under the selection panel while inactive and then re-enabled there.
        obj.transform.parent = insetData.insetSelectedPanel.transform;
        obj.SetActive(true);
    }


    private void ShowEquipAllInsets()
    {
        if (copyObj != null)
        {
            Destroy(copyObj);
        }
        if (insetData == null)
        {
            return;
        }
        // Only unlocked slots are re-shown. Slots hidden for id -1 stay hidden.
        List<InsetItemData> allItems = insetData.insetList;
        for (int i = 0; i < allItems.Count; ++i)
        {
            InsetItemData insetItem = allItems[i];
            if (insetItem.isUnlock)
            {
                insetItem.gameObject.SetActive(true);
            }
        }
    }


    public void OnCloseInsetOprationPanel(GameObject gameObject)
    {
        // The moved slot is returned to its original parent, using the same disable, reparent and
        // enable sequence as the move.
        if (selectedInsetSlot != null
            &&
            insetParent != null)
        {
            selectedInsetSlot.gameObject.SetActive(false);
            selectedInsetSlot.transform.parent = insetParent;
            selectedInsetSlot.gameObject.SetActive(true);
        }

        // The selection is cleared even when no panel exists, so later handlers do not act on a
        // stale slot.
        selectedInsetSlot = null;
        if (insetData == null)
        {
            return;
        }
        insetData.insetSelectedPanel.SetActive(false);
        windowData.equipBarParentObj.gameObject.SetActive(true);
        ShowEquipAllInsets();

        // The equipment strip is rebuilt with the selected item's position so its flag comes back
        // on. This needs currentSelectedEquip to be non-null.
        InitEquipInfoToScroolBar(EquipWindowManager.currentSelectedEquip.ItemPos);

        // All panel handlers are unbound so the hidden panel's buttons do nothing until a filled
        // slot is opened again.
        UIEventListener.Get(insetData.smeltButton).onClick = null;
        UIEventListener.Get(insetData.demountButton).onClick = null;
        UIEventListener.Get(insetData.levelUpButton).onClick = null;
        UIEventListener.Get(insetData.insetSelectedPanelBackground).onClick = null;
        UIEventListener.Get(insetData.leftArrowButton).onPress = null;
        UIEventListener.Get(insetData.rightArrowButton).onPress = null;
    }

    private void OnClickInsetItemEvent(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        EquipItemData equipData = go.GetComponent<EquipItemData>();
        // This sends the selected equipment's position, the tapped gem's bag position and the open
        // slot's index, then closes the panel at once.
        EquipWindowManager.GetInstance().RequestXiangQianEquip(EquipWindowManager.currentSelectedEquip.ItemPos, equipData.equipPos, selectedInsetSlot.index);
        OnCloseInsetOprationPanel(null);
    }


    private void OnSmeltInset(GameObject go)
    {
        int itemid = selectedInsetSlot.insetId;

        // This passes the slot's gem id, its index as a short and the equipment's position to the
        // manager's confirm step. The panel stays open.
        EquipWindowManager.GetInstance().SmeltInsetConfirm(itemid, (short)selectedInsetSlot.index, EquipWindowManager.currentSelectedEquip.ItemPos);
    }

    public void OnLevelUpInset(GameObject go)
    {
        int itemid = selectedInsetSlot.insetId;
        // This uses the same arguments as smelting and also leaves the panel open. OnSelectedInset
        // hides the button when there is no next gem.
        EquipWindowManager.GetInstance().UpgradeInset(itemid, (short)selectedInsetSlot.index, EquipWindowManager.currentSelectedEquip.ItemPos);
    }


    public void OnDemountInset(GameObject go)
    {
        // The slot index is narrowed to a byte for the request, and the panel closes right after
        // the request.
        EquipWindowManager.GetInstance().RequestDetachEquipMoHe(EquipWindowManager.currentSelectedEquip.ItemPos, (byte)selectedInsetSlot.index);
        OnCloseInsetOprationPanel(null);
    }


    public void UpdateMoNengList()
    {
        if (insetData == null)
        {
            return;
        }
        // Each magic-energy entry fills the list row with the same index, so moNengList needs at
        // least as many children as there are entries.
        List<ProData> magicInfos = PlayerGameInfo.GetInst().CurrencyInfo.magicEnergys;
        for (int i = 0; i < magicInfos.Count; ++i)
        {
            GameObject go = insetData.moNengList.mChildren[i].gameObject;
            UISprite icon = EngineExpand.GetChildByName(go, "Icon", true).GetComponent<UISprite>();
            UILabel text = EngineExpand.GetChildByName(go, "Label", true).GetComponent<UILabel>();
            ProData data = magicInfos[i];

            IconManager.SetInsetTypeIconBy((InsetType)data.key, icon);

            string typeName = EquipWindowManager.GetInstance().GetInsetTypeTextBy(data.key, false);
            // This shows the type text directly followed by the amount. A type text "X" with value
            // 30 gives "X30".
            text.text = string.Format("{0}{1}", typeName, data.val);
        }
    }




    #endregion

}
