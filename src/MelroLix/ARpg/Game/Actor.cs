/*
 * Ties game-side actor data to an engine actor module (IEngineActor), which owns the position,
 * rotation, transform and loaded model. The data is a pooled SpiritInfo, an ItemInfo and the
 * current state object. Construction runs Reset and then VInit, which registers a command
 * listener. VRelease removes that listener, releases the module's resources and the module, and
 * then calls ReclaimItem to put every field back to its starting value. ChangeForm picks an avatar
 * id, and Load looks up its model row, sets the scale and asks the module to load it. When the
 * load succeeds, OnLoadResourceSucceedEvent runs the one-shot callback that was registered through
 * SpriteLoadOver. Each VTick advances the module and the state, keeps only the yaw rotation, and
 * updates the spatial component when NeedNormalSelf allows it.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    public class Actor : TBaseClass, IActor
    {
        public delegate void SpriteLoadOverDelegate(Actor actor, object parameter);

        /// <summary>
        /// The actor type codes, also reachable as Actor.ActorType.
        /// </summary>
        public class ActorType : MelroLix.ARpg.Game.ActorType
        {
        }

        /// <summary>
        /// Load uses this model id in place of any requested avatar when the quality level is 0.
        /// </summary>
        public const int SimpleModelID = 1088;
        /// <summary>
        /// -1 means no controller, and ReclaimItem restores it.
        /// </summary>
        private int m_iControllerId = -1;
        private bool m_bIsDie = false;

        public PAWN_BODY_TYPE bodyType;

        public bool IsDie
        {
            get { return m_bIsDie; }
            set { m_bIsDie = value; }
        }

        private long createTime;
        private int m_ePawnType;
        private bool m_bIsSelf;
        private bool m_bFly;
        /// <summary>
        /// Taken from the script pool under "f_SpiritInfo". The Data setter and ReclaimItem return
        /// it to the same pool unless it is marked isSelf.
        /// </summary>
        private SpiritInfo m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
        ItemInfo m_itemInfo = new ItemInfo();
        StateBase m_iCurrentState;
        protected IEngineActor m_iActorModule;
        protected string m_defaultModel;

        private int m_nActorId = -1;

        private string m_iSpriteName;

        private int modelId;

        public Actor()
        {
            Reset();
        }

        public virtual void Reset()
        {
            VInit();
        }

        public long CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        public int ControllerId
        {
            get { return m_iControllerId; }
            set { m_iControllerId = value; }
        }

        public SpiritInfo Data
        {
            get { return m_iSpiritInfo; }
            set
            {
                // The old instance goes back to the pool before the new value replaces it, so a
                // caller must not keep using the old one after assigning Data. The incoming value
                // is stored unchecked, even when it is null.
                if (m_iSpiritInfo != null && !m_iSpiritInfo.isSelf)
                {
                    ScriptsPoolManager.Instance().Store<SpiritInfo>(m_iSpiritInfo, "f_SpiritInfo");
                }
                m_iSpiritInfo = value;
            }
        }

        public ItemInfo itemdate
        {
            get { return m_itemInfo; }
            set { m_itemInfo = value; }
        }


        public int PawnType
        {
            get { return m_ePawnType; }
            set { m_ePawnType = value; }
        }

        public bool IsSelf
        {
            get { return m_bIsSelf; }
            set { m_bIsSelf = value; }
        }

        public bool IsFly
        {
            get { return m_bFly; }
            set { m_bFly = value; }
        }

        public StateBase CurrentState
        {
            get { return m_iCurrentState; }
            set { m_iCurrentState = value; }
        }


        public IEngineActor ActorModule
        {
            get { return m_iActorModule; }
            set { m_iActorModule = value; }
        }

        public string DefaultModel
        {
            get { return m_defaultModel; }
            set { m_defaultModel = value; }
        }

        public int ActorId
        {
            get { return m_nActorId; }
            set { m_nActorId = value; }
        }

        /// <summary>
        /// 角色的浮点型坐标，方便网络同步
        /// </summary>
        public Vector3 Postion
        {
            // With no module the getter reports Vector3.zero and the setter is silently ignored.
            get 
            {
                if (m_iActorModule != null)
                {
                    return m_iActorModule.Position;
                }
                else
                {
                    return Vector3.zero;
                }
            }
            set 
            {
                if (m_iActorModule != null)
                {
                    m_iActorModule.Position = value;
                }
            }
        }



        public Vector2 gridPosiV2
        {
            get
            {
                // The int casts truncate toward zero, so a position of (3.7, 1, -2.4) gives the
                // grid cell (3, -2).
                return new Vector2((int)Postion.x, (int)Postion.z);
            }
        }

        public Vector3 gridPosiV3
        {
            get
            {
                // Height is always 0 here, so only x and z identify the cell.
                return new Vector3((int)Postion.x, 0, (int)Postion.z);
            }
        }

        /// <summary>
        /// 角色朝向的浮点型分量，方便网络同步
        /// </summary>
        public float RotateDegree
        {
            // Unlike Postion and Rotation, this reads the module with no null check, so
            // ActorModule must already be set.
            get { return m_iActorModule.RotateDegree; }
            set { m_iActorModule.RotateDegree = value; }
        }

        /// <summary> 设置角色的朝向
        /// </summary>
        public Quaternion Rotation
        { 
            get 
            {
                if (m_iActorModule != null)
                {
                    return m_iActorModule.Rotation;
                }
                else
                {
                    // Euler of the zero vector is the identity rotation, returned when there is no
                    // module.
                    return Quaternion.Euler(Vector3.zero);
                }
            }
            set 
            {
                if (m_iActorModule != null)
                {
                    m_iActorModule.Rotation = value;
                }
            }
        }

        public string SpriteName
        {
            get { return m_iSpriteName; }
            set { m_iSpriteName = value; }
        }

        public override void VInit()
        {
            base.VInit();
            // Because the constructor reaches here through Reset, every new Actor registers its
            // listener at once, and VRelease removes it.
            VAddListenerToICommandManagerPtr();
        }

        /// <summary>
        /// The base version does nothing. The layer defaults to 26.
        /// </summary>
        public virtual void Create(int layer = 26)
        {
            
        }

        public virtual void VRemoveResource()
        {
            if(ActorModule != null)
            {
                ActorModule.VRemoveResource();
            }
        }

        /// <summary>
        /// Stores the id in Data first. A nonzero id loads that magic avatar, and 0 falls back to
        /// NormalBodyAvatarID. For example, ChangeForm(0, 1.5f) loads the normal body at scale 1.5.
        /// </summary>
        public void ChangeForm(int magicAvatarID , float avatarSize = -1)
        {
            Data.MagicAvatarId = magicAvatarID;

            if(Data.MagicAvatarId != 0)
            {
                Load(Data.MagicAvatarId, avatarSize);
            }
            else
            {
               Load(Data.NormalBodyAvatarID, avatarSize);
            }
        }
        
        private void Load(int avatarID , float avatarSize)
        {
            // At quality level 0 every avatar is replaced by SimpleModelID, so ChangeForm(500)
            // loads model 1088.
            if (TQualitySetting.CurrQualityLevel == 0)
            {
                modelId = SimpleModelID;
            }else{
                modelId = avatarID;   
            }
            // The lookup result is stored in Data even when it is null, and NeedNormalSelf reads
            // it later. A null row stops the load before the module is touched.
            Data.bodyModelMeta = MelroLix.ARpg.GameInfo.Table.TableManager.GetModelInfo(modelId);

            if(Data.bodyModelMeta == null)
            {
                return;
            }
            
            float scale = Data.bodyModelMeta.fScale;
            // Only a positive size overrides the table scale. The default -1, or 0, keeps fScale.
            if(avatarSize > 0)
            {
                scale = avatarSize;
            }
            
            // ActorModule must be non-null here. LoadResUrl is set first and then passed back into
            // VLoadResource.
            ActorModule.LoadResUrl = Data.bodyModelMeta.strFileName;
            ActorModule.SetLocalScale(Vector3.one * scale);
            ActorModule.VLoadResource(ActorModule.LoadResUrl, true);

        }

        /// <summary>
        /// Visibility follows the ActorsManager-wide show/hide flag rather than this actor's own
        /// state.
        /// </summary>
        protected virtual void OnLoadResourceSucceedEvent(int nModuleType)
        {
            if(ActorModule != null)
            {
                if (ActorsManager.Instance.m_bAllShowOrHide)
                {
                    ActorModule.VShow();
                }
                else
                {
                    ActorModule.VHide();
                }
            }

            // After this flag is set, any later SpriteLoadOver call runs its callback immediately
            // instead of waiting.
            isSpriteLoadOver = true;
            SpriteLoadOverCallBack();
        }

        protected virtual void ChangeAvater()
        {
        }

        public virtual void VChangeModel(string path)
        {
        }

        public Pawn_State_Type GetActorStateType()
        {
            // An actor with no state object counts as unknown.
            if (CurrentState == null)
            {
                return Pawn_State_Type.ePawnState_Unkown;
            }else{
                return CurrentState.eStateType;
            }
        }

        /// <summary>
        /// Uses the state type and not the IsDie flag. An actor with no state, or in the opening,
        /// opened or die state, is not a valid target.
        /// </summary>
        public bool IsActorValidTarget()
        {
            var eActorStateType = GetActorStateType();
            if (eActorStateType == Pawn_State_Type.ePawnState_Unkown
                || eActorStateType == Pawn_State_Type.eActorState_Openning
                || eActorStateType == Pawn_State_Type.eActorState_Opened
                || eActorStateType == Pawn_State_Type.ePawnState_Die)
            {
                return false;
            }

            return true;
        }

        public void SetActorName(string strName)
        {
            ActorModule.SetName(strName);
        }

        public override void VRelease()
        {
            base.VRelease();

            // The command registrations and the listener are removed before the resources and the
            // module are released. ReclaimItem runs last, after ActorModule has already been
            // nulled.
            VRemoveCommandRegister();
            VRemoveListenerToICommandManagerPtr();

            VRemoveResource();

            if (ActorModule != null)
            {
                ActorModule.VRelease();
                ActorModule = null;
            }

            ReclaimItem();
        }

        public override void VTick(float deltaTime)
        {
            if (m_iActorModule != null)
            {               
                m_iActorModule.VTick(deltaTime);
            }

            // The state ticks after the module, so it sees the module's updated values in the same
            // frame.
            if (CurrentState != null)
            {
                CurrentState.VTick(deltaTime);
            }
            
            // Runs every tick, so any pitch or roll applied elsewhere is undone by the next frame.
            SetRotation();			

            // 计算角色的位置
            if (m_iActorModule != null && m_iActorModule.spacialComp != null && NeedNormalSelf())
            {
                m_iActorModule.spacialComp.tUpdate();
            }
        }
 
        /// <summary>
        /// A flying actor never follows the ground. A sheep uses its body model's slopeangle.
        /// Otherwise a nonzero aircraft avatar takes precedence: its model's slopeangle decides, or
        /// true is returned when the table has no row for it. For example, with no aircraft and a
        /// body model slopeangle of 1, the result is true. With no model row at all, the result is
        /// false.
        /// </summary>
        public virtual bool NeedNormalSelf()
        {
            if (IsFly)
            {
                return false;
            }
            if (Data.isSheep)
            {
                if (Data.bodyModelMeta != null)
                {
                    return Data.bodyModelMeta.slopeangle == 1;
                }
            }
            else
            {
                if (Data.AircraftAvatarId != 0)
                {
                    var modelInfo = MelroLix.ARpg.GameInfo.Table.TableManager.GetModelInfo(Data.AircraftAvatarId);
                    if (modelInfo != null)
                    {
                        return modelInfo.slopeangle == 1;
                    }
                    else
                    {
                        return true;
                    }
                }
                else if (Data.bodyModelMeta != null)
                {
                    return Data.bodyModelMeta.slopeangle == 1;
                }
            }
            return false;
        }

        private void SetRotation()
        {
            if (ActorModule == null || ActorModule.transform == null)
                return;
            // Rebuilds the Euler angles with pitch and roll cleared, so (10, 90, 5) becomes (0,
            // 90, 0).
            Vector3 v3 = ActorModule.transform.eulerAngles;
            ActorModule.transform.eulerAngles = new Vector3(0, v3.y, 0);
        }

        /// <summary>
        /// The base actor can never be attacked, and subclasses decide otherwise.
        /// </summary>
        public virtual bool CanBeAttaced(bool showTip = false)
        {
            return false;
        }

        protected virtual bool CanGotoHurtState()
        {
            return true;
        }


        public void FlyTip(_SpriteSkillResult skillResult)
        {
            // Looks up the actor named by the skill result's type and id. It returns without any
            // message unless that actor has a HUD transform.
            Actor owner = ActorsManager.Instance.GetActorById((int)skillResult.type, skillResult.id);
            if (owner == null ||
                owner.ActorModule == null ||
                owner.ActorModule.goRoot == null ||
                owner.ActorModule.goRoot.hudTrm == null)
                return;
            Transform _t = owner.ActorModule.goRoot.hudTrm;

            string key = string.Empty;
            // Immune outranks miss, so isImmune 1 with isHit 1 still gives "immune". These
            // messages go to the owner's HUD, and below they are posted again on this actor's HUD
            // when it has one.
            if (skillResult.isImmune == 1 || skillResult.isHit != 1)
            {
                if (skillResult.isImmune == 1)
                {
                    key = "immune";
                }
                else
                {
                    key = "miss";
                }
                MessageManager.GetInst().AddNewMessage(Data.IndexID.ToString(), key, GetTag(Data.Type, Data.isSelf),
                    skillResult.hurtval.ToString(), _t);
            }
            else if (skillResult.isHit == 1)
            {
                // Precedence on a hit is crit, then jump dodge, then fire, then plain harm.
                if (skillResult.isCrit == 1)
                {
                    key = "crict";
                }
                else if (skillResult.isJumpDodge == 1)
                {
                    key = "jump";
                }
                else if (skillResult.isFire == 1)
                {
                    key = "fire";
                }
                else
                {
                    key = "harm";
                }
            }
            // The "jump" key is resolved but never posted. Every message carries this actor's
            // IndexID and tag.
            if (ActorModule != null && ActorModule.goRoot != null && ActorModule.goRoot.hudTrm != null && !string.Equals(key, "jump"))
            {
                MessageManager.GetInst().AddNewMessage(Data.IndexID.ToString(), key, GetTag(Data.Type, Data.isSelf),
                    skillResult.hurtval.ToString(), ActorModule.goRoot.hudTrm);
            }
        }

        /// <summary>
        /// 获取血条Tag
        /// </summary>
        public string GetTag(int type, bool isSelf)
        {
            // isSelf wins over type. Type 2 gives "mob", 0 gives "player", and any other type
            // gives string.Empty.
            string index = string.Empty;
            if (isSelf)
            {
                index = "hero";
                return index;
            }

            switch (type)
            {
                case 2:
                    index = "mob";
                    break;
                case 0:
                    index = "player";
                    break;
            }
            return index;
        }

        /// <summary>
        /// Only one pending callback is held, so a second registration before the load finishes
        /// replaces the first.
        /// </summary>
        protected SpriteLoadOverDelegate OnSpriteLoadOver;
        protected Actor SpriteLoadOverActor;
        protected object SpriteLoadOverParameter;
        private bool isSpriteLoadOver;
        public virtual void SpriteLoadOver(SpriteLoadOverDelegate spriteLoadOver, Actor actor, object parameter = null)
        {
            OnSpriteLoadOver = spriteLoadOver;
            SpriteLoadOverActor = actor;
            SpriteLoadOverParameter = parameter;
            // Covers a registration made after the model has already loaded.
            if (isSpriteLoadOver)
            {
                SpriteLoadOverCallBack();
            }
        }

        private void SpriteLoadOverCallBack()
        {
            if (OnSpriteLoadOver != null)
            {
                OnSpriteLoadOver(SpriteLoadOverActor, SpriteLoadOverParameter);
                // Clearing the fields after the call means each registration fires at most once.
                OnSpriteLoadOver = null;
                SpriteLoadOverActor = null;
                SpriteLoadOverParameter = null;
            }
        }

        /// <summary>
        /// Resets the fields set by the constructor and by loading. The SpiritInfo is returned to
        /// the pool unless it is isSelf, and a fresh one is taken. The module reference is only
        /// dropped here, not released, because VRelease does that first. Clearing isSpriteLoadOver
        /// makes the next callback wait for the next successful load.
        /// </summary>
        public virtual void ReclaimItem()
        {
            m_iControllerId = -1;
            bodyType = PAWN_BODY_TYPE.SHOW;
            m_bIsDie = false;
            createTime = 0;
            if (m_iSpiritInfo != null && !m_iSpiritInfo.isSelf)
            {
                ScriptsPoolManager.Instance().Store<SpiritInfo>(m_iSpiritInfo, "f_SpiritInfo");
            }
            m_iSpiritInfo = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
            m_itemInfo = new ItemInfo();
            m_ePawnType = 0;
            m_bIsSelf = false;
            m_bFly = false;
            m_iActorModule = null;
            m_defaultModel = null;
            m_nActorId = -1;
            m_iSpriteName = string.Empty;
            modelId = 0;
            OnSpriteLoadOver = null;
            SpriteLoadOverActor = null;
            SpriteLoadOverParameter = null;
            isSpriteLoadOver = false;
        }
    }
}
