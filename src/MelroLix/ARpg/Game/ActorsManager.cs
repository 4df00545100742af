using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Keeps every actor of the scene, grouped by its sprite type (SpiritInfo.Type, see
    /// ActorType), plus the own hero, the scene roots that actors and effects hang under, the
    /// audio listener object, and a pool of released actors for reuse.
    /// </summary>
    public class ActorsManager
    {
        private static ActorsManager instance = null;

        /// <summary>
        /// Talking to an NPC is offered within this distance.
        /// </summary>
        private const float NPC_TALK_DISTANCE = 5f;

        /// <summary>
        /// An NPC counts as standing at a map cell within this many cells.
        /// </summary>
        private const int NEAR_NPC_CELLS = 3;

        /// <summary>
        /// Model of the effect shown around the hero while he explores.
        /// </summary>
        private const int TANSUO_FADE_MODEL_ID = 20035;

        /// <summary>
        /// Sprite type of dropped items (SimpleActor).
        /// </summary>
        private const int SIMPLE_ITEM_TYPE = 5;

        /// <summary>
        /// Index = sprite type; every slot holds a list, possibly empty.
        /// </summary>
        private SimpleList<ActorList<Actor>> actorMap = new SimpleList<ActorList<Actor>>();

        /// <summary>
        /// Released actors waiting to be handed out again, per actor class.
        /// </summary>
        private Dictionary<Type, Stack<Actor>> reUsePool = new Dictionary<Type, Stack<Actor>>();

        private HumanPawn selfPawn;
        private Transform spriteRoot;
        private Transform effectRoot;
        private Transform audioListen;

        private List<GameObject> tanSuoEffList = new List<GameObject>();
        private List<string> tanSuoEffPaths = new List<string>();
        private GameObject tanSuoFadeEff;
        private string tanSuoFadePath;

        /// <summary>
        /// Whether actors are shown. Actors whose model finishes loading follow it.
        /// </summary>
        public bool m_bAllShowOrHide = true;

        /// <summary>
        /// State the own hero starts in when he is built (standing, or sitting when he logged out
        /// sitting).
        /// </summary>
        public Pawn_State_Type eStateType = Pawn_State_Type.ePawnState_Stand;

        public static ActorsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ActorsManager();
                }
                return instance;
            }
        }

        public HumanPawn SelfPawn
        {
            get { return selfPawn; }
            set { selfPawn = value; }
        }

        public SimpleList<ActorList<Actor>> ActorMap
        {
            get { return actorMap; }
        }

        /// <summary>
        /// Parent of every actor model.
        /// </summary>
        public Transform SpriteRoot
        {
            get
            {
                if (spriteRoot == null)
                {
                    spriteRoot = CreateRoot("Sprite");
                }
                return spriteRoot;
            }
        }

        /// <summary>
        /// Parent of scene effects that belong to no actor.
        /// </summary>
        public Transform EffectRoot
        {
            get
            {
                if (effectRoot == null)
                {
                    effectRoot = CreateRoot("EffectRoot");
                }
                return effectRoot;
            }
        }

        /// <summary>
        /// The object carrying the audio listener and the background music source.
        /// </summary>
        public Transform CachAudioListen
        {
            get
            {
                if (audioListen == null)
                {
                    audioListen = CreateRoot("AudioListen");
                }
                return audioListen;
            }
        }

        /// <summary>
        /// The nearest NPC within talking distance of the hero, or null.
        /// </summary>
        public NpcPawn NearestNpcPawn
        {
            get
            {
                if (selfPawn == null)
                {
                    return null;
                }
                NpcPawn nearest = null;
                float best = NPC_TALK_DISTANCE;
                ActorList<Actor> list = GetActorsByType(ActorType.NPC);
                for (int i = 0; i < list.Count; i++)
                {
                    NpcPawn npc = list[i] as NpcPawn;
                    if (npc == null)
                    {
                        continue;
                    }
                    float dis = Vector3.Distance(npc.Postion, selfPawn.Postion);
                    if (dis <= best)
                    {
                        best = dis;
                        nearest = npc;
                    }
                }
                return nearest;
            }
        }

        private static Transform CreateRoot(string name)
        {
            GameObject go = new GameObject(name);
            UnityEngine.Object.DontDestroyOnLoad(go);
            return go.transform;
        }

        #region 增删查
        /// <summary>
        /// The list of a sprite type, created (empty) on first use.
        /// </summary>
        public ActorList<Actor> GetActorsByType(int type)
        {
            if (type < 0)
            {
                return new ActorList<Actor>();
            }
            while (actorMap.Count <= type)
            {
                actorMap.Add(new ActorList<Actor>());
            }
            return actorMap[type];
        }

        public ActorList<Actor> GetActorByType(int type)
        {
            return GetActorsByType(type);
        }

        /// <summary>
        /// The living actors of a type.
        /// </summary>
        public List<Actor> GetAliveActorByType(int type)
        {
            List<Actor> alive = new List<Actor>();
            ActorList<Actor> list = GetActorsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && !list[i].IsDie)
                {
                    alive.Add(list[i]);
                }
            }
            return alive;
        }

        /// <summary>
        /// Registers an actor under its type; one already registered is not added twice.
        /// </summary>
        public void AddActor(int type, Actor actor)
        {
            if (actor == null)
            {
                return;
            }
            ActorList<Actor> list = GetActorsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == actor)
                {
                    return;
                }
            }
            list.Add(actor);
        }

        public Actor GetActorById(int type, int id)
        {
            ActorList<Actor> list = GetActorsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Data != null && list[i].Data.IndexID == id)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The actor with this id, whatever its type.
        /// </summary>
        public Actor GetActorById(int id)
        {
            for (int type = 0; type < actorMap.Count; type++)
            {
                Actor actor = GetActorById(type, id);
                if (actor != null)
                {
                    return actor;
                }
            }
            return null;
        }

        public bool ActorIsCurrType(Actor actor, int type)
        {
            return actor != null && actor.Data != null && actor.Data.Type == type;
        }

        /// <summary>
        /// A released actor of this class, set up again by Reset as a new one is by its
        /// constructor (listeners, state handler), or a new one.
        /// </summary>
        public Actor GetReUseActor(Type actorType)
        {
            Stack<Actor> pool;
            if (reUsePool.TryGetValue(actorType, out pool) && pool.Count > 0)
            {
                Actor actor = pool.Pop();
                actor.Reset();
                return actor;
            }
            return Activator.CreateInstance(actorType) as Actor;
        }

        /// <summary>
        /// Unregisters and releases the actor; with reUse it goes to the pool that GetReUseActor
        /// draws from.
        /// </summary>
        public void DelActor(int type, int id, bool reUse = false)
        {
            ActorList<Actor> list = GetActorsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                Actor actor = list[i];
                if (actor != null && actor.Data != null && actor.Data.IndexID == id)
                {
                    list.RemoveAt(i);
                    if (actor == selfPawn)
                    {
                        selfPawn = null;
                    }
                    ReleaseActor(actor, reUse);
                    return;
                }
            }
        }

        private void ReleaseActor(Actor actor, bool reUse)
        {
            actor.VRelease();
            if (reUse)
            {
                Stack<Actor> pool;
                if (!reUsePool.TryGetValue(actor.GetType(), out pool))
                {
                    pool = new Stack<Actor>();
                    reUsePool.Add(actor.GetType(), pool);
                }
                if (!pool.Contains(actor))
                {
                    pool.Push(actor);
                }
            }
        }

        /// <summary>
        /// Frees the actor's model; with release the actor itself is released and unregistered.
        /// </summary>
        public void RemoveResources(Actor actor, bool release)
        {
            if (actor == null)
            {
                return;
            }
            if (!release)
            {
                actor.VRemoveResource();
                return;
            }
            for (int type = 0; type < actorMap.Count; type++)
            {
                ActorList<Actor> list = actorMap[type];
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i] == actor)
                    {
                        list.RemoveAt(i);
                    }
                }
            }
            actor.VRelease();
        }
        #endregion

        #region 查找
        public NpcPawn GetNpcByModelId(int modelId)
        {
            ActorList<Actor> list = GetActorsByType(ActorType.NPC);
            for (int i = 0; i < list.Count; i++)
            {
                NpcPawn npc = list[i] as NpcPawn;
                if (npc != null && npc.Data != null && npc.Data.ModelID == modelId)
                {
                    return npc;
                }
            }
            return null;
        }

        /// <summary>
        /// An NPC standing within a few cells of map cell (x, z), the nearest one; null if none.
        /// </summary>
        public NpcPawn GetNearNpc(int x, int z)
        {
            NpcPawn nearest = null;
            int best = int.MaxValue;
            ActorList<Actor> list = GetActorsByType(ActorType.NPC);
            for (int i = 0; i < list.Count; i++)
            {
                NpcPawn npc = list[i] as NpcPawn;
                if (npc == null)
                {
                    continue;
                }
                int dx = Mathf.Abs((int)npc.Postion.x - x);
                int dz = Mathf.Abs((int)npc.Postion.z - z);
                if (dx <= NEAR_NPC_CELLS && dz <= NEAR_NPC_CELLS && dx + dz < best)
                {
                    best = dx + dz;
                    nearest = npc;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The actor of a type with this model nearest to the hero; with onlyAlive dead ones are
        /// skipped.
        /// </summary>
        public Actor GetNearestActorByModelId(int type, int modelId, bool onlyAlive)
        {
            Vector3 from = selfPawn != null ? selfPawn.Postion : Vector3.zero;
            Actor nearest = null;
            float best = float.MaxValue;
            ActorList<Actor> list = GetActorsByType(type);
            for (int i = 0; i < list.Count; i++)
            {
                Actor actor = list[i];
                if (actor == null || actor.Data == null || actor.Data.ModelID != modelId || (onlyAlive && actor.IsDie))
                {
                    continue;
                }
                float dis = Vector3.Distance(actor.Postion, from);
                if (dis < best)
                {
                    best = dis;
                    nearest = actor;
                }
            }
            return nearest;
        }

        /// <summary>
        /// The gather object nearest to the position that can still be gathered.
        /// </summary>
        public Actor GetNearestCollectObj(Vector3 pos)
        {
            Actor nearest = null;
            float best = float.MaxValue;
            ActorList<Actor> list = GetActorsByType(ActorType.ACTOR_GATHER);
            for (int i = 0; i < list.Count; i++)
            {
                Actor actor = list[i];
                if (actor == null || actor.IsDie || !actor.IsActorValidTarget())
                {
                    continue;
                }
                float dis = Vector3.Distance(actor.Postion, pos);
                if (dis < best)
                {
                    best = dis;
                    nearest = actor;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Selects the nearest enemy the hero may attack as his target and returns it. With
        /// next, the current target is passed over, so repeated calls go through the enemies.
        /// </summary>
        public Actor GetEnemyByPlayerObject(int selfId, Vector3 pos, Quaternion rot, bool next = false)
        {
            Actor current = selfPawn != null ? selfPawn.SeleteActor : null;
            Actor nearest = null;
            float best = float.MaxValue;
            int[] enemyTypes = new int[] { ActorType.MONSTER, ActorType.PAWN_PLAYER };
            for (int t = 0; t < enemyTypes.Length; t++)
            {
                ActorList<Actor> list = GetActorsByType(enemyTypes[t]);
                for (int i = 0; i < list.Count; i++)
                {
                    Actor actor = list[i];
                    if (actor == null || actor.Data == null || actor.Data.IndexID == selfId || actor.IsDie
                        || !actor.IsActorValidTarget() || !actor.CanBeAttaced(false))
                    {
                        continue;
                    }
                    if (next && actor == current)
                    {
                        continue;
                    }
                    float dis = Vector3.Distance(actor.Postion, pos);
                    if (dis < best)
                    {
                        best = dis;
                        nearest = actor;
                    }
                }
            }
            if (nearest != null && selfPawn != null)
            {
                selfPawn.SeleteActor = nearest;
            }
            return nearest;
        }

        /// <summary>
        /// The dropped item nearest to the hero that he has not asked to pick up yet; with
        /// onlyWanted, only items the auto fight settings want.
        /// </summary>
        public SimpleActor FindNearItem(bool onlyWanted)
        {
            if (selfPawn == null)
            {
                return null;
            }
            SimpleActor nearest = null;
            float best = float.MaxValue;
            ActorList<Actor> list = GetActorsByType(SIMPLE_ITEM_TYPE);
            for (int i = 0; i < list.Count; i++)
            {
                SimpleActor item = list[i] as SimpleActor;
                if (item == null || item.ActorModule == null || item.IsPickUpRequested)
                {
                    continue;
                }
                if (onlyWanted && !AutoFightManager.Instance.IsWantedItem(item))
                {
                    continue;
                }
                float dis = Vector3.Distance(item.Postion, selfPawn.Postion);
                if (dis < best)
                {
                    best = dis;
                    nearest = item;
                }
            }
            return nearest;
        }

        /// <summary>
        /// Whether the dropped item is still on the ground and not asked for.
        /// </summary>
        public bool IsValidItem(int itemId)
        {
            SimpleActor item = GetActorById(SIMPLE_ITEM_TYPE, itemId) as SimpleActor;
            return item != null && !item.IsPickUpRequested;
        }

        /// <summary>
        /// Whether the hero stands in the safe area (rect group 2) of the map.
        /// </summary>
        public bool GetMapIsSafeArea()
        {
            if (selfPawn == null)
            {
                return false;
            }
            Dictionary<string, int>[] rectList = LandBattleSceneManager.GetInstance().rectList;
            if (rectList == null || rectList.Length == 0 || rectList[0] == null)
            {
                return false;
            }
            string key = string.Format("{0}_{1}", (int)selfPawn.Postion.x, (int)selfPawn.Postion.z);
            return rectList[0].ContainsKey(key);
        }
        #endregion

        #region 状态与显示
        /// <summary>
        /// New special states of a sprite from the server; a hidden sprite is hidden at once.
        /// </summary>
        public void ChangeSpriteState(int id, bool[] states, Actor actor)
        {
            if (actor == null)
            {
                actor = GetActorById(id);
            }
            if (actor == null || actor.Data == null || states == null)
            {
                return;
            }
            bool[] current = actor.Data.SPRITE_SPECIAL_STATE;
            for (int i = 0; i < states.Length && i < current.Length; i++)
            {
                current[i] = states[i];
            }
            if (actor.ActorModule != null)
            {
                if (actor.Data.isHide || !m_bAllShowOrHide)
                {
                    actor.ActorModule.VHide();
                }
                else
                {
                    actor.ActorModule.VShow();
                }
            }
        }

        /// <summary>
        /// Every NPC works out again which of the hero's tasks it gives or takes.
        /// </summary>
        public void UpdateQuestNpcState()
        {
            ActorList<Actor> list = GetActorsByType(ActorType.NPC);
            for (int i = 0; i < list.Count; i++)
            {
                NpcPawn npc = list[i] as NpcPawn;
                if (npc != null)
                {
                    npc.UpdateTaskState();
                }
            }
        }

        /// <summary>
        /// Shows or hides every actor except one (the NPC in a close-up talk).
        /// </summary>
        public void ShowOrHideWithOutActor(bool show, Actor except)
        {
            m_bAllShowOrHide = show;
            ForEachActor(delegate(Actor actor)
            {
                if (actor == except || actor.ActorModule == null)
                {
                    return;
                }
                if (show && !actor.Data.isHide)
                {
                    actor.ActorModule.VShow();
                }
                else
                {
                    actor.ActorModule.VHide();
                }
            });
        }

        /// <summary>
        /// Shows (or hides) all actors again, hidden sprites excepted.
        /// </summary>
        public void ActorRefreshVisiable(bool show)
        {
            ShowOrHideWithOutActor(show, null);
        }

        /// <summary>
        /// Puts every actor's whole model (parts loaded since included) on its actor layer.
        /// </summary>
        public void CheckAndSetLayer()
        {
            ForEachActor(delegate(Actor actor)
            {
                if (actor.ActorModule != null)
                {
                    actor.ActorModule.SetLayer(actor.ActorModule.Layer);
                }
            });
        }

        private void ForEachActor(Action<Actor> action)
        {
            for (int type = 0; type < actorMap.Count; type++)
            {
                ActorList<Actor> list = actorMap[type];
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null && list[i].Data != null)
                    {
                        action(list[i]);
                    }
                }
            }
        }
        #endregion

        #region 背景音乐
        private AudioSource BackGroundSource
        {
            get { return CachAudioListen.gameObject.GetComponent<AudioSource>(); }
        }

        /// <summary>
        /// Starts or stops the background music.
        /// </summary>
        public void PlayOrStopBackGround(bool play)
        {
            AudioSource source = BackGroundSource;
            if (source == null)
            {
                return;
            }
            if (play)
            {
                source.Play();
            }
            else
            {
                source.Stop();
            }
        }

        /// <summary>
        /// Pauses the background music (while voice is recorded or played) or lets it go on.
        /// </summary>
        public void PauseOrPlayBackGround(bool play)
        {
            AudioSource source = BackGroundSource;
            if (source == null)
            {
                return;
            }
            if (play)
            {
                source.Play();
            }
            else
            {
                source.Pause();
            }
        }
        #endregion

        #region 探索任务特效
        /// <summary>
        /// Shows the exploration mark at a search place of a task.
        /// </summary>
        public void LoadTanSuoEffect(string path, SearchInfo place)
        {
            if (string.IsNullOrEmpty(path) || place == null || place.state)
            {
                return;
            }
            if (!tanSuoEffPaths.Contains(path))
            {
                tanSuoEffPaths.Add(path);
            }
            ResourceLoad.Load(path, OnTanSuoEffLoaded, null, place, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }

        private void OnTanSuoEffLoaded(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            SearchInfo place = parameter as SearchInfo;
            if (obj == null || place == null)
            {
                return;
            }
            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
            if (go == null)
            {
                return;
            }
            go.transform.parent = EffectRoot;
            Vector3 pos = new Vector3(place.m_nPosX, 0f, place.m_nPosY);
            go.transform.position = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, ECOL_LAYER.ECOL_HUMAN_GROUND);
            tanSuoEffList.Add(go);
        }

        public void DestoryTanSuoEff()
        {
            for (int i = 0; i < tanSuoEffList.Count; i++)
            {
                if (tanSuoEffList[i] != null)
                {
                    UnityEngine.Object.Destroy(tanSuoEffList[i]);
                }
            }
            tanSuoEffList.Clear();
            for (int i = 0; i < tanSuoEffPaths.Count; i++)
            {
                ResourceLoad.UnLoadAssetBundle(tanSuoEffPaths[i], OnTanSuoEffLoaded);
            }
            tanSuoEffPaths.Clear();
        }

        /// <summary>
        /// Shows the searching effect around the hero while he explores.
        /// </summary>
        public void AddTanSuoFadeEff()
        {
            if (selfPawn == null || tanSuoFadeEff != null)
            {
                return;
            }
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(TANSUO_FADE_MODEL_ID);
            if (modelInfo == null)
            {
                return;
            }
            tanSuoFadePath = modelInfo.strFileName;
            ResourceLoad.Load(tanSuoFadePath, OnTanSuoFadeLoaded, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }

        private void OnTanSuoFadeLoaded(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || selfPawn == null || tanSuoFadePath == null)
            {
                return;
            }
            tanSuoFadeEff = UnityEngine.Object.Instantiate(obj) as GameObject;
            if (tanSuoFadeEff != null)
            {
                tanSuoFadeEff.transform.parent = EffectRoot;
                tanSuoFadeEff.transform.position = selfPawn.Postion;
            }
        }

        public void DestoryTanSuoFadeEff()
        {
            if (tanSuoFadeEff != null)
            {
                UnityEngine.Object.Destroy(tanSuoFadeEff);
                tanSuoFadeEff = null;
            }
            if (tanSuoFadePath != null)
            {
                ResourceLoad.UnLoadAssetBundle(tanSuoFadePath, OnTanSuoFadeLoaded);
                tanSuoFadePath = null;
            }
            if (selfPawn != null)
            {
                selfPawn.IsInTanSuo = false;
            }
        }
        #endregion

        #region 心跳与释放
        public void VTick(float deltaTime)
        {
            for (int type = 0; type < actorMap.Count; type++)
            {
                ActorList<Actor> list = actorMap[type];
                // An actor's tick may add or remove actors.
                List<Actor> current = new List<Actor>();
                for (int i = 0; i < list.Count; i++)
                {
                    current.Add(list[i]);
                }
                for (int i = 0; i < current.Count; i++)
                {
                    if (current[i] != null)
                    {
                        current[i].VTick(deltaTime);
                    }
                }
            }
            if (tanSuoFadeEff != null && selfPawn != null)
            {
                tanSuoFadeEff.transform.position = selfPawn.Postion;
            }
        }

        /// <summary>
        /// Releases every actor but the own hero and the interface models (a reconnect into the
        /// same scene; the server sends the others again).
        /// </summary>
        public void VReleaseActors()
        {
            for (int type = 0; type < actorMap.Count; type++)
            {
                if (type == ActorType.PLAYER)
                {
                    continue;
                }
                ActorList<Actor> list = actorMap[type];
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    Actor actor = list[i];
                    if (actor == selfPawn)
                    {
                        continue;
                    }
                    list.RemoveAt(i);
                    if (actor != null)
                    {
                        ReleaseActor(actor, true);
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the scene: every actor is unregistered and released, except the own hero,
        /// whose resources the scene frees itself (RemoveResources).
        /// </summary>
        public void VRelease()
        {
            for (int type = 0; type < actorMap.Count; type++)
            {
                ActorList<Actor> list = actorMap[type];
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    Actor actor = list[i];
                    list.RemoveAt(i);
                    if (actor != null && actor != selfPawn)
                    {
                        ReleaseActor(actor, true);
                    }
                }
            }
            DestoryTanSuoEff();
            DestoryTanSuoFadeEff();
        }
        #endregion
    }
}
