/*
 * Holds the loop-task state that LoopTaskWindow reads: case id, accept flag, counts, reward lists
 * and task progress. It also owns the window's lifecycle. GetInstance lazily creates one manager
 * stored on UIManager, and OpenLoopTask sends the first request and starts loading the prefab.
 * When loading finishes, LoadResObjOk builds the window. UpdateUI marks the server data as ready
 * and refreshes the window if it is loaded. If UpdateUI arrives before loading finishes, it only
 * sets the flag, and the window's Init then builds its panels. Close clears the flag and the
 * window, so each open waits for fresh data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AppNet = Net;
using System.Text;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.Game
{
    public class LoopTaskWindowManager : BaseUIWindowManager
    {

        LoopTaskWindow m_aLoopTaskWindow;
        LoopTaskWindowData data;

        /// <summary>
        /// The case id; the window uses it to look up the table row for the current case.
        /// </summary>
        int caseID;//当前案件ID
        public StringBuilder CurCaseOccTime;//当前案件发生时间
        bool curCaseIsAccept;//当前案件是否已经领取任务
        int alreadyCaseNum;//已经完成案件数目
        int totalCaseNum;//总案件数目
        bool isGetBigReward;//是否可以领取大福利
        bool severDataIsOk;//服务器数据是否已经处理完毕
        public bool IsHaveCase;//即将开启案件
        /// <summary>
        /// HeartNum counts the player's items with this id; the count is not stored here.
        /// </summary>
        int heartItemID = 59;//心意

        public List<int> bigRewardList = new List<int>();
        /// <summary>
        /// The denominator of the big-reward bar, 20 unless it is set through BigCaseNum.
        /// </summary>
        int bigCaseNum = 20;
        public List<LoopTaskItemInfo> normalRewardList = new List<LoopTaskItemInfo>();
        public List<LoopTaskState> completeTaskList = new List<LoopTaskState>();

        public static LoopTaskWindowManager GetInstance()
        {
            // The instance lives on UIManager, and VInit runs once at creation, before the first
            // caller gets it.
            if (UIManager.loopTaskWindowManager == null)
            {
                UIManager.loopTaskWindowManager = new LoopTaskWindowManager();
                UIManager.loopTaskWindowManager.VInit();
            }
            return UIManager.loopTaskWindowManager;
        }

        public void OpenLoopTask()
        {
            // The request is sent before Open, so the reply and the prefab load can finish in
            // either order.
            Send_65101();
            Open();
        }
        public override void VInit()
        {
            base.VInit();
            strWindowName = @"UI/PaohuanWindow";
            nUIdepth = 10;
            FullScreen = true;
            LoadDiKuangWindow = true;
            WindowType = UIWindowType. LOOP_TASK;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            //解析
            if (m_aObj != null)
            {
                m_aLoopTaskWindow = new LoopTaskWindow();
                data = UIObject.AddAndCreateConnection<LoopTaskWindowData>(m_aObj,null);
                UIObject.AddAndCreateConnection<itemSpriteData>(data.moBanItemObj, null);
                UIObject.AddAndCreateConnection<LoopCaseTemplate>(data.moBanTaskObj,null);
                tm = data;
                m_aLoopTaskWindow.Init(data);
                AddWindowToList(m_aLoopTaskWindow);
            }
        }


        public override void Close()
        {
            base.Close();
            // The flag is reset so a later open does not build panels from the previous session's
            // data before UpdateUI runs again.
            SeverDataIsOk = false;
            if (m_aLoopTaskWindow != null)
            {
                RemoveWindowFromList(m_aLoopTaskWindow);
                m_aLoopTaskWindow.Clean();
                m_aLoopTaskWindow = null;
                data = null;
            }
        }
        public int CurCaseID
        {
            get { return this.caseID; }
            set { this.caseID = value; }
        }

        public bool CurCaseIsAccept
        {
            get { return this.curCaseIsAccept; }
            set { this.curCaseIsAccept = value; }
        }

        public int AlreadyCaseNum
        {
            get { return this.alreadyCaseNum; }
            set { this.alreadyCaseNum = value; }
        }

        public int TotalCaseNum
        {
            get { return this.totalCaseNum; }
            set { this.totalCaseNum = value; }
        }
        public int HeartNum
        {
            get {
                 // Read fresh from the goods data on every get, so each refresh shows the current
                 // count.
                 return   PlayerGameInfo.GetInst().GoodsInfo.GetItemTotalCountByID(heartItemID);  
            }
        }

        public int BigCaseNum
        {
            get { return this.bigCaseNum; }
            set { this.bigCaseNum = value; }
        }

        public bool IsCanGetBigReward
        {
            get { return this.isGetBigReward; }
            set { this.isGetBigReward = value; }
        }

        /// <summary>
        /// Sets the ready flag even when the window is not loaded, so the window's Init can see it
        /// later.
        /// </summary>
        public void UpdateUI()
        {
            SeverDataIsOk = true;
            if (!LoadOver)
            {
                return;
            }
            m_aLoopTaskWindow.SetRightPanelData();
        }

        public bool SeverDataIsOk
        {
            get { return this.severDataIsOk; }
            set { this.severDataIsOk = value; }
        }
        #region Net
        /// <summary>
        /// Each send builds a request holding only its command number; OpenLoopTask sends this one,
        /// the start button sends 65103, and the accept-reward button sends 65105.
        /// </summary>
        public void Send_65101()
        {
            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add(65101);
            Net.VSendMessage(req);
        }

        public void Send_65103()
        {
            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add(65103);
            Net.VSendMessage(req);
        }

        //领取心意大奖
        public void Send_65105()
        {
            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add(65105);
            Net.VSendMessage(req);
        }
        #endregion
    }
}
