/*
 * Drives a paged ranking list: on load it wires the tab, close and more buttons and requests page
 * 1 of the current tab. Each server reply on command 86 appends one row per entry under the item
 * parent, and shows the more button's container only while further pages remain. Switching tab
 * clears the rows and restarts at page 1, and the more button asks for the next page. The tab and
 * page live in static fields, so the last chosen tab carries over to the next opening.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class FengYunBangRankingWindowManager : BaseUIWindowManager
    {

        FengYunBangRankingWindow window = null;
        FengYunBangRankingWindowData data = null;

        /// <summary>
        /// This field is static, so it outlives Close; InitUIInfo resets only the page, not the
        /// tab.
        /// </summary>
        private static RANKING_CHILD_TAB currentTab = RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_RANKING;
        private static int currentPageNum = 1;

        public static FengYunBangRankingWindowManager GetInstance()
        {
            if (UIManager.fengYunBangRankingWindowManager == null)
            {
                UIManager.fengYunBangRankingWindowManager = new FengYunBangRankingWindowManager();
                UIManager.fengYunBangRankingWindowManager.VInit();
                // FullScreen is switched off only once, when the instance is first created.
                UIManager.fengYunBangRankingWindowManager.FullScreen = false;
            }

            return UIManager.fengYunBangRankingWindowManager;
        }

        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/FengyunbangWindow";
            this.nUIdepth = 16;
            this.disPoseAllUI = false;
            this.WindowType = UIWindowType.FENG_YUN_BANG_RANKING;
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void Close()
        {
            RemoveWindowFromList(window);
            base.Close();

            if (window != null)
            {
                window.Clean();
                window = null;
            }

            data = null;
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // RefreshRanking receives replies for command 86 while this listener is registered;
            // the matching removal follows below.
            CommandManager.GetIns().VAddListener(RefreshRanking, 86);
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(RefreshRanking, 86);
        }

        private void RefreshRanking(IEngineCommandDataPtr cmd)
        {
            // Pages for a closed window (or for the ranking window) are dropped.
            if (window == null)
                return;
            // Assumes the command is a RankingBackCommand; rows are appended, never replaced.
            RankingBackCommand rankingCmd = cmd as RankingBackCommand;
            AppendRankingItemData(rankingCmd.back);
        }

        private void AppendRankingItemData(RankingCommandBack data)
        {
            List<RankingContent> cList = data.rankingContentList;

            int tempIndex = 0;
            GameObject itemObj = null;
            FengYunBangRankingItemData itemData = null;
            RankingContent rankingContent = null;

            for (int i = 0; i < cList.Count; i++)
            {
                rankingContent = cList[i];

                // Each row is named after the current child count plus 1000, so with 3 children
                // already present the new row is "1003".
                tempIndex = window.windowData.rankingItemParentObj.transform.childCount + 1000;

                itemObj = GameObject.Instantiate(window.windowData.rankingItemTemplateObj) as GameObject;

                itemObj.name = tempIndex + string.Empty;

                itemObj.transform.parent = window.windowData.rankingItemParentObj.transform;
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;

                itemData = itemObj.GetComponent<FengYunBangRankingItemData>();

                itemData.rankingLbl.text = rankingContent.id + string.Empty;
                itemData.nameLbl.text = rankingContent.name;
                itemData.battleCapacityLbl.text = rankingContent.value + string.Empty;

                // The table is repositioned after every row and once more after the loop, so an
                // empty page still gets a layout pass.
                window.windowData.rankingItemParentObj.GetComponent<UITable>().Reposition();
            }

            // The more button's grandparent is hidden on the last page or on a non-positive page:
            // page 2 of 2 hides it, and page 1 of 3 shows it.
            if (data.currentPageNum <= 0 || data.currentPageNum == data.totalPageCount)
            {
                window.windowData.moreBtnObj.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                window.windowData.moreBtnObj.transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
            }

            window.windowData.rankingItemParentObj.GetComponent<UITable>().Reposition();
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                // A new window and data component are taken on every load and passed to the base
                // class through tm.
                window = new FengYunBangRankingWindow();
                data = m_aObj.GetComponent<FengYunBangRankingWindowData>();
                this.tm = data;
                window.Init(data);
                this.AddWindowToList(window);
                FengYunBangRankingWindowManager.GetInstance().CanShowFullScreen = true;

                // Puts the loaded object on layer 19 through TTools.SetLayer.
                MelroLix.ARpg.Engine.TTools.SetLayer(m_aObj.transform, 19);

                InitUIInfo();
            }
        }

        private void InitUIInfo()
        {

            int totalRankingNum = window.windowData.rankingBtnObjList.Count;
            for (int i = 0; i < totalRankingNum; i++)
            {
                UIEventListener.Get(window.windowData.rankingBtnObjList[i]).onClick = OnClickRankingBtnEvent;
            }

            UIEventListener.Get(window.windowData.closeBtnObj).onClick = OnClickCloseEvent;
            UIEventListener.Get(window.windowData.moreBtnObj).onClick = OnClickMoreBtnEvent;

            currentPageNum = 1;
            RequestRankingData();
        }

        private void OnClickMoreBtnEvent(GameObject obj)
        {
            // The next page is appended to the rows already shown; ClearRankingData is not called
            // here.
            currentPageNum += 1;
            RequestRankingData();
        }

        private void OnClickCloseEvent(GameObject obj)
        {
            this.Close();
        }

        private void OnClickRankingBtnEvent(GameObject obj)
        {
            FengYunBangRankingBtnData btnData = obj.GetComponent<FengYunBangRankingBtnData>();

            // Clicking the tab already shown does nothing, so its rows are not reloaded.
            if (currentTab == btnData.tab)
            {
                return;
            }

            // Rows are cleared before the tab changes, so the new tab's page 1 starts on an empty
            // list.
            ClearRankingData();

            currentTab = btnData.tab;

            currentPageNum = 1;

            RequestRankingData();
        }

        private void ClearRankingData()
        {
            int totalChildCount = window.windowData.rankingItemParentObj.transform.childCount;

            List<GameObject> needCleanChildList = new List<GameObject>(totalChildCount);

            GameObject childObj = null;
            // Children are collected first and destroyed in a second pass; the child named "9000"
            // is kept.
            for (int i = 0; i < totalChildCount; i++)
            {
                childObj = window.windowData.rankingItemParentObj.transform.GetChild(i).gameObject;
                if (!childObj.name.Equals("9000"))
                {
                    needCleanChildList.Add(childObj);
                }
            }

            for (int i = 0; i < needCleanChildList.Count; i++)
            {
                GameObject obj = needCleanChildList[i];

                if (obj != null)
                {
                    Object.Destroy(obj);
                }
            }

            window.windowData.rankingItemParentObj.GetComponent<UITable>().Reposition();
            // Hides the more button's container and sets the vertical scroll bar to 0 until the
            // next reply decides again.
            window.windowData.moreBtnObj.transform.parent.transform.parent.gameObject.SetActive(false);
            window.windowData.rankingItemParentObj.GetComponent<UIScrollView>().verticalScrollBar.value = 0f;
        }

        public void RequestRankingData()
        {
            // The tab and the page are each sent as one byte after the command id 26000.
            byte catField = (byte)(int)currentTab;
            RequestCommand request = new RequestCommand();
            request.add(26000);
            request.add(catField);
            request.add((byte)currentPageNum);
            Net.VSendMessage(request);
        }

        private void RequestPurchaseCountPrice()
        {
            RequestCommand request = new RequestCommand();
            request.add(110007);
            // Sends command id 110007, followed by a byte 0 and the value 21.
            request.add((byte)0);
            request.add(21);
            Net.VSendMessage(request);
        }
    }
}
