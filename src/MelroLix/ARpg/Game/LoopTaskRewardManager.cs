/*
 * Keeps a single reward-window manager, created on first request and stored in UIManager, and
 * holds the case data that the reward window reads. Callers supply rewards through SetRewardData,
 * which opens the window when it is not open. Once the prefab loads, LoadResObjOk builds the
 * window and its data binding, and Close removes them.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MelroLix.ARpg.Game
{
    public class LoopTaskRewardManager : BaseUIWindowManager
    {
        private LoopTaskRewardWindow m_aLoopTaskRewardWindow;
        private LoopTaskRewardWindowData data;
        public int curCaseID;
        public string caseOverDes;
        public int curCaseNum;
        public int caseMaxNum;
        public List<LoopTaskItemInfo> itemInfoList = new List<LoopTaskItemInfo>();

        public static LoopTaskRewardManager GetInstance()
        {
            if (UIManager.loopTaskRewardManager == null)
            {
                // VInit runs only when the manager is first created, so the prefab path and UI
                // depth are set once.
                UIManager.loopTaskRewardManager = new LoopTaskRewardManager();
                UIManager.loopTaskRewardManager.VInit();
            }

            return UIManager.loopTaskRewardManager;
        }


        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/PaoHuanRewardWindow";
            nUIdepth = 3;
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // No window is built if the load produced no object.
            if (m_aObj != null)
            {
                m_aLoopTaskRewardWindow = new LoopTaskRewardWindow();
                data = UIObject.AddAndCreateConnection<LoopTaskRewardWindowData>(m_aObj, null);
                tm = data;
                m_aLoopTaskRewardWindow.Init(data);
                AddWindowToList(m_aLoopTaskRewardWindow);
            }
        }

        public override void Close()
        {
            base.Close();
            // After the first Close the window reference is null, so later calls skip the window
            // cleanup.
            if (m_aLoopTaskRewardWindow != null)
            {
                RemoveWindowFromList(m_aLoopTaskRewardWindow);
                m_aLoopTaskRewardWindow.Clean();
                m_aLoopTaskRewardWindow = null;
                data = null;
            }
        }

        public void SetRewardData(List<LoopTaskItemInfo> list, int caseId, int curNum, int maxNum, string caseOver)
        {
            curCaseNum = curNum;
            caseMaxNum = maxNum;
            curCaseID = caseId;
            caseOverDes = caseOver;
            itemInfoList.Clear();
            // The field takes the caller's list reference rather than a copy of it.
            itemInfoList = list;
            // When the window is already open, only these fields change, and the window reads them
            // only in its Init.
            if (!IsOpen)
            {
                Open();
            }
        }
    }
}
