/*
 * Gives a pawn one pooled instance of each state object and exposes one method per action, which
 * packs that action's parameters into a state-data object and switches the pawn's current state
 * through ChangeState. VInit takes the states from ScriptsPoolManager, binds each one to
 * OwnerPawn, and adds hero-only states when the owner is a HumanPawn. It then enters an initial
 * sit or stand state and registers commands. VRelease unregisters, returns every non-null state to
 * the pool under the key it was taken with, and clears all references. SetInfo has to come before
 * VInit, because every state's SetInfo receives OwnerPawn.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
namespace MelroLix.ARpg.Game
{
    public class PawnStateHandler : TBaseClass, IResetable
    {
        /// <summary>
        /// The pawn whose CurrentState these states drive; it is set by SetInfo and cleared by
        /// ResetPoolItem.
        /// </summary>
        Pawn m_aOwnerPawn;
        StateSit m_iStateSit;
        /// <summary>
        /// For human pawns this holds a HeroStateStand and otherwise a plain StateStand; VRelease
        /// checks the runtime type to pick the matching pool key.
        /// </summary>
        StateStand m_iStateStand;
        StateAttackBreak m_iStateAccackBreak;
        StateMoveDir m_iStateMoveDir;
        StateMoveTo m_iStateMoveTo;
        StateMoveToPath m_iStateMoveToPath;
        StateMoveToActor m_iStateMoveToActor;
        StateCombat m_iCombatState;
        StateJump m_iStateJump;
        StateFly m_iStateFly;
        StateBeatBack m_iStateBeatBack;
        StateDash m_iStateDash;
        StateDie m_iStateDie;
        StateDying m_iStateDying;
        StateCollect m_iStateCollect;
        //主角独有
        HeroThinkAutoThreeAttackState m_iHeroThinkAutoThreeAttackState;
        /// <summary>
        /// Like the field above, these stay null unless the owner is a HumanPawn, which is why
        /// several action methods check them for null first.
        /// </summary>
        HeroA3AWaitNetState m_iHeroA3AWaitNetState;
        HeroRobotBackHomeState m_iHeroRobotBackHomeState;
        HeroGoToPickItemState m_iHeroGoToPickItemState;
        HeroCopyGuaJiFindState m_iHeroCopyGuaJiFindState;
        public PawnStateHandler()
            : base()
        {

        }

        Pawn OwnerPawn
        {
            set { m_aOwnerPawn = value; }
            get { return m_aOwnerPawn; }
        }
        public void SetInfo(Pawn pawn)
        {
            OwnerPawn = pawn;
        }

        StateSit StateSit
        {
            get { return m_iStateSit; }
            set { m_iStateSit = value; }
        }

        StateStand StateStand
        {
            get { return m_iStateStand; }
            set { m_iStateStand = value; }
        }

        StateAttackBreak StateAttackBreak
        {
            get { return m_iStateAccackBreak; }
            set { m_iStateAccackBreak = value; }
        }

        StateMoveDir StateMoveDir
        {
            get { return m_iStateMoveDir; }
            set { m_iStateMoveDir = value; }
        }

        StateMoveTo MoveToState
        {
            get { return m_iStateMoveTo; }
            set { m_iStateMoveTo = value; }
        }

        StateMoveToPath MoveToPathState
        {
            get { return m_iStateMoveToPath; }
            set { m_iStateMoveToPath = value; }
        }

        StateMoveToActor StateMoveToActor
        {
            get { return m_iStateMoveToActor; }
            set { m_iStateMoveToActor = value; }
        }

        StateCombat CombatState
        {
            get { return m_iCombatState; }
            set { m_iCombatState = value; }
        }

        StateJump StateJump
        {
            get { return m_iStateJump; }
            set { m_iStateJump = value; }
        }

        StateFly StateFly
        {
            get { return m_iStateFly; }
            set { m_iStateFly = value; }
        }

        StateBeatBack StateBeatBack
        {
            get { return m_iStateBeatBack; }
            set { m_iStateBeatBack = value; }
        }

        StateDash StateDash
        {
            get { return m_iStateDash; }
            set { m_iStateDash = value; }
        }

        public StateDie StateDie
        {
            get { return m_iStateDie; }
            set { m_iStateDie = value; }
        }

        public StateDying StateDying
        {
            get { return m_iStateDying; }
            set { m_iStateDying = value; }
        }
        public StateCollect StateCollect
        {
            get { return m_iStateCollect; }
            set { m_iStateCollect = value; }
        }

        public HeroThinkAutoThreeAttackState StateThinkAutoThreeAttack
        {
            get { return m_iHeroThinkAutoThreeAttackState; }
            set { m_iHeroThinkAutoThreeAttackState = value; }
        }

        public HeroA3AWaitNetState StateHeroA3AWaitNet
        {
            get { return m_iHeroA3AWaitNetState; }
            set { m_iHeroA3AWaitNetState = value; }
        }
        public HeroRobotBackHomeState StateHeroRobotBackHome
        {
            get { return m_iHeroRobotBackHomeState; }
            set { m_iHeroRobotBackHomeState = value; }
        }
        public HeroGoToPickItemState StateHeroGoToPickItem
        {
            get { return m_iHeroGoToPickItemState; }
            set { m_iHeroGoToPickItemState = value; }
        }
        public HeroCopyGuaJiFindState StateCopyGuaJiFind
        {
            get { return m_iHeroCopyGuaJiFindState; }
            set { m_iHeroCopyGuaJiFindState = value; }
        }

        /// <summary>
        /// 人物站立状态
        /// </summary>
        public void Stand(bool force = false)
        {
            // When force is false and the pawn is already in StateStand, ChangeState skips
            // re-entry, so the stand state is not restarted.
            if (StateStand != null)
                ChangeState(StateStand, null, force);

            // if we are breaking mount, but we didn't has break mount cmd, do break mount
            if ((ActorsManager.Instance.SelfPawn != null) &&
                OwnerPawn is HumanPawn &&
                ActorsManager.Instance.SelfPawn.IsBreakMount()) {
                // Both the check and the call go to ActorsManager's SelfPawn rather than to
                // OwnerPawn, and they run after the stand transition above.
                ActorsManager.Instance.SelfPawn.BreakMountLoading();
            }
        }
        /// <summary>
        /// 受击状态
        /// </summary>
        public void Hurt(int skillId, int killerId)
        {
            // The skill and attacker ids are nested in enter params inside the state data, which
            // ChangeState hands to VEnterState.
            StateAttackBreakData stateData = new StateAttackBreakData();
            StateAttackBreakEnterParams csd = new StateAttackBreakEnterParams ();
            csd.skillId = skillId;
            csd.killerId = killerId;
            stateData.StateAttackBreakEnterParams = csd;
            ChangeState(StateAttackBreak, stateData);
        }
        /// <summary>
        /// 自动三段攻击状态
        /// </summary>
        public void ThinkAutoThreeAttack()
        {
            // There is no null check here; on a non-human pawn this field is null, so ChangeState
            // leaves the pawn with no current state and the false result is discarded.
            ChangeState(StateThinkAutoThreeAttack);
        }
        /// <summary>
        /// 自动三段攻击等待网络状态
        /// </summary>
        public void A3aWaitNet()
        {
            // Like ThinkAutoThreeAttack, this depends on the hero-only field being set by VInit.
            ChangeState(StateHeroA3AWaitNet);
        }
        /// <summary>
        /// 死亡状态
        /// </summary>
        public void Die()
        {
            ChangeState(StateDie);
        }

        public void Dying()
        {
            ChangeState(StateDying);
        }
        /// <summary>
        /// 战斗状态
        /// </summary>
        public void Combat(int nSkillID, int targetActorId)
        {

            // The skill id and target actor id reach the combat state only through this data
            // object.
            CombatStateData stateData = new CombatStateData();
            stateData.nSkillID = nSkillID;
            stateData.CombatTargetId = targetActorId;
            ChangeState(CombatState, stateData);
        }
        /// <summary>
        /// 采集状态
        /// </summary>
        public void Collect(Vector3 vPos, int nID,int pawnID)
        {
            // Position, model id and pawn id are packed for the collect state's entry.
            StateCollectData stateData = new StateCollectData ();
			stateData.Position = vPos;
			stateData.ModelId = nID;
			stateData.PawnID = pawnID;
			ChangeState(StateCollect, stateData);
        }
        /// <summary>
        /// 坐下
        /// </summary>
        public void SitDown()
        {
            ChangeState(StateSit);
        }
        /// <summary>
        /// 冲刺
        /// </summary>
        public void Dash(IEngineStateDataPtr cmd)
        {
            // The caller's data object is passed through unchanged as the dash state's entry data.
            ChangeState(StateDash, cmd);
        }
        /// <summary>
        /// 摔飞
        /// </summary>
        public void BeatBack(int posx, int posz, int height, float time, float safeTime)
        {
            StateBeatBackData stateData = new StateBeatBackData();
            StateBeatBackEnterParams csd = new StateBeatBackEnterParams();
            csd.posx = posx;
            csd.posz = posz;
            csd.height = height;
            csd.time = time;
            csd.safeTime = safeTime;
            stateData.StateBeatBackEnterParams = csd;
            // The state switch happens first, then mount loading is broken.
            ChangeState(StateBeatBack, stateData);

            // if we are breaking mount, but we forced to break mount, do break mount
            if (ActorsManager.Instance.SelfPawn != null)
            {
                // Unlike Stand, this runs whenever a self pawn exists, without checking
                // IsBreakMount or the owner's type.
                ActorsManager.Instance.SelfPawn.BreakMountLoading();
            }
        }

        /// <summary>
        /// 寻路状态
        /// </summary>
        public void MoveTo(IEngineCommandDataPtr cmd)
        {
            MoveToPositionStateData stateData = new MoveToPositionStateData();
            stateData.EnterParamsData = new EnterParams();
            // The cmd is cast to MoveToPositionCommand, so any other command type throws an
            // InvalidCastException, and a null cmd throws when vPos is read.
            stateData.EnterParamsData.aimPosi = ((MoveToPositionCommand)cmd).vPos;
            stateData.EnterParamsData.mapID = ((MoveToPositionCommand)cmd).nAimID;
            ChangeState(MoveToState, stateData);
        }
        /// <summary>
        /// 移动状态
        /// </summary>
        public void MoveToDir(float angle, Quaternion rotation, Vector3 currVecNormalize)
        {
            // Direction input is ignored during a jump, and it returns before any session is
            // cleared, so a jump is never replaced by a move state here.
            if (OwnerPawn.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Jump)) {
                return;
            }
            // Manual direction movement cancels any auto three-attack session; the field is null
            // only on non-human pawns.
            if (StateThinkAutoThreeAttack != null) {
                StateThinkAutoThreeAttack.ClearAutoThreeAttackSession();
            }
            // Only the local player's own pawn drops its navigation session; other pawns move
            // without touching SelfPawn.
            if (OwnerPawn.Data.isSelf) {
                ActorsManager.Instance.SelfPawn.ClearNaviSession();
            }
            StateMoveToDirData EnterParamsData = new StateMoveToDirData();
            EnterParamsData.StateMoveDirEnterParams = new StateMoveDirEnterParams();
            // The angle goes through TTools.GetDir8, while rotation and the normalized vector are
            // stored as given.
            EnterParamsData.StateMoveDirEnterParams.dir = TTools.GetDir8(angle);
            EnterParamsData.StateMoveDirEnterParams.rotation = rotation;
            EnterParamsData.StateMoveDirEnterParams._currVecNormalize = currVecNormalize;
            ChangeState(StateMoveDir, EnterParamsData);
        }

        /// <summary>
        /// Unlike the other overload, this one neither checks for a jump nor clears sessions, and
        /// it leaves dir at its default value.
        /// </summary>
        public void MoveToDir(Vector3 dirNormalize)
        {
            StateMoveToDirData EnterParamsData = new StateMoveToDirData();
            EnterParamsData.StateMoveDirEnterParams = new StateMoveDirEnterParams();
            EnterParamsData.StateMoveDirEnterParams._currVecNormalize = dirNormalize;
            // The rotation is derived from the direction itself, facing along dirNormalize with
            // world up.
            EnterParamsData.StateMoveDirEnterParams.rotation = Quaternion.LookRotation(dirNormalize);
            ChangeState(StateMoveDir, EnterParamsData);
        }
        public void MoveToActor(int nSkillID)
        {
            MoveToActorStateData stateData = new MoveToActorStateData();
            stateData.m_nSkillID = nSkillID;
            ChangeState(StateMoveToActor, stateData);
        }

        /// <summary>
        /// 移动状态
        /// </summary>
        public void MoveToPath(Vector3 vStartPos, Vector3 vEndPos, int playerId)
        {
            // The path handed to the state has exactly two nodes, start and end, converted by
            // PathFindingHelp; no search happens here.
            MoveToPathStateData stateData = new MoveToPathStateData();
            stateData.MoveToPathEnterParams = new MoveToPathEnterParams();
            List<Node> _list = new List<Node>();
            _list.Add(PathFindingHelp.GetInst().Vector3ToNode(vStartPos));
            _list.Add(PathFindingHelp.GetInst().Vector3ToNode(vEndPos));

            stateData.MoveToPathEnterParams.nodeList = _list;
            stateData.MoveToPathEnterParams.aActorId = playerId;
            ChangeState(MoveToPathState, stateData);

        }
        /// <summary>
        /// The caller's list is stored by reference, so later changes the caller makes to it are
        /// seen by the path state.
        /// </summary>
        public void MoveToPath(List<Node> list, int playerId)
        {
            MoveToPathStateData stateData = new MoveToPathStateData();
            stateData.MoveToPathEnterParams = new MoveToPathEnterParams();
            stateData.MoveToPathEnterParams.nodeList = list;
            stateData.MoveToPathEnterParams.aActorId = playerId;

            ChangeState(MoveToPathState, stateData);
        }
        public void Jump(Vector3 vStartPos, Vector3 vEndPos)
        {

            // The start and end positions are wrapped as jump enter params.
            StateJumpData statedata = new StateJumpData();
            JumpEnterParams jdata = new JumpEnterParams();
            jdata.startPosi = vStartPos;
            jdata.endPosi = vEndPos;
            statedata.JumpEnterParamsData = jdata;
            ChangeState(StateJump, statedata);
        }
        public void Fly(List<Vector3> list, float flySpeed, int flyMountID)
        {
            // The waypoint list is stored by reference, together with speed and mount id.
            StateFlyData stateData = new StateFlyData();
            StateFlyEnterParams fedp = new StateFlyEnterParams();
            fedp.posiList = list;
            fedp.flySpeed = flySpeed;
            fedp.flyMountID = flyMountID;
            stateData.StateFlyEnterParams = fedp;
            ChangeState(StateFly, stateData);
        }
        /// <summary>
        /// 主角独有 挂机风行
        /// </summary>
        public void RobotBackHome(Vector3 pos, int mapId)
        {
            // Hero-only state; on other pawns the call is silently ignored.
            if (StateHeroRobotBackHome != null)
            {
				EnterParams ep = new EnterParams();
				ep.aimPosi = pos;
				ep.mapID = mapId;
				StateRobotBackHomeData rbhState = new StateRobotBackHomeData();
				rbhState.EnterParams = ep;
                ChangeState(StateHeroRobotBackHome, rbhState);
            }
        }
        public void GotoPickItem(int itemIndexID)
        {
            // Only the item id is passed; on non-human pawns the call does nothing.
            if (StateHeroGoToPickItem != null)
            {
                StateHeroGoToPickItemData sgpi = new StateHeroGoToPickItemData();
                sgpi.ItemId = itemIndexID;
                ChangeState(StateHeroGoToPickItem, sgpi);
            }
        }

        public void CopyGuaJiAutoFind(float x, float z, int mapId)
        {
            // X and Z are taken separately with the map id; no Y is passed.
            if (StateCopyGuaJiFind != null)
            {
                StateHeroCopyGuaJiFindData copyFind = new StateHeroCopyGuaJiFindData();
                copyFind.PosX = x;
                copyFind.PosZ = z;
                copyFind.MapId = mapId;
                ChangeState(StateCopyGuaJiFind, copyFind);
            }
        }
        /// <summary>
        /// 切换状态
        /// </summary>
        bool ChangeState(StateBase state, IEngineStateDataPtr stateDataPtr = null, bool force = false)
        {

            // A request to enter StateStand while already in it returns true without stopping or
            // re-entering, unless force is set or the owner's ActorId is 99999. Example: Stand()
            // while standing returns early; Stand(true) runs VStop and then VEnterState on the
            // same object.
            if (!force && state == StateStand && state == OwnerPawn.CurrentState && OwnerPawn.ActorId != 99999)
			{
                return true;
			}
            StateBase oldState = OwnerPawn.CurrentState;
            // CurrentState is replaced before the old state's VStop runs, so VStop already sees
            // the new state as current.
            OwnerPawn.CurrentState = state;
            if (oldState != null)
                oldState.VStop();

            // The result is VEnterState's return value, or false when the new state is null, which
            // leaves the pawn with no state.
            bool bOk = false;
            if (OwnerPawn.CurrentState != null)
                bOk = OwnerPawn.CurrentState.VEnterState(stateDataPtr);

            return bOk;
        }
        /// <summary>
        /// OwnerPawn must already be set, because every state's SetInfo receives it.
        /// </summary>
        public override void VInit()
        {
            // Each pool key is the type name, and it must equal the key VRelease stores under or
            // the pool would mix types.
            StateAttackBreak = ScriptsPoolManager.Instance().GetObject<StateAttackBreak>("StateAttackBreak");
            StateAttackBreak.SetInfo(OwnerPawn);

            StateMoveDir = ScriptsPoolManager.Instance().GetObject<StateMoveDir>("StateMoveDir");
            StateMoveDir.SetInfo(OwnerPawn);

            MoveToState = ScriptsPoolManager.Instance().GetObject<StateMoveTo>("StateMoveTo");
            MoveToState.SetInfo(OwnerPawn);


            StateMoveToActor = ScriptsPoolManager.Instance().GetObject<StateMoveToActor>("StateMoveToActor");
            StateMoveToActor.SetInfo(OwnerPawn);

            MoveToPathState = ScriptsPoolManager.Instance().GetObject<StateMoveToPath>("StateMoveToPath");
            MoveToPathState.SetInfo(OwnerPawn);

            StateJump = ScriptsPoolManager.Instance().GetObject<StateJump>("StateJump");
            StateJump.SetInfo(OwnerPawn);

            StateFly = ScriptsPoolManager.Instance().GetObject<StateFly>("StateFly");
            StateFly.SetInfo(OwnerPawn);
            CombatState = ScriptsPoolManager.Instance().GetObject<StateCombat>("StateCombat");
            CombatState.SetInfo(OwnerPawn);

            StateBeatBack = ScriptsPoolManager.Instance().GetObject<StateBeatBack>("StateBeatBack");
            StateBeatBack.SetInfo(OwnerPawn);

            StateDash = ScriptsPoolManager.Instance().GetObject<StateDash>("StateDash");
            StateDash.SetInfo(OwnerPawn);

            StateDie = ScriptsPoolManager.Instance().GetObject<StateDie>("StateDie");
            StateDie.SetInfo(OwnerPawn);

            StateDying = ScriptsPoolManager.Instance().GetObject<StateDying>("StateDying");
            StateDying.SetInfo(OwnerPawn);

            StateSit = ScriptsPoolManager.Instance().GetObject<StateSit>("StateSit");
            StateSit.SetInfo(OwnerPawn);

            StateCollect = ScriptsPoolManager.Instance().GetObject<StateCollect>("StateCollect");
            StateCollect.SetInfo(OwnerPawn);

            // Hero-only states exist only for HumanPawn owners, whose stand state is the
            // HeroStateStand subtype.
            if (OwnerPawn is HumanPawn) {
                StateThinkAutoThreeAttack = ScriptsPoolManager.Instance().GetObject<HeroThinkAutoThreeAttackState>("HeroThinkAutoThreeAttackState");
                StateThinkAutoThreeAttack.SetInfo(OwnerPawn);

                StateHeroA3AWaitNet = ScriptsPoolManager.Instance().GetObject<HeroA3AWaitNetState>("HeroA3AWaitNetState");
                StateHeroA3AWaitNet.SetInfo(OwnerPawn);

                StateHeroRobotBackHome = ScriptsPoolManager.Instance().GetObject<HeroRobotBackHomeState>("HeroRobotBackHomeState");
                StateHeroRobotBackHome.SetInfo(OwnerPawn);

                StateHeroGoToPickItem = ScriptsPoolManager.Instance().GetObject<HeroGoToPickItemState>("HeroGoToPickItemState");
                StateHeroGoToPickItem.SetInfo(OwnerPawn);

                StateCopyGuaJiFind = ScriptsPoolManager.Instance().GetObject<HeroCopyGuaJiFindState>("HeroCopyGuaJiFindState");
                StateCopyGuaJiFind.SetInfo(OwnerPawn);

                StateStand = ScriptsPoolManager.Instance().GetObject<HeroStateStand>("HeroStateStand");
                StateStand.SetInfo(OwnerPawn);

                // The hero's starting state follows ActorsManager's recorded eStateType: sit if it
                // records sitting, stand otherwise.
                if (ActorsManager.Instance.eStateType == Pawn_State_Type.ePawnState_Sit)
                {
                    ChangeState(StateSit);
                }
                else
                {
                    ChangeState(StateStand);
                }
            } else {
                StateStand = ScriptsPoolManager.Instance().GetObject<StateStand>("StateStand");
                StateStand.SetInfo(OwnerPawn);
                ChangeState(StateStand);
            }
            // Commands and listeners are registered only after every state exists and an initial
            // state has been entered.
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }


        public override void VRelease()
        {
            // The base release and the unregistering run before any state is returned to the pool.
            base.VRelease();
            VRemoveCommandRegister();
            VRemoveListenerToICommandManagerPtr();

            if (m_iStateSit != null)
                ScriptsPoolManager.Instance().Store<StateSit>(m_iStateSit, "StateSit");

            if (m_iStateStand != null) {
                // The runtime type decides the key, mirroring the choice VInit made between
                // HeroStateStand and StateStand.
                if (m_iStateStand is HeroStateStand) {
                    ScriptsPoolManager.Instance().Store<HeroStateStand>((HeroStateStand)m_iStateStand, "HeroStateStand");
                } else {
                    ScriptsPoolManager.Instance().Store<StateStand>(m_iStateStand, "StateStand");
                }
            }

            if (m_iStateAccackBreak != null)
                ScriptsPoolManager.Instance().Store<StateAttackBreak>(m_iStateAccackBreak, "StateAttackBreak");

            if (m_iStateMoveDir != null)
                ScriptsPoolManager.Instance().Store<StateMoveDir>(m_iStateMoveDir, "StateMoveDir");

            if (m_iStateMoveTo != null)
                ScriptsPoolManager.Instance().Store<StateMoveTo>(m_iStateMoveTo, "StateMoveTo");

            if (m_iStateMoveToPath != null)
                ScriptsPoolManager.Instance().Store<StateMoveToPath>(m_iStateMoveToPath, "StateMoveToPath");

            if (m_iStateMoveToActor != null)
                ScriptsPoolManager.Instance().Store<StateMoveToActor>(m_iStateMoveToActor, "StateMoveToActor");

            if (m_iCombatState != null)
                ScriptsPoolManager.Instance().Store<StateCombat>(m_iCombatState, "StateCombat");

            if (m_iStateJump != null)
                ScriptsPoolManager.Instance().Store<StateJump>(m_iStateJump, "StateJump");

            if (m_iStateFly != null)
                ScriptsPoolManager.Instance().Store<StateFly>(m_iStateFly, "StateFly");

            if (m_iStateBeatBack != null)
                ScriptsPoolManager.Instance().Store<StateBeatBack>(m_iStateBeatBack, "StateBeatBack");

            if (m_iStateDash != null)
                ScriptsPoolManager.Instance().Store<StateDash>(m_iStateDash, "StateDash");

            if (m_iStateDie != null)
                ScriptsPoolManager.Instance().Store<StateDie>(m_iStateDie, "StateDie");

            if (m_iStateDying != null)
                ScriptsPoolManager.Instance().Store<StateDying>(m_iStateDying, "StateDying");

            if (m_iStateCollect != null)
                ScriptsPoolManager.Instance().Store<StateCollect>(m_iStateCollect, "StateCollect");

            if (m_iHeroThinkAutoThreeAttackState != null)
                ScriptsPoolManager.Instance().Store<HeroThinkAutoThreeAttackState>(m_iHeroThinkAutoThreeAttackState, "HeroThinkAutoThreeAttackState");

            if (m_iHeroA3AWaitNetState != null)
                ScriptsPoolManager.Instance().Store<HeroA3AWaitNetState>(m_iHeroA3AWaitNetState, "HeroA3AWaitNetState");

            if (m_iHeroRobotBackHomeState != null)
                ScriptsPoolManager.Instance().Store<HeroRobotBackHomeState>(m_iHeroRobotBackHomeState, "HeroRobotBackHomeState");

            if (m_iHeroGoToPickItemState != null)
                ScriptsPoolManager.Instance().Store<HeroGoToPickItemState>(m_iHeroGoToPickItemState, "HeroGoToPickItemState");
            if (m_iHeroCopyGuaJiFindState != null)
                ScriptsPoolManager.Instance().Store<HeroCopyGuaJiFindState>(m_iHeroCopyGuaJiFindState, "HeroCopyGuaJiFindState");
            // The references are cleared after storing, so this pooled handler no longer points at
            // objects the pool may hand to others.
            ResetPoolItem();
        }

        /// <summary>
        /// Nulls the owner and every state field without returning anything to the pool; VRelease
        /// does the storing first.
        /// </summary>
        public void ResetPoolItem()
        {
            m_aOwnerPawn = null;
            m_iStateSit = null;
            m_iStateStand = null;
            m_iStateAccackBreak = null;
            m_iStateMoveDir = null;
            m_iStateMoveTo = null;
            m_iStateMoveToPath = null;
            m_iStateMoveToActor = null;
            m_iCombatState = null;
            m_iStateJump = null;
            m_iStateFly = null;
            m_iStateBeatBack = null;
            m_iStateDash = null;
            m_iStateDie = null;
            m_iStateDying = null;
            m_iStateCollect = null;

            m_iHeroThinkAutoThreeAttackState = null;
            m_iHeroA3AWaitNetState = null;
            m_iHeroRobotBackHomeState = null;
            m_iHeroGoToPickItemState = null;
            m_iHeroCopyGuaJiFindState = null;
        }
    }
}
