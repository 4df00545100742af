/*
 * Drives the locally controlled hero: it turns move, joystick-direction and skill-button commands
 * into state-machine transitions, skill requests to the server, and auto-navigation. Skill input
 * flows InputUseSkill → CanCastSkill → RealUseSkill → SkillToTag or SkillNoTag →
 * RequestCastSkillToTarget → Attack, while the A3A session on fsmSession steps the Key_25/26/27
 * chain. Navigation stores a NaviSession on fsmSession through SetNaviSession, AutoGoToPos queues
 * a MoveTo command, and arrival runs OnAutoGotoPosiArrived, which picks collecting, NPC dialogue
 * or task follow-up. VTick advances the mount timers, and the HeroRidingState setter is the shared
 * way to dismount. ReclaimItem resets every per-instance field so a pooled pawn can be reused.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class HumanPawn : Pawn
    {

        #region 补丁
        //临时补丁
        private float patch_lastSendPosiTime = 0;
        #endregion
        /// <summary>
        /// 待命保存点和时间 
        /// </summary>
        private float tempTime = 0;//待命时间
        /// <summary>
        /// While MountWindowManager reports MountState true, VTick adds frame time to tempTime;
        /// once it passes this value the mount state 1 is sent and tempTime restarts at 0. For
        /// example, with 0.5 s frames the send happens on the fifth tick (2.5 &gt; 2).
        /// </summary>
        private float saveTime = 2f;//保存时间
        /// <summary>
        /// IsBreakMount allows interrupting mount loading only while tempTime is at most this
        /// value, so the first second of loading is breakable from Stand.
        /// </summary>
        private float breakTime = 1f;//打断时间时间
        private GameObject mountEff;
        /// <summary>
        /// Once tempTime exceeds this value, VTick plays the mount effect. Because PlayMountEff
        /// clears isCanPlay, the effect plays once per loading cycle until something sets isCanPlay
        /// back to true.
        /// </summary>
        private float effTime = 1.5f;
        /// <summary>
        /// Gate for PlayMountEff. It is cleared when the effect plays and set again by the
        /// HeroRidingState setter (on dismount), BreakMountLoading and ReclaimItem.
        /// </summary>
        public bool isCanPlay = true;
        /// <summary>
        /// Set by MoveTo when a MoveToPosition is cross-map, long, or follows a node path; it marks
        /// that the current move qualified for mounting.
        /// </summary>
        public bool isCanUpForMount = false;
        /// <summary>
        /// Per-hero cooldown tracker. Skill casts start client, public and action cooldowns here,
        /// and movement checks CanMove on it. ReclaimItem replaces it with a fresh instance.
        /// </summary>
        private HeroCD m_iHeroCD = new HeroCD();
        private MelroLix.ARpg.GameInfo.HeroSkillInfo m_iCurSkillInfo = null;
        public MelroLix.ARpg.GameInfo.HeroSkillInfo CurSkillInfo
        {
            get { return m_iCurSkillInfo; }
            set { m_iCurSkillInfo = value; }
        }
        private bool _heroRidingState = false;

        public HeroCD HeroCDData
        {
            get { return m_iHeroCD; }
        }
        /// <summary>
        /// Only assigning false has side effects: tempTime is reset, the mount window is told to
        /// dismount, and the mount effect is re-armed. Assigning true just stores the flag, which
        /// ChangeAvater also does by writing the field directly.
        /// </summary>
        public bool HeroRidingState
        {
            get
            {
                return _heroRidingState;
            }
            set
            {
                _heroRidingState = value;
                if (!_heroRidingState)
                {
                    tempTime = 0f;
                    MountWindowManager.GetInstance().DownMountEvent();
                    isCanPlay = true;
                }
            }
        }
        private NpcPawn m_aSelectNpc = null;
        private bool isAutoFindRoad = false;

        public NpcPawn SelectNpc
        {
            get { return m_aSelectNpc; }
            set { m_aSelectNpc = value; }
        }

        /// <summary>
        /// 当前是否自动寻路
        /// </summary>
        public bool isAutoFindCon = false;
        /// <summary>
        /// Position captured when an NPC is selected on arrival. VTick keeps turning SelectNpc
        /// toward this point each frame while an NPC stays selected.
        /// </summary>
        private Vector3 humanTemp = Vector3.zero;

        public int m_CurrNpcType = 0;
        /// <summary>
        /// Model id of the NPC that ShowNpcDialogueWindow works with; -1 means none, which makes
        /// that method skip all NPC dialogue handling.
        /// </summary>
        public int m_npcModelId = -1;
        /// <summary>
        /// 任务更新时同时更新Npc窗口
        /// </summary>
        public Table_TaskContent m_quest = null;

        public bool m_bNpcWinShow = false;

        public int m_nDoingTaskMark = 0;

        public bool m_nSubmitTask = false;
        #region 属性

        /// <summary>
        /// Every assignment, even of an unchanged value, queues a new AutoFindRoad command carrying
        /// the flag, so other listeners learn the state through the command queue rather than by
        /// polling.
        /// </summary>
        public bool AutoFindRoadState
        {
            get { return isAutoFindRoad; }
            set
            {
                isAutoFindRoad = value;
                AutoFindRoad cmd = (AutoFindRoad)TEngineFactory.CreateCommand(CommandType.eCmdType_AutoFindRoad);
                cmd.idontknow = isAutoFindRoad;
                CommandManager.GetIns().VQueueCommand(cmd);
            }
        }
        //--------------------------------------------------------------------
        public int CollectQuestId;//存储自动跑去采集时，任务信息
        private int m_CurPlayerMusicid = 0;
        public int CurPlayerMusicId
        {
            get { return m_CurPlayerMusicid; }
            set { m_CurPlayerMusicid = value; }
        }
        private int m_CurBossIndexID = 0;
        public int CurBossIndexID
        {
            get { return m_CurBossIndexID; }
            set { m_CurBossIndexID = value; }
        }
        private List<int> m_NPCPlaySoundCache = null;
        private string nowPlaySoundFile = null;
        public NaviSession naviSession;
        /// <summary>
        /// Created lazily on first read, so code going through this property never sees null.
        /// stopFormerNPCSound reads the backing field directly and so depends on PlayNPCSound
        /// having touched this property first.
        /// </summary>
        public List<int> NPCPlaySoundCache
        {  
            get {
                if (m_NPCPlaySoundCache == null)
                {
                    m_NPCPlaySoundCache = new List<int>();
                }
                return m_NPCPlaySoundCache;    
            }
            set { m_NPCPlaySoundCache = value; }
        }
        #endregion

        #region 初始化
        public override void VInit()
        {
            base.VInit();
        }

        /// <summary>
        /// Subscribes the four input handlers by command type. VRemoveListenerToICommandManagerPtr
        /// must remove the same four pairs, or a reclaimed pawn keeps receiving commands.
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(this.MoveTo, (byte)CommandType.eCmdType_MoveTo);
            CommandManager.GetIns().VAddListener(this.MoveToDir, (byte)CommandType.eCmdType_MoveToDir);
            CommandManager.GetIns().VAddListener(this.InputUseSkill, (byte)CommandType.eCmdType_InputUseSkill);
            CommandManager.GetIns().VAddListener(this.ShowDiaoXianMsg, (byte)CommandType.eCmdType_DiaoXianMsg);
        }


        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(this.MoveTo, (byte)CommandType.eCmdType_MoveTo);
            CommandManager.GetIns().VRemoveListener(this.MoveToDir, (byte)CommandType.eCmdType_MoveToDir);
            CommandManager.GetIns().VRemoveListener(this.InputUseSkill, (byte)CommandType.eCmdType_InputUseSkill);
            CommandManager.GetIns().VRemoveListener(this.ShowDiaoXianMsg, (byte)CommandType.eCmdType_DiaoXianMsg);

        }

        /// <summary>
        /// 注册命令处理
        /// </summary>
        protected override void VRegisterCommand()
        {
            // Binds command types to factories, so TEngineFactory.CreateCommand returns the
            // concrete classes this file later casts to. For example, MoveTo casts eCmdType_MoveTo
            // commands to MoveToPositionCommand, which holds only because of the registration
            // below.
            base.VRegisterCommand();
            //发送技能
            TEngineFactory.RegisterCommand(CommandType.eCmdType_SendUseSkill, delegate() { return new Send_UseSkill(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_SendActivateSkill, delegate() { return new Send_ActivateSkill(); });
            //装备强化
            TEngineFactory.RegisterCommand(CommandType.eCmdType_IntensifyEquip, delegate () { return new IntensifyEquipLogicCommand(); });
            //纳戒抽奖抽奖结果返回命令
            TEngineFactory.RegisterCommand(CommandType.eCmdType_NAJIE_LOTTERY_BACK, delegate() { return new NaJieLotteryResultCommand(); });
            //纳戒在线领取弹框奖励返回
            TEngineFactory.RegisterCommand(CommandType.eCmdType_NAJIE_GET_TIME_REWARD_BACK, delegate() { return new NaJieTimeRewardCommand(); });
            //活动副本聊天
            TEngineFactory.RegisterCommand(CommandType.eCmdType_FUBEN_TAO_LUN, delegate() { return new FuBenTaoLunCommand(); });
            //聊天界面点赞返回的命令
            TEngineFactory.RegisterCommand(CommandType.eCmdType_FUBEN_TAO_LUN_CLICK_GOOD_BACK, delegate() { return new FuBenTaoLunClickGoodCommand(); });
            //聊天发送消息返回的命令
            TEngineFactory.RegisterCommand(CommandType.eCmdType_FUBEN_TAO_LUN_SEND_MSG_BACK, delegate() { return new FuBenTaoLunSendMsgBackCommand(); });
            //排行相关返回
            TEngineFactory.RegisterCommand(CommandType.eCmdType_Ranking_Back, delegate() { return new RankingBackCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_FENGYUNBANG_UIINFO_BACK, delegate() { return new FengYunBangUIInfoBackCommand(); });
            //倍率返回的命令
            TEngineFactory.RegisterCommand(CommandType.eCmdType_PurchaseCount_BACK, delegate () { return new PurchaseCountBackCommand(); });
            //宠物UI模型显示返回的命令
            TEngineFactory.RegisterCommand(CommandType.eCmdType_UIPlayerModelBack, delegate () { return new UIPlayerModelBackCommand(); });
            //摇杆移动相关
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MoveTo, delegate() { return new MoveToPositionCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MoveToDir, delegate() { return new MoveToDirCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MoveToDirStop, delegate () { return new PlayerMoveDirStop(); });
            //任务相关返回命令
            TEngineFactory.RegisterCommand(CommandType.eCmdType_GiveUpTask, delegate() { return new GiveUpTaskCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_DeliverTask, delegate() { return new DeliverTaskCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_AcceptTask, delegate() { return new AcceptTaskCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_DialogueTask, delegate() { return new DialogueTaskCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_GatherUp, delegate() { return new GatherUpTaskCommand(); });

            //断线提示信息
            TEngineFactory.RegisterCommand(CommandType.eCmdType_DiaoXianMsg, delegate()
            {
                DiaoxianSysMeg cmd = new DiaoxianSysMeg();
                return cmd;
            });
        }
        #endregion
        #region 驱动

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            //面向目标
            if (SelectNpc != null && SelectNpc.ActorModule != null)
            {
                // Keeps the selected NPC turned toward the position recorded when it was selected,
                // for as long as SelectNpc and its actor module exist.
                SelectNpc.ActorModule.FaceTo(humanTemp,true);
            }
            // The check runs before tempTime is increased, so the effect fires on the tick after
            // tempTime first exceeds effTime. With 0.5 s frames that is the fourth tick (tempTime
            // 2.0 is seen only as 1.5 on the third).
            if (tempTime >effTime && isCanPlay )
            {
                PlayMountEff();
            }
            // The timer only advances while MountState is true; once it exceeds saveTime, mount
            // state 1 is sent and the timer restarts, so with a steady state the send repeats
            // roughly every saveTime seconds.
            if (MountWindowManager.GetInstance().MountState == true)
            {
                tempTime += deltaTime;
                if (tempTime > saveTime)
                {
                    MountWindowManager.GetInstance().SendMountState(1);
                    tempTime = 0f;
                }
            }
            // Pickup requests are checked every frame, independent of the mount state.
            DropItemLogic.GetInst().CheckSendPickupRequest();
        }
        //中断坐骑加载
        public void BreakMountLoading()
        {
            // Only acts while mount loading is active; dismounting through HeroRidingState already
            // resets tempTime and isCanPlay, and the two lines after it repeat those resets.
            if (MountWindowManager.GetInstance().MountState == true)
            {
                HeroRidingState = false;
                isCanPlay = true;
                tempTime = 0f;
            }
        }
        //不同状态下是否能中断坐骑加载 true:能  false:不能
        public bool IsBreakMount()
        {
            // Both operands of the non-short-circuit & are evaluated. The result is true only in
            // Stand with tempTime at most breakTime, e.g. Stand at tempTime 0.8 gives true, at 1.2
            // gives false.
            bool result = CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Stand)&(tempTime<=breakTime);
            return result;
        }
         /// <summary>
         /// Left empty, so command factories registered in VRegisterCommand stay registered after
         /// this pawn is removed.
         /// </summary>
         protected override void VRemoveCommandRegister(){}
        #endregion

        #region 变身
        public override void Create(int layer = 26)
        {
            // Model and body avatar ids come from Occupation minus one, so occupation 1 maps to id
            // 0.
            Data.ModelID = Data.Occupation - 1;
            Data.NormalBodyAvatarID = Data.Occupation - 1;
            // The base receives layer 25 whatever value is passed in through the layer parameter.
            base.Create(25);
            PawnModule.VAddMusicAndSoundListener();
            // Music listeners must be added before the current map's music is started on the next
            // line.
            PawnModule.VPlayMusic(TableManager.curMap.musicname,true);
        }

        public void ChangeAvateThisData()
        {
            ChangeAvater();
        }

        /// <summary>
        /// Marks the body translucent and, when avatar changes are allowed and the hero is not in
        /// sheep form, rebuilds the avatar and weapon, sends mount state 2 and dismounts, then
        /// refreshes fire level and wing.
        /// </summary>
        public void TransLucencePlayer()
        {
            bodyType = PAWN_BODY_TYPE.TRANSLUCENCE;
            if (CanChangeAvatar() && (!Data.isSheep)  )
            {
                InitChangeExplicit(false);
                InitWeapon();
                ChangeAvatarAndWeapon(Data.HeadWearId, Data.DressId, Data.PantsId, Data.OutfitAvatarId, true,true);
                MountWindowManager.GetInstance().SendMountState(2);
                HeroRidingState = false;
                PawnModule.ChangeFire(Data.FirelLevel);
                int wingId = (Data.DouYiMustID != 0) ? Data.DouYiMustID : Data.DouYiWingIDYX;
                //如果激活斗印
                if (wingId <= 0 && Data.DouYiWingID != 0)
                {
                    wingId = Data.DouYiWingID;
                }
                wingId = -1;
                PawnModule.ChangeWing(wingId);
            }
        }

        /// <summary>
        /// Without an actor module nothing is shown and bodyType keeps its old value.
        /// </summary>
        public void ShowPlayer()
        {
            if (ActorModule == null)
            {
                return;
            }
            ActorModule.GetGameObject().SetActive(true);
            // Coming back from translucent rebuilds the avatar with the normal appearance before
            // bodyType switches to SHOW; the order matters because bodyType is still TRANSLUCENCE
            // while ChangeAvater runs.
            if (bodyType == PAWN_BODY_TYPE.TRANSLUCENCE)
            {
                ChangeAvater();
            }
            bodyType = PAWN_BODY_TYPE.SHOW;
        }

        /// <summary>
        /// Rebuilds the visible body. The normal form restores head wear, dress, pants, outfit,
        /// mount and wing; the sheep form clears the skin, dismounts if the mount is open, and
        /// applies the model from bodyModelMeta.
        /// </summary>
        protected override void ChangeAvater()
        {
            if (CanChangeAvatar())
            {
                if (!Data.isSheep)
                {
                    InitChangeExplicit(false);
                    InitWeapon();
                    ChangeAvatarAndWeapon(Data.HeadWearId, Data.DressId, Data.PantsId, Data.OutfitAvatarId, true, false);

                    // When the mount window says the player rides, the mount model is applied and
                    // the riding flag is set through the field, so the setter's dismount side
                    // effects do not run.
                    if (MountWindowManager.GetInstance().PlayerRidMount)
                    {
                        PawnModule.SetMountState(Data.AircraftAvatarId);
                        _heroRidingState = true;
                    }
                    // Wing choice: DouYiMustID wins when nonzero, otherwise DouYiWingIDYX; if that
                    // is not positive, a nonzero DouYiWingID is used. For example Must 0, YX 0,
                    // WingID 7 gives 7; Must 0, YX 3 gives 3.
                    int wingId = (Data.DouYiMustID != 0) ? Data.DouYiMustID : Data.DouYiWingIDYX;
                    //如果激活斗印
                    if (wingId <= 0 && Data.DouYiWingID != 0)
                    {
                        wingId = Data.DouYiWingID;
                    }
                    PawnModule.ChangeWing(wingId);
                    PawnModule.ChangeAvatarOK();
                }
                else
                {

                    this.ClearPlayerSkin(false);
                    if (MountWindowManager.GetInstance().IsOpenZuoqi)
                    {
                        HeroRidingState = false;
                    }
                    Table_ModelInfo meta = Data.bodyModelMeta;
                    SimpleChangeSkin(meta.zhiye, meta.equip, meta.bones);
                    PawnModule.ChangeFire(Data.FirelLevel);
                    PawnModule.ChangeAvatarOK();
                }
            }
        }
        #endregion

        /// <summary>
        /// 资源是否加载成功回调
        /// </summary>
        protected override void OnLoadResourceSucceedEvent(int nModuleType)
        {
            base.OnLoadResourceSucceedEvent(nModuleType);
            // Module type 1 restarts the animation matching the current state, so a freshly loaded
            // model does not stay in a default pose while moving, dying, dead or sitting.
            if (nModuleType == 1)
            {
                switch (CurrentState.eStateType)
                {
                    case Pawn_State_Type.ePawnState_MoveToPosition:
                    case Pawn_State_Type.ePawnState_MoveToActor:
                    case Pawn_State_Type.ePawnState_MoveToPath:
                        CrossFade("walk", WrapMode.Loop, .3f);
                        break;
                    case Pawn_State_Type.ePawnState_Dying:
                        PlayOnce("death", 1.0f, WrapMode.ClampForever);
                        break;
                    case Pawn_State_Type.ePawnState_Die:
                        StopAtEnd("death");
                        break;
                    case Pawn_State_Type.ePawnState_Sit:
                        CrossFade("sit", WrapMode.Loop, .3f);
                        break;
                    default:
                        CrossFade("stand", WrapMode.Loop, .3f);
                        break;

                }
            }
            // Buff effects and the avatar are refreshed after every successful resource load, not
            // only for module type 1.
            Data.buffsInfo.CreateBuffEffect(Data.IndexID);
            ChangeAvater();
        }
        //下马
        public void CheckMountState()
        {
            // Mounting is only requested when the hero is not in sheep form, not in combat, not
            // already riding, the mount feature is open, no mount loading is running, and the life
            // state is LIFESTATE_ROOTSURVIVAL.
            ChekMountStateForUpMount();
        }

        //骑马检测状态
        private void ChekMountStateForUpMount()
        {
            //坐骑状态，录状态
            if (!Data.isSheep &&
                !PlayerGameInfo.GetInst().IsCombat &&
                !HeroRidingState &&
                MountWindowManager.GetInstance().IsOpenZuoqi &&
                MountWindowManager.GetInstance().MountState == false &&
                Data.LifeState == (int)AI_LifeState.LIFESTATE_ROOTSURVIVAL
                )
            {
                MountWindowManager.GetInstance().PlayerUpZuoqiState();
            }
        }

        //手动走路寻路
        private void MoveTo(IEngineCommandDataPtr cmd)
        {
            // Move commands are ignored while frozen or while PlayerGameInfo forbids movement;
            // none of the later state (A3A session, auto fight, selection) is touched in that
            // case.
            if (Data.isFroze || Data.isFrozePrivate || !PlayerGameInfo.GetInst().CanMove)
            {
                return;
            }
            // Manual movement ends any A3A chain so the hero does not keep attacking after walking
            // away.
            ClearAutoThreeAttackSession();
            // Auto fight is switched off on manual movement unless the public naviSession field is
            // the pickup one flagged FLAG_GUAJIPICK_ITEM, so auto-fight pickup walks do not cancel
            // auto fight. With no naviSession it stays on.
            if (naviSession != null && naviSession.flag != "FLAG_GUAJIPICK_ITEM")
            {
                AutoFightManager.Instance.IsAutoFight = false;
            }
            // A running progress bar that is not the mount one is finished early and the hero
            // stands before the new move starts.
            if (ProgressBarWindowManager.GetInstance().progressing && !ProgressBarWindowManager.GetInstance().isZuoqi)
            {
                ProgressBarWindowManager.GetInstance().TimeOverEvent();
                StateHandler.Stand();
            }
            // The auto-find-road flag mirrors isAutoFindCon on every move, so each move also
            // queues an AutoFindRoad command.
            if (isAutoFindCon)
            {
                AutoFindRoadState = true;
            }
            else
            {
                AutoFindRoadState = false;
            }
            // Only Stand, Sit and an existing MoveToPosition accept a new move, and then only when
            // the move cooldown allows it; other states silently drop the command.
            if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand ||
                CurrentState.eStateType == Pawn_State_Type.ePawnState_Sit ||
                CurrentState.eStateType == Pawn_State_Type.ePawnState_MoveToPosition)
            {
                if (HeroCDData.CanMove())
                {
                    StateHandler.MoveTo(cmd);
                }
            }
            // The selected NPC is cleared for every move that passes the first guard, even when
            // the state did not accept the move.
            SelectNpc = null;
            if (CurrentState.eStateType == Pawn_State_Type.ePawnState_MoveToPosition)
            {
                // The cast to BaseStateMove and the MoveToPositionCommand casts assume the
                // MoveToPosition state and the eCmdType_MoveTo factory registered above.
                object[] newcurrNodeList = (CurrentState as BaseStateMove).GetCurrNodeList();
                isCanUpForMount = false;
                // Mount is requested in three cases: a target map id other than -1 and the current
                // map, an empty node list with a straight distance of at least 70 (for example 80
                // units away), or a non-empty node list from task navigation.
                if (((MoveToPositionCommand)cmd).nAimID != -1 && ((MoveToPositionCommand)cmd).nAimID != TableManager.curMap.mID)//去往跨地图
                {
                    isCanUpForMount = true;
                    ChekMountStateForUpMount();
                }
                else if (newcurrNodeList.Length == 0 && Vector3.Distance(Postion, ((MoveToPositionCommand)cmd).vPos) >= 70f)//地图内较远距离
                {
                    isCanUpForMount = true;
                    ChekMountStateForUpMount();
                }
                else if (newcurrNodeList.Length != 0)//任务自动寻路改变状态
                {
                    isCanUpForMount = true;
                    ChekMountStateForUpMount();
                }
            }
        }
        /// <summary>
        /// 根据摇杆方向移动
        /// </summary>
        private void MoveToDir(IEngineCommandDataPtr cmd)
        {
            // Joystick movement turns off both auto-pathing flags before handing angle, rotation
            // and normalized vector to the state handler.
            AutoFindRoadState = false;
            isAutoFindCon = false;
            StateHandler.MoveToDir(((MoveToDirCommand)cmd).angle,
            ((MoveToDirCommand)cmd).rotation, ((MoveToDirCommand)cmd)._currVecNormalize);
        }

        /// <summary>
        /// Button handler: blocks input while jumping or flying, filters the target selected on the
        /// self pawn, turns to face an attackable target, then passes the skill id to
        /// InputUseSkill(int).
        /// </summary>
        private void InputUseSkill(IEngineCommandDataPtr cmd)
        {
            // 跳跃时不允许输入
            if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Jump | CurrentState.eStateType == Pawn_State_Type.ePawnState_Fly)
            {
                SystemMessageManager.GetInst().Msg(10043009, (byte)MESSAGE_TYPE.MT_USER);
                return;
            }

            // The command is cast to OnClickSkillButtonEvent, which the eCmdType_InputUseSkill
            // sender must supply.
            OnClickSkillButtonEvent skillCmd = (OnClickSkillButtonEvent)cmd;
            int skillID = skillCmd.skillID;

            // The target is read from ActorsManager's self pawn, not from this instance's
            // SeleteActor.
            Actor curObj = ActorsManager.Instance.SelfPawn.SeleteActor;
            //修改锁定
            if (curObj != null && curObj.Data.Type == (byte)ENTITY_TYPE.TYPE_ITEM)
                return;
            // An attackable NPC selection is dropped and the press is consumed without casting; a
            // selected item makes the press return before that. A non-attackable target is treated
            // as no target.
            if (curObj != null && curObj.CanBeAttaced(false))
            {
                IsTabBtnSelectEnemy = false;
                if (curObj.Data.Type == (byte)ENTITY_TYPE.TYPE_NPC)
                {
                    SeleteActor = null;
                    return;
                }
                ActorModule.FaceTo(curObj.Postion); //先转向选中目标

            }
            else
            {
                curObj = null;
            }

            // Resolves to the int overload, which holds the casting logic shared with Idle's
            // automatic basic attack.
            InputUseSkill(skillID);
        }
        /// <summary>
        /// 清除选中的目标
        /// </summary>
        public void ClearHumanSeleteActor()
        {
            SeleteActor = null;
        }

        private void ShowDiaoXianMsg(IEngineCommandDataPtr cmd)
        {
            // Disconnect notices are shown as a system message through SystemMessageManager.
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("与服务器断开连接"), true, false);
        }
       

        /// <summary>
        /// Two branches: the Key_25 skill starts or continues an A3A session, while any other skill
        /// either interrupts a running A3A (casting now or queuing it as breakSkillID) or is cast
        /// directly after target checks.
        /// </summary>
        public void InputUseSkill(int skillID)
        {
            // The key slot, not the skill id, decides the branch, so any skill bound to Key_25
            // takes the A3A path.
            int key = PlayerGameInfo.GetInst().SkillInfo.GetKeyBySkillID(skillID);
            if (key == (int)HeroSkillKey.Key_25)
            {
                //剑印单独处理
                if (fsmSession.a3aSession == null)
                {
                    // With no session, a failed target or range check clears the selection and
                    // stops before any session is created.
                    if (FindEnemyAndCheckCanMove(skillID) == false)
                    {
                        SeleteActor = null;
                        return;
                    }

                    // The session is started unless there is no selected target while auto fight
                    // runs.
                    if (!(ActorsManager.Instance.SelfPawn.SeleteActor == null && AutoFightManager.Instance.IsAutoFight)) //青峰战场取消前端自动攻击时
                    {
                        StartAutoThreeAttackSession();
                    }

                    // If the hero is already in AttackBreak, the session just created is dropped
                    // again.
                    if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_AttackBreak))
                    {
                        fsmSession.a3aSession = null;
                    }
                }
                else if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Stand)||CurrentState.IsCurrState(Pawn_State_Type.ePawnState_AttackBreak))
                {
                    StartAutoThreeAttackSession();
                }
            }
            else
            {
                // During a running A3A, FindEnemy runs first so the selected target exists before
                // the cast check uses it.
                if (fsmSession.a3aSession != null)
                {
                    //是为了设定seletarget，保证声纳位置的正确。
                    FindEnemy(skillID);
                    // When the skill can be cast now, the A3A session ends and the skill is used;
                    // otherwise it is stored as breakSkillID for the session to use later.
                    if (CanCastSkill(skillID, true, true))
                    {
                        fsmSession.a3aSession = null;
                        UseSkill(skillID);

                    }
                    else
                    {
                        fsmSession.a3aSession.breakSkillID = skillID;
                    }
                }
                else
                {

                    //A3A中途用非剑印技能，且是Dash状态下
                    if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Dash)
                    {
                        // In Dash a session is created on purpose so the pressed skill can ride on
                        // it as breakSkillID; the cast below still runs.
                        StartAutoThreeAttackSession();
                        fsmSession.a3aSession.breakSkillID = skillID;
                    }

                    // A failed target check clears the selection and stops, as in the Key_25
                    // branch.
                    if (FindEnemyAndCheckCanMove(skillID) == false)
                    {
                        SeleteActor = null;
                        return;
                    }

                    //是否是自动攻击状态

                    if (AutoFightManager.Instance.IsAutoFight) 
                    {
                        // Under auto fight, FindEnemy runs again without the release-type shortcut
                        // so an auto target can be chosen; with still no target the cast is
                        // skipped.
                        FindEnemy(skillID, false);
                        if (SeleteActor == null)
                        {
                            return;
                        }
                    }
                    UseSkill(skillID);
                }
            }
        }

 
        /// <summary>
        /// 检测移动状态下使用技能
        /// </summary>
        /// <param name="sk"></param>
        /// <returns></returns>
        private bool CheckMoveDirUseSkill(SkillGui_ID sk)
        {
            // Range is checked only while moving by joystick; in any other state, or with no
            // skill, the answer is true.
            if (sk != null)
            {
                if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_MoveToDir))
                {
                    return GameRule.IsCastSkillDistOK(this, SeleteActor, sk.id);
                }
            }
            return true;
        }
        /// <summary>
        /// 查找并检查目标是否可以移动
        /// </summary>
        /// <param name="skillID"></param>
        /// <returns></returns>
        private bool FindEnemyAndCheckCanMove(int skillID)
        {
            // Returns true when the skill is unknown, for release type 1, and for release type 2
            // outside auto fight; everything else goes to the joystick range check. Because of
            // operator precedence, the condition reads as (type 1 with meta present) or (not auto
            // fight and type 2).
            SkillGui_ID sk = FindEnemy(skillID);
            if (sk == null)
            {
                return true;
            }
            // 对自己/自动施法 和 手动非攻击技能 不需要检查。
            if (sk != null && sk.meta != null && sk.meta.releaseType == 1 ||      // 自动施放
               !AutoFightManager.Instance.IsAutoFight && sk.meta.releaseType == 2 )//手动非敌对
            {
                return true;
            }
            return CheckMoveDirUseSkill(sk);
        }
    
        /// <summary>
        /// 查找玩家选中的目标
        /// </summary>
        /// <returns></returns>
        private SkillGui_ID FindEnemy(int skillID, bool checkSkill = true)
        {

            // Returns the skill entry for the id or null. Skills whose release type is not 0
            // return early when checkSkill is true, so only type 0 (or checkSkill false) reaches
            // target lookup.
            SkillGui_ID sk = PlayerGameInfo.GetInst().SkillInfo.GetSkillBySkillID(skillID);
            if (sk != null)
            {
                //如果不是锁定敌人类技能
                if (checkSkill && (sk.meta.releaseType != 0))
                {
                    return sk;
                }

                //如果没有，就选取离得最近的
                if (SeleteActor == null || SeleteActor.IsDie || !SeleteActor.CanBeAttaced(false))
                {
                    // A new enemy is requested only when the current selection is missing, dead or
                    // not attackable; the result of the call is not stored here.
                    ActorsManager.Instance.GetEnemyByPlayerObject(Data.IndexID,Postion, Rotation);
                }
            }
            return sk;
        }

        /// <summary>
        /// Runs the full CanCastSkill check with tips and cooldown before casting.
        /// </summary>
        public void UseSkill(int skillid)
        {
            if (CanCastSkill(skillid, true, true))
            {
                RealUseSkill(skillid);
            }
        }
        /// <summary>
        /// 技能是否可以释放
        /// </summary>
        /// <param name="showTip">总是显示提示信息（例如是自动的时候不需要显示）</param>
        /// <param name="checkCD">检测CD</param>
        /// <returns></returns>
        public bool CanCastSkill(int skillID, bool showTip = true, bool checkCD = true)
        {
            // Checks in order: skill known, type-1 target attackable, metadata present, alive, not
            // in the isMonkey special state, cooldown, not airborne or knocked back, enough MP,
            // not standing on a blocked cell, and a target when one is needed. The first failure
            // returns false, with a tip only when showTip is set.
            SkillGui_ID vo = PlayerGameInfo.GetInst().GetSkillVO(skillID);
            if (vo == null )
            {
                return false;
            }

            // For release type 1, a selected but unattackable target blocks the cast; with no
            // selection the check passes.
            if (SeleteActor != null && vo.meta.releaseType == 1 && SeleteActor.CanBeAttaced(false) == false)
            {
                if (showTip)
                {
                    SystemMessageManager.GetInst().Msg(17037, (byte)MESSAGE_TYPE.MT_USER);
                }
                return false;
            }
            Table_SkillContent skill = vo.meta;
            if (skill == null)
            {
                return false;
            }

            if (IsDie)
                return false;

            // The special-state array is indexed by the isMonkey entry; while it is set, no skill
            // can be cast.
            if (Data.SPRITE_SPECIAL_STATE[(int)ENTITY_SPECIAL_STATE.isMonkey])
            {
                if (showTip)
                {
                    SystemMessageManager.GetInst().Msg(17035, (byte)MESSAGE_TYPE.MT_USER);
                }
                return false;
            }

            // The key-CD message only appears when the key's own cooldown is not ready; other
            // cooldown failures return false silently.
            if (checkCD && HeroCDData.CanAttack(vo.id) == false)
            {
                if (!HeroCDData.IsKeyCDOK(vo.id) && showTip)
                {
                    SystemMessageManager.GetInst().Msg(10043008, (byte)MESSAGE_TYPE.MT_USER);
                }

                return false;
            }

            // 跳跃、浮空时不允许输入技能
            if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Jump | CurrentState.eStateType == Pawn_State_Type.ePawnState_Fly | CurrentState.eStateType == Pawn_State_Type.ePawnState_BeatBack)
            {
                if (showTip)
                {
                    SystemMessageManager.GetInst().Msg(10043009, (byte)MESSAGE_TYPE.MT_USER);
                }
                return false;
            }

            // MP is checked through CheckMpisEnough, which scales the skill cost by the level
            // table.
            if (!CheckMpisEnough(skillID))
            {
                if (showTip)
                {
                    SystemMessageManager.GetInst().Msg(10043010);
                }
                return false;
            }

            //所在地方是障碍,发送一个移动包
            if (PathFindingHelp.GetInst().GetBlock((int)Postion.x, (int)Postion.z))
            {
                //补丁
                if (Time.realtimeSinceStartup - patch_lastSendPosiTime > 2)
                {
                    // While standing on a blocked cell, the current position is sent to the server
                    // at most once every 2 s of real time, and the cast fails each time. For
                    // example, attempts at 10.0 s, 11.0 s and 12.5 s send only at 10.0 s and 12.5
                    // s.
                    patch_lastSendPosiTime = Time.realtimeSinceStartup;
                    SendLineMove(Postion);
                }
                return false;
            }
            // SetDefaultAttackTarget does not choose a target; it only reports whether one is
            // selected and a controller exists.
            if (IsNeedTarget(skillID))
            {
                bool result = SetDefaultAttackTarget();
                if (result == false)
                {
                    if (showTip)
                    {
                        SystemMessageManager.GetInst().Msg(10043011); //没有攻击目标
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 把自己的移动路线发到服务器
        /// </summary>
        /// <param name="pos">自己的位置</param>
        private void SendLineMove(Vector3 pos)
        {
            // Start and end are the same point, so this tells the server the hero's current grid
            // position without moving it.
            Send_MovePath cmd = (Send_MovePath)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMoveTo);                // 发送行走消息
            cmd.moveType = ENUM_SPRITE_MOVETYPE.MOVETYPE_MOVE;
            cmd.vStart = new Vector2(pos.x, pos.z);
            cmd.vEnd = new Vector2(pos.x, pos.z);
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        /// <summary>
        /// 自动查找目标
        /// </summary>
        /// <returns></returns>
        private bool SetDefaultAttackTarget()
        {
            // False when no controller is found for ControllerId; otherwise true exactly when a
            // target is selected.
            PlayerController c = (PlayerController)ControllerManager.Instance.GetControllerByID(ControllerId);
            if (c != null)
            {
                return SeleteActor != null;
            }
            return false;
        }

        /// <summary>
        /// Release type 0 always needs a target; type 2 needs one only under auto fight for an
        /// enemy skill with a positive cast distance; everything else does not. The skill VO must
        /// exist here.
        /// </summary>
        private bool IsNeedTarget(int skillID)
        {
            SkillGui_ID vo = PlayerGameInfo.GetInst().GetSkillVO(skillID);
            Table_SkillContent skill = vo.meta;
            //是否是默认目标  
            switch (skill.releaseType)
            {
                case 0:
                    return true;
                case 2:
                    bool isAutoFight = AutoFightManager.Instance.IsAutoFight;
                    bool isEnmey = skill.IsAttackEenmy();
                    float skillDist = vo.skillDist;
                    if (isAutoFight && isEnmey && skillDist > 0)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }
//--------------------------------------------------------
        public bool CheckMpisEnough(int skillid)
        {
            // Unknown skills count as not affordable.
            Table_SkillContent skillcontent = TableManager.GetSkillContent(skillid);
            if (skillcontent == null)
            {
                return false;
            }
            Table_SkillLevelup skilllv = null;
            // A missing level row in the level-up table means no MP check, so the answer is true.
            if (TableManager.getSkillLevelsList().TryGetValue((int)Data.Level, out skilllv))
            {
                //需耗蓝量=技能本身设置的参数*玩家等级对应该技能的参数
                float mpCutShort = skilllv.mpDemand * skillcontent.mpConsume;
                // Cost is the level factor times the skill's own consumption; for example mpDemand
                // 2 and mpConsume 30 give 60, so 59 MP fails and 60 passes.
                return Data.CurrMP >= mpCutShort;
            } else
            {
                return true;
            }
        }

        /// <summary>
        /// 真实地使用技能
        /// </summary>
        /// <param name="skillID"></param>
        public void RealUseSkill(int skillID)
        {
            // Dispatches on release type: 0 casts at the selected target, 1 casts without a
            // target, 2 targets only under auto fight or copy auto for enemy skills with positive
            // range; other types do nothing.
            SkillGui_ID vo = PlayerGameInfo.GetInst().GetSkillVO(skillID);
            if (vo == null)
            {
                return;
            }
            Table_SkillContent skill = vo.meta;

            switch (skill.releaseType)
            {
                case 0:
                    SkillToTag(vo);
                    break;

                case 1:
                    SkillNoTag(vo);
                    break;

                // Type 2 is targeted if either auto-fight mode applies, otherwise untargeted; for
                // example a healing skill (not IsAttackEenmy) always goes untargeted.
                case 2:
                    {
                        bool isAutoFight = AutoFightManager.Instance.IsAutoFight;
                        bool isAutoFight_copy = AutoFightManager.Instance.CopyGuaJi.IsCopyAuto;
                        bool isEnmey = skill.IsAttackEenmy();
                        float skillDist = vo.skillDist;
                        if ((isAutoFight && isEnmey && skillDist > 0)
                            || (isAutoFight_copy && isEnmey && skillDist > 0))
                        {
                            SkillToTag(vo);
                        }
                        else
                        {
                            SkillNoTag(vo);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Casts at SeleteActor when in range; otherwise stops and chases it so the state machine
        /// can cast on arrival. The target is added to the hurt list first, in both cases.
        /// </summary>
        private void SkillToTag(SkillGui_ID skillVO)
        {
            if (skillVO == null)
            {
                return;
            }

            AramlistAdd(SeleteActor);
            Actor act = SeleteActor;

            // act is assumed non-null below; IsCastSkillDistOK decides between casting and
            // chasing.
            bool isInDist = GameRule.IsCastSkillDistOK(this, act, skillVO.id);
            if (isInDist)
            {
                // With an A3A session the hero waits for the network reply; otherwise it goes idle
                // before the request is sent.
                if(fsmSession.a3aSession != null)
                {
                    StateHandler.A3aWaitNet();
                }
                else
                {
                    Idle();
                }    

                // Barrier targets get a mechanism-direction message instead of a skill request,
                // and only while not invincible.
                if (act.Data.Type == (int)ENTITY_TYPE.TYPE_BARRIER)
                {
                    if (!act.Data.isInvincible)
                        SendMechanismDirection(skillVO.id, act.Data.IndexID, TTools.GetDir8(RotateDegree));
                }
                else
                {
                    RequestCastSkillToTarget(act, skillVO.id);
                }

                HeroSkillInfo cursk = PlayerGameInfo.GetInst().SkillInfo;
                // The client cooldown is always started; the public cooldown only for skills that
                // are not part of the three-attack chain, so chain hits do not lock other skills.
                HeroCDData.StartClientCD(skillVO.id, cursk.IsThreeAttack(skillVO.id), skillVO.SkillCDTime);
                if (!cursk.IsThreeAttack(skillVO.id))
                {
                    HeroCDData.StartPublicCD(skillVO.id, skillVO.GetCanNotMoveTime);
                }
            }
            else
            {
                // A frozen hero stays idle instead of chasing.
                if (Data.isFroze || Data.isFrozePrivate)
                {
                    Idle();
                    return;
                }
                /*
				 * 结果：自动寻路到目标位置，然后发送技能消息
				 */
                Idle();
                // Idle first clears the current action; Chase then starts MoveToActor with the
                // skill id, provided movement is allowed and a target remains.
                Chase(skillVO.id);
            }
        }

        /// <summary>
        /// Untargeted casts: release type position 1 is skipped entirely here; otherwise the
        /// request is sent with no target and cooldowns start as in SkillToTag.
        /// </summary>
        private void SkillNoTag(SkillGui_ID skillVO)
        {
            Table_SkillContent skillMeta = skillVO.meta;
            if (skillMeta.positionType == 1)   // 1传送类技能不在此处理
                return;

            Idle();

            RequestCastSkillToTarget(null, skillMeta.id);

            HeroSkillInfo cursk = PlayerGameInfo.GetInst().SkillInfo;
            HeroCDData.StartClientCD(skillVO.id, cursk.IsThreeAttack(skillVO.id), skillVO.SkillCDTime);
            if (!cursk.IsThreeAttack(skillVO.id))
            {
                HeroCDData.StartPublicCD(skillVO.id, skillVO.GetCanNotMoveTime);
            }
        }

        /// <summary>
        /// Requires CanInputMove and a selected target; then hands the skill id to the MoveToActor
        /// state so the cast happens on reaching the target.
        /// </summary>
        public void Chase(int skillID)
        {
            if (!CanInputMove())
            {
                return;
            }
            if (SeleteActor == null)
            {
                return;
            }

            StateHandler.MoveToActor(skillID);
        }
        /// <summary>
        /// 检测是否可以输入移动
        /// </summary>
        /// <returns></returns>
        public bool CanInputMove(bool checkState = true)
        {
            // Blocks movement on move cooldown, freeze, death, airborne or knocked-back states
            // (skipped when checkState is false) and when PlayerGameInfo forbids movement.
            if (!HeroCDData.CanMove())
            {
                return false;
            }
            if (Data.isFroze || Data.isFrozePrivate)
            {
                return false;
            }
            if (IsDie)
            {
                return false;
            }

            if (checkState)
            {
                //人物浮空状态下  
                if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Jump | CurrentState.eStateType == Pawn_State_Type.ePawnState_Fly | CurrentState.eStateType == Pawn_State_Type.ePawnState_BeatBack)
                {
                    return false;
                }
            }
            //判断一个临时或者午能移动的限制
            if(!PlayerGameInfo.GetInst().CanMove)
            {
                return false;
            }

            return true;
        }
        //------------------------------------------
        /// <summary>
        /// 插入到助攻队列
        /// </summary>
        /// <param name="sprite"></param>
        public void AramlistAdd(Actor sprite)
        {
            if(sprite == null)
            {
                return;
            }

            // The hurt list keeps each actor id once; duplicates are ignored.
            if (m_ltHurtActor.IndexOf(sprite.ActorId) == -1)
            {
                m_ltHurtActor.Add(sprite.ActorId);
            }
        }

        /// <summary>
        /// 发送机关触碰信息          
        /// </summary>
        /// <param name="skilldId">技能ID</param>
        /// <param name="id">机关INDEXID</param>
        /// <param name="destType">朝向方向</param>
        private void SendMechanismDirection(int skilldId, int id, byte destType)
        {
            // Message layout is id 27001, skill id, barrier index id and the 8-way direction as a
            // byte, in that order.
            RequestCommand cmd = new RequestCommand();
            cmd.add(27001);//发送指令ID
            cmd.add(skilldId);
            cmd.add(id);
            cmd.add((byte)destType);
            Net.VSendMessage(cmd);
        }
        /// <summary>
        /// 发送激活机关信息          
        /// </summary>
        /// <param name="Activa">   1正在激活 0 停止激活         </param>
        private void SendMechanismActiva(int Activa)
        {
            // Message layout is id 27002 followed by the activation flag.
            RequestCommand cmd = new RequestCommand();
            cmd.add(27002);//发送指令ID
            cmd.add(Activa);

            Net.VSendMessage(cmd);
        }

        /// <summary>
        /// 请求释放技能
        /// </summary>
        /// <param name="aActor"></param>
        /// <param name="nSkillID"></param>
        private void RequestCastSkillToTarget(Actor aActor, int nSkillID)
        {
            // Builds and triggers the skill-use command, sets the action cooldown, then runs
            // Attack so the local state and A3A chain advance with the same skill and target
            // point.
            SkillGui_ID vo = PlayerGameInfo.GetInst().GetSkillVO(nSkillID);
            if (vo == null)
            {
                return;
            }
            Table_SkillContent skillMeta = vo.meta;

            // The skill target point comes from GameRule using the skill, the optional target and
            // FACESELECT's coordinates.
            Vector3 NextCDPoint = GameRule.GetSkillPos(skillMeta.id, aActor,FACESELECT.m_x,FACESELECT.m_z);

            Send_UseSkill skillCmd = (Send_UseSkill)TEngineFactory.CreateCommand(CommandType.eCmdType_SendUseSkill);
            skillCmd.srcType = (byte)Data.Type;
            skillCmd.playerId = Data.IndexID.ToString();                  // 自己 ID
            skillCmd.skillId = skillMeta.id;              // 技能 ID
            // Coordinates are truncated to short; for example x 123.8 becomes 123.
            skillCmd.targetX = (short)(NextCDPoint.x);
            skillCmd.targetY = (short)(NextCDPoint.z);
            // Without a target the request carries id -1 and type 0.
            int type = 0;
            int id = -1;
            if (aActor != null)
            {
                id = aActor.Data.IndexID;
                type = aActor.Data.Type;
            }
            skillCmd.destid = id.ToString();    // 受技能攻击的 Id
            skillCmd.desttype = (byte)type;//受技能攻击的 Type
            skillCmd.orientationType = TTools.GetDir8(RotateDegree);
            //发送技能指令
            CommandManager.GetIns().VTriggerCommand(skillCmd);

            Table_SkillContent skillCon = TableManager.GetSkillContent(skillCmd.skillId);
            // Action time is in milliseconds and converted to seconds, e.g. 800 becomes 0.8.
            HeroCDData.SetActionCD(skillCon.GetActionTime() * 1f / 1000);

            // Attack receives the same integer target coordinates that were sent.
            Attack(id, skillCmd.skillId, (int)skillCmd.targetX, (int)skillCmd.targetY);

            //只有使用这四个技能时，开启大技能窗口
            if (nSkillID == 310 || nSkillID == 910 || nSkillID == 510 || nSkillID == 710)
            {
                QBigSkillWindowManager.GetInstance().ShowBigSkillWindow();
            }
        }
        //只有使用这四个技能时，开启大技能窗口
        private void showBigSkillEff(int nSkillID)
        {
            if (nSkillID == 310 || nSkillID == 910 || nSkillID == 510 || nSkillID == 710)
            {
                QBigSkillWindowManager.GetInstance().ShowBigSkillWindow();
            }
        }
        /// <summary>
        /// 设置为死亡状态
        /// </summary>
        public override void SetDying()
        {
            // Dying is refused while jumping or flying. Otherwise the hero dismounts if the mount
            // is open, the base dying runs, an auto-fight navi session is recorded so it survives
            // death, and player music stops.
            if (CanGotoDieState() == true)
            {
                if (MountWindowManager.GetInstance().IsOpenZuoqi)
                {
                    HeroRidingState = false;
                }
                base.SetDying();
                if (AutoFightManager.Instance.IsAutoFight)
                {
                    RecordGuajiNaviSession();
                }
                StopPlayerMusic();
            }
            else
            {
                TTrace.p("死亡复活_______TPlayer.SetDeath目前还不能切换到死亡状态" + CurrentState.eStateType);
            }
        }

        /// <summary>
        /// 设置为死亡状态
        /// </summary>
        public override void SetDeath()
        {
            // Same jump and fly guard and dismount as SetDying, without the navi session and music
            // handling.
            if (CanGotoDieState() == true)
            {
                if (MountWindowManager.GetInstance().IsOpenZuoqi)
                {
                    HeroRidingState = false;
                }
                base.SetDeath();
            }
            else
            {
                TTrace.p("死亡复活_______TPlayer.SetDeath目前还不能切换到死亡状态" + CurrentState.eStateType);
            }
        }
        /// <summary>
        /// 是否可以切换到死亡状态
        /// </summary>
        /// <returns></returns>
        private bool CanGotoDieState()
        {
            // Only Jump and Fly block the switch to dying or death.
            if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Jump ||
                CurrentState.eStateType == Pawn_State_Type.ePawnState_Fly)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 记录挂机导航的会话,确保死亡时会话不被清空
        /// </summary>
        private void RecordGuajiNaviSession()
        {
            // Stores the auto-fight position and map as a FLAG_GUAJI session;
            // OnAutoGotoPosiArrived turns auto fight back on when that flag is reached.
            TTrace.p("THeroBasic.RecordGuajiNaviSession");
            var instance = AutoFightManager.Instance;
            if (instance.IsAutoFight)
            {
                var posi = instance.GuajiPosi;
                var map = instance.GuajiMapId;
                SetNaviSession(-1, posi.x, posi.z, map, -1, "FLAG_GUAJI");
            }
        }

        /// <summary>
        /// Does nothing when dead. Otherwise a new session replaces any existing one and starts at
        /// the Key_25 skill.
        /// </summary>
        public void StartAutoThreeAttackSession()
        {
            if(IsDie)
            {
                return;
            }

            // The session is assigned before the target check, so it stays on fsmSession even when
            // the check below returns early.
            fsmSession.a3aSession = new AutoThreeAttackSession();                    //创建a3a的session
            SkillGui_ID mSkill = PlayerGameInfo.GetInst().SkillInfo.GetSkillByKey((int)HeroSkillKey.Key_25);

            fsmSession.a3aSession.currSkill = mSkill;                                //设置currSkill为第一个剑印技能

            int mSkillID = mSkill.id;
            // Without a needed target the session stays created but the thinking state is not
            // entered.
            if (IsNeedTarget(mSkillID))
            {
                bool result = SetDefaultAttackTarget();
                if (result == false)
                {
                    return;
                }
            }

            // Only these states enter the thinking state for the chain; other states keep the
            // session for later.
            switch (CurrentState.eStateType)
            {
                case Pawn_State_Type.ePawnState_MoveToPosition:
                case Pawn_State_Type.ePawnState_MoveToActor:
                case Pawn_State_Type.ePawnState_MoveToDir:
                case Pawn_State_Type.ePawnState_Stand:
                case Pawn_State_Type.ePawnState_Dash: //在dash中按A3A,直接转到Thinking状态.相应的,
                                                      //ThinkingState的NetworkCallback要做修改
                case Pawn_State_Type.ePawnState_Sit:
                case Pawn_State_Type.ePawnState_Collect: //采集过程中按a3a，技能不会打断采集
                    StateHandler.ThinkAutoThreeAttack();   
                    break;
                default:
                    break;

            }
        }
        private int GetA3ANextKey(int key)
        {   //a3a 顺序 25-》26-》27-》25
            switch (key)
            {
                case (int)HeroSkillKey.Key_25:
                    return (int)HeroSkillKey.Key_26;
                case (int)HeroSkillKey.Key_26:
                    return (int)HeroSkillKey.Key_27;
                case (int)HeroSkillKey.Key_27:
                    return (int)HeroSkillKey.Key_25;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// 攻击
        /// </summary>
        /// <param name="destSpriteID"></param>
        /// <param name="skillid"></param>
        /// <param name="posx"></param>
        /// <param name="posz"></param>
        public override void Attack(int destSpriteID, int skillid, int posx, int posz)
        {
            // While mount fighting is off and an A3A session runs, a skill outside the chain
            // resets the chain to Key_25 and clears breakSkillID, while a chain skill advances
            // currSkill to GameRule's next key.
            if (!Data.isOpenMountFight)
            {
                if (fsmSession.a3aSession != null)
                {
                    SkillGui_ID skillVO = PlayerGameInfo.GetInst().SkillInfo.GetSkillVO(skillid);
                    if (!GameRule.IsA3ASkill(skillVO.key))
                    {
                        fsmSession.a3aSession.breakSkillID = -1;
                        fsmSession.a3aSession.currSkill = PlayerGameInfo.GetInst().SkillInfo.GetSkillByKey((int)HeroSkillKey.Key_25);
                    }
                    else
                    {
                        int nextKey = GameRule.GetA3ANextKey(skillVO.key);
                        fsmSession.a3aSession.currSkill = PlayerGameInfo.GetInst().SkillInfo.GetSkillByKey(nextKey);
                    }
                }
            }
            base.Attack(destSpriteID, skillid, posx, posz);
        }

        /// <summary>
        /// Skills that need a target report whether one can be attacked; others pass.
        /// </summary>
        public bool CheckSkillAttackTargetAndShowTip(int skillID)
        {
            bool need = IsNeedTarget(skillID);
            if (need)
            {
                return IsSpriteCanBeAttacked();
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 主Idle处理入口,根据自身状态信息处理Idle
        /// </summary>
        public override void Idle(bool goonNaviSession = false)
        {
            
            // A dead hero is driven into the right death state: already dying or dead goes to
            // SetDeath, anything else is forced to Stand first and then SetDying.
            if (IsDie) //死亡处理:死亡状态的图标可能泛出来了
            {
                // A null state gets Stand before the state type is read on the following lines.
                if(CurrentState == null)
                {
                    Stand();
                }

                if ((CurrentState.eStateType == Pawn_State_Type.ePawnState_Dying)
                    || (CurrentState.eStateType == Pawn_State_Type.ePawnState_Die))
                {
                    SetDeath();
                }
                else
                {
                    Stand();      // 将正在攻击的目标死亡,若此时Idle，则强制停止技能播放动作，使其停住
                    SetDying();   // 目前倒地死亡动作没有完成,倒地死亡前又修改为待机，造成死不了的情况
                }
                return;
            }

            //檫找到传送点？
            if (PathFindingHelp.GetInst().CheckCurrJumpPoint(this, Postion))
            {
                return;
            }

            // A running A3A session continues thinking unless a tab-selected enemy cancels it, in
            // which case the session ends and the hero stands.
            if (fsmSession != null && fsmSession.a3aSession != null && StateHandler != null)
            {
                if (IsTabBtnSelectEnemy)
                {
                   fsmSession.a3aSession = null;
                   StateHandler.Stand();
                   IsTabBtnSelectEnemy = false;
                }
               else StateHandler.ThinkAutoThreeAttack();
            }
            else if (CanAttack())   //Stand 并且是劣怪：触发战斗待命
            {
                // Auto basic attack: the Key_25 skill is cast through the self pawn when CanAttack
                // finds a suitable monster selected.
                int skillID = -1;
                skillID = PlayerGameInfo.GetInst().SkillInfo.GetSkillByKey((int)HeroSkillKey.Key_25).id;
                // 自动释放普通攻击
                if (ActorsManager.Instance.SelfPawn.CheckSkillAttackTargetAndShowTip(skillID))
                {
                    ActorsManager.Instance.SelfPawn.InputUseSkill(skillID);
                }
            }
            else if(goonNaviSession)
            {
                // With goonNaviSession set, the stored navi session is resumed; auto-path flags
                // are raised only outside auto fight, and the move goes directly to the state
                // handler instead of the command queue.
                if(fsmSession.naviSession != null)
                {
                    if (!AutoFightManager.Instance.IsAutoFight)
                    {
                        isAutoFindCon = true;
                        AutoFindRoadState = true;
                    }

                    MoveToPositionCommand cmd = (MoveToPositionCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_MoveTo);
                    cmd.vPos = fsmSession.naviSession.aimPosi;
                    cmd.nAimID = fsmSession.naviSession.aimMapID;

                    StateHandler.MoveTo(cmd);
                } else
                {
                    Stand();
                }
            }
            else       //Stand 其它情况
            {
                Stand();
            }

        } 


        /// <summary>
        /// 是否可以开始攻击
        /// </summary>
        /// <returns></returns>
        private bool CanAttack()
        {
            // True only in Stand, without tab selection, with a selected MonsterPawn whose config
            // has firstCamp 0.
            if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand)
            {
                if (IsTabBtnSelectEnemy)
                    return false;
                if (SeleteActor != null )
                {
                    MonsterPawn pawn = SeleteActor as MonsterPawn;
                    if (pawn != null)
                    {
                        Table_MonsterInfo ts = TableManager.GetMonsterConfig(pawn.Data.ModelID);
                        if (ts.firstCamp == 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 问Npc
        /// </summary>
        /// <param name="npc"></param>
        public void AskNpc(NpcPawn npc)
        {
            // Outside map 3000, a Shaluzhi value above 4000 blocks NPC navigation with message
            // 190107 carrying "4000".
            if (TableManager.curMap.mID != 3000 && Data.Shaluzhi > 4000)
            {
                int color = 4000;
                SystemMessageManager.GetInst().Msg(190107, color.ToString(), (byte)2);
                return;
            }
            // The target is one grid cell diagonally from the NPC, and the NPC model id becomes
            // the session's direct id.
            AutoGoToPos(npc.Data.ModelID, npc.gridPosiV3.x + 1, npc.gridPosiV3.z + 1, -1, -1);
        }
        /// <summary>
        /// 自动走到某位置并发送寻路信息
        /// </summary>
        /// <param name="id">发消息的时候pos里面没传，但是服务器这边有用</param>
        /// <param name="posx"></param>
        /// <param name="posy"></param>
        /// <param name="tar_mapId"></param>
        /// <param name="taskId"></param>
        /// <param name="flag"></param>
        public void AutoGoToPos(int id, float posx, float posy, int tar_mapId, int taskId = -1, string flag = "")
        {
            // Starts navigation: auto fight and A3A are cleared, a session is stored, and either
            // arrival runs immediately (already on the target cell in this map) or a MoveTo
            // command is queued.
            TTrace.p("导航________THero.AutoGoToPos:启动跑向目标", id, posx, posy, tar_mapId, taskId);

            AutoFightManager.Instance.IsAutoFight = false;
            ClearAutoThreeAttackSession();   //清空A3A会话


            // The session is stored before the movement check, so it stays set even when
            // CanInputMove refuses the move.
            SetNaviSession(id, posx, posy, tar_mapId, taskId, flag);

            // A nonzero story clip task copies the session to the public naviSession field, which
            // OnAutoGotoPosiArrived may later clear.
            if (StoryMovieClipManage.GetInstance().taskID != 0)
            {
                this.naviSession = fsmSession.naviSession.Clone();
            }

            // Map -1 means the current map; a cross-map target always goes through the move
            // command.
            if (tar_mapId == -1 || tar_mapId == TableManager.curMap.mID)
            {
                if (TGameUtils.IsGridPositionEqual(Postion, new Vector3(posx, 0, posy)))
                {
                    TTrace.p("AutoGoToPos已经在目标了,直接调用回调函数");

                    NaviSession ns = fsmSession.naviSession.Clone();
                    OnAutoGotoPosiArrived(ns);
                    return;
                }
            }

            TTrace.p("执行跑向目标的寻路");

            // When the hero cannot move, the session stays stored and no command is queued.
            if (!CanInputMove())
            {
                return;
            }
            MoveToPositionCommand CSCmd = (MoveToPositionCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_MoveTo);                // 发送行走消息
            CSCmd.vPos = fsmSession.naviSession.aimPosi;
            CSCmd.nAimID = fsmSession.naviSession.aimMapID;

            CommandManager.GetIns().VQueueCommand(CSCmd);
        }

        // 主角走到目标地点后的回调
        protected void OnAutoGotoPosiArrived(NaviSession ns)
        {
            // Arrival dispatcher: clears the map path and auto-path flag, drops the session on the
            // target map, then handles, in order, auto-fight return, collecting, exploration
            // dismount, NPC dialogue, and task follow-up.
            if (MapWindowManager.GetInstance().IsOpen)
            {
                MapWindowManager.GetInstance().ClearPath();
            }


            TTrace.p("导航_____________THero.OnAutoGotoPosiArrived:自动寻路到了", ns.npcID, ns.taskId, ns.directId, ns.aimMapID, ns.aimPosi);

            AutoFindRoadState = false;
            
            // Cross-map arrivals keep the session so navigation can continue after the map change.
            if (ns.aimMapID == -1 || ns.aimMapID == TableManager.curMap.mID)
            {
                TTrace.p("_____到达目标，要清理掉NaviSession", ns.ToString());
                ClearNaviSession();
            }

            // A FLAG_GUAJI arrival resumes auto fight and skips everything else.
            if (ns.flag == "FLAG_GUAJI")
            {
                AutoFightManager.Instance.IsAutoFight =true;
                return;
            }
            // 客户端测试自动采集
            if (ns.flag.StartsWith("FALG_CLICK_COLLECT") ||
                ns.flag.StartsWith("FALG_CLICK_COLLECT_YW") ||
                ns.flag.StartsWith("FALG_TASK_COLLECT"))
            {
                //是否是动物模样被采集的，防止误采动物
                if (ns.flag.StartsWith("FALG_CLICK_COLLECT_YW") && Data.isSheep == true)
                {
                    return;
                }
                else
                {
                    //走到制定位置并开始采集
                    _OnCollectArrived(ns);
                    return;
                }
            }
            //探索寻路到达
            if (ns.flag.StartsWith("FLAG_TANSUO") && MountWindowManager.GetInstance().IsOpenZuoqi && !Data.isSheep)
            {
                //下坐骑
                MountWindowManager.GetInstance().SendMountState(2);
                HeroRidingState = false;
            }

            //如果附近有NPC，让视角正对NPC,开说话窗口
            bool isSelectNpc = true; //任务寻找Npc
            // An NPC near the target cell ends the method, whether or not a dialogue opens.
            NpcPawn nearnpc = ActorsManager.Instance.GetNearNpc((int)ns.aimPosi.x, (int)ns.aimPosi.z);
            if (nearnpc != null)
            {
                // Only NPCs whose direct id exists in the NPC content table get selected and
                // talked to.
                if (TableManager.GetNpcContentList.ContainsKey(ns.directId))
                {
                    SeleteActor = nearnpc;
                    SelectNpc = nearnpc;
                    m_npcModelId = nearnpc.Data.ModelID;
                    humanTemp = ActorsManager.Instance.SelfPawn.Postion;

                    // For the NPC whose id matches yunBiaoInfo.huoZhanNPCId, buff 4199 or a
                    // matching YunBiao task requests store info instead of opening dialogue.
                    if (m_npcModelId == YunBiaoWindowManager.GetInstance().yunBiaoInfo.huoZhanNPCId)
                    {
                        if (ns.taskId <= 0)
                        {
                            Buff newbuff = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(4199);
                            if (newbuff != null || MainWindowManager.GetInstance().isOpenYunBiaoBtn)
                            {
                                //运镖状态时 发起自身运镖信息请求
                                YunBiaoWindowManager.GetInstance().ReqStoreInfo();
                            }
                            else
                            {
                                ShowNpcDialogueWindow(true, ns.taskId > 0 ? true : false);
                            }
                        }
                        else
                        {
                            Buff newbuff = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(4199);
                            //运镖状态时 发起自身运镖信息请求
                            if (newbuff != null || (PlayerGameInfo.GetInst().GetYunBiaoTask() != null && PlayerGameInfo.GetInst().GetYunBiaoTask().questId == ns.taskId))
                            {
                                YunBiaoWindowManager.GetInstance().ReqStoreInfo();
                            }
                            else
                            {
                                ShowNpcDialogueWindow(true, ns.taskId > 0 ? true : false);
                            }
                        }
                    }
                    else
                    {
                        // For other NPCs both buff 4199 and a YunBiao task matching the session
                        // task are needed to request store info; otherwise dialogue opens,
                        // task-flagged when taskId is positive.
                        Buff newbuff = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(4199);
                        Table_TaskContent currTaskContemt = PlayerGameInfo.GetInst().GetYunBiaoTask();
                        //运镖状态时 点击其他NPC NPC弹框但不是运镖中
                        //运镖状态时 发起自身运镖信息请求
                        if (newbuff != null && (PlayerGameInfo.GetInst().GetYunBiaoTask() != null && PlayerGameInfo.GetInst().GetYunBiaoTask().questId == ns.taskId))
                        {
                            YunBiaoWindowManager.GetInstance().ReqStoreInfo();
                        }
                        else
                        {
                            ShowNpcDialogueWindow(true, ns.taskId > 0 ? true : false);
                        }
                    }

                }
                return;
            }

            isSelectNpc = false;

            // 任务寻路完成, 看是否走完就去开对应的界面
            if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(ns.taskId))
            {
                Table_TaskContent currtask = PlayerGameInfo.GetInst().THeroTaskList[ns.taskId];
                // Finished tasks (state 2) in the ignore list stop all follow-up, including the
                // final session cleanup.
                if (currtask.taskState == 2 && IsIgnoreTaskOver(currtask.questId))
                {
                    return;
                }
                // Action types 1 and 4 in state 1, and type 9 with an MGT_ALIDE first input
                // condition, turn auto fight on; type 7 starts exploration.
                switch (currtask.actionType)
                {
                    case 1:
                    case 4:
                        if (currtask.taskState == 1)
                        {
                            AutoFightManager.Instance.IsAutoFight = true;                   //兼容任务寻路后直接开启挂机
                        }
                        break;

                    case 7:  // 探索
                        //自动寻路结果
                        ShowTanSuoState();
                        break;

                    case 9:       //小地图解谜屏蔽掉剑印ai
                        if (currtask.mFinishCondition.inputConditionList.Count > 0 && currtask.mFinishCondition.inputConditionList[0].OptType == (int)MapGuideType.MGT_ALIDE)
                        {
                            AutoFightManager.Instance.IsAutoFight = true;                   //兼容任务寻路后直接开启挂机
                        }
                        break;

                    default:
                        break;
                }

            }

            //非任务寻路
            if (!isSelectNpc && IsSynchronousVision(ns))
            {
                TTrace.p("heorPosi:" + Postion, "ns:", ns);
            }
            else
            {
                StoryMovieClipManage.GetInstance().taskID = 0;
                naviSession = null;

            }
        }

        /// <summary>
        /// 到达采集点
        /// </summary>
        /// <param name="ns"></param>
        private void _OnCollectArrived(NaviSession ns)
        {
            // Finds the collect target from the flag: click flags carry the index id after a
            // colon, task flags use the nearest item with the directId model. Then a gather
            // command is queued per matching unfinished collect task, or once with task 0 when
            // none matches.
            TTrace.p("_OnCollectArrived", ns.directId);
            CollectPawn collect = null;
            //根据玩家点击寻路到采集点，获取采集信息
            if (ns.flag.StartsWith("FALG_CLICK_COLLECT") ||
                ns.flag.StartsWith("FALG_CLICK_COLLECT_YW"))
            {
                // The flag is expected as prefix, colon, index id, as built in SetAutoCollectPos;
                // for example "FALG_CLICK_COLLECT:57" gives 57. The first StartsWith already
                // covers the _YW prefix.
                int posIndex = System.Convert.ToInt32(ns.flag.Split(new char[] { ':' })[1]);

                collect = ActorsManager.Instance.GetActorById((int)ENTITY_TYPE.TYPE_ITEM, posIndex) as CollectPawn;
            }
            else if (ns.flag.IndexOf("FALG_TASK_COLLECT") != -1)
            {
                int itemid = ns.directId;
                collect = ActorsManager.Instance.GetNearestActorByModelId((int)ENTITY_TYPE.TYPE_ITEM, itemid, true) as CollectPawn;
            }
            if (collect == null)
            {
                return;
            }

            // The collect actor is selected before any gather command is queued.
            SeleteActor = collect;                            //设置AT_TARGET为采集实体
            bool bChetFore = false;
            // A copy of the task values is iterated, so the task list is not enumerated directly
            // while commands are queued.
            List<Table_TaskContent> taskParams = new List<Table_TaskContent>(PlayerGameInfo.GetInst().THeroTaskList.Values);
            for (int i = 0; i < taskParams.Count; i++)
            {
                Table_TaskContent Ttask = taskParams[i];
                FinishCondition mFinishContion = Ttask.mFinishCondition;
                if (mFinishContion.fctype == (int)FinishConditionType.CollecDone && Ttask.taskState == (int)TASKCONTENTTYPE.TASK_EXECUTE)
                {


                    for (int j = 0; j < mFinishContion.gatherThingsList.Count; j++)
                    {
                        GatherInfo gathering = (GatherInfo)mFinishContion.gatherThingsList[j];

                        // A gather command is queued for each executing collect task whose target
                        // model matches and whose count is not yet reached and has collect config,
                        // so two matching tasks queue two commands. CollectQuestId keeps the last
                        // one.
                        if (collect.Data.ModelID == gathering.id && gathering.haveNum < gathering.countNum)
                        {
                            Table_CollectContent meta = TableManager.GetCollectConfig(collect.Data.ModelID);
                            if (meta != null)
                            {
                                if (MountWindowManager.GetInstance().IsOpenZuoqi && !Data.isSheep)
                                {
                                    MountWindowManager.GetInstance().SendMountState(2);
                                    HeroRidingState = false;
                                }

                                GatherUpTaskCommand mCmd = (GatherUpTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_GatherUp);
                                mCmd.taskId = Ttask.questId;
                                mCmd.itemIndexId = collect.Data.IndexID;
                                CommandManager.GetIns().VQueueCommand(mCmd);

                                CollectQuestId = Ttask.questId;
                                bChetFore = true;
                            }
                        }
                    }

                }
            }
            // Without a matching task, field-fight lines show the player and dismount first, then
            // a plain gather with task id 0 is queued.
            if (!bChetFore)
            {

                if (ServerLineManager.GetInstance().IsFieldFightLine())
                {
                    if (ActorsManager.Instance.SelfPawn.bodyType != PAWN_BODY_TYPE.SHOW)
                    {
                        ActorsManager.Instance.SelfPawn.ShowPlayer();
                    }
                    MountWindowManager.GetInstance().SendMountState(2);
                    HeroRidingState = false;
                }
                
                //没有任务，直接采集
                GatherUpTaskCommand gcmd = (GatherUpTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_GatherUp);
                gcmd.taskId = 0;
                gcmd.itemIndexId = collect.Data.IndexID;
                CommandManager.GetIns().VQueueCommand(gcmd);
                CollectQuestId = 0;
            }
            // Any collect arrival that finds a target ends riding when the mount feature is open.
            if (MountWindowManager.GetInstance().IsOpenZuoqi)
            {
                HeroRidingState = false;
            }
        }

        /// <summary>
        /// 任务可接属性检查
        /// </summary>
        /// <param name="ns"></param>
        /// <returns></returns>
        private bool IsSynchronousVision(NaviSession ns)
        {
            // True only for a task in the hero's list that can be accepted or handed in, or whose
            // action type is AUTowAY, DOTASKAUTO or DIALG; taskId -1 and unknown ids give false.
            bool bShiftRet = false;
            if (ns.taskId == -1)
            {
                bShiftRet = false;
            }
            else if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(ns.taskId))
            {
                Table_TaskContent currtask = PlayerGameInfo.GetInst().THeroTaskList[ns.taskId];
                if (currtask.taskState == (int)TASKCONTENTTYPE.TASK_CAN_ACCEPT || currtask.taskState == (int)TASKCONTENTTYPE.TASK_CAN_OVER)
                {
                    bShiftRet = true;
                }
                else if (currtask.actionType == (int)TASKCONTENTREFRESH.AUTowAY || currtask.actionType == (int)TASKCONTENTREFRESH.DOTASKAUTO || currtask.actionType == (int)TASKCONTENTREFRESH.DIALG)
                {
                    bShiftRet = true;
                }
            }
            return bShiftRet;
        }

        private bool IsIgnoreTaskOver(int taskId)
        {
            // Task ids in this set skip arrival follow-up once finished.
            return (taskId == 10032 || taskId == 20 || taskId == 10155 || taskId == 12095);
        }

        public void ClearNaviSession()
        {
            fsmSession.naviSession = null;
        }

        /// <summary>
        /// 设置自动寻路会话
        /// </summary>
        /// <param name="id">NPC和目的地为 -1</param>
        public void SetNaviSession(int id, float posx, float posy, int aimMapID, int taskId, string flag = "")
        {
            // Builds a fresh session and replaces the one on fsmSession. Main tasks under level 20
            // also store a clone as the new-guide session used by AutoDoMainTask.
            TTrace.p("THeroBasic.SetNaviSession", id, posx, posy, aimMapID, taskId, flag);
            NaviSession session = new NaviSession();
            session.directId = id;
            
  
            // The target is snapped to the centre of its grid cell: 12.7, 4.2 becomes 12.5, 4.5.
            session.aimPosi = new Vector3((int)posx+0.5f, 0, (int)posy+0.5f);
            session.aimMapID = aimMapID;
            session.taskId = taskId;
            session.flag = flag;
            fsmSession.naviSession = session;
            if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(taskId))
            {
                Table_TaskContent task = PlayerGameInfo.GetInst().THeroTaskList[taskId];
                if (task.questMark == (int)MissionType.MT_MAINTASK && Data.Level < 20f)
                {
                    fsmSession.newguide_autoGotoMainTask = session.Clone();
                }
            }
        }

        /// <summary>
        /// 弹出NPC对话窗口
        /// </summary>
        public void ShowNpcDialogueWindow(bool isShow, bool isTaskUpData)
        {
            // Returns at once while a full-screen window or the unlock prompt is open. With isShow
            // false it closes the NPC windows; otherwise it tries, in order, abandoned tasks, talk
            // dialogs, questions, hand-ins, acceptable tasks and NPC functions, stopping at the
            // first that applies.
            if (UIWindowContorl.GetInstance().IsFullScreenOpened
                || UnlockNewSystemPromptWindowManager.GetInstance().IsOpen)
            {
                return;
            }
            bool isMationWinOpen = false;
            // 对话和交互期间屏蔽点击UI（包括任务栏）
            if (isShow && m_npcModelId != -1 && !isMationWinOpen)
            {
                // The NPC is looked up by model id; missing NPCs abort, and at an XZ distance of 3
                // or more the selection is cleared and nothing opens.
                NpcPawn npcSelect = ActorsManager.Instance.GetNpcByModelId(m_npcModelId);
                if (npcSelect == null)
                    return;

                float diatanceNpc = TGameUtils.GetXOZDistance(npcSelect.Postion, Postion);
                if (diatanceNpc >= 3)        //离太远直接返回
                {
                    m_aSelectNpc = null;
                    return;
                }

                //播放npc的随机话语
                m_bNpcWinShow = true;
                // The sound uses m_aSelectNpc, which may differ from the model-id lookup above; a
                // null NPC plays nothing.
                PlayNPCSound(m_aSelectNpc, m_npcModelId);

                // The task ids are copied once and reused by every pass below.
                List<int> taskParams = new List<int>(PlayerGameInfo.GetInst().THeroTaskList.Keys);

                //是否有在npc面前放弃的任务 某些日常答题任务无npc，手动改状态出发

                for (int i = 0; i < taskParams.Count; i++)
                {
                    int index = taskParams[i];
                    Table_TaskContent taskContent = PlayerGameInfo.GetInst().THeroTaskList[index];

                    // Tasks in state -1 whose accept list names this NPC are given up via command,
                    // ending the dialogue.
                    if (taskContent.taskState == -1)
                    {
                        for (int j = 0; j < taskContent.acceptNpcList.Count; j++)
                        {
                            if (taskContent.acceptNpcList[j].NpcId == m_npcModelId)
                            {
                                GiveUpTaskCommand cmd = (GiveUpTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_GiveUpTask);
                                cmd.nTaskID = index;
                                CommandManager.GetIns().VQueueCommand(cmd);

                                return;
                            }
                        }
                    }
                }

                for (int i = 0; i < taskParams.Count; i++)
                {
                    int index = taskParams[i];
                    Table_TaskContent taskContent = PlayerGameInfo.GetInst().THeroTaskList[index];


                    // Finish condition 5 in state 1 opens the first unfinished talk dialog for
                    // this NPC.
                    if (taskContent.mFinishCondition.fctype == 5 && taskContent.taskState == 1)
                    {
                        for (int j = 0; j < taskContent.mFinishCondition.talkDialogList.Count; j++)
                        {
                            if (taskContent.mFinishCondition.talkDialogList[j].talkNpc.NpcId == m_npcModelId &&
                                taskContent.mFinishCondition.talkDialogList[j].talkState == 0)
                            {
                                NpcTalkWindowManager.GetInstance().OpenNpcTalkWin(taskContent.mFinishCondition.talkDialogList[j], index); return;
                            }
                        }
                    }
                }

                //下面是提交npc对话任务后 再次对npc对话

                for (int i = 0; i < taskParams.Count; i++)
                {
                    int index = taskParams[i];
                    Table_TaskContent taskContent = PlayerGameInfo.GetInst().THeroTaskList[index];


                    // Finish condition 10 in state 1 opens the first unanswered question when this
                    // NPC accepts the task.
                    if (taskContent.mFinishCondition.fctype == 10 && taskContent.taskState == 1)
                    {
                        for (int j = 0; j < taskContent.acceptNpcList.Count; j++)
                        {
                            if (taskContent.acceptNpcList[j].NpcId == m_npcModelId)
                            {
                                for (int a = 0; a < taskContent.mFinishCondition.questionList.Count; a++)
                                {
                                    if (!taskContent.mFinishCondition.questionList[a].state)
                                    {
                                        DiaNpcWindowManager.GetInstance().OpenQuestionAndAnswer(index, taskContent.mFinishCondition.questionList[a]);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }


                //npc任务状态 

                //弹出可提交任务窗口

                for (int i = 0; i < taskParams.Count; i++)
                {
                    int index = taskParams[i];
                    Table_TaskContent taskContent = PlayerGameInfo.GetInst().THeroTaskList[index];

                    // Finished tasks (state 2) are handed in here; questMark 8 returns on its
                    // first deliver entry whether or not the NPC matches, delivering automatically
                    // unless autoDeliver is 1.
                    if (taskContent.taskState == 2)
                    {
                        for (int j = 0; j < taskContent.deliverNpcList.Count; j++)
                        {
                            if (taskContent.questMark == 8)
                            {
                                if (taskContent.autoDeliver != 1)
                                {
                                    DeliverTaskCommand taskCmd = (DeliverTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_DeliverTask);
                                    taskCmd.nTaskID = taskContent.questId;
                                    CommandManager.GetIns().VQueueCommand(taskCmd);
                                }
                                else
                                {
                                    m_aSelectNpc = null;
                                }
                                return;
                            }
                            else
                            {
                                // Other finished tasks open the hand-in panel at their matching
                                // deliver NPC; questMarks 7 and 8 are excluded.
                                if (taskContent.deliverNpcList[j].NpcId == m_npcModelId &&
                                    taskContent.questMark != 7 && taskContent.questMark != 8)
                                {
                                    DiaNpcWindowManager.GetInstance().OpenTaskPanel(index,true);
                                    return;
                                }
                            }
                        }
                    }
                }

                //弹出可接受任务窗口

                for (int i = 0; i < taskParams.Count; i++)
                {
                    int index = taskParams[i];
                    Table_TaskContent taskContent2 = PlayerGameInfo.GetInst().THeroTaskList[index];

                    // Acceptable tasks (state 0) open the task panel at their accept NPC, except
                    // questMarks 7 and 8; questMark 8 just ends the dialogue.
                    if (taskContent2.taskState == 0)
                    {
                        for (int j = 0; j < taskContent2.acceptNpcList.Count; j++)
                        {
                            if (taskContent2.acceptNpcList[j].NpcId == m_npcModelId &&
                                taskContent2.questMark != 7 && taskContent2.questMark != 8)
                            {
                                DiaNpcWindowManager.GetInstance().OpenTaskPanel(index,true);
                                return;
                            }
                            if (taskContent2.acceptNpcList[j].NpcId == m_npcModelId && taskContent2.questMark == 8)
                            {
                                return;
                            }
                        }
                    }

                }

                //弹出请求功能

                if (TableManager.GetNpcContentList.ContainsKey(m_npcModelId))
                {
                    // NPCs with the NPC_PERSON function open nothing here.
                    if (TableManager.GetNpcContentList[m_npcModelId].functionList.Contains((byte)NPCSTATE.NPC_PERSON))
                    {
                        return;
                    }

                    // NPC_SEARCH opens the function panel unless main UI button 16 is active in
                    // the hierarchy.
                    if (TableManager.GetNpcContentList[m_npcModelId].functionList.Contains((byte)NPCSTATE.NPC_SEARCH))
                    {
                        //之前领取蓝装后弹窗用的点击处理，现在屏蔽，领蓝装后直接弹出分解窗口
                        if (MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[16].gameObject.activeInHierarchy)
                        {
                            return;
                        }
                        DiaNpcWindowManager.GetInstance().OpenFunctionPanel(m_npcModelId);
                        return;

                    }

                    //请求日常任务帮助

                    if (isTaskUpData == false)
                    {
                        //没有特殊任务
                        if (m_aSelectNpc != null)
                        {
                            // Fills the function panel with each NPC function and duplicate entry;
                            // an empty list adds a single entry with id 0.
                            DiaNpcWindowManager.GetInstance().OpenFunctionPanel(m_npcModelId);

                            //遍历npc的功能列表，
                            if (TableManager.GetNpcContentList[m_npcModelId].functionList.Count == 0)
                            {
                                DiaNpcWindowManager.GetInstance().AddNpcShop(m_npcModelId, 0);
                            }
                            else
                            {
                                List<byte> list = new List<byte>(TableManager.GetNpcContentList[m_npcModelId].functionList);
                                for (int i = 0; i < list.Count; i++)
                                {
                                    DiaNpcWindowManager.GetInstance().AddNpcShop(m_npcModelId, list[i]);
                                }
                            }

                            //遍历副本任务列表
                            if (TableManager.GetNpcContentList[m_npcModelId].duplicatList.Count == 0)
                            {
                                DiaNpcWindowManager.GetInstance().AddDuplicate(m_npcModelId, 0);
                            }
                            else
                            {
                                List<int> dudplicatlist =
                                    new List<int>(TableManager.GetNpcContentList[m_npcModelId].duplicatList);
                                foreach (int meta in dudplicatlist)
                                {
                                    int dudplicataid = meta;
                                    DiaNpcWindowManager.GetInstance().AddDuplicate(m_npcModelId, dudplicataid);
                                }
                            }

                            return;
                        }

                        //没有特殊任务（任务面板打开情况下）
                        if (m_nDoingTaskMark == 1 && m_nSubmitTask)
                        {
                        }
                        else
                        {
                            DiaNpcWindowManager.GetInstance().Close();
                            m_bNpcWinShow = false;
                        }
                            
                    }


                }
            }
            else
            {
                // The hide path resets the window flag and closes both NPC windows if open.
                m_bNpcWinShow = false;
                if (DiaNpcWindowManager.GetInstance().IsOpen)
                {
                    DiaNpcWindowManager.GetInstance().Close();
                }
                if (NpcTalkWindowManager.GetInstance().IsOpen)
                {
                    NpcTalkWindowManager.GetInstance().Close();
                }
                return;
            }
        }

        /// <summary>
        /// Set when exploration starts; nothing in this class sets it back except ReclaimItem, so
        /// ShowTanSuoState runs once until reset elsewhere.
        /// </summary>
        private bool isInTanSuo = false;

        public bool IsInTanSuo
        {
            get { return isInTanSuo; }
            set { isInTanSuo = value; }
        }

        public void ShowTanSuoState()
        {
            // Ignored while already exploring; otherwise mount state 2 is sent if the mount is
            // open, the loop animation starts and a fade effect is added.
            if (IsInTanSuo)
            {
                return;
            }

            if (MountWindowManager.GetInstance().IsOpenZuoqi)
            {
                MountWindowManager.GetInstance().SendMountState(2);
            }
            CrossFade("tansuo", WrapMode.Loop, 0.3f);//播放人物采矿的动作
            IsInTanSuo = true;
            ActorsManager.Instance.AddTanSuoFadeEff();

        }

        /// <summary>
        /// 记录下NPC播放的声音,不重复播
        /// </summary>
        /// <param name="m_aSelectNpc"></param>
        /// <param name="m_npcModelId"></param>
        private void PlayNPCSound(NpcPawn m_aSelectNpc, int m_npcModelId)
        {
            // Each NPC model plays at most one sound until DestoryNPCSound removes it from the
            // cache after 15 s; a null NPC plays nothing.
            if (NPCPlaySoundCache.Contains(m_npcModelId) || m_aSelectNpc == null)
            {
                return;
            }
            List<NPCSoundContent> sounds = TableManager.GetNpcContentList[m_npcModelId].soundPlayList;
            if (sounds == null)
                return;
            for (int i = 0; i < sounds.Count; i++)
            {
                NPCSoundContent vo = sounds[i];
                // Range(0, 100) yields 0 to 99, so randomPlay 30 passes for 31 of the 100 values.
                // The first entry that passes plays and ends the loop.
                if (UnityEngine.Random.Range(0, 100) <= vo.randomPlay)
                {
                    // The previously playing file is stopped before the new one starts.
                    stopFormerNPCSound(nowPlaySoundFile);
                    Table_SoundListInfo info = TableManager.GetSoundInfo(vo.id);
                    if (info == null)
                        break;
                    string file = info.filename;
                    m_aSelectNpc.PlayMusic(file, vo.loop);
                    nowPlaySoundFile = file;
                    // The delayed payload is "modelId,filename", which DestoryNPCSound splits on
                    // the comma.
                    file = string.Format("{0},{1}", m_npcModelId.ToString(), file);
                    NPCPlaySoundCache.Add(m_npcModelId);
                    // One delayed call per NPC model, keyed by name, fires after 15 s.
                    TDelayInvok.Instance.Invoke("DestoryNPCSound" + m_npcModelId.ToString(), new DelayInfo.CallBack(DestoryNPCSound), 15, file);
                    break;
                }
            }
        }

        private void stopFormerNPCSound(string fileName,int npcID = 0)
        {
            // With a positive npcID the sound is stopped on that NPC. With 0 it uses the last
            // cached id, and only when the cache holds at least two entries.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            if (npcID > 0)
            {
                NpcPawn vo = ActorsManager.Instance.GetNpcByModelId(npcID);
                if (vo != null)
                {
                    vo.PawnModule.VStopSound(fileName);
                }
                return;
            }
            int preNPCCacheIndex = m_NPCPlaySoundCache.Count - 1;
            if (npcID == 0 && preNPCCacheIndex > 0)
            {
                NpcPawn vo1 = ActorsManager.Instance.GetNpcByModelId(m_NPCPlaySoundCache[preNPCCacheIndex]);
                if (vo1 != null)
                {
                    vo1.PawnModule.VStopSound(fileName);
                }
            }
        }

        /// <summary>
        /// 延时停止NPC声音并移出缓存
        /// </summary>
        /// <param name="obj"></param>
        private void DestoryNPCSound(object obj, ref bool cancelCallBack)
        {
            // Parses "modelId,filename", cancels the keyed delay, drops the id from the cache,
            // clears the current-file marker when it matches, and stops the sound on that NPC.
            string objS = (string)obj;
            int npcId = int.Parse(objS.Split(',')[0]);
            TDelayInvok.Instance.CancelInvoke("DestoryNPCSound" + npcId.ToString());
            for (int i = 0; i < NPCPlaySoundCache.Count; i++)
            {
                if (NPCPlaySoundCache[i] == npcId)
                {
                    NPCPlaySoundCache.RemoveAt(i);
                }
            }
            string file = objS.Split(',')[1];
            if (file == nowPlaySoundFile)
            {
                nowPlaySoundFile = null;
            }
            stopFormerNPCSound(file,npcId);
        }

        #region 任务系统--开放给外部逻辑调用的接口

        /// <summary>
        /// 播放人物特效
        /// </summary>
        /// <param name="action">采集类型</param>
        /// <param name="ret">是否成功</param>
        public void PlayerEffect(byte action, bool ret)
        {
        }

        public void ShowTextEffect(byte action, bool result)
        {
        }
        #endregion

        #region 导航：公开接口
        /// <summary>
        /// Stores a navi session for the task in callback_data, which must be a Table_TaskContent,
        /// then pauses it; the id and target map come from the arguments.
        /// </summary>
        public void RecordPathDataAndTellServer(int id, object callback_data, Vector3 pos_tag, string methname, int tagmapid)
        {
            float tag_posi_x = pos_tag.x;
            float tag_posi_z = pos_tag.z;
            int taskId = (callback_data as Table_TaskContent).questId;
            SetNaviSession(id, tag_posi_x, tag_posi_z, tagmapid, taskId);

            PauseExeNaviSession();
        }

        /// <summary>
        /// 暂停挂载的寻路会话
        /// </summary>
        public void PauseExeNaviSession()
        {
            // The session is frozen and A3A cleared; the hero idles only when PlayerGameInfo holds
            // a backup session.
            fsmSession.FrozeNaviSession();

            //清除A3A会话
            ClearAutoThreeAttackSession();

            if (PlayerGameInfo.GetInst().BackupNaviSession != null)
            {
                Idle();
            }
        }

        #region 导航:处理自动寻路到达目的地的消息

        // 主角走到目标地点前的回调
        public void OnFSMEvent_RunToAimArrived()
        {
            //檫找到传送点？
            if (PathFindingHelp.GetInst().CheckCurrJumpPoint(this, Postion))
            {
                return;
            }

            // A jump point ends handling. A transfer point clears auto-path and idles; any other
            // position stands and reports arrival with a clone of the session.
            TransPoint trans = EventTriggerManager.GetInst().GetTransPoint((int)Postion.x,(int) Postion.z);
            if (trans != null)
            {
                AutoFindRoadState = false;
                Idle();
            }
            else // 其它情况，状态切换到Stand，代表已到到目的地
            {
                // Stand comes before the callback so arrival handling starts from a standing
                // state.
                Stand();

                //该会话是目标地址，并且已到达，回调通知业务逻辑。
                if (fsmSession.naviSession != null)
                {
                    NaviSession ns = fsmSession.naviSession.Clone();
                    OnAutoGotoPosiArrived(ns);
                }
            }
        }

        #endregion

        #endregion

        #region 采集理论

        /// <summary>
        /// 开始采集
        /// </summary>
        /// <param name="c"></param>
        public void SetAutoCollectPos(Actor c)
        {
            // Models 101 and 102 are approached two cells off diagonally with the _YW flag; other
            // collectables one cell off with the plain click flag. The index id is appended after
            // a colon.
            if (c.Data.ModelID == 101)///(采集师)
            {
                AutoGoToPos(c.Data.ModelID, c.gridPosiV3.x + 1 + 1, c.gridPosiV3.z + 1 + 1,
                    -1, -1, "FALG_CLICK_COLLECT_YW:" + c.Data.IndexID);
                //音宇精灵正确间隔为2 
            }
            else if (c.Data.ModelID == 102)
            {
                AutoGoToPos(c.Data.ModelID, c.gridPosiV3.x + 1 + 1, c.gridPosiV3.z + 1 + 1,
                    -1, -1, "FALG_CLICK_COLLECT_YW:" + c.Data.IndexID);
            }
            else
            {
                AutoGoToPos(c.Data.ModelID, c.gridPosiV3.x + 1, c.gridPosiV3.z + 1,
                    -1, -1, "FALG_CLICK_COLLECT:" + c.Data.IndexID);
            }
        }
        #endregion

        /// <summary>
        /// 同地图内传送
        /// </summary>
        /// <param name="iPosX"></param>
        /// <param name="iPosZ"></param>
        public void TransportInSameMap(int iPosX, int iPosZ)
        {
            // Moves to the centre of the given cell, adjusted against scene layer 12, then
            // Idle(true) resumes any stored navigation session.
            Vector3 posi = new Vector3(iPosX + 0.5f, 0, iPosZ + 0.5f);
            posi = TTools.IsHitSomeThingInSceneByLayerReturnPos(posi, 12);
            this.Postion = posi;
            Idle(true);
         }

        public void ShowExpEffect(long exp)
        {
            // Shows an experience popup only when the module, its root and Data all exist.
            if (this.PawnModule != null && this.PawnModule.goRoot != null && this.Data != null)
            {
                MessageManager.GetInst().AddNewMessage(Data.IndexID.ToString(), "exp", GetTag(Data.Type, Data.isSelf), exp.ToString(), this.PawnModule.goRoot.hudTrm);
            }

        }
        /// <summary>
        /// 是否在攻击列表之内
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool IsInHurtActorList(int index)
        {
            // Checks actor ids added by AramlistAdd.
            return m_ltHurtActor.Contains(index);
        }
        /// <summary>
        /// 移除攻击列表
        /// </summary>
        /// <param name="ActorId"></param>
        public void RemoveHurtActorList(int ActorId)
        {
            // Ids are kept unique by AramlistAdd, so at most one entry matches.
            for (int i = 0; i < m_ltHurtActor.Count; ++i)
            {
                if (m_ltHurtActor[i] == ActorId)
                {
                    m_ltHurtActor.Remove(ActorId);
                }
            }
        }

        /// <summary>
        /// 停止播放战斗模块的旧音乐
        /// </summary>
        public void StopPlayerMusic()
        {
            // Stops the sound for CurPlayerMusicId when it exists in the sound table, then lets
            // ActorsManager handle the background music.
            if (PawnModule != null)
            {
                Table_SoundListInfo info = TableManager.GetSoundInfo(CurPlayerMusicId);
                if (info != null)
                {
                    PawnModule.VStopSound(info.filename, true);
                }
            }
            ActorsManager.Instance.PlayOrStopBackGround(true);
        }

    //======================================================================
        private List<int> m_ltHurtActor = new List<int>();


        /// <summary>
        /// 处理实体销毁
        /// </summary>
        /// <param name="indexID"></param>
        public void ProcessSpriteDestroyed(int indexID, bool isIgnore = false)
        {
            // Clears the selection when it is the destroyed entity and lets the head bar drop it;
            // isIgnore is passed through.
            if (SeleteActor != null && SeleteActor.Data.IndexID == indexID)
            {
                SeleteActor = null;
            }

            
            if (this.PawnModule != null && this.PawnModule.HeadBar != null)         // 删除当前攻击对象
            {
                this.PawnModule.HeadBar.ProcessHeroBeforeDestroySprite(indexID, isIgnore);
            }
        }

        public void AutoGoToMainTask()
        {
            // Under level 20, walks to the stored main task only when moving is allowed, the scene
            // is loaded, no stop condition applies and no dialogue, full-screen or guide window is
            // open.
            if (Data.Level < 20f)
            {
                if (CanInputMove() && LandBattleSceneLogic.GetInst().LoadSceneSuccee &&
                    !IsCanStopAuto() &&
                    !DiaNpcWindowManager.GetInstance().IsOpen &&
                    !NpcTalkWindowManager.GetInstance().IsOpen &&
                    !UIWindowContorl.GetInstance().IsFullScreenOpened &&
                    !YinDaoWindowManager.GetInstance().IsOpen) //是否可以移动
                {
                    AutoDoMainTask();
                }
            }
        }

        /// <summary>
        /// 特殊情况下停止自动寻路
        /// </summary>
        /// <returns></returns>
        private bool IsCanStopAuto()
        {
            // True for the listed main task ids, an open NaJie guide, or when the XUAN_SHANG,
            // MOUNT or DOU_YI module unlocks; no main task gives false.
            if (PlayerGameInfo.GetInst().GetMainLineTask() == null)
            {
                return false;
            }
            int id = PlayerGameInfo.GetInst().GetMainLineTask().questId;
            if (id == 9900
                || id == 10116
                || id == 12005
                || id == 11003
                || id == 9905
                || id == 9933
                || id == 27
                || id == 10150
                || id == 9940
                || NaJieWindowManager.GetInstance().najieYinDaoIsOpen   // 开启纳戒引导时停止自动寻路
                || id == 10168
                || id == 9915
                || id == 10167
                || id == 12073
                || id == 9904
                || id == 12094
                || id == 9951
                || UnlockNewSystemPromptWindowManager.GetInstance().IsUnLockModule(UnlockNewSystemPromptWindowManager.Modules.XUAN_SHANG)
                || UnlockNewSystemPromptWindowManager.GetInstance().IsUnLockModule(UnlockNewSystemPromptWindowManager.Modules.MOUNT)
                || UnlockNewSystemPromptWindowManager.GetInstance().IsUnLockModule(UnlockNewSystemPromptWindowManager.Modules.DOU_YI)
                )
            {
                return true;
            }
            return false;
        }
        private void AutoDoMainTask()
        {
            // Replays the new-guide session through AutoGoToPos only while its task is still a
            // main task in the hero's list and the level stays below 20.
            if (fsmSession.newguide_autoGotoMainTask == null)
            {
                TTrace.p("AutoDoMainTask没有主线任务");
                return;
            }


            NaviSession ns = fsmSession.newguide_autoGotoMainTask;
            int id = ns.directId;
            float posx = ns.aimPosi.x;
            float posy = ns.aimPosi.z;
            int mapid = ns.aimMapID;
            int taskId = ns.taskId;
            string flag = ns.flag;

            if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(taskId))
            {
                Table_TaskContent taskcontent = PlayerGameInfo.GetInst().THeroTaskList[taskId];
                if (taskcontent != null)
                {
                    if (taskcontent.questMark == (int)MissionType.MT_MAINTASK && Data.Level < 20f)
                    {
                        TTrace.p("!!自动去做主线任务", taskcontent.questName);
                        AutoGoToPos(id, posx, posy, mapid, taskId, flag);
                    }
                }

            }
        }


        /// <summary>
        /// Damage during mount loading dismounts before the base hit logic runs.
        /// </summary>
        public override void Hurt(int p_killerID, int p_killerSkillID, _SpriteSkillResult skillResult)
        {
            if (ProgressBarWindowManager.GetInstance().progressing && ProgressBarWindowManager.GetInstance().isZuoqi)
            {
                HeroRidingState = false;
            }
            base.Hurt(p_killerID, p_killerSkillID, skillResult);
        }

        public void GotoPickItem(int itemId)
        {
            // Navigation and A3A are cleared before the movement check, so they stay cleared even
            // when the pickup walk is refused.
            ClearNaviSession();
            ClearAutoThreeAttackSession();
            if (!CanInputMove())
            {
                return;
            }
            StateHandler.GotoPickItem(itemId);
        }

        private void PlayMountEff()
        {
            // Plays model 23600's effect when the model exists; isCanPlay is cleared either way.
            isCanPlay = false;

            Table_ModelInfo ModelInfo = TableManager.GetModelInfo(23600);
            if (ModelInfo != null)
            {
                PawnModule.VPlayEffect(ModelInfo._filename, 0);
            }
        }

        /// <summary>
        /// Returns every field to its declared start value after the base reclaim, including fresh
        /// cooldown and hurt-list objects, so a reused pawn shares no state with its previous use.
        /// </summary>
        public override void ReclaimItem()
        {
            base.ReclaimItem();

            m_ltHurtActor = new List<int>();
            patch_lastSendPosiTime = 0;
            saveTime = 2f;//保存时间
            this.tempTime = 0;
            breakTime = 1f;
            effTime = 1.5f;
            mountEff = null;
            isCanPlay = true;
            m_iCurSkillInfo = null;
            m_iHeroCD = new HeroCD();
            _heroRidingState = false;
            m_aSelectNpc = null;
            isAutoFindRoad = false;
            isAutoFindCon = false;
            humanTemp = Vector3.zero;
            m_npcModelId = -1;
            m_CurrNpcType = 0;
            m_quest = null;
            m_bNpcWinShow = false;
            m_nDoingTaskMark = 0;
            m_nSubmitTask = false;
            CollectQuestId = 0;
            m_CurPlayerMusicid = 0;
            m_CurBossIndexID = 0;
            m_NPCPlaySoundCache = null;
            nowPlaySoundFile = null;
            naviSession = null;
            isInTanSuo = false;
        }
    }
}
