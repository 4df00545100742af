/*
 * Routes server messages and engine commands for one game session and drives per-frame updates.
 * Construction registers command factories and listeners. Create must then run to hook scene-load
 * completion and the Net receive handler, and to build the land-battle, player-info and cinema
 * logic objects. Each received message goes to OnPubMessage first, then to the current scene logic
 * if nothing consumed it, and then to the UI net logic. Scene-transfer replies either reuse the
 * loaded scene or load a new map through EnterLandBattleScene. VRelease disconnects and drops the
 * sub-logics so a later Create rebuilds them.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Parameter type of Create; it declares no members.
    /// </summary>
    public interface InterfaceSourceManager
    {

    }

    public class GameMode : TBaseClass, InterfaceMoudle
    {
        /// <summary>
        /// Lookups use Vector3.Equals, so a key matches only when every component is exactly equal.
        /// </summary>
        public Dictionary<Vector3, int> m_mapProfessionCollocationData = new Dictionary<Vector3, int>();
        public delegate void PublicServerCheckFail();
        public event PublicServerCheckFail PublicServerCheckFailEvent;
        public delegate void ServerDisconnect();
        public event ServerDisconnect ServerDisconnectEvent;
        public delegate void ChangeAccountInfo();
        /// <summary>
        /// Seconds summed since the last physics sync in VTick; reset to zero after each sync.
        /// </summary>
        protected float m_fAddtDeltaTime;
        /// <summary>
        /// Both heartbeat counters grow by each frame's delta in HeartBeartProcess and are zeroed
        /// by VRelease.
        /// </summary>
        private double m_dHeartBeatInterval;
        private double m_dHeartBeatIntervalTimeout;
        /// <summary>
        /// Handles messages that OnPubMessage does not claim itself; created in Create and set to
        /// null in VRelease.
        /// </summary>
        private PlayerGameInfoLogic m_aGameInfoLogic;
        /// <summary>
        /// Null until EnterLandBattleScene first calls SetCurrentLogic; scene messages, ticks and
        /// level-loaded calls are skipped while it is null.
        /// </summary>
        private TLogicBase m_iCurrentLogic;
        /// <summary>
        /// The one scene logic this class switches to; both a new map and a same-map reload reuse
        /// this instance.
        /// </summary>
        private LandBattleSceneLogic m_iLandBattleLogic;
        private CinemaPlayer m_iCinemaPlayer;
        public TLogicBase CurrentSceneLogic
        {
            get { return m_iCurrentLogic; }
        }
        public CinemaPlayer CinemaPlayer
        {
            get { return m_iCinemaPlayer; }
        }
        /// <summary>
        /// Built in VInit, so it exists before any message arrives; it sees every non-null message
        /// whether or not another handler consumed it.
        /// </summary>
        private UINetLogic m_UINetLogic;

        /// <summary>
        /// Holds the callback most recently scheduled by OnTransSceneBack; each same-map transfer
        /// replaces it.
        /// </summary>
        private System.Action DelayAction;

        /// <summary>
        /// Subscribes both handlers before VInit runs; the caller must still call Create to attach
        /// the network and scene-load hooks.
        /// </summary>
        public GameMode(PublicServerCheckFail funcPublicServerCheckFail, ServerDisconnect funcServerDisconnect)
        {
            PublicServerCheckFailEvent += funcPublicServerCheckFail;
            ServerDisconnectEvent += funcServerDisconnect;
            VInit();
        }

        /// <summary>
        /// Factories are registered before listeners, so any command type a listener expects can
        /// already be created by TEngineFactory.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
            m_UINetLogic = new UINetLogic();
            m_UINetLogic.InitSubLogicFun();
        }

        /// <summary>
        /// Each entry maps a command type to a factory that builds a new instance on every
        /// CreateCommand call. OnPubMessage and ReciveHeroData cast the created objects to
        /// Net_CommandBase and HeroDataOkCommand, so those two entries must keep returning those
        /// types.
        /// </summary>
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_Net_Common, delegate () { return new Net_CommandBase(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterScene, delegate () { return new EnterSceneCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RefreshMainUISkill, delegate () { return new InitMainUISkill(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RefreshRoleInfo, delegate () { return new InitSpriteAttributeOK(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MovieClipShowHide, delegate () { return new MovieClipShowHide(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RefreshTargetMonsterInfo, delegate () { return new UpdateMonsterInfoCommandData(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_UpdateMainUIInfo, delegate () { return new UpdateMainUIInfoCommandData(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_NewBackPackLoadOK, delegate () { return new NewBackPackLoadOKCommandData(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_NewBackPackItemClick, delegate () { return new NewBackPackItemClickCommandData(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_UpdateSkillPanel, delegate () { return new UpdateSkillInfoPanelInfoCommandData(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RefreshVIPInfo, delegate () { return new InitVipInfoOK(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_IntensifyEquipBack, delegate () { return new UpdateEquipInfoBack(); }); //装备强化成功后刷新显示
            TEngineFactory.RegisterCommand(CommandType.eCmdType_Net_HeroData, delegate () { return new Net_CommandHeroData(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_HeroDataOk, delegate () { return new HeroDataOkCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterSkillButt, delegate () { return new OnClickSkillButtonEvent(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterMainUIFuncationBtn, delegate () { return new OnClickMainUIFunctionBtnEvent(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ReceiveCurrencyInfo, delegate () { return new OnReceiveCurrencyEvent(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_AutoFindRoad, delegate () { return new AutoFindRoad(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_PlayMove, delegate () { return new PlayerMoveCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_Collect_YW, delegate () { return new PlayerCollectYWCommand(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RefreshHealthBar, delegate () { return new RefreshHealthBar(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ReliveUpHealthBar, delegate () { return new ReliveUpHealthBar(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RemoveHealthBar, delegate () { return new RemoverHealthBar(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_RemoveQiPaoControl, delegate () { return new RemoveQPControl(); });
        }

        /// <summary>
        /// Net_Common commands queued by OnPubMessage return here through NetCommonCommand, after
        /// the receive callback has finished.
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(NetCommonCommand, (uint)CommandType.eCmdType_Net_Common);
            CommandManager.GetIns().VAddListener(EnterLandBattle, (uint)CommandType.eCmdType_EnterLandBattle);
        }

        /// <summary>
        /// Unwraps the CommandSys that OnPubMessage stored with SetCommandSys. Only the
        /// scene-register reply acts: it closes the create/select window if it is open, then asks
        /// the server for the role's scene info. Heartbeat and change-line-OK messages do nothing
        /// here.
        /// </summary>
        private void NetCommonCommand(IEngineCommandDataPtr iData)
        {
            Net_CommandBase cmd = (Net_CommandBase)iData;
            switch (cmd.GetCommandSys().cmd)
            {
                case Command_Get_HeartBeat.CommandID:
                    break;
                case Converter_SceneRegisterReceiveFinish.CommandID:        //收到SceneRegister回应
                    if (CreateAndSelectWindowManager.GetInstance().IsOpen)
                    {
                        CreateAndSelectWindowManager.GetInstance().Close();
                    }
                    SendRoleSceneinfo();            //初始化游戏界面
                    break;
            }
        }

        private void EnterLandBattle(IEngineCommandDataPtr cmd)
        {
            // The listener's data must be an EnterSceneCommand; another type throws
            // InvalidCastException.
            EnterSceneCommand data = (EnterSceneCommand)cmd;
            EnterLandBattleScene(data.nSceneID);
        }

        /// <summary>
        /// Replaces the whole hero data and then overwrites its position from SelfPos, so the local
        /// position wins over the server's. X maps to PositionX and Z to PositionY, truncated
        /// toward zero: SelfPos (123.7, 0, 45.2) gives 123 and 45. HeroDataOk is queued last, so
        /// its listeners read the finished data.
        /// </summary>
        private void ReciveHeroData(CommandSys iMsg)
        {
            Command_GetHeroData data = (Command_GetHeroData)iMsg;
            PlayerGameInfo.GetInst().Data = data.Data;
            PlayerGameInfo.GetInst().Data.PositionX = (short)PlayerGameInfo.GetInst().SelfPos.x;
            PlayerGameInfo.GetInst().Data.PositionY = (short)PlayerGameInfo.GetInst().SelfPos.z;
            HeroDataOkCommand cmd = (HeroDataOkCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_HeroDataOk);
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        private void OnChangeLineBack(CommandSys cmd)       //切线返回
        {
            Command_ChangeLineBack data = (Command_ChangeLineBack)cmd;
            // Any result other than Success or Failed is ignored.
            switch (data.success)
            {
                case GameConst.Success:
                    // Only a success updates the stored line; the map window's line UI is
                    // refreshed only while that window is open.
                    ServerLineManager.GetInstance().serverLine = data.targetLineId;
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("切线成功"));
                    if (MapWindowManager.GetInstance().IsOpen)
                    {
                        MapWindowManager.GetInstance().InitMapServerLineUIState();
                    }
                    // On a field-fight line the SLG map is initialised even when the main window
                    // is closed. Only the button toggle depends on the window being open.
                    if (ServerLineManager.GetInstance().IsFieldFightLine())
                    {
                        if (MainWindowManager.GetInstance().IsOpen)
                        {
                            MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[(int)GameConst.CurArea.FIELD_FIGHT].SetActive(true);
                        }
                        MainWindowManager.GetInstance().InitSlgMap();
                    }
                    else
                    {
                        if (MainWindowManager.GetInstance().IsOpen)
                        {
                            MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[(int)GameConst.CurArea.FIELD_FIGHT].SetActive(false);
                            MainWindowManager.GetInstance().DisplayFieldFightCollectBtn(false);
                        }
                    }
                    break;
                case GameConst.Failed:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("切线失败"));
                    break;
            }
        }

        /// <summary>
        /// Only the field-fight check shows a prompt. The confirm window calls SendSecChangeLine
        /// with the player's choice. The scene check does nothing.
        /// </summary>
        private void OnSecondConfirmSceneAndLine(CommandSys iMsg)       //二次确认场景和切线
        {
            Command_SecondConfirm data = (Command_SecondConfirm)iMsg;
            switch (data.checkType)
            {
                case Command_SecondConfirm.FieldFightSecondConfirm:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("切线的二次确认") + data.msgInfo);
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("切线"),
                        data.msgInfo.ToString(),
                        SendSecChangeLine);      //切线
                    break;
                case Command_SecondConfirm.SceneSecondConfirm:
                    break;
            }
        }

        /// <summary>
        /// Runs as the confirm-window callback. A false state sends nothing. A true state queues a
        /// field-battle change-line command to cachedServerLine, so that value must already be set
        /// before the prompt appears.
        /// </summary>
        public void SendSecChangeLine(bool state, object data)          //二次确认切线
        {
            if (state)
            {
                OnChangeLine changeCmd = (OnChangeLine)TEngineFactory.CreateCommand(CommandType.eCmdType_ChangeLine);
                changeCmd.lineId = ServerLineManager.GetInstance().cachedServerLine;
                changeCmd.fieldWarInfo = Command_ChangeLine.FIELDBATTLE;
                CommandManager.GetIns().VQueueCommand(changeCmd);
            }
        }

        /// <summary>
        /// CurMapId is updated before anything else. A different map stores the target in
        /// NetWorkMessageResp and SelfPos and then picks one of two paths. A standing pawn whose
        /// old and new maps share a non-empty file name is moved inside the loaded scene. A sitting
        /// or missing pawn, or a different file, gets a full scene load. The same map re-registers
        /// and teleports, unless a line change is pending.
        /// </summary>
        private void OnTransSceneBack(CommandSys cmd)           //传送返回
        {
            Command_ServerTransSceneBack data = (Command_ServerTransSceneBack)cmd;
            PlayerGameInfo.GetInst().Data.CurMapId = data.mapid;
            if (TableManager.curMap.mID != data.mapid)
            {
                PlayerGameInfo.GetInst().CurrEnterScene = false;
                NetWorkMessageResp.GetInst().sceneId = data.mapid;
                NetWorkMessageResp.GetInst().positionX = data.posx;
                NetWorkMessageResp.GetInst().positionY = data.posy;
                // Server X/Y become world X/Z with height 0, matching how ReciveHeroData reads
                // position back.
                PlayerGameInfo.GetInst().SelfPos = new Vector3((float)data.posx, 0, (float)data.posy);
                HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                if (selfPawn != null && selfPawn.CurrentState.eStateType != Pawn_State_Type.ePawnState_Sit)
                {
                    // Movement is stopped before either path, so an active move does not continue
                    // into the transfer.
                    selfPawn.Idle(false);       // 把触发的移动停掉
                    string sTransMapFileName = TableManager.GetMapInfo(data.mapid).filename;
                    string sOldMapFileName = TableManager.curMap.filename;
                    // Both file names must be non-null and non-empty and equal. For example, two
                    // map ids that share one file take the in-scene path and skip the loading
                    // screen.
                    if (sTransMapFileName != null && sOldMapFileName != null && !string.Empty.Equals(sTransMapFileName) && !string.Empty.Equals(sOldMapFileName) &&
                        sTransMapFileName.Equals(sOldMapFileName))
                    {
                        if (ExitInstanceWindowManager.GetInstance().IsOpen)
                        {
                            ExitInstanceWindowManager.GetInstance().Close();
                        }
                        // The pawn is teleported first, then the land-battle logic is
                        // reinitialised for the new map id and the role is re-registered. The
                        // return skips the full load below.
                        selfPawn.TransportInSameMap(data.posx, data.posy);
                        EnterInSameScene(data.mapid);
                        ServerRigisterRole();
                        return;
                    }
                    else
                    {
                        // On the full-load path the current target is cleared and navigation is
                        // paused, so neither carries into the new scene.
                        selfPawn.ClearHumanSeleteActor();
                        selfPawn.PauseExeNaviSession();
                    }
                }
                // The load starts before the NPC dialog closes and the main UI hides; the main UI
                // stays hidden until other code shows it again.
                EnterLandBattleScene(data.mapid);
                DiaNpcWindowManager.GetInstance().Close();
                MainWindowManager.GetInstance().ShowAndHide(false);     // 切场景的时候临时隐藏一下主界面
            }
            else
            {
                // Same map id: the server registration is refreshed before the position changes.
                ServerRigisterRole();
                if (!MapWindowManager.GetInstance().IsChangingLine)
                {
                    HumanPawn playerHuman = ActorsManager.Instance.SelfPawn;
                    if (playerHuman != null)
                    {
                        playerHuman.TransportInSameMap(data.posx, data.posy);
                    }
                }
                else
                {
                    // A transfer that ends a line change only clears the flag. It does not
                    // teleport or schedule task completion, and the next same-map transfer behaves
                    // normally.
                    MapWindowManager.GetInstance().IsChangingLine = false;
                    return;
                }

                //延时半秒去自动完成任务
                DelayAction = () =>
                {
                    PlayerGameInfo.GetInst().AutoCompleteTask();
                };
                // Runs AutoCompleteTask after 0.5, the half-second delay noted above.
                ZLib.Tick.AddDelayCallback(DelayAction, 0.5f);
            }
        }

        /// <summary>
        /// The reply, SceneRegisterReceiveFinish, comes back through OnPubMessage and
        /// NetCommonCommand, which then sends SendRoleSceneinfo. Registering therefore also
        /// refreshes the role's scene info.
        /// </summary>
        public void ServerRigisterRole()
        {
            RequestCommand CmdReq = new RequestCommand();
            CmdReq.add(Converter_SceneRegister.CommandID);
            Net.VSendMessage(CmdReq);
        }

        /// <summary>
        /// Reloads the map without a scene load. The land-battle logic is released, the current
        /// logic's sprite events are stopped, and the land-battle logic is re-initialised. The map
        /// tables load, VOnLevelLoaded is called directly, and curMap is set. m_iCurrentLogic must
        /// be non-null here, or a NullReferenceException is thrown.
        /// </summary>
        private void EnterInSameScene(int nMapID)
        {
            m_iLandBattleLogic.vRelease();
            m_iCurrentLogic.VStopAllSpriteEvent(true);
            m_iCurrentLogic = m_iLandBattleLogic;
            m_iCurrentLogic.VInit();
            TableManager.LoadMap(nMapID);
            m_iCurrentLogic.VOnLevelLoaded();
            Table_MapInfo mapInfo = TableManager.GetMapInfo(nMapID);
            TableManager.curMap = mapInfo;
            LandBattleSceneManager.GetInstance().InitLandScene();
        }

        /// <summary>
        /// The left notice is closed first so it does not stay open behind the revive window. The
        /// "as" cast gives null for any other message type, and reading its fields would then
        /// throw.
        /// </summary>
        private void showReliveWinodw(Command_InitRevive cmd)
        {
            if (LeftNoticeWindowManager.GetInst().IsOpen)
            {
                LeftNoticeWindowManager.GetInst().Close();
            }
            ReliveWindowManager.GetInstance.show(cmd.killerName, cmd.modelId, cmd.needNum, cmd.ReviveType, cmd.ReviveTime);
        }

        private void ReciveHeartBeatData(CommandSys iMsg) { }

        /// <summary>
        /// Builds a direction-type move command that starts at the pawn's X/Z. It is queued only
        /// when the self pawn exists; otherwise the created command is dropped.
        /// </summary>
        private void PlayerMoveFromInput(IEngineCommandDataPtr cmd)
        {
            Send_MovePath pMoveData = (Send_MovePath)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMoveTo);
            pMoveData.moveType = ENUM_SPRITE_MOVETYPE.MOVETYPE_DIRECTION;

            HumanPawn playerHuman = ActorsManager.Instance.SelfPawn;
            if (playerHuman != null)
            {
                pMoveData.vStart = new Vector2(playerHuman.Postion.x, playerHuman.Postion.z);
                CommandManager.GetIns().VQueueCommand(pMoveData);
            }
        }

        /// <summary>
        /// Must follow construction. It hooks scene-load completion and message receipt, and reuses
        /// each sub-logic if it already exists or creates it after VRelease nulled it. Net is
        /// handed to the land-battle and cinema logic before they run. Finally it publishes this
        /// instance through TGameState. It always returns true.
        /// </summary>
        public bool Create(InterfaceSourceManager m_iSourceManager)
        {
            SceneLoadManager.SceneLoadMgr.SetCallBackFininshLoadEvent(OnSceneLoadFinish);
            Net.SetHandleMessage(NetHandleRecvMessage);
            if (m_iLandBattleLogic == null)
                m_iLandBattleLogic = new LandBattleSceneLogic(this);
            InitLandBattleLogic(m_iLandBattleLogic);

            if (m_aGameInfoLogic == null)
                m_aGameInfoLogic = new PlayerGameInfoLogic(this);
            m_aGameInfoLogic.VInit();

            if (m_iCinemaPlayer == null)
                m_iCinemaPlayer = new CinemaPlayer(this);
            InitSceneCinemaLogic(m_iCinemaPlayer);
            m_iCinemaPlayer.VInit();

            TGameState.GetInst().GameMode = this;
            return true;
        }

        private void EnterScene(int Sn)
        {
        }

        /// <summary>
        /// Called by SceneLoadManager when a load finishes; without a current logic nothing
        /// happens.
        /// </summary>
        private void OnSceneLoadFinish()
        {
            if (m_iCurrentLogic != null)
                m_iCurrentLogic.VOnLevelLoaded();
        }

        private void NetHandleConnected()
        {
        }

        /// <summary>
        /// A message consumed by OnPubMessage (true) skips the scene logic, but the UI net logic
        /// receives every non-null message in any case.
        /// </summary>
        private void NetHandleRecvMessage(CommandSys msg)
        {
            if (msg == null) return;

            if (!OnPubMessage(msg))
                OnSceneMessage(msg);

            if (m_UINetLogic != null)
            {
                m_UINetLogic.VHandleMessage(msg);
            }
        }

        private void NetHandleDisconnect()
        {
            // VRelease disconnects and drops the sub-logics before subscribers are told, so
            // handlers see the released state.
            VRelease();
            if (ServerDisconnectEvent != null)
            {
                ServerDisconnectEvent.Invoke();
            }
        }

        /// <summary>
        /// Gives the sub-logic this mode's Net instance so it sends and receives on the same
        /// connection.
        /// </summary>
        private void InitSceneCinemaLogic(TBaseClass iLogic)
        {
            iLogic.SetNet(Net);
        }

        private void InitLandBattleLogic(LandBattleSceneLogic iLogic)
        {
            iLogic.SetNet(Net);
        }

        private void UpdateTemplateFileFromWeb()
        {
        }

        private void UpdateTemplateString()
        {
        }

        /// <summary>
        /// Disconnects first, then releases and nulls each sub-logic so Create can rebuild them,
        /// and zeroes the heartbeat counters. The current-logic reference is left unchanged.
        /// </summary>
        public override void VRelease()
        {
            Net.VDisconnect();

            if (m_iLandBattleLogic != null)
            {
                m_iLandBattleLogic.VRelease();
                m_iLandBattleLogic = null;
            }
            if (m_iCinemaPlayer != null)
            {
                m_iCinemaPlayer.VRelease();
                m_iCinemaPlayer = null;
            }
            if (m_aGameInfoLogic != null)
            {
                m_aGameInfoLogic.VRelease();
                m_aGameInfoLogic = null;
            }

            m_dHeartBeatInterval = 0;
            m_dHeartBeatIntervalTimeout = 0;
        }

        /// <summary>
        /// Returns false when no scene logic is active; otherwise returns the logic's own result.
        /// </summary>
        private bool OnSceneMessage(CommandSys iMsg)
        {
            if (iMsg == null || m_iCurrentLogic == null) return false;
            return m_iCurrentLogic.VHandleMessage(iMsg);
        }

        public void VOnApplicationPause()
        {
        }

        /// <summary>
        /// Same forwarding as OnSceneLoadFinish, for callers outside the scene-load callback.
        /// </summary>
        public void VOnLevelLoaded()
        {
            if (m_iCurrentLogic != null)
                m_iCurrentLogic.VOnLevelLoaded();
        }

        /// <summary>
        /// Order per frame: heartbeat counters, then the timeout check, which returns early after
        /// signalling disconnect. Next come auto-fight, scene loading, the current logic and the
        /// physics sync, then the object pool and finally Net.
        /// </summary>
        public override void VTick(float deltaTime)
        {
            HeartBeartProcess(deltaTime);

            if (IsHeartBeatTimeout())
            {
                DoServerDisconnect();
                return;
            }

            AutoFightManager.Instance.VTick(deltaTime);

            SceneLoadManager.SceneLoadMgr.VTick(deltaTime);

            if (m_iCurrentLogic != null)
            {
                m_iCurrentLogic.VTick(deltaTime);

                // Time is accumulated only while a current logic exists, so the first sync after a
                // switch carries only the frames since then.
                m_fAddtDeltaTime += deltaTime;
                // Sync runs on frames whose count is a multiple of four and passes the summed
                // time. At about 0.0167 s per frame that is about 0.067 s per sync.
                if (Time.frameCount % 4 == 0)
                {
                    //按照固定帧率进行物理位移同步
                    m_iCurrentLogic.VPostPhysSyncTick(m_fAddtDeltaTime);
                    m_fAddtDeltaTime = 0;
                }
            }
            GOPool.Instance.VTick(deltaTime);
            if (Net != null)
                Net.VTick(2000);
        }

        private bool IsHeartBeatTimeout()
        {
            return false;
        }

        /// <summary>
        /// Each counter grows by the frame delta in seconds, widened from float to double.
        /// </summary>
        private void HeartBeartProcess(double dInterval)
        {
            m_dHeartBeatInterval += dInterval;
            m_dHeartBeatIntervalTimeout += dInterval;
        }

        private TLogicBase GetCurrentLogic()
        { return m_iCurrentLogic; }

        /// <summary>
        /// The old logic is released before its sprite events are stopped. When the same instance
        /// is passed, as EnterLandBattleScene does, it is released and re-initialised in place. A
        /// null argument throws at VInit.
        /// </summary>
        private void SetCurrentLogic(TLogicBase logic)
        {
            if (m_iCurrentLogic != null)
            {
                m_iCurrentLogic.VRelease();
                m_iCurrentLogic.VStopAllSpriteEvent(true);
            }
            m_iCurrentLogic = logic;
            m_iCurrentLogic.VInit();
        }

        private void SendHeartBeatMsg()
        {
        }

        /// <summary>
        /// Returns true when a message is consumed here. Change-line-OK and scene-register replies
        /// are wrapped and queued, so NetCommonCommand handles them later through CommandManager.
        /// Other listed ids are handled at once. Any other id goes to the player-info logic, and
        /// its result decides whether scene logic also sees it. Without that logic the result is
        /// false.
        /// </summary>
        private bool OnPubMessage(CommandSys iMsg)
        {
            if (iMsg.cmd == Command_Net_Common_Request_ChangeLineOK.CommandID)
            {
            }
            switch (iMsg.cmd)
            {
                case Command_Net_Common_Request_ChangeLineOK.CommandID:
                case Converter_SceneRegisterReceiveFinish.CommandID:
                    Net_CommandBase CmdData = (Net_CommandBase)TEngineFactory.CreateCommand(CommandType.eCmdType_Net_Common);
                    CmdData.SetCommandSys(iMsg);
                    CommandManager.GetIns().VQueueCommand(CmdData);
                    return true;
                case Command_GetHeroData.CommandID:
                    ReciveHeroData(iMsg);
                    return true;
                case Command_ServerTransSceneBack.CommandID:
                    OnTransSceneBack(iMsg);
                    return true;
                case Command_InitRevive.CommandID:
                    showReliveWinodw(iMsg as Command_InitRevive);
                    return true;
                case Command_ChangeLineBack.CommandID:
                    OnChangeLineBack(iMsg);
                    return true;
                case Command_SecondConfirm.CommandID:
                    OnSecondConfirmSceneAndLine(iMsg);
                    return true;
                default:
                    if (m_aGameInfoLogic != null)
                        return m_aGameInfoLogic.VHandleMessage(iMsg);
                    break;
            }
            return false;
        }

        private void ClientConfig(CommandSys iMsg)
        {
        }

        private void ReciveAcctAttribute(CommandSys iMsg)
        {
        }

        private void SendClientConfig()
        {
        }

        private void OnPublicCheckFailEvent()
        {
            // Raised only when at least one subscriber exists.
            if (PublicServerCheckFailEvent != null)
                PublicServerCheckFailEvent();
        }

        private void OnServerDisconnectEvent()
        {
            if (ServerDisconnectEvent != null)
                ServerDisconnectEvent();
        }

        /// <summary>
        /// Unlike NetHandleDisconnect, this does not call VRelease. It only notifies subscribers,
        /// and only when Net exists.
        /// </summary>
        private void DoServerDisconnect()
        {
            if (Net != null)
                OnServerDisconnectEvent();
        }

        /// <summary>
        /// Persistent resources are preloaded before the logic switch. The loading window is opened
        /// only if it is closed, and its text is set either way. The map entry then starts on the
        /// fresh logic, and temporary scene sprites are cleared last.
        /// </summary>
        private void EnterLandBattleScene(int nMapID)
        {
            LoadRESManager.GetIns().PerloadResAlwaysInMemory();
            SetCurrentLogic(m_iLandBattleLogic);
            if (!LoadingWindowManager.GetInst().IsOpen)
            {
                LoadingWindowManager.GetInst().Open();
            }
            LoadingWindowManager.GetInst().SetText(StringUtil.GetText("守门斗者正在验证您的斗气等级，请稍候"));
            m_iLandBattleLogic.EnterLandBattle(nMapID);
            TActorModule.ClearTempSceneSprite();
        }

        public string GetClientString(int nStringID)
        {
            return null;
        }

        private string GetServerString(int nStringID)
        {
            return null;
        }

        private void RecivePlayCinema(CommandSys iMsg)
        {
        }

        private void StartPlayCinema(int nRpgSN, int nCanSkip, bool bInitRpgAni)
        {
        }

        private void SendCinemaIsOver(int nRPGSN)
        {
        }

        private void SendClientStamp(int TimeStamp)
        {
        }

        private void ReciveCinemaIsOver(CommandSys iMsg)
        {
        }

        private void StopAllPawnEvent(bool isStop)
        {
        }

        private bool IsCinemaPlaying()
        {
            return false;
        }

        #region 向服务器发送玩家当前所在的场景
        /// <summary>
        /// Sent after the scene-register reply arrives in NetCommonCommand; the request carries
        /// only the role-scene-info id.
        /// </summary>
        private void SendRoleSceneinfo()
        {
            RequestCommand CmdReq = new RequestCommand();
            CmdReq.add(Command_Get_RoleSceneinfo.CommandID);
            Net.VSendMessage(CmdReq);
        }
        #endregion
    }
}
