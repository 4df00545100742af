/*
 * Manages the backpack window as a lazily created singleton: it loads the UI resource, creates the
 * NBackPackWindow once the object arrives, and forwards item changes, selection and display
 * options to it, ignoring them while no window exists. It also holds state that the window reads
 * back, such as the batch-selection list, the opened-slot count, BackPackMaxCount and the
 * positions being opened. Opening first sends a sort request to the server unless the window was
 * closed less than five seconds ago, and SortComplete opens the window once the reply arrives.
 * ShowBackPack resets the window, installs its filter, arrow and red-panel delegates, optionally
 * locks a page and then builds the grid.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using UnityEngine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// note:新的背包显示界面
/// </summary>
public class NBackPackWindowManager : BaseUIWindowManager
{
    #region 变量
    private static NBackPackWindowManager instance;
    private NBackPackWindow backwindow;
    /// <summary>
    /// 背包格子上限数量
    /// </summary>
    public int BackPackMaxCount = 100;
    /// <summary>
    /// 开启背包的个数
    /// </summary>
    public int openBackPackCount = 0;
    /// <summary>
    /// 是否批量选择
    /// </summary>
    public bool isOpenLotSelectState = false;
    /// <summary>
    /// 批量选择格子集合
    /// </summary>
    public List<int> selectItemPos;
    /// <summary>
    /// 正在开通的格子的pos集合
    /// </summary>
    public List<int> openPos;
    /// <summary>
    /// 上次模块关闭时间
    /// </summary>
    public float ShowTime = 0;
    /// <summary>
    /// 是否在等待背包整理
    /// </summary>
    public bool isWait = false;
    #endregion

    #region 创建实例
    /// <summary>
    /// Created on first use and initialised with VInit before being returned.
    /// </summary>
    public static NBackPackWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new NBackPackWindowManager();
            instance.VInit();
        }
        return instance;
    }
    /// <summary>
    /// Sets the resource path, depth and window flags that the base manager uses when loading and
    /// showing the window.
    /// </summary>
    public override void VInit()
    {
        base.VInit();
        //设置读取的文件名
        strWindowName = "UI/BeibaofenliWindow";
        //设置窗口深度
        nUIdepth = 3;
        //是否需要打开地块窗口
        LoadDiKuangWindow = false;
        //设置全屏终止状态
        FullScreen = false;
        //设置全屏类界面的能否显示
        CanShowFullScreen = true;
        //将窗口属性设为背包
        WindowType = UIWindowType.N_BACKPACK;
    }
    /// <summary>
    /// Runs when the window resource has loaded. If the object exists, the view data is bound and
    /// the window is built, registered and announced with a load-finished command; OnOpenCallBack
    /// runs in either case.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            NBackPackWindowData data = UIObject.AddAndCreateConnection<NBackPackWindowData>(m_aObj);
            backwindow = new NBackPackWindow();
            backwindow.Init(data);
            AddWindowToList(backwindow);

            NewBackPackLoadOKCommandData tempCmd = (NewBackPackLoadOKCommandData)
                                TEngineFactory.CreateCommand(CommandType.eCmdType_NewBackPackLoadOK);
            CommandManager.GetIns().VQueueCommand(tempCmd);
        }
        OnOpenCallBack();
    }
    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }
    #endregion

    #region 开关
    /// <summary>
    /// 是否需要背包整理
    /// </summary>
    public void OpenBackPack()
    {
        // Reopening within five seconds of the last Close opens directly; otherwise a sort request
        // is sent and the window waits for SortComplete. For example, closing at 100 s and
        // reopening at 103 s opens at once, while reopening at 106 s sorts first. Because ShowTime
        // starts at 0, the first open after 5 s of play sorts.
        if (Time.time - ShowTime < 5)
        {
            Open();
        }
        else
        {
            isWait = true;
            //发送sv-背包整理
            SendSortBackPack();
        }
    }
    /// <summary>
    /// 确认整理完背包
    /// </summary>
    public void SortComplete()
    {
        // Only a sort started by OpenBackPack opens the window; other completions are ignored.
        if (!isWait)
        {
            return;
        }
        Open();
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public override void Close()
    {
        // The close time is recorded even when no window was loaded, so it still shortens the next
        // OpenBackPack.
        isWait = false;
        ShowTime = Time.time;
        if (backwindow == null) return;
        PlayerGameInfo.GetInst().GoodsInfo.HideIsNewIco();
        // Leaves batch mode and drops the selection list; the window then clears its slot
        // dictionary before it is unregistered.
        isOpenLotSelectState = false;

        selectItemPos = null;
        if (backwindow != null)
        {
            backwindow.replayOrClose(true);
        }
        if (backwindow != null)
            RemoveWindowFromList(backwindow);

        backwindow = null;
        base.Close();
    }
    /// <summary>
    /// 显示背包
    /// </summary>
    /// <param name="sFun">高亮显示的格子（其他不显示）</param>
    /// <param name="aFun">传进来是需要显示上下箭头，不传进来就不显示</param>
    public void ShowBackPack(SelectDelegate sFun = null, ArrowUpOrDownDelegate aFun = null, int aFunType = 1, ShowRedPanelDelegate shFun = null, int shFunType = 1, int pageNum = -1)
    {
        // Order matters. Replay stops the window from running so the three setters only store
        // their delegates, LockPage may show a page, and the final ShowBackPack builds once with
        // everything in place.
        if (backwindow == null) return;

        Replay();
        ShowOrHideOtherItem(sFun);
        ShowUpOrDownArrow(aFun, aFunType);
        ShowRedPanel(shFun, shFunType);
        LockPage(pageNum);

        backwindow.ShowBackPack();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Replay()
    {
        isOpenLotSelectState = false;
        selectItemPos = null;
        if (backwindow != null)
        {
            backwindow.replayOrClose(false);
        }
    }
    /// <summary>
    /// 显示和关闭单个选择
    /// </summary>
    /// <param name="pos"></param>
    public void OpenOrCloseSelect(int pos)
    {
        // Leaves batch mode first. A position of 0 clears all selection; any other position
        // selects that one slot.
        isOpenLotSelectState = false;
        if (backwindow != null)
        {
            List<int> list = new List<int>();
            backwindow.SetSelect(pos == 0 ? false : true, new List<int>() { pos });
        }
    }
    /// <summary>
    /// 显示和关闭批量选择
    /// </summary>
    /// <param name="isOpen"></param>
    public void OpenOrCloseLotSelect(bool isOpen, List<int> pos = null)
    {
        // The window receives a copy of the positions, and a null list enters or leaves batch mode
        // with nothing selected.
        isOpenLotSelectState = isOpen;
        if (backwindow != null)
        {
            backwindow.SetSelect(isOpen, (pos == null) ? null : new List<int>(pos));
        }
    }
    /// <summary>
    /// 现实或者影藏选中的格子
    /// </summary>
    /// <param name="pos"></param>
    public void ShowOrHideItem(int pos, bool isShow)
    {
        if (backwindow != null)
        {
            backwindow.ShowOrHideItem(pos, isShow);
        }
    }
    /// <summary>
    /// 显示上下箭头代理函数
    /// </summary>
    public delegate int ArrowUpOrDownDelegate(ItemInfo inf);
    /// <summary>
    /// 展示格子代理函数
    /// </summary>
    /// <param name="pos">格子pos</param>
    /// <returns></returns>
    public delegate ItemInfo SelectDelegate(int pos);
    /// <summary>
    /// 显示或者隐藏其他格子代理函数
    /// </summary>
    /// <param name="fun"></param>
    public void ShowOrHideOtherItem(SelectDelegate fun)
    {
        if (backwindow != null)
        {
            backwindow.ShowOrHideOtherItem(fun);
        }
    }
    /// <summary>
    /// 显示或隐藏向上或向下箭头
    /// </summary>
    /// <param name="fun"></param>
    public void ShowUpOrDownArrow(ArrowUpOrDownDelegate fun, int type)
    {
        // A caller's delegate is always used. When none is given, type 1 substitutes
        // ShowUpOrDownArrowByNurmal, and any other type leaves the arrows off.
        if (fun == null)
        {
            if (type == 0)
            {
                fun = null;
            }
            if (type == 1)
            {
                fun = ShowUpOrDownArrowByNurmal;
            }
        }
        if (backwindow != null)
        {
            backwindow.ShowUpOrDownArrow(fun);
        }
    }
    /// <summary>
    /// type  0：不显示   1：显示表示的
    /// </summary>
    /// <param name="fun"></param>
    public void ShowRedPanel(ShowRedPanelDelegate fun, int type)
    {
        // A caller's delegate is always used. When none is given, type 1 substitutes
        // ShowRedPanelByOccupation, and any other type leaves it off.
        if (fun == null)
        {
            if (type == 0)
            {
                fun = null;
            }
            if (type == 1)
            {
                fun = ShowRedPanelByOccupation;
            }
        }
        if (backwindow != null)
        {
            backwindow.ShowRedPanel(fun);
        }
    }
    /// <summary>
    /// Returns a code for an item; the window calls it with the item of every built slot.
    /// </summary>
    public delegate int ShowRedPanelDelegate(ItemInfo inf);
    /// <summary>
    /// 锁定显示的页面
    /// </summary>
    /// <param name="pageNum"></param>
    public void LockPage(int pageNum)
    {
        if (backwindow != null)
        {
            backwindow.LockPage(pageNum);
        }
    }
    /// <summary>
    /// 显示红点的函数
    /// </summary>
    /// <param name="backPackItemInfo"></param>
    /// <returns></returns>
    private int ShowRedPanelByOccupation(ItemInfo backPackItemInfo)
    {
        // Returns 1 only for equipment whose table occupation is nonzero and differs from the
        // player's occupation. Otherwise it returns 0, including when player data or the table
        // entry is missing.
        if (backPackItemInfo == null) return 0;
        if (PlayerGameInfo.GetInst().Data == null)
        {
            return 0;
        }
        Table_ItemContent tempTableItemInfo = TableManager.GetItemContent(backPackItemInfo.ModelID);
        if (tempTableItemInfo != null && backPackItemInfo != null && backPackItemInfo.ItemType == (int)ItemType.ITEM_TYPE_EQUIP
            && tempTableItemInfo.occupation_id != PlayerGameInfo.GetInst().Data.Occupation && tempTableItemInfo.occupation_id != 0)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 显示上下箭头的函数
    /// </summary>
    /// <param name="backPackItemInfo"></param>
    /// <returns></returns>
    private int ShowUpOrDownArrowByNurmal(ItemInfo backPackItemInfo)
    {
        // Gives 0 when data is missing, when the item is not equipment, or when its power equals
        // that of the compared item; gives 3 for equipment of another nonzero occupation.
        if (backPackItemInfo == null || PlayerGameInfo.GetInst().Data == null || PlayerGameInfo.GetInst().GoodsInfo == null)
        {
            return 0;
        }

        Table_ItemContent tempTableItemInfo = TableManager.GetItemContent(backPackItemInfo.ModelID);
        if (tempTableItemInfo == null) return 0;
        if (backPackItemInfo.ItemType == (int)ItemType.ITEM_TYPE_EQUIP)
        {
            if (tempTableItemInfo.occupation_id == PlayerGameInfo.GetInst().Data.Occupation || tempTableItemInfo.occupation_id == 0)
            {
                // The item at the goods position named by the table's position field is the one
                // compared against; an empty position gives 0.
                ItemInfo resultBarItemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)tempTableItemInfo.position);
                if (resultBarItemInfo == null)
                {
                    return 0;
                }
                Table_ItemContent tempTable = TableManager.GetItemContent(resultBarItemInfo.ModelID);
                // Higher modelCombatPower than that item gives 1 (up) and lower gives 2 (down); if
                // that item has no table entry, the result is 1.
                if (tempTable != null)
                {
                    if (tempTableItemInfo.modelCombatPower > tempTable.modelCombatPower)
                    {
                        return 1;
                    }
                    else if (tempTableItemInfo.modelCombatPower < tempTable.modelCombatPower)
                    {
                        return 2;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 3;
            }
        }
        else
        {
            return 0;
        }
    }
    #endregion

    #region 增加删除改变格子
    /// <summary>
    /// 开启的背包格子数量
    /// </summary>
    /// <param name="num"></param>
    public void OpenBackPackCount(int num)
    {
        // Sets the opened-slot count directly; the window reads it when drawing unopened slots and
        // when computing openPos.
        openBackPackCount = num;
    }
    /// <summary>
    /// 增加或者更新一个格子
    /// </summary>
    public void UpdateItemList(int pos)
    {
        if (backwindow != null)
        {
            backwindow.UpdateItemList(pos);
        }
    }
    /// <summary>
    /// 删除一个格子
    /// </summary>
    /// <param name="pos"></param>
    public void DeleteItem(int pos)
    {
        if (backwindow != null)
        {
            backwindow.DeleteItem(pos);
        }
    }
    /// <summary>
    /// 改变格子位置
    /// </summary>
    /// <param name="pos"></param>
    public void ChangeItemPos(int[] pos)
    {
        if (backwindow != null)
        {
            backwindow.ChangeItemPos(pos);
        }
    }
    /// <summary>
    /// 改变格子数量
    /// </summary>
    /// <param name="pos"></param>
    public void ChangeItemNumber(short pos)
    {
        if (backwindow != null)
        {
            backwindow.ChangeItemNumber(pos);
        }
    }
    /// <summary>
    /// 开通背包成功
    /// </summary>
    public void ExpandSuccess()
    {
        // Needs the openPos recorded by a click on an unopened slot. The count grows by its length
        // before the window refreshes; for example, 30 opened plus 5 positions gives 35. openPos
        // is then cleared, so a repeated success does nothing.
        if (openPos == null)
        {
            return;
        }
        openBackPackCount += openPos.Count;
        if (backwindow != null)
        {
            backwindow.ExpandSuccess();
        }
        openPos = null;
    }
    /// <summary>
    /// 发送开通背包格子的协议
    /// </summary>
    /// <param name="openPos"></param>
    /// <param name="isAutosell"></param>
    public void SendExpandBackPackCont(short openPos, byte isAutosell, byte itemType)
    {
        // Fields are written in order: command id, itemType, isAutosell, openPos.
        RequestCommand cmd = new RequestCommand();
        cmd.add((int)RequestCommand.ECommand.CMD_EXPANDBACKPACKGRID);
        cmd.add(itemType); //0：代表背包栏格子 1:代表材料栏 2:代表装备栏
        cmd.add(isAutosell);
        cmd.add(openPos);
        Net.VSendMessage(cmd);
    }
    /// <summary>
    /// 发送sv标志，背包整理
    /// </summary>
    private void SendSortBackPack()
    {
        // The sort request is the command id followed by 0.
        RequestCommand cmd = new RequestCommand();
        cmd.add((int)RequestCommand.ECommand.CMD_BACKGRIDTIDY);
        cmd.add(0);
        Net.VSendMessage(cmd);
    }
    #endregion
}
