/*
 * Holds the local player's client-side state in one lazily created shared instance reached through
 * GetInst: combat power, skills, goods, currency, VIP, achievements, mail, recharge rewards and
 * the current tasks. The task dictionary, keyed by task id, is the core: AddTask fills it, the
 * task getters scan it by questMark and taskState, and the navigation helpers read task positions
 * from TaskWindowManager and send the player's pawn there. Several setters push changes out at
 * once, as when IsCombat stops the copy auto-fight timer and each recharge-related setter calls
 * RefreshFirstRed so the main window rechecks claimable gifts. ClearAllTemp resets the per-session
 * parts, and the classes after PlayerGameInfo hold plain data.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// Most getters return the live objects held here, so callers that change them change the
    /// shared player state.
    /// </summary>
    public class PlayerGameInfo  : TBaseClass
    {
        
            /// <summary>
            /// Combat power by system plus a total; plain public fields that nothing in this class
            /// sums or updates.
            /// </summary>
            public int zhanLi_zong;			//总战力
         
             public int zhanLi_douhun;         //斗魂战力
           
           public int zhanLi_yihuo;          //一伙战力
         
          public int zhanLi_liandan;       //炼丹战力 
         
          public int zhanLi_douyi;       //斗仪战力   
        
          public int zhanLi_juese;       //角色战力 
          
          public int zhanLi_douji;       //斗骑战力 

          public int zhanLi_zuoqi;       //坐骑战力 

          public int zhanLi_hongYan;        //红颜战力 
          
          public int zhanLi_jiazu;       // 家族战力
          /// <summary>
          /// Stored only; nothing in this file reads ServerPower or ServerLevel.
          /// </summary>
          public int ServerPower;
        public int ServerLevel;
        //任务受理结果的 action
        public const int Task_Exit = 1;         //接取
        public const int Task_Give_Up = 2;      //放弃
        public const int Task_Complete = 3;     //提交
        //任务状态 taskState
        public const int TASK_STATE_UNSTART = 0;
        public const int Task_InPro = 1;
        public const int TASK_STATE_COMPLETE = 2;
        //任务类型 actionType，同 TaskType
        public const int TASK_ACTION_TYPE_SHA_GUAI = TaskType.ShaGuai;
        public const int TASK_ACTION_TYPE_COLLECT = TaskType.CaiJi;
        public const int TASK_ACTION_TYPE_COLLECT_THING = TaskType.ShouJi;
        public const int TASK_ACTION_TYPE_DIAOLUO = TaskType.DiaoLuo;
        public const int TASK_ACTION_TYPE_TALK = TaskType.TanHua;
        public const int TASK_ACTION_TYPE_HUSONG = TaskType.HuSong;
        public const int TASK_ACTION_TYPE_SEARCH_NPC = TaskType.TanSuo;
        private VIPInfo vipInfo = new VIPInfo();
        /// <summary>
        /// Starts null and is set only through Data. GetWeaponsInfo reads it without a check, while
        /// the achievement queue methods return early when it is null.
        /// </summary>
        private SpiritInfo m_iSpiritInfo = null;
        private HeroSkillInfo m_iSkillInfo = new HeroSkillInfo();
        private GoodsInfo m_GoodsInfo = new GoodsInfo();
        /// <summary>
        /// Current tasks keyed by task id; AddTask replaces an entry with the same id.
        /// </summary>
        private Dictionary<int, Table_TaskContent> m_THeroTaskList = new Dictionary<int, Table_TaskContent>();
        /// <summary>
        /// -1 means no transfer task is pending; AutoCompleteTask consumes it and resets it to -1.
        /// </summary>
        private int m_iTransFlyTask = -1;
        private Vector3 m_vPos = new Vector3();//英雄位置
        private PurchaseCounterInfo purchaseCounter = new PurchaseCounterInfo();
        private bool najieIsOpen = false;
        private AchievementInfo achevementInfo = new AchievementInfo();
        private bool canMove = true;
        private bool isCombat = false;
        private FuBenCalcInfo fuBenJieSuanInfo = new FuBenCalcInfo();
        private NaviSession backupNaviSession;
        private CurrencyInfo m_currencyInfo = new CurrencyInfo();
		private int currInstanceId;//当前副本Id号该值只是副本服务器使用
        private bool m_isInCopy; //当前是否在副本中
        private List<int> matchInstanList = null;
        /// <summary>
        /// Public and cleared by ClearAllTemp; GetUnreadMailCount scans its values.
        /// </summary>
        public Dictionary<int, MailInfo> emailDic = new Dictionary<int, MailInfo>();//邮件数据
        private bool m_bEnterScene = false;

        public PlayerGameInfo()
        {

        }

        private static PlayerGameInfo g_ins = null;
        /// <summary>
        /// Creates the shared instance on first call; later calls return the same object.
        /// </summary>
        public static PlayerGameInfo GetInst()
        {
            if (g_ins == null)
            {
                g_ins = new PlayerGameInfo();
            }
            return g_ins;
        }

        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set { m_iSpiritInfo = value; }
        }
        public Vector3 SelfPos
        {
            get { return m_vPos; }
            set { m_vPos = value; }
        }

        public VIPInfo VipInfo
        {
            get { return vipInfo; }
            set { vipInfo = value; }
        }

        public HeroSkillInfo SkillInfo
        {
            get { return m_iSkillInfo; }
            set { m_iSkillInfo = value; }
        }

        public GoodsInfo GoodsInfo
        {
            get { return m_GoodsInfo; }
            set { m_GoodsInfo = value; }
        }

		public PurchaseCounterInfo PurchaseCounter
        {
            get { return purchaseCounter; }
            set { purchaseCounter = value; }
        }

        //是否显示那戒
        public bool NajieIsOpen
        {
            get { return najieIsOpen; }
            set { najieIsOpen = value; }
        }

        public bool CanMove
        {
            get { return canMove; }
            set { canMove = value; }
        }

        public AchievementInfo AchevementInfo
        {
            get { return achevementInfo; }
            set { achevementInfo = value; }
        }

        public FuBenCalcInfo FuBenJieSuanInfo
        {
            get { return fuBenJieSuanInfo; }
            set { fuBenJieSuanInfo = value; }
        }

        //根据技能ID获得技能数据
        public SkillGui_ID GetSkillVO(int skillid)
        {
            SkillGui_ID voTemp = null;
            // Delegates to the current SkillInfo, so replacing SkillInfo changes which skills are
            // found.
            voTemp = SkillInfo.GetSkillVO(skillid);

            return voTemp;
        }
        //获得所有的任任务
        public Dictionary<int, Table_TaskContent> THeroTaskList
        {
            // Returns the live dictionary; changes made through it skip AddTask's replace rule.
            get { return m_THeroTaskList; }
        }

        public int TransFlyTask
        {
            set { m_iTransFlyTask = value; }
            get { return m_iTransFlyTask; }
        }

        //刷新任务列表
        public void RefreshTaskList()
        {
            // Asks the server for tasks only when no main-line task is held. GetMainLineTask also
            // updates currMainTaskIDKey and the task's tracking info each time it runs.
            if (GetMainLineTask() != null)
            {
                return;
            }

            RequestCommand commnd = new RequestCommand();
            commnd.add(65002);
            Net.VSendMessage(commnd);
        }

        //清除后台发过来的任务
        public void  ClearTask()
        {
            m_THeroTaskList.Clear();
        }
     
        //增加一个任务
        public void AddTask(int nTaskID, Table_TaskContent _Taskinfo)
        {
            // Remove then Add, so a repeated id replaces the old entry instead of making
            // Dictionary.Add throw.
            if (m_THeroTaskList.ContainsKey(nTaskID))
            {
                m_THeroTaskList.Remove(nTaskID);
            }
            m_THeroTaskList.Add(nTaskID, _Taskinfo);
        }

        /// <summary>
        /// Key of the last main-line task found by GetMainLineTask; it is -1 until one is found and
        /// is not reset when none is.
        /// </summary>
        public int currMainTaskIDKey = -1;

        //获得主线任务
        public Table_TaskContent GetMainLineTask()
        {
            // Returns the first entry whose questMark is 1, in dictionary enumeration order. What
            // it returns is TableManager's row for that key, not the stored value, with its
            // tracking info set to false. Returns null when nothing matches.
            List<int> keys = new List<int>(m_THeroTaskList.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                int key = keys[i];
                 Table_TaskContent vo = m_THeroTaskList[key];
                if (vo.questMark == 1)
                {
                    currMainTaskIDKey = key;
                    Table_TaskContent taskInfo = TableManager.GetTaskContent(key);
                    taskInfo.SetTaskTrackInfo(false);
                    return taskInfo;
                }
            }

            return null;
        }
        /// <summary>
        /// 获取一个家族任务
        /// </summary>
        /// <returns></returns>
        public Table_TaskContent GetFirstJiaZuTask()
        {
            // List.Find gives the first match or null; only in-progress YongBingTuan tasks
            // qualify.
            List<Table_TaskContent> taskContentList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            return taskContentList.Find((values) =>
            {
                return values.questMark == (int)QuestMark.YongBingTuan && values.taskState == (byte)TaskState.zhixingzhong;
            });
        }
        /// <summary>
        /// 获取一个悬赏任务
        /// </summary>
        /// <returns></returns>
        public Table_TaskContent GetFirstXuanShangTask()
        {
            // Any task state qualifies here, unlike the family task query.
            List<Table_TaskContent> taskContentList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            return taskContentList.Find((values) =>
            {
                return values.questMark == (int)QuestMark.XuanShang;
            });
        }
        /// <summary>
        /// 获取一个跑环任务
        /// </summary>
        /// <returns></returns>
        public Table_TaskContent GetFirstPaoHuanTask()
        {
            // Any task state qualifies; returns the first PaoHuan entry or null.
            List<Table_TaskContent> taskContentList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            return taskContentList.Find((values) =>
            {
                return values.questMark == (int)QuestMark.PaoHuan;
            });
        }
        /// <summary>
        /// 押镖任务
        /// </summary>
        /// <returns></returns>
        public Table_TaskContent GetYunBiaoTask()
        {
            List<Table_TaskContent> taskContentList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            return taskContentList.Find((values) =>
            {
                // A YunBiao task counts while in progress or completed, so a finished escort is
                // still returned until ClearYunBaoTask removes it.
                return values.questMark == (int)QuestMark.YunBiao && (values.taskState == (byte)TaskState.zhixingzhong || values.taskState == (byte)TaskState.wancheng);
            });
        }
        /// <summary>
        /// 清除所有的镖车任务
        /// </summary>
        public void ClearYunBaoTask()
        {
            // Scans a copy of the values and then removes by each match's questId, so the
            // dictionary is not changed while being enumerated and only entries keyed by their
            // questId are dropped.
            List<Table_TaskContent> taskContentList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            List<Table_TaskContent> taskList = taskContentList.FindAll((values) =>
            {
                return values.questMark == (int)QuestMark.YunBiao;
            });
            if (taskList != null && taskList.Count > 0)
            {
                for (int i = 0; i < taskList.Count; i++)
                {
                    m_THeroTaskList.Remove(taskList[i].questId);
                }
            }
        }
		
		/// <summary>
        /// 接受传送任务
        /// </summary>
        /// <returns></returns>
        public void AutoCompleteTask()
        {
            // The target is the task position offset by 1 on both axes. TransFlyTask is reset to
            // -1 even when the task info or the pawn is missing, so a failed attempt is not
            // retried.
            if (TransFlyTask != -1)
            {
                SpecificTaskInfo specificTaskInfo = TaskWindowManager.GetInstance().GetSpecificTaksInfo(TransFlyTask);
                if (specificTaskInfo != null && ActorsManager.Instance.SelfPawn != null)
                {
                    ActorsManager.Instance.SelfPawn.AutoGoToPos(
                        specificTaskInfo.m_Id,
                        specificTaskInfo.m_iPosX + 1,
                        specificTaskInfo.m_iPosY + 1,
                        specificTaskInfo.m_iMapId,
                        specificTaskInfo.m_iTaskId,
                        specificTaskInfo.flag
                    );
                }
                TransFlyTask = -1;
            }
        }

        public Table_TaskContent GetTask(int nTaskID)
        {
            Table_TaskContent vConfig = null;
            // vConfig stays null when the id is not held, so both returns give the same result.
            if (m_THeroTaskList.TryGetValue(nTaskID, out vConfig))
            {
                return vConfig;
            }

            return vConfig;
        }


        public void StartTaskAutoFindPath(int taskId)
        {
            // Only for a task the player holds; it moves the pawn like AutoCompleteTask, with the
            // same +1 offset, and does nothing when the task info or pawn is missing.
            if (GetInst().THeroTaskList.ContainsKey(taskId))
            {
                SpecificTaskInfo specificTaskInfo = TaskWindowManager.GetInstance().GetSpecificTaksInfo(taskId);
                if (specificTaskInfo != null && ActorsManager.Instance.SelfPawn != null)
                {
                    ActorsManager.Instance.SelfPawn.AutoGoToPos(
                        specificTaskInfo.m_Id,
                        specificTaskInfo.m_iPosX + 1,
                        specificTaskInfo.m_iPosY + 1,
                        specificTaskInfo.m_iMapId,
                        specificTaskInfo.m_iTaskId,
                        specificTaskInfo.flag
                    );
                }
            }
        }

        public List<Table_TaskContent> GetCurrentTask()
        {
            // Collects every in-progress task in dictionary enumeration order; an empty dictionary
            // gives an empty list.
            List<Table_TaskContent> currentList = new List<Table_TaskContent>();
            List<Table_TaskContent> taskList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            for (int i = 0; i < taskList.Count; i++)
            {
                Table_TaskContent task = taskList[i];
                if (task.taskState == (byte)TaskState.zhixingzhong)
                {
                    currentList.Add(task);
                }
            }
            return currentList;
        }

		/// <summary>
        /// 如果玩家身上有探索任务，就显示探索的引导
        /// </summary>
        public void ShowTanSuoEffect()
        {
            // For each in-progress exploration task, the guide model row is fetched and one effect
            // is loaded per search point. A task is skipped when that row is missing.
            List<Table_TaskContent> taskList = new List<Table_TaskContent>(m_THeroTaskList.Values);
            for (int i = 0; i < taskList.Count; i++)
            {
                Table_TaskContent task = taskList[i];
                if (task.actionType == (byte)TaskCompletionType.TanSuo && task.taskState == (byte)TaskState.zhixingzhong)
                {
                    Table_ModelInfo modelInfo = TableManager.GetModelInfo((int)ModelShowType.TanHaoEffect);
                    if (modelInfo != null)
                    {
                        for (int j = 0; j < task.mFinishCondition.searchList.Count; j++)
                        {
                            ActorsManager.Instance.LoadTanSuoEffect(modelInfo.strFileName, task.mFinishCondition.searchList[j]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 显示武器引导
        /// </summary>
        public void ShowWeapon()
        {
            // Acts only when the main-line task has questId 9903 and is in progress;
            // GetMainLineTask's side effects run on every call.
            Table_TaskContent mainTaskInfo = GetMainLineTask();
            if (mainTaskInfo != null && mainTaskInfo.questId == 9903)
            {
                if (mainTaskInfo.taskState == (int)TaskState.zhixingzhong)
                {
                    List<NewEquipYinDaoVo> vos = GetWeaponsInfo(mainTaskInfo);
                    if (null != vos && vos.Count > 0)
                    {
                        NewEquipWindowManager.GetInstance().AddNewEquip(vos);
                    }
                }
            }
        }
        /// <summary>
        /// 获取武器信息
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private List<NewEquipYinDaoVo> GetWeaponsInfo(Table_TaskContent task)
        {
            // Requires Data to be set, since the player's occupation picks the item id. Yields at
            // most one entry, the matching item when found with ItemType 0 and fightNum -1, or
            // else an empty list, which ShowWeapon ignores.
            List<NewEquipYinDaoVo> result = new List<NewEquipYinDaoVo>();
            int fullId = GetModelID(Data.Occupation);
            ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(fullId);
            if (itemInfo != null && itemInfo.ItemType == 0)
            {
                NewEquipYinDaoVo model = new NewEquipYinDaoVo();
                model.uuid = itemInfo.IndexID;
                model.mid = itemInfo.ModelID;

                model.fightNum = -1;
                result.Add(model);

            }
            return result;
        }
        /// <summary>
        /// 通过职业Id获取武器modelId
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private int GetModelID(int p)
        {
            // Maps each of four occupations to a fixed item id; any other value gives -1.
            switch (p)
            {
                case (int)Occupation.ShenZhe:
                    return 10002;
                case (int)Occupation.MengJiang:
                    return 10050;
                case (int)Occupation.RuYi:
                    return 10098;
                case (int)Occupation.DieJie:
                    return 10146;
                default:
                    return -1;
            }
        }
         
        //是否在战斗中
        public bool IsCombat
        {
            // Stores the flag first. It stops the combat timer only when entering combat while
            // copy auto-fight is active; clearing the flag does nothing more.
            set {
                isCombat = value;
                if (AutoFightManager.Instance.CopyGuaJi.IsCopyAuto && isCombat == true)//副本挂机state不等于0的时候，说明进来战斗了，或者正在战斗。此时不处理切换战斗状态，防止出现由于服务器返回的战斗结构较晚没有出手的状态。
                {
                    AutoFightManager.Instance.CopyGuaJi.StopCombatTime();
                }
            }
            get {
                return isCombat;
            }
        }

        //保存状态的时候用,finally归位
        public NaviSession BackupNaviSession
        {
            get { return backupNaviSession; }
            set { backupNaviSession = value; }
        }

        //用户的货币信息
        public CurrencyInfo CurrencyInfo
        {
            get { return m_currencyInfo; }
            set { m_currencyInfo = value; }
        }

        public void UpdateCurrencyInfo(CurrencyInfo currencyInfo)
        {
            // Copies field by field into the held CurrencyInfo instead of replacing it, so code
            // holding the current object sees the new values. magicEnergys is assigned by
            // reference, so both objects share that list afterwards.
            this.CurrencyInfo.battlegroundHonor = currencyInfo.battlegroundHonor;
            this.CurrencyInfo.bindDiamondCount = currencyInfo.bindDiamondCount;
            this.CurrencyInfo.bindGoldCoinsCount = currencyInfo.bindGoldCoinsCount;
            this.CurrencyInfo.cashGiftCount = currencyInfo.cashGiftCount;
            this.CurrencyInfo.crystalPoint = currencyInfo.crystalPoint;
            this.CurrencyInfo.currentDiamondCount = currencyInfo.currentDiamondCount;
            this.CurrencyInfo.magicEnergys = currencyInfo.magicEnergys;
            this.CurrencyInfo.storeGoldCoinsCount = currencyInfo.storeGoldCoinsCount;
            this.CurrencyInfo.currentGoldCoinsCount = currencyInfo.currentGoldCoinsCount;

            
        }

        /// <summary>
        /// 当前副本Id号
        /// </summary>
        public int CurrInstaceId
        {
            get { return this.currInstanceId; }
            set { this.currInstanceId = value; }
        }

        public bool IsInCopy
        {
            get { return this.m_isInCopy; }
            set { this.m_isInCopy = value; }
        }

        public List<int> MatchInstanList
        {
            get
            {
                // Created on first read, so callers such as ClearAllTemp never get null, even
                // after null was assigned.
                if (matchInstanList == null)
                {
                    matchInstanList = new List<int>();
                }
                return matchInstanList;
            }

            set
            {
                if (matchInstanList == null)
                {
                    matchInstanList = new List<int>();
                }
                this.matchInstanList = value;
            }
        }

        /// <summary>
        /// 获取未读邮件数量
        /// </summary>
        /// <returns></returns>
        public int GetUnreadMailCount()
        {
            // Counts mails whose isRead is false; an empty dictionary gives 0.
            int count = 0;
            List<MailInfo> mailList = new List<MailInfo>(emailDic.Values);
            for (int i = 0; i < mailList.Count; i++)
            {
                if (mailList[i].isRead == false)
                {
                    count++;
                }
            }
            return count;
        }

        public void ClearAllTemp()
        {
            // Resets session data held here and in several window managers. Data itself is kept
            // and only its ShowChengHao collection is cleared; VIP, goods, currency and
            // achievements keep their values.
            SkillInfo.ClearSkillList();
            ClearTask();
            MatchInstanList.Clear();
            TeamManager.GetInstance().clear();
            emailDic.Clear();
            ///清除上次排行榜的显示
            ThirtyDaysWindowManager.GetInstance().ClearCache();
            //清除战灵数据
            MountWindowManager.GetInstance().ClearMountInfo();
            //清除称号
            if (Data != null)
            {
                Data.ShowChengHao.Clear();
            }
            ///清除斗仪锁定列表
            DouYiWindowManager.GetInstance().ClearDouYiInfo();
        }
        #region 充值信息
        public bool CurrEnterScene
        {
            get { return this.m_bEnterScene; }
            set { this.m_bEnterScene = value; }
        }

        private RechargeInfo m_Recharge;
        private DebarkInfo m_Debark;
        private DebarkInfo m_GrowFund;

        /// <summary>
        /// CurrPlayerRecharge, CurrPlayerDebark, CurrPlayerGrow, AwardState and CurrPlayerNoble
        /// each call RefreshFirstRed after storing, so the main window's gift check sees the new
        /// value.
        /// </summary>
        public RechargeInfo CurrPlayerRecharge
        {
            get { return this.m_Recharge; }
            set
            {
                this.m_Recharge = value;
                RefreshFirstRed();
            }
        }

        public DebarkInfo CurrPlayerDebark
        {
            get { return this.m_Debark; }
            set
            {
                this.m_Debark = value;
                RefreshFirstRed();
            }
        }

        public DebarkInfo CurrPlayerGrow
        {
            get { return this.m_GrowFund; }
            set
            {
                this.m_GrowFund = value;
                RefreshFirstRed();
            }
        }

        /// <summary>
        /// Plain reward lists and counters; assigning them does not trigger RefreshFirstRed.
        /// </summary>
        public List<debarkAwardItem> debarkList = new List<debarkAwardItem>();
        public bool isOpenDebarkAward = false;
        public int debarkAwardGotNum = 0;
        public List<debarkAwardItem> growFunList = new List<debarkAwardItem>();
        public bool isOpenGrowFund = false;
        public int growAwardGotNum = 0;
        private sbyte m_awardState = 0;
        public List<firstRecharge> awardList = new List<firstRecharge>();
        public sbyte AwardState
        {
            get {return this.m_awardState;}
            set
            {
                this.m_awardState = value;
                 RefreshFirstRed();
            }
        }

        private NobleInfo m_Noble;
        public NobleInfo CurrPlayerNoble
        {
            get { return this.m_Noble; }
            set
            {
                this.m_Noble = value;
                // The noble window is refreshed before the gift check.
                RechargeWindowManager.GetInstance().RefreshNobleWindow();
                RefreshFirstRed();
            }
        }
        public List<nobleGiftItem> nobleList = new List<nobleGiftItem>();

        public void RefreshFirstRed()
        {
            // Does nothing while the main window does not exist; the check is not queued for
            // later.
            if (MainWindowManager.GetInstance().GetWindow() != null)
            {
                MainWindowManager.GetInstance().GetWindow().CheckGiftCanGet();
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain data rows for reward and gift lists; the constructors do nothing.
    /// </summary>
    public class firstRecharge
    {
        public int itemId;
        public int itemNum;
        public firstRecharge() { }
    }

    public class debarkAwardItem
    {
        public int itemId;
        public int itemNum;
        public int itemDay;
        public int itemAwardNum;
        public string itemCondition;

        public debarkAwardItem() { }
    }

    public class nobleGiftItem
    {
        public int vipNum;
        public int itemId;
        public int modleId;
        public string attribute;
        public nobleGiftItem() { }
    }

    /// <summary>
    /// 成就任务
    /// </summary>
    public class AchievementTask
    {
        public int id;
        public bool isComplete;
        public int type;
        public string trackStr;
        public byte awardVitality;
    }

    public class RewardInfo
    {
        public byte type;
        public int itemId;
        public int count;
        public bool isBinding;
    }
    /// <summary>
    /// 成就数据
    /// </summary>
    public class AchievementInfo
    {
        private List<AchievementTask> achievementList = new List<AchievementTask>();

        private byte credits;
        private List<int> awardList = new List<int>();
        private byte remainLotteryNum;
        public long remainTimeMs;
        public long currentHistorMs;
        public int cellNum = 0;
        public int openNaJieDays = 0;
        public bool isTodayFirst = false;
        public bool isCanAcceptGift = false; //能否领取礼包
        public List<int> waitingShowAchievementList = new List<int>();
        public List<RewardInfo> timeRewardList = new List<RewardInfo>();
        public bool stageIsNotOver = true;

        /// <summary>
        /// 从成就显示队列中移除，用于显示完成后
        /// </summary>
        public void RemoveAchievementIdFromWaitingShowList()
        {
            // Dequeues the head id after writing a PlayerPrefs key built from it and the player's
            // IndexID; id 12 with IndexID 345 gives achievement_id12345. If Data is null the head
            // stays queued. The stored key stops that achievement being queued again.
            if (waitingShowAchievementList.Count > 0)
            {
                int id = waitingShowAchievementList[0];
                if (PlayerGameInfo.GetInst().Data == null) return;
                string key = string.Format("{0}{1}{2}", "achievement_id", id, PlayerGameInfo.GetInst().Data.IndexID);
                PlayerPrefs.SetInt(key, id);
                waitingShowAchievementList.RemoveAt(0);
            }
        }

        /// <summary>
        /// 加入成就显示队列，用于显示为完成状态
        /// </summary>
        /// <param name="id"></param>
        public bool AddToWaitingShowAchievementList(int id, bool isCompleted)
        {
            // Queues a completed achievement only when its PlayerPrefs key is absent. The key is
            // written only on removal, so an id added twice before being shown is queued twice.
            // Returns false for incomplete ones and when Data is null.
            if (isCompleted)
            {
                if (PlayerGameInfo.GetInst().Data == null) return false;
                string key = string.Format("{0}{1}{2}", "achievement_id", id, PlayerGameInfo.GetInst().Data.IndexID);
                if (!PlayerPrefs.HasKey(key))
                {
                    waitingShowAchievementList.Add(id);
                    return true;
                }
            }
            return false;
        }

        public int GetAchievementIdOfFirst()
        {
            // Peeks without removing; returns -1 when the queue is empty.
            if (waitingShowAchievementList.Count > 0)
            {
                return waitingShowAchievementList[0];
            }
            return -1;
        }

        /// <summary>
        /// 根据成就ID获得成就任务类实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public AchievementTask GetAchievementTaskById(int id)
        {
            // Linear search returning the first task with the id, or null.
            for (int i = 0; i < achievementList.Count; i++)
            {
                AchievementTask task = achievementList[i];
                if (task.id == id)
                {
                    return task;
                }
            }
            return null;
        }

        public void ClearData()
        {
            // Resets the private lists, counters and the show queue; the other public fields, such
            // as the time values and timeRewardList, keep their values.
            achievementList.Clear();
            credits = 0;
            awardList.Clear();
            remainLotteryNum = 0;
            waitingShowAchievementList.Clear();
        }

        public List<int> AwardList
        {
            get { return awardList; }
            set { awardList = value; }
        }

        public List<AchievementTask> AchievementList
        {
            get { return achievementList; }
            set { achievementList = value; }
        }

        public byte Credits
        {
            get { return credits; }
            set { credits = value; }
        }

        public byte RemainLotteryNum
        {
            get { return remainLotteryNum; }
            set
            {
                remainLotteryNum = value;
                if (remainLotteryNum < 0)
                {
                    remainLotteryNum = 0;
                }
            }
        }
    }
    /// <summary>
    /// 货币信息
    /// </summary>
    public class CurrencyInfo
    {
        public int currentDiamondCount; //钻石数量
        public int currentGoldCoinsCount;//游戏币
        public int storeGoldCoinsCount;  //储蓄游戏币
        public int cashGiftCount;       //礼金数量
        public List<ProData> magicEnergys = new List<ProData>();    //魔能，key操作ExpInsetType枚举，value操作扩充值
        public int crystalPoint;        //结晶点
        public int bindDiamondCount;   //绑定钻石数量
        public int battlegroundHonor;  //战场荣誉货币数量
        public int bindGoldCoinsCount;  //绑定金钱

        /// <summary>
        /// 获取总钻石数量
        /// </summary>
        public int GetAllDiamond()
        {
            // Bound plus current diamonds; 30 bound and 70 current give 100.
            return bindDiamondCount + currentDiamondCount;
        }

        public int GetAllGoldCoinsCount()
        {
            // Current plus bound coins, with stored coins not included.
            return currentGoldCoinsCount + bindGoldCoinsCount;
        }
        public int GetMagicEnergyByInsetType(int type)
        {
            // Returns the first entry whose key equals type, with val cast to int; 0 when no entry
            // has that key.
            for (int i = 0; i < magicEnergys.Count; i++)
            {
                ProData temp = magicEnergys[i];
                if (temp.key == type)
                {
                    return (int)temp.val;
                }
            }

            //没找到就返回0
            return 0;
        }
    }

    /// <summary>
    /// Plain field-fight data; nothing in this file fills or reads it.
    /// </summary>
    public class FieldFightInfo
    {
        public long startTimeMs;
        public long reaminTime;
        public long endTimeMs;
        public byte fightState;
        /// <summary>
        /// keyID
        /// </summary>
        public Dictionary<int, FieldFightMapInfo> mapInfoDir = new Dictionary<int, FieldFightMapInfo>();
    }

    public class FieldFightMapInfo
    {
        public int mapId;
        public byte state;
        public byte areaState;
        public List<FieldFightRankingInfo> rankingList = new List<FieldFightRankingInfo>();
    }
    /// <summary>
    /// 排名
    /// </summary>
    public class FieldFightRankingInfo
    {
        public byte raningId;
        public string jiaZuName;
        public int jiaZuScore;
        public string memberName;
        public int memberScore;
        public byte occupation;
        public int level;
    }
}
