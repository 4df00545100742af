/*
 * Manages how one actor appears in the client scene. Create makes or reuses an empty holder
 * GameObject under ActorsManager.Instance.SpriteRoot. VLoadResource then requests the body bundle,
 * and its callback LoadResObjOk parents the body under that holder, attaches GORootComp data and
 * fires the registered load callback. Holders of non-player actors are recycled through the static
 * per-type tempSceneSprite pool: Destory parks them (at most ten per type) and Create hands them
 * back out. VRelease unloads sounds and the shadow before calling Destory, then stores the script
 * object in ScriptsPoolManager unless it is a TPawnModule. Sounds are tracked in m_mapSound, keyed
 * by the path cut at its first dot, and each entry unloads its own bundle.
 */
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Rendering;

/// <summary>
/// 虚拟人物 客户端的显示
/// </summary>
namespace MelroLix.ARpg.Engine
{
    public class TActorModule : IEngineActor, IResetable
    {
        /// <summary>
        /// Shared by every instance. The key is SpiritInfo.Type and the list holds parked holder
        /// objects. Destory appends to it, Create takes from index 0, and ClearTempSceneSprite
        /// destroys everything in it.
        /// </summary>
        public static Dictionary<int, List<GameObject>> tempSceneSprite = new Dictionary<int, List<GameObject>>();

        private bool avatarShow = true;

        public float rotationSpeed = 6f;

        public float RotationSpeed
        {

            get
            {
                // Scales the public field into the per-second Slerp factor used by FaceTo. With
                // the default 6: 6 * 100 * 0.0083 = 4.98, which is multiplied by Time.deltaTime
                // each frame.
                return rotationSpeed * 100 * 0.0083f;
            }
        }
        public bool AvatarShow
        {
            get { return avatarShow; }
            set { avatarShow = value; }
        }
        
        /// <summary>
        /// AddShadow loads this bundle and RemoveShadow unloads it, both passing OnShadowLoadOver
        /// as the callback, so load and unload name the same path and callback pair.
        /// </summary>
        private const string shadow_path = "ArtRes/SkeletonMesh/Public/Prefab/Shadow/Shadow.prefab";
        protected SpiritInfo Data;

        private string m_sLoadResUrl;
        public string LoadResUrl
        {
            get { return m_sLoadResUrl; }
            set { m_sLoadResUrl = value; }
        }

        protected GORoot _goRoot = null;

        public GORoot goRoot
        {
            // Lazily finds GORootComp, first on the body's parent (the holder, where LoadResObjOk
            // puts the body), then on the body itself. It caches only a hit, so a null result is
            // retried on the next read. The body is assumed to have a parent.
            get
            {
                if (_goRoot == null && null != RealSprite)
                {
                    GORootComp comp = RealSprite.transform.parent.GetComponent<GORootComp>();
                    if (comp == null)
                    {
                        comp = RealSprite.GetComponent<GORootComp>();
                        if (comp == null)
                        {
                            return null;
                        }
                    }
                    _goRoot = comp.goRoot;
                }
                return _goRoot;
            }
        }

        /// <summary>
        /// Holds only one callback, set by SetLoadResCallBack. LoadResObjOk invokes it with
        /// LoadResourceType.Body once the body is in place. Destory and ResetPoolItem clear it.
        /// </summary>
        protected LoadResourceSucceed OnLoadResourceSucceedEvent;

        private GameObject m_iSpriteModule;
        public GameObject SpriteMoudle
		{
			get {return m_iSpriteModule;}
			set {m_iSpriteModule = value;}
		}
		protected AudioSource m_aAudioSource;
		
		/// <summary>
		/// 保存播放的声音信息
		/// </summary>
		protected Dictionary<string, SoundAssetInfo> m_mapSound = new Dictionary<string, SoundAssetInfo>();

        private GameObject m_iRealSprite;
        public GameObject RealSprite
		{
			get {return m_iRealSprite;}
			set {m_iRealSprite = value;}
		}

		private Transform m_Transform;
		private SpacialComp m_SpacialComp;

		private int m_nLayer;
		private Vector3 m_iEularAngle;

		private bool m_iVisible;

        public Vector3 Position
        {
            // Falls back to Vector3.zero when there is no holder or cached transform, so an actor
            // that hasn't been placed reads the same as one at the world origin.
            get
            {
                if (null != SpriteMoudle && m_Transform != null)
                {
                    return m_Transform.position;
                }
                return Vector3.zero;
            }
            set
            {
                if (null != SpriteMoudle)
                {
                    m_Transform.position = value;
                }
            }
        }
        /// <summary>
        /// 旋转玩对象的Y旋转
        /// </summary>
        public float RotateDegree
        {
            get
            {
                if (null != SpriteMoudle && m_Transform != null)
                {
                    return m_Transform.rotation.eulerAngles.y;
                }
                return 0;
            }
            // Replaces only the yaw and keeps the current x and z Euler angles. FaceTo uses this,
            // so turning toward a target never tilts the actor.
            set
            {
                if (null != SpriteMoudle)
                {
                    m_Transform.rotation = Quaternion.Euler(new Vector3(m_Transform.rotation.eulerAngles.x, value, m_Transform.rotation.eulerAngles.z));
                }
            }
        }

        /// <summary>
        /// 旋转对象角度
        /// </summary>
        public Quaternion Rotation
        {
            get
            {
                if (null != SpriteMoudle && m_Transform != null)
                {
                    return m_Transform.rotation;
                }
                return Quaternion.Euler(Vector3.zero);
            }
            set
            {
                if (null != SpriteMoudle)
                {
                    m_Transform.rotation = value;
                }
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
            set { m_Transform = value; }
        }

        public SpacialComp spacialComp
        {
            get { return m_SpacialComp; }
            set { m_SpacialComp = value; }
        }

        /// <summary>
        /// object 的layer属性
        /// </summary>
        public int Layer
        {
            get { return m_nLayer; }
            set { m_nLayer = value; }
        }

        public Vector3 EularAngle
        {
            get { return m_iEularAngle; }
            set { m_iEularAngle = value; }
        }

        /// <summary>
        /// Stores the flag only. The GameObject itself is switched on and off by VShow and VHide,
        /// which set this alongside SetActive.
        /// </summary>
        public virtual bool Visible
        {
            get { return m_iVisible; }
            set
            {
                if (m_iVisible != value)
                {
                    m_iVisible = value;
                }
            }
        }

        /// <summary>
        /// Passing no SpiritInfo skips the pool lookup in Create, so a fresh holder is always
        /// built.
        /// </summary>
        public void Create(string strName)
        {
            Create(strName, null);
        }

        /// <summary>
        /// 清理临时小怪物
        /// </summary>
        public static void ClearTempSceneSprite()
        {
            // Destroys every parked holder of every type at once and then empties the dictionary,
            // so Create can't later hand out a destroyed object.
            List<List<GameObject>> TempList = new List<List<GameObject>>(tempSceneSprite.Values);
            for (int i = 0; i < TempList.Count; i++)
            {
                for (int j = 0; j < TempList[i].Count; j++)
                {
                    GameObject.DestroyImmediate(TempList[i][j]);
                }
            }
            tempSceneSprite.Clear();
        }

        /// <summary>
        /// Must run before VLoadResource, because LoadResObjOk discards the body when there is no
        /// holder. Data and the SpacialComp are also set here.
        /// </summary>
        public void Create(string strName, SpiritInfo info)
        {
            // An existing holder is first removed from any pool list it still sits in and then
            // destroyed. This keeps one GameObject from being both owned here and handed to
            // another actor.
            if (null != m_iSpriteModule)
            {
                List<List<GameObject>> TempList = new List<List<GameObject>>(tempSceneSprite.Values);
                for (int i = 0; i < TempList.Count; i++)
                {
                    int nIndex = TempList[i].IndexOf(m_iSpriteModule);
                    if (nIndex >= 0)
                    {
                        TempList[i].RemoveAt(nIndex);
                    }
                }
                GameObject.DestroyImmediate(m_iSpriteModule);
            }

            if (info != null)
            {
                // Self, player and ient_op types and IndexID 99998 or 99999 never take from the
                // pool. Destory excludes the same cases when parking, so the pool only holds other
                // types.
                if (info.isSelf || info.IndexID == 99998 || info.IndexID == 99999 || info.Type == (int)Ient_type.ient_player ||
                    info.Type == (int)Ient_type.ient_op)
                {

                }
                else
                {
                    {
                        int actortype = info.Type;
                        if (tempSceneSprite.ContainsKey(actortype))
                        {
                            List<GameObject> tmplist = tempSceneSprite[actortype];
                            if (tmplist.Count > 0)
                            {
                                // Reuses the oldest parked holder of this type. SetActive(true)
                                // makes it start active whatever state it was parked in.
                                m_iSpriteModule = tmplist[0];
                                if (m_iSpriteModule != null)
                                {
                                    m_iSpriteModule.SetActive(true);
                                }
                                tmplist.RemoveAt(0);
                            }
                        }
                    }
                }
            }

            if (m_iSpriteModule != null)
            {
                if(m_Transform)
                    EngineExpand.Reset(m_Transform);
            }

            // With no pooled holder, or with null info, a new empty GameObject is created. Either
            // way it is renamed to strName.
            if (null == m_iSpriteModule)
            {
                m_iSpriteModule = new GameObject(strName);
            }
            m_iSpriteModule.name = strName;
            if (m_Transform)
                EngineExpand.Reset(m_Transform);
            // The transform must be cached before SpacialComp is built from it. Parenting under
            // SpriteRoot also moves a reused holder out of whatever parent it had.
            m_Transform = m_iSpriteModule.transform;
            m_Transform.parent = ActorsManager.Instance.SpriteRoot;
            Data = info;
            m_SpacialComp = new SpacialComp(m_Transform);
        }

        /// <summary>
        /// Replaces any earlier callback instead of adding to it.
        /// </summary>
        public void SetLoadResCallBack(LoadResourceSucceed OnLoadResourceSucceed)
        {
            OnLoadResourceSucceedEvent = OnLoadResourceSucceed;
        }

        private string m_strResourcePath = string.Empty;
        

        public void VLoadWeapon(string strSourcePath)
        {

        }

        public void vLoadMount(string strSourcePath)
        {

        }

        public void vLoadWing(string strSourcePath)
        {

        }

        public void VShow()
        {
            if (null != SpriteMoudle)
            {
                SpriteMoudle.SetActive(true);
                Visible = true;
            }
        }

        public void VHide()
        {
            if (null != SpriteMoudle)
            {
                SpriteMoudle.SetActive(false);
                Visible = false;
            }
        }

        /// <summary>
        /// Uses activeInHierarchy, so the result is false when the holder is active but an ancestor
        /// such as SpriteRoot is not.
        /// </summary>
        public bool VActive()
        {
            if (null != SpriteMoudle)
            {
                return SpriteMoudle.activeInHierarchy;
            }
            return false;
        }

        /// <summary>
        /// Order matters. Destory may replace m_mapSound with a new dictionary while parking the
        /// holder, so VRealeaseSound must unload the sound bundles first or those entries would be
        /// lost. The shadow is then destroyed and its bundle unloaded.
        /// </summary>
        public void VRelease()
        {
            VRealeaseSound();
            RemoveShadow(true);
            Destory(true);

            // TPawnModule instances (and subclasses) are left out of the shared TActorModule
            // script pool.
            if (this as TPawnModule != null)
            {
                // nothing to do
            }
            else
            {
                ScriptsPoolManager.Instance().Store<TActorModule>(this, "TActorModule");
            }
           
        }

        public Vector3 VTransPointLocalToWorld(Vector3 pos)
        {
            return Vector3.zero;
        }

        public Vector3 VTransDirectLocalToWorld(Vector3 direction)
        {
            return Vector3.one;
        }

        public void VRotateAroundLocal(Vector3 axis, float angle)
        {

        }

        /// <summary>
        /// Loads with the lowest urgency, Int32.MaxValue, except for the self actor, which gets
        /// priority 2. The result arrives in LoadResObjOk.
        /// </summary>
        public void VLoadResource(string strSourcePath, bool bCharactor = true)
        {
            int loadPriority = Int32.MaxValue;
            if (Data != null && Data.isSelf)
            {
                loadPriority = 2;
            }
            ResourceLoad.Load(strSourcePath, LoadResObjOk, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, loadPriority);
        }

        public void VRemoveResource()
        {
            if (Data != null && Data.bodyModelMeta != null)
            {
                // Skips the unload while ObjectPoolManager holds a prefab for LoadResUrl. Destory
                // uses the same test to choose between despawning and destroying the body.
                if (!ObjectPoolManager.GetInst().IsHavePrefab(LoadResUrl))
                {
                    ResourceLoad.UnLoadAssetBundle(LoadResUrl, LoadResObjOk, false);
                }
            }

        }

        public Vector3 TransformPoint(Vector3 vPos)
        {
            if (null != SpriteMoudle)
            {
                return m_Transform.TransformPoint(vPos);
            }
            return Vector3.zero;
        }

        /// <summary>
        /// The body load callback. A result that arrives after the holder was released
        /// (SpriteMoudle null) is ignored.
        /// </summary>
        protected virtual void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || SpriteMoudle == null)
            {
                return;
            }

            // A pooled result arrives as a Transform of an existing instance. Otherwise the loaded
            // prefab is instantiated.
            if (isPoolRes)
            {
                RealSprite = ((Transform)obj).gameObject;
            }
            else
            {
                RealSprite = GameObject.Instantiate(obj) as GameObject;
            }
            if (RealSprite != null)
            {
                RealSprite.transform.parent = transform;
                RealSprite.transform.localPosition = Vector3.zero;
                RealSprite.transform.localRotation = Quaternion.identity;
                // Runs after parenting so the new body and all its children take the holder's
                // layer.
                SetLayer(SpriteMoudle, Layer);
                if (Data != null)
                {
                    GORootComp comp = RealSprite.transform.parent.GetComponent<GORootComp>();
                    if (comp == null)
                    {
                        comp = RealSprite.transform.GetComponent<GORootComp>();
                    }
                    if (comp == null)
                    {
                        // Attaching to the holder when neither object has GORootComp lets the
                        // goRoot getter find it on its first lookup.
                        comp = RealSprite.transform.parent.gameObject.AddComponent<GORootComp>();
                    }
                    comp.Initialize();
                    comp.Data = Data;
                    if (goRoot != null)
                    {
                        goRoot.AddBody(RealSprite);
                    }
                    // Runs after AddBody because it reads goRoot.hudTrm, which needs the body
                    // registered.
                    VSetSpriteProperties(Data.IndexID, Data.Type);
                }
                if (null != OnLoadResourceSucceedEvent)
                {
                    OnLoadResourceSucceedEvent((int)LoadResourceType.Body);
                }
            }
        }

        /// <summary>
        /// 设置主角此对象以及子对象的Layer属性
        /// </summary>
        /// <param name="iObj"></param>
        /// <param name="nLayer"></param>
        protected void SetLayer(GameObject iObj, int nLayer)
        {
            // Depth-first recursion that sets the layer on the object and every descendant.
            // Recursion depth equals the hierarchy depth.
            iObj.layer = nLayer;
            Transform objerTransform = iObj.transform;
            for (int i = 0; i < objerTransform.childCount; i++)
            {
                SetLayer(objerTransform.GetChild(i).gameObject, nLayer);
            }
        }
        public void SetLayer(int layer)
        {
            // Requires a holder, because the overload reads its layer without a null check.
            SetLayer(SpriteMoudle, layer);
        }

        public void VLoadRegistResource(List<string> ltSourcePath)
        {

        }

        public string ResourcePath
        {
            get { return m_strResourcePath; }
        }


        /// <summary>
        /// Both component helpers act on the holder, not on the loaded body, and return null when
        /// there is no holder.
        /// </summary>
        public object VAddComp(Type typeComp)
        {
            if (null != SpriteMoudle)
            {
                return SpriteMoudle.AddComponent(typeComp);
            }
            return null;
        }

        public object VGetComp(Type typeComp)
        {
            if (null != SpriteMoudle)
            {
                return SpriteMoudle.GetComponent(typeComp);
            }
            return null;
        }

        public void VRemoveComp(Type iCompType)
        {
            if (null != SpriteMoudle)
            {
                // MonoBehaviour.Destroy is deferred to the end of the frame, so the component is
                // still found by GetComponent until then.
                MonoBehaviour.Destroy(SpriteMoudle.GetComponent(iCompType));
            }
        }

        private Vector3 m_iScale;
        public Vector3 Scale
        {
            // Only stores the value; the holder's transform scale is not changed here.
            get { return m_iScale; }
            set
            {
                m_iScale = value;
            }
        }

        public virtual void VTick(float deltaTime) { }

        /// <summary>
        /// 销毁profab资源
        /// </summary>
        /// <param name="immediately"></param>
        public void Destory(bool immediately = true)
        {
            // If the body carries its own GORootComp, the flag makes the holder get destroyed
            // outright below instead of being parked.
            bool Isnull = false;
            if (null != RealSprite)
            {
                if (RealSprite.GetComponent<GORootComp>() != null)
                {
                    Isnull = true;
                }
                // Pooled bodies go back to ObjectPoolManager; any other body is destroyed
                // immediately.
                if (ObjectPoolManager.GetInst().IsHavePrefab(LoadResUrl))
                {
                    ObjectPoolManager.GetInst().Despawn(RealSprite.transform);
                }
                else
                {
                    GameObject.DestroyImmediate(RealSprite);
                }
                // Clearing these makes goRoot, VSetSpriteProperties and the HumCom helpers treat
                // the actor as bodiless.
                LoadResUrl = null;
                RealSprite = null;
            }
            if (Isnull)
            {
                GameObject.DestroyImmediate(m_iSpriteModule);
                m_iSpriteModule = null;
            }

            // Matches Create's exclusion list, so only holders of non-player, non-self actors are
            // parked for reuse.
            if (null != m_iSpriteModule
                && Data != null
                && Data.Type != (int)Ient_type.ient_player
                && Data.Type != (int)Ient_type.ient_op
                && !Data.isSelf
                && Data.IndexID != 99998 
                && Data.IndexID != 99999)
            {
                // Removes the AudioSources that VPlaySound added, so a reused holder starts
                // without old sound components. Destroy is deferred, so they disappear at frame
                // end.
                AudioSource[] audios = m_iSpriteModule.transform.gameObject.GetComponents<AudioSource>();
                for (int i = audios.Length - 1; i >= 0; i--)
                {
                    GameObject.Destroy(audios[i]);
                }

                if (tempSceneSprite.ContainsKey(Data.Type))
                {
                    // Caps each type at ten parked holders. For example, with ten holders of Type
                    // 3 already parked, an eleventh is destroyed immediately. A destroyed holder
                    // then tests false in the check below, so the field reset runs only for a
                    // holder that was parked.
                    if (tempSceneSprite[Data.Type].Count < 10)
                    {
                        tempSceneSprite[Data.Type].Add(m_iSpriteModule);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(m_iSpriteModule);
                    }
                }
                else
                {
                    // The first parked holder of a type creates that type's list.
                    tempSceneSprite.Add(Data.Type, new List<GameObject>());
                    tempSceneSprite[Data.Type].Add(m_iSpriteModule);
                }
                if (m_iSpriteModule)
                {
                    // Resets every field so this script object can be reused without carrying the
                    // old actor's state. The parked holder is renamed from its type, for example
                    // Type 5 becomes "5_temp".
                    m_SpacialComp = null;
                    
                    EngineExpand.Reset(m_iSpriteModule.transform);
                    m_iSpriteModule.name = Data == null ? "_temp" : Data.Type + "_temp";
                    m_Transform = null;
                    Data = null;
                    rotationSpeed = 6f;

                    if (this._goRoot != null)
                    {
                        // Detaches the body from GORoot before the cached reference is dropped.
                        this._goRoot.RemoveBody();
                    }
                    _goRoot = null;
                    OnLoadResourceSucceedEvent = null;
                    m_iSpriteModule = null;
                    m_aAudioSource = null;
                    m_mapSound = new Dictionary<string, SoundAssetInfo>();
                    m_nLayer = 0;
                    m_iEularAngle = Vector3.zero;
                    m_iVisible = false;
                    m_iRealSprite = null;
                    m_strResourcePath = string.Empty;
                    m_iScale = Vector3.zero;
                    LoadResUrl = null;
                }
                
            }
            else {
                // Players, the self actor, excluded IndexIDs and actors without Data lose their
                // holder here. This is also reached when the holder was already destroyed above.
                GameObject.DestroyImmediate(m_iSpriteModule);
            }
        }

        public void SetName(string name)
        {
            // Requires Create to have run; the cached transform is used directly.
            m_Transform.name = name;
        }

        /// <summary>
        /// 声显示插件
        /// </summary>
        public void VAddMusicAndSoundListener()
        {
            // Puts a single AudioListener on the shared listen object. Later calls find the
            // existing one and do nothing.
            if (null != ActorsManager.Instance.CachAudioListen)
            {
                if (null == ActorsManager.Instance.CachAudioListen.gameObject.GetComponent<AudioListener>())
                {
                    ActorsManager.Instance.CachAudioListen.gameObject.AddComponent<AudioListener>();
                }
            }
        }
		
		/// <summary>
		/// Music plays through the one AudioSource on the shared CachAudioListen object, not on the
		/// holder.
		/// </summary>
		public void VPlayMusic(string strPath, bool bLoop)
		{
		    if (strPath == null || strPath.Length <= 0)
		    {
		        return;
		    }
		    
		    SoundAssetInfo info = null;
		    string path = getSoundPath(strPath);
		    // If the same track is already tracked, it is restarted with the new loop setting and
		    // no reload happens.
		    if (m_mapSound.TryGetValue(path, out info))
		    {
		        info.source.Stop();
		        info.source.loop = bLoop;
		        info.source.Play();
		        return;
		    }
		    
		    AudioSource source = null;
		    if(null == ActorsManager.Instance.CachAudioListen.gameObject.GetComponent<AudioSource>())
		    {
		        source = ActorsManager.Instance.CachAudioListen.gameObject.AddComponent<AudioSource>();
		    }
		    else
		    {
		        source = ActorsManager.Instance.CachAudioListen.gameObject.GetComponent<AudioSource>();
		        // The shared source is reused: it is stopped, and every entry here that points at
		        // it is unloaded and removed, so this module tracks at most one music entry.
		        source.Stop();
		        List<string> keys = new List<string>(m_mapSound.Keys);
		        for (int i = 0; i < keys.Count; i++)
		        {
		            if (m_mapSound[keys[i]].source == source)
		            {
		                m_mapSound[keys[i]].UnLoadAsset();
		                m_mapSound.Remove(keys[i]);
		            }
		        }
		    }
		    source.volume = 1;
		    info = new SoundAssetInfo(path, source, LoadMusic);
		    m_mapSound.Add(path, info);
		    // bLoop travels as the loader parameter, and LoadMusic casts it back to bool.
		    ResourceLoad.Load(strPath, LoadMusic, null, bLoop, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
		}
		
		/// <summary>
		/// 获得音乐播放状态
		/// </summary>
		/// <param name="strpath"></param>
		/// <returns></returns>
		public AudioSource GetAudioSource(string strpath)
		{
		    AudioSource sourcelist = null;
		    string path = getSoundPath(strpath);
		    // A linear scan by normalized key. It returns null when the path is not tracked.
		    foreach (KeyValuePair<string, SoundAssetInfo> pair in m_mapSound)
		    {
		        if (pair.Key == path)
		        {
		            sourcelist = pair.Value.source;
		            break;
		        }
		    }
		    return sourcelist;
		}
		
		//播放略复杂化
		private void LoadMusic(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
		{
			if (obj == null)
			{
				return;
			}
		    AudioClip clip = obj as AudioClip;
		    
		    AudioSource source = null;
		    // Normalizes the loader's path the same way as the key, so "Audio\\Music\\town.mp3"
		    // finds the entry stored as "Audio/Music/town".
		    string strPath = getSoundPath(path);
		    if (m_mapSound.ContainsKey(strPath))
		    {
		        source = m_mapSound[strPath].source;
		    }
		    // A missing or disabled source leaves the clip unassigned.
		    if (null != source && source.enabled)
		    {
                source.clip = clip;
                source.loop = (bool) parameter;
                source.Play();
                source.maxDistance = 10f;
                SetEffectInfo Soundinfo = SetWindowManager.GetInstance().Info;
                if (Soundinfo != null)
                {
                    // When the settings value music equals 1, the source is stopped right after
                    // Play, with the clip left assigned.
                    if (Soundinfo.music == 1)
                    {
                        source.Stop();
                    }
                }
                
		    }
		   
		}
		
		public void VStopMusic()
		{
		    if (null != m_aAudioSource)
		    {
		        m_aAudioSource.Stop();
		    }
		}
		
		/// <summary>
		/// Each new sound gets its own AudioSource on the holder. Sounds are also skipped when
		/// there is no holder.
		/// </summary>
		public void VPlaySound(string strPath, bool bLoop = false, int nIndex = -1 )
		{
		    if (strPath == null || strPath.Length <= 0 || m_iSpriteModule == null)
		    {
		        return;
		    }

            // When the settings value musicEffect equals 1, nothing is played or loaded.
            if (SetWindowManager.GetInstance().Info.musicEffect == 1)
            {
                return;
            }
		    
		    SoundAssetInfo info = null;
		    string path = getSoundPath(strPath);
		    // A path already tracked is restarted with the new loop setting instead of being
		    // loaded again.
		    if (m_mapSound != null && m_mapSound.TryGetValue(path, out info))
		    {
		        if (info!= null && info.source != null)
		        {
		            info.source.Stop();
		            info.source.loop = bLoop;
		            info.source.Play();
		        }
		        return;
		    }
		    
		    AudioSource source = null;
		    if (m_iSpriteModule == null)
		    {
		        return;
		    }
		    source = m_iSpriteModule.AddComponent<AudioSource>();
            source.volume = 1;
		    // Linear rolloff with spread 180. LoadSound later sets maxDistance to 10 once the clip
		    // arrives.
		    source.rolloffMode = AudioRolloffMode.Linear;
		    source.spread = 180f;
		    info = new SoundAssetInfo(path, source, LoadSound);
		    if(!m_mapSound.ContainsKey(path))
		    {
		        m_mapSound.Add(path,info);
		    }
		    ResourceLoad.Load(strPath, LoadSound, null, bLoop, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
		}
		
		private void LoadSound(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
		{
			// On a failed load, the entry is removed under the raw path, which matches a key only
			// when that path is already in normalized form.
			if (obj == null || m_mapSound == null)
		    {
		        if (string.IsNullOrEmpty(path)) {
                    return;
                }

                if(m_mapSound != null){
                    if (m_mapSound.ContainsKey(path))
                    {
                        m_mapSound.Remove(path);
                    }
                }
			    return;
			}
		    
            string soundPath = getSoundPath(path);
            AudioClip clip = obj as AudioClip;
            try
            {
                // A second normalization returns its input unchanged, because the first call
                // already cut at the first dot.
                string soundKey = getSoundPath(soundPath);
                if (!String.IsNullOrEmpty(soundKey) && m_mapSound.ContainsKey(soundKey))
                {
                    AudioSource source = m_mapSound[soundKey].source;
                    if (null != source)
                    {
                        source.playOnAwake = false;
                        source.clip = clip;
                        source.loop = (bool) parameter;
                        source.maxDistance = 10f;
                        source.Play();
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from assigning or playing the clip are logged together with the class
                // name rather than rethrown.
                CatchCrash.onCatchLog(string.Format("{0} : {1}", e.ToString(), "TActorModule"));
            }
		}
		
		/// <summary>
		/// 获得文件名
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private string getSoundPath(string value)
		{
		    string path = string.Empty;
		    // Cuts at the first dot, not the last. "a.b/c.ogg" becomes "a". A path with no dot is
		    // returned as is, backslashes included.
		    int n = value.IndexOf(".");
		    if (n == -1)
		    {
		        return value;
		    }
		    else
		    {
		        path = value.Substring(0,n);
		    }
		    return path.Replace('\\', '/');
		}
		
		public void VStopSound(string strPath,bool remove = false)
		{
		    if (strPath == null || strPath.Length <= 0)
		    {
		        return;
		    }
		    
		    string path = getSoundPath(strPath);
		    SoundAssetInfo info = null;
		    // Stopping keeps the entry for replay. With remove, the AudioSource is destroyed, the
		    // bundle unloaded and the entry dropped.
		    if (m_mapSound.TryGetValue(path, out info))
		    {
		        if (info.source != null)
		        {
		            info.source.Stop();
		        }
		        if (remove)
		        {
                    MonoBehaviour.Destroy(info.source);
                    info.UnLoadAsset();
                    m_mapSound.Remove(path);
		        }
		    }else{
                if (m_mapSound.ContainsKey(path))
                {
                    m_mapSound.Remove(path);
                }
            }
		}
		
		public void VRealeaseSound()
		{
		    // Unloads every tracked bundle and empties the map. The AudioSource components stay,
		    // and Destory strips them when parking a holder.
		    if (m_mapSound == null || m_mapSound.Count <= 0)
		    {
		        return;
		    }
		    List<SoundAssetInfo> lst = new List<SoundAssetInfo>(m_mapSound.Values);
		    for (int i = 0; i < lst.Count; i++)
		    {
		        lst[i].UnLoadAsset();
		    }
		    lst.Clear();
		    m_mapSound.Clear();
		}

        #region 设置对象属性

        public void VSetSpriteProperties(int id, int eType)
        {
            // Needs both a loaded body and a GORoot with a HUD transform. Otherwise nothing is
            // stamped.
            if (RealSprite == null || goRoot == null || goRoot.hudTrm == null)
            {
                return;
            }

            // Enables the HUD collider and writes id and type onto its SpriteProperties, adding
            // the component on first use.
            if (goRoot.hudTrm.collider != null)
            {
                goRoot.hudTrm.collider.enabled = true;
            }
            SpriteProperties Comp = goRoot.hudTrm.GetComponent<SpriteProperties>();
            if (Comp == null)
            {
                Comp = goRoot.hudTrm.gameObject.AddComponent<SpriteProperties>();
            }
            if (Comp != null)
            {
                Comp.ID = id;
                Comp.eType = eType;
            }
        }

        #endregion

        /// <summary>
        /// 朝向
        /// </summary>
        /// <param name="actor"></param>
        public void LookAtActor(TActorModule actor)
        {
            if (null == SpriteMoudle || actor == null || actor.transform == null)
            {
                return;
            }
            
            // A full LookAt, so pitch toward the target is included, unlike FaceTo, which sets yaw
            // only.
            m_Transform.LookAt(actor.transform);
        }

        public void SetLocalScale(Vector3 vScale)
        {
            if (null != SpriteMoudle)
            {
                // Stores the value only while a holder exists, and does not apply it to the
                // transform.
                cacheScale = vScale;
            }
        }
        
        protected Vector3 cacheScale = Vector3.one;

        public void FaceTo(Vector3 aimPosi, bool needLerp = false)
        {
            if (SpriteMoudle != null)
            {
                // A target at the actor's own position normalizes to zero, so the rotation is left
                // unchanged.
                Vector3 vDir = aimPosi - Position;
                vDir.Normalize();
                if (vDir != Vector3.zero)
                {
                    // With needLerp, each frame moves part of the way. At 50 fps and the default
                    // speed, t = 4.98 * 0.02 ≈ 0.1. Quaternion.Slerp clamps t to 1, so large frame
                    // times just snap. Only the yaw of the result is applied.
                    var lookRot = needLerp
                        ? Quaternion.Slerp(m_Transform.rotation, Quaternion.LookRotation(vDir),
                            RotationSpeed * Time.deltaTime)
                        : Quaternion.LookRotation(vDir);
                    RotateDegree = lookRot.eulerAngles.y;
                }
            }
        }

        public Vector3 forward()
        {
            if (null != SpriteMoudle)
            {
                // Returns Vector3.zero without a holder, so callers multiplying by it get no
                // movement.
                return m_Transform.forward;
            }
            return Vector3.zero;
        }

        public GameObject GetGameObject()
        {
            return SpriteMoudle;
        }

        public void AddHumCom(string strPath)
        {
            if (null != RealSprite)
            {
                // HumCom lives on the loaded body and is created on first use.
                HumCom Comp = RealSprite.GetComponent<HumCom>();
                if (null == Comp)
                {
                    Comp = RealSprite.AddComponent<HumCom>();
                }
                Comp.AddObj(strPath);
            }
        }

        public void DelHumCom(string strPath)
        {
            if (null != RealSprite)
            {
                HumCom Comp = RealSprite.GetComponent<HumCom>();
                if (null != Comp)
                {
                    // Removes this path, then destroys the whole component, so any other paths
                    // added through AddHumCom go with it.
                    Comp.DelObj(strPath);
                    MonoBehaviour.Destroy(Comp);
                    Comp = null;
                }
            }
        }

        public float GetHumanPawnDistanceV2()
        {
            // float.MaxValue without a self pawn makes any "distance < range" check fail.
            if (ActorsManager.Instance.SelfPawn == null)
            {
                return float.MaxValue;
            }
            return TGameUtils.GetXOZDistance(ActorsManager.Instance.SelfPawn.Postion, Position);
        }

        private GameObject shadow;
        private bool showShadow = true;
        public void ActivityShadow(bool show)
        {
            // The flag is remembered so a shadow that finishes loading later picks it up in
            // OnShadowLoadOver.
            showShadow = show;
            if (shadow != null && shadow.activeSelf != show)
            {
                shadow.SetActive(show);
            }
        }

        protected void AddShadow(Transform tran = null)
        {
            // Only player and remote player types get a shadow, and IndexID 99999 is skipped. Data
            // must be set. tran is passed through as the loader parameter, with priority 0.
            if (Data.Type == (int)Ient_type.ient_player || Data.Type == (int)Ient_type.ient_remoteplayer)
            {
                if (Data.IndexID == 99999)
                {
                    return;
                }
                ResourceLoad.Load(shadow_path, OnShadowLoadOver, null, tran, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, 0);
            }
        }

        protected void RemoveShadow(bool isSelf = true)
        {
            // With isSelf false, the shadow object is kept but the bundle reference is still
            // unloaded.
            if (shadow != null && isSelf)
            {
                MonoBehaviour.Destroy(shadow);
                shadow = null;
            }
            ResourceLoad.UnLoadAssetBundle(shadow_path, OnShadowLoadOver, false);
        }

        /// <summary>
        /// If the actor has lost its GORoot or body controller by the time the load finishes, the
        /// bundle is unloaded again and nothing is instantiated.
        /// </summary>
        private void OnShadowLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || this == null || goRoot == null || goRoot.bodyctrl == null)
            {
                RemoveShadow(true);
                return;
            }

            // With no parameter, the shadow goes under the body controller and is tracked in the
            // shadow field. With a Transform parameter, the copy goes there and is not tracked, so
            // ActivityShadow and RemoveShadow don't reach it.
            if (parameter == null)
            {
                shadow = GameObject.Instantiate(obj) as GameObject;
                Transform t = goRoot.bodyctrl.transform;
                SetShadowInfo(shadow, t);
            }
            else
            {
                GameObject sha = GameObject.Instantiate(obj) as GameObject;
                Transform t = parameter as Transform;
                SetShadowInfo(sha, t);
            }
            ActivityShadow(showShadow);
        }

        private void SetShadowInfo(GameObject s, Transform p)
        {
            if (s == null || p == null)
            {
                return;
            }
            s.name = "shadow";
            Transform st = s.transform;
            // Copies the parent's layer before parenting, then places the shadow 0.1 above the
            // parent and at a quarter of its scale.
            s.layer = p.gameObject.layer;
            st.SetParent(p);
            st.localPosition = new Vector3(0, 0.1f, 0);
            st.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        }
        #region 对象池接口
        /// <summary>
        /// Pool reset that only clears references and flags. It destroys nothing, unloads nothing
        /// and leaves the static tempSceneSprite pool untouched.
        /// </summary>
        public virtual void ResetPoolItem()
        {
            this.rotationSpeed = 6f;
            this.avatarShow = true;
            this.Data = null;
            this._goRoot = null;
            this.OnLoadResourceSucceedEvent = null;
            this.m_iSpriteModule = null;
            this.m_aAudioSource = null;
            if (null != m_mapSound)
            {
                this.m_mapSound.Clear();
            }
            this.cacheScale = Vector3.one;
            this.m_iRealSprite = null;
            this.m_Transform = null;
            this.m_SpacialComp = null;
            this.m_nLayer = 0;
            this.m_iEularAngle = Vector3.zero;
            this.m_iVisible = false;
            this.m_strResourcePath = string.Empty;
            this.m_iScale = Vector3.one;
            this.shadow = null;
            this.showShadow = true;
        }
        #endregion
    }
    /// <summary>
    /// Keeps the load path and callback together, so UnLoadAsset can hand the same pair back to
    /// ResourceLoad.
    /// </summary>
    public class SoundAssetInfo
    {
        public string path;
        public AudioSource source;
        public AssetNode.OnLoadOver onLoadOver;
        public SoundAssetInfo(string path, AudioSource source, AssetNode.OnLoadOver onLoadOver)
        {
            this.path = path;
            this.source = source;
            this.onLoadOver = onLoadOver;
        }
        public void UnLoadAsset()
        {
            ResourceLoad.UnLoadAssetBundle(path, onLoadOver, false);
        }
    }
}
