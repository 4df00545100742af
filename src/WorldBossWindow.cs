/*
 * Drives the world boss window through three views: an entry panel with open times, rewards and a
 * countdown; a main panel with the boss HP bar, player stats, blessing purchase and damage
 * rankings; and an end-of-event reward panel. WorldBossWindowManager pushes data in through the
 * callbacks wired in AddListenerEvent, and the window sends button actions back to it. Three
 * repeating timers on the shared TDelayInvok instance are keyed by name: the entry countdown, the
 * event-end countdown, and a five-second rank-list poll. Close cancels all three by those names.
 * Init must assign windowData and _windowManager before listeners are wired, because
 * AddListenerEvent dereferences both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
/// <summary>
/// 世界BOSS界面控制类.
/// </summary>
public class WorldBossWindow : UIWindow
{
    /// <summary>
    /// Assigned in Init by a direct cast, so passing any other Window type throws there.
    /// </summary>
    public WorldBossWindowData windowData;

    private WorldBossWindowManager _windowManager;
    /// <summary>
    /// These three fields cache the open-time texts. They are filled once, on the first
    /// ShowEnterWorldBossPanel call, from the ';'-separated activity description, and reused after
    /// that.
    /// </summary>
    private string _openTime1;
    private string _openTime2;
    private string _openTime3;
    /// <summary>
    /// Item ids shown, in this order, in the entry panel's reward table. Each one is rendered with
    /// a count of 1.
    /// </summary>
    private List<int> rewards = new List<int>
    {
        80101,
        80108,
        80109,
        80099,
        3101
    };

    #region 报名界面

    /// <summary>
    /// Seconds left in the entry-phase countdown. It is decremented once per tick by
    /// OnEventOpenCountDown.
    /// </summary>
    private int _eventOpenCountDownSeconds;
    private TDelayInvok m_cInvok;

    #endregion

    #region 游戏进行界面

    /// <summary>
    /// Seconds left in the event-phase countdown. It is decremented once per tick by
    /// OnEventEndCountDown and is not clamped at zero.
    /// </summary>
    private int _countDownSeconds;
    /// <summary>
    /// Chooses which label text OnEventEndCountDown writes: remaining time while true, the
    /// upcoming-start text while false.
    /// </summary>
    private bool _isBossLiving;

    #endregion

    /// <summary>
    /// Set when end-of-event info arrives, then read by the multiple-reward claim button.
    /// </summary>
    private WorldBossEndRewardInfo _worldBossEndRewardInfo;

    public WorldBossWindow()
    {
        // The invoker is taken here rather than in Init, so the timer cancellations in Close
        // always have an instance to call.
        m_cInvok = TDelayInvok.Instance;
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();

        UIEventListener.Get(windowData.worldBossEnterPanel.openWorldBossButton).onClick += OnEnterWorldBossMainPanel;
        UIEventListener.Get(windowData.worldBossEnterPanel.closeButton).onClick += OnClose;
        UIEventListener.Get(windowData.worldBossEnterPanel.topRightCloseButton).onClick += OnClose;
        UIEventListener.Get(windowData.worldBossEnterPanel.returnButton).onClick += OnReturn;

        UIEventListener.Get(windowData.playerDataPanel.purchaseButton).onClick += OnPurchaseStrengthenAttackBlessing;
        UIEventListener.Get(windowData.playerDataPanel.playerDataOrRankListSwitchComponent.gameObject).onClick += OnSwitchPlayerDataOrRankListPanel;
        UIEventListener.Get(windowData.worldBossHpBar.hpBarBackground).onClick += OnShowHideTopFiveSign;

        UIEventListener.Get(windowData.worldBossOverRewardPanel.claimMultiplesRewardButton).onClick += OnShowClaimMultiplesRewardConfirmPanel;
        UIEventListener.Get(windowData.worldBossOverRewardPanel.closeButton).onClick += OnCloseRewardPanel;

        // Manager callbacks are set with plain assignment, which replaces any callback held
        // before. The manager drives every view change and data refresh through them.
        _windowManager.SetBossNameCallBack = SetBossName;
        _windowManager.UpdateBossHpCallBack = UpdateBossHp;
        _windowManager.SetEventEndCountDownTimeCallBack = setEventEndCountDownTime;
        _windowManager.UpdateTopFiveRankListCallBack = UpdateTopFiveRankingList;
        _windowManager.UpdatePlayerHurtRankListCallBack = UpdatePlayerHurtRankingList;
        _windowManager.UpdatePlayerHurtInfoCallBack = UpdatePlayerHurtInfo;
        _windowManager.UpdateBlessingInfoCallBack = UpdateBlessingInfo;
        _windowManager.ShowEnterWorldBossPanelCallBack = ShowEnterWorldBossPanel;
        _windowManager.ShowOpenedPanelCallBack = ShowOpenedPanel;
        _windowManager.ShowWorldBossLiveingPanelCallBack = ShowWorldBossLivingMainPanel;
        _windowManager.ShowWorldBossEndRewardInfoCallBack = UpdateWorldBossEndRewardInfo;
    }

    #region 关闭
    private void OnReturn(GameObject go)
    {
        // Closes the window and manager first, then may reopen the limited-activity window with
        // instanceID 1, depending on the manager flag.
        OnClose(null);
        if (WorldBossWindowManager.GetInstance().IsOpenActivityWindowOnClickReturnButton)
        {
            ActivityWindowManager.GetInstance().instanceID = 1;
            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.LimitAct);
        }
    }

    private void OnShowHideTopFiveSign(GameObject go)
    {
        // Flips the top-five sign's visibility each time the HP bar background is clicked.
        if (windowData.topFivePlayersPanel.openPlayerRankingListSign.activeSelf)
        {
            windowData.topFivePlayersPanel.openPlayerRankingListSign.SetActive(false);
        }
        else
        {
            windowData.topFivePlayersPanel.openPlayerRankingListSign.SetActive(true);
        }
    }

    private void OnCloseRewardPanel(GameObject go)
    {
        OnClose(go);
        // Leaves the boss scene only when the current map id equals 46; on any other map, closing
        // the reward panel just closes the window.
        if (TableManager.curMap.mID == 46)
        {
            _windowManager.LeaveWorldBossScene();
        }
    }
    #endregion

    #region 重写基类

    public override void Close(bool byuser)
    {
        // Stops all three named timers before the base close, so no tick writes to a closed
        // window.
        StopUpdatePlayerHurtRankingList();
        m_cInvok.CancelInvoke("OnEventOpenCountDown");
        m_cInvok.CancelInvoke("OnEventEndCountDown");
        base.Close(byuser);
    }
    public override void Init(Window data)
    {
        windowData = (WorldBossWindowData)data;
        _windowManager = WorldBossWindowManager.GetInstance();
        base.Init();

        // Clears any leftover rows in the nearby-rank table, so GetComponentListBy starts from an
        // empty table.
        windowData.rankListOfNearPlayerRankPanel.rankingList.DestroyChildren();
    }

    #endregion

    #region 暴露给WindowManager的方法

    private void OnEnterWorldBossMainPanel(GameObject go)
    {
        // Asks the manager to enter the boss event, then closes this window through the same path
        // as the close buttons.
        _windowManager.SendEnterWorldBoss();
        OnClose(null);
    }

    private void OnClose(GameObject go)
    {
        // Closes the manager first and the window second; Close(true) passes true as the by-user
        // flag.
        _windowManager.Close();
        Close(true);
    }

    private void OnPurchaseStrengthenAttackBlessing(GameObject go)  // 购买强化攻击加成的buff
    {
        _windowManager.PurchaseStrengthenAttackBlessing();
    }

    private void OnSwitchPlayerDataOrRankListPanel(GameObject go)
    {
        // A true switch value shows player data and stops the rank poll. A false value shows the
        // nearby rank list and starts polling it.
        if (windowData.playerDataPanel.playerDataOrRankListSwitchComponent.value == true)
        {
            windowData.playerDataPanel.panelContainer.SetActive(true);
            windowData.rankListOfNearPlayerRankPanel.panelContainer.SetActive(false);
            StopUpdatePlayerHurtRankingList();
        }
        else
        {
            windowData.playerDataPanel.panelContainer.SetActive(false);
            windowData.rankListOfNearPlayerRankPanel.panelContainer.SetActive(true);
            StartUpdatePlayerHurtRankingList();
        }
    }

    private void OnShowClaimMultiplesRewardConfirmPanel(GameObject go)
    {
        // Clicks do nothing unless a free multiple-reward claim is available. Otherwise a confirm
        // dialog with an empty title opens, and its answer goes to OnClaimMultiplesReward.
        if(_worldBossEndRewardInfo.isFreeClaimMultiplesReward)
        {
            string title = string.Empty;
            string content = StringUtil.GetText("每日只可领取一次五倍奖励，是否领取？");
            ConfirmWindowManager.GetInstance.Show(title, content, OnClaimMultiplesReward, null, null, false);
        }
    }

    private void OnClaimMultiplesReward(bool state, object data)
    {
        // Returns quietly if the window or its reward panel is already gone when the confirm
        // dialog answers.
        if (_windowManager == null || windowData == null || windowData.worldBossOverRewardPanel == null || windowData.worldBossOverRewardPanel.claimedMultiplesRewardSign == null)
        {
            return;
        }
        // Only a confirmed answer claims; the claimed sign is then shown at once, without waiting
        // for new data.
        if (state)
        {
            _windowManager.ClaimMultiplesReward();
            windowData.worldBossOverRewardPanel.claimedMultiplesRewardSign.SetActive(true);
        }
    }

    private void ShowEnterWorldBossPanel(WorldBossInfo worldBossEventInfo)
    {
        windowData.worldBossOverRewardPanel.panelContainer.SetActive(false);
        windowData.mainPanelBossDataPanel.SetActive(false);
        windowData.mainPanelPlayerDataPanel.SetActive(false);

        windowData.worldBossEnterPanel.panelContainer.SetActive(true);
        // In the closed state only the close button shows, centered at the origin. In any other
        // state the close button sits at x = -200 and the enter button at x = 200, both keeping
        // the close button's current y and z.
        if (worldBossEventInfo.state.Equals(WorldBossInfo.EventState.CLOSSED))
        {
            windowData.worldBossEnterPanel.openWorldBossButton.SetActive(false);
            windowData.worldBossEnterPanel.closeButton.SetActive(true);
            windowData.worldBossEnterPanel.closeButton.transform.localPosition = Vector3.zero;
        }
        else
        {
            windowData.worldBossEnterPanel.openWorldBossButton.SetActive(true);
            windowData.worldBossEnterPanel.closeButton.SetActive(true);
            Vector3 tempPos = windowData.worldBossEnterPanel.closeButton.transform.localPosition;
            tempPos.x = -200;
            windowData.worldBossEnterPanel.closeButton.transform.localPosition = tempPos;
            tempPos.x = 200;
            windowData.worldBossEnterPanel.openWorldBossButton.transform.localPosition = tempPos;
        }

        // Fills the cache only once. The description must split into at least three parts, or the
        // index reads below throw.
        if(_openTime1 == null)
        {
            Table_ActivityInFo worldBossTableInfo = TableManager.getXMLActivityVoByID(16); // 16 - 世界BOSS
            string text = worldBossTableInfo.activityTimeDesI18N;
            string[] times = text.Split(';');
            _openTime1 = times[0];
            _openTime2 = times[1];
            _openTime3 = times[2];
        }
        
        // Plain texts are written first, so a highlight left from an earlier call is cleared
        // before the current slot is marked.
        windowData.worldBossEnterPanel.openTime1.text = _openTime1;
        windowData.worldBossEnterPanel.openTime2.text = _openTime2;
        windowData.worldBossEnterPanel.openTime3.text = _openTime3;

        // Prefixes the current open slot (1 to 3) with a color tag. Any other index highlights no
        // slot.
        switch (worldBossEventInfo.openTimeIndex)
        {
            case 1:
                windowData.worldBossEnterPanel.openTime1.text = string.Format("[ff4242]{0}", _openTime1);
                break;
            case 2:
                windowData.worldBossEnterPanel.openTime2.text = string.Format("[ff4242]{0}", _openTime2);
                break;
            case 3:
                windowData.worldBossEnterPanel.openTime3.text = string.Format("[ff4242]{0}", _openTime3);
                break;
        }

        if (worldBossEventInfo.isBossKilled)
        {
            windowData.worldBossEnterPanel.killedLabel.gameObject.SetActive(true);
        }
        else
        {
            windowData.worldBossEnterPanel.killedLabel.gameObject.SetActive(false);
        }

        // The table is cleared before refilling, so repeated calls don't pile up duplicate reward
        // icons.
        windowData.worldBossEnterPanel.rewardsTable.DestroyChildren(true);
        for (int i = 0; i < rewards.Count; ++i)
        {
            int rewardId = rewards[i];
            GameObject go = windowData.worldBossEnterPanel.rewardsTable.AddItemToTable(rewardId.ToString());
            SetItemInfo(go, rewardId);
        }

        // Only the OPENED state runs the entry countdown. The incoming time is in milliseconds and
        // integer division truncates, so 65500 gives 65 seconds.
        if (worldBossEventInfo.state.Equals(WorldBossInfo.EventState.OPENED))
        {
            windowData.worldBossEnterPanel.eventOpenCountDownLabel.gameObject.SetActive(true);
            _eventOpenCountDownSeconds = (int)worldBossEventInfo.countDownTime/1000;
            // Cancel before InvokeRepeating, so reopening the panel never leaves two timers
            // running under the same name.
            m_cInvok.CancelInvoke("OnEventOpenCountDown");
            m_cInvok.InvokeRepeating("OnEventOpenCountDown", OnEventOpenCountDown, 0, 1.0f);
        }
        else
        {
            windowData.worldBossEnterPanel.eventOpenCountDownLabel.gameObject.SetActive(false);
        }
    }

    private void ShowOpenedPanel()  // 信息申请成功，并设定为开启状态
    {
        windowData.worldBossEnterPanel.panelContainer.SetActive(false);
        windowData.worldBossOverRewardPanel.panelContainer.SetActive(false);

        windowData.mainPanelBossDataPanel.SetActive(false);
        windowData.mainPanelPlayerDataPanel.SetActive(true);
        // Resets the switch to the player-data side. Setting the value directly doesn't run
        // OnSwitchPlayerDataOrRankListPanel, which is bound to clicks.
        windowData.playerDataPanel.playerDataOrRankListSwitchComponent.value = true;
    }

    private void ShowWorldBossLivingMainPanel()
    {
        windowData.worldBossEnterPanel.panelContainer.SetActive(false);
        windowData.worldBossOverRewardPanel.panelContainer.SetActive(false);

        windowData.mainPanelBossDataPanel.SetActive(true);
        windowData.mainPanelPlayerDataPanel.SetActive(true);

        // Resets the switch only when the rank list isn't showing, so a player who is already
        // viewing rankings keeps that view.
        if (!windowData.rankListOfNearPlayerRankPanel.panelContainer.activeSelf)
        {
            windowData.playerDataPanel.playerDataOrRankListSwitchComponent.value = true;
        }
    }
    #endregion

    #region 倒计时（报名阶段）
    private void OnEventOpenCountDown(object obj, ref bool cancelCallBack)
    {
        // Stops the timer by itself once the window, its label or the manager is gone, or once the
        // manager reports it isn't open.
        if (windowData == null 
            || windowData.worldBossEnterPanel == null 
            || windowData.worldBossEnterPanel.eventOpenCountDownLabel == null 
            || _windowManager == null 
            || _windowManager.IsOpen == false)
        {
            m_cInvok.CancelInvoke("OnEventOpenCountDown");
            return;
        }

        _eventOpenCountDownSeconds--;

        // Counts down one second per tick. Starting from 3, the label shows 2, then 1, and on the
        // next tick it is hidden and the timer cancels.
        if (_eventOpenCountDownSeconds <= 0)
        {
            m_cInvok.CancelInvoke("OnEventOpenCountDown");
            windowData.worldBossEnterPanel.eventOpenCountDownLabel.gameObject.SetActive(false);
        }
        else
        {
            windowData.worldBossEnterPanel.eventOpenCountDownLabel.text = StringUtil.GetText("[7fffb2]本场倒计时：{0}", new object[] { TTools.GetMS(_eventOpenCountDownSeconds) });
        }
    }
    #endregion

    #region 游戏主界面

    private void UpdateBossHp(long currentHp, long totalHp)
    {
        // A zero total would divide by zero, so the update is skipped and the bar keeps its last
        // value.
        if(totalHp == 0)
        {
            return;
        }

        // A current HP of zero or below shows an empty bar. For example, 2500 of 10000 gives 0.25.
        float percent = currentHp > 0 ? (float)currentHp / (float)totalHp : 0f;
        windowData.worldBossHpBar.hpBar.SetCurrentPercent(percent);
    }

    private void SetBossName(string name)
    {
        windowData.worldBossHpBar.worldBossNameLabel.text = name;
    }

    private void UpdateTopFiveRankingList(List<RoleTotalAttackInfo> rankingList)
    {
        SetRankingListData(windowData.topFivePlayersPanel.topFivePlayers, rankingList);
    }

    /// <summary>
    /// Fills the given row components in order from the ranking list. Rows beyond the list's length
    /// are hidden, and hidden rows that have data are shown again.
    /// </summary>
    private void SetRankingListData(List<PlayerAttackRankingData> componentList, List<RoleTotalAttackInfo> rankingList, bool indexIsRanking = true)
    {
        if(componentList == null || rankingList == null)
        {
            return;
        }

        for (int i = 0; i < componentList.Count; i++)
        {
            var data = componentList[i];
            if (i >= rankingList.Count)
            {
                data.SetActivate(false);
                continue;
            }

            if (!data.ActivateSlef())
            {
                data.SetActivate(true);
            }
            RoleTotalAttackInfo totalAttackInfo = rankingList[i];
            bool isSelfPlayerName = totalAttackInfo.roleName == PlayerGameInfo.GetInst().Data.Name;
            // With indexIsRanking true, a row shows rank i + 1; with false it shows 0.
            int index = indexIsRanking ? i + 1 : 0;
            long value = totalAttackInfo.totalAttack;
            // Values up to 999999 show as-is. Larger values are divided by 10000 with a V suffix,
            // so 1234567 becomes 123V.
            string totalAttack = string.Format(value <= 999999 ? "{0}" : "{0}V", value <= 999999 ? value : value / 10000);
            data.SetData(index, totalAttackInfo.roleName, totalAttack, isSelfPlayerName);
        }
    }
    #endregion

    #region 游戏进行主界面

    #region 倒计时（活动持续阶段）
    private void setEventEndCountDownTime(long countDownTime, bool isBossLiving)
    {
        // Converts milliseconds to whole seconds, then restarts the one-second timer with a
        // cancel-first, as in the entry countdown.
        _countDownSeconds = (int)countDownTime/1000;
        _isBossLiving = isBossLiving;
        if (m_cInvok != null)
        {
            m_cInvok.CancelInvoke("OnEventEndCountDown");
            m_cInvok.InvokeRepeating("OnEventEndCountDown", OnEventEndCountDown, 0, 1.0f);
        }
    }

    private void OnEventEndCountDown(object obj, ref bool cancelCallBack)
    {
        // The decrement runs before the null check, so the tick that finds the label gone still
        // uses up one second.
        _countDownSeconds--;
        if(windowData == null 
            || windowData.playerDataPanel == null 
            || windowData.playerDataPanel.eventEndCountDownTimeLabel == null)
        {
            m_cInvok.CancelInvoke("OnEventEndCountDown");
            return;
        }

        string test;
        if (_isBossLiving)
        {
            test = StringUtil.GetText("[7fffb2]剩余时间{0}", TTools.GetMS(_countDownSeconds));
        }
        else
        {
            test = StringUtil.GetText("即将开启{0}", TTools.GetMS(_countDownSeconds));
        }

        windowData.playerDataPanel.eventEndCountDownTimeLabel.text = test;
    }
    #endregion

    private void UpdatePlayerHurtInfo(PlayerHurtInfo value)
    {
        if(windowData == null)
        {
            return;
        }

        // Only windowData is checked; the three labels are written straight from the server
        // values.
        windowData.playerDataPanel.totalAttackLabel.text = value.totalHurtValue.ToString();
        windowData.playerDataPanel.playerGainExpLabel.text = value.obtainExp.ToString();
        windowData.playerDataPanel.playerGainDouQiLabel.text = value.obtainDouqi.ToString();
    }

    private void UpdateBlessingInfo(BlessingInfo blessingInfo)
    {
        windowData.playerDataPanel.strengthenAttackPercentLabel.text = string.Format("[ffdc73]{0}%", blessingInfo.strengthenAttackPercent);
        windowData.playerDataPanel.costCurrencyCount.text = blessingInfo.nextCostCurrencyCount.ToString();
        // A currency type of 0 shows the gold icon; any other value shows the diamond icon.
        if (blessingInfo.nextCostCurrencyType == 0)
        {
            windowData.playerDataPanel.costGoldIcon.SetActive(true);
            windowData.playerDataPanel.costDiamondIcon.SetActive(false);
        }
        else
        {
            windowData.playerDataPanel.costGoldIcon.SetActive(false);
            windowData.playerDataPanel.costDiamondIcon.SetActive(true);
        }

        // With no blessing purchases left, the buy button and cost are hidden and the not-enough
        // sign is shown.
        if (!blessingInfo.hasEnoughBlessingTimes)
        {
            windowData.playerDataPanel.purchaseButton.SetActive(false);
            windowData.playerDataPanel.blessCostDisplayObject.SetActive(false);
            windowData.playerDataPanel.notEnoughBlessingTimesSign.SetActive(true);
        }
        else
        {
            windowData.playerDataPanel.purchaseButton.SetActive(true);
            windowData.playerDataPanel.blessCostDisplayObject.SetActive(true);
            windowData.playerDataPanel.notEnoughBlessingTimesSign.SetActive(false);
        }
    }

    /// <summary>
    /// This changes the names inside the passed list itself. Names longer than three characters,
    /// other than the player's own, are cut to three plus "...", so "abcdef" becomes "abc...", and
    /// names of three or fewer stay as they are.
    /// </summary>
    private void UpdatePlayerHurtRankingList(List<RoleTotalAttackInfo> value)
    {
        for (int i = 0; i < value.Count; i++)
        {
            var data = value[i];
            if (data.roleName.Length <= 3 || data.roleName == PlayerGameInfo.GetInst().Data.Name)
            {
                continue;
            }

            data.roleName = string.Format("{0}...", data.roleName.Substring(0, 3));
        }
        // Builds exactly value.Count rows and passes false, so nearby ranks show no position
        // number.
        List<PlayerAttackRankingData> dataList = GetComponentListBy(windowData.rankListOfNearPlayerRankPanel.rankingList, value.Count);
        SetRankingListData(dataList, value, false);
    }

    /// <summary>
    /// Reuses table children by position and adds new ones named by the current child count.
    /// Surplus children are then destroyed from the end. With 3 children and a count of 5, children
    /// 0 to 2 are reused and "3" and "4" are added. With a count of 1, children 2 and then 1 are
    /// removed.
    /// </summary>
    private List<PlayerAttackRankingData> GetComponentListBy(UITable uiTable, int count)
    {
        List<PlayerAttackRankingData> dataList = new List<PlayerAttackRankingData>(count);

        for (int i = 0; i < count; i++)
        {
            GameObject go;
            if (uiTable.mChildren.Count > i)
            {
                go = uiTable.mChildren[i].gameObject;
            }
            else
            {
                go = uiTable.AddItemToTable(uiTable.mChildren.Count.ToString());
            }

            // Each row object is expected to carry a PlayerAttackRankingData. The result from
            // GetComponent is added to the list unchecked.
            PlayerAttackRankingData playerRankData = go.GetComponent<PlayerAttackRankingData>();
            dataList.Add(playerRankData);
        }
        while (uiTable.mChildren.Count > count)
        {
            uiTable.DestroyChild(uiTable.mChildren.Count - 1);
        }

        return dataList;
    }
    #endregion


    #region 活动完事了
    /// <summary>
    /// Stores the info for the claim button, switches to the reward panel, then fills rankings,
    /// damage, last hit, claim state and item rewards from it.
    /// </summary>
    private void UpdateWorldBossEndRewardInfo(WorldBossEndRewardInfo info)
    {
        _worldBossEndRewardInfo = info;
        ShowWorldBossOverRewardPanel();

        UpdateTopTenRankingList(info.rankingList);

        var panel = windowData.worldBossOverRewardPanel;
        /// 玩家总伤害
        panel.playerTotalAttack.SetCombatPowerStr(info.totalHurtValue);

        /// 最后一击
        if (info.lastAttackBossRoleName == string.Empty)
        {
            // An empty last-attacker name hides the last-hit row entirely.
            panel.lastAttackContainer.SetActive(false);
        }
        else
        {
            panel.lastAttackContainer.SetActive(true);
            panel.lastAttackPlayerNameLabel.text = info.lastAttackBossRoleName;
        }

        // The claimed sign is hidden while a free multiple claim is still available, and shown
        // otherwise.
        if (info.isFreeClaimMultiplesReward)
        {
            windowData.worldBossOverRewardPanel.claimedMultiplesRewardSign.SetActive(false);
        }
        else
        {
            windowData.worldBossOverRewardPanel.claimedMultiplesRewardSign.SetActive(true);
        }

        /// 清除战队排名面板的攻击排名信息
        windowData.rankListOfNearPlayerRankPanel.rankingList.DestroyChildren();

        /// 排名奖励
        SetItemInfo(panel.rankingReward, info.rankRewardId);

        /// 伤害值奖励
        panel.totalAttackRewards.DestroyChildren(true);
        // The three reward amounts are cast to int for item counts, each shown as its own item in
        // the damage-reward table.
        AddItemToTable(panel.totalAttackRewards, 41, (int)info.obtainDouQi);
        AddItemToTable(panel.totalAttackRewards, 46, (int)info.obtainGold);
        AddItemToTable(panel.totalAttackRewards, 39, (int)info.obtainExp);
    }

    private void AddItemToTable(UITable table, int id, int itemCount = 1)
    {
        // A missing table adds nothing. Otherwise each item is named by its id string and given
        // its count.
        if (table == null)
        {
            return;
        }
        GameObject go = table.AddItemToTable(id.ToString());
        SetItemInfo(go, id, itemCount);
    }

    private void SetItemInfo(GameObject go, int id, int itemCount = 1)
    {
        // Objects without an itemSprite are left untouched. The count defaults to 1, as for the
        // entry panel's rewards.
        itemSprite ics = go.GetComponent<itemSprite>();
        if (ics == null)
        {
            return;
        }
        var itemInfo = new ItemInfo(id);
        itemInfo.ItemNum = itemCount;
        ics.SetItemInfo(itemInfo, true, false, false);
    }

    private void UpdateTopTenRankingList(List<RoleTotalAttackInfo> list)
    {
        // Clears the table first and then builds one row per entry. Rows get rank numbers, unlike
        // the nearby-rank list.
        windowData.worldBossOverRewardPanel.rankingList.DestroyChildren(true);
        List<PlayerAttackRankingData> dataList = GetComponentListBy(windowData.worldBossOverRewardPanel.rankingList, list.Count);
        SetRankingListData(dataList, list);
    }

    private void ShowWorldBossOverRewardPanel()
    {
        // Turns the main-window joystick off while results are shown.
        MainWindowManager.GetInstance().JoystickActive = false;
        windowData.worldBossEnterPanel.panelContainer.SetActive(false);

        windowData.mainPanelBossDataPanel.SetActive(false);
        windowData.mainPanelPlayerDataPanel.SetActive(false);

        windowData.worldBossOverRewardPanel.panelContainer.SetActive(true);
        // Activates every child under the total-damage display.
        for (int i = 0; i < windowData.worldBossOverRewardPanel.playerTotalAttack.transform.childCount; i++)
        {
            windowData.worldBossOverRewardPanel.playerTotalAttack.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    #endregion

    #region 战队排名
    private void StopUpdatePlayerHurtRankingList()
    {
        // Cancels by name only; requests already sent are not affected.
        m_cInvok.CancelInvoke("OnRequestRankListOfNearPlayerRank");
    }

    private void StartUpdatePlayerHurtRankingList()
    {
        // Requests once right away, then polls every 5 seconds, cancelling first so only one poll
        // timer exists.
        _windowManager.RequestRankListOfNearPlayerRank();

        m_cInvok.CancelInvoke("OnRequestRankListOfNearPlayerRank");
        m_cInvok.InvokeRepeating("OnRequestRankListOfNearPlayerRank", OnRequestRankListOfNearPlayerRank, 0, 5.0f);
    }

    private void OnRequestRankListOfNearPlayerRank(object obj, ref bool cancelCallBack)
    {
        // Stops polling by itself when the window, its rank table or the manager is gone, or the
        // manager isn't open.
        if (windowData == null
            || windowData.rankListOfNearPlayerRankPanel == null 
            || windowData.rankListOfNearPlayerRankPanel.rankingList == null
            || _windowManager == null
            || _windowManager.IsOpen == false)
        {
            m_cInvok.CancelInvoke("OnRequestRankListOfNearPlayerRank");
            return;
        }
        _windowManager.RequestRankListOfNearPlayerRank();
    }
    #endregion
}
