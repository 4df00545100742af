/*
 * Manages the first-recharge window as a lazily created singleton held in UIManager. Opening turns
 * off joystick input; when the window resource finishes loading, it parses the first-recharge game
 * parameter for the player's occupation, builds and registers the window, and hides the auto-fight
 * and auto-path indicators. Closing reverses those steps. PackStates holds the per-pack claim
 * states that set FirstBtnShowInWindow.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    //返货窗口
    public class FirstRechargeWindowManager : BaseUIWindowManager
    {
        private FirstRechargeWindow m_aRechargeWindow;
        public  List<sbyte> PackStates;//3个种类的礼包的领取状态
        
        public int wingID;//赠送羽毛id
        public int weaponID;//赠送神兵id
        public int weaponPowner;//神兵有效日期

        public int wingPowner;//羽毛有效日期

        public List<int> awardList;

        public bool FirstBtnShowInWindow=false;
        public FirstRechargeWindowManager() { }

        /// <summary>
        /// Creates and VInits the instance on first call, then always returns the one stored in
        /// UIManager.
        /// </summary>
        public static FirstRechargeWindowManager GetInstance()
        {
            if (UIManager.firstRechargeWindowManager == null)
            {
                UIManager.firstRechargeWindowManager = new FirstRechargeWindowManager();
                UIManager.firstRechargeWindowManager.VInit();
            }

            return UIManager.firstRechargeWindowManager;
        }

        public override void VInit()
        {
            base.VInit();

            strWindowName = "UI/ShouchongWindow";
            nUIdepth = 5;
            this.CanShowFullScreen = true;
            this.WindowType = UIWindowType.FIRST_RECHARGE;
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {

            base.Open(openCallBack, parameter, info);
            MainWindowManager.GetInstance().JoystickActive = false;//停止监听Joystick
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {

            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // Stops here when loading produced no object, so no window is built.
            if (m_aObj == null) return;

            // Runs before the window is created, so wingID, weaponID, weaponPowner, wingPowner and
            // awardList are already filled.
            GetSysSetInfo();
            m_aRechargeWindow = new FirstRechargeWindow();
            UIObject uiObj = m_aObj.GetComponent<UIObject>();
            FirstRechargeWindowData data = m_aObj.AddComponent<FirstRechargeWindowData>();
            uiObj.CreateConnection(data);

            m_aRechargeWindow.Init(data);
            AddWindowToList(m_aRechargeWindow);

            //如果自动战斗打开了 隐藏自动战斗
            if (AutoFightManager.Instance.IsAutoFight)
            {
                MainWindowManager.GetInstance().ShowAutoFight(false);
            }
            //如果在自动寻路中打开了 隐藏自动寻路
            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.isAutoFindCon)
            {
                MainWindowManager.GetInstance().GetWindow().showAutoFindRoad(false);
            }

            

        }

        public override void Close()
        {
            if (m_aRechargeWindow != null)
            {
                // Unregistered before base.Close runs; the window's own Close comes after.
                this.RemoveWindowFromList(m_aRechargeWindow);
            }
            base.Close();
            if (m_aRechargeWindow != null)
            {
                m_aRechargeWindow.Close();
                m_aRechargeWindow = null;
            }

            LockSceneWindowManager.GetInstance().Close();

            MainWindowManager.GetInstance().JoystickActive = true;//关闭前 开始监听Joystick
            ItemTipsWindowManager.GetInstance.CloseAllTips();

            FirstBtnShowInWindow = false; 
            // FirstBtnShowInWindow becomes true if any pack state differs from 1: states [1, 1, 0]
            // give true, [1, 1, 1] give false.
            for (int i = 0; i < PackStates.Count; i++)
            {
                if (PackStates[i] !=1)
                {
                    FirstBtnShowInWindow = true;
                    break;
                }
            }

            //如果自动战斗打开了 开启自动战斗
            if (AutoFightManager.Instance.IsAutoFight)
            {
                MainWindowManager.GetInstance().ShowAutoFight(true);
            }
            //如果在自动寻路中打开了 开启自动寻路
            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.isAutoFindCon)
            {
                MainWindowManager.GetInstance().GetWindow().showAutoFindRoad(true);
            }
        }

        /// <summary>
        /// 获取系统设置信息
        /// </summary>
        private void GetSysSetInfo()
        {
            // Entries are split on ';' and fields on ','. In an entry whose first field equals the
            // player's occupation, fields 1 to 3 give wingID, weaponID and weaponPowner, and every
            // later field is added to awardList. For occupation 2, "2,101,201,30,5,6" gives wing
            // 101, weapon 201, weaponPowner 30 and awards [5, 6]. A later matching entry
            // overwrites the three ids and appends its awards.
            string str = TableManager.GetGameParamsByKey("firstcharges");
            if (awardList == null)
            {
                awardList = new List<int>();
            }
            else
            {
                // Cleared rather than replaced so repeated loads don't stack the previous awards.
                awardList.Clear();
            }
            string[] strs = str.Split(';');
            for (int i = 0; i < strs.Length; i++)
            {
                string[] ss = strs[i].Split(',');
                int id = int.Parse(ss[0]);
                if (id == PlayerGameInfo.GetInst().Data.Occupation)
                {
                    wingID = int.Parse(ss[1]);
                    weaponID = int.Parse(ss[2]);
                    weaponPowner = int.Parse(ss[3]);
                    for (int j = 4; j < ss.Length;j++)
                    {
                        awardList.Add(int.Parse(ss[j]));
                    }
                }
                   
            }
            // With exactly five entries, the whole fifth entry is parsed as one integer for
            // wingPowner; any other entry count gives 5000.
            if (strs.Length == 5)
            {
                wingPowner = int.Parse(strs[4]);
            }
            else
            {
                wingPowner = 5000;
            }
            
        }

        /// <summary>
        /// 设置3个礼包状态
        /// </summary>
        /// <param name="states"></param>
        public void SetPackState(List<sbyte> states)
        {
            if (PackStates == null)
            {
                PackStates = new List<sbyte>();
            }
            // Stores the caller's list itself, so SetOnePackState later writes into that same
            // list.
            PackStates = states;
            FirstBtnShowInWindow = false;
            for (int i = 0; i < states.Count; i++)
            {
                if (states[i] != 1)
                {
                    FirstBtnShowInWindow = true;
                    break;
                }
            }
        }

        /// <summary>
        /// 设置某一个包的状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="state"></param>
        /// <param name="succ"></param>
        public void SetOnePackState(byte index, sbyte state, byte succ)
        {
            // index must be inside PackStates. FirstBtnShowInWindow is not recomputed here; Close
            // and SetPackState do that.
            PackStates[index] = state;
            if (m_aRechargeWindow != null)
            {
                // Updates the button only while the window is open.
                m_aRechargeWindow.SetBtnState(index,state);
            }
        }

        
    }
}
