/*
 * Owns the exit-instance window: it creates the window once its prefab loads, hides two
 * main-window buttons while it is up, and restores them on Close. Kill counts that arrive before
 * loading finishes are kept and replayed once the window exists. While IsPersonalChallenge is set,
 * each tick rewrites a countdown label from TimeCounter and DateStart. RequestLeaveFuBen sends the
 * leave request when the player confirms.
 */
using System;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using UnityEngine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class ExitInstanceWindowManager : BaseUIWindowManager
    {
        private ExitInstanceWindow m_aExitWindow;
        private ExitInstanceWindowData data;
        private bool needShow = false;
        /// <summary>
        /// The value -1 marks that no kill count is waiting to be replayed; Close resets it.
        /// </summary>
        private int TotalNum = -1;
        private int KillNum = 0;

        public bool IsPersonalChallenge = false;
        
        public float TimeCounter;

        public DateTime DateStart;

        /// <summary>
        /// Lazy singleton kept on UIManager; VInit runs only when the instance is first created.
        /// </summary>
        public static ExitInstanceWindowManager GetInstance()
        {
            if (UIManager.exitInstanceWindowManager == null)
            {
                UIManager.exitInstanceWindowManager = new ExitInstanceWindowManager();
                UIManager.exitInstanceWindowManager.VInit();
            }

            return UIManager.exitInstanceWindowManager;
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/CopyExitWindow";
            this.nUIdepth = 3;
            WindowType = UIWindowType.EXIT_INSTANCE;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (this.m_aObj != null)
            {
                // Attaches the data component to the loaded object and hands it to the base class
                // through tm.
                this.data = UIObject.AddAndCreateConnection<ExitInstanceWindowData>(m_aObj, null);
                this.tm = this.data;
                if (this.m_aExitWindow == null)
                {
                    this.m_aExitWindow = new ExitInstanceWindow();
                    this.m_aExitWindow.Init(this.data);
                    this.AddWindowToList(this.m_aExitWindow);
                    MainWindowManager.GetInstance().SetYunBiaoBtn(false);
                    MainWindowManager.GetInstance().ShowOrDisTaskAreaBtn(false);
                    // Replays a count that UpdateXuanJiKillNum stored while the prefab was still
                    // loading.
                    if(this.TotalNum != -1)
                    {
                        this.UpdateXuanJiKillNum(TotalNum, KillNum);
                    }
                }

            }
        }

        public override void Close()
        {
			// The window is taken off the list before base.Close runs, and is cleaned only
			// afterwards.
			if (this.m_aExitWindow != null)
			{
				this.RemoveWindowFromList(this.m_aExitWindow);
			}

            base.Close();
            if (this.m_aExitWindow != null)
            {
                this.m_aExitWindow.Clean();
                this.m_aExitWindow = null;
            }
            this.data = null;
            this.NeedShow = false;
            // Clearing the stored count stops one instance's numbers from being replayed into the
            // next window.
            this.TotalNum = -1;
            this.IsPersonalChallenge = false;

            // The YunBiao button stays hidden in the NO_ACTIVITY and REACH_LIMIT states; in any
            // other state it follows isOpenYunBiaoBtn.
            switch (YunBiaoWindowManager.GetInstance().currentYunBiaoSt)
            {
                case YUN_BIAO_STATE.NO_ACTIVITY:
                case YUN_BIAO_STATE.REACH_LIMIT:
                    MainWindowManager.GetInstance().SetYunBiaoBtn(false);
                    break;
                default:
                    if (MainWindowManager.GetInstance().isOpenYunBiaoBtn)
                    {
                        MainWindowManager.GetInstance().SetYunBiaoBtn(true);
                    }
                    else
                    {
                        MainWindowManager.GetInstance().SetYunBiaoBtn(false);
                    }
                    break;
            }
            MainWindowManager.GetInstance().ShowOrDisTaskAreaBtn(true);
            MainWindowManager.GetInstance().showSmallMap(true);
        }

        public void RequestLeaveFuBen()
        {
            RequestCommand request = new RequestCommand();
            // The request carries only the command id 24003.
            request.add(24003);
            Net.VSendMessage(request);
        }

        public bool NeedShow
        {
            get { return this.needShow; }
            set { this.needShow = value; }
        }

        public void UpdateXuanJiKillNum(int totalNum, int killNum)
        {
            // Before loading ends, the values are only stored, and LoadResObjOk passes them on
            // later.
            if(this.LoadOver)
            {
                this.m_aExitWindow.UpdateXuanJiInstNum(totalNum, killNum);
            }
            else
            {
                this.TotalNum = totalNum;
                this.KillNum = killNum;
            }
        }
			public override void VTick (float deltaTime)
			{
				this.TimeCount (deltaTime);
       
				base.VTick (deltaTime);
			}
        private void TimeCount(float deltaTime)
		{
            if (IsPersonalChallenge)
            {
                if (data == null || data.TimeCountObj == null)
                {
                    return;
                }
                if (!data.TimeCountObj.activeInHierarchy)
                {
                    data.TimeCountObj.SetActive(true);
                }

                // Remaining time is measured from wall-clock time since DateStart, so deltaTime is
                // not used. With TimeCounter 300 and 42.7 seconds elapsed, timeShow is 257.3 and
                // GetMS receives 257.
                DateTime dateNow = System.DateTime.Now;
                System.TimeSpan sp = dateNow - this.DateStart;

                float timeShow = this.TimeCounter - (float)sp.TotalSeconds;

                // Once the time runs out, the label is no longer written and keeps its last text.
                if (timeShow >= 0)
                {
                    data.TimeCountLabel.text = StringUtil.GetText("[6cd950]倒计时：{0}", MelroLix.ARpg.Engine.TTools.GetMS((long)timeShow));
                }
            }
		}
    }
}
