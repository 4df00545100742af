/*
 * Drives the ranking screen. It stores the chosen tab, sub-tab, dungeon id, page number and
 * opening source, asks the server for one page at a time, and turns each reply into cloned rows
 * under a scrolling table. A single instance lives on UIManager and is reached through
 * GetInstance. Once the prefab loads, LoadResObjOk builds a RankingWindow, whose menu code calls
 * RequestRankingItemData. Replies with id 86 reach RefreshRanking and then AppendRankingItemData,
 * which adds rows below those already shown. Close resets the stored state and re-shows the
 * FuBenJieSuan or FengYunBang screens if they are open underneath.
 */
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
    /// 排行榜窗口管理类
    /// </summary>
    public class RankingWindowManager : BaseUIWindowManager
    {
        #region 全局变量

        /// <summary>
        /// Built once per load in LoadResObjOk and set to null in Close. Reply handling and the row
        /// code use it.
        /// </summary>
        private RankingWindow window;
        private RankingWindowData data;
        /// <summary>
        /// The row expansion panel opened last by OnClickOpenChildEvent. It is hidden before
        /// another one opens.
        /// </summary>
        private GameObject selectObj;

        // 记录当前打开 排行榜 的大Tab及子Tab
        public RANKING_TAB currentTab;
        /// <summary>
        /// Decides the request type byte. It also decides whether AppendRankingItemData shows
        /// values as soul-fight titles instead of numbers.
        /// </summary>
        public RANKING_CHILD_TAB currentChildTab = RANKING_CHILD_TAB.PLAYER_LEVEL;

        // 记录打开来源、副本及页码
        public FromWindow currentFrom = FromWindow.DEFAULT;
        /// <summary>
        /// Sent with the request only for list type 33.
        /// </summary>
        public int currentFuBenId;
        /// <summary>
        /// The last page requested. 0 means nothing is loaded yet, and the "more" button asks for
        /// this value plus one.
        /// </summary>
        public int currentPageNum;
        public GameObject currentRankingItemSelectedObj;
        #endregion

        #region 初始化以及资源加载(包括关闭时使用) 

        /// <summary>
        /// Creates the single instance on first use and stores it on UIManager. VInit runs before
        /// FullScreen is set, so the flag ends true either way.
        /// </summary>
        public static RankingWindowManager GetInstance()
        {
            if (UIManager.rankingWindowManager == null)
            {
                UIManager.rankingWindowManager = new RankingWindowManager();
                UIManager.rankingWindowManager.VInit();
                UIManager.rankingWindowManager.FullScreen = true;
            }
            return UIManager.rankingWindowManager;
        }

        /// <summary>
        /// Sets the prefab path, draw depth 14, the full-screen flag and the window type for this
        /// screen.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/N_PaihangWindow";
            nUIdepth = 14;
            FullScreen = true;
            WindowType = UIWindowType.RANKING;
        }

        /// <summary>
        /// Passes straight to the base Open. The tab state must be set beforehand, for example
        /// through the four-argument Open below.
        /// </summary>
        public override void Open(CallBackDelegate openCallBack = null, object parameter = null, LoadWindowInfo info = null)
        {
            base.Open(openCallBack, parameter, info);
        }

        /// <summary>
        /// Resets tab, source, dungeon and page first, so the next plain Open starts on the level
        /// list. The window is cleaned and dropped only after base.Close and after the screens
        /// underneath are restored. data is cleared too, so later replies find no window.
        /// </summary>
        public override void Close()
        {
            currentTab = RANKING_TAB.RANK_HERO;
            currentChildTab = RANKING_CHILD_TAB.PLAYER_LEVEL;
            currentFrom = FromWindow.DEFAULT;
            currentFuBenId = 0;
            currentPageNum = 0;

            if (window != null)
            {
                RemoveWindowFromList(window);
            }
            base.Close();

            // A dungeon result screen that is still open is shown again, and the joystick is kept
            // off while it is up.
            if (FuBenJieSuanWindowManager.GetInstance().IsOpen)
            {
                FuBenJieSuanWindowManager.GetInstance().ShowAndHide(true);
                MainWindowManager.GetInstance().JoystickActive = false;
            }

            // Re-enables the two pedestal effect objects on that screen when they exist.
            if (FengYunBangWindowManager.GetInstance().IsOpen)
            {
                FengYunBangWindowData fengyunbangData = FengYunBangWindowManager.GetInstance().GetWindowData();
                if (fengyunbangData != null)
                {
                    if (fengyunbangData.diZuoEffParObj_1 != null)
                    {
                        fengyunbangData.diZuoEffParObj_1.SetActive(true);
                    }

                    if (fengyunbangData.diZuoEffParObj_2 != null)
                    {
                        fengyunbangData.diZuoEffParObj_2.SetActive(true);
                    }
                }
            }

            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }

        // 注册服务器应答包
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();

            // Replies with command id 86 go to RefreshRanking. The removal below must use the same
            // id and delegate.
            CommandManager.GetIns().VAddListener(RefreshRanking, 86);
        }

        // 移除服务器应答包
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();

            CommandManager.GetIns().VRemoveListener(RefreshRanking, 86);
        }

        /// <summary>
        /// Runs when the prefab has loaded. It binds RankingWindowData to the root, exposes it as
        /// tm, and attaches RankingItemData to the row template so every clone made in
        /// AppendRankingItemData already has it.
        /// </summary>
        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<RankingWindowData>(m_aObj);
                tm = data;
                UIObject.AddAndCreateConnection<RankingItemData>(data.rankingItemTemplateObj);

                // Built only when no window exists. Its Init reads the stored tab and so sends the
                // first page request.
                if (window == null)
                {
                    window = new RankingWindow();
                    window.Init(data);
                    AddWindowToList(window);
                    TTools.SetLayer(m_aObj.transform, 19);
                }
                // Lowers the window's local z by 30 each time this runs and keeps x and y.
                window.windowData.transform.localPosition = new Vector3(window.windowData.transform.localPosition.x, window.windowData.transform.localPosition.y, window.windowData.transform.localPosition.z - 30f);
            }
        }
        #endregion

        #region 服务器返回相关

        /// <summary>
        /// 获取下一页页码
        /// </summary>
        public int GetNextPageNum()
        {
            // Only computes the number; currentPageNum changes when RequestRankingItemData is
            // called with it. After page 2 it returns 3.
            return currentPageNum + 1;
        }

        /// <summary>
        /// 刷新排行榜数据
        /// </summary>
        /// <param name="cmd"></param>
        private void RefreshRanking(IEngineCommandDataPtr cmd)
        {
            // Pages that arrive while the window is closed (or for the ranking-battle window, which
            // listens for the same replies) are dropped.
            if (window == null)
                return;
            // The reply is read as a RankingBackCommand. Its back payload carries the rows, the
            // paging values and the player's own rank.
            RankingBackCommand backdata = cmd as RankingBackCommand;
            AppendRankingItemData(backdata.back);
        }

        /// <summary>
        /// 获取 斗魂阶别名称
        /// </summary>
        /// <param name="douHunRealm"></param>
        /// <returns></returns>
        private string GetDouHunStarLevelName(int douHunRealm, bool isHero)
        {
            // 首先 要确保 斗魂等级 数据已经同步
            Table_SoulFightContent soulfightInfo = TableManager.GetSoulfightContentByNodeId(douHunRealm);
            // Returns an empty string when the node id has no table entry.
            if (soulfightInfo == null)
                return string.Empty;

            // 特殊处理：策划中斗魂珠的阶级和星级有直接的交叉 + 影响 因此 这里是这样写的
            int starLevel = soulfightInfo.GetRealmNodeByNodeId(douHunRealm).orderNum;
            // On the hero's own row, both star and realm move to the next node when
            // DouHunWindowManager.ShowNextInfo() is true; other players' rows show their own value.
            if (isHero && DouHunWindowManager.GetInst().ShowNextInfo())
            {
                // Uses the next node's order for the star part, so the hero's own row shows one
                // step ahead.
                starLevel = DouHunWindowManager.GetInst().GetNextNodeLevelInfo().orderNum;
            }

            // Star orders 1 to 9 map to a star label. Any other value leaves the star part empty,
            // but the realm title is still added.
            string starLevelName = string.Empty;
            switch (starLevel)
            {
                case 1: starLevelName = StringUtil.GetText("一星"); break;
                case 2: starLevelName = StringUtil.GetText("二星"); break;
                case 3: starLevelName = StringUtil.GetText("三星"); break;
                case 4: starLevelName = StringUtil.GetText("四星"); break;
                case 5: starLevelName = StringUtil.GetText("五星"); break;
                case 6: starLevelName = StringUtil.GetText("六星"); break;
                case 7: starLevelName = StringUtil.GetText("七星"); break;
                case 8: starLevelName = StringUtil.GetText("八星"); break;
                case 9: starLevelName = StringUtil.GetText("九星"); break;
            }

            // The realm title comes from the content entry's own orderNum, not from the node's.
            starLevel = soulfightInfo.orderNum;
            if (isHero && DouHunWindowManager.GetInst().ShowNextInfo())
            {
                // In the same case the hero's realm also moves up by one.
                starLevel += 1;
            }

            // Realm orders repeat every 12. Order 13 gives 1, the first title, and order 11 moved
            // up to 12 gives 0, the last title. A negative order gives a negative remainder and
            // falls to default, which returns an empty string.
            switch (starLevel % 12)
            {
                case 1: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗者"));
                case 2: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗师"));
                case 3: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("大斗师"));
                case 4: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗灵"));
                case 5: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗王"));
                case 6: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗皇"));
                case 7: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗宗"));
                case 8: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗尊"));
                case 9: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗圣"));
                case 10: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗帝"));
                case 11: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗神"));
                case 0:
                case 12: return string.Format("{0} {1}", starLevelName, StringUtil.GetText("斗仙"));
                default: return string.Empty;
            }
        }

        /// <summary>
        /// 添加 新加载的 排行榜 数据
        /// </summary>
        /// <param name="data"></param>
        private void AppendRankingItemData(RankingCommandBack data)
        {
            // Adds one cloned row per entry to the existing table, so "more" pages stack under
            // earlier ones; only RankingWindow.CloseMenu removes rows. An empty list adds nothing
            // but still updates the more button and the own-rank label.
            List<RankingContent> rankingDataList = data.rankingContentList;
            int rankingDataCount = rankingDataList.Count;
            int templateObjNum = 0;

            GameObject rankingItemObj = null;
            RankingItemData rankingData = null;
            RankingContent content = null;

            for (int i = 0; i < rankingDataCount; i++)
            {
                content = rankingDataList[i];
                // Each row is named the table's current child count plus 1000. With 20 children
                // present, the next row is named 1020.
                templateObjNum = window.windowData.rankingItemUItable.gameObject.transform.childCount + 1000;
                rankingItemObj = UnityEngine.Object.Instantiate(window.windowData.rankingItemTemplateObj) as GameObject;
                rankingItemObj.name = templateObjNum + "";
                rankingItemObj.transform.parent = window.windowData.rankingItemUItable.gameObject.transform;
                // After parenting, local position is zeroed and scale reset. Reposition below does
                // the layout.
                rankingItemObj.transform.localPosition = Vector3.zero;
                rankingItemObj.transform.localScale = Vector3.one;

                // Relies on the template carrying RankingItemData, which LoadResObjOk attaches.
                rankingData = rankingItemObj.GetComponent<RankingItemData>();
                // 排行榜排名
                switch (content.id)
                {
                    // Ranks 1 to 3 show a medal sprite and hide the number label, while lower
                    // ranks hide the sprite. The label text is overwritten further down either
                    // way.
                    case 1:
                        rankingData.rankingIdSpt.spriteName = "风云榜-第一";
                        rankingData.rankingIdLbl.gameObject.SetActive(false);
                        break;

                    case 2:
                        rankingData.rankingIdSpt.spriteName = "风云榜-第二";
                        rankingData.rankingIdLbl.gameObject.SetActive(false);
                        break;

                    case 3:
                        rankingData.rankingIdSpt.spriteName = "风云榜-第三";
                        rankingData.rankingIdLbl.gameObject.SetActive(false);
                        break;

                    default:
                        rankingData.rankingIdSpt.gameObject.SetActive(false);
                        rankingData.rankingIdLbl.text = content.id + "";
                        break;
                }

                string customColor = string.Empty;

                // 以下直接为排行榜数据
                if (content.roleId == PlayerGameInfo.GetInst().Data.IndexID)
                {
                    // The player's own row gets the tint and no click handlers, so it cannot be
                    // expanded or used to view, chat with or copy oneself.
                    customColor = "[ffdc73]";
                }
                else
                {
                    UIEventListener.Get(rankingData.childObj).onClick = OnClickOpenChildEvent;
                    // The role id and name are kept in the buttons' object names, and the click
                    // handlers read them back from obj.name.
                    rankingData.propertiesBtnObj.name = content.roleId + "";
                    UIEventListener.Get(rankingData.propertiesBtnObj).onClick = OnClickPropertiesBtnEvent;

                    rankingData.privateChatBtnObj.name = content.name;
                    UIEventListener.Get(rankingData.privateChatBtnObj).onClick = OnClickPrivateChatBtnEvent;

                    rankingData.copyNameBtnObj.name = content.name;
                    UIEventListener.Get(rankingData.copyNameBtnObj).onClick = OnClickCopyBtnBtnEvent;
                }

                // Every text on the row gets the same colour prefix, which is empty for other
                // players.
                rankingData.rankingIdLbl.text = string.Format("{0}{1}", customColor, content.id.ToString());
                rankingData.playerNameLbl.text = string.Format("{0}{1}", customColor, content.name);
                if (currentChildTab == RANKING_CHILD_TAB.PLAYER_DOUHUN)
                {
                    // The hero flag lets the player's own row use the next-node values.
                    rankingData.valueLbl.text = string.Format("{0}{1}", customColor, GetDouHunStarLevelName(content.value, content.roleId == PlayerGameInfo.GetInst().Data.IndexID));
                }
                else
                {
                    rankingData.valueLbl.text = string.Format("{0}{1}", customColor, content.value.ToString());
                }
                // Each new row starts collapsed.
                rankingData.childOpenObj.SetActive(false);
                // An id with no title entry leaves the title label blank.
                Table_ChengHaoInfo chengHaoInfo = TableManager.GetChengHaoInfo(content.designation);
                if (chengHaoInfo != null)
                {
                    rankingData.designationLbl.text = customColor + chengHaoInfo.name;
                }
                else
                {
                    rankingData.designationLbl.text = string.Empty;
                }
            }

            // The more button shows only when the server's current page is above 0 and is not the
            // last page. Page 3 of 5 shows it; page 5 of 5 hides it.
            if (data.currentPageNum <= 0 || data.currentPageNum == data.totalPageCount)
                window.windowData.moreBtnParentObj.SetActive(false);
            else
                window.windowData.moreBtnParentObj.SetActive(true);

            // Lays out the table once, after all new rows are added.
            window.windowData.rankingItemUItable.Reposition();

            // 更新我的排名情况
            if (data.myRank <= 0)
            {
                // A rank of 0 or less means the player is not on this list.
                window.windowData.myRankingLbl.text = StringUtil.GetText("[3cadd2]未上榜");
            }
            else
            {
                window.windowData.myRankingLbl.text = StringUtil.GetText("[3cadd2]我的排名  {0}", data.myRank);
            }
        }

        /// <summary>
        /// 打开排行子项按钮事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickOpenChildEvent(GameObject obj)
        {
            // Hides the previously opened panel first, so at most one row panel is open after the
            // toggle.
            if (selectObj != null)
            {
                selectObj.SetActive(false);
            }
            GameObject childOpenObj = null;
            // The clicked object must sit directly under the row that carries RankingItemData.
            // Otherwise nothing toggles, but the table is still repositioned.
            if (obj != null
                && obj.transform.parent != null
                && obj.transform.parent.GetComponent<RankingItemData>() != null)
            {
                childOpenObj = obj.transform.parent.GetComponent<RankingItemData>().childOpenObj;
            }
            if (childOpenObj != null)
            {
                if (childOpenObj.activeSelf)
                {
                    childOpenObj.SetActive(false);
                }
                else
                {
                    selectObj = childOpenObj;
                    childOpenObj.SetActive(true);
                }
            }
            if (window != null
                && window.windowData != null)
            {
                // Repositioning moves the rows below to fit the opened or closed panel.
                window.windowData.rankingItemUItable.Reposition();
            }
        }
        #endregion

        private void OnClickPropertiesBtnEvent(GameObject obj)
        {
            // The role id was written into the button name when the row was built.
            int playerId = int.Parse(obj.name);
            BackPackManager.GetInstance().OpenLookOtherPlayer(playerId);
        }

        private void OnClickPrivateChatBtnEvent(GameObject obj)
        {
            // Closes the ranking screen first, which also resets its stored source. It then opens
            // a private chat with the row's name and passes the ranking window as the source.
            Close();
            ChatWindowManager.GetInstance().Open(ChatChannelType.Private, obj.name, null, FromWindow.RANKING_WINDOW);
        }

        private void OnClickCopyBtnBtnEvent(GameObject obj)
        {
            // Copies the name stored in the button name to the clipboard, then shows a
            // confirmation message.
            NGUITools.clipboard = obj.name;
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("复制成功！"), false, false);
        }

        /// <summary>
        /// Stores tab, sub-tab, dungeon and source on the shared instance and resets the page to 0.
        /// The window opens only when closed; if it is already open, only these fields change and
        /// the shown menu is not rebuilt here.
        /// </summary>
        public void Open(RANKING_TAB tab, RANKING_CHILD_TAB childTab, int fubenId, FromWindow fromWindow)
        {
            GetInstance().currentChildTab = childTab;
            GetInstance().currentTab = tab;
            GetInstance().currentFuBenId = fubenId;
            GetInstance().currentPageNum = 0;
            GetInstance().currentFrom = fromWindow;

            if (GetInstance().IsOpen == false)
                GetInstance().Open();
        }

        #region 客户端发给服务器相关

        /// <summary>
        /// 排行榜 请求数据 
        /// </summary>
        /// <param name="pageNum">请求第几页</param>
        public void RequestRankingItemData(int pageNum)
        {
            if (window != null && window.windowData != null)
            {
                // Hides the more button until the reply arrives. AppendRankingItemData decides
                // whether to show it again.
                window.windowData.moreBtnParentObj.SetActive(false);
            }
            currentPageNum = pageNum;
            // The sub-tab enum value is sent as one byte.
            byte rankingClassType = (byte)currentChildTab;
            RequestCommand cmd = new RequestCommand();
            // Message layout: command 26000, the list type byte, the page as a byte, and the
            // dungeon id only for type 33.
            cmd.add(26000);
            cmd.add(rankingClassType);
            // Only the low 8 bits of the page are sent, so page 256 would go out as 0.
            cmd.add((byte)currentPageNum);
            if (rankingClassType == 33)
            {
                // 请求副本评分，带上副本编号。
                cmd.add(currentFuBenId);
            }
            this.Net.VSendMessage(cmd);
        }
        #endregion
    }
}
