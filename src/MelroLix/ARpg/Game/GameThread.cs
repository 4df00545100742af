/*
 * Runs the top-level flow as a switch between three modules: initialization, login and the main
 * game mode. Each module is built once with callbacks that move to the next one. Finished
 * initialization goes to login, login success to game mode, a failed check in game mode back to
 * login, and a server disconnect back to initialization. Only the current module is ticked and
 * released.
 */
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Lib;
namespace MelroLix.ARpg.Game
{
	public class GameThread: TBaseClass
	{
        /// <summary>
        /// The module ticked each frame; SetCurrentMoudle replaces it.
        /// </summary>
        InterfaceMoudle m_iCurrentMoudle;
        GameInitialization m_aGameInitializatioon;
        GameLogin m_aLoginMoudle;

        GameMode m_aGameMoudle;
		
		//UI
		UINetLogic m_UINetLogic;
		
		public GameThread()
		{
			
		}
		
        
		public GameMode GameMoudle
		{
			get
			{
				return m_aGameMoudle;
			}
		}
        
        /// <summary>
        /// Order matters here: the modules must exist before ChangeToInitializationMoudle creates
        /// the first one, and this thread registers with TGameState only after that.
        /// </summary>
        public override void VInit()
        {
            ConstantConfig.Init();
            InitGameConfig();
            //添加进度条
            OpenLoading();
            GameMoudleInit();

			ChangeToInitializationMoudle();
		    TGameState.GetInst().SetGameThread(this);
        }
		
		void StartUIinit()
		{
		    UIWindowContorl.GetInstance().Init();
		}
		
        void InitGameConfig()
        {
        }

        public static void OpenLoading()
        {
            WaitWindowManager.GetInstance().IsNeedCountUIWin = true;
        }

        #region GameMoudle
        void GameMoudleInit()
		{
            m_aGameInitializatioon = new GameInitialization(OnInitializationFinish, OnInitializationFail);
			m_aLoginMoudle = new GameLogin(OnLoginSuccess,OnServerDisconnect);
			
			m_aGameMoudle = new GameMode(OnPublicCheckingFail,OnServerDisconnect);
		}

		void OnInitializationFinish()
		{
			ChangeToLoginMoudle();
		}
		void OnServerDisconnect()
		{
			
			ChangeToInitializationMoudle();
		}
		
		
		/// <summary>
		/// Releases the current module but leaves it set as current, so ticks still reach it.
		/// </summary>
		void OnInitializationFail()
		{
			if(m_iCurrentMoudle != null)
			{
				m_iCurrentMoudle.VRelease();
			}
		}
		
		void OnLoginSuccess()
		{
			ChangeToGameMoudle();
			
		}
		
		void OnPublicCheckingFail()
		{
			ChangeToLoginMoudle();
		}
		
		void ChangeToInitializationMoudle()
		{
       
			SetCurrentMoudle(m_aGameInitializatioon);
			m_aGameInitializatioon.Create(null);
		}
		
		void ChangeToLoginMoudle()
		{
			
			SetCurrentMoudle(m_aLoginMoudle);
			m_aLoginMoudle.Create(null);
         }
		/// <summary>
		/// Makes login current again without calling Create, and passes null to SetConfigInfo
		/// instead.
		/// </summary>
		public void ResetLoginMoudle()
		{
			
			SetCurrentMoudle(m_aLoginMoudle);
			m_aLoginMoudle.SetConfigInfo(null);
		}
		public void ChangeToGameMoudle()
		{
			SetCurrentMoudle(m_aGameMoudle);
			
			m_aGameMoudle.Create(null);
		}
        
        
        #endregion
        
        /// <summary>
        /// The previous module is released unless TGameState reports a server reconnect, in which
        /// case it is replaced without a release.
        /// </summary>
        private  void SetCurrentMoudle(InterfaceMoudle iMoudle)
        {
			if(m_iCurrentMoudle != null && !TGameState.GetInst().ReconnectServer)
			{
				m_iCurrentMoudle.VRelease();
			}
			
			m_iCurrentMoudle = iMoudle;
        }
		
        /// <summary>
        /// Releases and clears the current module, then disconnects the network.
        /// </summary>
        public override void VRelease()
        {
			if(m_iCurrentMoudle != null)
			{
				m_iCurrentMoudle.VRelease();
			}
			
			m_iCurrentMoudle = null;
            
			this.Net.VDisconnect();
        }
		
        public void VFiexdTick()
        {
            TGameState.GetInst().VHeartBeat();
        }

        /// <summary>
        /// Ticks the current module, the UI window controller, the command manager with a fixed
        /// argument of 2000, and delayed invocations, in that order.
        /// </summary>
        public override void VTick(float deltaTime)
        {
			if(m_iCurrentMoudle != null)
			{
				m_iCurrentMoudle.VTick(deltaTime);
			}


			if(UIWindowContorl.GetInstance() != null)
			{
				UIWindowContorl.GetInstance().VTick(deltaTime);
			}


            CommandManager.GetIns().VTick(2000);

            TDelayInvok.Instance.VTick(deltaTime);
        }
        /// <summary>
        /// 
        /// 添加加载进度日志
        /// 
        /// </summary>
        /// <param name="log"></param>
        public static void AddLoadingLog(string log)
        {
        }
    }
}
