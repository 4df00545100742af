/*
 * Drives the visible side of a pawn actor. When the body model finishes loading, it parents the
 * model under this module, finds or adds the root, animation, head-bar, blend and ragdoll
 * components, hooks animation notify events, and replays any animation requested before the load.
 * Effects loaded from asset bundles are tracked in m_mapEffect by path or in m_mapEffectObject by
 * caller index. They are removed by id, by animation notify, at spiral end, on a timer, or all at
 * once. Mount and wing models load asynchronously and attach through goRoot, and their resource
 * paths are kept for unloading. VRelease tears everything down and stores the module in the
 * scripts pool, and ResetPoolItem clears per-instance state before reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using ZLib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Lib;

//=====================================================
//ActorModule是Actor的一个模块
//里面也有GameObject，只是手动挂载到Actor下而已
//=====================================================
namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// goRoot, RealSprite, Data, SpriteMoudle, transform and the shadow and sound helpers are not
    /// declared here and are inherited from TActorModule; most methods below return early while
    /// RealSprite or goRoot is still null.
    /// </summary>
    public class TPawnModule : TActorModule, IEngineActor, IEnginePawn
    {
        #region Events
        public System.Action<ECOMBAT_TYPE> OnCombatEvent;
        /// <summary>
        /// When set, OnPlayEffectCallBackEvent forwards every animation effect notify to this
        /// handler; SetAniEventCallBack replaces it together with OnPlaySoundEvent.
        /// </summary>
        public System.Action<string> OnPlayEffectEvent;
        public System.Action<string> OnEndEffectEvent;
        public System.Action<string> OnPlaySoundEvent;
        public System.Action<int, int> OnPlayWeaponAnimationEvent;

        #endregion
        /// <summary>
        /// Result slot of the camera-facing mount point search: FindGameObjectByTypeAndCamera
        /// resets it to DotCos 1 and no socket, then FindMountPointByProj keeps the candidate with
        /// the lowest dot product.
        /// </summary>
        private SocketRef m_sCurrSocket;

        /// <summary>
        /// Mount point objects grouped by mount point type; FindGameObjectByMountPointType indexes
        /// a list directly, while the camera search scans the whole list.
        /// </summary>
        private Dictionary<int, List<GameObject>> m_mapMountPointObject = new Dictionary<int, List<GameObject>>();
        /// <summary>
        /// Effect instances from PlayEffectLoadOver keyed by the caller's nIndex; only the first
        /// instance for an index is stored, and the timed removal deletes the entry only if it
        /// still holds that same instance.
        /// </summary>
        private Dictionary<int, GameObject> m_mapEffectObject = new Dictionary<int, GameObject>();
        /// <summary>
        /// Set true as soon as a mount load passes the combat check in LoadMountResObjOk, and reset
        /// to false by every SetMountState call.
        /// </summary>
        private bool m_bInMount = false;
        private AnimComp _anim;
        /// <summary>
        /// Lazily resolved animation component, looked up first on the body's parent and then on
        /// the body itself; it stays null until RealSprite exists, and SetComp overwrites the cache
        /// with the component it finds or adds.
        /// </summary>
        public AnimComp anim
        {
            get {
                if( _anim == null && null != RealSprite )
                {
                    // This assumes the body already has a parent, which LoadResObjOk guarantees by
                    // parenting it to this transform first.
                    _anim = RealSprite.transform.parent.gameObject.GetComponent<AnimComp>();
                    if (_anim == null)
                    {
                        _anim = RealSprite.GetComponent<AnimComp>();
                    }
                }
                return _anim;
            }
        }
        /// <summary>
        /// When false, every VPlayEffect overload returns before loading anything.
        /// </summary>
        private bool avatarShow = true;

        public bool AvatarShow
        {
            get { return avatarShow; }
            set
            {
                avatarShow = value;
            }
        }

        /// <summary>
        /// Holds the last CrossFade request made while no animation component existed; LoadResObjOk
        /// replays it once the body is ready and then clears it, so only the latest request
        /// survives.
        /// </summary>
        private PlayAnimParameter pap;

        public PlayAnimParameter Pap
        {
            get {
                return pap;
            }
            set {
                pap = value;
            }
        }

        /// <summary>
        /// Load callback for the body model: builds the body, rebinds components and animation,
        /// then replays deferred work.
        /// </summary>
        protected override void LoadResObjOk( string path, Object obj, object parameter, bool isPoolRes )
        {
            // Nothing is set up when the asset failed or the sprite module is already gone.
            if (obj == null || SpriteMoudle == null)
            {
                return;
            }

            // Pooled resources arrive as the Transform of an already spawned instance, so it is
            // used as is; other assets are instantiated as new copies.
            if (isPoolRes)
            {
                RealSprite = (obj as Transform).gameObject;
            }
            else
            {
                RealSprite = Object.Instantiate(obj) as GameObject;
            }

            // Parenting to this transform makes it the parent that SetComp, anim, HeadBar and
            // ragdoll search for components.
            RealSprite.transform.parent = transform;
            transform.localScale = cacheScale;
            //修改层
            SetLayer(SpriteMoudle, Layer);

            // RemoveCompInfo must run while the old goRoot is still reachable, because SetComp
            // clears _goRoot before resolving the root component again.
            RemoveCompInfo();
            SetComp();		// <--- 因为某些原因需要提前了
            // AddBody runs after SetComp so the root component has already been initialized and
            // given Data; it also supplies bodyctrl and bodyAnimation for the next step.
            goRoot.AddBody(RealSprite);

            anim.DoInitAnimation(goRoot.bodyctrl, goRoot.bodyAnimation);

            // Hooks the notify component now, or starts per-tick polling for it when it is not
            // present yet.
            InitAnimationEvent();

            //设置隐身
            VSetSpriteProperties(Data.IndexID, Data.Type);

            //显示成功调用事件
            if (OnLoadResourceSucceedEvent != null)
            {
                OnLoadResourceSucceedEvent(1);
            }

            // A null transform gives the shadow no mount anchor; LoadMountResObjOk later calls
            // AddShadow with the mount's controller instead.
            AddShadow(null);
            if (Pap != null)
            {
                // Replays an animation requested before the body existed, then clears it so it is
                // not replayed on the next body load.
                CrossFade(Pap.animName, Pap.mode, Pap.durTime, Pap.playSpeed, Pap.layer, Pap.weight);
                Pap = null;
            }

            // Monsters get ragdoll setup and a dying type from the monster table; for other types
            // dyingTpye keeps its current value, which is 0 after ResetPoolItem, so StartDeath
            // falls to its default branch.
            if (Data.Type == (int)ActorType.MONSTER)
            {
                // ragdoll resolves the RagdollComp that SetComp added to the body's parent when
                // none existed.
                ragdoll.Init(goRoot);

                Table_MonsterInfo Mtable = TableManager.GetMonsterConfig(Data.ModelID);
                if (null != Mtable)
                {
                    dyingTpye = Mtable.dyingType;
                }
                
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void VRelease()
        {
            // Teardown order: sounds, effects, mount, wing and shadow are released before Destory,
            // and the module is stored in the scripts pool only at the very end.
            VRealeaseSound();
            VRemoveAllEffect();
            RemoveMountRes();
            RemoveWingRes();
            RemoveShadow(true);
            Destory(true);
            ScriptsPoolManager.Instance().Store<TPawnModule>(this, "TPawnModule");
        }

        /// <summary>
        /// For each component type the lookup order is the body's parent, then the body itself, and
        /// only when both miss is a new component added to the parent.
        /// </summary>
        private void SetComp()
        {
            // Clearing the cached root first means nothing later in the load uses a root from the
            // previous body.
            _goRoot = null;
            if (null == RealSprite || null == RealSprite.transform.parent) return;
            GameObject goParent = RealSprite.transform.parent.gameObject;
            if (null == goParent) return;

            GORootComp rootCom = goParent.GetComponent<GORootComp>();
            if (null == rootCom)
            {
                rootCom = RealSprite.GetComponent<GORootComp>();
                if (null == rootCom)
                {
                    rootCom = goParent.AddComponent<GORootComp>();
                }
            }
            // Initialize runs whether the root component was found or newly added, and Data is
            // pushed to it on every load.
            rootCom.Initialize();
            rootCom.Data = Data;

            // Animation
            AnimComp animCom = goParent.GetComponent<AnimComp>();
            if (null == animCom)
            {
                animCom = RealSprite.GetComponent<AnimComp>();
            }

            // A newly added AnimComp is used fresh, while an existing one is reset with
            // ReplayInit.
            if (null == animCom)
            {
                animCom = goParent.AddComponent<AnimComp>();
            }
            else
            {
                animCom.ReplayInit();
            }
            _anim = animCom;
            // Spiral end is routed to OnSpiralOverEvent, which clears effects and sounds started
            // during the spiral.
            anim.OnSpiralOver = OnSpiralOverEvent;

            // HeadBar
            HeadBarComp headCom = goParent.GetComponent<HeadBarComp>();
            if (null == headCom)
            {
                headCom = RealSprite.GetComponent<HeadBarComp>();
                if (null == headCom)
                {
                    headCom = goParent.AddComponent<HeadBarComp>();
                }
            }
            m_nheadbar = headCom;

            // Only the own player's pawn gets a BlendModel; its blend flag and zero minimum alpha
            // are set only when the component is newly added, so an existing one keeps its
            // settings.
            if (Data.isSelf)
            {
                // BlendModel
                BlendModel blendCom = goParent.GetComponent<BlendModel>();

                if (null == blendCom)
                {
                    blendCom = RealSprite.GetComponent<BlendModel>();
                    if (null == blendCom)
                    {
                        blendCom = goParent.AddComponent<BlendModel>();
                        blendCom.bBlendModel = true;
                        blendCom.minAlpha = 0;
                    }
                }
            }

            // Ragdoll
            if (Data.Type == (int)ActorType.MONSTER && null == ragdoll)
            {
                goParent.AddComponent<RagdollComp>();
            }
        }

        /// <summary>
        /// Detaches body, weapon, mount, wing and fire from the current root and first recycles the
        /// old body container; it does nothing before any root exists.
        /// </summary>
        private void RemoveCompInfo()
        {
            if (goRoot != null)
            {
                CheckIsMagic();

                goRoot.RemoveBody();
                goRoot.RemoveWeapon();
                goRoot.RemoveMount();
                goRoot.RemoveWing();
                goRoot.RemoveFire();
            }
        }

        /// <summary>
        /// 回收或销毁原身体容器
        /// </summary>
        private void CheckIsMagic()
        {
            if (goRoot.bodyContainer != null)
            {
                Transform oldParent = goRoot.bodyContainer.transform;
                // A container that came from the object pool goes back to it; anything else is
                // destroyed.
                if (ObjectPoolManager.GetInst().IsSpawned(oldParent))
                {
                    ObjectPoolManager.GetInst().Despawn(oldParent);
                }
                else
                {
                    Object.Destroy(goRoot.bodyContainer);
                }
            }
        }

        /// <summary>
        /// 是否可见
        /// </summary>
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                // Work happens only on an actual change, so repeated sets with the same value cost
                // nothing.
                if (base.Visible != value)
                {
                    base.Visible = value;

                    if (value)
                    {
                        // Becoming visible retries the notify hookup in case it was not completed
                        // while the body was hidden.
                        if (!m_iInitAnimNotifyComp)
                        {
                            InitAnimationEvent();
                        }
                    }

                    // Only effects tracked in m_mapEffect are toggled; instances from
                    // PlayEffectLoadOver are not in this map and keep their active state.
                    if (m_mapEffect.Count > 0)
                    {
                        // The loops walk a snapshot of the value lists and skip null lists and
                        // destroyed entries.
                        List<List<GameObject>> list = new List<List<GameObject>>(m_mapEffect.Values);
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] != null)
                            {
                                for (int j = 0; j < list[i].Count; j++)
                                {
                                    if (list[i][j] != null)
                                    {
                                        list[i][j].SetActive(value);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region//特效相关
        /// <summary>
        /// Live effect instances keyed by effect path, with the loader's path handling and suffix
        /// swap applied; each list is consumed from the front, so removals take the oldest instance
        /// first.
        /// </summary>
        private Dictionary<string, List<GameObject>> m_mapEffect = new Dictionary<string, List<GameObject>>();
        /// <summary>
        /// Holds the latest auto-destroy delegate; since each call passes the current delegate to
        /// Tick, overwriting this field does not replace one already scheduled.
        /// </summary>
        private System.Action OnDestoryEffect;
        /// <summary>
        /// Swaps the constant file suffix for the source file suffix so keys built from loader
        /// paths and from table file names can match.
        /// </summary>
        private string ReplaceSuffix(string path)
        {
            return path.Replace(MelroLix.ARpg.Config.ConstantConfig.fileSuff, MelroLix.ARpg.Config.ConstantConfig.SourceFileSuff);
        }
        /// <summary>
        /// 动画事件播放特效
        /// </summary>
        private void OnPlayEffectCallBackEvent(string strAgs)
        {
            if (anim.bSpiral)
            {
                if (anim.HasLtEffect(strAgs))
                {
                    return;
                }
                anim.AddLtEffect(strAgs);
            }

            if (OnPlayEffectEvent != null)
            {
                OnPlayEffectEvent(strAgs);
                return;
            }
        }
        /// <summary>
        /// Load callback for effects that are tracked by path in m_mapEffect, with optional target,
        /// lifetime and mount point placement taken from the TSEffect component.
        /// </summary>
        private void LoadEffectResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            // A missing asset, missing data or LifeState 1 drops the result, unloading the bundle
            // for a loaded asset or returning a pooled instance to the pool.
            if (obj == null || Data == null || Data.LifeState == 1)
            {
                if (!isPoolRes)
                {
                    ResourceLoad.UnLoadAssetBundle(path, LoadEffectResObjOk, false);
                }
                else
                {
                    ObjectPoolManager.GetInst().Despawn(obj as Transform);
                }
                return;
            }
            try
            {
                // temPath becomes the map key, while path, with only the suffix swapped, is kept
                // for unloading the bundle later.
                string temPath = WWWObjectManager.GetInst().HandlePath(path);
                
                temPath = ReplaceSuffix(temPath);
                path = ReplaceSuffix(path);

                if (!m_mapEffect.ContainsKey(temPath))
                {
                    m_mapEffect.Add(temPath, new List<GameObject>());
                }

                GameObject goEffect;
                if (isPoolRes)
                {
                    goEffect = (obj as Transform).gameObject;
                }
                else
                {
                    goEffect = Object.Instantiate(obj) as GameObject;
                }
                // The instance is tracked before configuration, so an exception below still leaves
                // it in the map.
                m_mapEffect[temPath].Add(goEffect);

                goEffect.SetActive(true);
                TQualitySetting.SetEffectQuality(goEffect.transform);
                SetLayer(goEffect, (int)EngineLayer.Effect);

                // Without a TSEffect component the effect is simply placed at the actor's position
                // and rotation.
                TSEffect com = goEffect.GetComponent<TSEffect>();
                if (null != com)
                {
                    PlayerEffectData playerEffectData = parameter as PlayerEffectData;

                    // Following effects are parented to this module; the mount point step below
                    // may re-parent them.
                    if (com.bFollow)
                    {
                        goEffect.transform.parent = transform;
                    }
                    if (playerEffectData != null&&playerEffectData._actor!=null)
                    {
                        com.TargObject = playerEffectData._actor.GetGameObject();
                    }

                    if (playerEffectData != null)
                    {
                        // A positive lifetime from the model table turns on auto destruction after
                        // that many seconds.
                        float life = TableManager.GetModelInfo(playerEffectData.id).mLife;
                        if (life > 0)
                        {
                            com.bAutoDestory = true;
                            com.fTime = life;
                        }
                    }

                    GameObject go = null;
                    // On-target effects are anchored to the target actor's object, and may also be
                    // told the caster's body for direction; all others anchor on the caster's
                    // body.
                    if (com.bIsOnTarg)
                    {
                        go = com.TargObject;
                        if (com.IsFromPlayerDir)
                        {
                            com.FromPlayerObj = RealSprite;
                        }
                    }
                    else
                    {
                        go = RealSprite;
                    }

                    if (go != null)
                    {
                        goEffect.transform.position = go.transform.position;
                        goEffect.transform.rotation = go.transform.rotation;

                        // The first mount point under the anchor whose type equals the effect's
                        // nMountPointIndex gets the effect snapped to it; a non-following effect
                        // is then unparented and keeps that world pose.
                        TSSpriteMountPointType[] mountPointTypes = go.GetComponentsInChildren<TSSpriteMountPointType>();
                        if (mountPointTypes != null && mountPointTypes.Length > 0)
                        {
                            int nMountPointType = com.nMountPointIndex;
                            for (int i = 0; i < mountPointTypes.Length; i++)
                            {
                                if (mountPointTypes[i].eMountPointType == nMountPointType)
                                {
                                    goEffect.transform.parent = mountPointTypes[i].transform;
                                    goEffect.transform.localPosition = Vector3.zero;
                                    goEffect.transform.localRotation = Quaternion.identity;
                                    if (!com.bFollow)
                                    {
                                        goEffect.transform.parent = null;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    // Auto destruction fires one second after fTime, so a life of 2 gives 3
                    // seconds. It removes the whole key, which also drops other instances still
                    // listed under the same path from tracking.
                    if (com.bAutoDestory)
                    {
                        OnDestoryEffect = delegate() 
                        {
                            if (com != null)
                            {
                                m_mapEffect.Remove(temPath);

                                if (isPoolRes)
                                {
                                    ObjectPoolManager.GetInst().Despawn(com.gameObject.transform);
                                }
                                else
                                {
                                    if (com.gameObject != null)
                                    {
                                        com.gameObject.transform.parent = null;
                                        GameObject.Destroy(com.gameObject);
                                    }
                                    com.TargObject = null;
                                    GameObject.Destroy(com);

                                    ResourceLoad.UnLoadAssetBundle(path, LoadEffectResObjOk, false);
                                }
                            }
                        };
                        Tick.AddDelayCallback(com.fTime + 1, OnDestoryEffect);
                        
                    }
                }
                else
                {
                    goEffect.transform.position = Position;
                    goEffect.transform.rotation = Rotation;
                }

                // Anything left without a parent goes under the shared effect root.
                if (goEffect.transform.parent == null)
                {//如果没有设置父节点
                    goEffect.transform.parent = ActorsManager.Instance.EffectRoot;
                }

                // Camera shake is triggered only by effects on the own player's pawn.
                if (Data.isSelf)
                {
                    CheckShake(goEffect);
                }

                // A hidden pawn gets its new effect inactive; the Visible setter reactivates it
                // later.
                if (!Visible)
                {
                    goEffect.SetActive(false);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure in setup is logged instead of propagating to the loader.
                CatchCrash.onCatchLog(string.Format("{0} : {1} : {2}", "TPawnModule", ex.ToString(), ex.StackTrace));
            }
        }

        /// <summary>
        /// Schedules a camera shake after the effect's TShake delay; appending the real time to the
        /// name gives each call its own key.
        /// </summary>
        private void CheckShake(GameObject go)
        {
            if (go != null)
            {
                TShake tshake = go.GetComponent<TShake>();
                if (tshake != null)
                {
                    TDelayInvok.Instance.Invoke("StartShake" + Time.realtimeSinceStartup, StartShake, tshake.fDelayTime, tshake);
                }
            }
        }

        /// <summary>
        /// Runs after the delay and copies the TShake settings into a start-shake command queued on
        /// the command manager; it does nothing when the effect or the own player's pawn is gone.
        /// </summary>
        private void StartShake(object obj, ref bool cancelCallBack)
        {
            TShake t = (TShake)obj;
            HumanPawn pawn = ActorsManager.Instance.SelfPawn;
            if (t == null || pawn == null)
            {
                return;
            }
            float fDis = TTools.V3Distance(pawn.Postion, t.transform.position);

            OnStartShake onStartShake = (OnStartShake)TEngineFactory.CreateCommand(CommandType.eCmdType_StartShake);
            onStartShake.fMaxShake = t.fMaxShake;
            onStartShake.ShakeTimeKeep = t.ShakeTimeKeep;
            onStartShake.fShakeNum = t.fShakeNum;

            CommandManager.GetIns().VQueueCommand(onStartShake);
        }

        /// <summary>
        /// Spiral end: each numeric entry names a model table row, and the oldest instance tracked
        /// under that row's raw file name is destroyed or returned to the pool. Then the key is
        /// dropped even if more instances remain. Non-numeric entries are skipped, but a missing
        /// table row returns immediately, which also skips the sound stop at the end.
        /// </summary>
        private void OnSpiralOverEvent(List<string> ltPath)
        {
            for (int j = 0; j < ltPath.Count; j++)
            {
                string strAgs = ltPath[j];
                int id = -1;
                if (int.TryParse(strAgs, out id))
                {
                    MelroLix.ARpg.GameInfo.Table.Table_ModelInfo tab = TableManager.GetModelInfo(id);
                    if (tab == null)
                    {
                        return;
                    }
                    if (m_mapEffect.ContainsKey(tab.strFileName))
                    {
                        if (m_mapEffect[tab.strFileName] != null)
                        {
                            List<GameObject> lst = m_mapEffect[tab.strFileName];
                            if (lst.Count > 0)
                            {
                                GameObject goeffect = lst[0];
                                lst.RemoveAt(0);
                                if (!ObjectPoolManager.GetInst().IsHavePrefab(tab.strFileName))
                                {
                                    Object.DestroyImmediate(goeffect);
                                }
                                else
                                {
                                    ObjectPoolManager.GetInst().Despawn(goeffect.transform);
                                }
                                m_mapEffect.Remove(tab.strFileName);
                            }
                            if (lst.Count <= 0)
                            {
                                m_mapEffect.Remove(tab.strFileName);
                            }
                        }
                    }
                }
            }
            OnPlaySoundStopEvent();
        }

        /// <summary>
        /// 动画事件移除特效
        /// </summary>
        private void OnEndEffectCallBackEvent(string strAgs)
        {
            MelroLix.ARpg.GameInfo.Table.Table_ModelInfo tab = TableManager.GetModelInfo(int.Parse(strAgs));
            if (tab == null)
            {
                return;
            }
            strAgs = tab.strFileName;
            if (m_mapEffect.ContainsKey(strAgs))
            {

                if (m_mapEffect[strAgs] != null)
                {
                    List<GameObject> lst = m_mapEffect[tab.strFileName];

                    if (m_mapEffect[strAgs].Count > 0)
                    {
                        GameObject goeffect = m_mapEffect[strAgs][0];
                        m_mapEffect[strAgs].RemoveAt(0);
                        GameObject.Destroy(goeffect);
                    }
                }
                if (m_mapEffect[strAgs].Count <= 0)
                {
                    m_mapEffect.Remove(strAgs);
                }
            }
        }

        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="strEffectPath">名字或路径</param>
        /// <param name="fDestroyTime">消逝的时间,即持续的时间，在这个时间之后删除</param>
        /// <param name="nMountPointType">特效放置的位置</param>
        /// <param name="bBinding">绑定的类型，如果是爆炸效果，应该是place，如果是飘血，应该是delete</param>
        /// <param name="nIndex">播放的索引，如果循环播放，则根据此跳出循环</param>
        public void VPlayEffect(string strEffectPath, float fDestroyTime, int nMountPointType, bool bBinding, int nIndex = -1)
        {
            if (null == RealSprite
                || Data.LifeState == 1 || !AvatarShow)
            {
                return;
            }

            GameObject aMountObject = FindGameObjectByMountPointType(nMountPointType);

            if (null == aMountObject)
            {
                return;
            }

            PlayEffectParameter parameter = new PlayEffectParameter(aMountObject, fDestroyTime, nMountPointType, bBinding, nIndex);

            ResourceLoad.Load(strEffectPath, PlayEffectLoadOver, null, parameter, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }

        /// <summary>
        /// 播放资源加载完回调
        /// </summary>
        private void PlayEffectLoadOver(string path, Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || Data.LifeState == 1)
            {
                if (!isPoolRes)
                {
                    ResourceLoad.UnLoadAssetBundle(path, PlayEffectLoadOver, false);
                }
                else
                {
                    ObjectPoolManager.GetInst().Despawn(obj as Transform);
                }
                return;
            }

            PlayEffectParameter obj1 = parameter as PlayEffectParameter;
            GameObject go;
            if (isPoolRes)
            {
                go = (obj as Transform).gameObject;
            }
            else
            {
                go = Object.Instantiate(obj) as GameObject;
            }
            
            go.SetActive(true);
            TQualitySetting.SetEffectQuality(go.transform);
            // Parenting first and zeroing the local position puts the effect exactly on the mount
            // point, and its world rotation is copied from the mount point.
            go.transform.parent = obj1.aMountObject.transform;

            go.transform.localPosition = Vector3.zero;
            go.transform.rotation = obj1.aMountObject.transform.rotation;

            // Without binding the effect is unparented right away and stays at the spawn pose
            // instead of following the mount point.
            if (!obj1.bBinding)
            {
                go.transform.parent = null;
            }

            // A positive destroy time removes the instance once that time has passed.
            if (obj1.fDestroyTime > 0)
            {
                // The index is copied into the closure so the callback can check whether
                // m_mapEffectObject still maps it to this very instance.
                int nIndex = obj1.nIndex;
                Tick.AddDelayCallback(obj1.fDestroyTime, delegate()
                {
                    if (go == null)
                    {
                        return;
                    }
                    GameObject tracked;
                    if (m_mapEffectObject.TryGetValue(nIndex, out tracked) && tracked == go)
                    {
                        m_mapEffectObject.Remove(nIndex);
                    }
                    if (isPoolRes)
                    {
                        ObjectPoolManager.GetInst().Despawn(go.transform);
                    }
                    else
                    {
                        go.transform.parent = null;
                        Object.Destroy(go);
                        ResourceLoad.UnLoadAssetBundle(path, PlayEffectLoadOver, false);
                    }
                });
            }

            // An nIndex of -1 means untracked; for other indexes, a second effect with an index
            // already in use is not recorded.
            if (obj1.nIndex != -1)
            {
                if (!m_mapEffectObject.ContainsKey(obj1.nIndex))
                {
                    m_mapEffectObject.Add(obj1.nIndex, go);
                }
            }
        }

        /// <summary>
        /// 在镜头索引播放特效
        /// </summary>
        /// <param name="strEffectPath"></param>
        /// <param name="fDestroyTime"></param>
        /// <param name="nMountPointType"></param>
        /// <param name="bBinding"></param>
        /// <param name="iCamera"></param>
        /// <param name="nIndex"></param>
        public void VPlayEffect(string strEffectPath, float fDestroyTime, int nMountPointType, bool bBinding, IEngineCamera iCamera, int nIndex = -1)
        {
            if (null == RealSprite
                || Data.LifeState == 1 || !AvatarShow)  //暂时用于角色隐身控制
            {
                return;
            }

            GameObject aMountObject = FindGameObjectByTypeAndCamera(nMountPointType, iCamera);

            if (null == aMountObject)
            {
                return;
            }

            PlayEffectParameter parameter = new PlayEffectParameter(aMountObject, fDestroyTime, nMountPointType, bBinding, nIndex);

            ResourceLoad.Load(strEffectPath, PlayEffectLoadOver, null, parameter, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
        /// <summary>
        /// 临时接口
        /// </summary>
        /// <param name="nEffectID"></param>
        /// <param name="iActor"></param>

        public void VPlayEffect(int nEffectID, IEngineActor iActor)
        {
            if (null == RealSprite
                || Data.LifeState == 1 || !AvatarShow)  //暂时用于角色隐身控制
            {
                return;
            }
            
            Table_ModelInfo canshu = TableManager.GetModelInfo(nEffectID);
            if (null == canshu)
            {
                return;
            }

            PlayerEffectData parameter = new PlayerEffectData();
            parameter._actor = iActor;
            parameter.id = nEffectID;
            ResourceLoad.Load(canshu.strFileName, LoadEffectResObjOk, null, parameter, ResourceLoad.LoadResEnum.ASSETBUNDLE);

        }

        /// <summary>
        /// 播放特效strEffectPath.
        /// </summary>
        /// <param name="strEffectPath">String effect path.</param>       
        public void VPlayEffect(string strEffectPath,int nMountPointType)
        {
            if (null == RealSprite
                || Data.LifeState == 1 || !AvatarShow)  //暂时用于角色隐身控制
            {
                return;
            }

            if (string.IsNullOrEmpty(strEffectPath))
            {
                return;
            }
            
            ResourceLoad.Load(strEffectPath, LoadEffectResObjOk, null, null,ResourceLoad.LoadResEnum.ASSETBUNDLE);
           
        }

        /// <summary>
        /// Removes the oldest tracked instance of the effect with this id, using the same
        /// suffix-swapped key as the map.
        /// </summary>
        public void VRemoveEffect(int nEffectID)
        {
            MelroLix.ARpg.GameInfo.Table.Table_ModelInfo tableInfo = TableManager.GetModelInfo(nEffectID);
            if (tableInfo == null || m_mapEffect == null)
            {
                return;
            }

            string key = ReplaceSuffix(tableInfo.strFileName);
            if (m_mapEffect.ContainsKey(key))
            {
                List<GameObject> llst = m_mapEffect[key];

                m_mapEffect[key] = llst;
                if (llst.Count > 0)
                {
                    GameObject goeffect = llst[0];
                    llst.RemoveAt(0);

                    // When the pool has no prefab under this key, the instance is destroyed
                    // immediately (asset destruction allowed) and its bundle unloaded; otherwise
                    // it goes back to the pool.
                    if (!ObjectPoolManager.GetInst().IsHavePrefab(key))
                    {
                        if (goeffect != null)
                        {
                            goeffect.transform.parent = null;
                        }
                        Object.DestroyImmediate(goeffect,true);
                                                
                        ResourceLoad.UnLoadAssetBundle(tableInfo.strFileName, LoadEffectResObjOk, false);
                    }
                    else
                    {
                        ObjectPoolManager.GetInst().Despawn(goeffect.transform);
                    }
                }

                // The key is dropped once its list is empty, so a later play starts a fresh list.
                if (llst.Count <= 0)
                {
                    m_mapEffect.Remove(key);
                }
            }
        }

        /// <summary>
        /// Empties every list in m_mapEffect and then the map itself; the keys are copied first
        /// because the map is cleared afterwards.
        /// </summary>
        public void VRemoveAllEffect()
        {
            if (m_mapEffect.Count == 0)
            {
                return;
            }
            List<string> llstrsize = new List<string>(m_mapEffect.Keys);
            string key;
            for (int i = 0; i < llstrsize.Count; i++)
            {
                key = llstrsize[i];

                List<GameObject> lgovalue = m_mapEffect[key];
                while (lgovalue.Count != 0)
                {
                    // For keys without a pooled prefab, each instance is destroyed and the bundle
                    // is unloaded once per instance; pooled instances are despawned, skipping null
                    // entries.
                    if (!ObjectPoolManager.GetInst().IsHavePrefab(key))
                    {
                        Object.DestroyImmediate(lgovalue[0], true);
                        ResourceLoad.UnLoadAssetBundle(llstrsize[i], LoadEffectResObjOk, false);
                    }
                    else if(lgovalue[0] != null)
                    {
                        ObjectPoolManager.GetInst().Despawn(lgovalue[0].transform);
                    }

                    lgovalue.RemoveAt(0);
                    
                }
            }
            m_mapEffect.Clear();
            llstrsize.Clear();
        }
        #endregion

        /// <summary>
        /// Chooses, among mount points of a type, the one whose forward points most against the
        /// camera's horizontal view. Example: the camera forward (0,-0.5,1) flattens to (0,0,1); a
        /// point facing (0,0,-1) scores -1 and beats one facing (0,0,1) at 1.
        /// </summary>
        private void FindMountPointByProj(int nType, IEngineCamera iCamera)
        {
            List<GameObject> lstGo;
            m_mapMountPointObject.TryGetValue(nType, out lstGo);
            if (lstGo != null && lstGo.Count > 0)
            {

                foreach (GameObject go in lstGo)
                {
                    if (go != null)
                    {
                        Vector3 cameraForward = iCamera.VGetCamera().transform.forward;
                        Vector3 goPointForward = go.transform.forward;
                        // The y component is zeroed but the vector is not normalized, so a steeper
                        // camera scales all dot products down equally without changing which point
                        // wins.
                        Vector3 camHorizForward = new Vector3(cameraForward.x, 0, cameraForward.z);

                        float dot = Vector3.Dot(camHorizForward, goPointForward);
                        // An empty socket accepts the first non-null candidate whatever its score;
                        // after that only strictly lower dot products replace it.
                        if (m_sCurrSocket.socket == null || dot < m_sCurrSocket.DotCos)
                        {
                            m_sCurrSocket.DotCos = dot;
                            m_sCurrSocket.socket = go;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 根据类型查找挂载点
        /// </summary>
        public UnityEngine.GameObject FindGameObjectByMountPointType(int nMountPointType, int nIndex = 0)
        {
            if (m_mapMountPointObject.ContainsKey(nMountPointType))
            {
                return m_mapMountPointObject[nMountPointType][nIndex];
            }

            return null;
        }
        public UnityEngine.GameObject FindGameObjectByTypeAndCamera(int nMountPointType, IEngineCamera iCamera)
        {
            m_sCurrSocket.DotCos = 1.0f;
            m_sCurrSocket.socket = null;
            FindMountPointByProj(nMountPointType, iCamera);
            return m_sCurrSocket.socket;
        }
        public void VInitCameraSocket(int nType)
        {
        }
        public Vector3 VGetCameraWorldPosition()
        {
            return Vector3.zero;
        }
        #region//动画

        /// <summary>
        /// Becomes true once the notify component is hooked, or once the body is active without
        /// one; either way per-tick polling stops.
        /// </summary>
        private bool m_iInitAnimNotifyComp = false;
        public void DoInitAnimation()
        {

            if (null != anim)
            {
                anim.DoInitAnimation(this.goRoot.bodyctrl, this.goRoot.bodyAnimation);
            }
        }

        public void StopAtEnd(string animName)
        {
            if (anim != null)
            {
                anim.StopAtEnd(animName);
            }
        }

        public void RefreshAnimation(bool flag)
        {
            if (anim != null)
            {
                anim.ChangeAvatarOK(flag, 0f);
            }
        }

        private System.Action ResetAnimationEvent;
        private bool m_bIsAddAnimationAction = false;
        /// <summary>
        /// Only players, monsters, horses, pets and other players get animation notify hooks; other
        /// types just set m_bIsAddAnimationAction.
        /// </summary>
        private void InitAnimationEvent()
        {
            if (RealSprite != null)
            {
                if (Data.Type == (int)ActorType.PLAYER
                    || Data.Type == (int)ActorType.MONSTER
                    || Data.Type == (int)ActorType.HORSE
                    || Data.Type == (int)ActorType.PET
                    || Data.Type == (int)ActorType.OTHERPLAYER)
                {
                    AnimationEventAddCallBack();
                    // The direct call may already finish the hookup, in which case no per-tick
                    // polling is registered.
                    if (!m_iInitAnimNotifyComp)
                    {
                        Tick.AddUpdate(AnimationEventAddCallBack);
                    }
                }
                else
                {
                    m_bIsAddAnimationAction = true;
                }
            }
        }

        /// <summary>
        /// Polled each tick until the body controller has an AnimNotifyComponent, whose effect, end
        /// effect and sound notifies are then routed to this module.
        /// </summary>
        private void AnimationEventAddCallBack()
        {
            // Without a root, polling simply continues on the next tick.
            if (goRoot == null)
            {
                return;
            }

            GameObject obj = goRoot.bodyctrl;
            AnimNotifyComponent tempAnim = null;

            if (obj != null)
            {
                tempAnim = obj.GetComponent<AnimNotifyComponent>(true);
            }

            if (tempAnim != null)
            {
                Tick.RemoveUpdate(AnimationEventAddCallBack);
                m_iInitAnimNotifyComp = true;
                tempAnim.OnPlayEffectEvent = OnPlayEffectCallBackEvent;
                tempAnim.OnEndPlayEffectEvent = OnEndEffectCallBackEvent;
                tempAnim.OnPlaySoundEvent = OnPlaySoundCallBackEvent;
            }
            else
            {
                // An active body without the notify component ends the polling for good, while an
                // inactive body keeps polling because the component may not be found yet.
                if (RealSprite != null && RealSprite.activeInHierarchy)
                {
                    Tick.RemoveUpdate(AnimationEventAddCallBack);
                    m_iInitAnimNotifyComp = true;
                }
                if (!m_iInitAnimNotifyComp)
                {
                    m_iInitAnimNotifyComp = false;
                }
            }
        }

        //设置动画事件,传值回调    StartSound EndSound
        public void SetAniEventCallBack(System.Action<string> OnPlayEffectCallBack, System.Action<string> OnPlaySoundCallBack)
        {
            OnPlayEffectEvent = OnPlayEffectCallBack;
            OnPlaySoundEvent = OnPlaySoundCallBack;
        }

        public void VSetAniEventHandle(OnSpriteAniEvent iEvt)
        {
        }

        public string GetDefaultAttackAnimName()
        {
            if (null != anim)
            {
                return anim.GetDefaultAttackAnimName();
            }
            return null;
        }

        public string GetCurrentPlayAnimName()
        {
            return anim.GetCurrAnimName();
        }

        public bool HasClipInBody(string clipName)
        {
            if (null != anim)
            {
                return anim.HasClipInBody(clipName);
            }
            return false;
        }

        public float GetAnimLength(string animName)
        {
            if (null != anim)
            {
                return anim.GetAnimLength(animName);
            }
            return 0;
        }

        public void ResetAllAnim()
        {
            if (null != anim)
            {
                anim.ResetAllAnim();
            }
        }

        public void StartSpiral(float fTime)
        {
            if (null != anim)
            {
                anim.StartSpiral(fTime);
            }
        }


        /// <summary>
        /// Runs the hide and show cycle only once per animation component, since the flag is stored
        /// on the component; a newly added AnimComp repeats it.
        /// </summary>
        private void CheckForcedRefresh()
        {
            if (anim != null
                && !anim.ForcedRefresh)        //修复创建角色,所有模块未加载完成setActive不会被刷新造成动画时间段播放不正确
            {
                anim.ForcedRefresh = true;
                VHide();
                VShow();
            }
        }

        /// <summary>
        /// Without an animation component only the latest request is kept in Pap, and LoadResObjOk
        /// plays it once the body is built.
        /// </summary>
        public void CrossFade(string animName, WrapMode mode = WrapMode.Loop, float durTime = 0.3f, float playSpeed = 1, int layer = -1, float weight = -1)
        {
            if (null != anim)
            {
                CheckForcedRefresh();
                anim.CrossFade(animName, mode, durTime, playSpeed, 0.0f, layer, weight);
            }
            else
            {
                //暂时保存起来，等模型加载好后再播放动作
                Pap = new PlayAnimParameter(animName, mode, durTime, playSpeed, layer, weight);
            }
        }

        /// <summary>
        /// Unlike CrossFade, a one-shot play is simply dropped while no animation component exists.
        /// </summary>
        public void PlayOnce(string animName, float playSpeed = 1.0f, WrapMode mode = WrapMode.Once)
        {
            if (anim != null)
            {
                CheckForcedRefresh();
                anim.PlayOnce(animName, playSpeed, mode, 0.0f);
            }
        }

        public void OnStartStiffAction()
        {
            if (anim != null)
            {
                anim.OnStartStiffAction();
            }
        }

        public void OnEndStiffAction(float aniPlayTime)
        {
            if (anim != null)
            {
                anim.OnEndStiffAction(aniPlayTime);
            }
        }

        public float GetCurrAnimPlayTime()
        {
            if (anim != null)
            {
                return anim.GetCurrAnimPlayTime();
            }

            return 0;
        }

        /// <summary>
        /// Tells the animation component the avatar changed, passing true and a zero time; mount
        /// and wing loads call this after attaching.
        /// </summary>
        public void ChangeAvatarOK()
        {
            if (anim != null)
            {
                anim.ChangeAvatarOK(true, 0f);
            }
        }


        /// <summary>
        /// 检查是否在坐骑上.
        /// </summary>
        /// <value><c>true</c> if in mount; otherwise, <c>false</c>.</value>
        public bool InMount
        {
            get
            {
                return m_bInMount;
            }
        }

        /// <summary>
        /// Path of the last requested mount model, kept so RemoveMountRes can unload its bundle.
        /// </summary>
        private string mountUrl;
        private void RemoveMountRes()
        {
            // While a flying mount avatar id is set, nothing is removed and mountUrl is kept.
            if (Data != null && Data.FlyMountAvatarId > 0)
            {
                return;
            }
            ResourceLoad.UnLoadAssetBundle(mountUrl, LoadMountResObjOk, false);
            // A shadow is removed only when a mount had been requested and no flying mount is set;
            // ActivityShadow(true) then runs in any case.
            if (!string.IsNullOrEmpty(mountUrl) && Data.FlyMountAvatarId == 0)
            {                                
                RemoveShadow(false);            
            }

            ActivityShadow(true);
            mountUrl = null;
        }

        /// <summary>
        /// 设置挂载状态
        /// </summary>
        /// <param name="mountId">坐骑id.</param>
        public void SetMountState(int mountId)
        {
            if (goRoot == null)
            {
                return;
            }

            goRoot.RemoveMount();
            RemoveMountRes();

            ChangeAvatarOK();

            goRoot.ProcessMount();
            m_bInMount = false;

            if (TQualitySetting.CurrQualityLevel > 0)
            {
                if (mountId <= 0)
                {
                    return;
                }
                Table_ModelInfo table = TableManager.GetModelInfo(mountId);

                if (table != null)
                {
                    mountUrl = table.strFileName;
                    // The mount id travels as the load parameter and is later used as the key into
                    // the mount content table.
                    ResourceLoad.Load(table.strFileName, LoadMountResObjOk, null, mountId, ResourceLoad.LoadResEnum.ASSETBUNDLE);
                }
                else
                {
                    return;
                }
            }
        }
        /// <summary>
        /// 设置的坐骑加载完成
        /// </summary>
        /// <param name="path">坐骑的路径.</param>
        /// <param name="obj">生成的坐骑对象.</param>
        /// <param name="parameter">加载参数: 坐骑表的id.</param>
        private void LoadMountResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || Data == null || goRoot == null ||SpriteMoudle==null)
            {
                return;
            }

            //战斗中如果不是飞行状态，不设置坐骑
            if (Data.isSelf && PlayerGameInfo.GetInst().IsCombat)       //如果是战斗中
            {
                if(ActorsManager.Instance.SelfPawn!=null)
                {
                    if(!ActorsManager.Instance.SelfPawn.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Fly))
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            m_bInMount = true;
            // The asset is always instantiated here; the pooled-resource flag is not consulted.
            GameObject go = Object.Instantiate(obj) as GameObject;

            if (go == null)
            {
                return;
            }
            go.transform.rotation = this.transform.rotation;

            SetLayer(go, SpriteMoudle.layer);

            Table_MountContent mountInfo = TableManager.GetMountContentByBodyID((int)parameter);

            if (mountInfo == null)
            {
                return;
            }

            // Occupation values 1 to 4 each select their own size field from the mount content
            // row; any other value keeps the rate at 1.0.
            float sizeRate = 1.0f;
            int nMountType = Data.Occupation;
            if (Data.Occupation == 1)
            {
                sizeRate = mountInfo.doushi_size;
            }
            if (Data.Occupation == 2)
            {
                sizeRate = mountInfo.youxia_size;
            }

            if (Data.Occupation == 3)
            {
                sizeRate = mountInfo.liesha_size;
            }

            if (Data.Occupation == 4)
            {
                sizeRate = mountInfo.yuansu_size;
            }

            goRoot.AddMount(go, sizeRate);

            // ProcessMount and ChangeAvatarOK run after AddMount so the root and animation pick up
            // the new mount.
            goRoot.ProcessMount();

            ChangeAvatarOK();

            //飞行状态不加影子
            if (Data.FlyMountAvatarId == 0)
            {
                AddShadow(goRoot.mountctrl.transform);
            }

            ActivityShadow(false);

        }

        public void ActivityMount(bool activity)
        {
            if (goRoot != null)
            {
                goRoot.ActivityMount(activity);
            }
        }

        public void ChangeFire(int fireId)
        {
        }
        #endregion
        #region//翅膀
        /// <summary>
        /// Path of the last requested wing model, used to unload its bundle.
        /// </summary>
        private string wingUrl;
        private void RemoveWingRes()
        {
            ResourceLoad.UnLoadAssetBundle(wingUrl, LoadWindResObjOk, false);
            wingUrl = null;
        }
        /// <summary>
        /// Removes the wing, then calls SetMountState(-1), which dismounts without loading
        /// anything, and finally removes fire.
        /// </summary>
        public void RemoveMountWingFireAll()
        {
            if (goRoot == null)
            {
                return;
            }

            goRoot.RemoveWing();
            RemoveWingRes();

            SetMountState(-1);
            goRoot.RemoveFire();
        }

        /// <summary>
        /// Clears the current wing first; an id of zero or less therefore only removes it.
        /// </summary>
        public void ChangeWing(int wingId)
        {
            if (goRoot == null)
            {
                return;
            }

            goRoot.RemoveWing();
            RemoveWingRes();

            if (wingId <= 0)
            {
                return;
            }

            Table_ModelInfo table = TableManager.GetModelInfo(wingId);

            if (table != null)
            {
                wingUrl = table.strFileName;
                ResourceLoad.Load(table.strFileName, LoadWindResObjOk, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE);
            }
        }


        /// <summary>
        /// Load callback for a wing: on failure the wing bundle is unloaded; otherwise a new
        /// instance is attached to the root at unit scale and the animation is told the avatar
        /// changed.
        /// </summary>
        private void LoadWindResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || this == null || transform == null)
            {
                RemoveWingRes();
                return;
            }

            GameObject goTempWing = Object.Instantiate(obj) as GameObject;

            goTempWing.transform.rotation = this.transform.rotation;

            SetLayer(goTempWing, 21);
            goRoot.AddWing(goTempWing, Vector3.one);

            ChangeAvatarOK();

        }


        #endregion
        #region//音乐
        /// <summary>
        /// Forwards sound notifies from the animation to OnPlaySoundEvent when a handler is set.
        /// </summary>
        private void OnPlaySoundCallBackEvent(string strSoundAgs)
        {
            if (OnPlaySoundEvent != null)
            {
                OnPlaySoundEvent(strSoundAgs);
            }
        }
        /// <summary>
        /// 音乐播放完要停止音乐
        /// </summary>
        private void OnPlaySoundStopEvent()
        {
            Table_SoundListInfo tableInfo = TableManager.GetSoundInfo(3);
            if (tableInfo != null)
            {
                VStopSound(tableInfo.filename, false);
            }
        }
        #endregion

        /// <summary>
        /// Tweens a dead monster backward and upward away from its killer; there is no effect when
        /// the monster's table row is missing or its quality is 2 or above.
        /// </summary>
        private void FakeKnockOut(int killerId, int killerSkillId)
        {
            if (Data == null || transform== null)
            {
                return;
            }

            Table_MonsterInfo mTable = TableManager.GetMonsterConfig(Data.ModelID);

            if (mTable == null || mTable.quality >= 2)
            {
                return;
            }

            Transform killer = null;
            float rot_x = -35;
            Actor actor = ActorsManager.Instance.GetActorById(killerId);

            if (actor != null)
            {
                killer = actor.ActorModule.transform;
            }

            // Without a known killer, the pawn's current facing is kept as the knock direction.
            float rot_y = transform.eulerAngles.y;
            if (null != killer)
            {
                Vector3 dkest = (Position - killer.position).normalized;
                // A killer at exactly the same position gives no direction, so the knockback is
                // skipped.
                if (dkest.Equals(Vector3.zero))
                {
                    return;
                }
                Quaternion rot = Quaternion.LookRotation((Position - killer.position).normalized);
                rot_y = rot.eulerAngles.y;
            }

            // A pitch of -35 tilts forward upward: with a yaw of 0 the offset is about (0, 0.574,
            // 0.819).
            Quaternion kockRot = Quaternion.Euler(rot_x, rot_y, 0);
            Vector3 kockOff = kockRot * Vector3.forward;

            Table_SkillContent skillCont =TableManager.GetSkillContent(killerSkillId);
            float disance = 0f;

            // With no skill row the distance is random between 1.2 and 7; otherwise levelDynamics
            // is scaled by 0.00001, so 300000 gives 3.
            if (null == skillCont)
            {
                disance = Random.Range(1.2f, 7f);
            }
            else
            {
                disance = skillCont.levelDynamics * 0.00001f;
            }

            // Only x and z are scaled, so the height stays about 0.574 at any distance; a distance
            // of 4 gives about (0, 0.574, 3.28).
            kockOff.x *= disance;
            kockOff.z *= disance;

            // Distances under 5 move in 1 second, longer ones in 1.5 seconds.
            float moveTime = disance < 5 ? 1.0f : 1.5f;

            Vector3 targetPos = Position + kockOff;

            // The target position is passed through the terrain-layer hit helper before tweening.
            targetPos = TTools.IsHitSomeThingInSceneByLayerReturnPos(targetPos, (int)EngineLayer.Terrain);

            if (null != GetGameObject())
                iTween.MoveTo(GetGameObject(), iTween.Hash("position", targetPos, "time", moveTime, "easeType", iTween.EaseType.easeOutExpo));
        }

        /// <summary>
        /// Restores per-instance state for pool reuse after the base reset. It clears the effect
        /// and mount point maps but does not destroy their objects, which is why VRelease removes
        /// effects before storing the module.
        /// </summary>
        public void ResetPoolItem()
        {
            base.ResetPoolItem();
            OnCombatEvent = null;
            OnPlayEffectEvent = null;
            OnEndEffectEvent = null;
            OnPlaySoundEvent = null;
            OnPlayWeaponAnimationEvent = null;

            if (m_mapMountPointObject != null)
            {
                m_mapMountPointObject.Clear();
            }
            if (m_mapEffectObject != null)
            {
                m_mapEffectObject.Clear();
            }
            m_sCurrSocket.DotCos = 0f;
            m_sCurrSocket.socket = null;
            m_bInMount = false;

            _anim = null;
            avatarShow = true;
            pap = null;
            dyingTpye = 0;
            m_nheadbar = null;
            _ragdoll = null;
            if (m_mapEffect != null)
            {
                m_mapEffect.Clear();
            }
            m_iInitAnimNotifyComp = false;
            ResetAnimationEvent = null;
            m_bIsAddAnimationAction = false;
            // The paths are reset to empty strings rather than null.
            mountUrl = string.Empty;
            wingUrl = string.Empty;    
        }

        /// <summary>
        /// Dying type from the monster table: 1 selects the ragdoll path in StartDeath, and every
        /// other value uses FakeKnockOut.
        /// </summary>
        private int dyingTpye;
        private HeadBarComp m_nheadbar;
        /// <summary>
        /// Lazily resolved head bar, searched on the body's parent before the body, the same order
        /// SetComp uses.
        /// </summary>
        public HeadBarComp HeadBar
        {
            get
            {
                if (m_nheadbar == null && RealSprite != null)
                {
                    m_nheadbar = RealSprite.transform.parent.gameObject.GetComponent<HeadBarComp>();
                    if (m_nheadbar == null)
                    {
                        m_nheadbar = RealSprite.GetComponent<HeadBarComp>();
                    }
                }

                return m_nheadbar;
            }
        }

        private RagdollComp _ragdoll;
        /// <summary>
        /// Lazily resolved ragdoll, searched on the body's parent before the body; ResetPoolItem
        /// clears the cache.
        /// </summary>
        public RagdollComp ragdoll
        {
            get {
                if (_ragdoll == null && null != RealSprite)
                {
                    _ragdoll = RealSprite.transform.parent.gameObject.GetComponent<RagdollComp>();
                    if (_ragdoll == null)
                    {
                        _ragdoll = RealSprite.GetComponent<RagdollComp>();
                    }
                }
                return _ragdoll;
            }
        }

        /// <summary>
        /// Chooses the death presentation from the dying type.
        /// </summary>
        public void StartDeath(int killerId, int killerSkillId)
        {
            switch (dyingTpye)
            {
                case 1: //击飞

                    // The ragdoll is used only when the body controller has a RigiConfig child;
                    // otherwise even dying type 1 falls back to the fake knockback.
                    if (goRoot.bodyctrl.GetComponentInChildren<RagdollComp.RigiConfig>() == null)
                    {
                        FakeKnockOut(killerId, killerSkillId);
                    }
                    else
                    {
                        // All animations are disabled before the ragdoll starts.
                        anim.SetAllAnimationEnable(false); //杀掉所有动画
                        ragdoll.StartDeath(killerId, killerSkillId);
                    }
                    break;

                default:
                    FakeKnockOut(killerId, killerSkillId);
                    break;
            }
        }
    }
}
