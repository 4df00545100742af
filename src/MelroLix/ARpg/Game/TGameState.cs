/*
 * Holds the client's game-state singleton and runs the heartbeat and automatic reconnect logic.
 * Each VHeartBeat call either sends a timed heartbeat and checks for a missing reply, watches how
 * long the socket has been disconnected, or retries on the reconnect timer, and the last two paths
 * lead to Reconnect. Reconnect counts attempts, tears down session UI and connects again; the
 * server's verdict comes back through ReconnectBack, which dispatches to success, failure, error
 * or another-login handling. Failure and another-login share teardown through
 * UnLoadReconnectResources and ClearData. VInit registers the socket-close command and a listener
 * for 118 that VRelease removes.
 */
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Config;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public class TGameState : TBaseClass
    {
        private static TGameState instance;
        //游戏状态
        private ENUM_TGAMESTATE currGameState = ENUM_TGAMESTATE.GAMESTATE_NV;
        //登录模式
        private GameMode m_iMode;
        //从选择角色退回之时的断开连接
        private bool m_bSelectRoleDisconnect;
        //游戏线程
        private GameThread m_aGameThread;
        //正在重新连接
        private bool m_iReconnectServer;
        //可以发送心跳消息
        private bool m_iCanSendHeardBeat = false;
        //心跳消息计时器
        private SafeTimer heartBeatTime = new SafeTimer(30,true);
        //是否收到心跳返回消息
        private SafeTimer receiveTime = new SafeTimer(5,true);
        //连接不上服务器计时器
        private SafeTimer socketNotConnectTime;
        //重新连接计时器
        private SafeTimer m_iReconnectTime;
        //重新连接计数器
        private int m_iReconnectCount;

         public static TGameState GetInst()
         {
             if (instance == null)
             {
                 // VInit runs right after construction, so the command and the listener are set up
                 // once, on first access.
                 instance = new TGameState();
                 instance.VInit();
             }

             return instance;
         }

         /// <summary>
         /// 初始化函数
         /// </summary>
         public override void VInit()
         {
             base.VInit();
             //注册命令
             VRegisterCommand();
             //添加监听V
             VAddListenerToICommandManagerPtr();
         }


         /// <summary>
         /// 注册命令
         /// </summary>
         protected override void VRegisterCommand()
         {
             base.VRegisterCommand();
             //!关闭连接
             CommandCreater creater = delegate()
             {
                 return new Net_CommandSocketClose();
             };
             // Maps eCmdType_Socket_Close to a factory that builds a new Net_CommandSocketClose
             // each time the engine creates that command.
             TEngineFactory.RegisterCommand(CommandType.eCmdType_Socket_Close, creater);
         }

         protected override void VAddListenerToICommandManagerPtr()
         {
             // Besides the base listeners, ReconnectFailure is registered for 118, so that command
             // runs the same teardown as a failed reconnect.
             base.VAddListenerToICommandManagerPtr();
             //处理重联
             CommandManager.GetIns().VAddListener(ReconnectFailure, 118);
         }

         protected override void VRemoveListenerToICommandManagerPtr()
         {
             base.VRemoveListenerToICommandManagerPtr();
             // Must match the registration above, with the same delegate and 118, for the listener
             // to be removed.
             CommandManager.GetIns().VRemoveListener(ReconnectFailure, 118);
         }

         /// <summary>
         /// 释放数据
         /// </summary>
         public override void VRelease()
         {
             base.VRelease();
             VRemoveListenerToICommandManagerPtr();
         }

        /// <summary>
        /// 当前游戏状态
        /// </summary>
         public ENUM_TGAMESTATE CurrGameState
         {
             get { return currGameState; }
             set
             {
                 if (currGameState != value)
                 {
                     currGameState = value;
                 }
             }
         }

         /// <summary>
         /// 游戏模式
         /// </summary>
         public GameMode GameMode
         {
             get { return m_iMode; }
             set { m_iMode = value; }
         }

         /// <summary>
         /// 从选择角色界面返回时连接断开
         /// </summary>
         public bool SelectRoleDisconnect
         {
             get { return m_bSelectRoleDisconnect; }
             set { m_bSelectRoleDisconnect = value; }
         }

         /// <summary>
         /// 判断是否为当前状态
         /// </summary>
         /// <param name="state"></param>
         /// <returns></returns>
         public bool IsCurrGameState(ENUM_TGAMESTATE state)
         {
             return CurrGameState == state;
         }

         /// <summary>
         /// 设置游戏状态
         /// </summary>
         /// <param name="state"></param>
         public void SetGameState(ENUM_TGAMESTATE state)
         {
             CurrGameState = state;
         }

         /// <summary>
         /// 重置游戏状态
         /// </summary>
         public void ResetGameState()
         {
             CurrGameState = ENUM_TGAMESTATE.GAMESTATE_NV;
         }

         /// <summary>
         /// 清除数据
         /// </summary>
         public void ClearData()
         {
             // Runs in order through platform logout, UI teardown, scene release, pawn reset, then
             // player, network and voice data; after this, PlayerGameInfo's Data is null.
             PlatformManager.instance.CurrPlatform.SetLogOutState();
             DouHunWindowManager.GetInst().EndAutoPracticeOrBreach();
             //清楚所有打开的窗口
             UIWindowContorl.GetInstance().UnLoadAllWindow();
             //清除切磋相关取消按钮
             BattleModeManager.OnPKModelChange = null;

             LandBattleSceneLogic logic = LandBattleSceneLogic.GetInst();
             // GetInst can return null here, so the scene logic is released only when it exists.
             if (logic != null)
             {
                 logic.VRelease();
             }
             ActorsManager pawnManager = ActorsManager.Instance;
             // The local pawn is set to standing, and if a self pawn exists it is dismounted both
             // on the pawn and in the mount panel, so the two agree.
             pawnManager.eStateType = Pawn_State_Type.ePawnState_Stand;
             if (pawnManager.SelfPawn != null)
             {
                 pawnManager.SelfPawn.HeroRidingState = false;//上马的状态要更换为没有上马
                 MountWindowManager.GetInstance().PlayerRidMount = false;//设置这个面板的状态
             }
             PlayerGameInfo.GetInst().ClearAllTemp();
             PlayerGameInfo.GetInst().Data = null;
             NetStatMonitor.GetInst().Clear();
             MelroLix.ARpg.Game.ChatVoiceManager.GetInst().CleanAudioData();
         }

         /// <summary>
         /// 游戏线程
         /// </summary>
         public GameThread GameThread
         {
             get { return m_aGameThread; }
         }

         public void SetGameThread(GameThread thread)
         {
             m_aGameThread = thread;
         }

         public void ResetGameLoginModel()
         {
             // Requires an earlier SetGameThread call, since m_aGameThread is only assigned there.
             m_aGameThread.ResetLoginMoudle();
         }

         public void StopHeartBeat()
         {
             // Only touches receiveTime; heartBeatTime and CanSendHeardBeat stay as they are.
             receiveTime.SetTimeOK();
         }

         public void DisConnect()
         {
             CTcpSocket.GetInst().CloseConnect();
         }

         public bool ReconnectServer
         {
             get { return m_iReconnectServer; }
             set { m_iReconnectServer = value; }
         }

         public bool CanSendHeardBeat
         {
             get { return m_iCanSendHeardBeat; }
             set
             {
                 m_iCanSendHeardBeat = value;
                 // Turning heartbeats on restarts the send interval and stops the reply timer, so
                 // the next wait begins at the next send; turning them off leaves both timers
                 // alone.
                 if(m_iCanSendHeardBeat)
                 {
                     heartBeatTime.Reset();
                     receiveTime.Stop();
                 }
             }
         }

         /// <summary>
         /// Each call that gets past the checks increments ReconnectCount. Starting from 0, calls
         /// one to six each show the connecting window and connect, taking the count from 0 up to
         /// 6, and the seventh call finds 6 and gives up.
         /// </summary>
         private void Reconnect()
         {
             NetStatMonitor.GetInst().Clear();
             // While the loading window is open, no reconnect is tried: the session is torn down
             // through ReconnectFailure and a disconnect message is shown.
             if (LoadingWindowManager.GetInst().IsOpen)//进入游戏后，才重连
             {
                 ReconnectFailure(null);

                 //断开连接
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("与服务器断开连接！"), false, true);
                return;
             }
             //重连超时
             if (ReconnectCount >= 6)
             {
                 // Giving up: heartbeats and the retry timer are stopped, the pawn and its mount
                 // are set to unmounted, and the reconnect window is shown again through
                 // ShowAgain; ResetReconnect restarts the count.
                 CanSendHeardBeat = false;
                 m_iReconnectTime.Stop();

                 ActorsManager pawnManager = ActorsManager.Instance;
                 if (pawnManager.SelfPawn != null)
                 {
                     pawnManager.SelfPawn.HeroRidingState = false;//上马的状态要更换为没有上马
                     MountWindowManager.GetInstance().PlayerRidMount = false;//设置这个面板的状态
                     //把主角马也设置为没有上马的状态 
                     if (pawnManager.SelfPawn.PawnModule != null)
                         pawnManager.SelfPawn.PawnModule.SetMountState(-1);
                 }

                 ReconnectServerWindowManager.GetInst().ShowAgain(null);
                 return;
             }
             //显示“正在连接中”界面
             ReconnectServerWindowManager.GetInst().ShowReconnection(null);

             ReconnectCount++;

             // Created on the first attempt; until then VHeartBeat's retry branch does nothing,
             // because it checks for null.
             if (m_iReconnectTime == null)
             {
                 m_iReconnectTime = new SafeTimer(5, true);
             }

             //重置计时器
             m_iReconnectTime.Reset();
             // Dropping the old not-connected timer makes VHeartBeat start a new one if the new
             // socket is not connected either.
             socketNotConnectTime = null;
             //卸载资源
             UnLoadResources();
             // Heartbeats stay off until ReconnectBack turns them on again.
             CanSendHeardBeat = false;
             ReconnectServer = true;
             // Resets the game thread's login module before connecting, so SetGameThread must
             // already have been called.
             ResetGameLoginModel();
             //重新发起连接
             Net.VConnect(MelroLix.ARpg.Config.ConstantConfig.STR_SERVER_ADDR, MelroLix.ARpg.Config.ConstantConfig.STR_SERVER_PORT);
         }

         /// <summary>
         /// 卸载资源
         /// </summary>
         private void UnLoadResources()
         {
             // Reconnect sets ReconnectServer to true only after calling this, so the team is
             // broken only while the flag is still false: on the first attempt after a failure
             // cleared it, but not on later attempts in the same run.
             if (!ReconnectServer) //不是断线重连
             {
                 TeamManager.GetInstance().DuanXianBreakTeam();
             }
             //关闭头像面板
             PhotoTaskWindowManager.GetInstance().Close();

             //如果是双魂界面
             if (DouHunWindowManager.GetInst().IsOpen)
             {
                 //要卸载的材质要先释放
                 DouHunWindowManager.GetInst().Close();
                 // Also closes the guide of the current type when that window was open.
                 YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GetInstance().getCurrentGuideType());
             }
         }
         /// <summary>
         /// 卸的重连界面
         /// </summary>
         private void UnLoadReconnectResources()
         {
             // Teardown shared by failure and another-login: clear session data, hide the
             // reconnect window, then release the current GameMode if one is set.
             ClearData();
             ReconnectServerWindowManager.GetInst().HideWindow();
             if (this.GameMode != null)
             {
                 GameMode.VRelease();
             }
         }

         /// <summary>
         /// 重置重连
         /// </summary>
         public void ResetReconnect()
         {
             // m_iReconnectTime must already exist, since it is reset without a null check;
             // Reconnect creates it on the first attempt.
             ReconnectCount = 0;
             m_iReconnectTime.Reset();
             Reconnect();
         }

         /// <summary>
         /// 重定位重连是否成功
         /// </summary>
         /// <param name="mSuccess"></param>
         public void ReconnectBack(byte mSuccess)
         {
             // Heartbeats are re-enabled before the dispatch for every result; the failure, error
             // and another-login handlers turn them off again, and a byte that matches no case
             // leaves them on.
             CanSendHeardBeat = true;
             switch ((ENUM_RECONNECT_RESULT)mSuccess)
             {
                 case ENUM_RECONNECT_RESULT.RECONNECT_SUCCESS:
                     ReconnectSuccess();
                     break;
                 case ENUM_RECONNECT_RESULT.RECONNECT_FAILURE:
                     ReconnectFailure(null);
                     break;
                 case ENUM_RECONNECT_RESULT.RECONNECT_ERROR:
                     ReconnectError();
                     break;
                 case ENUM_RECONNECT_RESULT.OTHER_LOGIN:
                     OtherLogin();
                     break;
             }
         }

         /// <summary>
         /// 重连成功
         /// </summary>
         private void ReconnectSuccess()
         {
             if (DouHunWindowManager.GetInst().IsOpen)
             {
                 DouHunWindowManager.GetInst().Close();//再次登录后关闭双魂界面
             }

             // Closes the window that was shown while reconnecting; ReconnectCount is not changed
             // here.
             ReconnectServerWindowManager.GetInst().HideWindow();//隐藏正在重连中的窗口
         }

         /// <summary>
         /// 返回首页
         /// </summary>
         public void ReconnectFailure(IEngineCommandDataPtr cmd)
         {
             // Tears down data and UI, stops heartbeats and the retry timer, resets the login
             // module, then closes the socket.
             UnLoadReconnectResources();
             CanSendHeardBeat = false;
             ReconnectServer = false;
             socketNotConnectTime = null;
             if (m_iReconnectTime != null)
             {
                 m_iReconnectTime.Stop();
             }
             ResetGameLoginModel();
             DisConnect();
             // The another-login message is shown only when SelectRoleDisconnect was set, and
             // clearing it afterwards means it is shown once.
             if (SelectRoleDisconnect)
             {
                 ShowMessage(null);
                 SelectRoleDisconnect = false;
             }
         }

        /// <summary>
        /// 重连错误
        /// </summary>
        private void ReconnectError()
        {
            // An error takes exactly the same path as a failure.
            ReconnectFailure(null);
        }

        /// <summary>
        /// 顶号
        /// </summary>
        private void OtherLogin()
        {
            UnLoadReconnectResources();
            CanSendHeardBeat = false;
            ReconnectServer = false;
            socketNotConnectTime = null;
            // Unlike ReconnectFailure, this also resets the attempt count.
            ClearReconnect();
            DisConnect();
            ResetGameLoginModel();
            ReconnectServerWindowManager.GetInst().HideWindow();
            // The login window is opened with ShowMessage as its first argument after all session
            // state has been cleared.
            LoginWindowManager.GetInstance().Open(ShowMessage, null);
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="parameter"></param>
        private void ShowMessage(object parameter)
        {
            // The parameter is ignored; this is called from ReconnectFailure and handed to the
            // login window by OtherLogin.
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("您的账号已在其他地方登录！"), false,true);//边框效果不做
        }

        /// <summary>
        /// 心跳消息
        /// </summary>
        public void VHeartBeat()
        {
            // Nothing happens while a story clip plays, while cross-server, or when
            // RECONNECT_SERVER is off.
            if (!CurrCanSendHeartBeat())
            {
                return;
            }
            if (CanSendHeardBeat)
            {
                // Connected: a heartbeat goes out if its interval has elapsed. receiveTime is
                // reset on each send and stopped by VHeartBeatBack, and if it reports IsOK,
                // Reconnect runs.
                if (CTcpSocket.GetInst().ClientISConnect())
                {
                    HeartBeat();
                    if (receiveTime.IsOK())
                    {
                        Reconnect();
                    }
                }
                else if (socketNotConnectTime == null)
                {
                    // The first disconnected call only starts this timer; a later call reconnects
                    // once it reports IsOK.
                    socketNotConnectTime = new SafeTimer(1, true);
                }
                else if (socketNotConnectTime.IsOK())
                {
                    Reconnect();
                }
            }
            else if (m_iReconnectTime != null)
            {
                // With heartbeats off, retries come only from the reconnect timer, which Reconnect
                // resets on every attempt.
                if (m_iReconnectTime.IsOK())
                {
                    Reconnect();
                }
            }
        }

        /// <summary>
        /// 可发心跳消息
        /// </summary>
        /// <returns></returns>
        public bool CurrCanSendHeartBeat()
        {
            if (StoryMovieClipManage.GetInstance().isPlay || GameKuaFu.GetInst().CurrKuaFu || !ConstantConfig.RECONNECT_SERVER)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 收到心跳消息反馈
        /// </summary>
        public void VHeartBeatBack()
        {
            // Round-trip stats are updated only while heartbeats are allowed, but the reply timer
            // is stopped in every case.
            if (CurrCanSendHeartBeat())
            {
                NetStatMonitor.GetInst().GetTime();
            }
            receiveTime.Stop();
        }

        public int ReconnectCount
        {
            get { return m_iReconnectCount; }
            set { m_iReconnectCount = value; }
        }

        /// <summary>
        /// 断开重连
        /// </summary>
        public void ClearReconnect()
        {
            // Zeroes the attempt count; the retry timer is stopped only if an earlier Reconnect
            // created it.
            ReconnectCount = 0;
            if (m_iReconnectTime != null)
            {
                m_iReconnectTime.Stop();
            }
        }

        /// <summary>
        /// 心跳
        /// </summary>
        private void HeartBeat()
        {
            // Sends at most one heartbeat per heartBeatTime interval, and the reset before sending
            // starts the next interval.
            if (heartBeatTime.IsOK())
            {
                heartBeatTime.Reset();
                SendHeartBeat();
            }
        }

        /// <summary>
        /// 发送心跳包
        /// </summary>
        public void SendHeartBeat()
        {
            // The reply timer starts before the request holding 40301 is sent, so the wait covers
            // the whole round trip.
            receiveTime.Reset();
            NetStatMonitor.GetInst().SendTime();
            RequestCommand cmdHeart = new RequestCommand();
            cmdHeart.add(40301);
            Net.VSendMessage(cmdHeart);
        }
    }
}
