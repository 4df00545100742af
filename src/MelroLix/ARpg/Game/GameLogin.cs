/*
 * Runs the client side of login over the inherited Net connection. Create registers
 * NetHandleRecvMessage and resets the state, and server commands then drive the flow. Command 6
 * sends login data, 112 stores the login key, and 10008 marks login complete, fires the success
 * handlers and requests scene info with 10009. Command 12013 shows server tips built from the tip
 * table. VTick ticks Net, and while the state is neither ENull nor EAllOk it treats a lost
 * connection as a disconnect. It then fires the disconnect handlers, and VRelease puts the state
 * back to ENull so the drop is reported once.
 */
using System;

using MelroLix.ARpg.Net;

using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Config;
using UnityEngine;



namespace MelroLix.ARpg.Game
{
    public class GameLogin : TBaseClass, InterfaceMoudle
    {
       
        public delegate void LoginSuccess();
        public delegate void ServerDisconnect();
        #region HandleEvent
        /// <summary>
        /// Filled only by the constructor and raised through OnLogicSuccessEvent and
        /// OnServerDisconnectEvent, which check for null.
        /// </summary>
        private event LoginSuccess LoginSuccessEvent;
        private event ServerDisconnect ServerDisconnectEvent;

        public GameLogin(LoginSuccess funcOnLoginSuccess, ServerDisconnect funcOnServerDisconnect)
        {
            LoginSuccessEvent += funcOnLoginSuccess;
            ServerDisconnectEvent += funcOnServerDisconnect;
        }
        #endregion

        /// <summary>
        /// ENull means the connection is not watched. Command 6 sets ECreate, 112 sets
        /// EVerifyAccount and 10008 sets EAllOk; after EAllOk a dropped connection is no longer
        /// reported here.
        /// </summary>
        private ELoginState m_eloginState;
        private long lNowTime;
        /// <summary>
        /// Releases the connection's handlers, resets the login state and closes the role window.
        /// Also runs after a disconnect is reported.
        /// </summary>
        public override void VRelease()
        {
            if (Net != null)
            {
                Net.VRelease();
            }
            m_eloginState = ELoginState.ENull;
            CreateAndSelectWindowManager.GetInstance().Close();
        }
        protected override void VRegisterCommand()
        {
        }

        protected override void VRemoveCommandRegister()
        {
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
        }

        /// <summary>
        /// Returns true after SetConfigInfo. Net must already exist, since its handler is set
        /// without a null check.
        /// </summary>
        public bool Create(InterfaceSourceManager sourceManager)
        {
            SetConfigInfo(sourceManager);
            return true;
        }
        /// <summary>
        /// 设置游戏加载
        /// </summary>
        /// <param name="sourceManager"></param>
        public void SetConfigInfo(InterfaceSourceManager sourceManager)
        {
            lNowTime = TTools.GetLocalSystemMillilsTime();
            Net.SetHandleMessage(NetHandleRecvMessage);           
			// Back to ENull, so VTick ignores the connection until command 6 arrives.
			SetLoginState(ELoginState.ENull);
            SetGameEffectInfo();
			// A reconnect or a cross-server switch keeps the loading progress; only a fresh login
			// zeroes PerP and SceneP and calls step7.
			if (!TGameState.GetInst().ReconnectServer&& !GameKuaFu.GetInst().CurrKuaFu)
			{
				LoginHelper.GetInstace().PerP = 0;
				LoginHelper.GetInstace().SceneP = 0;
				LoginHelper.GetInstace().step7();
			}
            SystemMessageManager.GetInst().Open();
            
        }

        private void SetGameEffectInfo()
        {
            // The saved picture effect level is applied only on a fresh start; a reconnect keeps
            // the current quality.
            if (!TGameState.GetInst().ReconnectServer)
            {
				TQualitySetting.GetInst().SetCurrQualityLevel(SetWindowManager.GetInstance().GetPictureEffect(), true);
            }
        }
        private void ConnectedSucceed()
        {
            SetLoginState(ELoginState.ECreate);
         
        }

        private void NetHandleConnected()
        {
        }
        /// <summary>
        /// 进行服务器连接状态消息响应
        /// </summary>
        /// <param name="msCommandSys"></param>
        private void NetHandleRecvMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {               
                case 116:
				{				    
                    Command_RoleEnterGameZhuCeMa m116 = (Command_RoleEnterGameZhuCeMa)msCommandSys;

                    LoginWindowManager.GetInstance().re116();

                    
                }
                    break;

                // Both 116 and 118 are cast to Command_RoleEnterGameZhuCeMa; 118 passes its isOk
                // flag to the login window.
                case 118:
                    {
                        Command_RoleEnterGameZhuCeMa m118 = (Command_RoleEnterGameZhuCeMa)msCommandSys;
                        LoginWindowManager.GetInstance().re118(m118.isOk);
                    }
                    break;

                case 6: // 网关游戏服务器连接成功
                    {
                        // Setting ECreate starts the disconnect watch in VTick. A reconnect closes
                        // the NPC dialog, clears the reconnect flag and logs in with SendLogin(1).
                        // Otherwise ShowLoginWindow picks either SendLogin(0) or a direct login
                        // with the configured name and server id. That direct login sends the
                        // player code on a non-default platform and the password on the default
                        // one.
                        SetLoginState(ELoginState.ECreate);
                        if (LoginWindowManager.GetInstance().SendLoginFlag)
                        {
                            LoginWindowManager.GetInstance().SendLoginFlag = false;
                        }
                        if (TGameState.GetInst().ReconnectServer)
                        {
                            if (NpcTalkWindowManager.GetInstance().IsOpen)
                            {
                                NpcTalkWindowManager.GetInstance().Close();
                            }
                            TGameState.GetInst().ClearReconnect();
                            ReconnectServerWindowManager.GetInst().HideWindow();
                            SystemMessageManager.GetInst().Msg(StringUtil.GetText("服务器连接成功"), false, false);
                            LoginWindowManager.GetInstance().SendLogin(1);
                        }
                        else
                        {
                            if (GameKuaFu.GetInst().ShowLoginWindow)
                            {
                                LoginWindowManager.GetInstance().SendLogin(0);
                            }
                            else
                            {
                                int serverId = ConstantConfig.SERVER_ID;
                                if (!PlatformManager.instance.IsDefaultPlatform())
                                {
                                    LoginWindowManager.GetInstance().SendLoginMsg(ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_CODE,serverId, SystemInfo.deviceUniqueIdentifier, 0);
                                }
                                else
                                {
                                    LoginWindowManager.GetInstance().SendLoginMsg(ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_PASSWORD, serverId, SystemInfo.deviceUniqueIdentifier, 0);
                                }
                            }
                        }
                    }                    
                    break;
                case 112:
                    ReciveGameLoginKey(msCommandSys);
                    break;

                case 115:
                    break;
                case 10008:
                        // The state becomes EAllOk before the success handlers run, so a later
                        // drop is not reported by VTick. The role window is then closed and 10009
                        // is requested.
                        OnLogicSuccessEvent();
                        if (CreateAndSelectWindowManager.GetInstance().IsOpen)
                        {
                            CreateAndSelectWindowManager.GetInstance().Close();
                        }
                     
                    SendRoleSceneinfo();
                    break;
                    
                case 12013:
                    {
                        OnTipMessageBack_12013 info = (OnTipMessageBack_12013)msCommandSys;
                        string strTip = null;
                        if (info != null)
                        {
                            // Error -9999 shows nothing, and -10000001 shows the first message as
                            // is and returns. Any other code takes its template from the tip table
                            // and replaces $1, $2 and so on with the matching messages. For
                            // example, "Found $1 x$2" with {"Sword", "3"} becomes "Found Sword
                            // x3".
                            if (info.iError != -9999)
                            {
                                if (info.iError == -10000001)
                                {
                                    SystemMessageManager.GetInst().Msg(info.vMessageList[0], false, false);
                                    return;
                                }
								strTip = TableManager.GetTipMsg(info.iError);   //取得缓存的表
								string[] vTipPos = TableManager.GetMsgPos(info.iError);
                                if (string.IsNullOrEmpty(strTip))
                                {
                                    strTip = string.Empty;
                                }
                                for (int i = 0; i < info.iMessageCount; i++)
                                {
                                    if (info.vMessageList[i] != null)
                                    {
                                        strTip = strTip.Replace("$" + (i + 1), info.vMessageList[i]);
                                    }
                                }
								// Each position code must parse as an int. Negatives, 2 and 6 are
								// skipped; any other code must also parse as a byte (0 to 255) and
								// shows the tip with the channel, error code and time.
								for (int i = 0; i < vTipPos.Length; i++)
                                {
									int iPos = int.Parse(vTipPos[i]);
									if (iPos < 0)
									{
										continue;
									}
									else if (iPos == 6)
									{
										continue;
									}
									else if (iPos == 2)
									{
										continue;
									}
                                    SystemMessageManager.GetInst().Msg(byte.Parse(vTipPos[i]), info.iChannel, info.iError, info.sTime, strTip);
                                }
                            }
                        }
                    }
                    break;
                // Keeps the login state and the A flag, passes the flag on to
                // RegStaticMethod.SetAPacket and the server time (ms since 1970) on to the activity
                // window as its time of day.
                case 10002:
                    Command_LoginAccountBack back = (Command_LoginAccountBack)msCommandSys;
                    LoginWindowManager.GetInstance().LoginState = back.state;
                    LoginWindowManager.GetInstance().LoginIsA = back.IsLoginA;
                    RegStaticMethod.SetAPacket(back.IsLoginA);
                    // DateTime(1970, 1, 1) has unspecified kind and no zone offset is added, so
                    // 3,600,000 ms gives "01:00".
                    ActivityWindowManager.GetInstance().CurrentTime = new DateTime(1970, 1, 1).AddMilliseconds(back.CurrentTime).ToString("HH:mm");
                    break;
                default:
                    break;
            }
        }


        private void NetHandleDisconnect()
        {
            if (m_eloginState != ELoginState.EAllOk)
            {
                OnServerDisconnectEvent();
            }
        }

        private void OnLogicSuccessEvent()
        {
            SetLoginState(ELoginState.EAllOk);
            if (LoginSuccessEvent != null)
            {
                LoginSuccessEvent.Invoke();
            }
            
        }
        private void SendRoleSceneinfo()
        {
            // The request holds only command id 10009 and is sent right after login completes.
            RequestCommand rhv = new RequestCommand();
            rhv.add(10009);
            Net.VSendMessage(rhv);
        }

        private void OnServerDisconnectEvent()
        {
            // The handlers run first. VRelease then releases Net and resets the state to ENull,
            // which stops VTick from reporting the same drop on the next tick.
            if (ServerDisconnectEvent != null)
            {
                ServerDisconnectEvent.Invoke();
            }           
            VRelease();
        }

        private void LoginGame()
        {

        }

        private void SetLoginState(ELoginState eLoginState)
        {
            m_eloginState = eLoginState;
        }

        private void UpdateLoginState()
        {
        }

		public override void VTick(float deltaTime)
		{
			UpdateLoginState();
            Net.VTick(2000);
            if (m_eloginState != ELoginState.ENull && !Net.ConnectStatus)
            {
                NetHandleDisconnect();
            }
		}

		public void VOnApplicationPause()
		{

		}

		public void VOnLevelLoaded()
		{
		}
        private void sendRequestCharList()
        {
            // The request holds only id 113; SendAnonymityMsg below sends the same request.
            RequestCommand o = new RequestCommand();
            o.add(113);
            Net.VSendMessage(o);
        }
		private void SendAnonymityMsg()
		{
            RequestCommand o = new RequestCommand();
            o.add(113);
            Net.VSendMessage(o);
		}

        private void ReciveGameLoginKey(CommandSys msCommandSys)
        {
            // Assumes command 112 carries a Cammand_GAME_LOGIN_KEY. The key is saved in
            // PlayerPrefs under "player_login_key" so it persists between runs, and the state
            // moves to EVerifyAccount.
            Cammand_GAME_LOGIN_KEY info = (Cammand_GAME_LOGIN_KEY)msCommandSys;

            PlayerPrefs.SetString("player_login_key", info.strLogin);
			SetLoginState(ELoginState.EVerifyAccount);
        }
    }
}
