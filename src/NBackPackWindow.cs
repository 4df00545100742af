/*
 * Builds and maintains a paged backpack grid of item slots under NGUI. Page 0 lays out every slot
 * position from 101 up to the manager's BackPackMaxCount, and the other pages list only items that
 * pass a type filter. ShowItem clears the grid and starts a build that ShowItemDG continues a few
 * slots per frame from VTick, so tempType, tempShowPos and tempInfos carry the build across frames
 * until it ends. Each created slot goes into itemDic keyed by its position, and later item changes
 * arrive through UpdateItemList and its siblings, which either patch single slots or restart the
 * build. Single selection, batch selection, greyed slots and arrow markers are reapplied whenever
 * a slot is created, and the batch list and opened-slot count are shared through the
 * NBackPackWindowManager singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;

/// <summary>
/// note:新的背包界面也用这个脚本
/// </summary>
public class NBackPackWindow : UIWindow
{
    #region 变量
    /// <summary>
    /// Bound view objects: the page tabs, the slot table and the drag collider that receives grid
    /// clicks.
    /// </summary>
    NBackPackWindowData winData;
    /// <summary>
    /// 现在显示的类型
    /// </summary>
    int nowShowType;
    /// <summary>
    /// 格子的字典
    /// </summary>
    Dictionary<int, itemSprite> itemDic;
    /// <summary>
    /// 选中格子的位置
    /// </summary>
    int selectIspPos = 0;
    /// <summary>
    /// 临时的isp
    /// </summary>
    itemSprite tempSelectIsp;
    /// <summary>
    /// 置灰的格子位置
    /// </summary>
    List<int> colorPosList;
    /// <summary>
    /// 是否锁定
    /// </summary>
    bool isLockPage;
    /// <summary>
    /// 是否运行
    /// </summary>
    bool isRun;
    /// <summary>
    /// 临时显示
    /// </summary>
    int tempType = -1;
    /// <summary>
    /// 临时的显示位置
    /// </summary>
    int tempShowPos = 101;
    /// <summary>
    /// 显示格子数组的删选函数
    /// </summary>
    NBackPackWindowManager.SelectDelegate SelectDelegateFun = null;
    /// <summary>
    /// 显示上下箭头的函数
    /// </summary>
    NBackPackWindowManager.ArrowUpOrDownDelegate ArrowUpOrDownDelegateFun = null;
    /// <summary>
    /// 显示红色背景面板的函数
    /// </summary>
    NBackPackWindowManager.ShowRedPanelDelegate ShowRedPanelDelegateFun = null;
    /// <summary>
    /// 临时显示表
    /// </summary>
    List<ItemInfo> tempInfos;
    #endregion

    #region 初始化所有
    /// <summary>
    /// Must run before the other calls: it binds the view data, hooks the click listeners and gives
    /// the manager an empty batch-selection list, so later IndexOf and Add calls on that list have
    /// something to work on.
    /// </summary>
    public override void Init(Window data)
    {
        base.Init();
        winData = (NBackPackWindowData)data;
        InitListener();
        NBackPackWindowManager.GetInstance().selectItemPos = new List<int>();
    }
    #endregion

    #region Process
    /// <summary>
    /// 显示背包
    /// </summary>
    public void ShowBackPack()
    {
        // Marks the window as running, so later delegate setters rebuild at once, then forces a
        // rebuild of the current page even if it is already shown.
        isRun = true;
        ShowItem(nowShowType, true);
    }
    /// <summary>
    /// 初始化变量
    /// </summary>
    public void replayOrClose(bool isClose)
    {
        // Resets the view to page 0 with no filter, arrow or red-panel delegate. Because isRun
        // goes false, the delegate setters the manager calls right after only store their
        // delegates instead of each starting a rebuild.
        isRun = false;
        nowShowType = 0;
        selectIspPos = 0;
        tempSelectIsp = null;
        colorPosList = null;
        isLockPage = false;
        SelectDelegateFun = null;
        ArrowUpOrDownDelegateFun = null;
        ShowRedPanelDelegateFun = null;
        tempType = -1;
        tempInfos = null;
        tempShowPos = 101;

        // Turns the page 0 tab on so the tab bar matches nowShowType.
        winData.pageSelect[nowShowType].GetComponent<UIToggle>().value = true;

        // The slot dictionary is dropped only on close; the update methods then return early until
        // ShowItem builds a new one.
        if (isClose)
        {
            itemDic = null;
        }
    }
    /// <summary>
    /// 显示红色背景面板
    /// </summary>
    /// <param name="fun"></param>
    public void ShowRedPanel(NBackPackWindowManager.ShowRedPanelDelegate fun)
    {
        // Stores the delegate and rebuilds only when the window is already running; otherwise the
        // next ShowBackPack applies it.
        ShowRedPanelDelegateFun = fun;
        if (isRun) ShowItem(nowShowType, true);
    }
    /// <summary>
    /// 显示上下箭头
    /// </summary>
    /// <param name="fun"></param>
    public void ShowUpOrDownArrow(NBackPackWindowManager.ArrowUpOrDownDelegate fun)
    {
        ArrowUpOrDownDelegateFun = fun;
        if (isRun) ShowItem(nowShowType, true);
    }
    /// <summary>
    /// 显示或者隐藏其他格子
    /// </summary>
    /// <param name="fun"></param>
    public void ShowOrHideOtherItem(NBackPackWindowManager.SelectDelegate fun)
    {
        SelectDelegateFun = fun;
        if (isRun) ShowItem(nowShowType, true);
    }
    /// <summary>
    /// 锁定显示的页面
    /// </summary>
    /// <param name="pageNum"></param>
    public void LockPage(int pageNum)
    {
        // Any negative page number unlocks. A lock switches the tab and shows that page, and the
        // build is skipped when that page is already current, because isReturn is false.
        isLockPage = pageNum >= 0 ? true : false;
        if (isLockPage)
        {
            winData.pageSelect[pageNum].GetComponent<UIToggle>().value = true;
            ShowItem(pageNum, false);
        }
    }
    /// <summary>
    /// 现实或者影藏选中的格子
    /// </summary>
    /// <param name="pos"></param>
    public void ShowOrHideItem(int pos, bool isShow)
    {
        // Position 0 means no slot and is ignored.
        if (pos == 0) return;

        // Showing means greying: the position is kept in colorPosList so AddItem greys the slot
        // again if it is rebuilt later, and the icon is greyed now if the slot exists.
        if (isShow)
        {
            if (colorPosList == null)
            {
                colorPosList = new List<int>();
            }
            if (colorPosList.IndexOf(pos) < 0)
            {
                colorPosList.Add(pos);
            }
            if (itemDic != null && itemDic.ContainsKey(pos))
            {
                if (itemDic[pos].itemData != null && itemDic[pos].itemData.itemIcon != null)
                {
                    itemDic[pos].itemData.itemIcon.color = Color.gray;
                }
            }
        }
        else
        {
            // Nothing was greyed, so there is nothing to restore.
            if (colorPosList == null)
            {
                return;
            }
            if (colorPosList.IndexOf(pos) >= 0)
            {
                if (itemDic != null && itemDic.ContainsKey(pos))
                {
                    // Restores the icon tint from the icon table. An empty icolor gives white;
                    // otherwise the text is parsed as a hexadecimal integer and turned into a
                    // colour by NGUIMath.IntToColor.
                    Table_ItemContent tic = TableManager.GetItemContent(itemDic[pos].m_itemId);
                    Table_Icon tableIcon = TableManager.GetIconInfoById(tic.icon_id);

                    if (itemDic[pos].itemData != null && itemDic[pos].itemData.itemIcon != null)
                    {
                        itemDic[pos].itemData.itemIcon.color = tableIcon.icolor == string.Empty ? Color.white : NGUIMath.IntToColor(int.Parse(tableIcon.icolor, System.Globalization.NumberStyles.HexNumber));
                    }
                }
                // The position is forgotten even if its slot is not currently built.
                colorPosList.Remove(pos);
            }
        }
    }
    /// <summary>
    /// 批量选择
    /// </summary>
    /// <param name="isOpen"></param>
    /// <param name="pos"></param>
    public void SetSelect(bool isOpen, List<int> pos)
    {
        if (isOpen)
        {
            if (pos != null && pos.Count > 0)
            {
                // In batch mode the previous batch state is cleared first, then each position is
                // toggled in. Built slots go through ShowLotSelect, and unbuilt ones go straight
                // into the shared list so AddItem marks them when they appear.
                if (NBackPackWindowManager.GetInstance().isOpenLotSelectState)
                {
                    OpenOrCloseLotSelect(true);
                    for (int i = 0; i < pos.Count; i++)
                    {
                        if (itemDic.ContainsKey(pos[i]))
                        {
                            ShowLotSelect(itemDic[pos[i]], false);
                        }
                        else
                        {
                            NBackPackWindowManager.GetInstance().selectItemPos.Add(pos[i]);
                        }
                    }
                }
                else
                {
                    // Single selection: the shared list becomes a copy of the given positions, and
                    // the first one is highlighted.
                    NBackPackWindowManager.GetInstance().selectItemPos = new List<int>(pos);
                    if (itemDic.ContainsKey(pos[0]))
                    {
                        ShowSelect(itemDic[pos[0]]);
                    }
                    else
                    {
                        // The first position has no slot yet, so the current highlight is cleared
                        // and the position is stored; AddItem highlights the slot when one is
                        // created at that position.
                        ShowSelect(null);
                        selectIspPos = pos[0];
                    }
                }
            }
            else
            {
                // With no positions, batch mode is entered with an empty selection.
                OpenOrCloseLotSelect(true);
            }
        }
        else
        {
            // Closing leaves batch mode and clears all marks and the highlight.
            OpenOrCloseLotSelect(false);
        }
    }
    /// <summary>
    /// 开启或者关闭批量选择
    /// </summary>
    /// <param name="isOpen"></param>
    private void OpenOrCloseLotSelect(bool isOpen)
    {
        // Without a built grid nothing is touched, including the shared selection list.
        if (itemDic == null)
        {
            return;
        }
        List<itemSprite> list = new List<itemSprite>(itemDic.Values);
        if (isOpen)
        {
            // Opening shows selectedBj only on slots that hold an item and hides every selected
            // mark.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].m_itemId > 0)
                {
                    list[i].itemData.selectedBj.SetActive(true);
                    list[i].itemData.selected.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].itemData.selectedBj.SetActive(false);
                list[i].itemData.selected.SetActive(false);
            }
        }
        // Both directions end with an empty shared selection and no single highlight.
        NBackPackWindowManager.GetInstance().selectItemPos = new List<int>();
        ShowSelect(null);
    }
    /// <summary>
    /// 开通背包格子成功
    /// </summary>
    public void ExpandSuccess()
    {

        // While page 0 is still being built, the build is restarted so the newly opened slots are
        // drawn with the raised count.
        if (tempType == 0)
        {
            ShowItem(nowShowType, true);
        }
        else if (nowShowType == 0)
        {
            // Otherwise, on page 0, each slot listed in openPos is refreshed with no item through
            // SetItemInfo(null, ...). The manager has already raised openBackPackCount before this
            // call.
            for (int i = 0; i < NBackPackWindowManager.GetInstance().openPos.Count; i++)
            {
                itemSprite isp = itemDic[NBackPackWindowManager.GetInstance().openPos[i]];
                isp.SetItemInfo(null, true, false, false);
            }
        }
    }
    /// <summary>
    /// 改变格子数量
    /// </summary>
    /// <param name="pos"></param>
    public void ChangeItemNumber(short pos)
    {
        if (itemDic == null)
        {
            return;
        }
        // Only the count label of a built slot is refreshed from the player's goods data; unbuilt
        // positions and positions with no item are left alone.
        if (itemDic.ContainsKey(pos))
        {
            itemSprite tempItemSprite = itemDic[pos];
            ItemInfo tempItemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(pos);
            if (tempItemInfo != null)
            {
                int num = tempItemInfo.ItemNum;
                tempItemSprite.itemNum.text = num.ToString();
            }
        }
    }
    /// <summary>
    /// 改变格子位置
    /// </summary>
    /// <param name="pos"></param>
    public void ChangeItemPos(int[] pos)
    {
        if (pos == null) return;
        for (int i = 0; i < pos.Length; i++)
        {
            // Only positions from 101 up are handled, matching the first grid position used by
            // ShowItem.
            if (pos[i] >= 101)
            {
                UpdateItemList(pos[i]);
            }
        }
    }
    /// <summary>
    /// 删除一个格子
    /// </summary>
    /// <param name="pos"></param>
    public void DeleteItem(int pos)
    {
        // Deletion goes through UpdateItemList, which finds the position empty in the goods data
        // and clears or removes its slot.
        UpdateItemList(pos);
    }
    /// <summary>
    /// 增加或者更新一个格子
    /// </summary>
    public void UpdateItemList(int pos)
    {
        if (itemDic == null)
        {
            return;
        }
        NBackPackWindowManager nbp = NBackPackWindowManager.GetInstance();
        // A build is still in progress, so the whole page is restarted rather than patching a grid
        // that is only partly built.
        if (tempType >= 0)
        {
            ShowItem(nowShowType, true);
        }
        else
        {
            ItemInfo tempInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)pos);

            // Page 0 has a slot for every position, so here the slot is only refreshed in place,
            // never created or removed.
            if (nowShowType == 0)
            {
                if (itemDic.ContainsKey(pos))
                {
                    itemSprite tempIsp = itemDic[pos];
                    tempIsp.SetItemInfo(tempInfo, true, false, false);
                    // An emptied position is dropped from batch selection, the single highlight
                    // and the grey list, so no stale marks carry over to a later item in that
                    // slot.
                    if (tempInfo == null)
                    {
                        if (nbp.selectItemPos != null && nbp.selectItemPos.IndexOf(pos) >= 0)
                        {
                            nbp.selectItemPos.Remove(pos);
                        }
                        if (selectIspPos == pos)
                        {
                            ShowSelect(null);
                        }
                        if (colorPosList != null && colorPosList.IndexOf(pos) >= 0)
                        {
                            colorPosList.Remove(pos);
                        }
                    }
                    // Reapplies the batch marks to the refreshed slot.
                    if (nbp.isOpenLotSelectState)
                    {
                        ShowLotSelect(itemDic[pos], true);
                    }
                }
            }
            else
            {
                // Filtered pages only hold slots for matching items. An emptied position therefore
                // has its slot object removed from the table and the dictionary, and the table is
                // repositioned to close the gap.
                if (itemDic.ContainsKey(pos))
                {
                    itemSprite tempIsp = itemDic[pos];
                    tempIsp.itemPos = pos;
                    tempIsp.gameObject.SetActive(true);
                    if (tempInfo == null)
                    {
                        if (nbp.selectItemPos != null && nbp.selectItemPos.IndexOf(pos) >= 0)
                        {
                            nbp.selectItemPos.Remove(pos);
                        }
                        if (selectIspPos == pos)
                        {
                            ShowSelect(null);
                        }
                        itemDic.Remove(pos);
                        if (colorPosList != null && colorPosList.IndexOf(pos) >= 0)
                        {
                            colorPosList.Remove(pos);
                        }
                        winData.itemTable.DestroyChild(pos.ToString());
                        winData.itemTable.Reposition();
                    }
                    else
                    {
                        tempIsp.SetItemInfo(tempInfo, true, false, false);
                    }
                }
                else
                {
                    // A position not yet on the page is added only if its item passes the page
                    // filter: page 1 takes ItemType 0, and the other pages take the same type list
                    // that ShowItem uses.
                    if (nowShowType == 1)
                    {
                        if (tempInfo != null && tempInfo.ItemType == 0)
                        {
                            AddItem(pos);
                        }
                    }
                    else
                    {
                        int[] typeArray = new int[] { 1, 2, 4, 20, 27, 28, 31, 34, 36, 38, 39, 41, 46, 47, 48 };
                        if (tempInfo != null && Expand.IndexOf(typeArray, tempInfo.ItemType) >= 0)
                        {
                            AddItem(pos);
                        }
                    }
                }
            }
        }

        // Arrow and red-panel codes are recomputed for every built slot. The codes can depend on
        // other items, since the default arrow delegate compares each item with the equipped one.
        if (ArrowUpOrDownDelegateFun != null || ShowRedPanelDelegateFun != null)
        {
            List<itemSprite> list = new List<itemSprite>(itemDic.Values);
            for (int i = 0; i < list.Count; i++)
            {
                ShowArrow(list[i]);
                ShowRed(list[i]);
            }
        }
    }
    /// <summary>
    /// 创建一个格子
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="info"></param>
    private itemSprite AddItem(int pos, ItemInfo info = null)
    {
        // A filter delegate decides what the slot shows. Its result replaces any info passed in,
        // and a null result skips the position entirely, so no object is created and null is
        // returned.
        if (SelectDelegateFun != null)
        {
            info = SelectDelegateFun(pos);
            if (info == null)
            {
                return null;
            }
        }
        // Without a filter, the passed info is used, or failing that the item at this position.
        if (info == null)
            info = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)pos);
        // The child object is named by its position, which is how UpdateItemList later destroys it
        // by name.
        GameObject tempGo = winData.itemTable.AddItemToTable(pos.ToString(), -1);
        itemSprite isp = tempGo.GetComponent<itemSprite>();

        isp.itemPos = pos;

        isp.gameObject.SetActive(true);
        isp.SetItemInfo(info, true, false, false);
        // Re-adding a position replaces the old entry instead of throwing.
        if (itemDic.ContainsKey(isp.itemPos))
        {
            itemDic[isp.itemPos] = isp;
        }
        else
        {
            itemDic.Add(isp.itemPos, isp);
        }
        // Applies state that may have been set before the slot existed: the pending single
        // highlight, batch marks, grey tint, arrows and the red-panel code.
        if (selectIspPos == isp.itemPos)
        {
            ShowSelect(isp);
        }
        if (NBackPackWindowManager.GetInstance().isOpenLotSelectState)
        {
            ShowLotSelect(isp, true);
        }
        if (colorPosList != null && colorPosList.IndexOf(pos) >= 0)
        {
            isp.itemData.itemIcon.color = Color.gray;
        }
        ShowArrow(isp);
        ShowRed(isp);
        return isp;
    }
    /// <summary>
    /// 显示红点
    /// </summary>
    /// <param name="isp"></param>
    private void ShowRed(itemSprite isp)
    {
        // Asks the red-panel delegate for a code for this slot's item; with no delegate the code
        // is 0.
        int temp = 0;
        if (ShowRedPanelDelegateFun != null)
        {
            temp = ShowRedPanelDelegateFun(isp.itemInfo);
        }
        switch (temp)
        {
            case 0:
                break;
            case 1:
                break;
        }
    }
    /// <summary>
    /// 显示箭头
    /// </summary>
    /// <param name="isp"></param>
    private void ShowArrow(itemSprite isp)
    {
        // Maps the arrow delegate's code to slot markers: 0 hides all of them, 1 shows the up
        // arrow, 2 the down arrow and 3 the notTheSameOcc marker. Any other code leaves the
        // markers as they were, and without a delegate the code is 0.
        int temp = 0;
        if (ArrowUpOrDownDelegateFun != null)
        {
            temp = ArrowUpOrDownDelegateFun(isp.itemInfo);
        }
        switch (temp)
        {
            case 0:
                isp.itemData.upArrow.SetActive(false);
                isp.itemData.downArrow.SetActive(false);
                isp.itemData.notTheSameOcc.SetActive(false);
                break;
            case 1:
                isp.itemData.upArrow.SetActive(true);
                isp.itemData.downArrow.SetActive(false);
                isp.itemData.notTheSameOcc.SetActive(false);
                break;
            case 2:
                isp.itemData.upArrow.SetActive(false);
                isp.itemData.downArrow.SetActive(true);
                isp.itemData.notTheSameOcc.SetActive(false);
                break;
            case 3:
                isp.itemData.upArrow.SetActive(false);
                isp.itemData.downArrow.SetActive(false);
                isp.itemData.notTheSameOcc.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// 批量选择一个格子
    /// </summary>
    private void ShowLotSelect(itemSprite isp, bool isRepShow)
    {
        // Index of this slot in the shared batch list, or -1 if it is not selected.
        int temp = NBackPackWindowManager.GetInstance().selectItemPos.IndexOf(isp.itemPos);

        // A click (isRepShow false) toggles the slot's membership and its selected mark. A redraw
        // (true) only reflects the list, showing selectedBj and selected only for slots that hold
        // an item.
        if (!isRepShow)
        {
            if (temp == -1)
            {
                NBackPackWindowManager.GetInstance().selectItemPos.Add(isp.itemPos);
                isp.itemData.selected.SetActive(true);
            }
            else
            {
                NBackPackWindowManager.GetInstance().selectItemPos.RemoveAt(temp);
                isp.itemData.selected.SetActive(false);
            }
        }
        else
        {
            isp.itemData.selectedBj.SetActive(isp.m_itemId > 0 ? true : false);
            if (temp >= 0 && isp.m_itemId > 0)
            {
                isp.itemData.selected.SetActive(true);
            }
            else
            {
                isp.itemData.selected.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 显示选择
    /// </summary>
    /// <param name="isp"></param>
    private void ShowSelect(itemSprite isp)
    {
        if (itemDic == null)
        {
            return;
        }
        // During a build the highlight is only remembered in tempSelectIsp; ShowItemDG applies it
        // when the build ends.
        if (tempType != -1)
        {
            tempSelectIsp = isp;
            return;
        }
        // Clears the old highlight before setting a new one. An empty slot or null leaves nothing
        // highlighted and selectIspPos at 0.
        if (selectIspPos != 0 && itemDic.ContainsKey(selectIspPos))
        {
            itemDic[selectIspPos].itemData.selected2.SetActive(false);
        }
        if (isp != null && isp.m_itemId > 0)
        {
            selectIspPos = isp.itemPos;
            isp.itemData.selected2.SetActive(true);
        }
        else
        {
            selectIspPos = 0;
        }
    }

    /// <summary>
    /// 根据类型显示
    /// </summary>
    /// <param name="type"></param>
    private void ShowItem(int type, bool isReturn)
    {
        // A tab click on the current page does nothing; forced calls (isReturn true) always
        // rebuild.
        if (!isReturn && nowShowType == type)
        {
            return;
        }
        // The dictionary is replaced and all table children destroyed, so every slot from the
        // previous page is gone before the build starts.
        itemDic = new Dictionary<int, itemSprite>();
        tempShowPos = 101;
        tempType = -1;
        tempInfos = null;
        int[] typeArray = null;
        winData.itemTable.DestroyChildren();
        // Setting tempType marks a build in progress; VTick keeps calling ShowItemDG until it goes
        // back to -1.
        tempType = type;

        nowShowType = tempType;
        tempInfos = new List<ItemInfo>();
        // Page 0 needs no list because it walks positions. Page 1 collects equipment, and every
        // other page collects the item types listed below.
        if (type > 0)
        {
            if (type == 1)
            {
                typeArray = new int[] { (int)ItemType.ITEM_TYPE_EQUIP }; //装备
            }
            else
            {
                typeArray = new int[] { 1, 2, 4, 20, 27, 
					/*材料，宝石，唤灵石，铸石，回城卷，*/ 28, 31, 34, 36, 38, 
					/*传送卷，增加注意力道具，VIP道具 72小时经验倍增，额外注意次数*/ 39, 41, 46, 47, 48 /*兽魂内丹，悬赏令，漏斗帽，超值显示器，嘉年华券*/ };
            }
            for (int i = 0; i < typeArray.Length; i++)
            {
                tempInfos.AddRange(PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType((ItemType)typeArray[i], false, false));
            }
            // Sorted by ascending grade_limit through ShotOn, and the list is then consumed from
            // its front in that order.
            tempInfos.Sort(ShotOn);
        }
        ShowItemDG(type, tempInfos);
    }

    /// <summary>
    /// 逐个展示格子
    /// </summary>
    /// <param name="type"></param>
    /// <param name="list"></param>
    private void ShowItemDG(int type, List<ItemInfo> list)
    {
        // The build ends when a filtered page has used up its list or page 0 has passed
        // BackPackMaxCount. With the default of 100, positions 101 to 200 are built, and at
        // tempShowPos 201 the check 201 - 100 = 101 > 100 stops the build.
        if ((type != 0 && list.Count == 0) || (type == 0 && (tempShowPos - 100) > NBackPackWindowManager.GetInstance().BackPackMaxCount))
        {
            UIScrollView tableScrollView = winData.itemTable.gameObject.transform.parent.GetComponent<UIScrollView>();

            if (tableScrollView != null)
            {
                tableScrollView.ResetPosition();
                // Twelve or fewer slots leave the scroll view and its scroll bar disabled; more
                // slots turn them on.
                if (winData.itemTable.children.Count <= 12)
                {
                    tableScrollView.enabled = false;
                    tableScrollView.verticalScrollBar.gameObject.SetActive(false);
                }
                else
                {
                    tableScrollView.enabled = true;
                    tableScrollView.verticalScrollBar.gameObject.SetActive(true);
                }

            }
            winData.itemTable.Reposition();

            // Resetting tempType ends the build so VTick stops; any highlight that ShowSelect
            // deferred during the build is applied now.
            tempShowPos = 101;
            tempType = -1;
            if (tempSelectIsp != null)
            {
                ShowSelect(tempSelectIsp);
                tempSelectIsp = null;
            }

            return;
        }
        itemSprite isp = null;
        if (type == 0)
        {
            // Page 0 creates the slot at the current position; a filter delegate can return null
            // and skip it.
            isp = AddItem(tempShowPos);
        }
        // A slot whose index (position minus 100) exceeds openBackPackCount is initialised again
        // with Init(false, true, false). For example, with 30 opened, position 131 is slot 31 and
        // gets this call.
        if (isp != null && type == 0 && NBackPackWindowManager.GetInstance().openBackPackCount < tempShowPos - 100)
        {
            isp.Init(false, true, false);
        }
        // Pages 1 and 2 take the next item from the front of the sorted list and place it at its
        // own position.
        if (type == 1 || type == 2)
        {
            ItemInfo Info = list[0];
            AddItem(Info.ItemPos, Info);
            list.RemoveAt(0);
        }
        // Advanced on every page, though only page 0 reads it as a position.
        tempShowPos++;
    }
    /// <summary>
    /// 每帧展示若干格子
    /// </summary>
    /// <param name="deltaTime"></param>
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        // While a build is in progress, up to four slots are added per frame. The inner check
        // stops early once ShowItemDG ends the build partway through the loop.
        if (tempType >= 0)
        {
            for (int i = 0; i < 4; i++)
            {
                if (tempType >= 0)
                {
                    ShowItemDG(tempType, tempInfos);
                }
            }
        }
    }
    /// <summary>
    /// 按等级限制升序排序
    /// </summary>
    private int ShotOn(ItemInfo a, ItemInfo b)
    {
        // Ascending by grade_limit. List.Sort is not stable, so items with equal limits have no
        // fixed order.
        if (a.grade_limit > b.grade_limit)
        {
            return 1;
        }
        else if (a.grade_limit == b.grade_limit)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }
    #endregion

    /// <summary>
    /// 初始化页签
    /// </summary>
    private void InitListener()
    {
        // All tabs, the drag collider and the lotSelect object share OnClick, which tells them
        // apart by the clicked object.
        for (int i = 0; i < winData.pageSelect.Length; i++)
        {
            UIEventListener.Get(winData.pageSelect[i]).onClick += OnClick;
        }
        UIEventListener.Get(winData.drag).onClick += OnClick;
        UIEventListener.Get(winData.lotSelect).onClick += OnClick;
    }
    #region 响应鼠标按钮事件

    /// <summary>
    /// 响应鼠标按键事件
    /// </summary>
    /// <param name="go">被点击的物体</param>
    private void OnClick(GameObject go)
    {
        if (winData == null)
        {
            return;
        }
        if (winData.drag == null)
        {
            return;
        }
        // Clicks on the grid land on the drag collider. The slot under the cursor is found by a
        // raycast from the mouse position, with the origin depth set to 0 and the direction
        // reversed, reaching up to 1000 units.
        if (go == winData.drag)
        {
            if (UICamera.currentCamera == null)
            {
                return;
            }
            // Clears the highlight before resolving the hit.
            ShowSelect(null);
            Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            Vector3 origin = ray.origin;
            origin.z = 0;
            ray.origin = origin;
            ray.direction *= -1;
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                GameObject hitObject = hit.collider.gameObject;
                itemSprite isp = hitObject.GetComponent<itemSprite>();
                if (isp != null)
                {
                    // An isOpenActive alpha of at least 0.5 treats the slot as not yet opened.
                    // Every position from the clicked one down to the first unopened one is
                    // recorded in openPos for ExpandSuccess. For example, with 30 opened and
                    // position 135 clicked, tempInt is 135 - 130 = 5 and openPos holds 135, 134,
                    // 133, 132 and 131.
                    if (isp.isOpenActive.alpha >= 0.5)
                    {
                        isp.OnClickUseItem();
                        int tempInt = isp.itemPos - (NBackPackWindowManager.GetInstance().openBackPackCount + 100);
                        NBackPackWindowManager.GetInstance().openPos = new List<int>();
                        for (int i = 0; i < tempInt; i++)
                        {
                            NBackPackWindowManager.GetInstance().openPos.Add(isp.itemPos - i);
                        }
                    }
                    else
                    {
                        // Only slots that hold an item react. Greyed slots skip selection and the
                        // click command but still play the sound.
                        if (isp.m_itemId > 0)
                        {
                            if (colorPosList == null || (colorPosList != null && colorPosList.IndexOf(isp.itemPos) < 0))
                            {
                                if (NBackPackWindowManager.GetInstance().isOpenLotSelectState)
                                {
                                    ShowLotSelect(isp, false);
                                }
                                else
                                {
                                    // Single mode replaces the shared list with this one position
                                    // before highlighting it.
                                    NBackPackWindowManager.GetInstance().selectItemPos = new List<int>();
                                    NBackPackWindowManager.GetInstance().selectItemPos.Add(isp.itemPos);
                                    isp.OnClickUseItem();
                                    ShowSelect(isp);
                                }
                                NewBackPackItemClickCommandData tempCmd = (NewBackPackItemClickCommandData)
                                                    TEngineFactory.CreateCommand(CommandType.eCmdType_NewBackPackItemClick);
                                CommandManager.GetIns().VQueueCommand(tempCmd);
                            }
                            SoundManager.Play(509, WindowSoundSource.BeiBao, true);
                        }
                    }
                }
            }
        }
        else
        {
            // Tab clicks: a locked page forces the toggle back to the current tab; otherwise the
            // tab's index is the page type to show.
            int j = Expand.IndexOf(winData.pageSelect, go);
            if (j >= 0)
            {
                if (isLockPage)
                {
                    winData.pageSelect[nowShowType].GetComponent<UIToggle>().value = true;
                }
                else
                {
                    ShowItem(j, false);
                }
            }
        }
    }
    #endregion
}
