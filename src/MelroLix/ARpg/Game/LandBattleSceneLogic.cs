/*
 * Runs the map scene for a level: it loads a map by ID, spawns the local hero once the level has
 * loaded, wires the hero to a player controller and camera, and tears everything down on release.
 * The constructor publishes the instance both as the static singleton and as TBaseClass.WorldPtr,
 * which AddSelfEvent later uses to spawn the hero through SpawnActor. The load path is
 * EnterLandBattle, then the async level load, then VOnLevelLoaded, then a queued AddSelf command
 * handled by AddSelfEvent, which reports scene entry to the server and schedules ResumeRole.
 * LoadSceneSuccee and m_bAddSelf gate that command so it is queued once per load, and both release
 * paths reset them. Network messages go to two sub-logics before the server-down countdown is
 * answered here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
	//地图场景逻辑模块
	public class LandBattleSceneLogic : TLogicBase,InterfaceWorld
    {
        /// <summary>
        /// Holds the most recently constructed instance; GetInst returns it, so it is null until
        /// the constructor has run once.
        /// </summary>
        static LandBattleSceneLogic instance;

        private GameMode m_iGameMode=null;
        private LandBattleSceneManager m_iLandBattleSceneManager=null;
        /// <summary>
        /// Set true in VOnLevelLoaded and back to false by both release methods; AddSelfEvent
        /// returns early and HeroDataOkfEvent queues nothing while it is false.
        /// </summary>
        bool m_bLoadSceneSuccee = false;
        /// <summary>
        /// Marks that an AddSelf command has already been queued for the current load, so
        /// VOnLevelLoaded and HeroDataOkfEvent together queue at most one; cleared on release.
        /// </summary>
        bool m_bAddSelf = false;
        private PlayerController m_iGamePlayerController = null;
        private DropItemLogic m_DropItemLogic = null;

        public bool LoadSceneSuccee
        {
            get { return m_bLoadSceneSuccee; }
            set { m_bLoadSceneSuccee = value; }
        }
        public PlayerController GamePlayerController
        {
			get{return m_iGamePlayerController;}
			set{m_iGamePlayerController = value;}
		}
		/// <summary>
		/// Created in VInit and registered as a sub-logic; this class ticks it, forwards messages
		/// to it and releases it.
		/// </summary>
		private LandBattleNetLogic m_iNetLogic;
        /// <summary>
        /// Also created in VInit, but here it only receives messages in VHandleMessage and is not
        /// part of VTick.
        /// </summary>
        private OtherNetLogic m_OtherNetLogic;
		public LandBattleNetLogic NetLandLogic
        {
			get{return m_iNetLogic;}
		}
		/// <summary>
		/// Root object of the loaded scene; UnLoadScene detaches and destroys it.
		/// </summary>
		UnityEngine.GameObject m_iSceneObj;
		public UnityEngine.GameObject SceneObj
		{
			get
			{
				return m_iSceneObj;
			}
			set
			{
				m_iSceneObj = value;
			}
		}
		public static LandBattleSceneLogic GetInst()
		{
			return instance;
		}
		public LandBattleSceneLogic(GameMode iGame)
        {
            m_iGameMode = iGame;
            m_iLandBattleSceneManager = LandBattleSceneManager.GetInstance();

            // Makes TBaseClass.WorldPtr.SpawnActor in AddSelfEvent resolve to this class's
            // SpawnActor, as long as nothing else replaces WorldPtr.
            TBaseClass.WorldPtr = this;

			instance = this;
        }
		//加载地图
		//传送打开战场场景
		public void EnterLandBattle(int nMapID)
		{
            // Loads the map's table data; VOnLevelLoaded and ShowGuide read
            // TableManager.curMap.mID after the level finishes loading.
            MelroLix.ARpg.GameInfo.Table.TableManager.LoadMap(nMapID);
			// The flag is true only for map ID 51 and is reset to false for every other map, so it
			// never carries over from a previous map.
			if (nMapID == 51)
			{
				MainWindowManager.GetInstance().isQiuMoFuBen = true;
			}
			else
			{
				MainWindowManager.GetInstance().isQiuMoFuBen = false;
			}
			// The table's filename becomes the scene name that is loaded asynchronously.
			LoadMapScene(ParseSceneSourceName(nMapID));
		}
		void SetCurrCameraFarClipPane()
		{
		}
		string ParseSceneSourceName(int nMapId)
        {
            MelroLix.ARpg.GameInfo.Table.Table_MapInfo tableInfo = MelroLix.ARpg.GameInfo.Table.TableManager.GetMapInfo(nMapId);

            // A map ID with no table entry falls back to a fixed scene name instead of returning
            // null.
            if (tableInfo != null)
            {
                return tableInfo.filename;
            }
            else
            {
				return "xinshoucun";
            }
		}
		void LoadMapScene(string sceneMap)
		{
			// All resources held by LoadRESManager are disposed before the new level starts
			// loading.
			LoadRESManager.GetIns().DisposAll(false);
			
         	SceneLoadManager.SceneLoadMgr.LoadLevelAsync(sceneMap);
		}
        
		
		public override void VInit()
        {
            base.VInit();

            // VInitSubLogic registers this net logic with the base class, unlike m_OtherNetLogic,
            // which only gets VInit.
            m_iNetLogic = new LandBattleNetLogic(this);
            VInitSubLogic(m_iNetLogic);

            m_OtherNetLogic = new OtherNetLogic();
            m_OtherNetLogic.VInit();
		}

		//注册命令
		protected override void VRegisterCommand()
		{
            // These factories back TEngineFactory.CreateCommand; the AddSelf one is what
            // VOnLevelLoaded and HeroDataOkfEvent create and queue.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_SendMoveTo, () => new Send_MovePath());
            TEngineFactory.RegisterCommand(CommandType.eCmdType_AddSelf, () => new AddSelfCommand());		
		}

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        //侦听命令
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();

            // A queued AddSelf command is delivered to AddSelfEvent; SpriteLoadOk triggers
            // HeroDataOkfEvent, the second chance to queue AddSelf when the level loaded before
            // player data was ready.
            CommandManager.GetIns().VAddListener(AddSelfEvent, (uint)CommandType.eCmdType_AddSelf);
            CommandManager.GetIns().VAddListener(HeroDataOkfEvent, (uint)CommandType.eCmdType_SpriteLoadOk);
        }

        //删除侦听
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();

            // Must mirror the two listeners added above, or the handlers would keep firing after
            // release.
            CommandManager.GetIns().VRemoveListener(AddSelfEvent, (uint)CommandType.eCmdType_AddSelf);
            CommandManager.GetIns().VRemoveListener(HeroDataOkfEvent, (uint)CommandType.eCmdType_SpriteLoadOk);
        }
		//心跳
		public override void VTick(float deltaTime)
        {
			// Actors update before controllers, and the net logic last; the null check covers
			// ticks after VRelease has cleared m_iNetLogic.
			ActorsManager.Instance.VTick(deltaTime);
			ControllerManager.Instance.VTick(deltaTime);
            if (m_iNetLogic != null)
            {
                m_iNetLogic.VTick(deltaTime);
            }
		}
        //处理网络事件
        public override bool VHandleMessage(MelroLix.ARpg.Net.CommandSys iMsg)
        {
			// Every non-null message goes to both sub-logics before the local switch, so they see
			// it even when it is also handled here.
			if (NetLandLogic != null && iMsg!=null)
            {
                NetLandLogic.VHandleMessage(iMsg);
            }

            if (m_OtherNetLogic != null && iMsg != null)
            {
                m_OtherNetLogic.VHandleMessage(iMsg);
            }

            if (iMsg != null)
            {
                switch (iMsg.cmd)
                {
                    // The reply carries REQ_SERVER_DOWN_TIME followed by the lTime of the incoming
                    // message, which is cast to Cammand_SeverDownTime; a CMD_SERVER_DOWN message
                    // of any other type would make that cast throw.
                    case (int)MelroLix.ARpg.Net.NetClientCMD.CMD_SERVER_DOWN://服务器发来倒计时消息
                        {
                            MelroLix.ARpg.Net.RequestCommand re = new MelroLix.ARpg.Net.RequestCommand();
                            re.add((int)MelroLix.ARpg.Net.NetClientCMD.REQ_SERVER_DOWN_TIME);
                            re.add(((MelroLix.ARpg.Net.Cammand_SeverDownTime)iMsg).lTime);
                            this.Net.VSendMessage(re);
                            break;
                        }
                }
            }
            // Returns false for every message, including the one answered above.
            return false;
        }
		//释放
		public override void VRelease()
        {
            // Sound is unloaded first because UnLoadSound reads SelfPawn, which UnLoadScene later
            // sets to null.
            UnLoadSound();
            base.VRelease();

            VRemoveCommandRegister();
            VRemoveListenerToICommandManagerPtr();

            ActorsManager.Instance.VRelease();
            MelroLix.ARpg.Game.DropItemLogic.GetInst().VRelease();
            ControllerManager.Instance.VRelease();

            // The controller is released before the reference is dropped; AddSelfEvent builds a
            // new one on the next load.
            if (GamePlayerController != null)
            {
                GamePlayerController.VRelease();
            }
            GamePlayerController = null;

            if (m_iNetLogic != null)
            {
                m_iNetLogic.VRelease();
                m_iNetLogic = null;
            }

            if (m_iLandBattleSceneManager != null)
            {
                m_iLandBattleSceneManager.VRelease();
            }
            AutoFightManager.Instance.IsAutoFight = false;
            Resources.UnloadUnusedAssets();
            UnLoadWindows();
            UnLoadScene();
            // Resetting both gates lets the next VOnLevelLoaded queue AddSelf again.
            m_bAddSelf = false;
            LoadSceneSuccee = false;
		}
		
		/// <summary>
		/// Lighter teardown than VRelease: it releases the drop items, controllers, player
		/// controller, net logic and scene manager, but does not release ActorsManager, close UI
		/// windows or destroy the scene object. Instead it clears event triggers, health bars, free
		/// pooled objects and record data directly.
		/// </summary>
		public void vRelease()
        {
            base.VRelease();

            VRemoveCommandRegister();
            VRemoveListenerToICommandManagerPtr();

            MelroLix.ARpg.Game.DropItemLogic.GetInst().VRelease();
            ControllerManager.Instance.VRelease();

            if (GamePlayerController != null)
            {
                GamePlayerController.VRelease();
            }
            GamePlayerController = null;

            if (m_iNetLogic != null)
            {
                m_iNetLogic.VRelease();
                m_iNetLogic = null;
            }

            if (m_iLandBattleSceneManager != null)
            {
				m_iLandBattleSceneManager.VRelease();
			}
            AutoFightManager.Instance.IsAutoFight = false;
            ResourceLoad.UnloadUnusedAssets(false);
            EventTriggerManager.GetInst().ReleaseAll();

            HealthWindowManager.GetInst().ClearAllHealth();
            GOPool.Instance.UnloadAllFree();
            // Here sound is unloaded last; SelfPawn is still set because this path does not clear
            // it.
            UnLoadSound();
            SendRecordDataManager.GetInst().Clear();
            
            m_bAddSelf = false;
            LoadSceneSuccee = false;
        }
		
		void UnLoadWindows()
		{

            // Triggers, health bars and free pooled objects are cleared before the UI windows are
            // cleaned and closed.
            EventTriggerManager.GetInst().ReleaseAll();

            HealthWindowManager.GetInst().ClearAllHealth();
            GOPool.Instance.UnloadAllFree();

            UIWindowContorl.GetInstance().AllWindowClean();

            // Two more managers are appended to the list from GetSpecialWindowList before
            // CloseAllWindow; afterwards only CreateAndSelectWindowManager is removed from it
            // again.
            List<BaseUIWindowManager> list = UIWindowContorl.GetInstance().GetSpecialWindowList();
            list.Add(LoadingWindowManager.GetInst());
            list.Add(CreateAndSelectWindowManager.GetInstance());
            UIWindowContorl.GetInstance().CloseAllWindow(list);
            list.Remove(CreateAndSelectWindowManager.GetInstance());
        }
		void UnLoadScene()
		{
			// Nothing is unloaded while the level named xuanren_N is loaded; the early return also
			// skips clearing SelfPawn.
			if (Application.loadedLevelName.Equals("xuanren_N")) return;
			ResourceLoad.GetIns().ClearMustAssetDic();
			if (SceneObj != null)
			{
				// Detaching removes the object from its parent's hierarchy at once, while Destroy
				// only takes effect at the end of the frame.
				if (SceneObj.transform.parent != null)
				{
					SceneObj.transform.parent = null;
				}
				GameObject.Destroy(SceneObj);
				SceneObj = null;
			}

			// The self pawn's resources are removed before the reference is cleared.
			ActorsManager.Instance.RemoveResources(ActorsManager.Instance.SelfPawn, true);

            ActorsManager.Instance.SelfPawn = null;

			ResourceLoad.UnloadUnusedAssets(false);
            TActorModule.ClearTempSceneSprite();
		}

        void UnLoadSound()
        {            
            SoundManager.UnLoadSoundRes(WindowSoundSource.MainWindow);

            // SelfPawn or its PawnModule may be null, for example after UnLoadScene, so the sound
            // release is guarded.
            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.PawnModule != null)
            {
                ActorsManager.Instance.SelfPawn.PawnModule.VRealeaseSound();
            }
        }
		
		//场景加载完成后调用
		public override void VOnLevelLoaded()
		{
            base.VOnLevelLoaded();

            // Set before AddSelf is queued, because AddSelfEvent returns early while it is false.
            LoadSceneSuccee = true;
            TMapManager.GetInst().LoadMusic();
            EventTriggerManager.GetInst().ReadTransList(MelroLix.ARpg.GameInfo.Table.TableManager.curMap.mID);
            EventTriggerManager.GetInst().LoadMoveJianTou();
            EventTriggerManager.GetInst().LoadMovie();

            // If player data is not ready yet, queuing is left to HeroDataOkfEvent when
            // SpriteLoadOk arrives.
            if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data != null && !m_bAddSelf)
            {
                m_bAddSelf = true;
                AddSelfCommand _AddSelfCommand = (AddSelfCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_AddSelf);
                CommandManager.GetIns().VQueueCommand(_AddSelfCommand);
            }

            // The guide callback is registered before the main window's Open call.
            MainWindowManager.GetInstance().SetOpenCallBackOfGuide(ShowGuide);


            MainWindowManager.GetInstance().Open();           
            MessageManager.GetInst().Open();          
            HealthWindowManager.GetInst().Open();
            PlayEffectManager.GetInstance().Open();
            WaitWindowManager.GetInstance().Open();
            SystemMessageManager.GetInst().Open();

            // Maps 46 and 5057 each open one extra window on top of the common set.
            if (MelroLix.ARpg.GameInfo.Table.TableManager.curMap.mID == 46)
            {
                WorldBossWindowManager.GetInstance().Open();
            }

            if (MelroLix.ARpg.GameInfo.Table.TableManager.curMap.mID == 5057)
            {
                JiaZuBossWindowManager.GetInstance().Open();
            }

            MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().ShowTanSuoEffect();
			MainWindowManager.GetInstance().LoadQBigSkillEffct();
			// The model is reloaded only when najieModelIsOnShow is set on the main window.
			if (MainWindowManager.GetInstance().najieModelIsOnShow)
			{
				MainWindowManager.GetInstance().LoadNaJieModel();
			}
        }

        void ShowGuide()
        {
            // Both guides need player info and a main line task; if either is missing, the method
            // ends.
            if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst() == null)
            {
                return;
            }

            MelroLix.ARpg.GameInfo.Table.Table_TaskContent tTaskContent = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GetMainLineTask();
            if (tTaskContent == null)
            {
                return;
            }

            // No flag is cleared for this guide, so it depends only on quest 9900 and map 41.
            if (tTaskContent.questId == 9900 && MelroLix.ARpg.GameInfo.Table.TableManager.curMap.mID == 41)
            {

                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.TASK__AUTO_FIND_TARGET, MainWindowManager.GetInstance().GetWindowData().taskAutoFindBgObj, MainWindowManager.GetInstance().OnClickSmallTaskPanel, null, true, 0);
            }

            // needShowGuaJiGuide is cleared before opening, so this guide shows once per setting
            // of the flag on map 29; it opens at the main window panel's depth.
            if (YinDaoWindowManager.GetInstance().needShowGuaJiGuide && MelroLix.ARpg.GameInfo.Table.TableManager.curMap.mID == 29)
            {
                YinDaoWindowManager.GetInstance().needShowGuaJiGuide = false;

                GameObject hookBtn = MainWindowManager.GetInstance().GetWindowData().battleModeOnHookBtnObj;
                int depth = MainWindowManager.GetInstance().GetWindowData().GetComponent<UIPanel>().depth;
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DIE_HOLE__GUA_JI, hookBtn, null, null, false, depth);
            }
        }
		
		
		//地图初始化填充数据
        void  MapInit()
        {
            LandBattleSceneManager.GetInstance().InitLandScene();
        }
		//从给定位置取地图上的值
        int  GetValue(int x ,int z)
        {
            return 1;
        }
		//获取场景比例
		public float  VGetScenceScale()
        {
            return 0;
        }
		
		/// <summary>
		/// Builds or reuses an actor, creates its module with the sprite name from GetActor,
		/// registers it in ActorsManager under Data.Type, then places it. If GetActor returns null,
		/// the first member access throws.
		/// </summary>
		public Actor SpawnActor(System.Type iT, MelroLix.ARpg.GameInfo.SpiritInfo Data, UnityEngine.Vector3 actorPos, UnityEngine.Quaternion actorRotation)
		{
			Actor iActor = GetActor(iT, Data);
			iActor.ActorModule.Create(iActor.SpriteName, Data);
			iActor.ActorId = Data.IndexID;
			iActor.Data = Data;
			ActorsManager.Instance.AddActor(Data.Type, iActor);
			iActor.Postion = actorPos;
			iActor.Rotation = actorRotation;
			return iActor;
		}
		
		private Actor GetActor(System.Type iT, MelroLix.ARpg.GameInfo.SpiritInfo Data)
		{
			// An actor already registered under the same type and IndexID is returned as is, so
			// SpawnActor recreates its module and adds it again instead of making a second actor.
			Actor actor = ActorsManager.Instance.GetActorById(Data.Type, Data.IndexID);
			if (actor == null)
			{
				// Each branch takes a pooled actor of the requested type and names its sprite by
				// kind and ID; for example, HumanPawn with IndexID 1001 gives "Sprite_Hero :
				// 1001". Only HumanPawn is marked IsSelf, and only SimpleActor gets CreateActor
				// rather than CreatePawn. A type not listed here leaves actor null.
				if (iT==typeof(HumanPawn))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.IsSelf = true;
					actor.ActorModule = TEngineFactory.CreatePawn();
					actor.SpriteName = string.Format("Sprite_Hero : {0}", Data.IndexID.ToString());
				}
				else if (iT==typeof(PlayerPawn))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.ActorModule = TEngineFactory.CreatePawn();
					actor.SpriteName = string.Format("Sprite_Player : {0}", Data.IndexID.ToString());
				}
				else if (iT == typeof(NpcPawn))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.ActorModule = TEngineFactory.CreatePawn();
					actor.SpriteName = string.Format("Sprite_Npc : {0}", Data.IndexID.ToString());
				}
				else if (iT == typeof(MonsterPawn))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.ActorModule = TEngineFactory.CreatePawn();
					actor.SpriteName = string.Format("Sprite_Mon : {0}", Data.IndexID.ToString());
				}
				else if (iT == typeof(SimpleActor))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.ActorModule = TEngineFactory.CreateActor();
					actor.SpriteName = string.Format("Sprite_SimpleActor : {0}", Data.IndexID.ToString());
				}
				else if (iT == typeof(CollectPawn))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.ActorModule = TEngineFactory.CreatePawn();
					actor.SpriteName = string.Format("Sprite_Collect : {0}", Data.IndexID.ToString());
				}
				else if (iT == typeof(GearPawn))
				{
					actor = ActorsManager.Instance.GetReUseActor(iT);
					actor.ActorModule = TEngineFactory.CreatePawn();
					actor.SpriteName = string.Format("Sprite_Gear : {0}", Data.IndexID.ToString());
				}
                else if (iT == typeof(SpecialSkillPawn))
                {
                    actor = ActorsManager.Instance.GetReUseActor(iT);
                    actor.ActorModule = TEngineFactory.CreatePawn();
                    actor.SpriteName = string.Format("SpecialSkillPawn : {0}", Data.IndexID.ToString());
                }
			}
			return actor;
		}
		//获取场景摄像机
		public IEngineCamera VGetCamera()
		{
			return null;
		}
		//获取pvp场景服务器ID，没有时返回0
        public int VGetSceneServerID()
		{
			return 0;
		}
		//是否同步好pvp场景服务器信息
        public bool VIsMapTemplateDownloadOk()
		{
            return false;
		}
		//获取消失的玩家角色
        public int VGetSelfAttckActorId()
		{
			return 0;
		}
		//是否正在播放引擎资源
        public bool VIsPlayCinema()
		{
			return false;
		}
        public GameMode VGetMainThread()
        {
            return m_iGameMode;
        }

		void SetFog()
		{
		}
		void SetExits()
		{
		}
		//NPC，monster，主角创建完毕再创建attach
        void HeroDataOkfEvent(IEngineCommandDataPtr cmd)
        {
            // Queues AddSelf only if the level has already loaded and VOnLevelLoaded did not queue
            // it.
            if (LoadSceneSuccee && !m_bAddSelf)
            {
                m_bAddSelf = true;
                AddSelfCommand _AddSelfCommand = (AddSelfCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_AddSelf);
                CommandManager.GetIns().VQueueCommand(_AddSelfCommand);
            }
        }
        //场景加载完成后创建自己
        void AddSelfEvent(IEngineCommandDataPtr cmd)
        {
            // An AddSelf that arrives before the level has loaded is ignored.
            if (!LoadSceneSuccee)
            {
                return;
            }

            // A controller from an earlier AddSelf is released and dropped before a new one is
            // created below.
            if (GamePlayerController != null)
            {
                GamePlayerController.VRelease();
                GamePlayerController =null;
            }

            // The hero is registered in ActorsManager as PAWN_PLAYER although it is spawned as a
            // HumanPawn; the controller later attaches by this same type and ActorId.
            MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Type = (int)ActorType.PAWN_PLAYER;
            // The stored position is offset by half a unit on x and z with height 0, so SelfPos
            // (12, y, 7) becomes (12.5, 0, 7.5); it is then resolved against the ACT_GROUND layer
            // to get the spawn point.
            Vector3 newPos = new Vector3(MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SelfPos.x + 0.5f, 0, MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().SelfPos.z + 0.5f);
            
            newPos = TTools.IsHitSomeThingInSceneByLayerReturnPos(newPos, SceneLayer.ACT_GROUND);

            // Facing comes from the 8-way initDir, converted to an angle and then to a rotation.
            HumanPawn self = (HumanPawn)TBaseClass.WorldPtr.SpawnActor(typeof(HumanPawn), MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data, newPos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.initDir)));
            MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.isSelf = true;      

            self.IsSelf = true;
            // A sitting hero keeps its sit state; otherwise the hero is stood up before the idle
            // action is created.
            if (self.CurrentState.eStateType != Pawn_State_Type.ePawnState_Sit)
            {
                self.Stand(false);
            }
            self.Create((int)HumanActionModel.ACTION_IDLE);
            ActorsManager.Instance.SelfPawn = self;
            // The controller takes the hero's IndexID as its ID, is registered with
            // ControllerManager and attached to the hero by type and actor ID, and only then
            // initialized.
            GamePlayerController = new PlayerController();
            GamePlayerController.ControllerId = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.IndexID;
            ControllerManager.Instance.AddController(GamePlayerController);
            GamePlayerController.Attach(self.Data.Type, self.ActorId);

            GamePlayerController.VInit();

            // The "hero" parameter is what SpriteLoadOverBack checks before copying the shalu
            // value.
            self.SpriteLoadOver(SpriteLoadOverBack, self, "hero");
            self.ControllerId = GamePlayerController.ControllerId;

			//相机
            GameObject cameraObj = EngineExpand.GetChildByName(GamePlayerController.LogicCamera.CameraModule.GetGameObject(), "mainCamera", true);
            // The touch camera is the child named mainCamera under the controller's camera object;
            // pinch zoom changes field of view with a minimum of 15, and the starting field of
            // view is set to 35.
            EasyTouch.SetCamera(cameraObj.camera, false);
            PinchZoomCom com = cameraObj.AddComponent<PinchZoomCom>();
            com.zoomMethod = PinchZoomCom.ZoomMethod.FOV;
            com.minZoomAmount = 15f;
            GamePlayerController.LogicCamera.CameraModule.SetCameraFov(35);

            // A failure while filling the main window is logged through CatchCrash, and the server
            // is still notified below.
            try
            {
                MainWindowManager.GetInstance().SetOpenCallBack(MainWindowManager.GetInstance().initMainui, null);
                MainWindowManager.GetInstance().SetPlayerInfo();
            }
            catch (Exception e)
            {
                //这里主界面出错了，通知服务器一下，因为后面可能会有问题
                CatchCrash.onCatchLog(string.Format("{0} : {1} : {2}", "LandBattleSceneLogic", e.ToString(), e.StackTrace));
            }

            // Runs only after the hero and its controller exist.
            OnServerSceneRegisterRole();
        }
        void CameraZomm(IEngineCamera iCamera)
        {
        }
        //创建主角完后通知服务器
        void OnServerSceneRegisterRole()
        {
            MainWindowManager.GetInstance().CheckFieldFightIsTabLine();

			// Tells the server the scene was entered, then schedules ResumeRole half a second
			// later under the key "ResumeRole".
			MelroLix.ARpg.Net.RequestCommand re = new MelroLix.ARpg.Net.RequestCommand();
			re.add((int)MelroLix.ARpg.Net.NetClientCMD.REQ_SCENE_ENTER_SUCCESS);
			this.Net.VSendMessage(re);

			TDelayInvok.Instance.Invoke("ResumeRole", ResumeRole, 0.5f, null);

            // Instances 4, 22 and 23 open the turn table and hide the small map.
            if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().CurrInstaceId == 4 || MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().CurrInstaceId == 22 || MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().CurrInstaceId == 23)
            {
                TurnTableWindowManager.GetInst().OpenFirst();
                MainWindowManager.GetInstance().showSmallMap(false);
            }

            if (ExitInstanceWindowManager.GetInstance().NeedShow)
            {
                ExitInstanceWindowManager.GetInstance().Open();
            }
		}

		void ResumeRole(object obj, ref bool flag)
		{
			// ResumeRole runs 0.5 s after entry; if the hero is gone by then, it logs an error and
			// does nothing.
			if (ActorsManager.Instance.SelfPawn == null)
			{
				Debug.LogError("回复主角状态出问题了，自己还不存在");
				return;
			}

            // Navigation is unfrozen first; then a hero that is not sitting is set idle.
            ActorsManager.Instance.SelfPawn.fsmSession.UnfrozeNaviSession();
			
			//状态
            if (ActorsManager.Instance.SelfPawn.CurrentState.eStateType != Pawn_State_Type.ePawnState_Sit)
            {
                ActorsManager.Instance.SelfPawn.Idle(true);
            }
			
			//任务
			if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().TransFlyTask != -1)
				MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().AutoCompleteTask();
		}


        void OnCloseLoading(object obj, ref bool flag)
        {
        }


		void SpriteLoadOverBack(Actor actor, object parameter)
		{
			// parameter must be a string; AddSelfEvent passes "hero".
			string name = (string)parameter;
			if (name == "hero")
			{
                actor.Data.Shaluzhi = HealthWindowManager.GetInst().shalu;
			}

			// Every loaded actor gets a health bar, with the parameter string passed as its name.
			HealthWindowManager.GetInst().AddHealthBar(actor, name, new Color(), false);

            // A self actor in ALIVEAUTORELIVE is switched to ALIVE: special state slot 0 is
            // cleared, all windows are shown, and a ReliveUpHealthBar command is queued with the
            // actor cast to Pawn.
            if (actor.Data.isSelf && actor.Data.LifeState == LifeState.ALIVEAUTORELIVE)
            {
                ActorsManager.Instance.SelfPawn.Data.SPRITE_SPECIAL_STATE[0] = false;

                UIWindowContorl.GetInstance().ShowOrHideAllWindow(true, false);

                actor.Data.LifeState = LifeState.ALIVE;

                ReliveUpHealthBar _ReliveUpHealthBar = (ReliveUpHealthBar)TEngineFactory.CreateCommand(CommandType.eCmdType_ReliveUpHealthBar);
                _ReliveUpHealthBar.p = (Pawn)actor;
                CommandManager.GetIns().VQueueCommand(_ReliveUpHealthBar);
            }
		}
    }
}
