/*
 * Drives a character in the scene on top of the base actor. State changes such as stand, combat,
 * hurt, dying, death, sit, jump, move, fly and beat-back are passed to a pooled PawnStateHandler,
 * while pooled ChangeExplicit and ChangeWeapons helpers swap skin parts and weapons. For the local
 * player's pawn it also tracks the selected target with a ring effect. Reset fetches the state
 * handler and VInit fetches the skin and weapon helpers; VRelease and VRemoveResource return them
 * to ScriptsPoolManager, and ReclaimItem sets fields back to their starting values for reuse.
 * Avatar and weapon change commands arrive through CommandManager listeners, and each pawn acts
 * only on commands whose indexId matches its own Data.IndexID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using SPELL_RESULT = MelroLix.ARpg.Net._SpriteSkillResult;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using ZLib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Derived MonsterPawn and PlayerPawn instances get separate rules in CanBeAttaced, and the
    /// local player's pawn is always reached as ActorsManager.Instance.SelfPawn.
    /// </summary>
    public class Pawn : Actor
    {
        /// <summary>
        /// 创建流光图片材质资源URL
        /// </summary>
        protected const string BloodMatName = "XXXXXXXXXXXXXXXXXXXXXX";
        /// <summary>
        /// 流动光轨迹材质属性名
        /// </summary>
        protected const string BloodMatPropertiesName = "_BloodBlend";

        /// <summary>
        /// Ring prefab used by AddSelectEffect when the target cannot be attacked or is an NPC;
        /// ReclaimItem writes the same path back.
        /// </summary>
        private string strSelectFriend = "ArtRes\\Effect\\Public\\Prefab\\chengxulianru\\CXLR_xuanzhong.prefab";
        /// <summary>
        /// Ring prefab used by AddSelectEffect for attackable non-NPC targets; ReclaimItem restores
        /// this value too.
        /// </summary>
        private string strSelectRed = "ArtRes\\Effect\\Public\\Prefab\\chengxulianru\\CXLR_xuanzhong_red.prefab";

        /// <summary>
        /// Ring effect under the current target. It is created only when this pawn is the local
        /// player's pawn, replaced on each new selection, moved every VTick to follow the target,
        /// and destroyed by CleanSelect.
        /// </summary>
        private IEngineActor m_iSelectEffect;

        /// <summary>
        /// Backing field of SeleteActor. Writes through the property never store a dead actor;
        /// VRelease of the target and ReclaimItem set it back to null.
        /// </summary>
        private Actor m_aSeleteActor;         // 选中的头像

        /// <summary>
        /// Public field that also backs AvatarAndEffectShow. Writing it directly skips the module's
        /// AvatarShow update and the ClearAvatar call that the property performs.
        /// </summary>
        public bool avatarAndEffectShow = true; //角色模型与技能特效显示状态

        /// <summary>
        /// Only stored and read through IsTabBtnSelectEnemy; ReclaimItem resets it to false.
        /// </summary>
        private bool isTabBtnSelectEnemy = false;

        /// <summary>
        /// Single callback, replaced by each SetOnChangeAvaterOKCallBack call. It runs once on the
        /// next matching avatar-change-done command and is then nulled.
        /// </summary>
        private OnChangeAvaterOKDelegate OnChangeAvaterOKCallBack;
        /// <summary>
        /// Multicast delegate that SetAvatorInitOkCallBack appends to. All handlers run with
        /// Data.IndexID on the next matching avatar-change-done command, after which the whole list
        /// is dropped.
        /// </summary>
        private avtaterInitOkDelegate AvatorInitOk;

        /// <summary>
        /// 战斗回调
        /// </summary>
        public Action<ECOMBAT_TYPE> OnCombatEvent;

        /// <summary>
        /// 音效回调
        /// </summary>
        public Action<int> OnPlaySoundEvent;

        /// <summary>
        /// 武器动画事件创建
        /// </summary>
        public Action<int, int> OnPlayWeaponAnimationEvent;

        public Action OnMoveToComplete;

        /// <summary>
        /// Starts in third-person mode and is reset to it in ReclaimItem.
        /// </summary>
        private ECamera_type m_iCameraType = ECamera_type.e_3rd;

        /// <summary>
        /// Per-pawn state-machine session. ClearAutoThreeAttackSession nulls only its a3aSession,
        /// and ReclaimItem replaces the whole object with a fresh one.
        /// </summary>
        private HeroFSMSessionInfo m_ifsmSession = new HeroFSMSessionInfo();

        /// <summary>
        /// Pulled from the script pool in InitFunc and handed back in VRemoveResource. While null,
        /// VTick, PlayerChangeSkin and the other skin calls skip it.
        /// </summary>
        private ChangeExplicit m_aChangeExplicit;
        /// <summary>
        /// Pooled weapon helper with the same lifetime as m_aChangeExplicit. ChangeAvatarAndWeapon
        /// calls it without a null check once the body exists.
        /// </summary>
        private ChangeWeapons m_aChangeWeapons;

        private float m_fPawnMoveSpeed = 0;
        /// <summary>
        /// Exposed read-only through PawnSprintSpeed. The value 10 is set here and again in
        /// ReclaimItem.
        /// </summary>
        private float m_fPawnSprintSpeed = 10; // for WASD
        /// <summary>
        /// VChangeModel sets this back to false after every model swap that leaves a module in
        /// place.
        /// </summary>
        private bool m_bUseDirectionForJump = false;

        /// <summary>
        /// Every movement, combat and life-state change is sent to this handler. It is taken from
        /// and returned to the pool under the key "PawnStateHandler".
        /// </summary>
        private PawnStateHandler m_aPawnStateHandler;

        /// <summary>
        /// Overwritten at the start of every three-argument Hurt call, whether or not the hit
        /// landed.
        /// </summary>
        public int killerID = 0;           // 杀我的玩家ID
        public int killerSkillID = 0;      // 杀我的这个玩家使用的技能名称

        /// <summary>
        /// Holds the position this pawn had just before the last CorrectPosi snap.
        /// </summary>
        private Vector3 _tempPos = Vector3.zero;

        /// <summary>
        /// 变色控制
        /// </summary>
        private ShaderComp shader = null;

        /// <summary>
        /// 变色控制
        /// </summary>
        private Action ClearBodyBrightAction = null;

        /// <summary>
        /// 反击控制
        /// </summary>
        private MicroRepelComp repel = null;

        /// <summary>
        /// Asset path of the bundle loaded by ShowBreachEff3D. While it is non-null a bundle is
        /// held, and TuPoTD (on failure) or OnEndPlayEffBack must unload it.
        /// </summary>
        string breachEff = null;

        public bool AvatarAndEffectShow //模型和技能特效显示控制
        {
            get { return avatarAndEffectShow; }
            set
            {
                // The field is stored before the module update so that methods called afterwards,
                // such as PlayOnce and ChangeAvatarAndWeapon, already see the new value.
                avatarAndEffectShow = value;
                if (ActorModule != null)
                {
                    // Guarded because the setter also runs from ReclaimItem, when the module may
                    // not be assigned.
                    ActorModule.AvatarShow = value;
                }
                // Hiding strips skins, weapons and mount, wing and fire attachments through
                // ClearAvatar. Showing again does not restore them; ChangeAvatarAndWeapon returns
                // early while hidden, so it has to be called again after showing.
                if (value == false)
                {
                    ClearAvatar();
                }
            }
        }

        /// <summary>
        /// Replaces any earlier callback, unlike SetAvatorInitOkCallBack, which appends.
        /// </summary>
        public void SetOnChangeAvaterOKCallBack(OnChangeAvaterOKDelegate ccallBackFun)
        {
            this.OnChangeAvaterOKCallBack = ccallBackFun;
        }


        public void SetAvatorInitOkCallBack(avtaterInitOkDelegate callBackFunn)
        {
            // Appends, so adding the same handler twice makes it run twice when the avatar
            // finishes changing.
            this.AvatorInitOk += callBackFunn;
        }

        public bool IsTabBtnSelectEnemy
        {
            get { return isTabBtnSelectEnemy; }
            set { this.isTabBtnSelectEnemy = value; }
        }

        public Actor SeleteActor
        {
            set
            {
                //过滤死亡目标选择
                if (value != null && value.IsDie)
                {
                    return;
                }
                
                // Only the local player's pawn manages the ring. Other pawns just record the
                // reference.
                if (IsSelf)
                {
                    if (value == null)
                    {
                        CleanSelect();
                    }
                    else if (value != m_aSeleteActor)
                    {
                        AddSelectEffect(value);
                    }
                }

                m_aSeleteActor = value;

                // The target panel is refreshed only when this pawn is the local player's and the
                // new target is someone else. Clearing to null never reaches the panel here;
                // CleanSelect clears it instead.
                HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                if (selfPawn != null && m_aSeleteActor != null && m_aSeleteActor.ActorId != selfPawn.ActorId && ActorId == selfPawn.ActorId)
                {
                    //只有选中的对象不为自己，且自己是主角时，才做相应的处理
                    MainWindowManager.GetInstance().UpdateEnemyTargetInfo(m_aSeleteActor);
                }
            }
            get { return m_aSeleteActor; }
        }

        public HeroFSMSessionInfo fsmSession
        {
            get { return m_ifsmSession; }
        }

        public ECamera_type CameraType
        {
            get { return m_iCameraType; }
            set { m_iCameraType = value; }
        }

        public ChangeExplicit ChangeExplicit
        {
            get { return m_aChangeExplicit; }
            set { m_aChangeExplicit = value; }
        }

        public ChangeWeapons ChangeWeapon
        {
            get { return m_aChangeWeapons; }
            set { m_aChangeWeapons = value; }
        }

        public IEnginePawn PawnModule
        {
            // Explicit cast of the base module. A null module passes through as null, and a module
            // that does not implement IEnginePawn throws InvalidCastException.
            get { return (IEnginePawn)(ActorModule); }
            set { ActorModule = value; }
        }

        public float PawnMoveSpeed
        {
            get { return m_fPawnMoveSpeed; }
            set { m_fPawnMoveSpeed = value; }
        }

        public float PawnSprintSpeed
        {
            get { return m_fPawnSprintSpeed; }
        }

        public bool UseDirection
        {
            get { return m_bUseDirectionForJump; }
            set { m_bUseDirectionForJump = value; }
        }

        public PawnStateHandler StateHandler
        {
            get { return m_aPawnStateHandler; }
            set
            {
                m_aPawnStateHandler = value;
            }
        }

        public override void Reset()
        {
            // The base reset runs first, and a fresh handler is then taken from the pool on every
            // reset.
            base.Reset();

            m_aPawnStateHandler = ScriptsPoolManager.Instance().GetObject<PawnStateHandler>("PawnStateHandler");
            // The handler is bound to this pawn before VInit so that its initialisation can reach
            // the pawn.
            m_aPawnStateHandler.SetInfo(this);
            m_aPawnStateHandler.VInit();
        }

        public override void Create(int layer = 26)
        {
            // Load and animation-event callbacks are registered before ChangeForm, so events
            // raised by loading the new form reach this pawn.
            PawnModule.SetLoadResCallBack(this.OnLoadResourceSucceedEvent);
            PawnModule.SetAniEventCallBack(OnPlayEffectEvent, OnPlaySoundCallBackEvent);
            PawnModule.Layer = layer;

            // Builds the model from Data.MagicAvatarId. The second argument is passed through
            // unchanged.
            ChangeForm(Data.MagicAvatarId, -1f);
        }

        protected override void OnLoadResourceSucceedEvent(int nModuleType)
        {
            // Both components below read Data and the loaded module, so they are built only after
            // the base load handling has run.
            base.OnLoadResourceSucceedEvent(nModuleType);

            CreateShaderComp();
            CreateMicrolRepel();
        }

        #region [播放特效回调]

        private void OnPlayEffectEvent(string strAsg)
        {
            // Non-numeric event strings fail TryParse and play nothing.
            int eff = -1;
            if (int.TryParse(strAsg, out eff))
            {
                IEngineActor target = null;
                // The downcast relies on eStateType matching the real state object. In combat the
                // effect aims at the combat destination; otherwise it aims at the selection, or at
                // nothing.
                if (CurrentState.eStateType == Pawn_State_Type.ePawnState_Combat)
                {
                    StateCombat state = (StateCombat)CurrentState;
                    if (state.destSprite != null) target = state.destSprite.ActorModule;
                    // An event value of -1 in combat means "use the skill's effect". For example,
                    // a skill whose effectID is 305 plays 305 at the target, while a sheep form,
                    // or an effectID of 0, keeps -1.
                    if (eff == -1 && !Data.isSheep)
                    {
                        Table_SkillContent skill = TableManager.GetSkillContent(state.SkillId);
                        if (skill != null && skill.effectID != 0)
                        {
                            eff = skill.effectID;
                        }
                    }
                }
                else if (SeleteActor != null) target = SeleteActor.ActorModule;

                if (PawnModule != null) PawnModule.VPlayEffect(eff, target);
            }
        }

        private void OnPlaySoundCallBackEvent(string strAsg)
        {
            int nId = -1;
            // The string is a sound table ID. Unknown or non-numeric IDs produce no sound.
            if (int.TryParse(strAsg, out nId))
            {
                var soundInfo = TableManager.GetSoundInfo(nId);
                if (soundInfo != null)
                {
                    (PawnModule).VPlaySound(soundInfo.filename, false, -1);
                }
            }
        }

        public void PlayMusic(string strAsg, bool loop = false)
        {
            if (PawnModule != null)
            {
                // Unlike the animation-event sound path, this takes a resource path directly and
                // does not look anything up in the sound table.
                PawnModule.VPlaySound(strAsg, loop, -1);
            }
        }
        #endregion

        public void Stand(bool force = false)
        {
            if (StateHandler != null)
            {
                StateHandler.Stand(force);
            }
            // The fly flag is cleared even when there is no handler, for example after VRelease.
            IsFly = false; //变成idle状态说明已经落地，取消飞行状态
        }

        public void Hurt(int skillId, int killerId)
        {
            // Needs a live StateHandler, which exists only between Reset and VRelease.
            StateHandler.Hurt(skillId, killerId);
        }

        #region [Init]

        public override void VInit()
        {
            // Order: command factories first, then listeners, then pooled helpers. The helpers
            // exist only once this has run.
            this.VRegisterCommand();
            this.VAddListenerToICommandManagerPtr();
            InitFunc();
        }

        private void InitFunc()
        {
            ChangeExplicit = ScriptsPoolManager.Instance().GetObject<ChangeExplicit>("ChangeExplicit");
            ChangeWeapon = ScriptsPoolManager.Instance().GetObject<ChangeWeapons>("ChangeWeapons");
        }

        protected override void VRegisterCommand()
        {
            // Maps four command types to factories that create their data objects, which the
            // listeners below cast back to these concrete types.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_OtherAttackSelf, () => { return new OtherAttackSelfCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ChangeAvaterOK, () => { return new OnChangeAvaterOK(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_StartChangeAvatar, () => { return new OnStartChangeAvatar(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ChangeWeaponOK, () => { return new OnChangeWeaponOK(); });
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            // Every pawn adds its own listeners, so each pawn receives every avatar and weapon
            // command and filters by indexId in its handler.
            base.VAddListenerToICommandManagerPtr();

            CommandManager.GetIns().VAddListener(OnChangeAvaterOK, (int)CommandType.eCmdType_ChangeAvaterOK);
            CommandManager.GetIns().VAddListener(OnStartChangeAvater, (int)CommandType.eCmdType_StartChangeAvatar);
            CommandManager.GetIns().VAddListener(OnChangeWeaponOK, (int)CommandType.eCmdType_ChangeWeaponOK);
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            // Removes the same three handler and type pairs, so the pawn stops reacting to change
            // commands.
            base.VRemoveListenerToICommandManagerPtr();

            CommandManager.GetIns().VRemoveListener(OnChangeAvaterOK, (int)CommandType.eCmdType_ChangeAvaterOK);
            CommandManager.GetIns().VRemoveListener(OnStartChangeAvater, (int)CommandType.eCmdType_StartChangeAvatar);
            CommandManager.GetIns().VRemoveListener(OnChangeWeaponOK, (int)CommandType.eCmdType_ChangeWeaponOK);
        }

        #endregion

        #region ---Release

        public override void VRelease()
        {
            // If the local player has this pawn selected, that selection is dropped first, so the
            // ring and target panel do not keep following a released actor.
            HumanPawn self = ActorsManager.Instance.SelfPawn;
            if (self != null && self.SeleteActor != null && self.SeleteActor.ActorId == this.ActorId)
            {
                self.SeleteActor = null;
            }

            ClearShaderComp();
            ClearRepel();

            // Unloads any bundle still held by ShowBreachEff3D before base release.
            OnEndPlayEffBack();

            base.VRelease();
            // The handler is released, stored back in the pool and then nulled, so later Stand
            // calls skip it and Reset must run before the next use.
            if (StateHandler != null)
            {
                StateHandler.VRelease();
                ScriptsPoolManager.Instance().Store<PawnStateHandler>(StateHandler, "PawnStateHandler");
            }
            StateHandler = null;
        }

        public override void VRemoveResource()
        {
            base.VRemoveResource();
            // Skin teardown order: release the helper, remove skins hidden by it, clear skin
            // state, then pool it under "ChangeExplicit" and null the field.
            if (ChangeExplicit != null)
            {
                ChangeExplicit.VRelease();
                ChangeExplicit.RemoveSkinByHide();
                ChangeExplicit.ClearSkin();
                ScriptsPoolManager.Instance().Store<ChangeExplicit>(ChangeExplicit, "ChangeExplicit");
                ChangeExplicit = null;
            }
            if (ChangeWeapon != null)
            {
                ChangeWeapon.VRelease();
                ScriptsPoolManager.Instance().Store<ChangeWeapons>(ChangeWeapon, "ChangeWeapons");
                ChangeWeapon = null;
            }
        }

        public void ClearAvatar()
        {
            // Same skin and weapon teardown as VRemoveResource, but the helpers stay attached so a
            // later ChangeAvatarAndWeapon can reuse them.
            if (ChangeExplicit != null)
            {
                ChangeExplicit.VRelease();
                ChangeExplicit.RemoveSkinByHide();
                ChangeExplicit.ClearSkin();
            }

            if (ChangeWeapon != null) ChangeWeapon.VRelease();

            // Accessed without a null check, so the module must be assigned when the avatar is
            // hidden.
            PawnModule.RemoveMountWingFireAll();
        }
        #endregion

        #region [Music]

        public void SetMusicData()
        {
            // The listener is attached before the looping track starts.
            ActorModule.VAddMusicAndSoundListener();
            ActorModule.VPlayMusic("ArtRes/Sound/XXXXX", true);
        }
        #endregion

        #region [Weapon]

        public void InitWeapan()
        {
        }
        #endregion

        #region [Anim Event]

        protected virtual void VOnListenAniEvent()
        {
            if (ActorModule != null)
            {
            }
        }

        protected virtual void VCallBackOnCombatEvent(MelroLix.ARpg.Engine.ECOMBAT_TYPE nCombatType)
        {
            // Raises the combat event only when something is subscribed.
            if (OnCombatEvent != null)
            {
                OnCombatEvent(nCombatType);
            }
        }

        protected virtual void VCallBackOnPlayWeaponAnimationEvent(int nType, int nAniKey)
        {

        }

        protected virtual void VCallBackOnPlaySoundEvent(int nIndex)
        {
            // Raises the sound event only when something is subscribed.
            if (OnPlaySoundEvent != null)
            {
                OnPlaySoundEvent(nIndex);
            }
        }

        #endregion

        public override void VChangeModel(string path)
        {
            base.VChangeModel(path);
            if (ActorModule != null)
            {
                // Resets the jump-direction flag only when the swap leaves a module in place.
                this.SetUseDirectionValue(false);
            }
        }

        public void SetUseDirectionValue(bool bFlag)
        {
            UseDirection = bFlag;
        }

        public void SetCombatRootMotion(bool bFlag)
        {

        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // Helpers get per-frame updates only while they are attached; both are null after
            // VRemoveResource and ReclaimItem.
            if (m_aChangeExplicit != null)
            {
                m_aChangeExplicit.Update(deltaTime);
            }
            if (m_aChangeWeapons != null)
            {
                m_aChangeWeapons.Update(deltaTime);
            }

            //一起飞行
            if (m_iSelectEffect != null && m_aSeleteActor != null)
            {
                // Copying the target's position every frame keeps the ring under a moving target
                // without parenting it.
                m_iSelectEffect.Position = m_aSeleteActor.Postion;
            }
        }

        public int PawnId
        {
            // Another name for ActorId; reads and writes go straight through.
            get { return ActorId; }
            set { ActorId = value; }
        }

        private void SetBloodMat(float fValue)
        {

        }

        public bool IsNewActorInvalid(Actor newActor, Actor oldActor)
        {
            // True when the candidate should not replace the current target: null, unchanged, this
            // pawn, not a valid target, or on the same IsSelf side. For the local player's pawn
            // (IsSelf true), any actor whose IsSelf is also true is rejected.
            return newActor == null || newActor == oldActor || newActor == this || !newActor.IsActorValidTarget() || IsSelf == newActor.IsSelf;
        }

        private void OnChangeWeaponOK(IEngineCommandDataPtr cmd)
        {
            OnChangeWeaponOK oCWO = (OnChangeWeaponOK)cmd;
            // Weapon-done commands for other pawns are ignored, because every pawn listens to the
            // same command type.
            if (oCWO.indexId != Data.IndexID) return;
            if (PawnModule != null)
            {
                PawnModule.ChangeAvatarOK();
            }
        }

        private void OnStartChangeAvater(IEngineCommandDataPtr cmd)
        {
            OnStartChangeAvatar oSCAV = (OnStartChangeAvatar)cmd;
            // The model is hidden when the avatar change starts and shown again in
            // OnChangeAvaterOK.
            if (oSCAV.indexId != Data.IndexID) return;
            if (PawnModule != null)
            {
                PawnModule.VHide();
            }
        }

        private void OnChangeAvaterOK(IEngineCommandDataPtr cmd)
        {

            OnChangeAvaterOK oCAO = (OnChangeAvaterOK)cmd;
            if (oCAO.indexId != Data.IndexID) return;
            if (PawnModule != null)
            {
                // Showing and layer reapplication run only when the body object exists. The
                // callbacks below fire even when the module or body is missing.
                if (PawnModule.goRoot != null && PawnModule.goRoot.bodyctrl != null)
                {
                    PawnModule.VShow();
                    TTools.SetLayerModel(PawnModule.goRoot.bodyctrl.transform, PawnModule.goRoot.bodyctrl.layer);
                    PawnModule.ChangeAvatarOK();
                }
            }

            if (OnChangeAvaterOKCallBack != null)
            {
                OnChangeAvaterOKCallBack();
            }

            // Nulled after the call, so a callback that registers a new one while running loses
            // it.
            OnChangeAvaterOKCallBack = null;

            if (AvatorInitOk != null)
            {
                AvatorInitOk(Data.IndexID);
            }

            // All appended handlers are dropped together, so each registration fires at most once.
            AvatorInitOk = null;
        }


        public void InitWeapon()
        {
            if (ChangeWeapon != null)
            {
                // ActorModule is used without a null check, so the weapon helper is bound to the
                // loaded root and this pawn's IndexID only after loading.
                ChangeWeapon.Init(ActorModule.goRoot, Data.IndexID);
            }
        }

        public bool CanChangeAvatar()
        {
            // Avatar changes need a loaded root and are refused whenever
            // TQualitySetting.CurrQualityLevel is 0.
            return ActorModule != null && ActorModule.goRoot != null && TQualitySetting.CurrQualityLevel != 0;
        }

        public void InitChangeExplicit(bool isChangePhotoShader = false)
        {
            if (ChangeExplicit != null)
            {
                // Returns quietly while any data or body part is missing, leaving the helper not
                // set up.
                if (Data == null || Data.bodyModelMeta == null || ActorModule == null || ActorModule.goRoot == null || ActorModule.goRoot.bodyctrl == null)
                {
                    return;
                }
                string bones = Data.bodyModelMeta.bones;
                // The model meta ID overrides the bone string. IDs 0, 1, 4 and 5 use
                // "Bip01|bone_hud", IDs 2, 3, 6 and 7 use "Bip001|bone_hud", and any other ID,
                // such as 9, keeps bodyModelMeta.bones.
                switch (Data.bodyModelMeta.mID)
                {
                    case 0:
                    case 1:
                    case 4:
                    case 5:
                        bones = "Bip01|bone_hud";
                        break;
                    case 2:
                    case 3:
                    case 6:
                    case 7:
                        bones = "Bip001|bone_hud";

                        break;
                    default:
                        break;
                }

                ChangeExplicit.Setup(Data.IndexID, Data.bodyModelMeta.strName, bones, ActorModule.goRoot.bodyctrl.transform, isChangePhotoShader);
            }
        }

        public void ChangeAvatarAndWeapon(int headID, int dressID, int pansID, int weaponID, bool isSet = true, bool isTranslucence = false)
        {
            // With isSet, the IDs are written to Data before any early return, so they persist
            // even when the visual change is skipped.
            if (isSet)
            {
                Data.HeadWearId = headID;
                Data.DressId = dressID;
                Data.PantsId = pansID;

                Data.OutfitAvatarId = weaponID;
            }

            // Sheep form and hidden avatars keep their stored IDs but show no change.
            if (Data.isSheep) return;
            if (AvatarAndEffectShow == false) return;
            if (ActorModule.goRoot != null && ActorModule.goRoot.bodyctrl != null)
            {
                // The face slot is always 0 here, and headID goes into the hair slot of
                // PlayerChangeSkin.
                PlayerChangeSkin(0, headID, dressID, pansID, isTranslucence);
                ChangeWeapon.ChangeWeapon(weaponID, Data.Occupation, isTranslucence);
            }
        }

        public void PlayerChangeSkin(int faceID, int hairID, int armorID, int legID, bool isTransLucence = false)
        {
            if (ChangeExplicit == null) return;
            // A translucent change forces armour ID 99 whatever armorID was passed.
            if (isTransLucence) armorID = 99;
            // Each ID is zero-padded to two digits: 7 becomes "07", 12 stays "12", 123 becomes
            // "123" and -1 becomes "-01".
            ChangeExplicit.Change(faceID.ToString("00"), hairID.ToString("00"), armorID.ToString("00"), legID.ToString("00"));
        }

        public void ClearPlayerSkin(bool clear = false)
        {
            if (ChangeExplicit != null)
            {
                // Skin is cleared only in sheep form or when the caller forces it.
                if (Data.isSheep || clear) ChangeExplicit.ClearSkin();
            }
        }

        public void SimpleChangeSkin(string zhiye, string equip, string bipName)
        {
            // The implicit bool check on bodyctrl skips missing body objects, but goRoot itself is
            // read without a check.
            if (ActorModule.goRoot.bodyctrl)
                if (ChangeExplicit != null)
                {
                    ChangeExplicit.Change(zhiye, equip, ActorModule.goRoot.bodyctrl.transform, bipName);
                }
        }

        public virtual void ChangeAvateThisData()
        {
            // Calls ChangeAvater with no further arguments.
            ChangeAvater();
        }

        #region [动作状态管理] ----处理动画状态，点到为止

        public void CrossFade(string animName, WrapMode mode = WrapMode.Loop, float durTime = 0.3f, float playSpeed = 1, int layer = -1, float weight = -1)
        {
            // Unlike PlayOnce and StopAtEnd, this is not gated by AvatarAndEffectShow, so looping
            // animations still run while the avatar is hidden.
            if (PawnModule != null)
            {
                PawnModule.CrossFade(animName, mode, durTime, playSpeed, layer, weight);
            }
        }


        public void PlayOnce(string animName, float playSpeed = 1, WrapMode mode = WrapMode.Once)
        {
            // One-shot animations are skipped while the avatar is hidden.
            if (PawnModule != null && AvatarAndEffectShow)
            {
                PawnModule.PlayOnce(animName, playSpeed, mode);
            }
        }

        public void StopAtEnd(string animName)
        {
            if (PawnModule != null && AvatarAndEffectShow)
            {
                PawnModule.StopAtEnd(animName);
            }
        }

        public float GetAnimLength(string animName)
        {
            if (PawnModule != null)
            {
                return PawnModule.GetAnimLength(animName);
            }
            // Returns 0 when no module is assigned, so timing based on it finishes at once.
            return 0;
        }
        #endregion

        public void OnStartStiffAction()
        {
            if (PawnModule != null)
            {
                // Forwards only when a module exists.
                PawnModule.OnStartStiffAction();
            }
        }

        public void OnEndStiffAction(float aniPlayTime)
        {
            if (PawnModule != null)
            {
                // Passes the animation play time straight to the module.
                PawnModule.OnEndStiffAction(aniPlayTime);
            }
        }

        #region [动作]

        /// <summary>动作复位
        /// 
        /// </summary>
        /// <param name="goonSession"></param>
        public virtual void Idle(bool goonSession = false)
        {
            // A pawn marked dead goes down the death path instead of standing.
            if (IsDie)
            {
                SetDeath();
            }
            else
            {
                StateHandler.Stand();
            }
        }

        /// <summary>濒死
        /// 
        /// </summary>
        public virtual void SetDying()
        {
            // Order: mark dead, drop the session, enter dying, then clear the selection (for the
            // local pawn this removes the ring and target panel), and finally remove effects.
            // PawnModule must be assigned.
            IsDie = true;
            ClearAutoThreeAttackSession();
            StateHandler.Dying();
            SeleteActor = null;
            PawnModule.VRemoveAllEffect(); //死亡时清除要所有特效
        }

        /// <summary>死亡
        /// 
        /// </summary>
        public virtual void SetDeath()
        {
            // An already dead pawn is never sent to Die again, whatever its current state. Only a
            // living pawn is marked dead, loses its session and enters Die.
            if (IsDie)
            {
                if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Dying) || CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Die))
                {
                    return;
                }
            }
            else
            {
                IsDie = true;
                ClearAutoThreeAttackSession();
                StateHandler.Die();
            }
        }

        public virtual void Relive(Vector3 _pos)
        {
            // The shadow is restored before the pawn is marked alive and repositioned.
            PawnModule.ActivityShadow(true);
            IsDie = false;
            // The revive point is snapped onto the human ground layer before standing.
            Postion = TTools.IsHitSomeThingInSceneByLayerReturnPos(_pos, ECOL_LAYER.ECOL_HUMAN_GROUND);
            Stand();
        }

        public virtual void Attack(int destSpriteID, int skillid, int posx, int posz)
        {
            // A set QINGONG special-state flag blocks the whole attack, including the selection
            // side effects below.
            if (Data.SPRITE_SPECIAL_STATE[(int)SPRITE_STATE.QINGONG]) return;

            Actor target = ActorsManager.Instance.GetActorById(destSpriteID);
            HumanPawn self = ActorsManager.Instance.SelfPawn;
            // This pawn is the attacker. When it targets the local player, the local player
            // auto-selects it if nothing is selected and always adds it to the list. The hit
            // window opens for PlayerPawn attackers while IsSafeTime is false.
            if (self != null && self.Data != null && destSpriteID == self.Data.IndexID)//我攻击自己的时候自动选中
            {
                if (self.SeleteActor == null)
                {
                    //选中一个即可
                    self.SeleteActor = this;
                }
                self.AramlistAdd(this);
                //打开避开别人攻击的界面
                if ((this is PlayerPawn) && !BeHurtWindowManager.GetInstance().IsSafeTime)//自己状态是安全时间
                {
                    BeHurtWindowManager.GetInstance().Open();
                }
            }

            // An unknown skill stops here, after the side effects above.
            Table_SkillContent sk = TableManager.GetSkillContent(skillid);
            if (sk == null)
            {
                return;
            }
            // Skills with releaseType 0 make the attacker select the target it hits.
            if (sk.releaseType == 0)
            {
                SeleteActor = target;
            }
            // For example, positionType 1 dashes toward grid cell (posx, posz), while 0 enters
            // combat against destSpriteID.
            if (sk.positionType > 0) //位移 - 冲撞
            {
                DashStateData info = new DashStateData();
                info.sk = sk;
                info.posx = posx;
                info.posz = posz;
                StateHandler.Dash(info);
            }
            else
            {
                StateHandler.Combat(skillid, destSpriteID);
            }
            PlaySound(sk);
        }

        #endregion

        public bool IsSpriteCanBeAttacked()
        {
            // Shows a tip when the selection cannot be attacked; returns false when nothing is
            // selected.
            if (SeleteActor != null)
            {
                return SeleteActor.CanBeAttaced(true);
            }
            return false;
        }

        public override bool CanBeAttaced(bool showTip = false)
        {
            // The checks run in order and the first failure wins. Tips appear only for
            // unattackable, isTushabaohu and own-pet targets, and only when showTip is true.
            if (Data == null)
            {
                return false;
            }
            if (IsDie)
            {
                return false;
            }
            if (Data.isHide)
            {
                return false;
            }
            if (Data.isUnattackable)
            {
                if (showTip) SystemMessageManager.GetInst().Msg(17037, SystemMessageManager.MsgShowStyleType.ALERTING_NORMAL);
                return false;
            }

            if (Data.isTushabaohu)
            {
                if (showTip) SystemMessageManager.GetInst().Msg(10043006, SystemMessageManager.MsgShowStyleType.ALERTING_NORMAL);
                return false;
            }
            // Mines, pickups and decorations are never attackable.
            switch (Data.Type)
            {
                case (int)enSpriteType.EST_MINE://矿
                case (int)enSpriteType.EST_PICKUP://采集
                case (int)enSpriteType.EST_DECORATION:
                    return false;
            }



            HumanPawn self = ActorsManager.Instance.SelfPawn;
            // A sprite owned by the local player, matched by Data.Owner against its IndexID, is
            // rejected as the player's own pet.
            if (self != null && self.Data != null && Data.Owner == self.Data.IndexID)//自己的宠物
            {
                if (showTip) SystemMessageManager.GetInst().Msg(10043001);
                return false;
            }

            if (this is MonsterPawn)
            {
                // A monster is rejected when its config is missing or its firstCamp is non-zero.
                Table_MonsterInfo tableInfo = TableManager.GetMonsterConfig(Data.ModelID);
                if (tableInfo != null)
                {
                    if (tableInfo.firstCamp != 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (this is PlayerPawn)
            {
                //吐槽姬需要是可攻击的
                if (Data.Type == (int)enSpriteType.EST_ROBOT)
                {
                    return true;
                }

                // Only normal and purple name colours pass, and then only outside maps where
                // GetMapIsSafeArea is true.
                if (Data.NameColor != (int)enNameColor.ENC_NORMAL && Data.NameColor != (int)enNameColor.ENC_PERPEL)
                {
                    return false;
                }
                else
                {
                    if (ActorsManager.Instance.GetMapIsSafeArea())
                    {
                        return false;
                    }
                    return true;
                }
            }
            // Actors that are neither monsters nor players pass once the general checks succeed.
            return true;
        }

        public virtual void Hurt(int p_killerID, int p_killerSkillID, SPELL_RESULT skillResult)
        {
            killerID = p_killerID;
            killerSkillID = p_killerSkillID;

            if (skillResult.isHit == STATECHANG_TYPE.STATECHANG_TYPE_YES)
            {
                // The hurt state is entered only from standing; any other state keeps playing.
                if (CanGotoHurtState())
                {
                    Hurt(killerSkillID, killerID);
                }

                // Assumes the killer actor is a Pawn. An unknown killer ID gives null, which skips
                // the visual effects.
                Pawn killerPawn = (Pawn)ActorsManager.Instance.GetActorById(killerID);
                if (killerPawn != null && killerPawn.AvatarAndEffectShow)
                {
                    if (Data.Type == (int)enSpriteType.EST_MONSTER)
                    {
                        // Monsters flash for 0.3 seconds and may be knocked back slightly; every
                        // pawn plays the skill's hurt effect.
                        StartBodyBright(0.3f);
                        MicrolRepel(killerSkillID, killerID);
                    }
                    PlayHurtEffect(killerSkillID);
                }
            }


            // The floating tip needs this pawn or the killer to satisfy GameRule.IsWithSelf. Even
            // then, if the local player is neither the killer nor this pawn, the method returns
            // without a tip.
            var owner = GameRule.IsWithSelf(Data);
            if (!owner)
            {
                var actor = ActorsManager.Instance.GetActorById(killerID);
                if (actor != null)
                {
                    owner = GameRule.IsWithSelf(actor.Data);
                }
            }

            if (owner)
            {
                if (PlayerGameInfo.GetInst().Data.IndexID != killerID && Data.IndexID != PlayerGameInfo.GetInst().Data.IndexID)
                {
                    return;
                }
                else
                {
                    FlyTip(skillResult);
                }
            }
        }

        private void PlayHurtEffect(int skillId)
        {
            // Skill, then model info by strEffectPath, then file played at the skill's mount
            // point. A missing entry at either step plays nothing.
            Table_SkillContent info = TableManager.GetSkillContent(skillId);
            if (info != null)
            {
                Table_ModelInfo modelInfo = TableManager.GetModelInfo(info.strEffectPath);
                if (modelInfo != null)
                {
                    PawnModule.VPlayEffect(modelInfo.strFileName, info.nMountPointType);
                }
            }
        }


        /// <summary>
        /// 检测是否被动接受能攻击的指令
        /// </summary>
        /// <returns></returns>
        protected override bool CanGotoHurtState()
        {
            // Only standing pawns accept a hurt state change, so moving, fighting or dying pawns
            // keep their current state.
            if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Stand))
            {
                return true;
            }

            return false;
        }


        public void ClearAutoThreeAttackSession()
        {
            // Drops only the a3aSession entry; the rest of the session object stays.
            fsmSession.a3aSession = null;
        }

        void PlaySound(Table_SkillContent sk)
        {
            // A null skill returns at once.
            if (sk == null)
            {
                return;
            }
        }

        public virtual void SitDown(sbyte sit)
        {
            // Ignored for dead pawns and for LifeState 1.
            if (IsDie || Data.LifeState == 1)
            {
                return;
            }

            Data.SitState = sit;
            // Only a value of 1 sits. Any other value counts as standing up.
            if (Data.SitState == 1)
            {
                StateHandler.SitDown();
                if (IsSelf) ActorsManager.Instance.eStateType = Pawn_State_Type.ePawnState_Sit;
            }
            else
            {
                // For the local pawn, standing up only clears the manager's Sit marker and does
                // not change this pawn's animation. A remote pawn that is sitting goes to Idle,
                // then Stand.
                if (IsSelf)
                {
                    if (ActorsManager.Instance.eStateType == Pawn_State_Type.ePawnState_Sit)
                        ActorsManager.Instance.eStateType = Pawn_State_Type.ePawnState_Unkown;
                }
                else if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Sit))
                {
                    Idle(false);
                }
            }
        }

        #region [跳]

        public virtual void Jump(Vector3 vStartPos, Vector3 vEndPos)
        {
            // Forwards both positions to the state handler.
            StateHandler.Jump(vStartPos, vEndPos);
        }

        #endregion

        #region [Move]

        /// <summary>因为位移技能 闪现去移动
        /// 
        /// </summary>
        /// <param name="nodeList"></param>
        public virtual void MoveByPath(List<Node> nodeList)
        {
            // The path is tagged with this pawn's IndexID.
            StateHandler.MoveToPath(nodeList, Data.IndexID);
        }

        public virtual void MoveByPath(Vector3 vStartPos, Vector3 vEndPos)
        {
            // Straight-line move tagged with this pawn's IndexID.
            StateHandler.MoveToPath(vStartPos, vEndPos, Data.IndexID);
        }

        public virtual void Fly(List<Vector3> list_points, float flySpeed, int flyMountID)
        {
            // Points, speed and mount ID go straight to the handler.
            StateHandler.Fly(list_points, flySpeed, flyMountID);
        }

        /// <summary>遥感移动
        /// 
        /// </summary>
        /// <param name="_currdirNormalize"></param>
        public virtual void MoveByDir(Vector3 _currdirNormalize)
        {
            // The direction is expected to be normalised, as the parameter name says.
            StateHandler.MoveToDir(_currdirNormalize);
        }

        public virtual void Dash(Vector3 vEndPos)
        {

        }

        public virtual void BeatBack(int posx, int posz, int height, float time, float safeTime)
        {
            // Grid target, height, duration and the extra time value are forwarded unchanged.
            StateHandler.BeatBack(posx, posz, height, time, safeTime);
        }

        /// <summary>停止移动
        /// 
        /// </summary>
        public virtual void StopMove(int iPosX, int iPosZ)
        {
            // Converts a grid cell to its centre: cell (10, 20) becomes (10.5, 0, 20.5).
            Vector3 desPos = new Vector3(iPosX + 0.5f, 0, iPosZ + 0.5f);
            // Position is corrected only when the horizontal drift is more than 2 units and the
            // pawn is not jumping, so small drift is left alone.
            float dis = TGameUtils.GetXOZDistance(desPos, Postion);
            //纠正坐标
            if (dis > 2f && !CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Jump))
            {
                Postion = TTools.IsHitSomeThingInSceneByLayerReturnPos(desPos, ECOL_LAYER.ECOL_HUMAN_GROUND);
            }

            // Beat-back, dash, jump and fly finish on their own; every other state drops to Idle.
            if (!(CurrentState.IsCurrState(Pawn_State_Type.ePawnState_BeatBack)
                || CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Dash)
                || CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Jump)
                || CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Fly)))
            {
                Idle();
            }
        }

        public Vector3 TempPos
        {
            get { return _tempPos; }
            set { _tempPos = value; }
        }

        public virtual void CorrectPosi(int iPosX, int iPosY)
        {
            // Stands first so any running move stops before the position jumps, and clears the map
            // path when that window is open.
            Stand();
            if (MapWindowManager.GetInstance().IsOpen)
            {
                MapWindowManager.GetInstance().ClearPath();
            }

            // iPosY is used as the Z grid coordinate and mapped to the cell centre before the
            // ground snap.
            Vector3 desPos = new Vector3(iPosX + 0.5f, 0, iPosY + 0.5f);
            desPos = TTools.IsHitSomeThingInSceneByLayerReturnPos(desPos, ECOL_LAYER.ECOL_HUMAN_GROUND);

            // The old position is saved before the snap so callers can compare against it.
            TempPos = Postion;

            Postion = desPos;
        }

        #endregion

        #region 选中目标

        protected void AddSelectEffect(Actor aActor)
        {
            // Only the local player's pawn shows a selection ring.
            if (IsSelf == false)
            {
                return;
            }

            if (m_iSelectEffect != null)
            { // 替换先删除现存特效
                // The old ring is destroyed before a new one is created, so at most one exists.
                m_iSelectEffect.Destory(true);
                m_iSelectEffect = null;
            }

            m_iSelectEffect = TEngineFactory.CreateActor();
            m_iSelectEffect.Create("SelectEffect", null);
            m_iSelectEffect.Position = aActor.Postion;
            m_iSelectEffect.Layer = (int)ECOL_LAYER.ECOL_HUMAN_HITCEIL;
            // The friendly ring is used for targets that cannot be attacked (checked without a
            // tip) and for NPCs. All others get the red ring.
            if (aActor.CanBeAttaced() == false || aActor.Data.Type == (int)enSpriteType.EST_NPC)
            {
                m_iSelectEffect.LoadResUrl = strSelectFriend;
                m_iSelectEffect.VLoadResource(strSelectFriend, true);
            }
            else
            {
                m_iSelectEffect.LoadResUrl = strSelectRed;
                m_iSelectEffect.VLoadResource(strSelectRed, true);
            }
        }

        protected void CleanSelect()
        {
            // Destroys the ring if present and always clears the main window's target info.
            if (m_iSelectEffect != null)
            {
                m_iSelectEffect.Destory(true);
                m_iSelectEffect = null;
            }
            MainWindowManager.GetInstance().ClearTargetInfo();
        }


        #endregion

        public void RefreshStandState()
        {
            // Re-enters standing with force, and only when the pawn is already standing.
            if (CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Stand))
            {
                Stand(true);
            }
        }

        private void CreateShaderComp()
        {
            // Needs the loaded module, which is why it runs from the resource-loaded callback.
            if (Data.Type == 2 &&                       //怪物类型为REALM_NPC_SPRITE
                PawnModule != null)
            {
                shader = new ShaderComp(PawnModule.goRoot, PawnModule.transform);
            }
        }

        protected void ClearShaderComp()
        {
            // Turns the flash off and cancels its pending timer before the component is dropped.
            if (shader != null)
            {
                ClearBodyBright();
                shader = null;
            }
        }

        /// <summary>
        /// 开始受击闪烁
        /// </summary>
        /// <param name="durSec">闪烁持续时间</param>
        public void StartBodyBright(float durSec = 1)
        {
            // Dead pawns do not flash. A new delayed clear is scheduled for each call, so Hurt's
            // 0.3 ends the flash 0.3 seconds later through Tick.
            if (IsDie) return;
            SetBodyBright(true);
            ClearBodyBrightAction = delegate ()
            {
                ClearBodyBright();
                return;
            };
            Tick.AddDelayCallback(ClearBodyBrightAction, durSec);
        }

        /// <summary>
        /// 取消闪烁
        /// </summary>
        public void ClearBodyBright()
        {
            // Turns the flash off first, then removes the stored delayed clear so it cannot fire
            // later.
            SetBodyBright(false);
            if (ClearBodyBrightAction != null)
            {
                Tick.RemoveCallback(ClearBodyBrightAction);
            }
        }

        /// <summary>
        /// 设置受击闪烁
        /// </summary>
        /// <param name="b"></param>
        private void SetBodyBright(bool b)
        {
            // Does nothing until the shader component and the loaded body container both exist.
            if (shader == null) return;
            if (PawnModule.goRoot == null || PawnModule.goRoot.bodyContainer == null) return;
            shader.IsBright(b);
        }


        /// <summary>
        /// 创建微反击控制
        /// </summary>
        private void CreateMicrolRepel()
        {
            // Only monster sprites get a repel component.
            if (Data.Type == (int)enSpriteType.EST_MONSTER)
            {
                repel = new MicroRepelComp();
            }
        }

        /// <summary>
        /// 角色反击操作
        /// </summary>
        /// <param name="skillId">释放技能</param>
        /// <param name="killerId">反击角色</param> 
        private void MicrolRepel(int skillId, int killerId)
        {
            // Repel applies only to monsters whose config quality is below 2, hit by a skill with
            // sback set. For example, quality 1 with sback moves the monster using 0.2 and
            // sbackNum, while quality 2 does not move.
            if (Data.Type == (int)enSpriteType.EST_MONSTER)
            {
                Table_MonsterInfo monsterInfo = TableManager.GetMonsterConfig(Data.ModelID);
                if (monsterInfo != null && monsterInfo.quality < 2)
                {
                    Table_SkillContent skillMsg = TableManager.GetSkillContent(skillId);
                    if (skillMsg != null && skillMsg.sback && repel != null)
                    {
                        repel.MicroRepel(this, skillId, killerId, 0.2f, skillMsg.sbackNum);
                    }
                }
            }
        }

        private void ClearRepel()
        {
            // Only drops the reference; nothing is undone on the component.
            if (repel != null)
            {
                repel = null;
            }
        }

        public void ActivityShadow(bool show)
        {
            // Forwards only when a module exists.
            if (this != null && PawnModule != null)
            {
                PawnModule.ActivityShadow(show);
            }
        }

        public void ShowBreachEff3D()
        {
            // Model info 20036 supplies the bundle path. Its file name is saved in breachEff so it
            // can be unloaded when playback ends or the pawn is released.
            Table_ModelInfo table = TableManager.GetModelInfo(20036);
            if (table != null)
            {
                ResourceLoad.Load(table.strFileName, TuPoTD, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
                breachEff = table.strFileName;
            }
        }

        void TuPoTD(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
        {
            // On a failed load, the bundle reference is released and the path forgotten, so
            // OnEndPlayEffBack does nothing later.
            if (obj == null)
            {
                ResourceLoad.UnLoadAssetBundle(breachEff, TuPoTD, true);
                breachEff = null;
                return;
            }
            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;

            if (go != null)
            {
                // Parented to the actor's game object at the local origin with unit scale, then
                // moved to layer 11.
                go.transform.parent = m_iActorModule.GetGameObject().transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                NGUITools.SetLayer(go, 11);
                // Expects a DelayPlay component on the prefab. Its end-of-play hook unloads the
                // bundle.
                go.transform.GetComponent<DelayPlay>().onEndPlay = OnEndPlayEffBack;
            }
        }

        void OnEndPlayEffBack()
        {
            // The null guard stops double unloading when both end-of-play and VRelease call this.
            if (breachEff != null)
            {
                ResourceLoad.UnLoadAssetBundle(breachEff, TuPoTD, false);
                breachEff = null;
            }
        }

        public override void ReclaimItem()
        {
            // Restores construction-time defaults after base reclaim. Helper fields are only
            // nulled here; returning them to the pool is done in VRemoveResource.
            base.ReclaimItem();

            strSelectFriend = "ArtRes\\Effect\\Public\\Prefab\\chengxulianru\\CXLR_xuanzhong.prefab";
            strSelectRed = "ArtRes\\Effect\\Public\\Prefab\\chengxulianru\\CXLR_xuanzhong_red.prefab";

            m_iSelectEffect = null;
            m_aSeleteActor = null;

            isTabBtnSelectEnemy = false;

            OnChangeAvaterOKCallBack = null;
            AvatorInitOk = null;

            m_ifsmSession = new HeroFSMSessionInfo();

            OnCombatEvent = null;
            OnPlaySoundEvent = null;
            OnPlayWeaponAnimationEvent = null;
            OnMoveToComplete = null;

            m_iCameraType = ECamera_type.e_3rd;

            m_aChangeExplicit = null;
            m_aChangeWeapons = null;

            m_fPawnMoveSpeed = 0;
            m_fPawnSprintSpeed = 10; // for WASD
            m_bUseDirectionForJump = false;


            // Installs a fresh BaseNaviState bound to this pawn, so CurrentState is never left
            // null after reclaim.
            CurrentState = new BaseNaviState();
            CurrentState.SetInfo(this);

            killerID = 0;           // 杀我的玩家ID
            killerSkillID = 0;      // 杀我的这个玩家使用的技能名称

            _tempPos = Vector3.zero;

            shader = null;
            repel = null;

            // Goes through the property, so a module that is still assigned also gets AvatarShow
            // set to true.
            AvatarAndEffectShow = true;

            breachEff = null;
        }

        /// <summary>
        /// Signature of the single callback run when the avatar change finishes.
        /// </summary>
        public delegate void OnChangeAvaterOKDelegate();

        /// <summary>
        /// OnChangeAvaterOK passes Data.IndexID as photoId.
        /// </summary>
        public delegate void avtaterInitOkDelegate(int photoId);
    }
}
