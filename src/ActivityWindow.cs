/*
 * Drives a paged activity window with three centred pages of cells: all-day, time-limited and
 * instance activities. Each cell's lock state, count label and next start time come from the
 * activity table and from server data held in ActivityTempData. The window also has detail layers
 * for instance difficulty, entry, sweep confirm, the gift panel, DiXingMiJing, YunBiao, FieldBoss
 * and GuaJi. The integer backArray is the shared navigation state: each opening path sets it, and
 * backStepOnClick reads it to choose the layer to return to. Leaving for another window stores
 * instanceID, diffcult, centerIndex and backArray in ActivityWindowManager, so
 * IsFromOtherWindowBack can rebuild the same layer later. Init must run first, because InitData
 * wires the cell handlers and sets instDetailSelMod, and most methods return early while windata
 * or instDetailSelMod is null.
 */
using UnityEngine;
using System;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using System.Collections.Generic;
using static MelroLix.ARpg.Engine.DelayInfo;
using ZLib;

/// <summary>
/// All window state lives in private fields of one instance. Clean drops the view references, and
/// the delayed callbacks test those references before touching the UI.
/// </summary>
public class ActivityWindow : UIWindow
{
    #region Fields
    /// <summary>
    /// Names the layers that initInstancePanel can switch to. These values are separate from
    /// backArray, which tracks back navigation with its own numbers.
    /// </summary>
    public enum ShowInstancePanel
    {
        ActivityShowPanel = 0,
        DiffSelectPanel = 1,
        InstanceEnterPanel = 2,
        ProfitInstancePanel = 3,
        DiXingMiJingPanel = 4,
        YunBiaoPanel = 5,
        FieldBossPanel = 6,
        GuaJiPanel = 7
    }
    /// <summary>
    /// View references cast from the Window passed to Init. Clean sets this to null, so the delayed
    /// callbacks check it before use.
    /// </summary>
    private ActivityWindowData windata = null;
    /// <summary>
    /// Taken from windata in InitData only after the activity list has loaded. Until then
    /// initInstancePanel and the detail setters return at once.
    /// </summary>
    private ActivitySelectMod instDetailSelMod = null;
    private ShowInstancePanel showInstancePanel = ShowInstancePanel.DiffSelectPanel;
    /// <summary>
    /// Set from the clicked cell's name, or from ActivityWindowManager when coming back from
    /// another window. Ids 15 and 56 open the DiXingMiJing layer and 106 opens XuanJiWindow instead
    /// of a detail.
    /// </summary>
    private int instanceID; // 玩家选择的活动Id
    private Table_ActivityInFo activityXMLInfo = null;
    private Table_InstanceGroups instGroupInfo = null;
    private Table_InstanceInfo instXmlInfo = null; // 每个副本内包的三个难度
    /// <summary>
    /// Difficulty index 0, 1 or 2, chosen in diffSelectBtnOnClick. -1 means none has been chosen,
    /// and otherWindowBackFin treats -1 or anything above 2 as no difficulty.
    /// </summary>
    private int diffcult = -1;
    /// <summary>
    /// Activity id of the YunBiao cell. It is the same 18 tested in limitActivitiesObjsData and
    /// limitActivitiesObjOnClick, and it is used to reload that panel on return.
    /// </summary>
    private int yunBiaoID = 18;
    /// <summary>
    /// Navigation state read by backStepOnClick. 0 is the cell pages, 1 difficulty select, 2
    /// instance entry, 3 sweep confirm, 4 gift panel, 6 DiXingMiJing, 7 YunBiao, 8 FieldBoss and 9
    /// GuaJi; backStepOnClick and UpdataBest also handle 5.
    /// </summary>
    private int backArray = 0;
    /// <summary>
    /// Instance ids from the first list of the selected group, in button order. Index 0 also serves
    /// as the default instance.
    /// </summary>
    private List<int> groupIDList = null;    //选择难度界面的副本List
    /// <summary>
    /// First argument of Send_24052. sweepBtnOnClick sets it to 1 before the confirm frame, which
    /// sends it, is shown.
    /// </summary>
    private byte sweepOrBack = 2;
    private bool showProfitBool = true; // 扫荡副本包包后续在FB_DiffInfo打开，设置此bool不打开
    /// <summary>
    /// Level gates: below yunBiaoLevel the id 18 cell shows as closed, below kuafuLevel the id 22
    /// cell does, and below xuanShangLevel a click on whole-day id 14 only gives a message.
    /// </summary>
    private byte yunBiaoLevel = 35;
    private byte kuafuLevel = 40;
    private byte xuanShangLevel = 34;
    /// <summary>
    /// Created from windata.fieldBoss on first use and reused for later openings within this window
    /// instance.
    /// </summary>
    private FieldBoss fieldBoss = null;
    /// <summary>
    /// Countdown delegate registered with Tick once per second. It is kept in a field so it can be
    /// removed before a new one is added and when back leaves the window or the YunBiao layer.
    /// </summary>
    private System.Action showYunBiaoCountDown = null;
    /// <summary>
    /// False while a match request is active, so the match button sends a cancel instead of a new
    /// match.
    /// </summary>
    private bool canClickMatchBtn = true;
    /// <summary>
    /// Throttle for the match button: cleared after each request and set again by recoveryPanel two
    /// seconds later.
    /// </summary>
    private bool tiemDelayOk = true;
    #endregion

    #region Methods
    /// <summary>
    /// Base Init runs first, then the Window argument is cast to ActivityWindowData; an argument of
    /// any other type makes the cast throw before InitData runs.
    /// </summary>
    public override void Init(Window data)
    {
        base.Init();
        windata = (ActivityWindowData)data;

        InitData();
    }

    /// <summary>
    /// Brings the detail layer in line with the current gift state. With no gift while the gift
    /// panel is open (backArray 4), it falls back to difficulty select and leaves backArray at 2.
    /// With a gift while the sweep confirm is open (backArray 3), it swaps the frame for the gift
    /// panel, and showProfitEvent then sets backArray to 4.
    /// </summary>
    public void setGiftData()
    {
        InstanceTempGiftVo giftVo = ActivityTempData.GetInstance().getMsgInstanceGiftVo();
        // 副本GM设置的包包打开，然后在扫荡界面点不扫荡返回副本难度选择界面
        if (!giftVo.sIsGift && backArray == 4)
        {
            instDetailSelMod.fbProfitPanel.SetActive(false);
            instDetailSelMod.fbEnterPanel.SetActive(true);
            showInstancePanel = ShowInstancePanel.DiffSelectPanel;
            initInstancePanel(showInstancePanel);
            setDiffSelectPanelData();
            backArray = 2;
        }
        else if (giftVo.sIsGift && backArray == 3)
        {
            windata.sweepBackFram.SetActive(false);
            instDetailSelMod.instTitleLabel.gameObject.transform.parent.gameObject.SetActive(false);
            instDetailSelMod.fbEnterPanel.SetActive(false);
            instDetailSelMod.fbProfitPanel.SetActive(true);
            showProfitEvent(giftVo);
        }
    }

    // 当播放完奖励Pack动效后，更新副本最佳记录
    public void UpdataBest()
    {
        // Refreshes only while backArray is 5; the DiXingMiJing setter it calls rewrites backArray
        // to 6.
        if (backArray != 5)
        {
            return;
        }
        setDiXingMiJingPanelData(diffcult, instXmlInfo.id);
    }

    #region 副本详情面板
    //重置副本
    private void resetEvent(GameObject go)
    {
        // Asks for confirmation first; resetQiumoxujing receives the answer.
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("[ff824c]副本重置"), StringUtil.GetText("确认重置副本吗？\\n\\n重置后，副本完成次数+1"), resetQiumoxujing);
    }

    /// <summary>
    /// Closes the confirm window on either answer. Only on confirm does it send the reset request
    /// with the current instance's type, narrowed to a byte, and its id, so instXmlInfo must
    /// already be set.
    /// </summary>
    private void resetQiumoxujing(bool state, object data)
    {
        if (state)
        {
            ConfirmWindowManager.GetInstance.Close();
            //发送协议
            ActivityWindowManager.GetInstance().Send_24044((byte)instXmlInfo.type, instXmlInfo.id);
        }
        else
        {
            ConfirmWindowManager.GetInstance.Close();
        }
    }
    #endregion


    #region 所有数据
    /// <summary>
    /// Always hides the instance pages and the YunBiao layer and binds the bottom frame's back
    /// button to backStepOnClick. If the activity list is empty or the manager has not finished
    /// loading, it stops there, leaving instDetailSelMod unset and the cells without click
    /// handlers.
    /// </summary>
    public void InitData()
    {
        windata.instanceShowPanel.SetActive(false);
        windata.yunBiao.yunBiaoSelfObj.SetActive(false);
        DiKuangWindowManager.GetInstance().ChangeBtn(true, backStepOnClick);

        if (ActivityTempData.GetInstance().activityList.Count == 0 || !ActivityWindowManager.GetInstance().LoadOver)
        {
            return;
        }
        // Arrow visibility and tab highlighting follow each centring through CenterOnFinished,
        // which is assigned as beforeCenterFinished.
        windata.activityCenterOn.beforeCenterFinished = CenterOnFinished;
        instDetailSelMod = windata.instanceDetailMod;

        // Starts in state 0 on the first page with only the right arrow shown.
        // IsFromOtherWindowBack may then move to another page or straight into a detail layer.
        backArray = 0;
        activityGridData();
        windata.instanceShowPanel.SetActive(true);
        windata.instanceSelectObj.SetActive(true);
        windata.instanceDetailsObj.SetActive(false);
        windata.leftArrowObjs.SetActive(false);
        windata.rightArrowObjs.SetActive(true);

        IsFromOtherWindowBack();

        ShowFengYunGuide();

        ShowXuanShangGuide();
    }

    //弹出风云引导
    private void ShowFengYunGuide()
    {
        // Points the guide at whole-day cell 1 only while the guide window is open and the current
        // task id is 10168.
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 10168)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FENG_YUN__OPEN_PANEL, windata.wholeDayActivitiesObjs[1], null);
        }
    }

    //弹出悬赏引导
    private void ShowXuanShangGuide()
    {
        // Points the guide at whole-day cell 0 when the guide window is open and the XUAN_SHANG
        // module is unlocked.
        if (YinDaoWindowManager.GetInstance().IsOpen && UnlockNewSystemPromptWindowManager.GetInstance().IsUnLockModule(UnlockNewSystemPromptWindowManager.Modules.XUAN_SHANG))
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.XUAN_SHANG__OPAN_PANEL, windata.wholeDayActivitiesObjs[0], null);
        }
    }

    /// <summary>
    /// Restores the state saved in ActivityWindowManager when the window reopens after another
    /// window. With no saved instanceID it centres on the saved page, first hooking a guide
    /// callback for task id 27, 10107 or 12022. With a saved id it reopens the instance detail on
    /// page 2, or on page 1 the YunBiao layer (saved backArray 7) or the FieldBoss layer (saved
    /// backArray 8).
    /// </summary>
    private void IsFromOtherWindowBack()
    {
        if (!ActivityWindowManager.GetInstance().isFromOtherWindow)
        {
            return;
        }
        windata.leftArrowObjs.SetActive(true);
        if (ActivityWindowManager.GetInstance().instanceID <= 0)
        {
            switch (DiaNpcWindowManager.GetInstance().CurrentTaskId)
            {
                // 引导打开轮盘副本选择界面并引导进入副本
                case 27:
                    {
                        YinDaoWindowManager.GetInstance().ShowAndHide(true);
                        YinDaoWindowManager.GetInstance().ClosTunShiGuide();
                        //需要等待居中结束之后才打开轮盘提示
                        windata.activityCenterOn.onFinished = OpenLunPanGuide;
                        break;
                    }
                case 10107:
                    {
                        windata.activityCenterOn.onFinished = OpenDieHoleGuide;
                        break;
                    }
                case 12022:
                    {
                        //需要等待居中结束之后才弹窗元素试炼提示
                        windata.activityCenterOn.onFinished = OpenYuanSuShiLianGuide;
                        break;
                    }
                default:
                    break;
            }

            // The guide callbacks hooked above fire through onFinished when this centring ends,
            // and each of them clears onFinished itself so it runs once.
            windata.activityCenterOn.CenterOn(ActivityWindowManager.GetInstance().centerIndex);
        }
        else
        {
            if (ActivityWindowManager.GetInstance().centerIndex == 2)
            {
                otherWindowBackFin();
                return;
            }

            switch (ActivityWindowManager.GetInstance().centerIndex)
            {
                case 1:
                    {
                        windata.leftArrowObjs.SetActive(true);
                        windata.rightArrowObjs.SetActive(false);

                        // Drag amount 0.5 puts the scroll view straight on its middle page, with
                        // no centring animation.
                        windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().SetDragAmount(0.5f, 0, false);
                        if (ActivityWindowManager.GetInstance().backArray == 7)
                        {
                            Table_ActivityInFo yunBiaoActivityInfo = TableManager.getXMLActivityVoByID(yunBiaoID);
                            ShowLimtPanelData(yunBiaoActivityInfo, yunBiaoID);
                        }
                        if (ActivityWindowManager.GetInstance().backArray == 8)
                        {
                            // Same lazy FieldBoss setup as the limited-cell click for id 52, but
                            // without the delay and the fly-out.
                            if (fieldBoss == null)
                            {
                                fieldBoss = new FieldBoss(windata.fieldBoss);
                                fieldBoss.Init();
                            }
                            showInstancePanel = ShowInstancePanel.FieldBossPanel;
                            initInstancePanel(showInstancePanel);
                            backArray = 8;
                            fieldBoss.ShowFirstBossInfo();
                        }
                        break;
                    }
                default:
                    break;
            }
        }
    }

    private void OtherWinBackToYunBiao()
    {

    }

    /// <summary>
    /// Chooses how to reopen the saved instance. A saved backArray of 1 or 6 goes through the
    /// one-argument overload, which replays showInstanceDetail. Otherwise a saved difficulty from 0
    /// to 2 opens the entry panel for it directly; for example backArray 2 with diffcult 1 calls
    /// the two-argument overload with 1.
    /// </summary>
    private void otherWindowBackFin()
    {
        switch (ActivityWindowManager.GetInstance().backArray)
        {
            case 1:
                fromOtherBackEvent(ActivityWindowManager.GetInstance().instanceID);
                break;
            case 6:
                fromOtherBackEvent(ActivityWindowManager.GetInstance().instanceID);
                break;
            default:
                if (ActivityWindowManager.GetInstance().diffcult > 2 || ActivityWindowManager.GetInstance().diffcult == -1)
                {
                    fromOtherBackEvent(ActivityWindowManager.GetInstance().instanceID);
                }
                else
                {
                    fromOtherBackEvent(ActivityWindowManager.GetInstance().instanceID, ActivityWindowManager.GetInstance().diffcult);
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds the entry panel with no fly animation. The difficulty index picks from the group's
    /// first id list and falls back to index 0 when out of range: with three ids difficulty 2 picks
    /// the third, and with one id it picks the first. diffSelectId receives the difficulty index
    /// here.
    /// </summary>
    private void fromOtherBackEvent(int instId, int instDiff)
    {
        instanceID = instId;
        diffSelectId = instDiff;
        activityXMLInfo = TableManager.getXMLActivityVoByID(instanceID);
        instGroupInfo = TableManager.getXMLInstanceGroupVoByid(activityXMLInfo.insGroupId);
        if (instGroupInfo.list[0].list.Count > instDiff)
        {
            instXmlInfo = TableManager.getXMLInstanceVoByID(instGroupInfo.list[0].list[instDiff]);
        }
        else
        {
            instXmlInfo = TableManager.getXMLInstanceVoByID(instGroupInfo.list[0].list[0]);
        }
        if (windata != null)
        {
            windata.instanceDetailsObj.SetActive(true);
            windata.instanceShowPanel.SetActive(false);
            windata.leftArrowObjs.SetActive(false);
            windata.rightArrowObjs.SetActive(false);
            windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().enabled = false;

            IconManager.SetIcon(ResourcesReferenceTypeEnum.Activity, instDetailSelMod.activityIcon, activityXMLInfo.canjioniconid);
            // hintList holds a number as text; int.Parse throws if it is empty or not numeric.
            int actIconId = int.Parse(activityXMLInfo.hintList);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Activity, instDetailSelMod.ProduceIcon, actIconId);
            instDetailSelMod.instTitleLabel.text = activityXMLInfo.nameI18N;

            // 副本详情界面上右键头像上方副本名字旁的小虫子按钮排行
            UIEventListener.Get(instDetailSelMod.instanceRankBtn).onClick = instanceRankBtnOnClick;
            UIEventListener.Get(instDetailSelMod.instanceDicussBtn).onClick = instanceDicussBtnOnClick;
        }

        // Leaves the window in entry state 2, so back returns to difficulty select.
        backArray = 2;
        showInstancePanel = ShowInstancePanel.InstanceEnterPanel;
        initInstancePanel(showInstancePanel);
        setInstanceEnterPanelData(instDiff);
    }

    /// <summary>
    /// Plays the return flight of the instance cells.
    /// </summary>
    private void otherWindowBackCenterFin()
    {
        cellFlyEff(false);
    }

    /// <summary>
    /// Back-button handler: steps back one layer according to backArray and sets the state of the
    /// layer it lands on. From state 0 it removes any YunBiao countdown and closes the whole
    /// window.
    /// </summary>
    private void backStepOnClick()
    {
        switch (backArray)
        {
            case 0:
                {
                    instanceID = -1;
                    Tick.RemoveCallback(showYunBiaoCountDown);
                    DiKuangWindowManager.GetInstance().OnClickClose(true);
                    break;
                }
            case 1:
                {
                    windata.instanceDetailsObj.SetActive(false);
                    windata.instanceSelectObj.SetActive(true);
                    windata.leftArrowObjs.SetActive(true);
                    windata.rightArrowObjs.SetActive(true);

                    windata.identificationObjs.SetActive(true);
                    windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().enabled = true;
                    backArray = 0;
                    // After a return from another window the cells may have no tweens to reverse.
                    // So the scroll view jumps to its last page, and lateCellFlyEff runs the
                    // fly-in and the recentring after 0.01 seconds.
                    if (ActivityWindowManager.GetInstance().isFromOtherWindow)
                    {
                        windata.instanceShowPanel.SetActive(true);
                        windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().SetDragAmount(1, 0, false);
                        // The invoke is keyed by name; lateCellFlyEff cancels this key when it
                        // runs.
                        TDelayInvok.Instance.Invoke("lateCellFlyEff", lateCellFlyEff, 0.01f);
                        return;
                    }
                    // Refreshes only the instance cells, then flies them back by reversing their
                    // tweens.
                    activityGridData(true);
                    cellFlyEff(false);
                    break;
                }
            case 2:
                {

                    showInstancePanel = ShowInstancePanel.DiffSelectPanel;
                    initInstancePanel(showInstancePanel);
                    // Difficulty data is rebuilt only after a return from another window;
                    // otherwise the difficulty panel still holds its earlier contents.
                    if (ActivityWindowManager.GetInstance().isFromOtherWindow)
                    {
                        setDiffSelectPanelData();
                    }
                    backArray = 1;
                    break;
                }
            // Closes the sweep confirm and recomputes the remaining-entry labels for the entry
            // panel.
            case 3:
                {
                    windata.sweepBackFram.SetActive(false);
                    showInstancePanel = ShowInstancePanel.InstanceEnterPanel;
                    initInstancePanel(showInstancePanel);
                    backArray = 2;
                    setInstEnterNum();
                    break;
                }
            // showProfitBool is cleared so setDiffSelectPanelData shows the difficulties instead
            // of reopening the gift panel for the same pending gift.
            case 4:
                {
                    showInstancePanel = ShowInstancePanel.DiffSelectPanel;
                    initInstancePanel(showInstancePanel);
                    showProfitBool = false;
                    setDiffSelectPanelData();
                    backArray = 1;
                    break;
                }
            // Returns from state 5 to the cell pages with the fly-back animation.
            case 5:
                {
                    windata.instanceDetailsObj.SetActive(false);
                    windata.instanceSelectObj.SetActive(true);
                    windata.leftArrowObjs.SetActive(true);
                    windata.rightArrowObjs.SetActive(true);
                    cellFlyEff(false);
                    backArray = 0;
                    break;
                }
            case 6:
                {
                    windata.instanceShowPanel.SetActive(true);
                    windata.instanceDetailsObj.SetActive(false);
                    windata.leftArrowObjs.SetActive(true);
                    windata.rightArrowObjs.SetActive(true);

                    windata.identificationObjs.SetActive(true);
                    windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().enabled = true;
                    // The DiXingMiJing path hid the rank button, so it is shown again here.
                    instDetailSelMod.instanceRankBtn.SetActive(true);
                    backArray = 0;
                    if (ActivityWindowManager.GetInstance().isFromOtherWindow)
                    {
                        windata.instanceShowPanel.SetActive(true);
                        windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().SetDragAmount(1, 0, false);
                        TDelayInvok.Instance.Invoke("lateCellFlyEff", lateCellFlyEff, 0.01f);
                        return;
                    }
                    activityGridData(true);
                    cellFlyEff(false);
                    break;
                }
            // Leaving YunBiao also stops its countdown. After a return from another window the
            // scroll view is set to the middle page, and the limited cells fly back after 0.1
            // seconds.
            case 7:
                {
                    showInstancePanel = ShowInstancePanel.ActivityShowPanel;
                    initInstancePanel(showInstancePanel);
                    backArray = 0;
                    Tick.RemoveCallback(showYunBiaoCountDown);
                    if (ActivityWindowManager.GetInstance().isFromOtherWindow)
                    {
                        windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().SetDragAmount(0.5f, 0, false);
                        Tick.AddDelayCallback(0.1f, delegate() { cellLimitFlyEff(false); });
                        return;
                    }
                    cellLimitFlyEff(false);
                    break;
                }
            // Same as state 7, but there is no countdown to remove.
            case 8:
                {
                    showInstancePanel = ShowInstancePanel.ActivityShowPanel;
                    initInstancePanel(showInstancePanel);
                    backArray = 0;
                    if (ActivityWindowManager.GetInstance().isFromOtherWindow)
                    {
                        windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().SetDragAmount(0.5f, 0, false);
                        Tick.AddDelayCallback(0.1f, delegate() { cellLimitFlyEff(false); });
                        return;
                    }
                    cellLimitFlyEff(false);
                    break;
                }
            // GuaJi only switches layers; no cells flew out when it opened.
            case 9:
                {
                    showInstancePanel = ShowInstancePanel.ActivityShowPanel;
                    initInstancePanel(showInstancePanel);
                    backArray = 0;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    // 退出副本详情，然后跳过CenterOn动画的回调，直接退出居中石头飞行回原位动画
    void lateCellFlyEff(object obj, ref bool cancelCallBack)
    {
        // Second step of the return to the instance page: plays the cell flight, then after 0.3
        // seconds centerTheInstance centres page 2.
        TDelayInvok.Instance.CancelInvoke("lateCellFlyEff");
        cellFlyEff(false);
        TDelayInvok.Instance.Invoke("centerTheInstance", centerTheInstance, 0.3f);
    }

    // 从副本里退出，需要居中到副本
    void centerTheInstance(object obj, ref bool cancelCallBack)
    {
        TDelayInvok.Instance.CancelInvoke("centerTheInstance");
        // The window can be cleaned during the 0.3 second delay, so windata is checked before
        // centring.
        if (windata != null)
        {
            windata.activityCenterOn.CenterOn(2);
        }
    }

    /// <summary>
    /// Updates the entry and sweep labels, but only while the details object is active in the
    /// hierarchy. A weekly limit takes priority over the daily one: weekly_limit 3 with weekIn 1
    /// shows 2, and the sweep button shows [2]. With neither limit set, fullNum stays 0 and the
    /// zero-entries text is shown.
    /// </summary>
    private void setInstEnterNum()
    {
        InstanceTempVo instVo = ActivityTempData.GetInstance().getMsgInstanceVo(activityXMLInfo.insGroupId);
        if (windata.instanceDetailsObj.activeInHierarchy)
        {
            int enterNum = 0;
            int fullNum = 0;

            if (instXmlInfo.weekly_limit > 0)
            {
                fullNum = instXmlInfo.weekly_limit;
                enterNum = instVo == null ? 0 : instVo.weekIn;
            }
            else if (instXmlInfo.daily_limit > 0)
            {
                fullNum = activityXMLInfo.timesNum;
                enterNum = instVo == null ? 0 : instVo.dayIn;
            }

            if (fullNum == 0)
            {
                instDetailSelMod.numEnterLabel.text = StringUtil.GetText("[b0f5ff]今日进入次数为零");
                instDetailSelMod.SweepBtn.GetComponentInChildren<UILabel>().text = string.Format(StringUtil.GetText("扫荡[{0}]"), Mathf.Max(fullNum - enterNum, 0));
            }
            else
            {
                // A count at or below zero shows the zero-entries text instead of a number. The
                // sweep label is clamped with Mathf.Max, so it never shows a negative count.
                instDetailSelMod.numEnterLabel.text = string.Format(StringUtil.GetText("[b0f5ff]{0}"), (fullNum - enterNum > 0) ? (fullNum - enterNum).ToString() : StringUtil.GetText("今日进入次数为零"));
                instDetailSelMod.SweepBtn.GetComponentInChildren<UILabel>().text = string.Format(StringUtil.GetText("扫荡[{0}]"), Mathf.Max(fullNum - enterNum, 0));
            }
        }
    }

    /// <summary>
    /// Writes activityXMLInfo.levelMin into the enter-level label when both the detail panel and
    /// the label exist.
    /// </summary>
    void SetEnterLevel()
    {
        if (instDetailSelMod != null && instDetailSelMod.enterLevel != null)
        {
            instDetailSelMod.enterLevel.text = string.Format("[b0f5ff]{0}", activityXMLInfo.levelMin);
        }
    }

    /// <summary>
    /// Shows the cell pages again and reverses the fly-out.
    /// </summary>
    private void cellFlyBack()
    {//飞行回去
        windata.instanceSelectObj.SetActive(true);
        windata.instanceDetailsObj.SetActive(false);
        cellFlyEff(false);
    }

    /// <summary>
    /// Fills and wires every cell from the view data. With onlyInstance true only the instance
    /// cells are refreshed, which is what the back path uses. Handlers are assigned with '=', so
    /// repeated calls replace them rather than stack them.
    /// </summary>
    private void activityGridData(bool onlyInstance = false)
    {
        //活动grid数据
        for (int i = 0; i < windata.instancesObjs.Length; i++)
        {
            instanceObjsData(windata.instancesObjs[i]);
            UIEventListener.Get(windata.instancesObjs[i]).onClick = instancesObjOnClick;
        }

        if (onlyInstance)
        {
            return;
        }
        for (int a = 0; a < windata.wholeDayActivitiesObjs.Length; a++)
        {
            // Whole-day cell 5 gets its own handler and no data refresh. Every other whole-day
            // cell shares wholeDayactivitiesObjOnClick, which reads the id from the object name.
            if (a == 5)
            {
                UIEventListener.Get(windata.wholeDayActivitiesObjs[5]).onClick = GeRenTiaoZhanBtnOnClick;
            }
            else
            {
                wholeDayactivitiesData(windata.wholeDayActivitiesObjs[a]);
                UIEventListener.Get(windata.wholeDayActivitiesObjs[a]).onClick = wholeDayactivitiesObjOnClick;
            }
        }

        for (int j = 0; j < windata.limitActivitiesObjs.Length; j++)
        {
            limitActivitiesObjsData(windata.limitActivitiesObjs[j]);
            UIEventListener.Get(windata.limitActivitiesObjs[j]).onClick = limitActivitiesObjOnClick;
        }

        UIEventListener.Get(windata.leftArrowObjs).onClick = leftArrowObjsOnClick;
        UIEventListener.Get(windata.rightArrowObjs).onClick = rightArrowObjsOnClick;

        // The GuaJi buttons are optional in the view data; without them setup ends here.
        if (windata.guajiInfo == null || windata.guajiInfo.guaJiBtn == null)
        {
            return;
        }
        UIEventListener.Get(windata.guajiInfo.guaJiBtn).onClick = GuaJiBtnOnClick;
        UIEventListener.Get(windata.guajiInfo.vipBtn).onClick = VipBtnOnClick;
    }

    /// <summary>
    /// A VIP level above 4 (5 or more) hides the VIP button; this method does not show it again for
    /// lower levels.
    /// </summary>
    private void GuaJiBtnOnClick(GameObject go)
    {
        showInstancePanel = ShowInstancePanel.GuaJiPanel;
        initInstancePanel(showInstancePanel);
        backArray = 9;
        if (PlayerGameInfo.GetInst().VipInfo.vipLevel > 4)
        {
            windata.guajiInfo.vipBtn.SetActive(false);
        }
    }

    private void VipBtnOnClick(GameObject go)
    {
        VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.VIP);
    }

    //向左切换按钮数据
    private void leftArrowObjsOnClick(GameObject go)
    {
        // Moves one page to the left; on page 0 or an unknown index nothing happens.
        if (windata == null || windata.activityCenterOn == null)
        {
            return;
        }

        int index = windata.activityCenterOn.CurrIndex;
        switch (index)
        {
            case 1:
                {
                    windata.activityCenterOn.CenterOn(0);
                    break;
                }
            case 2:
                {
                    windata.activityCenterOn.CenterOn(1);
                    break;
                }
            default:
                break;
        }
    }

    //向右切换
    private void rightArrowObjsOnClick(GameObject go)
    {
        // Moves one page to the right, up to page 2.
        if (windata == null)
        {
            return;
        }

        int index = windata.activityCenterOn.CurrIndex;
        switch (index)
        {
            case 0:
                {
                    windata.activityCenterOn.CenterOn(1);
                    break;
                }
            case 1:
                {
                    windata.activityCenterOn.CenterOn(2);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Page 0 shows only the right arrow, page 2 only the left and page 1 both. The current page's
    /// tab label gets colour code b0f5ff and the other two get 3cadd2. Unknown indices change
    /// nothing.
    /// </summary>
    private void CenterOnFinished(int index)
    {
        if (windata == null || this == null || windata.leftArrowObjs == null || windata.rightArrowObjs == null || windata.wholeDayToggle == null
                || windata.limitTimeToggle == null || windata.instanceToggle == null)
        {
            return;
        }
        switch (index)
        {
            case 0:
                {
                    windata.leftArrowObjs.SetActive(false);
                    windata.rightArrowObjs.SetActive(true);
                    windata.wholeDayToggle.text = string.Format(StringUtil.GetText("[b0f5ff]全天"));
                    windata.limitTimeToggle.text = string.Format(StringUtil.GetText("[3cadd2]限时"));
                    windata.instanceToggle.text = string.Format(StringUtil.GetText("[3cadd2]副本"));
                    break;
                }
            case 1:
                {
                    windata.leftArrowObjs.SetActive(true);
                    windata.rightArrowObjs.SetActive(true);
                    windata.wholeDayToggle.text = string.Format(StringUtil.GetText("[3cadd2]全天"));
                    windata.limitTimeToggle.text = string.Format(StringUtil.GetText("[b0f5ff]限时"));
                    windata.instanceToggle.text = string.Format(StringUtil.GetText("[3cadd2]副本"));
                    break;
                }
            case 2:
                {
                    windata.leftArrowObjs.SetActive(true);
                    windata.rightArrowObjs.SetActive(false);
                    windata.wholeDayToggle.text = string.Format(StringUtil.GetText("[3cadd2]全天"));
                    windata.limitTimeToggle.text = string.Format(StringUtil.GetText("[3cadd2]限时"));
                    windata.instanceToggle.text = string.Format(StringUtil.GetText("[b0f5ff]副本"));
                    break;
                }
            default:
                {
                    break;
                }
        }
    }


    /// <summary>
    /// Sets the lock state, tip star and count label for one whole-day cell. The id is the second
    /// underscore-separated part of the object name, so a name like Cell_21 gives 21; int.Parse
    /// throws if that part is missing or not numeric. Ids 12, 14, 21, 57 and 59 have their own lock
    /// rules, and every other id stays unlocked.
    /// </summary>
    private void wholeDayactivitiesData(GameObject go)
    {
        // This local shadows the field of the same name, so the field is not changed here.
        Table_ActivityInFo activityXMLInfo = new Table_ActivityInFo();
        ActivityGrid blocks = go.GetComponent<ActivityGrid>();
        int tempID = 0;
        tempID = int.Parse(go.name.Split('_')[1]);
        activityXMLInfo = TableManager.getXMLActivityVoByID(tempID);

        ActivityTempVo tempVo = ActivityTempData.GetInstance().getMsgActivityVo(tempID);

        bool lockBool = false;
        bool showStar = true;

        switch (tempID)
        {
            case 12:
                {
                    if (!PlayerGameInfo.GetInst().NajieIsOpen)
                    {
                        lockBool = true;
                    }
                    else if (MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(MenuMapModuleEnum.NAJIE)
                    && MainWindowManager.GetInstance().moduleRedTipStates[MenuMapModuleEnum.NAJIE])
                    {
                        // With the module's red tip on, showStar becomes false and the star's
                        // alpha is left as it is; otherwise an unlocked cell's star is hidden
                        // below.
                        showStar = false;
                    }
                    break;
                }
            case 14:
                {
                    if (PlayerGameInfo.GetInst().Data.Level < 34)
                    {
                        lockBool = true;
                    }
                    break;
                }
            case 21://风云榜
                {
                    if (!FengYunBangWindowManager.GetInstance().IsModuleOpened)
                    {
                        lockBool = true;
                    }
                    else if (MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(MenuMapModuleEnum.FENGYUNBANG)
                    && MainWindowManager.GetInstance().moduleRedTipStates[MenuMapModuleEnum.FENGYUNBANG])
                    {
                        showStar = false;
                    }
                    break;
                }
            case 57:
                {
                    // Id 57 is locked when there is no server data for it or its state is 1.
                    if (tempVo == null || tempVo.state == 1)
                    {
                        lockBool = true;
                    }
                    else if (tempVo.state == 3)
                    {
                        showStar = true;
                    }
                    break;
                }
            case 59:
                {
                    if (PlayerGameInfo.GetInst().Data.Level < activityXMLInfo.levelMin)
                    {
                        lockBool = true;
                    }
                    else if (MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(MenuMapModuleEnum.RICHANGLIANDAN)
                        && MainWindowManager.GetInstance().moduleRedTipStates[MenuMapModuleEnum.RICHANGLIANDAN])
                    {
                        showStar = false;
                    }
                    break;
                }
        }

        if (lockBool)
        {
            blocks.openState.SetActive(false);
            blocks.closeState.SetActive(true);
        }
        else
        {
            blocks.openState.SetActive(true);
            blocks.closeState.SetActive(false);
            if (showStar)
            {
                // Alpha 0 hides the star. It only runs for unlocked cells with no red tip.
                blocks.tipsStar.alpha = 0;
            }
        }

        // Without server data the count reads [0/timesNum] from the table, for example [0/5]; with
        // server data it reads [now/max]. Id 12 shows a not-open text or an empty label instead of
        // a count.
        if (tempVo == null)
        {
            if (tempID == 12)
            {
                blocks.tiemNum.text = StringUtil.GetText("暂未开启");
            }
            else
            {
                blocks.tiemNum.text = string.Format("[0/{0}]", activityXMLInfo.timesNum);
            }
        }
        else
        {
            if (tempID == 12)
            {
                blocks.tiemNum.text = string.Empty;
            }
            else
            {
                blocks.tiemNum.text = string.Format("[{0}/{1}]", tempVo.now, tempVo.max);
            }
        }
    }

    /// <summary>
    /// Sets the lock state, tip star, double-reward icon and next start time for one limited cell.
    /// The id is parsed from the object name as for whole-day cells, and a cell without
    /// ActivityGrid is skipped.
    /// </summary>
    private void limitActivitiesObjsData(GameObject go)
    {
        int iD = 0;
        iD = int.Parse(go.name.Split('_')[1]);
        ActivityGrid blocks = go.GetComponent<ActivityGrid>();
        if (blocks == null)
        {
            return;
        }
        bool lockBool = false;
        if (iD == 18)
        {
            if (PlayerGameInfo.GetInst().Data.Level < yunBiaoLevel)
            {
                lockBool = true;
            }
        }

        if (iD == 22)
        {
            if (PlayerGameInfo.GetInst().Data.Level < kuafuLevel)
            {
                lockBool = true;
            }
        }

        if (lockBool)
        {
            blocks.openState.SetActive(false);
            blocks.closeState.SetActive(true);
        }
        else
        {
            blocks.openState.SetActive(true);
            blocks.closeState.SetActive(false);
        }

        // 跨服有提示小星星
        if (iD == 22 && MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(MenuMapModuleEnum.KUAFU) && MainWindowManager.GetInstance().moduleRedTipStates[MenuMapModuleEnum.KUAFU])
        {
            blocks.tipsStar.alpha = 1;
        }
        else
        {
            blocks.tipsStar.alpha = 0;
        }
        //运镖活动有双倍时间
        if (iD == 18 && blocks.DoubleRewardIcon != null)
        {
            // The id 18 double-reward icon is shown only when the manager's dayInWeek is 1 or 7;
            // the YunBiao panel uses the same test.
            if (ActivityWindowManager.GetInstance().dayInWeek == 7 || ActivityWindowManager.GetInstance().dayInWeek == 1)
            {
                blocks.DoubleRewardIcon.SetActive(true);
            }
            else
            {
                blocks.DoubleRewardIcon.SetActive(false);
            }
        }

        //需通过服务器传来的时间，获得倒计时

        string timeDes = TableManager.getXMLActivityVoByID(iD).activityTimeDesI18N;
        if (!string.IsNullOrEmpty(timeDes))
        {
            // activityTimeDesI18N holds start-end segments joined by ';', with times given as
            // hours and minutes. The label takes the start of the first segment whose end is still
            // later than CurrentTime; while none is, it holds the first segment's start. For
            // example, '12:00-13:00;20:00-21:00' at 15:00 writes [12:00] on the first segment and
            // then [20:00] on the second, where the loop stops.
            string[] tempTime = timeDes.Split(';');
            for (int i = 0; i < tempTime.Length; i++)
            {
                string tempStr = tempTime[i].Split('-')[1];
                int tempInt = int.Parse(tempStr.Split(':')[0]);
                // An end hour of 24 or more runs past midnight. From hour 0 to 3 the end is
                // compared after taking 24 hours off: end 25:30 becomes 1:30, which is later than
                // 01:10, so that segment is chosen. At any later hour the segment is chosen at
                // once.
                if (tempInt >= 24)
                {
                    string tempNow = ActivityWindowManager.GetInstance().CurrentTime.Split(':')[0];
                    int hours = int.Parse(tempNow);
                    if (hours <= 3)
                    {
                        // Convert.ToDateTime on a time-only string gives today's date at that
                        // time, so these comparisons are between times of day.
                        System.DateTime beginnTime = Convert.ToDateTime(string.Format("{0}:{1}", tempInt - 24, tempStr.Split(':')[1]));
                        System.DateTime endTime = Convert.ToDateTime(ActivityWindowManager.GetInstance().CurrentTime);
                        if (System.DateTime.Compare(beginnTime, endTime) > 0)
                        {
                            blocks.tiemNum.text = string.Format("[{0}]", tempTime[i].Split('-')[0]);
                            break;
                        }
                    }
                    else
                    {
                        blocks.tiemNum.text = string.Format("[{0}]", tempTime[i].Split('-')[0]);
                        break;
                    }
                }
                else
                {
                    System.DateTime beginnTime = Convert.ToDateTime(tempStr);
                    System.DateTime endTime = Convert.ToDateTime(ActivityWindowManager.GetInstance().CurrentTime);
                    if (System.DateTime.Compare(beginnTime, endTime) > 0)
                    {
                        blocks.tiemNum.text = string.Format("[{0}]", tempTime[i].Split('-')[0]);
                        break;
                    }
                    else
                    {
                        blocks.tiemNum.text = string.Format("[{0}]", tempTime[0].Split('-')[0]);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Sets the lock state and [now/max] count for one instance cell; a cell whose id has no table
    /// row is left untouched. Ids 11 and 56 are locked by manager flags, and all other ids by
    /// levelMin.
    /// </summary>
    private void instanceObjsData(GameObject go)
    {
        Table_ActivityInFo activityXMLInfo = new Table_ActivityInFo();
        ActivityGrid blocks = go.GetComponent<ActivityGrid>();
        int tempID = 0;
        tempID = int.Parse(go.name.Split('_')[1]);
        activityXMLInfo = TableManager.getXMLActivityVoByID(tempID);
        if (activityXMLInfo == null)
        {
            return;
        }

        bool lockBool = false;
        switch (tempID)
        {
            case 11:
                {
                    if (!ActivityWindowManager.GetInstance().LunPanIsOpen)
                    {
                        lockBool = true;
                    }
                    break;
                }
            case 56:
                {
                    if (!ActivityWindowManager.GetInstance().dieHoleIsOpen)
                    {
                        lockBool = true;
                    }
                    break;
                }
            default:
                {
                    if (PlayerGameInfo.GetInst().Data.Level < activityXMLInfo.levelMin)
                    {
                        lockBool = true;
                    }
                    break;
                }
        }

        if (lockBool)
        {
            blocks.openState.SetActive(false);
            blocks.closeState.SetActive(true);
        }
        else
        {
            blocks.openState.SetActive(true);
            blocks.closeState.SetActive(false);
        }
        // Instance cells never show the tip star.
        blocks.tipsStar.alpha = 0;

        ActivityTempVo tempVo = ActivityTempData.GetInstance().getMsgActivityVo(tempID);
        InstanceTempVo tempGroVo = ActivityTempData.GetInstance().getMsgInstanceVo(activityXMLInfo.insGroupId);
        // Without server data the count falls back to the table's timesNum, for example [0/3], and
        // the method returns.
        if (tempVo == null)
        {
            blocks.tiemNum.text = string.Format("[0/{0}]", activityXMLInfo.timesNum);
            return;
        }
        else
        {
            int curNum = 0;
            int maxNum = 0;
            maxNum = activityXMLInfo.timesNum;
            if (tempVo != null)
            {
                curNum = tempVo.now;
                maxNum = tempVo.max;
            }
            blocks.tiemNum.text = string.Format("[{0}/{1}]", curNum, maxNum);

            if (activityXMLInfo.showList == 0)
            {
                return;
            }
            if (activityXMLInfo.timesNum - tempVo.now > 0)
            {
                return;
            }
            InstanceTempGiftVo giftVo = ActivityTempData.GetInstance().getMsgInstanceGiftVo();
            if (giftVo.sIsGift)
            {
                Table_InstanceGroups group = TableManager.getXMLInstanceGroupVoByid(activityXMLInfo.insGroupId);
                List<int> idLists = group.list[0].list;
                for (int i = 0; i < idLists.Count; i++)
                {
                    if (giftVo.sId == idLists[i])
                    {
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the open or closed state and the next-start label of a cell by the id in its name; id 0
    /// shows the closed state. The time rule matches limitActivitiesObjsData without the
    /// past-midnight handling, so end times here must be valid times of day.
    /// </summary>
    private void kuaFuObjsData(GameObject go)
    {
        int iD = 0;
        iD = int.Parse(go.name.Split('_')[1]);
        ActivityGrid blocks = go.GetComponent<ActivityGrid>();
        if (iD != 0)
        {
            blocks.openState.SetActive(true);
            blocks.closeState.SetActive(false);
            string tempTime = TableManager.getXMLActivityVoByID(iD).activityTimeDesI18N;
            if (!string.IsNullOrEmpty(tempTime))
            {
                string[] str = tempTime.Split(';');
                for (int i = 0; i < str.Length; i++)
                {
                    string tempStr = str[i].Split('-')[1];
                    System.DateTime beginnTime = Convert.ToDateTime(tempStr);
                    System.DateTime endTime = Convert.ToDateTime(ActivityWindowManager.GetInstance().CurrentTime);
                    if (System.DateTime.Compare(beginnTime, endTime) > 0)
                    {
                        blocks.tiemNum.text = string.Format("[{0}]", str[i].Split('-')[0]);
                        break;
                    }
                    else
                    {
                        blocks.tiemNum.text = string.Format("[{0}]", str[0].Split('-')[0]);
                    }
                }

            }
        }
        else
        {
            blocks.openState.SetActive(false);
            blocks.closeState.SetActive(true);
        }
    }
    #endregion 函数

    // 设置运镖界面数据
    private void SetShowYunBiaoPanelData(Table_ActivityInFo tempInfo, int id)
    {
        // Flies the limited cells out first and fills the YunBiao panel 0.3 seconds later, when
        // the 0.3 second flight tween has run its time.
        cellLimitFlyEff(true);

        Tick.AddDelayCallback(0.3f, delegate()
        {
            ShowLimtPanelData(tempInfo, id);
        });
    }

    /// <summary>
    /// Shows the YunBiao layer (backArray 7) for the given table row. Remaining entries are
    /// timesNum minus the server's now, for example 3 - 1 = 2, or plain timesNum when there is no
    /// server data.
    /// </summary>
    private void ShowLimtPanelData(Table_ActivityInFo tempInfo, int id)
    {
        if (windata == null)
        {
            return;
        }
        backArray = 7;
        showInstancePanel = ShowInstancePanel.YunBiaoPanel;
        initInstancePanel(showInstancePanel);
        UIEventListener.Get(windata.yunBiao.enterNowObjs).onClick = EnterYunBiaoWindow;
        windata.yunBiao.timeDes.text = string.Format("[b0f5ff]{0}", tempInfo.activityTimeDes);
        windata.yunBiao.playDes.text = string.Format("[b0f5ff]{0}", tempInfo.wanfaDesI18N);
        windata.yunBiao.shopDes.text = string.Format("[b0f5ff]{0}", tempInfo.descriptionI18N);
        ActivityTempVo actTempVo = ActivityTempData.GetInstance().getMsgActivityVo(id);
        if (actTempVo == null)
        {
            windata.yunBiao.numOfEnter.text = string.Format("[b0f5ff]{0}", tempInfo.timesNum);
        }
        else
        {
            windata.yunBiao.numOfEnter.text = string.Format("[b0f5ff]{0}", tempInfo.timesNum - actTempVo.now);
        }
        if (ActivityWindowManager.GetInstance().dayInWeek == 1 || ActivityWindowManager.GetInstance().dayInWeek == 7)
        {
            windata.yunBiao.doubleRewardIconObj.SetActive(true);
        }
        else
        {
            windata.yunBiao.doubleRewardIconObj.SetActive(false);
        }

        //此处需显示的是正常的时间，而不是倒计时时间
        string timeDes = tempInfo.activityTimeDesI18N;
        windata.yunBiao.timeDes.text = string.Format("[b0f5ff]{0}", timeDes);

        // Finds the current state from the start-end segments. Inside a segment it shows the enter
        // button and the end time. Before a segment it counts down to that segment's start. Past
        // every segment it counts down to the first segment's start plus 24 hours.
        if (!string.IsNullOrEmpty(timeDes))
        {
            string[] tempTime = timeDes.Split(';');

            bool hasValue = false;
            long countTime = 0;
            for (int i = 0; i < tempTime.Length; i++)
            {
                string[] strs = tempTime[i].Split('-');
                string tempStr = strs[0];
                string endTimeStr = strs[1]; // 20:30

                System.DateTime endTime = Convert.ToDateTime(endTimeStr);
                System.DateTime nowTime = Convert.ToDateTime(ActivityWindowManager.GetInstance().CurrentTime);
                System.DateTime beginnTime = Convert.ToDateTime(tempStr);

                if (System.DateTime.Compare(nowTime, beginnTime) > 0 && System.DateTime.Compare(nowTime, endTime) < 0)
                {
                    windata.yunBiao.enterNowObjs.SetActive(true);
                    windata.yunBiao.isPlayingDes.gameObject.SetActive(true);
                    windata.yunBiao.timeCountDown.gameObject.SetActive(false);
                    windata.yunBiao.isPlayingDes.text = string.Format(StringUtil.GetText("正在进行，活动截止时间{0}"), endTimeStr);

                    hasValue = true;
                    countTime = 0;
                    break;
                }
                else if (System.DateTime.Compare(nowTime, beginnTime) < 0)
                {
                    // Example: segments '12:00-13:00;20:00-20:30' at 15:00 skip the first segment
                    // and give 20:00 - 15:00 = 18000 seconds.
                    countTime = (long)(beginnTime - nowTime).TotalSeconds;

                    windata.yunBiao.enterNowObjs.SetActive(false);
                    windata.yunBiao.isPlayingDes.gameObject.SetActive(false);
                    windata.yunBiao.timeCountDown.gameObject.SetActive(true);

                    hasValue = true;
                    break;
                }
            }
            if (!hasValue)
            {
                System.DateTime countDownTime = Convert.ToDateTime(tempTime[0].Split('-')[0]);
                System.DateTime endTime2 = Convert.ToDateTime(ActivityWindowManager.GetInstance().CurrentTime);
                // Example: at 21:00 with the first slot at 12:00 the difference is -32400 seconds,
                // and adding 86400 gives 54000 seconds (15 hours).
                countTime = (long)(countDownTime - endTime2).TotalSeconds + 24 * 60 * 60; // 需要加上24小时

                windata.yunBiao.enterNowObjs.SetActive(false);
                windata.yunBiao.isPlayingDes.gameObject.SetActive(false);
                windata.yunBiao.timeCountDown.gameObject.SetActive(true);
            }

            // 倒计时
            countTime -= (long)(Time.realtimeSinceStartup + ActivityWindowManager.GetInstance().curTime);
            // The count was just reduced by Time.realtimeSinceStartup plus the manager's curTime.
            // Any earlier countdown is removed so only one delegate ticks, and a count of zero or
            // less starts no countdown.
            Tick.RemoveCallback(showYunBiaoCountDown);
            if (countTime > 0)
            {
                windata.yunBiao.timeCountDown.text = string.Format(StringUtil.GetText("{0}后开启"), TTools.GetHMS(countTime));

                // Each tick stops itself if the window has been cleaned, otherwise it decrements
                // and redraws the label. Once the count drops below zero it shows the enter button
                // and hides both texts.
                showYunBiaoCountDown = delegate()
                {
                    if (windata == null || windata.yunBiao == null)
                    {
                        Tick.RemoveCallback(showYunBiaoCountDown);
                        return;
                    }
                    --countTime;
                    windata.yunBiao.timeCountDown.text = string.Format(StringUtil.GetText("{0}后开启"), TTools.GetHMS(countTime));
                    if (countTime < 0)
                    {
                        windata.yunBiao.enterNowObjs.SetActive(true);
                        windata.yunBiao.isPlayingDes.gameObject.SetActive(false);
                        windata.yunBiao.timeCountDown.gameObject.SetActive(false);
                    }
                };
                Tick.AddCallback(showYunBiaoCountDown, 1f, 0);
            }
        }
    }

    private void GeRenTiaoZhanBtnOnClick(GameObject go)
    {
        GeRenTiaoZhanWindowManager.GetInstance().Send_140109();
    }

    //左触右触的按钮点击事件
    private void wholeDayactivitiesObjOnClick(GameObject go)
    {
        // Opens the target of a whole-day cell or says why it is closed. The current page is
        // stored as centerIndex first, so a later return can centre on it. Ids not listed only
        // show a not-yet-open message.
        if (windata == null)
        {
            return;
        }
        int iD = 0;
        iD = int.Parse(go.name.Split('_')[1]);
        ActivityWindowManager.GetInstance().centerIndex = windata.activityCenterOn.CurrIndex;
        switch (iD)
        {
            case 21:
                //风云争霸
                {
                    if (!FengYunBangWindowManager.GetInstance().IsModuleOpened)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("完成29级任务“风云争霸”后开启"));
                        return;
                    }
                    else
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(true);
                        FengYunBangWindowManager.GetInstance().Open();
                        return;
                    }
                }
            case 12:
                {
                    if (PlayerGameInfo.GetInst().NajieIsOpen)
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(false);
                        NaJieWindowManager.GetInstance().Open(FromWindow.ACTIVITY_WINDOW, null);
                    }
                    else
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("完成15级任务“少女与戒指”后开启"));
                    }
                    break;
                }
            case 14:
                {
                    if (PlayerGameInfo.GetInst().Data.Level < xuanShangLevel)
                    {
                        SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("{0}级开启"), xuanShangLevel));
                        return;
                    }
                    else
                    {
                        XuanShangWindowManage.GetInstance().OpenToPage(0);
                        return;
                    }
                }
            case 57:
                {
                    // A GangID above 0 opens the JiaZu task UI. Without one, the join offer
                    // appears only when the level reaches levelMin; otherwise a message is shown.
                    if (PlayerGameInfo.GetInst().Data.GangID > 0)
                    {
                        JiaZuWindowManager.GetInstance().OpenJiaZuTaskUI();
                    }
                    else
                    {
                        Table_ActivityInFo activityInfo = TableManager.getXMLActivityVoByID(iD);
                        if (activityInfo != null && PlayerGameInfo.GetInst().Data.Level >= activityInfo.levelMin)
                        {
                            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族任务"), StringUtil.GetText("家族任务需要加入家族后才能领取，是否立即加入家族？"), ConfirmJoinToJiaZu);
                        }
                        else
                        {
                            SystemMessageManager.GetInst().Msg(StringUtil.GetText("家族任务需要等级达到35级并且加入家族后才能领取哦！"));
                        }
                    }
                    break;
                }
            case 59:
                {
                    // activityInfo is read without a null check, so id 59 needs a table row.
                    Table_ActivityInFo activityInfo = TableManager.getXMLActivityVoByID(iD);
                    if (PlayerGameInfo.GetInst().Data.Level >= activityInfo.levelMin)
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(false, null);
                        LoopTaskWindowManager.GetInstance().OpenLoopTask();
                    }
                    else
                    {
                        SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("{0}级开启"), activityInfo.levelMin));
                    }
                    break;
                }
            default:
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开启，敬请期待"));
                    break;
                }
        }
    }

    /// <summary>
    /// Opens the JiaZu window only on confirm; a cancel does nothing.
    /// </summary>
    void ConfirmJoinToJiaZu(bool state, object data)
    {
        if (state)
        {
            JiaZuWindowManager.GetInstance().Open();
        }
    }

    //中心点击事件
    private void instancesObjOnClick(GameObject go)
    {
        // Click on an instance cell: checks the unlock rule (manager flags for 11 and 56, levelMin
        // for the rest). It then freezes the pages, flies the other cells out and opens the detail
        // through showInstanceDetail after 0.3 seconds.
        if (windata == null)
        {
            return;
        }
        instanceID = 0;
        instanceID = int.Parse(go.name.Split('_')[1]);
        activityXMLInfo = TableManager.getXMLActivityVoByID(instanceID);
        switch (instanceID)
        {
            case 11:
                {
                    if (!ActivityWindowManager.GetInstance().LunPanIsOpen)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("完成24级任务“幻境罗盘”后开启"));
                        return;
                    }
                    break;
                }
            case 56:
                {
                    if (!ActivityWindowManager.GetInstance().dieHoleIsOpen)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("完成18级任务“寻回装备”后开启"));
                        return;
                    }
                    break;
                }
            default:
                {
                    // For ids other than 11 and 56 the table row must exist, because levelMin is
                    // read before the null check further down.
                    if (PlayerGameInfo.GetInst().Data.Level < activityXMLInfo.levelMin)
                    {
                        SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("{0}级开启"), activityXMLInfo.levelMin));
                        return;
                    }
                    break;
                }
        }
        windata.leftArrowObjs.SetActive(false);
        windata.rightArrowObjs.SetActive(false);
        windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().enabled = false;
        if (activityXMLInfo != null)
        {
            cellFlyEff(true);
        }
        // While the task 27 guide is open, its current step is closed here so the difficulty guide
        // can follow.
        if(YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 27)
        {
            YinDaoWindowManager.GetInstance().ClosTunShiGuide();
        }
        TDelayInvok.Instance.Invoke("showInstanceDetail", showInstanceDetail, 0.3f);
    }


    /// <summary>
    /// Reopens the detail for a saved instance id with no delay and no fly-out; the rest runs in
    /// showInstanceDetail, which reads instanceID.
    /// </summary>
    private void fromOtherBackEvent(int index)
    {
        if (windata)
        {
            instanceID = index;

            windata.instanceShowPanel.SetActive(false);
            windata.leftArrowObjs.SetActive(false);
            windata.rightArrowObjs.SetActive(false);
            windata.activityCenterOn.gameObject.GetComponent<UIScrollView>().enabled = false;

            TDelayInvok.Instance.Invoke("showInstanceDetail", showInstanceDetail, 0.0f);
        }
    }

    //有限时间的cell点击事件
    private void limitActivitiesObjOnClick(GameObject go)
    {
        // Click on a limited cell: saves the current page as centerIndex, then dispatches on the
        // id from the name. Ids 16 and 22 close this window and open another, 18 opens the YunBiao
        // layer, 52 the FieldBoss layer, and 20 opens FieldFightWindow.
        if (go == null)
        {
            return;
        }

        if (windata == null)
        {
            return;
        }
        if (windata.activityCenterOn == null)
        {
            return;
        }
        int iD = 0;
        iD = int.Parse(go.name.Split('_')[1]);
        activityXMLInfo = TableManager.getXMLActivityVoByID(iD);
        ActivityWindowManager.GetInstance().centerIndex = windata.activityCenterOn.CurrIndex;

        if (iD == 16)
        {
            //世界BOSS
            DiKuangWindowManager.GetInstance().OnClickClose(true);
            WorldBossWindowManager.GetInstance().IsOpenActivityWindowOnClickReturnButton = true;
            WorldBossWindowManager.GetInstance().Open();
            return;
        }
        else if (iD == 18)
        {
            //运镖
            if (PlayerGameInfo.GetInst().Data.Level >= activityXMLInfo.levelMin)
            {
                // The level gate just above reads activityXMLInfo.levelMin, so id 18 needs a table
                // row.
                Table_ActivityInFo tempActInfo = TableManager.getXMLActivityVoByID(iD);
                SetShowYunBiaoPanelData(tempActInfo, iD);
            }
            else
            {
                SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("{0}级开启"), activityXMLInfo.levelMin));
            }
            return;
        }
        else if (iD == 22)
        {
            //跨服 
            if (PlayerGameInfo.GetInst().Data.Level >= activityXMLInfo.levelMin)
            {
                DiKuangWindowManager.GetInstance().OnClickClose(true);
                KuaFuWindowManager.GetInst().Open();
            }
            else
            {
                SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("{0}级开启"), activityXMLInfo.levelMin));
            }
            return;
        }
        else if (iD == 52)
        {
            //返回31154协议给服务器
            Tick.AddDelayCallback(delegate()
            {
                // Runs 0.3 seconds later, after the cellLimitFlyEff call below has flown the cells
                // out; the window may have closed in the meantime, hence the check.
                if (windata == null)
                {
                    return;
                }
                if (fieldBoss == null)
                {
                    fieldBoss = new FieldBoss(windata.fieldBoss);
                    fieldBoss.Init();
                }
                showInstancePanel = ShowInstancePanel.FieldBossPanel;
                initInstancePanel(showInstancePanel);
                backArray = 8;
                fieldBoss.ShowFirstBossInfo();
            }, 0.3f);
            cellLimitFlyEff(true);

            return;
        }
        else if (iD == 20)
        {
            //组队竞技
            FieldFightWindowManager.GetInstance().Open(false);
            return;
        }

        else if (activityXMLInfo.showList == 0)
        {
            //无副本数据
            // 远古试炼入口
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开启，敬请期待"));
            return;
        }
    }

    // 运镖活动进入按钮
    private void EnterYunBiaoWindow(GameObject go)
    {
        // Closes this window, then starts path-finding to the YunBiao NPC only when the table row
        // has navigation entries. The manager is given centerIndex 0 and the current backArray for
        // the return.
        DiKuangWindowManager.GetInstance().OnClickClose(true);
        Table_ActivityInFo tempInfo = TableManager.getXMLActivityVoByID(yunBiaoID);
        if (tempInfo != null)
        {
            if (tempInfo.navigationList == null || tempInfo.navigationList.Count <= 0)
            {
                return;
            }
            YunBiaoWindowManager.GetInstance().StartYunBiaoFindPath(YunBiaoWindowManager.GetInstance().yunBiaoInfo.huoZhanNPCId);
        }
        ActivityWindowManager.GetInstance().centerIndex = 0;
        ActivityWindowManager.GetInstance().backArray = backArray;
    }

    //副本ui时间到显示ui
    private void showInstanceDetail(object obj, ref bool cancelCallBack)
    {
        // Opens the instance detail when the fly-out delay ends. Ids 15 and 56 open the
        // DiXingMiJing layer with the rank button hidden, and 106 closes this window for
        // XuanJiWindow. Every other id opens difficulty select with backArray 1 and gift checking
        // turned back on.
        TDelayInvok.Instance.CancelInvoke("showInstanceDetail");
        if (instDetailSelMod == null || windata == null || instDetailSelMod.gameObject == null)
        {
            return;
        }

        UIEventListener.Get(instDetailSelMod.instanceDicussBtn).onClick = instanceDicussBtnOnClick;

        UIEventListener.Get(instDetailSelMod.instanceRankBtn).onClick = instanceRankBtnOnClick;
        windata.instanceDetailsObj.SetActive(true);

        if (instanceID == 15 || instanceID == 56) // 地下迷境
        {
            windata.instanceShowPanel.SetActive(false);
            windata.leftArrowObjs.SetActive(false);
            windata.rightArrowObjs.SetActive(false);
            showInstancePanel = ShowInstancePanel.DiXingMiJingPanel;
            initInstancePanel(showInstancePanel);
            setDiXingMiJingPanelData(diffcult, instanceID);
            instDetailSelMod.instanceRankBtn.SetActive(false);
            return;
        }
        if (instanceID == 106)
        {
            DiKuangWindowManager.GetInstance().OnClickClose(false);
            XuanJiWindowManager.GetInstance().Open();
            return;
        }

        backArray = 1;
        windata.instanceSelectObj.SetActive(false);
        windata.identificationObjs.SetActive(false);

        // Setting showProfitBool again lets setDiffSelectPanelData jump to the gift panel if a
        // gift for this group is pending.
        showProfitBool = true;
        showInstancePanel = ShowInstancePanel.DiffSelectPanel;
        initInstancePanel(showInstancePanel);
        setDiffSelectPanelData();
    }

    //选择难度界面数据
    private void setDiffSelectPanelData()
    {
        // Loads the activity, its instance group and the group's first instance as defaults, then
        // either diverts to the gift panel or fills the difficulty page. The group needs at least
        // one list holding at least one id, since index 0 is read without checks.
        if (windata == null || instDetailSelMod == null)
        {
            return;
        }
        activityXMLInfo = TableManager.getXMLActivityVoByID(instanceID);
        instGroupInfo = TableManager.getXMLInstanceGroupVoByid(activityXMLInfo.insGroupId);
        groupIDList = instGroupInfo.list[0].list;
        instXmlInfo = TableManager.getXMLInstanceVoByID(groupIDList[0]);

        IconManager.SetIcon(ResourcesReferenceTypeEnum.Activity, instDetailSelMod.activityIcon, activityXMLInfo.canjioniconid);
        int actIconId = int.Parse(activityXMLInfo.hintList);
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Activity, instDetailSelMod.ProduceIcon, actIconId);

        InstanceTempGiftVo giftVo = ActivityTempData.GetInstance().getMsgInstanceGiftVo();
        // A pending gift whose sId is any id of this group opens the gift panel instead, and
        // showProfitBool stays true on that path.
        if (giftVo.sIsGift && showProfitBool)
        {
            for (int i = 0; i < groupIDList.Count; i++)
            {
                if (giftVo.sId == groupIDList[i])
                {
                    showInstancePanel = ShowInstancePanel.ProfitInstancePanel;
                    initInstancePanel(showInstancePanel);
                    showProfitEvent(giftVo);
                    return;
                }
            }
        }
        // Cleared so later refreshes during this visit go straight to the difficulty page.
        showProfitBool = false;
        instDetailSelMod.instTitleLabel.text = activityXMLInfo.nameI18N;

        //显示副本星级。活动表....
        for (int i = 0; i < instDetailSelMod.recommendStar.children.Count; i++)
        {
            // Child i is shown when star is at least i + 1: star 2 with three children shows the
            // first two.
            if (activityXMLInfo.star >= i + 1)
            {
                instDetailSelMod.recommendStar.children[i].gameObject.SetActive(true);
            }
            else
            {
                instDetailSelMod.recommendStar.children[i].gameObject.SetActive(false);
            }
        }

        instDetailSelMod.openTimeLabel.text = string.Format("[b0f5ff]{0}", activityXMLInfo.activityTimeDesI18N);
        instDetailSelMod.playDesLabel.text = string.Format("[b0f5ff]{0}", activityXMLInfo.wanfaDesI18N);
        for (int i = 0; i < instDetailSelMod.difSelectBtnObjs.Length; i++)
        {
            UIEventListener.Get(instDetailSelMod.difSelectBtnObjs[i]).onClick = diffSelectBtnOnClick;
        }

        //引导打开轮盘选择难度提示框
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 27 && instanceID == 11)
        {
            // The guide targets the first difficulty button and calls diffSelectBtnOnClick when
            // followed.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Daily_Lunpan_Easy, instDetailSelMod.difSelectBtnObjs[0], diffSelectBtnOnClick);
        }
    }

    //副本详情界面上右键头像上方副本名字旁的小虫子按钮讨论
    private void instanceDicussBtnOnClick(GameObject go)
    {
        // Opens the discussion window for the selected instance only when that window is not
        // already open and an instance is selected.
        if (!FuBenTaoLunWindowManager.GetInstance().IsOpen && instXmlInfo != null)
        {
            FuBenTaoLunWindowManager.GetInstance().currentFuBenId = instXmlInfo.id;
            FuBenTaoLunWindowManager.GetInstance().Open();
        }
    }

    // 副本详情界面上右键头像上方副本名字旁的小虫子按钮排行
    private void instanceRankBtnOnClick(GameObject go)
    {
        // Before closing this window, saves instanceID, diffcult, backArray and page 2 in
        // ActivityWindowManager; IsFromOtherWindowBack later reads them to rebuild this layer.
        // With no instXmlInfo, instance id 0 is passed to the ranking window.
        if (!RankingWindowManager.GetInstance().IsOpen)
        {
            DiKuangWindowManager.GetInstance().OnClickClose(true);

            int instID = 0;
            if (instXmlInfo != null)
            {
                instID = instXmlInfo.id;
            }
            ActivityWindowManager.GetInstance().instanceID = instanceID;
            ActivityWindowManager.GetInstance().diffcult = diffcult;
            ActivityWindowManager.GetInstance().centerIndex = 2;
            ActivityWindowManager.GetInstance().backArray = backArray;
            RankingWindowManager.GetInstance().Open(RANKING_TAB.RANK_FUBEN, RANKING_CHILD_TAB.FUBEN, instID, FromWindow.ACTIVITY_WINDOW);
        }
    }
    /// <summary>
    /// Instance id of the chosen difficulty; fromOtherBackEvent stores a difficulty index here
    /// instead.
    /// </summary>
    int diffSelectId = 0;

    //选择难度的cell点击
    private void diffSelectBtnOnClick(GameObject go)
    {
        // Maps the button name to a difficulty: the two named buttons give 0 and 1 and any other
        // name gives 2. That index selects from the group's first list, which must hold enough
        // ids. backArray is set to 2 before the prerequisite check, so a blocked choice still
        // leaves state 2.
        if (instGroupInfo == null)
        {
            return;
        }
        backArray = 2;
        if (go.name == "1简单")
        {
            diffSelectId = instGroupInfo.list[0].list[0];
            diffcult = 0;
        }
        else if (go.name == "2困难")
        {
            diffSelectId = instGroupInfo.list[0].list[1];
            diffcult = 1;
        }
        else
        {
            //获取难度ID
            diffSelectId = instGroupInfo.list[0].list[2];
            diffcult = 2;
        }

        //副本是否开启判断
        Table_InstanceInfo instInfo = TableManager.getXMLInstanceVoByID(diffSelectId);
        // 地下迷境没有副本前置
        if (diffcult > 0 && instInfo != null && instInfo.pre_instance != 0)
        {
            // 未完成前置副本 || 玩家缓存副本进度才能扫荡要求未完成时 return
            InstanceTempVo instVo = ActivityTempData.GetInstance().getMsgInstanceVo(activityXMLInfo.insGroupId);
            // Only difficulties above 0 with a non-zero pre_instance are gated. The choice is
            // blocked when there is no group record and no cached progress for the prerequisite,
            // or when the record lists the prerequisite as not complete and the cache agrees. A
            // record without the prerequisite key lets the choice through.
            if (instVo == null && !ActivityTempData.GetInstance().getInstProgress(instInfo.pre_instance))
            {
                SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("请先完成此副本的前置副本【{0}】"), TableManager.getXMLInstanceVoByID(instInfo.pre_instance).name_i18n));
                return;
            }

            if (instVo != null && instVo.fbList.ContainsKey(instInfo.pre_instance) && !instVo.fbList[instInfo.pre_instance].complete)
            {
                bool tempCatch = ActivityTempData.GetInstance().getInstProgress(instInfo.pre_instance);
                if (!tempCatch)
                {
                    SystemMessageManager.GetInst().Msg(string.Format(StringUtil.GetText("请先完成此副本的前置副本【{0}】"), TableManager.getXMLInstanceVoByID(instInfo.pre_instance).name_i18n));
                    return;
                }
            }
        }


        // The chosen instance replaces the group default only after the gate has passed.
        instXmlInfo = instInfo;
        showInstancePanel = ShowInstancePanel.InstanceEnterPanel;
        initInstancePanel(showInstancePanel);
        setInstanceEnterPanelData(diffcult);
    }

    //设置地下迷境的数据
    private void setDiXingMiJingPanelData(int diffcult, int id)
    {
        // Fills the DiXingMiJing layer for the given activity id and sets backArray 6. Stars and
        // rewards are destroyed and rebuilt on each call: one star clone per activity star and one
        // reward per obtainable good of the group's first instance.
        backArray = 6;
        Table_ActivityInFo activityInfo = TableManager.getXMLActivityVoByID(id);
        instGroupInfo = TableManager.getXMLInstanceGroupVoByid(activityInfo.insGroupId);
        groupIDList = instGroupInfo.list[0].list;

        instDetailSelMod.starslist.DestroyChildren();
        instDetailSelMod.dixingRewardList.DestroyChildren();

        instXmlInfo = TableManager.getXMLInstanceVoByID(groupIDList[0]);

        IconManager.SetIcon(ResourcesReferenceTypeEnum.Activity, instDetailSelMod.activityIcon, activityInfo.canjioniconid);
        int actIconId = int.Parse(activityInfo.hintList);
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Activity, instDetailSelMod.ProduceIcon, actIconId);
        //设置副本推荐星星
        GameObject templist = instDetailSelMod.starslist.itemTemplate;
        // Clones the list's template once per star, so star 3 adds three clones; Reposition below
        // lays them out.
        for (int i = 0; i < activityInfo.star; i++)
        {
            GameObject instance = (GameObject)UnityEngine.Object.Instantiate(templist);
            instance.SetActive(true);
            instance.transform.parent = instDetailSelMod.starslist.gameObject.transform;
            instance.transform.localScale = Vector3.one;
        }

        instDetailSelMod.fubenName.text = activityInfo.nameI18N;
        instDetailSelMod.openTime.text = activityInfo.activityTimeDesI18N;
        instDetailSelMod.description.text = activityInfo.wanfaDesI18N;
        instDetailSelMod.numTime.text = activityInfo.timesNum.ToString();
        instDetailSelMod.enterLevel.text = string.Format("[b0f5ff]{0}", activityInfo.levelMin);

        instDetailSelMod.starslist.Reposition();
        List<Instance_GiftGoods> goods = instXmlInfo.obtainable_goods;
        for (int i = 0; i < goods.Count; i++)
        {
            GameObject item = instDetailSelMod.dixingRewardList.AddItemToTable(("0"), -1);
            itemSprite item_sprite = item.GetComponent<itemSprite>();
            ItemInfo its = new ItemInfo(goods[i].modelID);
            its.ItemNum = goods[i].num;
            item_sprite.SetItemInfo(its);
        }
        instDetailSelMod.dixingRewardList.Reposition();

        // The enter button reuses enterInstBtnOnClick, which sends instXmlInfo, here the group's
        // first instance.
        UIEventListener.Get(instDetailSelMod.dixingEnterBtn).onClick = enterInstBtnOnClick;
        UIEventListener.Get(instDetailSelMod.resetBtn).onClick = resetEvent;
        if (instanceID == 56)
        {
            instDetailSelMod.resetBtn.SetActive(false);
        }
        else
        {
            instDetailSelMod.resetBtn.SetActive(false);
        }
    }

    //设置副本进入界面数据
    private void setInstanceEnterPanelData(int diffcult)
    {
        // Fills the entry panel for instXmlInfo. The difficulty only picks the label text, and
        // values outside 0 to 2 leave the label unchanged.
        if (instDetailSelMod == null)
        {
            return;
        }
        switch (diffcult)
        {
            case 0:
                {
                    instDetailSelMod.curDifSelectLabel.text = StringUtil.GetText("[b0f5ff]简单");
                    break;
                }
            case 1:
                {
                    instDetailSelMod.curDifSelectLabel.text = StringUtil.GetText("[b0f5ff]困难");
                    break;
                }
            case 2:
                {
                    instDetailSelMod.curDifSelectLabel.text = StringUtil.GetText("[b0f5ff]地狱");
                    break;
                }
            default:
                break;
        }

        if (instXmlInfo != null)
        {
            Table_InstanceInfo instInfo = instXmlInfo;
            ActivityTempVo tempVo = ActivityTempData.GetInstance().getMsgActivityVo(instanceID);
            InstanceTempVo instVo = ActivityTempData.GetInstance().getMsgInstanceVo(activityXMLInfo.insGroupId);
            List<Instance_GiftGoods> goodes = instInfo.obtainable_goods;//获取这个副本的奖励Items

            instDetailSelMod.recommendNumLabel.text = instXmlInfo.diffInfo.count.ToString();


            if (instXmlInfo.can_sweep == 1)
            {
                instDetailSelMod.SweepBtn.SetActive(true);
            }
            else
            {
                instDetailSelMod.SweepBtn.SetActive(false);
            }

            int enterNum = 0;
            int fullNum = 0;
            // Used entries are the larger of the activity's now and the group's dayIn. For
            // example, now 2 and dayIn 3 give 3; with timesNum 5 the label then shows 2 and the
            // sweep button [2].
            enterNum = tempVo == null ? 0 : tempVo.now;
            if (instVo != null && instVo.dayIn > enterNum)
            {
                enterNum = instVo.dayIn;
            }
            fullNum = activityXMLInfo.timesNum;
            if (fullNum == 0)
            {
                instDetailSelMod.numEnterLabel.text = "[b0f5ff]0";
                if (instDetailSelMod.SweepBtn.activeInHierarchy)
                {
                    instDetailSelMod.SweepBtn.GetComponentInChildren<UILabel>().text = string.Format(StringUtil.GetText("扫荡[{0}]"), Mathf.Max(fullNum - enterNum, 0));
                }
            }
            else
            {
                instDetailSelMod.numEnterLabel.text = string.Format("[b0f5ff]{0}", (fullNum - enterNum > 0) ? (fullNum - enterNum).ToString() : "0");
                if (instDetailSelMod.SweepBtn.activeInHierarchy)
                {
                    instDetailSelMod.SweepBtn.GetComponentInChildren<UILabel>().text = string.Format(StringUtil.GetText("扫荡[{0}]"), Mathf.Max(fullNum - enterNum, 0));
                }
            }

            //进入条件
            if (instXmlInfo.pow_limit > 0)
            {
                NGUITools.SetActiveChildren(instDetailSelMod.powerNeedLabel.gameObject.transform.parent.gameObject, true);
                instDetailSelMod.powerNeedLabel.text = string.Format("[b0f5ff]{0}", instXmlInfo.pow_limit);
            }
            else
            {
                NGUITools.SetActiveChildren(instDetailSelMod.powerNeedLabel.gameObject.transform.parent.gameObject, true);
                instDetailSelMod.powerNeedLabel.text = StringUtil.GetText("[b0f5ff]无", instXmlInfo.pow_limit);
            }
            // A high level limit of 100 or more shows only the low bound: 30 and 100 show 30,
            // while 30 and 60 show 30-60.
            if (instXmlInfo.level_limit_high >= 100)
            {
                instDetailSelMod.levelLimitLabel.text = string.Format("[b0f5ff]{0}", instXmlInfo.level_limit_low);
            }
            else
            {
                instDetailSelMod.levelLimitLabel.text = string.Format("[b0f5ff]{0}-{1}", instXmlInfo.level_limit_low, instXmlInfo.level_limit_high);
            }

            if (instXmlInfo.cost_items.Count > 0)
            {
                instDetailSelMod.specialNoUseObj.SetActive(false);
                instDetailSelMod.specialUseTable.gameObject.SetActive(true);
                instDetailSelMod.specialUseTable.DestroyChildren();
                for (int i = 0; i < instXmlInfo.cost_items.Count; i++)
                {
                    ActivityTempInstanceTempVo_CostItems cost_item = instXmlInfo.cost_items[i];
                    // Only the cost of the next entry is listed: with 3 entries used, the item
                    // whose countEntry is 4 is shown and the loop stops.
                    if (cost_item.countEntry == enterNum + 1)
                    {
                        GameObject item = instDetailSelMod.specialUseTable.AddItemToTable(("now"), -1);
                        itemSprite item_sprite = item.GetComponent<itemSprite>();
                        ItemInfo its = new ItemInfo(cost_item.modelID);
                        its.ItemNum = cost_item.num;
                        item_sprite.SetItemInfo(its);

                        instDetailSelMod.specialUseTable.Reposition();
                        break;
                    }
                }
            }
            else
            {
                instDetailSelMod.specialNoUseObj.SetActive(true);
                instDetailSelMod.specialUseTable.gameObject.SetActive(false);
            }

            instDetailSelMod.rewardTabel.DestroyChildren();
            for (int i = 0; i < goodes.Count; i++)
            {
                GameObject item = instDetailSelMod.rewardTabel.AddItemToTable("0", -1);
                itemSprite item_sprite = item.GetComponent<itemSprite>();
                ItemInfo its = new ItemInfo(goodes[i].modelID);
                its.ItemNum = goodes[i].num;
                item_sprite.SetItemInfo(its);
            }
            instDetailSelMod.rewardTabel.Reposition();
        }

        UIEventListener.Get(instDetailSelMod.SweepBtn).onClick = sweepBtnOnClick;

        //匹配
        if (PlayerGameInfo.GetInst().MatchInstanList.Contains(instXmlInfo.id))
        {
            // An instance already in MatchInstanList starts in the matching state, so the button
            // offers a cancel. In both branches the throttle is reset.
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UISprite>().color = Color.white;
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("取消匹配");
            canClickMatchBtn = false;
            tiemDelayOk = true;
            UIEventListener.Get(instDetailSelMod.teamMatchBtn).onClick = matchTeamEvent;
        }
        else
        {
            canClickMatchBtn = true;
            tiemDelayOk = true;
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UISprite>().color = Color.white;
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("自动匹配");
            UIEventListener.Get(instDetailSelMod.teamMatchBtn).onClick = matchTeamEvent;
        }

        UIEventListener.Get(instDetailSelMod.instanceEnterBtn).onClick = enterInstBtnOnClick;

        //引导进入按钮
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 27 && instanceID == 11)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Daily_Lunpan_Enter, instDetailSelMod.instanceEnterBtn, enterInstBtnOnClick);
        }
    }

    //副本详情界面进入副本
    private void enterInstBtnOnClick(GameObject go)
    {
        // While the task 27 guide is open, the guide closes and fixed instance id 15 is sent
        // instead of the selected one.
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 27)
        {
            YinDaoWindowManager.GetInstance().Close();
            //进入副本
            ActivityWindowManager.GetInstance().Send_24000(15);
            return;
        }

        ActivityWindowManager.GetInstance().Send_24000(instXmlInfo.id);
    }

    //打开扫荡确认面板
    private void sweepBtnOnClick(GameObject go)
    {
        // Opens the sweep confirm (backArray 3) and binds its three buttons. A pending gift for
        // this group replaces the confirm with the gift panel at once.
        sweepOrBack = 1;
        backArray = 3;
        UIEventListener.Get(windata.sureSweepBackBtn).onClick = sendSweepBackOnClick;
        UIEventListener.Get(windata.cancelSweepBackBtn).onClick = closeSweepBackOnClick;
        UIEventListener.Get(windata.closeSweepBackBtn).onClick = closeSweepBackOnClick;
        windata.sweepBackFram.SetActive(true);

        InstanceTempGiftVo giftVo = ActivityTempData.GetInstance().getMsgInstanceGiftVo();
        Table_InstanceInfo tempInfo = instXmlInfo;
        groupIDList = instGroupInfo.list[0].list;
        bool getIsGift = false;
        for (int i = 0; i < groupIDList.Count; i++)
        {
            if (giftVo.sId == groupIDList[i])
            {
                getIsGift = true;
                break;
            }
        }

        if (giftVo.sIsGift && getIsGift)
        {
            instDetailSelMod.fbEnterPanel.SetActive(false);
            windata.sweepBackFram.SetActive(false);
            instDetailSelMod.fbProfitPanel.SetActive(true);
            showProfitEvent(giftVo);
        }
        else
        {
            // A disabled UIButtonScale on the clicked button stops the fill here, after the frame
            // has already been shown.
            if (!go.GetComponent<UIButtonScale>().enabled)
            {
                return;
            }

            windata.rewardListInSweep.DestroyChildren();
            InstanceTempVo instVo = ActivityTempData.GetInstance().getMsgInstanceVo(activityXMLInfo.insGroupId);
            windata.rewardListInSweep.DestroyChildren();
            for (int i = 0; i < tempInfo.obtainable_goods.Count; i++)
            {
                GameObject item = windata.rewardListInSweep.AddItemToTable(i.ToString(), -1);
                Instance_GiftGoods itemsVo = tempInfo.obtainable_goods[i];
                itemSprite item_sprite = item.GetComponent<itemSprite>();
                ItemInfo its = new ItemInfo(itemsVo.modelID);
                its.ItemNum = itemsVo.num;
                item_sprite.SetItemInfo(its);
            }

            windata.usingItem.DestroyChildren();
            // With no progress stored (no record, an empty fbList, or ceng 0), the sweep cost uses
            // the progress unit with progressId 1. Otherwise it uses the unit matching the stored
            // ceng. An fbList without this instance id counts as no progress.
            if (instVo == null || instVo.fbList.Count == 0 || !instVo.fbList.ContainsKey(tempInfo.id) || instVo.fbList[tempInfo.id].ceng == 0)
            {
                for (int i = 0; i < tempInfo.progressUnits.Count; i++)
                {
                    if (tempInfo.progressUnits[i].progressId == 1)
                    {
                        GameObject item = windata.usingItem.AddItemToTable(i.ToString(), -1);
                        Table_InstanceProgressunits progressVo = tempInfo.progressUnits[i];
                        itemSprite item_sprite = item.GetComponent<itemSprite>();
                        ItemInfo its = new ItemInfo(progressVo.itemId);
                        its.ItemNum = progressVo.itemCount;
                        item_sprite.SetItemInfo(its);
                        ProductInfo proInfo = ResourcesManager.GetInst().GetProductInfoByProductId(progressVo.itemId);
                        if (proInfo == null)
                        {
                            windata.sweepPrice.text = "5";
                        }
                        else
                        {
                            // The price is the product price times the item count, for example 20
                            // × 3 = 60; an item without product info shows a fixed 5. When several
                            // units match, the last one's price is what remains.
                            int sweepItemPrice = proInfo.productPrice * progressVo.itemCount;
                            windata.sweepPrice.text = sweepItemPrice.ToString();
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < tempInfo.progressUnits.Count; i++)
                {
                    if (tempInfo.progressUnits[i].progressId == instVo.fbList[tempInfo.id].ceng)
                    {
                        GameObject item = windata.usingItem.AddItemToTable(i.ToString(), -1);
                        Table_InstanceProgressunits progressVo = tempInfo.progressUnits[i];
                        itemSprite item_sprite = item.GetComponent<itemSprite>();
                        ItemInfo its = new ItemInfo(progressVo.itemId);
                        its.ItemNum = progressVo.itemCount;
                        item_sprite.SetItemInfo(its);
                        ProductInfo proInfo = ResourcesManager.GetInst().GetProductInfoByProductId(progressVo.itemId);
                        if (proInfo == null)
                        {
                            windata.sweepPrice.text = "5";
                        }
                        else
                        {
                            int sweepItemPrice = proInfo.productPrice * progressVo.itemCount;
                            windata.sweepPrice.text = sweepItemPrice.ToString();
                        }
                    }
                }
            }
        }
    }

    //关闭确认窗口
    private void closeSweepBackOnClick(GameObject go)
    {
        // Closing the confirm returns to entry state 2.
        backArray = 2;
        windata.sweepBackFram.SetActive(false);
    }

    //扫荡或直接进入副本请求
    private void sendSweepBackOnClick(GameObject go)
    {
        if (windata == null)
        {
            return;
        }
        // Sends sweepOrBack, the group id, the instance id and the inverse of the sweepDropStrip
        // toggle.
        bool tempBool = windata.sweepDropStrip.value;
        ActivityWindowManager.GetInstance().Send_24052(sweepOrBack, activityXMLInfo.insGroupId, instXmlInfo.id, !tempBool);
    }



    //显示副本的状态
    private void initInstancePanel(ShowInstancePanel showInstancePanel)
    {
        // Switches the visible layers for a panel value. It returns early while instDetailSelMod
        // is null, even for the YunBiao, FieldBoss and GuaJi layers that only use windata. Layers
        // a case does not name keep their current state.
        if (instDetailSelMod == null)
        {
            return;
        }
        switch (showInstancePanel)
        {
            case ShowInstancePanel.DiffSelectPanel://选择难度界面
                {
                    instDetailSelMod.instTitleLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    instDetailSelMod.fbDiffSelectPanel.SetActive(true);
                    instDetailSelMod.fbEnterPanel.SetActive(false);
                    instDetailSelMod.fbProfitPanel.SetActive(false);
                    instDetailSelMod.biaotiLabel.SetActive(true);
                    instDetailSelMod.diXingMiJing.SetActive(false);
                    break;
                }
            case ShowInstancePanel.InstanceEnterPanel://进入副本界面
                {
                    instDetailSelMod.instTitleLabel.gameObject.transform.parent.gameObject.SetActive(true);
                    instDetailSelMod.fbDiffSelectPanel.SetActive(false);
                    instDetailSelMod.fbEnterPanel.SetActive(true);
                    instDetailSelMod.fbProfitPanel.SetActive(false);
                    instDetailSelMod.biaotiLabel.SetActive(true);
                    instDetailSelMod.diXingMiJing.SetActive(false);
                    break;
                }
            case ShowInstancePanel.ProfitInstancePanel://领取收益界面
                {
                    instDetailSelMod.instTitleLabel.gameObject.transform.parent.gameObject.SetActive(false);
                    instDetailSelMod.fbDiffSelectPanel.SetActive(false);
                    instDetailSelMod.fbEnterPanel.SetActive(false);
                    instDetailSelMod.biaotiLabel.SetActive(false);
                    instDetailSelMod.fbProfitPanel.SetActive(true);
                    instDetailSelMod.diXingMiJing.SetActive(false);
                    break;
                }
            // Unlike the other detail cases, this one leaves the title row as it was.
            case ShowInstancePanel.DiXingMiJingPanel://地下迷境
                {
                    instDetailSelMod.fbDiffSelectPanel.SetActive(false);
                    instDetailSelMod.fbEnterPanel.SetActive(false);
                    instDetailSelMod.fbProfitPanel.SetActive(false);
                    instDetailSelMod.biaotiLabel.SetActive(true);
                    instDetailSelMod.diXingMiJing.SetActive(true);
                    break;
                }
            case ShowInstancePanel.YunBiaoPanel:
                {
                    windata.instanceShowPanel.SetActive(false);
                    windata.yunBiao.yunBiaoSelfObj.SetActive(true);
                    windata.instanceDetailsObj.SetActive(false);
                    break;
                }
            case ShowInstancePanel.ActivityShowPanel:
                {
                    windata.instanceShowPanel.SetActive(true);
                    windata.yunBiao.yunBiaoSelfObj.SetActive(false);
                    windata.instanceDetailsObj.SetActive(false);
                    windata.fieldBoss.fieldBossSelfObj.SetActive(false);
                    windata.guajiInfo.selfObjs.SetActive(false);
                    break;
                }
            case ShowInstancePanel.FieldBossPanel:
                {
                    windata.instanceShowPanel.SetActive(false);
                    windata.instanceDetailsObj.SetActive(false);
                    windata.fieldBoss.fieldBossSelfObj.SetActive(true);
                    break;
                }
            case ShowInstancePanel.GuaJiPanel:
                {
                    windata.instanceShowPanel.SetActive(false);
                    windata.instanceDetailsObj.SetActive(false);
                    windata.guajiInfo.selfObjs.SetActive(true);
                    break;
                }
            default:
                break;
        }
    }

    //包包界面
    private void showProfitEvent(InstanceTempGiftVo giftVo)
    {
        // Shows the gift panel (backArray 4) only while a gift is pending. The fixed rewards start
        // hidden; their labels get sCopper, sDq, and sExp divided by 10000 with V appended. The
        // title animation starts after 0.6 seconds.
        if (!giftVo.sIsGift)
        {
            return;
        }
        backArray = 4;
        instDetailSelMod.profitRewardList.DestroyChildren();
        instDetailSelMod.pfofitTitle.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            instDetailSelMod.fixedReward[i].SetActive(false);
        }
        instDetailSelMod.fixedReward[0].transform.FindChild("Label").GetComponent<UILabel>().text = giftVo.sCopper.ToString();
        instDetailSelMod.fixedReward[1].transform.FindChild("Label").GetComponent<UILabel>().text = giftVo.sDq.ToString();
        instDetailSelMod.fixedReward[2].transform.FindChild("Label").GetComponent<UILabel>().text = (giftVo.sExp / 10000).ToString() + "V";

        UIEventListener.Get(instDetailSelMod.getProfitBtn).onClick = getProfitBtnEvent;

        TDelayInvok.Instance.Invoke("starProfitTitleAni", starProfitTitleAni, 0.6f);
        // The get button is set to alpha 0 and then fades in to full over 0.6 seconds, in step
        // with the title delay.
        TweenAlpha.Begin(instDetailSelMod.getProfitBtn, 0, 0);
        TweenAlpha.Begin(instDetailSelMod.getProfitBtn, 0.6f, 1);
    }

    //入场动画
    public void oneByoneAnimShow()
    {
        // Schedules one call per reward, the three fixed rewards plus each item of sItemList, with
        // call i after (i + 1) × 0.2 seconds. With two items that is five calls, from 0.2 to 1.0
        // seconds.
        instDetailSelMod.profitRewardList.DestroyChildren();
        for (int i = 0; i < ActivityTempData.GetInstance().getMsgInstanceGiftVo().sItemList.Count + 3; i++)
        {
            // Each call gets its own key, DelayFly plus the index, so the calls can be cancelled
            // one by one.
            TDelayInvok.Instance.Invoke("DelayFly" + i, showThreeItem, ((float)(i + 1)) * 0.2f, i);
        }
    }

    //设置包包界面
    void showThreeItem(object obj, ref bool cancelCallBack)
    {
        // Index 0 to 2 shows a fixed reward: item models 40, 41 and 39, holding sCopper, sDq and
        // sExp. Index 3 and above adds sItemList[index - 3] to the list. Each reward shown pops
        // from double size to normal over 0.15 seconds.
        if (instDetailSelMod == null || obj == null)
        {
            return;
        }
        int index = (int)obj;
        TDelayInvok.Instance.CancelInvoke("DelayFly" + index);
        InstanceTempGiftVo giftVo = ActivityTempData.GetInstance().getMsgInstanceGiftVo();
        if (index < 3 && instDetailSelMod.fixedReward.Length >= index)
        {
            instDetailSelMod.fixedReward[index].SetActive(true);
            switch (index)
            {
                case 0:
                    {
                        itemSprite item_sprite = instDetailSelMod.fixedReward[0].GetComponent<itemSprite>();
                        ItemInfo its = new ItemInfo(40);
                        its.ItemNum = giftVo.sCopper;
                        item_sprite.SetItemInfo(its);
                        break;
                    }
                case 1:
                    {
                        itemSprite item_sprite = instDetailSelMod.fixedReward[1].GetComponent<itemSprite>();
                        ItemInfo its = new ItemInfo(41);
                        its.ItemNum = giftVo.sDq;
                        item_sprite.SetItemInfo(its);
                        break;
                    }
                case 2:
                    {
                        itemSprite item_sprite = instDetailSelMod.fixedReward[2].GetComponent<itemSprite>();
                        ItemInfo its = new ItemInfo(39);
                        its.ItemNum = giftVo.sExp;
                        item_sprite.SetItemInfo(its);
                        break;
                    }
                default:
                    break;
            }
            instDetailSelMod.fixedReward[index].transform.localScale = new Vector3(2f, 2f, 1f);
            TweenScale.Begin(instDetailSelMod.fixedReward[index], 0.15f, Vector3.one);
        }
        if (index >= 3)
        {
            GameObject item = instDetailSelMod.profitRewardList.AddItemToTable(index.ToString(), -1);
            itemSprite item_sprite = item.GetComponent<itemSprite>();
            ItemInfo its = giftVo.sItemList[index - 3].itemInfo;
            item_sprite.SetItemInfo(its);
            item.transform.localScale = new Vector3(2f, 2f, 1f);
            TweenScale.Begin(item, 0.15f, Vector3.one);
        }
    }

    //标题飞入
    void starProfitTitleAni(object obj, ref bool cancelCallBack)
    {
        // Pops the title from 5.6 times its size to normal in 0.15 seconds; the tween's end
        // callback starts oneByoneAnimShow.
        TDelayInvok.Instance.CancelInvoke("starProfitTitleAni");
        if (instDetailSelMod == null)
        {
            return;
        }
        instDetailSelMod.pfofitTitle.transform.localScale = new Vector3(5.6f, 5.6f, 1f);
        instDetailSelMod.pfofitTitle.SetActive(true);
        TweenScale.Begin(instDetailSelMod.pfofitTitle, 0.15f, Vector3.one).callback = oneByoneAnimShow;
    }

    // 点击领取福利按钮发送领取请求
    private void getProfitBtnEvent(GameObject go)
    {
        // Asks the server to claim the gift; the panel itself is not changed here.
        ActivityWindowManager.GetInstance().Send_24053(1);
    }


    /// <summary>
    /// A team member who is not the leader gets a message and nothing is sent. When not matching,
    /// an instance with auto_match 1 sends a match request; when matching, a cancel is sent.
    /// Clearing tiemDelayOk after the first send stops the second branch from firing in the same
    /// click. The two-second timer restarts on every click.
    /// </summary>
    private void matchTeamEvent(GameObject go)
    {

        if (TeamManager.isInteam)
        {
            if (!TeamManager.teamMemberList[ActorsManager.Instance.SelfPawn.ActorId].m_playerIsTeamLeader)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("您不是队长"));
                return;
            }
        }
        //队长
        if (canClickMatchBtn && instXmlInfo.auto_match == 1 && tiemDelayOk)
        {
            ActivityWindowManager.GetInstance().Send_MatchTeam_24100(instXmlInfo.id);
            tiemDelayOk = false;
        }
        if (!canClickMatchBtn && tiemDelayOk)
        {
            ActivityWindowManager.GetInstance().Send_CancelMatchTeam_24103(instXmlInfo.id);
            tiemDelayOk = false;
        }
        //延时2S 可以再按下一次
        TDelayInvok.Instance.Invoke("recoveryPanel", recoveryPanel, 2f);
    }


    //	置灰按钮
    public void greyMatchTeamBtn(bool flag)
    {
        // Greys the button, sets the cancel or match label according to flag, and updates
        // canClickMatchBtn to match. It then restarts the two-second timer, after which
        // recoveryPanel turns the button white again.
        if (windata == null)
        {
            return;
        }
        if (flag && instDetailSelMod && instDetailSelMod.teamMatchBtn.activeSelf)
        {
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UISprite>().color = Color.grey;
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("取消匹配");
            canClickMatchBtn = false;
        }
        if (!flag && instDetailSelMod && instDetailSelMod.teamMatchBtn.activeSelf)
        {
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UISprite>().color = Color.grey;
            instDetailSelMod.teamMatchBtn.GetComponentInChildren<UILabel>().text = StringUtil.GetText("自动匹配");
            canClickMatchBtn = true;
        }
        TDelayInvok.Instance.CancelInvoke("recoveryPanel");
        //延时2S 可以再按下一次
        TDelayInvok.Instance.Invoke("recoveryPanel", recoveryPanel, 2f);
    }

    /// <summary>
    /// Lets the match button send again and turns it white; the label is left unchanged.
    /// </summary>
    void recoveryPanel(object obj, ref bool cancelCallBack)
    {
        TDelayInvok.Instance.CancelInvoke("recoveryPanel");
        if (instDetailSelMod == null)
        {
            return;
        }
        if (instDetailSelMod != null && instDetailSelMod.teamMatchBtn != null)
        {
            UISprite tempSprite = instDetailSelMod.teamMatchBtn.GetComponentInChildren<UISprite>();
            tiemDelayOk = true;
            if (tempSprite != null)
            {
                tempSprite.color = Color.white;
            }
        }
    }


    //活动item飞行设置 p 为true是再置中飞,false为退出window飞
    private void cellFlyEff(bool p)
    {
        // When true, every cell tweens in 0.3 seconds to a random point around (60, 18): 350 to
        // 400 away on x and 400 to 450 away on y, each with a random sign. For example, 370 with
        // sign +1 and 420 with sign -1 give (430, -402).
        if (windata == null)
        {
            return;
        }
        if (p)
        {// 选择居中的副本，飞行其他副本到屏幕外围
            for (int i = 0; i < windata.cellFlyObjs.Length; i++)
            {
                Vector3 targetV = new Vector3(60, 18, 0);
                float tempY = UnityEngine.Random.Range(350f, 400f);
                float tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                targetV = new Vector3(targetV.x + tempY * tempDir, targetV.y, 0);
                tempY = UnityEngine.Random.Range(400f, 450f);
                tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                targetV = new Vector3(targetV.x, targetV.y + tempY * tempDir, 0);
                TweenPosition.Begin(windata.cellFlyObjs[i], 0.3f, targetV);
            }
        }
        else //回到window，飞行其他副本从目标点回到原位
        {
            // When false, after a return from another window with no tween yet on the first cell,
            // each cell is placed at such a random point and tweened back to where it was, and
            // isFromOtherWindow is cleared. Otherwise each cell's existing tween plays in reverse,
            // which needs a TweenPosition on every cell.
            if (ActivityWindowManager.GetInstance().isFromOtherWindow && windata.cellFlyObjs[0].GetComponent<TweenPosition>() == null)
            {// 正好居中选中，释放动效
                for (int i = 0; i < windata.cellFlyObjs.Length; i++)
                {
                    var originalPosition = windata.cellFlyObjs[i].transform.localPosition;
                    Vector3 targetV = new Vector3(60, 18, 0);
                    float tempY = UnityEngine.Random.Range(350f, 400f);
                    float tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                    targetV = new Vector3(targetV.x + tempY * tempDir, targetV.y, 0);
                    tempY = UnityEngine.Random.Range(400f, 450f);
                    tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                    targetV = new Vector3(targetV.x, targetV.y + tempY * tempDir, 0);

                    windata.cellFlyObjs[i].transform.localPosition = targetV;
                    TweenPosition.Begin(windata.cellFlyObjs[i], 0.3f, originalPosition);
                }
                ActivityWindowManager.GetInstance().isFromOtherWindow = false;
            }
            else
            {
                for (int i = 0; i < windata.cellFlyObjs.Length; i++)
                {
                    windata.cellFlyObjs[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
    }


    //势力战活动
    private void cellLimitFlyEff(bool p)
    {
        // Same flight as cellFlyEff, applied to the limited-activity cells in cellFlyObjslimitAct.
        if (windata == null)
        {
            return;
        }
        if (p)
        {
            for (int i = 0; i < windata.cellFlyObjslimitAct.Length; i++)
            {
                Vector3 targetV = new Vector3(60, 18, 0);
                float tempY = UnityEngine.Random.Range(350f, 400f);
                float tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                targetV = new Vector3(targetV.x + tempY * tempDir, targetV.y, 0);
                tempY = UnityEngine.Random.Range(400f, 450f);
                tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                targetV = new Vector3(targetV.x, targetV.y + tempY * tempDir, 0);
                TweenPosition.Begin(windata.cellFlyObjslimitAct[i], 0.3f, targetV);
            }
        }
        else
        {
            if (ActivityWindowManager.GetInstance().isFromOtherWindow && windata.cellFlyObjslimitAct[0].GetComponent<TweenPosition>() == null)
            {// 正好居中选中，释放动效
                for (int i = 0; i < windata.cellFlyObjslimitAct.Length; i++)
                {
                    var originalPosition = windata.cellFlyObjslimitAct[i].transform.localPosition;
                    Vector3 targetV = new Vector3(60, 18, 0);
                    float tempY = UnityEngine.Random.Range(350f, 400f);
                    float tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                    targetV = new Vector3(targetV.x + tempY * tempDir, targetV.y, 0);
                    tempY = UnityEngine.Random.Range(400f, 450f);
                    tempDir = UnityEngine.Random.Range(-1f, 1f) > 0 ? 1 : -1;
                    targetV = new Vector3(targetV.x, targetV.y + tempY * tempDir, 0);

                    windata.cellFlyObjslimitAct[i].transform.localPosition = targetV;
                    TweenPosition.Begin(windata.cellFlyObjslimitAct[i], 0.3f, originalPosition);
                }
                ActivityWindowManager.GetInstance().isFromOtherWindow = false;
            }
            else
            {
                for (int i = 0; i < windata.cellFlyObjslimitAct.Length; i++)
                {
                    windata.cellFlyObjslimitAct[i].GetComponent<TweenPosition>().PlayReverse();
                }
            }
        }
    }


    /// <summary>
    /// Drops the view references and cancels the match timer; the delayed callbacks scheduled
    /// earlier check these references and return when they are null.
    /// </summary>
    public override void Clean()
    {
        base.Clean();
        windata = null;
        instDetailSelMod = null;
        TDelayInvok.Instance.CancelInvoke("recoveryPanel");
    }

    //打开轮盘引导
    private void OpenLunPanGuide()
    {
        // Clears onFinished so later centrings do not reopen the guide, then points the guide at
        // instance cell 1 and routes its click to instancesObjOnClick.
        if (windata != null)
        {
            //需等待居中动画执行完成之后才弹出
            windata.activityCenterOn.onFinished = null;

            if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 27)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Daily_Lunpan, windata.instancesObjs[1], instancesObjOnClick);
            }
        }
    }

    //开启地下迷窟的引导
    private void OpenDieHoleGuide()
    {
        // Guide chain for task 10107: instance cell 7 first, then dixingEnterBtn through
        // OnFinishOpenDieHoleGuide, then task delivery in OnFinishEnterDieHoleGuide.
        // needShowGuaJiGuide is set on the guide manager when the first step opens.
        if (windata == null)
        {
            return;
        }

        //需等待居中动画执行完成之后才弹出
        windata.activityCenterOn.onFinished = null;

        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 10107)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DIE_HOLE__OPEN_PANEL, windata.instancesObjs[7], null, OnFinishOpenDieHoleGuide);

            //打开引导界面上的功能引导状态
            YinDaoWindowManager.GetInstance().needShowGuaJiGuide = true;
        }
    }

    //完成点击地下迷窟引导
    private void OnFinishOpenDieHoleGuide()
    {
        //要确保当前任务是地下迷窟
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10107 && instDetailSelMod != null)
        {
            // Continues the chain only while the task is still 10107 and the detail panel exists.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DIE_HOLE__ENTER, instDetailSelMod.dixingEnterBtn, null, OnFinishEnterDieHoleGuide);
        }
    }

    //完成地下迷窟进入副本引导
    private void OnFinishEnterDieHoleGuide()
    {
        //完成任务
        DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);

        // Delivers the current task first, then closes this guide step.
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DIE_HOLE__ENTER);
    }

    //开启元素试炼的引导
    private void OpenYuanSuShiLianGuide()
    {
        //需等待居中动画执行完成之后才弹出
        windata.activityCenterOn.onFinished = null;

        // Guide chain for task 12022: instance cell 4 first, then dixingEnterBtn through
        // ShowYuanSuChallengeOpponentGuide, then task delivery in OnFinishYuanSuShiLianGuide.
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 12022)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.YUAN_SU_SHI_LIAN__OPEN_PANEL, windata.instancesObjs[4], null, ShowYuanSuChallengeOpponentGuide);
        }
    }

    //完成点击元素试炼引导
    private void ShowYuanSuChallengeOpponentGuide()
    {
        if (instDetailSelMod != null)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.YUAN_SU_SHI_LIAN__CHALLENGE_OPPONENT, instDetailSelMod.dixingEnterBtn, null, OnFinishYuanSuShiLianGuide);
        }
    }

    //完成元素试炼进入副本引导
    private void OnFinishYuanSuShiLianGuide()
    {
        //完成任务
        DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);

        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.YUAN_SU_SHI_LIAN__CHALLENGE_OPPONENT);
    }

    /// <summary>
    /// Scroll view found on the first drag and reused for later ones.
    /// </summary>
    private UIScrollView sv = null;
    // activity cell drag
    private void activityCellDrag(GameObject go, Vector2 delta)
    {
        // Forwards a cell drag to the nearest UIScrollView above the cell, so dragging on a cell
        // scrolls the pages.
        if (sv == null)
        {
            sv = NGUITools.FindInParents<UIScrollView>(go.transform);
        }
        sv.Drag();
    }
    #endregion
}
