/*
 * Builds and drives the ranking screen's menu: a column of main tabs, each with a foldable list of
 * sub-tabs, beside the table of ranking rows. It reads and writes the selection stored on
 * RankingWindowManager. Picking a sub-tab runs OpenMenu, which clears the rows through CloseMenu,
 * expands the chosen main tab, highlights the sub-tab and asks the manager for page 1. Button
 * object names carry data: main tabs hold their index and sub-tabs an "index_child+100" pair that
 * the click handlers parse back. The close and back buttons both go through the manager's Close.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Game;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using System.Text.RegularExpressions;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// 排行榜窗口
/// </summary>
public class RankingWindow : UIWindow
{
    /// <summary>
    /// Set in Init. Every method here expects it to be non-null with its lists filled.
    /// </summary>
    public RankingWindowData windowData;
    /// <summary>
    /// The sub-tab label highlighted last. It is set back to the plain colour when another sub-tab
    /// is picked.
    /// </summary>
    private UILabel selectRankingLbl;

    public RankingWindow(){}

    /// <summary>
    /// Must receive a RankingWindowData, because the cast throws for any other Window. InitUI runs
    /// at once and sends the first request.
    /// </summary>
    public override void Init(Window data)
    {
        base.Init();
        windowData = (RankingWindowData)data;
        InitUI();
    }

    public void InitUI()
    {
        StartPlayRankingTitleEffect();

        RankingTabData mainTabData = null;
        // mainTabObjList and mainTabSCList are read at the same index, so they must hold the main
        // tabs in the same order.
        for (int i = 0; i < windowData.mainTabObjList.Count; i++)
        {
            mainTabData = windowData.mainTabSCList[i];
            // Main tab names are just their index, for example "2".
            windowData.mainTabObjList[i].name = i + "";
            UIEventListener.Get(windowData.mainTabObjList[i]).onClick = OnClickRankingMainTabEvent;

            for (int j = 0; j < mainTabData.childTabObjList.Count; j++)
            {
                // Sub-tab names pair the main index with the child index plus 100, so main tab 2,
                // child 0 becomes "2_100".
                mainTabData.childTabObjList[j].name = string.Format("{0}_{1}", i, j + 100);
                UIEventListener.Get(mainTabData.childTabObjList[j]).onClick = OnClickRankingChildTabEvent;
            }

            // All sub-tab panels start folded; OpenMenu unfolds the selected one.
            if (mainTabData.childTabParentObj.activeSelf)
                mainTabData.childTabParentObj.SetActive(false);
        }

        windowData.mainTabUITabel.Reposition();
        UIEventListener.Get(windowData.moreBtnObj).onClick = OnClickMoreBtnEvent;
        UIEventListener.Get(windowData.closeBtnObj).onClick = OnClickCloseBtnEvent;
        UIEventListener.Get(windowData.goBackBtnObj).onClick = OnClickGoBackBtnEvent;

        // Opens on the selection the manager holds. With isClick left false, the tab column is
        // also scrolled to show it.
        OpenMenu(RankingWindowManager.GetInstance().currentTab, RankingWindowManager.GetInstance().currentChildTab, RankingWindowManager.GetInstance().currentFuBenId);
    }

    /// <summary>
    /// 开始播放 排行榜 标题特效
    /// </summary>
    private void StartPlayRankingTitleEffect()
    {
        // Turns on the title effects and places two of them at fixed local positions on either
        // side.
        windowData.effect1Obj.SetActive(true);
        NGUITools.SetActive(windowData.effect4Obj, true); 
        NGUITools.SetActive(windowData.effect5Obj, true);

        windowData.effect4Obj.transform.localPosition = new Vector3(156f,34f,0f); 
        windowData.effect5Obj.transform.localPosition = new Vector3(-192f,34f,0f);
    }

    /// <summary>
    /// 关闭按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickCloseBtnEvent(GameObject obj)
    {
        RankingWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// 返回按钮事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickGoBackBtnEvent(GameObject obj)
    {
        // The flag is cleared on every back press and set again only when this handler reopens the
        // activity screen.
        ActivityWindowManager.GetInstance().isHuanjingluopan = false;

        // The source is read once, before Close resets it to DEFAULT. Each case closes this window
        // and reopens its source screen when that screen is not already open.
        switch (RankingWindowManager.GetInstance().currentFrom)
        {
            case FromWindow.ACTIVITY_WINDOW:
                RankingWindowManager.GetInstance().Close();
                if (!ActivityWindowManager.GetInstance().IsOpen)
                {
                    ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
                    ActivityWindowManager.GetInstance().isHuanjingluopan = true;
                }
                break;
            case FromWindow.FENGYUN_WINDOW:

                RankingWindowManager.GetInstance().Close();
                if (!FengYunBangWindowManager.GetInstance().IsOpen)
                {
                    FengYunBangWindowManager.GetInstance().Open();
                }

                break;
            case FromWindow.FUBEN_CALC:
                RankingWindowManager.GetInstance().Close();
                if (!FuBenJieSuanWindowManager.GetInstance().IsOpen)
                {
                    FuBenJieSuanWindowManager.GetInstance().Open();
                }
                break;

            default:
                RankingWindowManager.GetInstance().Close();
                break;
        }
    }

    /// <summary>
    /// 加载更多 按钮事件 
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickMoreBtnEvent(GameObject obj)
    {
        // Requests the page after the last one requested. The more button stays hidden until the
        // reply comes back.
        int pageNum = RankingWindowManager.GetInstance().GetNextPageNum();
        RankingWindowManager.GetInstance().RequestRankingItemData(pageNum);
    }

    /// <summary>
    /// 释放 排行榜 子目录
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickRankingChildTabEvent(GameObject obj)
    {
        if (windowData == null || windowData.mainTabSCList == null)
            return;

        // Splits a name such as "2_100" back into main index 2 and child index 0.
        int mainTabIndex = int.Parse(obj.name.Split('_')[0].ToString());
        int childTabIndex = int.Parse(obj.name.Split('_')[1].ToString());
        childTabIndex = childTabIndex - 100;

        RANKING_TAB currentRankingTabPage = windowData.mainTabSCList[mainTabIndex].TabIndex;
        RANKING_CHILD_TAB currentRankingChlidTabPage = windowData.mainTabSCList[mainTabIndex].childTabSCList[childTabIndex].childTabIndex;

        RankingChildTabData childTabScpit = windowData.mainTabSCList[mainTabIndex].childTabSCList[childTabIndex];
        // Clicking the sub-tab that is already selected does nothing, so no repeat page-1 request
        // is sent.
        if (childTabScpit.isSelected)
            return;

        int currentFuBenId = childTabScpit.fuBenID;
        // isClick true keeps the tab column's scroll where it is. The row list is scrolled back to
        // its start instead.
        OpenMenu(currentRankingTabPage, currentRankingChlidTabPage, currentFuBenId,true);
        windowData.rankingItemUItable.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 打开指定 排行榜 选项
    /// </summary>
    /// <param name="tab">大标题的选项类型</param>
    /// <param name="childTab">小标题的选项类型</param>
    /// <param name="fuBenId">默认副本Id(当前仅用来验证 故事本的评分)</param>
    public void OpenMenu(RANKING_TAB tab,RANKING_CHILD_TAB childTab,int fuBenId, bool isClick = false)
    {
        // Stores the selection first, because RequestRankingItemData reads the sub-tab and dungeon
        // id from the manager.
        RankingWindowManager.GetInstance().currentTab = tab;
        RankingWindowManager.GetInstance().currentChildTab = childTab;
        RankingWindowManager.GetInstance().currentFuBenId = fuBenId;
        windowData.rankingValueTitleNameLbl.text = GetRankingItemTitle(childTab);
        // The name column header is found as the child named 名称 under the value header's parent.
        windowData.rankingValueTitleNameLbl.transform.parent.transform.Find("名称").GetComponent<UILabel>().text = GetRankingItemNameTitle(childTab);

        // Clears all rows and resets the page before anything is requested, so page 1 fills an
        // empty table.
        CloseMenu();
        // Will hold the summed height of the main tabs up to and including the chosen one, plus
        // its sub-tabs up to and including the selected one, which is how far down the selection
        // sits.
        float totalHeight = 0f;
        for (int i = 0; i < windowData.mainTabSCList.Count; i++)
        {
            totalHeight += NGUIMath.CalculateRelativeWidgetBounds(windowData.mainTabSCList[i].transform).size.y;

            // Only the first main tab with this TabIndex is expanded, since the loop breaks after
            // it.
            if (windowData.mainTabSCList[i].TabIndex == tab)
            {
                windowData.mainTabSCList[i].childTabParentObj.SetActive(true);
                windowData.mainTabSCList[i].isOpen = true;

                List<RankingChildTabData> childRankingTabList = windowData.mainTabSCList[i].childTabSCList;
                // Stays true until the selected sub-tab is found, and only sub-tabs before it add
                // their height.
                bool isSelected = true;
                for (int j = 0; j < childRankingTabList.Count; j++)
                {
                    if (childRankingTabList[j].childTabIndex == childTab)
                    {
                        // With a dungeon id, a sub-tab of this type is selected only when its
                        // fuBenID matches. If none matches, no page is requested.
                        if (fuBenId > 0)
                        {
                            if (childRankingTabList[j].fuBenID == fuBenId)
                            {
                                totalHeight += NGUIMath.CalculateRelativeWidgetBounds(childRankingTabList[j].transform).size.y;
                                isSelected = false;

                                childRankingTabList[j].isSelected = true;
                                childRankingTabList[j].bgSpt.spriteName = childRankingTabList[j].selectedBgSptName;

                                // Sets the old highlight back to the plain colour by removing the
                                // bracketed tag: the span from the first '[' to the last ']',
                                // provided it holds no ')'.
                                if (selectRankingLbl != null)
                                    selectRankingLbl.text = string.Format("[b0f5ff]{0}", Regex.Replace(selectRankingLbl.text, @"\[[^)]*\]", string.Empty, RegexOptions.IgnoreCase));

                                // The new selection gets the highlight colour and becomes the
                                // label to restore next time.
                                childRankingTabList[j].nameLbl.text = string.Format("[6cd950]{0}", Regex.Replace(childRankingTabList[j].nameLbl.text, @"\[[^)]*\]", string.Empty, RegexOptions.IgnoreCase));
                                selectRankingLbl = childRankingTabList[j].nameLbl;
                                // Each selection requests page 1 of the new list.
                                RankingWindowManager.GetInstance().RequestRankingItemData(1);
                            }
                            else
                            {
                                childRankingTabList[j].isSelected = false;
                                childRankingTabList[j].bgSpt.spriteName = childRankingTabList[j].defaultBgSptName;

                                if (isSelected)
                                    totalHeight += NGUIMath.CalculateRelativeWidgetBounds(childRankingTabList[j].transform).size.y;
                            }
                        }
                        else
                        {
                            // Without a dungeon id, a sub-tab is matched on its type alone.
                            isSelected = false;
                            totalHeight += NGUIMath.CalculateRelativeWidgetBounds(childRankingTabList[j].transform).size.y;

                            childRankingTabList[j].isSelected = true;
                            childRankingTabList[j].bgSpt.spriteName = childRankingTabList[j].selectedBgSptName;

                            if (selectRankingLbl != null)
                                selectRankingLbl.text = string.Format("[b0f5ff]{0}", Regex.Replace(selectRankingLbl.text, @"\[[^)]*\]", string.Empty, RegexOptions.IgnoreCase));

                            childRankingTabList[j].nameLbl.text = string.Format("[6cd950]{0}", Regex.Replace(childRankingTabList[j].nameLbl.text, @"\[[^)]*\]", string.Empty, RegexOptions.IgnoreCase));
                            selectRankingLbl = childRankingTabList[j].nameLbl;
                            RankingWindowManager.GetInstance().RequestRankingItemData(1);
                        }
                    }
                    else
                    {
                        // Sub-tabs of other types are shown unselected, and those above the
                        // selection add their height.
                        if (isSelected)
                        {
                            totalHeight += NGUIMath.CalculateRelativeWidgetBounds(childRankingTabList[j].transform).size.y;
                        }
                        childRankingTabList[j].isSelected = false;
                        childRankingTabList[j].bgSpt.spriteName = childRankingTabList[j].defaultBgSptName;
                    }
                }
                // Lays the tab column out again now that one panel is open.
                windowData.mainTabUITabel.Reposition();
                break;
            }
        }

        // Click-driven calls stop here and leave the tab column's scroll alone.
        if (isClick)
        {
            return;
        }
        Vector3 totalMainTabSize = NGUIMath.CalculateRelativeWidgetBounds(windowData.mainTabUITabel.transform).size;
        // The scroll value is the selection's depth over the column height, with the height capped
        // at 508. A depth of 254 in a column 800 tall gives 254 / 508 = 0.5, and anything above 1
        // is clamped to 1.
        float maxHeight = Math.Min(508, totalMainTabSize.y);
        float moveValue = totalHeight * 1 / maxHeight;
        moveValue = moveValue > 1 ? 1 : moveValue;
        windowData.mainTabUITabel.GetComponent<UIScrollView>().verticalScrollBar.value = moveValue;
    }

    /// <summary>
    /// 获取显示在 排行榜条目 最右边的属性 标题
    /// </summary>
    /// <param name="childTab"></param>
    /// <returns></returns>
    public string GetRankingItemTitle(RANKING_CHILD_TAB childTab)
    {
        // Returns the value column header with an NGUI colour prefix. Unlisted types get an empty
        // header.
        switch (childTab)
        {
            case RANKING_CHILD_TAB.PLAYER_LEVEL:
                return StringUtil.GetText("[b0f5ff]级别");
            case RANKING_CHILD_TAB.PLAYER_MONEY:
                return StringUtil.GetText("[b0f5ff]金钱");
            case RANKING_CHILD_TAB.PLAYER_FIGHTING:
                return StringUtil.GetText("[b0f5ff]战力");
            case RANKING_CHILD_TAB.PLAYER_EQUIP:
                return StringUtil.GetText("[b0f5ff]装备战力");
            case RANKING_CHILD_TAB.PLAYER_DOUHUN:
                return StringUtil.GetText("[b0f5ff]斗魂等级");
            case RANKING_CHILD_TAB.ROLE_YI_HUO:
                return StringUtil.GetText("[b0f5ff]异火战力");
            case RANKING_CHILD_TAB.ROLE_ZUO_QI:
                return StringUtil.GetText("[b0f5ff]坐骑战力");
            case RANKING_CHILD_TAB.ROLE_DOU_YI:
                return StringUtil.GetText("[b0f5ff]斗翼战力");
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_DOUSHI_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_YOUXIA_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_YUANSUSHI_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_LIESHAZHE_RANKING:
                return StringUtil.GetText("[b0f5ff]战力");
            case RANKING_CHILD_TAB.FAMILY_FIGHTING:
                return StringUtil.GetText("[b0f5ff]战力");
            case RANKING_CHILD_TAB.FAMILY_REPUTATION:
                return StringUtil.GetText("[b0f5ff]资金");
            case RANKING_CHILD_TAB.FUBEN:
                return StringUtil.GetText("[b0f5ff]副本评分");

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 获取 排行榜名字标题
    /// </summary>
    /// <param name="childTab"></param>
    /// <returns></returns>
    public string GetRankingItemNameTitle(RANKING_CHILD_TAB childTab)
    {
        // Only the two family tabs get the family name header. Every other type, listed or not,
        // gets the role name header.
        switch (childTab)
        {
            case RANKING_CHILD_TAB.PLAYER_EQUIP:
            case RANKING_CHILD_TAB.PLAYER_DOUHUN:
            case RANKING_CHILD_TAB.ROLE_YI_HUO:
            case RANKING_CHILD_TAB.ROLE_ZUO_QI:
            case RANKING_CHILD_TAB.ROLE_DOU_YI:
            case RANKING_CHILD_TAB.FUBEN:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_DOUSHI_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_YOUXIA_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_YUANSUSHI_RANKING:
            case RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_LIESHAZHE_RANKING:
            case RANKING_CHILD_TAB.PLAYER_LEVEL:
            case RANKING_CHILD_TAB.PLAYER_MONEY:
            case RANKING_CHILD_TAB.PLAYER_FIGHTING:
                return StringUtil.GetText("[b0f5ff]角色名字");
                
            case RANKING_CHILD_TAB.FAMILY_FIGHTING:
            case RANKING_CHILD_TAB.FAMILY_REPUTATION:
                return StringUtil.GetText("[b0f5ff]家族名字");
            default:
                return StringUtil.GetText("[b0f5ff]角色名字");
        }
    }

    /// <summary>
    /// 关闭 排行榜 选项
    /// </summary>
    public void CloseMenu()
    {
        // Setting the page back to 0 makes the next request start from the beginning.
        RankingWindowManager.GetInstance().currentPageNum = 0;

        // Records whether any panel was open, so the tab column is laid out again only when
        // something folded.
        bool isActive = false;
        for (int i = 0; i < windowData.mainTabSCList.Count; i++)
        {
            if (windowData.mainTabSCList[i].childTabParentObj.activeSelf)
            {
                windowData.mainTabSCList[i].childTabParentObj.SetActive(false);
                isActive = true;
            }
            windowData.mainTabSCList[i].isOpen = false;
        }

        List<Transform> rankingItemTabList = windowData.rankingItemUItable.mChildren;
        int objNum = rankingItemTabList.Count;
        for (int i = 0; i < objNum; i++)
        {
            // 如果是模板 就什么都不做
            if (rankingItemTabList[i].gameObject.name.Equals("9000"))
                continue;

            // 其他的子物体 都释放掉
            rankingItemTabList[i].parent = null;
            // Unparenting first takes the row out of the table at once. Destroy only removes it at
            // the end of the frame, so without it the Reposition below would still lay it out.
            UnityEngine.Object.Destroy(rankingItemTabList[i].gameObject);
        }

        // Resets the row list's scroll bar to 0.
        windowData.rankingItemScrollBar.value = 0;

        if (isActive)
        {
            windowData.mainTabUITabel.Reposition();
        }

        windowData.rankingItemUItable.Reposition();
    }

    /// <summary>
    /// 缩小 排行榜 子目录
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickRankingMainTabEvent(GameObject obj)
    {
        if (windowData == null)
            return;

        // The main tab's index comes from the object name set in InitUI.
        int index = int.Parse(obj.name);
        // Clicking the main tab that is already open does nothing.
        if (windowData.mainTabSCList[index].isOpen)
            return;

        RANKING_TAB currentRankingTabPage = windowData.mainTabSCList[index].TabIndex;
        // Opening a main tab selects its first sub-tab and that sub-tab's dungeon id, so every
        // main tab needs at least one sub-tab.
        RANKING_CHILD_TAB currentRankingChlidTabPage = windowData.mainTabSCList[index].childTabSCList[0].childTabIndex;
        int currentFuBenId = windowData.mainTabSCList[index].childTabSCList[0].fuBenID;
        // isClick true leaves the tab column's scroll untouched.
        OpenMenu(currentRankingTabPage, currentRankingChlidTabPage, currentFuBenId,true);
    }
}
