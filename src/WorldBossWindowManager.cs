/*
 * Holds the world boss event state pushed in by the internal Set methods and renders it through
 * public callback fields on a full-screen window. Each setter caches its value and calls its
 * callback only when that callback is set and the window exists, so OpenWorldBossPanel can replay
 * the cached values once the resource has loaded. Which panel appears depends on the current map
 * and event state: outside map 46 it shows recent rewards or the enter panel, and inside it shows
 * the opened, boss-alive or end-reward view. Player actions are queued as commands, and an
 * end-reward countdown sends the leave command without further input.
 */
using ZLib;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using MelroLix.ARpg.Lib;

/// <summary>
/// One row of a damage ranking. The same type serves the top five list and the list around the
/// player's own rank.
/// </summary>
public class RoleTotalAttackInfo
{
    public string roleName;
    public long totalAttack;
    public int level;
    public int occupationId;
    public string corpName;
}

    /// <summary>
    /// Event status from SetEventInfo. countDownTime is in milliseconds: SetEventInfo divides it by
    /// 1000, and UpdateEventOpenCountDown writes it back scaled by 1000.
    /// </summary>
    public class WorldBossInfo
    {
        /// <summary>
        /// OpenWorldBossPanel treats CLOSSED and BOSS_DEAD alike; only BOSS_DEAD sets the end-sound
        /// flag.
        /// </summary>
        public enum EventState
        {
            OPENED = 1,
            CLOSSED = 2,
            BOSS_LIVEING = 3,
            BOSS_DEAD = 4,
        }

        public EventState state;
        public long countDownTime;
        public byte openTimeIndex;
        public bool isBossKilled;
    }

    public class PlayerHurtInfo
    {
        public long totalHurtValue;
        public long obtainExp;
        public int obtainGold;
        public int obtainDouqi;
    }

    public class BlessingInfo
    {
        public int strengthenAttackPercent;
        public int nextCostCurrencyType;
        public int nextCostCurrencyCount;
        public bool hasEnoughBlessingTimes;
    }

    /// <summary>
    /// Cached end-of-event results. Once set, OpenWorldBossPanel can show them again, either in the
    /// event map or elsewhere within 600 seconds of receipt.
    /// </summary>
    public class WorldBossEndRewardInfo
    {
        public int medalType;
        public int rankRewardId;

        public long totalHurtValue;
        public long obtainExp;
        public int obtainDouQi;
        public int obtainGold;

        public List<RoleTotalAttackInfo> rankingList = new List<RoleTotalAttackInfo>();

        /// <summary>
        /// ClaimMultiplesReward clears isFreeClaimMultiplesReward locally before sending the claim.
        /// </summary>
        public bool canClaimMultiplesReward;
        public bool isFreeClaimMultiplesReward;
        public int claimMultiplesRewardCost;

        public string lastAttackBossRoleName;
        public int lastAttackBossRewardId;
    }

public class WorldBossWindowManager : BaseUIWindowManager
{
    /// <summary>
    /// Starts as an empty WorldBossInfo so OpenWorldBossPanel can read it before any server data
    /// arrives. Its default state is 0, which matches no case in that switch.
    /// </summary>
    private WorldBossInfo _worldBossEventInfo;
    /// <summary>
    /// Boss-alive countdown, passed to the view with isBossLiving true. It is separate from the
    /// event countDownTime.
    /// </summary>
    private long _bossLiveCountDownTime;

    private string _bossName;

    private long _bossCurrentHp;
    private long _bossTotalHp;

    /// <summary>
    /// Null until SetTopFiveInfo runs. OpenWorldBossPanel never replays it, so only SetTopFiveInfo
    /// pushes it to the view.
    /// </summary>
    private List<RoleTotalAttackInfo> _topFiveRankList;
    /// <summary>
    /// Starts empty so the rank list callback receives a list before any server data arrives.
    /// </summary>
    private List<RoleTotalAttackInfo> _rankListOfNearPlayerRank;

    private PlayerHurtInfo _playerHurtInfo;

    WorldBossEndRewardInfo endRewardInfo; 
    private BlessingInfo _blessingInfo;
    private WorldBossEndRewardInfo _worldBossEndRewardInfo;


    /// <summary>
    /// Public callbacks the manager invokes to push state to the view. The setters below call one
    /// only when it is non-null and the window exists.
    /// </summary>
    public delegate void ShowEnterWorldBossPanelDelegate(WorldBossInfo worldBossInfo);
    public ShowEnterWorldBossPanelDelegate ShowEnterWorldBossPanelCallBack;

    public delegate void VoidDelegate();
    public VoidDelegate ShowOpenedPanelCallBack;
    public VoidDelegate ShowWorldBossLiveingPanelCallBack;

    public delegate void ShowWorldBossEndRewardInfo(WorldBossEndRewardInfo info);
    public ShowWorldBossEndRewardInfo ShowWorldBossEndRewardInfoCallBack;

    public delegate void UpdateRankingListDelegate(List<RoleTotalAttackInfo> value);
    public UpdateRankingListDelegate UpdateTopFiveRankListCallBack;
    public UpdateRankingListDelegate UpdatePlayerHurtRankListCallBack;

    public delegate void UpdateBossHpDelegate(long currentHp, long totalHp);
    public UpdateBossHpDelegate UpdateBossHpCallBack;

    public delegate void SetBossName(string name);
    public SetBossName SetBossNameCallBack;

    public delegate void SetEventEndCountDownTime(long countDownTime, bool isBossLiving);
    public SetEventEndCountDownTime SetEventEndCountDownTimeCallBack;

    public delegate void UpdatePlayerHurtInfo(PlayerHurtInfo value);
    public UpdatePlayerHurtInfo UpdatePlayerHurtInfoCallBack;

    public delegate void UpdateBlessingInfo(BlessingInfo blessingInfo);
    public UpdateBlessingInfo UpdateBlessingInfoCallBack;

    /// <summary>
    /// Non-null only between a successful resource load and Close. The setters check it so no
    /// callback runs while no view exists.
    /// </summary>
    private WorldBossWindow worldBossWindow;

    public WorldBossWindowManager()
    {
        _worldBossEventInfo = new WorldBossInfo();
        _bossLiveCountDownTime = 0;
        _playerHurtInfo = new PlayerHurtInfo();
        _blessingInfo = new BlessingInfo();
        _rankListOfNearPlayerRank = new List<RoleTotalAttackInfo>();
    }

    public static WorldBossWindowManager GetInstance()
    {
        if (UIManager.worldBossWindowManager == null)
        {
            UIManager.worldBossWindowManager = new WorldBossWindowManager();
            UIManager.worldBossWindowManager.VInit();
        }
        return UIManager.worldBossWindowManager as WorldBossWindowManager;
    }

    public override void Open(CallBackDelegate openCallBack, System.Object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    WorldBossWindowData data;
    /// <summary>
    /// Shared delay invoker. The code cancels "CloseEventRewardCountDown" by name before each
    /// start, so only one reward countdown repeats at a time.
    /// </summary>
    private TDelayInvok m_cInvok = TDelayInvok.Instance;
    private bool isOpenActivityWindowOnClickReturnButton = false;
    public bool IsOpenActivityWindowOnClickReturnButton
    {
        get
        {
            return isOpenActivityWindowOnClickReturnButton;
        }

        set
        {
            isOpenActivityWindowOnClickReturnButton = value;
        }
    }

    /// <summary>
    /// Chooses and fills the panel. It returns at once if the window does not exist yet; otherwise
    /// it first refreshes the event countdown so the value shown is current.
    /// </summary>
    void OpenWorldBossPanel()
    {
        if(worldBossWindow == null)
        {
            return;
        }
        UpdateEventOpenCountDown();

        // Outside map 46 only two panels can appear: the end reward, if one was received within
        // the last 600 seconds, or the enter panel with the cached event info.
        if(TableManager.curMap.mID != 46)
        {
            if (canShowRewardPanel && _worldBossEndRewardInfo != null)
            {
                ShowWorldBossEndRewardInfoCallBack(_worldBossEndRewardInfo);
            }
            else
            {
                ShowEnterWorldBossPanelCallBack(_worldBossEventInfo);
            }
            return;
        }

        // Inside the event map, the main window's target enemy display is hidden; Close shows it
        // again.
        MainWindowManager.GetInstance().ShowOrHideTargetEnemyData(false);
        switch (_worldBossEventInfo.state)
        {
            // OPENED shows the event countdown with isBossLiving false, plus the cached blessing,
            // hurt and nearby-rank values.
            case WorldBossInfo.EventState.OPENED:
                if (ShowOpenedPanelCallBack != null)
                {
                    ShowOpenedPanelCallBack();
                }

                if (SetEventEndCountDownTimeCallBack != null)
                {
                    SetEventEndCountDownTimeCallBack(_worldBossEventInfo.countDownTime, false);
                }

                if (UpdateBlessingInfoCallBack != null)
                {
                    UpdateBlessingInfoCallBack(_blessingInfo);
                }

                if (UpdatePlayerHurtInfoCallBack != null)
                {
                    UpdatePlayerHurtInfoCallBack(_playerHurtInfo);
                }

                if (UpdatePlayerHurtRankListCallBack != null)
                {
                    UpdatePlayerHurtRankListCallBack(_rankListOfNearPlayerRank);
                }
                break;
            // BOSS_LIVEING replays everything for the fight view: boss name, boss countdown, hp,
            // and the same blessing, hurt and rank values.
            case WorldBossInfo.EventState.BOSS_LIVEING:
                if (ShowWorldBossLiveingPanelCallBack != null)
                {
                    ShowWorldBossLiveingPanelCallBack();
                }

                if (SetBossNameCallBack != null)
                {
                    SetBossNameCallBack(_bossName);
                }

                if (SetEventEndCountDownTimeCallBack != null)
                {
                    SetEventEndCountDownTimeCallBack(_bossLiveCountDownTime, true);
                }

                if (UpdateBossHpCallBack != null)
                {
                    UpdateBossHpCallBack(_bossCurrentHp, _bossTotalHp);
                }

                if (UpdateBlessingInfoCallBack != null)
                {
                    UpdateBlessingInfoCallBack(_blessingInfo);
                }

                if (UpdatePlayerHurtInfoCallBack != null)
                {
                    UpdatePlayerHurtInfoCallBack(_playerHurtInfo);
                }

                if (UpdatePlayerHurtRankListCallBack != null)
                {
                    UpdatePlayerHurtRankListCallBack(_rankListOfNearPlayerRank);
                }
                break;
            case WorldBossInfo.EventState.CLOSSED:
            case WorldBossInfo.EventState.BOSS_DEAD:
                // Without cached reward info, the window closes.
                if (_worldBossEndRewardInfo == null)
                {
                    Close();
                    return;
                }
                if (ShowWorldBossEndRewardInfoCallBack != null)
                {
                    ShowWorldBossEndRewardInfoCallBack(_worldBossEndRewardInfo);
                }
                // Resets the counter to 30 and restarts the auto-leave repeat. Cancelling first
                // keeps a single repeat when this state is shown again.
                m_cInvok.CancelInvoke("CloseEventRewardCountDown");
                _closeEventRewardCountDownTimeSecond = 30;
                m_cInvok.InvokeRepeating("CloseEventRewardCountDown", new DelayInfo.CallBack(OnCloseEventRewardCountDown), 0.0f, 1.0f, null);
                break;
        }
    }

    /// <summary>
    /// Recomputes the event countdown from elapsed game time. For example, with a 60 s total and
    /// 15.5 s elapsed it stores 44500 ms, and at 60 s or more it stores 0. Once the value is 0, it
    /// is left alone.
    /// </summary>
    private void UpdateEventOpenCountDown()
    {
        if(_worldBossEventInfo.countDownTime != 0)
        {
            float timeIntervalSince =  Time.time - _eventOpenCountDown;
            if(timeIntervalSince >= _openCountDownTotalTime)
            {
                _worldBossEventInfo.countDownTime = 0;
            }
            else
            {
                _worldBossEventInfo.countDownTime = (int)((_openCountDownTotalTime - timeIntervalSince) * 1000);
            }
        }
    }

    int _closeEventRewardCountDownTimeSecond = 30;
    /// <summary>
    /// Repeat callback started with arguments 0.0 and 1.0. Each call decrements the counter from 30
    /// toward 0; the call that finds 0 cancels the repeat and sends the leave command, which makes
    /// it the 31st call.
    /// </summary>
    private void OnCloseEventRewardCountDown(object obj, ref bool cancelCallBack)
    {
        if (_closeEventRewardCountDownTimeSecond <= 0)
        {
            m_cInvok.CancelInvoke("CloseEventRewardCountDown");

            LeaveWorldBossScene();
            return;
        }

        --_closeEventRewardCountDownTimeSecond;
    }

    /// <summary>
    /// Window configuration: no frame window, UI depth 12, full screen.
    /// </summary>
    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/WorldBossWindow";
        LoadDiKuangWindow = false;
        nUIdepth = 12;
        FullScreen = true;

        WindowType = UIWindowType.WORLD_BOSS;
    }

    public override void ShowAndHide(bool bFlag)
    {
        base.ShowAndHide(bFlag);
    }

    /// <summary>
    /// Hides main window range 0 and shows range 3; Close shows range 0 again.
    /// </summary>
    void ChangeMainWinodwForWorldBossWindow()
    {
        MainWindowManager.GetInstance().ShowHideRange(0, false);
        MainWindowManager.GetInstance().ShowHideRange(3, true);
    }


    /// <summary>
    /// Attaches the window data, plus the components its item templates need, before
    /// WorldBossWindow.Init reads them. OnOpenCallBack runs even if the root failed to load, and
    /// OpenWorldBossPanel then returns early.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);

        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<WorldBossWindowData>(m_aObj, null);
            tm = data;

            UIObject.AddAndCreateConnection<PlayerAttackRankingData>(data.worldBossOverRewardAttackModel, null);
            UIObject.AddAndCreateConnection<PlayerAttackRankingData>(data.nearPlayerAttackModel, null);
            UIObject.AddAndCreateConnection<itemSpriteData>(data.itemModel, null);
            
            worldBossWindow = new WorldBossWindow();
            worldBossWindow.Init (data);
            AddWindowToList (worldBossWindow);
        }
        OnOpenCallBack ();
    }

    /// <summary>
    /// Adjusts the main window first, then fills the panel from the cached state.
    /// </summary>
    protected override void OnOpenCallBack()
    {
        base.OnOpenCallBack();
        ChangeMainWinodwForWorldBossWindow();
        OpenWorldBossPanel();
    }

    /// <summary>
    /// True only when this window is open and loaded, its view and data exist, and the end-reward
    /// container is active.
    /// </summary>
    internal bool IsOpenedEventEndRewardPanel()
    {
        if (false == this.IsOpen || !LoadOver || null == worldBossWindow || null == worldBossWindow.windowData)
            return false;

        if (worldBossWindow.windowData.worldBossOverRewardPanel.panelContainer.activeSelf)
            return true;

        return false;
    }

    /// <summary>
    /// Cancels the auto-leave countdown and restores the main window. Because the manager is a
    /// singleton, the cached event, reward and ranking fields survive, so a reopen shows them
    /// again.
    /// </summary>
    public override void Close()
    {
        base.Close();

        if(m_cInvok != null)
        {
            m_cInvok.CancelInvoke("CloseEventRewardCountDown");
        }

        RemoveWindowFromList (worldBossWindow);
        MainWindowManager.GetInstance().ShowOrHideTargetEnemyData(true);
        MainWindowManager.GetInstance().ShowHideRange(0, true);

        SoundManager.UnLoadSoundRes(WindowSoundSource.WorldBoss);

        if(worldBossWindow != null)
        {
            worldBossWindow.Clean();
            worldBossWindow.Close(true);
            worldBossWindow = null;
        }
        data = null;
    }

    /// <summary>
    /// Each request method only creates its command through the factory and queues it.
    /// </summary>
    public void SendEnterWorldBoss()
    {
        Send_EnterWorldBoss cmd = (Send_EnterWorldBoss)TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_EnterWorldBoss);
        CommandManager.GetIns().VQueueCommand(cmd);
    }

    public void PurchaseStrengthenAttackBlessing()
    {
        Send_StrengthenAttackBlessing cmd = (Send_StrengthenAttackBlessing)TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_StrengthenAttackBlessing);
        CommandManager.GetIns().VQueueCommand(cmd);
    }

    public void RequestRankListOfNearPlayerRank()
    {
        Send_RequestRankListOfNearPlayerRank cmd = (Send_RequestRankListOfNearPlayerRank)TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_RequestRankListOfNearPlayerRank);
        CommandManager.GetIns().VQueueCommand(cmd);
    }

    /// <summary>
    /// Marks the cached reward as no longer free before sending, so the cached reward must already
    /// be set.
    /// </summary>
    public void ClaimMultiplesReward()
    {
        _worldBossEndRewardInfo.isFreeClaimMultiplesReward = false;
        Send_ClaimMultiplesReward cmd = (Send_ClaimMultiplesReward)TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_ClaimMultiplesReward);
        CommandManager.GetIns().VQueueCommand(cmd);
    }

    public void LeaveWorldBossScene()
    {
        Send_LeaveWorldBoss cmd = (Send_LeaveWorldBoss)TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_LeaveWorldBoss);
        CommandManager.GetIns().VQueueCommand(cmd);
    }

    /// <summary>
    /// Replaces the event info. For OPENED it records the current time and the total in whole
    /// seconds; the division is integral, so 5500 ms becomes 5. With the window open, it also
    /// refreshes the panel and plays the state's sound.
    /// </summary>
    internal void SetEventInfo(WorldBossInfo info)
    {
        _worldBossEventInfo = info;

        m_cInvok.CancelInvoke("EventOpenCountDown");
        if (_worldBossEventInfo != null && _worldBossEventInfo.state == WorldBossInfo.EventState.OPENED)
        {
            _eventOpenCountDown = Time.time;
            _openCountDownTotalTime = _worldBossEventInfo.countDownTime / 1000;
        }

        if (IsOpen)
        {
            OpenWorldBossPanel();
            PlayWorldBossSound(info.state);
        }
    }

    /// <summary>
    /// BOSS_DEAD sets playEndSound, so a later CLOSSED does not play the end sound a second time.
    /// OPENED plays nothing.
    /// </summary>
    void PlayWorldBossSound(WorldBossInfo.EventState eventState)
    {
        switch (eventState)
        {
            case WorldBossInfo.EventState.BOSS_LIVEING:
                SoundManager.Play(0, WindowSoundSource.WorldBoss, true);
                break;
            case WorldBossInfo.EventState.CLOSSED:
                if (!playEndSound)
                {
                    SoundManager.Play(10017, WindowSoundSource.WorldBoss, true);
                }
                break;
            case WorldBossInfo.EventState.BOSS_DEAD:
                playEndSound = true;
                SoundManager.Play(10017, WindowSoundSource.WorldBoss, true);
                break;
        }
    }

    float _receiveRewardTime = 0;

    /// <summary>
    /// True only when a reward was received and no more than 600 seconds have passed. A reward
    /// received at 100 s, for example, holds through 700 s.
    /// </summary>
    bool canShowRewardPanel
    {
        get
        {
            if (_receiveRewardTime == 0)
            {
                return false;
            }

            float time = Time.time - _receiveRewardTime;
            if (time > 600)
            {
                return false;
            }

            return true;
        }
    }

    float _eventOpenCountDown;
    float _openCountDownTotalTime;
    bool playEndSound;
    /// <summary>
    /// Looks up the boss name by monster id. An unknown id keeps the previous name and pushes
    /// nothing.
    /// </summary>
    internal void SetWorldBossModelId(int id)
    {
        Table_MonsterInfo monsterConfig = TableManager.GetMonsterConfig(id);
        if (monsterConfig != null)
        {
            _bossName = monsterConfig.name;
        }

        if (monsterConfig != null && SetBossNameCallBack != null && worldBossWindow != null)
        {
            SetBossNameCallBack(_bossName);
        }
    }

    /// <summary>
    /// Like the setters below, it caches the value and pushes it only when both the callback and
    /// the window exist. This one sends it as a living-boss countdown.
    /// </summary>
    internal void SetWorldBossCountDownTime(long time)
    {
        _bossLiveCountDownTime = time;

        if (SetEventEndCountDownTimeCallBack != null && worldBossWindow != null)
        {
            SetEventEndCountDownTimeCallBack(_bossLiveCountDownTime, true);
        }
    }

    internal void SetTopFiveInfo(List<RoleTotalAttackInfo> value)
    {
        _topFiveRankList = value;

        if(UpdateTopFiveRankListCallBack != null && worldBossWindow != null)
        {
            UpdateTopFiveRankListCallBack(_topFiveRankList);
        }
    }

    internal void SetRankListOfNearPlayerRank(List<RoleTotalAttackInfo> value)
    {
        _rankListOfNearPlayerRank = value;

        if (UpdatePlayerHurtRankListCallBack != null && worldBossWindow != null)
        {
            UpdatePlayerHurtRankListCallBack(_rankListOfNearPlayerRank);
        }
    }

    internal void SetPlayerHurtInfo(PlayerHurtInfo value)
    {
        _playerHurtInfo = value;

        if(UpdatePlayerHurtInfoCallBack != null && worldBossWindow != null)
        {
            UpdatePlayerHurtInfoCallBack(_playerHurtInfo);
        }
    }

    internal void SetBlessingInfo(BlessingInfo value)
    {
        _blessingInfo = value;

        if (UpdateBlessingInfoCallBack != null && worldBossWindow != null)
        {
            UpdateBlessingInfoCallBack(_blessingInfo);
        }
    }

    /// <summary>
    /// Also stamps the receipt time that canShowRewardPanel measures its 600-second window from.
    /// </summary>
    internal void SetWorldBossEndRewardInfo(WorldBossEndRewardInfo info)
    {
        _worldBossEndRewardInfo = info;
        _receiveRewardTime = Time.time;

        if (ShowWorldBossEndRewardInfoCallBack != null && worldBossWindow != null)
        {
            ShowWorldBossEndRewardInfoCallBack(_worldBossEndRewardInfo);
        }
    }

    /// <summary>
    /// Hp values are stored as given and forwarded unchanged.
    /// </summary>
    internal void SetBossHp(long currentHp, long totalHp)
    {
        _bossCurrentHp = currentHp;
        _bossTotalHp = totalHp;

        if(UpdateBossHpCallBack != null && worldBossWindow != null)
        {
            UpdateBossHpCallBack(_bossCurrentHp, _bossTotalHp);
        }
    }
}
