/*
 * A singleton keeps the family boss event state reported by the server and shows it in the window.
 * Setter methods first store each value in a private field. Only when a window object exists do
 * they call the matching callback. When the prefab finishes loading, LoadResObjOk builds the
 * window and ShowPanel replays everything stored so far. Close removes the window again, so later
 * setters only store data until the next load. Player requests go out as queued commands or, for
 * opening a boss, as a direct network message.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The family boss event, as WorldBossWindowManager is for the world boss: it keeps the event
    /// state the server reports and pushes it to the window through the callbacks the window sets,
    /// once the window has loaded. The boss is fought in the boss scene (map 5057).
    /// </summary>
    public class JiaZuBossWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// IsInBossScene compares the current map id with this value to choose between the entry
        /// panel and the in-scene panels.
        /// </summary>
        public const int BOSS_SCENE_MAP_ID = 5057;

        /// <summary>
        /// Each delegate type matches one callback field below; every call site null-checks its
        /// field, so an unassigned callback just skips that part of the refresh.
        /// </summary>
        public delegate void ShowEnterJiaZuBossPanelDelegate(JiaZuBossEventInfo eventInfo, long loopBossOverCountDown);
        public delegate void VoidDelegate();
        public delegate void ShowJiaZuBossEndRewardInfoDelegate(JiaZuBossEndRewardInfo info);
        public delegate void UpdateRankingListDelegate(List<JiaZuRoleTotalAttackInfo> value);
        public delegate void UpdateBossHpDelegate(long currentHp, long totalHp);
        public delegate void SetBossNameDelegate(string name);
        public delegate void SetEventEndCountDownTimeDelegate(long countDownTime, bool isBossLiving);
        public delegate void UpdatePlayerHurtInfoDelegate(long value);
        public delegate void UpdateBlessingInfoDelegate(JiaZuBlessingInfo blessingInfo);
        public delegate void UpdateBossInfoListDelegate(JiaZuBossEventInfo eventInfo);

        /// <summary>
        /// These are invoked only while window is non-null; values set earlier are held in the
        /// fields below and replayed by ShowPanel.
        /// </summary>
        public ShowEnterJiaZuBossPanelDelegate ShowEnterJiaZuBossPanelCallBack;
        public VoidDelegate ShowOpenedPanelCallBack;
        public VoidDelegate ShowJiaZuBossLiveingPanelCallBack;
        public ShowJiaZuBossEndRewardInfoDelegate ShowJiaZuBossEndRewardInfoCallBack;
        public UpdateRankingListDelegate UpdateTopFiveRankListCallBack;
        public UpdateBossHpDelegate UpdateBossHpCallBack;
        public SetBossNameDelegate SetBossNameCallBack;
        public SetEventEndCountDownTimeDelegate SetEventEndCountDownTimeCallBack;
        public UpdatePlayerHurtInfoDelegate UpdatePlayerHurtInfoCallBack;
        public UpdateBlessingInfoDelegate UpdateBlessingInfoCallBack;
        public UpdateBossInfoListDelegate UpdateBossInfoListCallBack;

        private static JiaZuBossWindowManager instance;
        /// <summary>
        /// Non-null only between LoadResObjOk and Close; most setters use it to decide whether the
        /// UI can be updated now or only the cached value changes.
        /// </summary>
        private JiaZuBossWindow window;
        private JiaZuBossWindowData data;

        /// <summary>
        /// Starts non-null, so ShowPanel and the boss list callbacks can pass it before any server
        /// data has arrived.
        /// </summary>
        private JiaZuBossEventInfo eventInfo = new JiaZuBossEventInfo();
        private long loopBossOverCountDown;
        private long playerHurt;
        private long bossCurrentHp;
        private long bossTotalHp;
        private long bossRemainTime;
        private string bossName = string.Empty;
        private List<JiaZuRoleTotalAttackInfo> topFiveRankList = new List<JiaZuRoleTotalAttackInfo>();
        private JiaZuBlessingInfo blessingInfo = new JiaZuBlessingInfo();
        /// <summary>
        /// Stays null until SetJiaZuBossEndRewardInfo is called; ShowPanel's default branch skips
        /// the reward callback while it is null.
        /// </summary>
        private JiaZuBossEndRewardInfo endRewardInfo;

        /// <summary>
        /// Creates the instance lazily and runs VInit on it once, so the window path and flags are
        /// set before the first Open.
        /// </summary>
        public static JiaZuBossWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new JiaZuBossWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/JiazuBossWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
        }

        public bool IsInBossScene()
        {
            // A null curMap counts as being outside the boss scene.
            return TableManager.curMap != null && TableManager.curMap.mID == BOSS_SCENE_MAP_ID;
        }

        public bool IsOpenedEventEndRewardPanel()
        {
            // With no loaded window there is no panel to inspect, so every not-open or not-loaded
            // case answers false.
            if (!IsOpen || !LoadOver || window == null || window.windowData == null)
            {
                return false;
            }
            return window.windowData.jiaZuBossOverRewardPanel.panelContainer.activeSelf;
        }

        public void SendEnterJiaZuBoss()
        {
            CommandManager.GetIns().VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_EnterWorldBoss));
        }

        public void PurchaseStrengthenAttackBlessing()
        {
            CommandManager.GetIns().VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_StrengthenAttackBlessing));
        }

        public void LeaveJiaZuBossScene()
        {
            CommandManager.GetIns().VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_WorldBoss_LeaveWorldBoss));
        }

        //开启Boss: 150003 (id chosen next to the event's 150002, which answers it), the boss
        public void SendOpenJiaZuBoss(int bossId)
        {
            // Unlike the queued commands above, this request is sent directly through Net.
            RequestCommand request = new RequestCommand();
            request.add(150003);
            request.add(bossId);
            Net.VSendMessage(request);
        }

        /// <summary>
        /// Only stored here; the entry panel receives it the next time ShowPanel runs, so it should
        /// be set before SetEventInfo or before the window loads.
        /// </summary>
        public void SetLoopBossOverCountDown(long countDown)
        {
            loopBossOverCountDown = countDown;
        }

        public void SetBossList(List<EnterPanelBossPlateInfo> bossList)
        {
            // The list object is kept inside eventInfo; UnlockBoss later redraws from this same
            // object.
            eventInfo.bossList = bossList;
            if (window != null && UpdateBossInfoListCallBack != null)
            {
                UpdateBossInfoListCallBack(eventInfo);
            }
        }

        public void SetEventInfo(JiaZuBossEventInfo.EventState state, int bossId, long countDownTime)
        {
            eventInfo.state = state;
            eventInfo.bossId = bossId;
            eventInfo.countDownTime = countDownTime;
            // bossName keeps its previous value when the monster table has no entry for bossId.
            Table_MonsterInfo monster = TableManager.GetMonsterConfig(bossId);
            if (monster != null)
            {
                bossName = monster.name;
            }
            // IsOpen can be true while the prefab is still loading; ShowPanel then returns on its
            // null window check, and LoadResObjOk replays the state afterwards.
            if (IsOpen)
            {
                ShowPanel();
            }
        }

        /// <summary>
        /// Values are stored before the window check so that a later ShowPanel shows them; the hp
        /// total is whatever SetEnterBossSceneInfo last stored, which is 0 before its first call.
        /// </summary>
        public void UpdateInfo(long totalHurt, long currentHp, List<JiaZuRoleTotalAttackInfo> topFiveRankingList)
        {
            playerHurt = totalHurt;
            bossCurrentHp = currentHp;
            // Keeps a reference to the caller's list rather than a copy.
            topFiveRankList = topFiveRankingList;
            if (window == null)
            {
                return;
            }
            if (UpdatePlayerHurtInfoCallBack != null)
            {
                UpdatePlayerHurtInfoCallBack(playerHurt);
            }
            if (UpdateBossHpCallBack != null)
            {
                UpdateBossHpCallBack(bossCurrentHp, bossTotalHp);
            }
            if (UpdateTopFiveRankListCallBack != null)
            {
                UpdateTopFiveRankListCallBack(topFiveRankList);
            }
        }

        public void SetEnterBossSceneInfo(long bossTotalHp, long bossRemainTime)
        {
            this.bossTotalHp = bossTotalHp;
            this.bossRemainTime = bossRemainTime;
            if (window != null && SetEventEndCountDownTimeCallBack != null)
            {
                // true marks this countdown as the living boss's remaining time, the same flag
                // ShowPanel uses for BOSS_LIVEING; the OPENED state passes false with the event
                // countdown.
                SetEventEndCountDownTimeCallBack(bossRemainTime, true);
            }
        }

        public void SetBlessingInfo(JiaZuBlessingInfo info)
        {
            blessingInfo = info;
            if (window != null && UpdateBlessingInfoCallBack != null)
            {
                UpdateBlessingInfoCallBack(blessingInfo);
            }
        }

        public void SetJiaZuBossEndRewardInfo(JiaZuBossEndRewardInfo info)
        {
            endRewardInfo = info;
            if (window != null && ShowJiaZuBossEndRewardInfoCallBack != null)
            {
                ShowJiaZuBossEndRewardInfoCallBack(endRewardInfo);
            }
        }

        /// <summary>
        /// A boss was unlocked: the window draws its boss list again.
        /// </summary>
        public void UnlockBoss(int bossId)
        {
            // The redraw uses the boss list already held in eventInfo.
            if (window != null && UpdateBossInfoListCallBack != null)
            {
                UpdateBossInfoListCallBack(eventInfo);
            }
        }

        public void SetFirstKillBossInfo(int bossId, string firstKillBossJiaZuName)
        {
            // Only a system message is shown; nothing is cached, so the window does not reflect
            // the first kill.
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("{0}首杀了家族Boss", firstKillBossJiaZuName), false, false);
        }

        /// <summary>
        /// Shows the panel of the event's state: outside the boss scene the entry panel, inside it
        /// the opened or the living boss panel, and the rewards once the event is over.
        /// </summary>
        private void ShowPanel()
        {
            // This runs from SetEventInfo as well as after loading, so it must handle a window
            // that does not exist yet.
            if (window == null)
            {
                return;
            }
            // Outside the boss scene the state is not looked at: the entry panel gets the whole
            // eventInfo and the loop countdown, and the early return also skips the blessing and
            // hurt updates below.
            if (!IsInBossScene())
            {
                if (ShowEnterJiaZuBossPanelCallBack != null)
                {
                    ShowEnterJiaZuBossPanelCallBack(eventInfo, loopBossOverCountDown);
                }
                return;
            }
            // Example: with state BOSS_LIVEING in map 5057, the living panel opens, then the boss
            // name, the remaining time with flag true and the hp as current over total, followed
            // by blessing and hurt.
            switch (eventInfo.state)
            {
                case JiaZuBossEventInfo.EventState.OPENED:
                    if (ShowOpenedPanelCallBack != null)
                    {
                        ShowOpenedPanelCallBack();
                    }
                    if (SetEventEndCountDownTimeCallBack != null)
                    {
                        SetEventEndCountDownTimeCallBack(eventInfo.countDownTime, false);
                    }
                    break;
                case JiaZuBossEventInfo.EventState.BOSS_LIVEING:
                    if (ShowJiaZuBossLiveingPanelCallBack != null)
                    {
                        ShowJiaZuBossLiveingPanelCallBack();
                    }
                    if (SetBossNameCallBack != null)
                    {
                        SetBossNameCallBack(bossName);
                    }
                    if (SetEventEndCountDownTimeCallBack != null)
                    {
                        SetEventEndCountDownTimeCallBack(bossRemainTime, true);
                    }
                    if (UpdateBossHpCallBack != null)
                    {
                        UpdateBossHpCallBack(bossCurrentHp, bossTotalHp);
                    }
                    break;
                // Every other state lands here; with no reward info cached, only the blessing and
                // hurt refresh below run.
                default:
                    if (endRewardInfo != null && ShowJiaZuBossEndRewardInfoCallBack != null)
                    {
                        ShowJiaZuBossEndRewardInfoCallBack(endRewardInfo);
                    }
                    break;
            }
            if (UpdateBlessingInfoCallBack != null)
            {
                UpdateBlessingInfoCallBack(blessingInfo);
            }
            if (UpdatePlayerHurtInfoCallBack != null)
            {
                UpdatePlayerHurtInfoCallBack(playerHurt);
            }
        }

        /// <summary>
        /// After the base load, m_aObj holds the instantiated UI, and the data component and window
        /// are built only when it exists; OnOpenCallBack and ShowPanel run either way.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<JiaZuBossWindowData>(m_aObj);
                tm = data;
                window = new JiaZuBossWindow();
                window.Init(data);
                AddWindowToList(window);
            }
            OnOpenCallBack();
            // Replays all state that was cached before the window existed.
            ShowPanel();
        }

        public override void Close()
        {
            // The window is unregistered before base.Close, then closed, cleaned and dropped, so
            // later setters see window == null; the cached event state is kept for the next Open.
            RemoveWindowFromList(window);
            base.Close();
            if (window != null)
            {
                window.Close(true);
                window.Clean();
                window = null;
            }
            data = null;
        }
    }
}
