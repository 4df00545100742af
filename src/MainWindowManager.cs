/*
 * Drives the game's main HUD window as a lazily created singleton kept in UIManager. LoadResObjOk
 * attaches MainWindowData to the loaded prefab and wraps it in a MainWindow, then fills in role
 * stats, the task tracker, team rows, buffs, activity buttons and chat before it opens the chat
 * window. After that, the HUD stays current through engine commands registered with CommandManager
 * (role, target, VIP, skill, button and path-finding updates) and through direct calls from other
 * managers. Many public methods return early while mainWindow, windowData or LoadOver show that
 * the prefab is not loaded, and a few early requests are cached in fields and replayed in
 * LoadResObjOk. Close unloads effect bundles and icons, cleans the MainWindow and resets cached
 * state so that a later load starts fresh.
 */
using System;
using System.Text;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Config;
using System.Text.RegularExpressions;
using UnityEngine;
using ZLib;
using UObject = UnityEngine.Object;

public class MainWindowManager : BaseUIWindowManager
{
    /// <summary>
    /// Wrapper created once in LoadResObjOk and set back to null in Close. A null value is the
    /// usual sign that the HUD prefab is not loaded, and most early returns test it.
    /// </summary>
    private MainWindow mainWindow;
    /// <summary>
    /// Component attached to the loaded prefab root in LoadResObjOk. It is also handed to
    /// MapWindowTools and cleared in Close, so code that reads it directly must run while the
    /// window is loaded.
    /// </summary>
    private MainWindowData data;
    /// <summary>
    /// Rotation sent with the last joystick move command. It changes only when GetDirSame reports
    /// that the stick direction has turned far enough.
    /// </summary>
    private Quaternion currQua;
    /// <summary>
    /// Normalized stick direction of the last move sent. GetDirSame compares new input against it
    /// and PlayerMoveToDirStop resets it to zero, so the first input after a stop always counts as
    /// a change.
    /// </summary>
    private Vector3 currVec;
    /// <summary>
    /// Written by ShowHideTActivieyBtn when the YUNBIAO activity switch arrives, whether or not the
    /// button object exists.
    /// </summary>
    public bool isOpenYunBiaoBtn;
    /// <summary>
    /// Read by OnLoadEffOver when the asynchronously loaded model arrives, to decide whether its
    /// parent object is left active.
    /// </summary>
    public bool najieModelIsOnShow;
    /// <summary>
    /// Set to true by CreateBuffObj and ReceiveUpdateBuffUIEvent; this class only ever sets it,
    /// never clears it.
    /// </summary>
    public bool isUpdateBuffUI;
    public bool isUpdateChatUI;
    #region 是否是球魔副本
    /// <summary>
    /// 是否是球魔副本
    /// </summary>
    public bool isQiuMoFuBen;
    #endregion
    /// <summary>
    /// Visibility half of a ShowHideRange request made before the window loaded; it is paired with
    /// tempShowHideRangeType.
    /// </summary>
    private bool tempShowHideRangeIsShow;
    /// <summary>
    /// When false, RefreshTargetMonsterInfo hides the target panel and both buff rows even if a
    /// target is selected.
    /// </summary>
    private bool _isVisibleTargetEnemyData = true;

    //内部加载的一些数据
    private int nowShowActivityBtnIndex;
    /// <summary>
    /// Lazily fetched from armyAndTaskParentObj by Start/StopUpdateTeamAndTaskMoveData. Close
    /// resets it because the component belongs to the prefab instance being discarded.
    /// </summary>
    private TeamAndTaskMoveData tempTeamAndTaskMoveData;

    #region 摇杆控制,摇杆能否移动
    /// <summary>
    /// Added to the prefab root in LoadResObjOk when the root has no Joystick yet. JoystickActive
    /// and ActiveDirecBar both return early while it is null.
    /// </summary>
    public Joystick joystick;
    /// <summary>
    /// Set by every JoystickMoveDir call and cleared by PlayerMoveToDirStop. While true,
    /// CheckJoystickCanMove resends the last direction.
    /// </summary>
    public bool isUseJoystickMove;
    /// <summary>
    /// Makes the StateChangeToRun record go out only once; nothing in this class resets it, so it
    /// is sent once per manager instance.
    /// </summary>
    private bool alreadySendMovingState;
    /// <summary>
    /// 摇杆是否激活(能否移动)
    /// </summary>
    private bool m_JoystickActive;

    /// <summary>
    /// Rotation tick for the reward effect. showRewardNum removes the previous delegate before it
    /// builds a new one, and Close removes it, so no more than one rotation is registered from
    /// here.
    /// </summary>
    private System.Action MainWinRotate;
    #endregion

    /// <summary>
    /// Model loaded by StoryMovieLoadEffect. It is removed before a new id loads or when -1 is
    /// passed.
    /// </summary>
    private LoadEffect loadEffect;

    /// <summary>
    /// 创建角色后，主界面加载完毕回调
    /// </summary>
    private Action _openCallBackOfGuide;

    /// <summary>
    /// Gate read by ClickMainUIFunction; while false, the role button does nothing.
    /// </summary>
    public bool isOpenAvaterInfo = true;
    // 技能信息属性
    private Dictionary<int, SkillPropertys> m_skillProDic = new Dictionary<int, SkillPropertys>();

    /// <summary>
    /// Model id mapped to asset bundle path. LoadNaJieModel uses key presence to avoid loading
    /// twice, and clearEffects unloads every stored path and empties the map.
    /// </summary>
    public Dictionary<int, string> effInfo = new Dictionary<int, string>();

    /// <summary>
    /// Lets InitTaskTrackView run only once per load unless forced. It is cleared after the first
    /// run that finds a task and set again in Close.
    /// </summary>
    private bool isFirstOpen = true;

    /// <summary>
    /// Player id mapped to that teammate's HUD row. addTeamMber adds rows, delTeamMber removes them
    /// and clearTeamMber empties the map; ShowTeamChatInfo and updataTeamMberState act only on ids
    /// found here.
    /// </summary>
    private Dictionary<int, MainWindowTeamMberTemp> teamUIObjs = new Dictionary<int, MainWindowTeamMberTemp>();

    /// <summary>
    /// Module id mapped to its red-dot flag. RefreshRedTipState ignores ids that have no entry, so
    /// callers must store a state before they ask for a refresh.
    /// </summary>
    public Dictionary<int, bool> moduleRedTipStates = new Dictionary<int, bool>();

    public bool isCanUseGoods = true;

    /// <summary>
    /// Id of a story effect requested before the window loaded; -1 means none is pending.
    /// LoadResObjOk replays it.
    /// </summary>
    private int loadEffectTempID = -1;
    /// <summary>
    /// Type of a ShowHideRange request made before the window loaded; -1 means none is pending.
    /// Only the latest request is kept.
    /// </summary>
    private int tempShowHideRangeType = -1;

    /// <summary>
    /// Top-right buttons in layout order, rebuilt by InitActivityBtnDisplay. Position in the list
    /// decides horizontal placement, and index 3 is the reward-activity button.
    /// </summary>
    private List<GameObject> mainTopBtnList = new List<GameObject>();

    /// <summary>
    /// realtimeSinceStartup of the last accepted task or team click. It starts at -1, so the first
    /// click is never inside the 0.22 s guard window.
    /// </summary>
    private float interTime = -1f;
#region cached data
    /// <summary>
    /// Activity switch entries read by InitActivityBtnDisplay. Only entries with value 1 and key
    /// above 1000 turn a button on there.
    /// </summary>
    public Dictionary<int, KeyAndValue> activitySwitchDic = new Dictionary<int, KeyAndValue>();
#endregion
    #region UI执行
    /// <summary>
    /// Toggles button slot 16 with no null checks, so it needs the window to be loaded.
    /// </summary>
    public void SetOpenOr(bool isOpen)
    {
        mainWindow.windowData.mainUIFunctionButtons[16].gameObject.SetActive(isOpen);
    }
    /// <summary>
    /// The count check reads data while the writes go through mainWindow.windowData at indices 0 to
    /// 4. Any non-empty list therefore needs at least five entries, or the indexer throws.
    /// </summary>
    public void Hide3V3Btn(bool isShow)
    {
        if (mainWindow != null && mainWindow.windowData != null && data != null)
        {
            if (data.NotShow3v3ObjList.Count > 0)
            {
                mainWindow.windowData.NotShow3v3ObjList[0].SetActive(isShow);
                mainWindow.windowData.NotShow3v3ObjList[1].SetActive(isShow);
                mainWindow.windowData.NotShow3v3ObjList[2].SetActive(isShow);
                mainWindow.windowData.NotShow3v3ObjList[3].SetActive(isShow);
                mainWindow.windowData.NotShow3v3ObjList[4].SetActive(isShow);
            }
        }
    }
    #region 红点控制
    /// <summary>
    /// 是否是打开窗口
    /// </summary>
    public bool isNullOr()
    {
        if (mainWindow == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the loaded MainWindow, or null before loading and after Close.
    /// </summary>
    public MainWindow GetWindow() 
    {
        if (mainWindow == null)
        {
            return null;
        }

        return mainWindow;
    }
    /// <summary>
    /// Returns the MainWindowData of the loaded prefab, or null while none is loaded.
    /// </summary>
    public MainWindowData GetWindowData() 
    {
        if (data == null)
        {
            return null;
        }
        return data;
    }
    /// <summary>
    /// 初始化红点显示状态
    /// </summary>
    public void InitRedTipState()
    {
        //初始化每日签到红点
        RefreshRedTipState(1);
        //初始化活动红点
        RefreshRedTipState(5);
        //初始化好友红点
        RefreshRedTipState(6);
    }
    /// <summary>
    /// 刷新红点状态
    /// </summary>
    /// <param name="moduleID">Module.</param>
    public void RefreshRedTipState(int moduleID)
    {
        if (!moduleRedTipStates.ContainsKey(moduleID))
        {
            return;
        }
        if (data == null)
        {
            return;
        }
        bool isShow = moduleRedTipStates[moduleID];
        if (moduleID == 6)
        {
            isShow = (isShow || GoodfreindWindowManager.GetInst().showRedPointTip);
        }

        GameObject trObj = null;
        // Goes through the singleton rather than this, although GetInstance returns the same
        // object stored in UIManager.
        if (GetInstance().LoadOver)
        {
            switch (moduleID)
            {
                case 1:
                    if (data != null)
                    {
                        trObj = data.riChangRedTip;
                    }
                    break;
                case 5:
                    if (data != null)
                    {
                        trObj = data.huoDongRedTip;
                    }
                    break;
                case 6:
                    if (data != null)
                    {
                        trObj = data.naJieCanLotteryTip;
                    }
                    break;
            }

            if (trObj != null)
            {
                trObj.SetActive(isShow);
            }
            else
            {

            }
        }
    }
    #endregion

    /// <summary>
    /// Creates the manager on first use and runs VInit exactly once. Storing it in
    /// UIManager.mainWindowManager makes every caller share the same instance and state.
    /// </summary>
    public static MainWindowManager GetInstance()
    {
        if (UIManager.mainWindowManager == null)
        {
            UIManager.mainWindowManager = new MainWindowManager();
            UIManager.mainWindowManager.VInit();
        }
        return (UIManager.mainWindowManager as MainWindowManager);
    }
    /// <summary>
    /// Type 0 toggles showType1 and showType2 together and clears the target panel; types 1, 2 and
    /// 3 toggle one group each; any other type only refreshes the VIP entry. Before loading, the
    /// request is stored instead, and LoadResObjOk replays only the most recent one.
    /// </summary>
    public void ShowHideRange(int type, bool isShow)
    {

        if (mainWindow == null)
        {
            tempShowHideRangeType = type;
            tempShowHideRangeIsShow = isShow;
        }

        if(mainWindow!=null)
        {
            if (mainWindow.windowData != null)
            {
                if (type == 0)
                {

                    for (int i = 0; i < mainWindow.windowData.showType1.Length; i++)
                    {
                        // Unity's implicit bool conversion skips null or destroyed entries.
                        // LoadResObjOk deliberately nulls the server-power entry in showType2, so
                        // such holes are expected.
                        if (mainWindow.windowData.showType1[i])
                        {
                            mainWindow.windowData.showType1[i].gameObject.SetActive(isShow);
                        }
                    }
                    for (int i = 0; i < mainWindow.windowData.showType2.Length; i++)
                    {
                        if (mainWindow.windowData.showType2[i])
                        {
                            mainWindow.windowData.showType2[i].gameObject.SetActive(isShow);
                        }
                    }
                    // Hiding or showing the whole range also hides the target panel and its buff
                    // row, whatever isShow is.
                    ClearTargetInfo();
                }
                if (type == 1)
                {
                    for (int i = 0; i < mainWindow.windowData.showType1.Length; i++)
                    {
                        if (mainWindow.windowData.showType1[i])
                        {
                            mainWindow.windowData.showType1[i].gameObject.SetActive(isShow);
                        }
                    }
                }
                if (type == 2)
                {
                    for (int i = 0; i < mainWindow.windowData.showType2.Length; i++)
                    {
                        if (mainWindow.windowData.showType2[i])
                        {
                            mainWindow.windowData.showType2[i].gameObject.SetActive(isShow);
                        }
                    }
                }
                if (type == 3)
                {
                    for (int i = 0; i < mainWindow.windowData.showType3.Length; i++)
                    {
                        if (mainWindow.windowData.showType3[i])
                        {
                            
                            mainWindow.windowData.showType3[i].gameObject.SetActive(isShow);
                        }
                    }
                }
                // Runs after every handled type so that the VIP entry's map and login rules win
                // over any group toggle that included it.
                ShowOrHideVipEnter();
            }
        }
    }

    #region 自动战斗,挂机界面,活动优先界面,技能,buff等
    /// <summary>
    /// The parameter is not read. Order matters here: MainWindow.InitMainUI runs before the map,
    /// team, task and reward areas are set, and the team rows are cleared before they are rebuilt
    /// from TeamManager.
    /// </summary>
    public void initMainui(object parameter)
    {
        if (mainWindow == null || mainWindow.windowData == null)
		{
			return;
		}
        if (mainWindow.windowData.battleModeOnHookBtnObj != null)
        {
            UIEventListener.Get(mainWindow.windowData.battleModeOnHookBtnObj).onClick = OnClickOnHookBtnEvent;
        }

        mainWindow.InitMainUI();

        InitSlgMap();

        // In the QiuMo instance, the team and task areas are hidden and that mode's own window is
        // opened in their place.
        if (isQiuMoFuBen)
        {
            GetInstance().DisplayTeamAndTaskBtn(false);
            QiumoxujingManager.GetInstance().Open();
        }
        else
        {
            GetInstance().DisplayTeamAndTaskBtn(true);
        }
        // Clearing first resets teamUIObjs, so InitTeamMemberUI recreates a row for every current
        // member instead of skipping ids that are already recorded.
        clearTeamMber();
        InitTeamMemberUI();

        CheckFengYunBangIsNeedOpen();

        ShowJiangLiIcon(JiangLiWindowManager.GetInstance().IsShowInWindow);
        HideNot3v3ObjList();
        if (PlayerGameInfo.GetInst() != null)
            PlayerGameInfo.GetInst().ShowWeapon();
        SetPlayerInfo();
        ShowAutoFight(AutoFightManager.Instance.IsAutoFight);
    }

    /// <summary>
    /// Passes the same slg point parent as both arguments. It has no null check, so it runs only
    /// while the window is loaded.
    /// </summary>
    public void InitSlgMap()
    {
        MapWindowTools.InitMapPoint(mainWindow.windowData.slg_pointParentTF, mainWindow.windowData.slg_pointParentTF);
    }
    /// <summary>
    /// The occupation is narrowed to a byte before it is mapped to a role icon id.
    /// </summary>
    public void SetPlayerInfo()
    {
        if (!LoadOver || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }

        IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, mainWindow.windowData.myOccSpt, ConstantConfig.GetRoleIconId((byte)PlayerGameInfo.GetInst().Data.Occupation));
    }
    #region 屏蔽5439
    /// <summary>
    /// Acts only on the battle server type; on any other server the objects keep their current
    /// state.
    /// </summary>
    public void HideNot3v3ObjList()
    {
        if (mainWindow != null && GameKuaFu.GetInst().CurrServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
        {
            mainWindow.HideNot3v3ObjList();
        }
    }
    #endregion
    #region 野外争夺处理
    /// <summary>
    /// 检查野外争夺是否要切线
    /// </summary>
    public void CheckFieldFightIsTabLine()
    {
        if (FieldFightWindowManager.GetInstance().IsStartFieldFight)
        {
            switch (TableManager.curMap.mID)
            {
                case 42:
                case 43:
                case 45:
                    #region 玛哈尔雅
                case 78:
                    #endregion
                    #region 石化平原
                case 79:
                    #endregion
                    FieldFightWindowManager.GetInstance().IsStartFieldFight = false;
                    FieldFightWindowManager.GetInstance().ChangeFieldFightServerLine();
                    break;
                default:
                    if (ServerLineManager.GetInstance().IsFieldFightLine())
                    {
                        RandomSwitchServerLine();
                    }
                    break;
            }
        }
        else
        {
            if (ServerLineManager.GetInstance().IsFieldFightLine())
            {
                switch (TableManager.curMap.mID)
                {
                    case 42:
                    case 43:
                    case 45:
                        #region 玛哈尔雅
                    case 78:
                        #endregion
                        #region 石化平原
                    case 79:
                        #endregion
                        break;
                    default:
                        RandomSwitchServerLine();
                        break;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 检查风云榜是否需要开启
    /// </summary>
    /// <returns></returns>
    public bool CheckFengYunBangIsNeedOpen()
    {
        if (FengYunBangWindowManager.battleFlag)
        {
            if (mainWindow.windowData.fengyunzhengbaDisplayList != null)
            {
                for (int i = 0; i < mainWindow.windowData.fengyunzhengbaDisplayList.Count; i++)
                {
                    NGUITools.SetActive(mainWindow.windowData.fengyunzhengbaDisplayList[i], true);
                }
                NGUITools.SetActive(mainWindow.windowData.mainUIFunctionButtons[27].gameObject, false);

            }
            GetInstance().SetActiveWindow(false);
            FengYunBangWindowManager.battleFlag = false;

            if ((!FengYunBangWindowManager.GetInstance().IsOpen) && (!FengYunBangWindowManager.GetInstance().IsOpen))
            {
                FengYunBangWindowManager.GetInstance().Open();
            }
            return true;
        }

        if (FengYunBangWindowManager.GetInstance().StartBattleFlag)
        {
            if (!SystemMessageManager.GetInst().IsOpen)
            {
                SystemMessageManager.GetInst().Open();
            }
            if (!PlayEffectManager.GetInstance().IsOpen)
            {
                PlayEffectManager.GetInstance().Open();
            }

            if (mainWindow.windowData.fengyunzhengbaDisplayList != null)
            {
                for (int i = 0; i < mainWindow.windowData.fengyunzhengbaDisplayList.Count; i++)
                {
                    NGUITools.SetActive(mainWindow.windowData.fengyunzhengbaDisplayList[i], false);
                }
            }
            SystemMessageManager.GetInst().GetWindow().ShowNumCountDown(5);   //开启5秒倒计时
        }
        return false;
    }
    /// <summary>
    /// 是否显示红点
    /// </summary>
    /// <returns></returns>
    public bool ShowRedTip()
    {
        if (GoodfreindWindowManager.GetInst().showRedPointTip || (GetInstance().moduleRedTipStates.ContainsKey((int)(EModuleType.FRIENDS)) && GetInstance().moduleRedTipStates[(int)(EModuleType.FRIENDS)]))
        {
            return true;
        }
        bool state = false;
        if(GetInstance().moduleRedTipStates.TryGetValue((int)(EModuleType.FRIENDS),out state))
        {
            return state;
        }
        return false;
    }
    /// <summary>
    /// 显示或隐藏采集按钮
    /// </summary>
    /// <param name="showFlag"></param>
    public void DisplayFieldFightCollectBtn(bool showFlag)
    {
        mainWindow.windowData.mainUIFunctionButtons[22].SetActive(showFlag);
        if (showFlag)
        {
            ShowOrHideTalkToNPC(false);
        }
    }
    /// <summary>
    /// 打开跟npc对话按钮
    /// </summary>
    /// <param name="flag"></param>
    public void ShowOrHideTalkToNPC(bool flag)
    {
        if (mainWindow == null || mainWindow.windowData == null || mainWindow.windowData.mainUIFunctionButtons[22] == null)
        {
            return;
        }
        if (mainWindow.windowData.mainUIFunctionButtons[22].activeInHierarchy)
        {
            return;
        }
        mainWindow.ShowOrHideTalkToNpc(flag);
    }

    public void InitUIDisplay()
    {
        
    }
    /// <summary>
    /// 初始化主界面的任务追踪界面
    /// </summary>
    public void InitSmallTaskPanel()
    {
        Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
        if (taskInfo != null)
        {
            ProcessSmallTaskPanel(taskInfo);
        }
    }
    #endregion

#region 小地图任务和队伍控制
    /// <summary>
    /// 显示或隐藏队伍或者任务
    /// </summary>
    public void DisplayTeamAndTaskBtn(bool flag)
    {
        ShowOrDisTeamBtn(flag);
        ShowOrDisTaskAreaBtn(flag);
    }
    /// <summary>
    /// 显示或隐藏队伍
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void ShowOrDisTeamBtn(bool flag)
    {
        // Area toggles are no-ops before loading; a teamAreaObj set to null in the prefab is
        // skipped.
        if(mainWindow == null)
        {
            return;
        }
        if(mainWindow.windowData.teamAreaObj!=null)
		{
            mainWindow.windowData.teamAreaObj.SetActive(flag);
        }
    }
    /// <summary>
    /// 显示或隐藏任务栏
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public void ShowOrDisTaskAreaBtn(bool flag)
    {
        if (mainWindow == null)
        {
            return;
        }
        if(mainWindow.windowData.taskAreaObj != null)
        {
            mainWindow.windowData.taskAreaObj.SetActive(flag);
        }
    }
#endregion

    /// <summary>
    /// GetInstance calls this once. It sets the prefab path loaded by the base class, UI depth 1
    /// and the MAIN window type.
    /// </summary>
    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/N_MainWindow1";
        nUIdepth = 1;
        this.WindowType = UIWindowType.MAIN;
    }

    /// <summary>
    /// In the QiuMo instance the mode window's open state follows the main window's visibility and
    /// the team and task areas stay hidden. Outside it, those areas are shown and the mode window
    /// is closed if open.
    /// </summary>
    public void SetActiveWindow(bool isShow)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        // This toggles the grandparent of mainWindowSelfTF, the main window.
        mainWindow.windowData.mainWindowSelfTF.transform.parent.transform.parent.gameObject.SetActive(isShow);
        if (isQiuMoFuBen)
        {
            if (isShow)
            {
                GetInstance().DisplayTeamAndTaskBtn(false);
                if (QiumoxujingManager.GetInstance().IsOpen==false)
                {
                    QiumoxujingManager.GetInstance().Open();
                }
            }
            else
            {
                if (QiumoxujingManager.GetInstance().IsOpen)
                {
                    QiumoxujingManager.GetInstance().Close();
                }
            }

        }
        else
        {
            GetInstance().DisplayTeamAndTaskBtn(true);
            if (QiumoxujingManager.GetInstance().IsOpen)
            {
                QiumoxujingManager.GetInstance().Close();
            }
        }
    }

    #region 主窗口管理部分
    /// <summary>
    /// Each handler is bound to one engine command id. VRemoveListenerToICommandManagerPtr must
    /// remove the same pairs, and VRelease calls it.
    /// </summary>
    protected override void VAddListenerToICommandManagerPtr()
    {
        base.VAddListenerToICommandManagerPtr();
        // 增加自己MainWindow窗口的 刷新函数 入口。其他入口操作请直接增加在_execute中
        CommandManager.GetIns().VAddListener(UpdateMainUIInfo, (int)IEngineCommandDataEnum.eCmdType_Update_MainInfo);
        CommandManager.GetIns().VAddListener(RefreshRoleInfo, (int)IEngineCommandDataEnum.eCmdType_RefreshRoleInfo);
        CommandManager.GetIns().VAddListener(RefreshTargetMonsterInfo, (int)IEngineCommandDataEnum.eCmdType_RefreshTargetMonsterInfo);
        CommandManager.GetIns().VAddListener(RefreshVIPInfo, (int)IEngineCommandDataEnum.eCmdType_RefreshVIP);
        CommandManager.GetIns().VAddListener(ClickMainUIFunction, (int)IEngineCommandDataEnum.eCmdType_EnterMainUIFuncationBtn);
        CommandManager.GetIns().VAddListener(RefreshMainUISkill, (int)IEngineCommandDataEnum.eCmdType_Update_MainUISKill);
        CommandManager.GetIns().VAddListener(AutoFindRoadStartAndStop, (int)IEngineCommandDataEnum.eCmdType_SetAutoFindRoad);

    }
    /// <summary>
    /// Mirrors VAddListenerToICommandManagerPtr pair for pair, so each listener added there is
    /// removed here.
    /// </summary>
    protected override void VRemoveListenerToICommandManagerPtr()
    {
        base.VRemoveListenerToICommandManagerPtr();
        CommandManager.GetIns().VRemoveListener(UpdateMainUIInfo, (int)IEngineCommandDataEnum.eCmdType_Update_MainInfo);
        CommandManager.GetIns().VRemoveListener(RefreshRoleInfo, (int)IEngineCommandDataEnum.eCmdType_RefreshRoleInfo);
        CommandManager.GetIns().VRemoveListener(RefreshTargetMonsterInfo, (int)IEngineCommandDataEnum.eCmdType_RefreshTargetMonsterInfo);
        CommandManager.GetIns().VRemoveListener(RefreshVIPInfo, (int)IEngineCommandDataEnum.eCmdType_RefreshVIP);
        CommandManager.GetIns().VRemoveListener(ClickMainUIFunction, (int)IEngineCommandDataEnum.eCmdType_EnterMainUIFuncationBtn);
        CommandManager.GetIns().VRemoveListener(RefreshMainUISkill, (int)IEngineCommandDataEnum.eCmdType_Update_MainUISKill);
        CommandManager.GetIns().VRemoveListener(AutoFindRoadStartAndStop, (int)IEngineCommandDataEnum.eCmdType_SetAutoFindRoad);
    }

    protected override void VRemoveCommandRegister()
    {
        base.VRemoveCommandRegister();
    }

    /// <summary>
    /// Also called with null from LoadResObjOk, which works because cmd is never read. Every widget
    /// is refilled from PlayerGameInfo: HP and MP bars are current over max, and the auto-fight
    /// threshold markers sit at percent times 137 for MP and times 140 for HP, so hpLowPercent 0.5
    /// puts the marker at x 70. Without robot settings both markers move to x 0.
    /// </summary>
    private void RefreshRoleInfo(IEngineCommandDataPtr cmd)
    {
        if (PlayerGameInfo.GetInst().Data == null || mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.myLevelLbl.text = string.Format("[99e3ff]{0}", PlayerGameInfo.GetInst().Data.Level);
        mainWindow.windowData.myMagicSpt.fillAmount = (float)( PlayerGameInfo.GetInst().Data.CurrMP / PlayerGameInfo.GetInst().Data.MaxMP);
        RobotSettingInfo mpInfo = AutoFightManager.Instance.Info;
        Vector3 tmpV3 = mainWindow.windowData.mpPositionObj.transform.localPosition;
        if (mpInfo != null)
        {
            float val = (float)( mpInfo.mpLowPercent * 137f);
            mainWindow.windowData.mpPositionObj.transform.localPosition = new Vector3(val, tmpV3.y, tmpV3.z);

        }
        else
        {
			mainWindow.windowData.mpPositionObj.transform.localPosition=new Vector3(0,tmpV3.y,tmpV3.z);
		}
        mainWindow.windowData.myBloodSpt.fillAmount = (float)( PlayerGameInfo.GetInst().Data.CurrHP / PlayerGameInfo.GetInst().Data.MaxHP);
        mainWindow.windowData.myBloodLbl.text = string.Format("{0}/{1}", PlayerGameInfo.GetInst().Data.CurrHP, PlayerGameInfo.GetInst().Data.MaxHP);
        Vector3 tmpHpV3 = mainWindow.windowData.hpPositionObj.transform.localPosition;
        if (mpInfo != null)
        {
            float val = (float)(mpInfo.hpLowPercent * 140f);
            mainWindow.windowData.hpPositionObj.transform.localPosition = new Vector3(val, tmpHpV3.y, tmpHpV3.z);
        }
        else
        {
            mainWindow.windowData.hpPositionObj.transform.localPosition = new Vector3(0, tmpHpV3.y, tmpHpV3.z);
        }
        // Experience ratio is the current exp over the table limit for the level; 2500 of 10000
        // gives 0.25, shown as "25%" after truncation.
        float currExpPercent = (float)PlayerGameInfo.GetInst().Data.CurrExp / GetExpLimitByLevel((int)(PlayerGameInfo.GetInst().Data.Level));
        // At zero or below, the slider's Foreground child is hidden instead of the value being
        // set.
        if (currExpPercent <= 0)
        {
            NGUITools.SetActive(mainWindow.windowData.myExpSlider.transform.FindChild("Foreground").gameObject, false);
        }
        else
        {
            NGUITools.SetActive(mainWindow.windowData.myExpSlider.transform.FindChild("Foreground").gameObject, true);
            mainWindow.windowData.myExpSlider.value = currExpPercent;
        }

        mainWindow.windowData.myExpPercentLbl.text = string.Format("[6cd950]{0}%", (int)(currExpPercent * 100));
        mainWindow.windowData.myBattlePowerMix.SetCombatPowerStr(Mathf.RoundToInt((float)(PlayerGameInfo.GetInst().Data.ManZhanLi)));

        float douqiPercent = (float)( PlayerGameInfo.GetInst().Data.CurrDouQi / PlayerGameInfo.GetInst().Data.MaxDouQi);
        // A full or overfull value is clamped to 1 and shown as 100% in a different color tag, and
        // the full effect is enabled. The full tip is touched only when the DouHun module is open.
        if (douqiPercent >= 1)
        {
            mainWindow.windowData.myDouQiSlider.value = 1;
            mainWindow.windowData.myDouQiPercentLbl.text = string.Format("[ff3333]{0}%", 100);
            mainWindow.windowData.douQiEffPos.SetActive(true);
            if (DouHunWindowManager.GetInst().IsModuleOpened)
            {
                mainWindow.windowData.douQiFullTips.SetActive(true);
            }
        }
        else
        {
            mainWindow.windowData.myDouQiSlider.value = douqiPercent;
            mainWindow.windowData.myDouQiPercentLbl.text = string.Format("[b0f5ff]{0}%", (int)(douqiPercent * 100));
            mainWindow.windowData.douQiEffPos.SetActive(false);
            if (DouHunWindowManager.GetInst().IsModuleOpened)
            {
                mainWindow.windowData.douQiFullTips.SetActive(false);
            }

        }

    }

    private void OnOpenDouHunWindow(GameObject go)
    {
        if (!DouHunWindowManager.GetInst().IsOpen)
        {
            DouHunWindowManager.GetInst().Open();
        }
    }
    /// <summary>
    /// Values above 99999 are shown in units of 10000 with a "V" suffix. Float division rounds to
    /// nearest, so 156000 gives 15.6, then 16, then "16V".
    /// </summary>
    public string GetFormatCurrentDouQi()
    {
        float douqi = PlayerGameInfo.GetInst().Data.CurrDouQi;
        return douqi > 99999 ? Mathf.RoundToInt(douqi / 10000) + "V" : douqi.ToString();
    }
    /// <summary>
    /// Same scaling as GetFormatCurrentDouQi, applied to the maximum value.
    /// </summary>
    public string GetFormatMaxDouQi()
    {
        float maxDouqi = PlayerGameInfo.GetInst().Data.MaxDouQi;
        return maxDouqi > 99999 ? Mathf.RoundToInt(maxDouqi / 10000) + "V" :maxDouqi.ToString();
    }
    /// <summary>
    /// Negative experience shows as 0. The long division truncates before RoundToInt, so 156000 /
    /// 10000 gives 15 and "15V", unlike the float formatters.
    /// </summary>
    public string GetFormatCurrentExp()
    {
        long exp = PlayerGameInfo.GetInst().Data.CurrExp;
        if (exp < 0)
        {
            exp = 0;
        }
        return exp > 99999 ? Mathf.RoundToInt(exp / 10000) + "V" : exp.ToString();
    }
    /// <summary>
    /// Uses the level's table limit; a level with no table row gives 0 and shows "0".
    /// </summary>
    public string GetFormatMaxExp()
    {
        long maxExp = GetExpLimitByLevel((int)PlayerGameInfo.GetInst().Data.Level);
        return maxExp > 99999 ? Mathf.RoundToInt(maxExp / 10000) + "V" : maxExp.ToString();
    }

    /// <summary>
    /// 界面更新函数
    /// </summary>
    /// <param name="cmd"></param>
    private void UpdateMainUIInfo(IEngineCommandDataPtr cmd)
    {
        UpdateMainUIInfoCommandData ptr = cmd as UpdateMainUIInfoCommandData;
        if (ptr == null)
            return;

        switch (ptr.updateType)
        {
            case (int)(MainWindowUpdateType.eUpdateType_GoalTask):
                {
                    Table_TaskContent trackInfo = ptr.dataObj as Table_TaskContent;
                    ProcessSmallTaskPanel(trackInfo);
                }
                break;
        }
    }
    /// <summary>
    /// Writes a task's title and tracking text into one of the two tracker labels and binds the
    /// click target that starts navigation. Society, family and manor tasks go to the "other"
    /// label; main and daily tasks go to the main label. Tasks with actionType 9 take a separate
    /// route chosen by their finish conditions. Nothing is drawn when the task has no finish
    /// condition.
    /// </summary>
    private void ShowTaskPanelInfoByTaskinfo(Table_TaskContent taskInfo)
    {
        if (taskInfo.mFinishCondition == null)
        {
            return;
        }
        List<ConditionInfo> conditionList = taskInfo.mFinishCondition.inputConditionList;
        int conditionCount = conditionList.Count;
        if (taskInfo.actionType != 9)
        {
            switch (taskInfo.questMark)
            {
                case (int)(EmTaskMask.ISTASK_MAIN):
                case (int)(EmTaskMask.ISTASK_DAILY):
                    // The label names are set to the quest id for main/daily and for
                    // society/family/manor tasks respectively.
                    mainWindow.windowData.taskNameAndDesLbl.name = taskInfo.questId.ToString();
                    break;
                case (int)(EmTaskMask.ISTASK_SOCIETY):
                case (int)(EmTaskMask.ISTASK_JIAZU):
                case (int)(EmTaskMask.ISTASK_MANOR):
                    mainWindow.windowData.otherTaskNameAndLbl.name = taskInfo.questId.ToString();
                    break;
            }
            if (taskInfo.questMark == (int)(EmTaskMask.ISTASK_DAILY))
            {
                // Daily tasks replace their tracking text with a state message: states 1 and 3 get
                // one text and any other state gets the other.
                if (taskInfo.taskState == (int)(SHTaskStatus.STATE_3) || taskInfo.taskState == (int)(SHTaskStatus.STATE_1))
                {
                    taskInfo.trackDisplay.trackInfo = new StringBuilder();
                    taskInfo.trackDisplay.trackInfo.Append(string.Format("{0}{1}", "[ffffff]", StringUtil.GetText("运送中")));
                }
                else
                {
                    taskInfo.trackDisplay.trackInfo = new StringBuilder();
                    taskInfo.trackDisplay.trackInfo.Append(string.Format("{0}{1}", "[6cd950]", StringUtil.GetText("已完成")));
                }
                mainWindow.windowData.taskNameAndDesLbl.text = StringUtil.GetText("[运镖]{0}[{1}]\\n[99e3ff]{2}", "[6cd950]", taskInfo.questName, taskInfo.trackDisplay.trackInfo.ToString());
            }
            else
            {
                switch (taskInfo.questMark)
                {
                    case (int)(EmTaskMask.ISTASK_SOCIETY):
                        // For these three kinds the second, colored line is added only when the
                        // tracking text is not empty.
                        if (string.IsNullOrEmpty(taskInfo.trackDisplay.trackInfo.ToString()))
                        {
                            mainWindow.windowData.otherTaskNameAndLbl.text = StringUtil.GetText("[悬赏]{0}[{1}]", "[6cd950]", taskInfo.questName);
                        }
                        else
                        {
                            mainWindow.windowData.otherTaskNameAndLbl.text = StringUtil.GetText("[悬赏]{0}[{1}]\\n[99e3ff]{2}", "[6cd950]", taskInfo.questName, taskInfo.trackDisplay.trackInfo.ToString());
                        }
                        break;
                    case (int)(EmTaskMask.ISTASK_JIAZU):
                        if (string.IsNullOrEmpty(taskInfo.trackDisplay.trackInfo.ToString()))
                        {
                            mainWindow.windowData.otherTaskNameAndLbl.text = StringUtil.GetText("[家族]{0}[{1}]", "[6cd950]", taskInfo.questName);
                        }
                        else
                        {
                            mainWindow.windowData.otherTaskNameAndLbl.text = StringUtil.GetText("[家族]{0}[{1}]\\n[99e3ff]{2}", "[6cd950]", taskInfo.questName, taskInfo.trackDisplay.trackInfo.ToString());
                        }
                        break;
                    case (int)(EmTaskMask.ISTASK_MANOR):

                        if (string.IsNullOrEmpty(taskInfo.trackDisplay.trackInfo.ToString()))
                        {
                            mainWindow.windowData.otherTaskNameAndLbl.text = StringUtil.GetText("[侦]{0}[{1}]", "[6cd950]", taskInfo.questName);
                        }
                        else
                        {
                            mainWindow.windowData.otherTaskNameAndLbl.text = StringUtil.GetText("[侦]{0}[{1}]\\n[99e3ff]{2}", "[6cd950]", taskInfo.questName, taskInfo.trackDisplay.trackInfo.ToString());
                        }
                        break;
                    default:
                        mainWindow.windowData.taskNameAndDesLbl.text = StringUtil.GetText("[主]{0}[{1}]\\n[99e3ff]{2}", "[6cd950]", taskInfo.questName, taskInfo.trackDisplay.trackInfo.ToString());
                        break;
                }
            }
            switch (taskInfo.questMark)
            {
                case (int)(EmTaskMask.ISTASK_SOCIETY):
                case (int)(EmTaskMask.ISTASK_JIAZU):
                case (int)(EmTaskMask.ISTASK_MANOR):
                    // The click target's name carries the quest id, because OnClickSmallTaskPanel
                    // parses obj.name to find the task.
                    mainWindow.windowData.otherAutoFindBgObj.name = taskInfo.questId.ToString();
                    UIEventListener.Get(mainWindow.windowData.otherAutoFindBgObj).onClick = OnClickSmallTaskPanel;
                    break;
                default:
                    mainWindow.windowData.taskAutoFindBgObj.name = taskInfo.questId.ToString();
                    UIEventListener.Get(mainWindow.windowData.taskAutoFindBgObj).onClick = OnClickSmallTaskPanel;
                    break;
            }
        }
        else
        {
            mainWindow.windowData.taskNameAndDesLbl.text = StringUtil.GetText("[主]{0}[{1}]\\n[99e3ff]{2}", "[6cd950]", taskInfo.questName, taskInfo.trackDisplay.trackInfo.ToString());
            bool flag = false;
            // Each condition with a matching OptType overwrites the same onClick, so when several
            // match, the last one in the list decides the handler.
            for (int i = 0; i < conditionCount; i++)
            {
                int optType = conditionList[i].OptType;
                switch (optType)
                {
                    case (int)NpcShopDialogType.BY_DOUHUN:
                        flag = true;
                        // Family and society tasks bind the other tracker's click area; every
                        // other kind, manor included, binds the main one.
                        if (taskInfo.questMark == (int)(EmTaskMask.ISTASK_JIAZU) || taskInfo.questMark == (int)(EmTaskMask.ISTASK_SOCIETY))
                        {
                            UIEventListener.Get(mainWindow.windowData.otherAutoFindBgObj).onClick = OnClickSmallTaskPanelWhenOptTypedouhun;
                        }
                        else
                        {
                            UIEventListener.Get(mainWindow.windowData.taskAutoFindBgObj).onClick = OnClickSmallTaskPanelWhenOptTypedouhun;
                        }
                        break;
                    case (int)NpcShopDialogType.BY_ITEMMAKE_SKILL:
                        flag = true;
                        if (taskInfo.questMark == (int)(EmTaskMask.ISTASK_JIAZU) || taskInfo.questMark == (int)(EmTaskMask.ISTASK_SOCIETY))
                        {
                            UIEventListener.Get(mainWindow.windowData.otherAutoFindBgObj).onClick = OnClickSmallTaskPanelWhenOptTypeTask;
                        }
                        else
                        {
                            UIEventListener.Get(mainWindow.windowData.taskAutoFindBgObj).onClick = OnClickSmallTaskPanelWhenOptTypeTask;
                        }
                        break;
                    case (int)NpcShopDialogType.BY_ITEMMAKE_PRE:
                        flag = true;
                        if (taskInfo.questMark == (int)(EmTaskMask.ISTASK_JIAZU) || taskInfo.questMark == (int)(EmTaskMask.ISTASK_SOCIETY))
                        {
                            UIEventListener.Get(mainWindow.windowData.otherAutoFindBgObj).onClick = WeaponsTaskPanelOnClick;
                        }
                        else
                        {
                            UIEventListener.Get(mainWindow.windowData.taskAutoFindBgObj).onClick = WeaponsTaskPanelOnClick;
                        }
                        break;
                }
            }

            // Without a special condition, the normal navigation click is bound; here manor tasks
            // join family and society tasks on the other area.
            if (!flag)
            {
                if (taskInfo.questMark == (int)(EmTaskMask.ISTASK_JIAZU) || taskInfo.questMark == (int)(EmTaskMask.ISTASK_SOCIETY) || taskInfo.questMark == (int)(EmTaskMask.ISTASK_MANOR))
                {
                    mainWindow.windowData.otherAutoFindBgObj.name = taskInfo.questId.ToString();
                    UIEventListener.Get(mainWindow.windowData.otherAutoFindBgObj).onClick = OnClickSmallTaskPanel;
                }
                else
                {
                    mainWindow.windowData.taskAutoFindBgObj.name = taskInfo.questId.ToString();
                    UIEventListener.Get(mainWindow.windowData.taskAutoFindBgObj).onClick = OnClickSmallTaskPanel;
                }
            }
        }
    }
    /// <summary>
    /// 请求增援
    /// </summary>
    /// <param name="go"></param>
    private void OnClickSmallTaskPanelWhenOptTypeTask(GameObject go)
    {
        Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
        if (taskInfo == null)
        {
            return;
        }
        if (taskInfo.taskState == (int)(SHTaskStatus.STATE_1))
        {
            if (!BianQiangWindowManager.GetInstance().IsOpen)
            {
                BianQiangWindowManager.GetInstance().ShowAtExp();
                BianQiangWindowManager.GetInstance().Open();
            }
        }
        else if (taskInfo.taskState == (int)(SHTaskStatus.STATE_3) || taskInfo.taskState == (int)(SHTaskStatus.STATE_2))
        {
            AutoFindByTaskIDToComTask(taskInfo.questId);
        }
    }
    /// <summary>
    /// 斗魂练习
    /// </summary>
    /// <param name="go"></param>
    private void OnClickSmallTaskPanelWhenOptTypedouhun(GameObject go)
    {
        Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
        if (taskInfo == null)
        {
            return;
        }
        if (taskInfo.taskState == (int)(SHTaskStatus.STATE_1))
        {
            if (!DouHunWindowManager.GetInst().IsOpen)
            {
                DouHunWindowManager.GetInst().Open();
            }
        }
        else if (taskInfo.taskState == (int)(SHTaskStatus.STATE_3) || taskInfo.taskState == (int)(SHTaskStatus.STATE_2))
        {
            AutoFindByTaskIDToComTask(taskInfo.questId);
        }
    }
    /// <summary>
    /// Navigates toward the main-line task unless it is quest 9903 in state 1, in which case the
    /// click does nothing.
    /// </summary>
    private void WeaponsTaskPanelOnClick(GameObject go)
    {
        Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
        if (taskInfo != null)
        {
            if (taskInfo.questId == 9903 && taskInfo.taskState == 1)
            {
                return;
            }
            AutoFindByTaskIDToComTask(taskInfo.questId);
        }
    }
    /// <summary>
    /// Only tasks in THeroTaskList are navigated to. The target cell is the segment position plus 1
    /// on both axes, the same offset OnClickSmallTaskPanel uses.
    /// </summary>
    private void AutoFindByTaskIDToComTask(int id)
    {
        if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(id))
        {
            SpecificTaskInfo tmpInfo = TaskWindowManager.GetInstance().GetSpecificTaksInfo(id);	// 获取任务逻辑segment
            if (tmpInfo != null)
            {
                ActorsManager.Instance.SelfPawn.AutoGoToPos((int)tmpInfo.m_Id, (int)tmpInfo.m_iPosX + 1, (int)tmpInfo.m_iPosY + 1, (int)tmpInfo.m_iMapId, (int)tmpInfo.m_iTaskId, tmpInfo.flag);
            }
        }
    }

    /// <summary>
    /// 处理 任务/运镖 状态(不显示则表示当前没有任务;显示则表示要展示任务接口)
    /// </summary>
    public void ProcessSmallTaskPanel(Table_TaskContent taskInfo)
    {
        if (!LoadOver)
        {
            return;
        }
        Table_TaskContent yunBiaoTaskData = PlayerGameInfo.GetInst().GetYunBiaoTask();
        if (yunBiaoTaskData != null)
        {
            taskInfo = yunBiaoTaskData;
            taskInfo.SetTaskTrackInfo(false);
        }
        if (taskInfo == null)
		{
			return;
		}

		ShowTaskPanelInfoByTaskinfo(taskInfo);

        int txtHeight = mainWindow.windowData.taskNameAndDesLbl.height;
        int txtWidth = mainWindow.windowData.taskNameAndDesLbl.width + 13;
        // SetSurWidthHeight receives the new background size so the MainWindow can size its
        // surrounding element to match.
        mainWindow.windowData.taskBgSpt.SetDimensions(Mathf.FloorToInt((float)txtWidth), txtHeight + 15);
        mainWindow.SetSurWidthHeight(mainWindow.windowData.taskBgSpt.width, mainWindow.windowData.taskBgSpt.height);
        float getPosition_X = txtWidth - 46f - txtWidth / 2;
        
        mainWindow.windowData.taskAutoFindBgObj.GetComponent<BoxCollider>().center = new Vector3(getPosition_X, -(Mathf.Abs(txtHeight) / 2f - 14), 0);
        mainWindow.windowData.taskAutoFindBgObj.GetComponent<BoxCollider>().size = new Vector3(txtWidth, txtHeight + 14, 1);

        //岛上任务区打开被点击
        UIEventListener.Get(mainWindow.windowData.taskOpenBtnObj).onClick = OnClickOpenTaskPanelEvent;

        //处理岛上所显示的其他任务
        mainWindow.windowData.otherTaskArea.transform.localPosition = new Vector3(54, 28 - (mainWindow.windowData.taskBgSpt.height + 3), 0);
        NGUITools.SetActive(mainWindow.windowData.otherTaskArea, true);
        // Only one secondary task is shown, chosen in order bounty, then family, then PaoHuan; the
        // area is hidden when none exists. Only the PaoHuan task builds its tracking text with
        // true.
        Table_TaskContent toNaviTask = PlayerGameInfo.GetInst().GetFirstXuanShangTask();
        if (toNaviTask != null)
        {
            toNaviTask.SetTaskTrackInfo(false);
            ShowTaskPanelInfoByTaskinfo(toNaviTask);
        }
        else
        {
            toNaviTask = PlayerGameInfo.GetInst().GetFirstJiaZuTask();
            if (toNaviTask != null)
            {
                toNaviTask.SetTaskTrackInfo(false);
                ShowTaskPanelInfoByTaskinfo(toNaviTask);
            }
            else
            {
                toNaviTask = PlayerGameInfo.GetInst().GetFirstPaoHuanTask();
                if (toNaviTask != null)
                {
                    toNaviTask.SetTaskTrackInfo(true);
                    ShowTaskPanelInfoByTaskinfo(toNaviTask);
                }
                else
                {
                    NGUITools.SetActive(mainWindow.windowData.otherTaskArea, false);
                }
            }
        }
        // The secondary background and collider use the same sizing formula as the main tracker,
        // based on the other label.
        if (mainWindow.windowData.otherTaskArea.activeSelf)
        {
            txtHeight = mainWindow.windowData.otherTaskNameAndLbl.height;
            txtWidth = mainWindow.windowData.otherTaskNameAndLbl.width + 13;
            mainWindow.windowData.otherBgSpt.SetDimensions(Mathf.FloorToInt((float)txtWidth), txtHeight + 15);
            getPosition_X = txtWidth - 46f - txtWidth / 2;
            mainWindow.windowData.otherAutoFindBgObj.GetComponent<BoxCollider>().center = new Vector3(getPosition_X, -(Mathf.Abs(txtHeight) / 2f - 14), 0);
            mainWindow.windowData.otherAutoFindBgObj.GetComponent<BoxCollider>().size = new Vector3(txtWidth, txtHeight + 14, 1);
        }
    }

    /// <summary>
    /// Players at level 30 or below also send a click record. The task window is opened from the
    /// main window only if it is not already open.
    /// </summary>
    private void OnClickOpenTaskPanelEvent(GameObject obj)
    {
        if (PlayerGameInfo.GetInst().Data.Level <= 30f)
        {
            SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickTaskButton);
        }
        if (!TaskWindowManager.GetInstance().IsOpen)
        {
            TaskWindowManager.GetInstance().Open(TaskWindowManager.FromWindow.MainWindow, null);
        }
    }
    /// <summary>
    /// 点击岸上面的图标以自动寻路传送过去
    /// </summary>
    /// <param name="obj"></param>
    public void OnClickFlyBtnEvent(GameObject obj,bool auto = true)
    {
        if (obj == null)
        {
            PlayerGameInfo.GetInst().RefreshTaskList();
            return;
        }
        int id = -1;
        id = int.Parse(obj.name);
        PlayerGameInfo.GetInst().RefreshTaskList();
        if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(id))
        {
            SpecificTaskInfo tmpInfo = TaskWindowManager.GetInstance().GetSpecificTaksInfo(id);	// 获取任务逻辑segment
            if (tmpInfo != null)
            {
				PlayerGameInfo.GetInst().TransFlyTask = id;
                OnTransScene cmd = (OnTransScene)TEngineFactory.CreateCommand(CommandType.eCmdType_TransSence);
                // Map and coordinates are narrowed to short for the transfer command.
                cmd.m_sMapId = (short)tmpInfo.m_iMapId;
                cmd.m_sPosX = (short)tmpInfo.m_iPosX;
				cmd.m_sPosY = (short)tmpInfo.m_iPosY;
				cmd.useItem = true;
				cmd.isAutoPurchase = auto;
                CommandManager.GetIns().VQueueCommand(cmd);
				SoundManager.Play(SoundID.SD_BUTTON_3, WindowSoundSource.MainWindow, true);
            }

        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有当前任务！"), false, false);
        }
    }
	/// <summary>
	/// 自动寻路目标点
	/// </summary>
	public void AutoFindFly(bool auto)
	{
        HumanPawn ptr = ActorsManager.Instance.SelfPawn;
        if (null != ptr && null != ptr.fsmSession && null != ptr.fsmSession.naviSession)
        {
            OnTransScene cmd = (OnTransScene)TEngineFactory.CreateCommand(CommandType.eCmdType_TransSence);
			cmd.m_sMapId = (short)ptr.fsmSession.naviSession.aimMapID;
			cmd.m_sPosX = (short)ptr.fsmSession.naviSession.aimPosi.x;
			cmd.m_sPosY = (short)ptr.fsmSession.naviSession.aimPosi.z;
            cmd.useItem = true;
            cmd.isAutoPurchase = auto;
            CommandManager.GetIns().VQueueCommand(cmd);
            SoundManager.Play(SoundID.SD_BUTTON_3, WindowSoundSource.MainWindow, true);
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前目标点无效！"), false, false);
        }
	}

    /// <summary>
    /// 岛上任务列表被点击
    /// </summary>
    /// <param name="obj"></param>
    public void OnClickSmallTaskPanel(GameObject obj)
    {
        //[埋点]
        if ((PlayerGameInfo.GetInst().Data != null) && (PlayerGameInfo.GetInst().Data.Level <= 30f))
        {
            SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickTaskButton);
        }

        int id = -1;
        id = int.Parse(obj.name);
		YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.TASK__AUTO_FIND_TARGET);
		if (PlayerGameInfo.GetInst().THeroTaskList != null&&PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(id))
        {
            SpecificTaskInfo tmpInfo = TaskWindowManager.GetInstance().GetSpecificTaksInfo(id);	// 获取任务逻辑segment
            if (tmpInfo != null&&ActorsManager.Instance.SelfPawn!=null)
            {
                ActorsManager.Instance.SelfPawn.AutoGoToPos((int)tmpInfo.m_Id, (int)tmpInfo.m_iPosX + 1, (int)tmpInfo.m_iPosY + 1, (int)tmpInfo.m_iMapId, (int)tmpInfo.m_iTaskId, tmpInfo.flag);
            }
        }
        InitSmallTaskPanel();
    }
    #endregion

    #region 目标敌人部分
    /// <summary>
    /// Only stores the flag; the panel changes on the next RefreshTargetMonsterInfo.
    /// </summary>
    public void ShowOrHideTargetEnemyData(bool value)
    {
        _isVisibleTargetEnemyData = value;
    }

    /// <summary>
    /// 自动寻路开始与停止
    /// </summary>
    /// <param name="cmd"></param>
    private void AutoFindRoadStartAndStop(IEngineCommandDataPtr cmd)
    {
        if (mainWindow == null)
        {
            return;
        }
        AutoFindRoad ptr = (AutoFindRoad)cmd;
        if (ptr.idontknow)
        {
            Table_TaskContent mainLineTask = PlayerGameInfo.GetInst().GetMainLineTask();
            if (mainLineTask != null && mainLineTask.actionType == (int)TaskActionType.CONVOY && mainLineTask.taskState == (int)TaskState.COMPLETE_GOAL)
            {
                mainWindow.showPlayAutoFight(false);
                mainWindow.showHideConvoyTip(true);
            }
            else
            {
                // 显示寻路动画
                mainWindow.showPlayAutoFight(false);
                mainWindow.showAutoFindRoad(true);
            }
        }
        else
        {
            // 隐藏寻路动画
            mainWindow.showAutoFindRoad(false);
            mainWindow.showHideConvoyTip(false);
        }
    }
    #endregion

    /// <summary>
    /// Dispatches on the index from OnClickMainUIFunctionBtn, and unknown indices do nothing. The
    /// activity button sends its click record before checking the field-fight line, so the record
    /// goes out even when the action is refused.
    /// </summary>
    private void ClickMainUIFunction(IEngineCommandDataPtr cmd)
    {
        OnClickMainUIFunctionBtnEvent ptr = (OnClickMainUIFunctionBtnEvent)cmd;
        switch (ptr.indexId)
        {
            //顶部按钮部分
            case (int)(MainWindowBtnType.BTN_TASK)://任务首个按钮
                OnClickTaskBtnLogic();
                break;
            case (int)(MainWindowBtnType.BTN_AIMENEMY)://目标:(选中一个敌人)
                TabEnemy();
                break;
            case (int)(MainWindowBtnType.BTN_ROLE)://角色信息面板
                {
                    if (isOpenAvaterInfo)
                    {
                        OpenAvaterInfo(null);
                    }

                }
                break;
            case (int)(MainWindowBtnType.BTN_FRIEND)://好友
                OpenFriendsInfo();
                break;
            case (int)(MainWindowBtnType.BTN_TEAM)://队伍
                OpenTeamInfo();
                break;
            case (int)(MainWindowBtnType.BTN_YAOSHUI)://药水
                OpenUseMedicine();
                break;
            case (int)(MainWindowBtnType.BTN_HUODONG):// 活动
                SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickDailyButton);
                if (ServerLineManager.GetInstance().IsFieldFightLine())
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("您正在野外争夺中，无法参与日常活动"), false, false);
                    return;
                }
                OpenActivityMedicine();
                break;
            case (int)(MainWindowBtnType.BTN_CHAT)://聊天按钮
                OpenChatInfo();
                break;
            case (int)(MainWindowBtnType.BTN_CHONGZHI)://充值
                RechargeWindowManager.GetInstance().Open();
                break;
            case (int)(MainWindowBtnType.BTN_HANGUP)://挂机
                ProcessAutoBattleBtnEvent();
                break;

            //左边功能按钮部分
            //组队按钮
            case (int)(MainWindowBtnType.BTN_CREATE_TEAM)://组队
                if (!TeamManager.GetInstance().IsOpen)
                {
                    TeamManager.GetInstance().Open();
                }
                break;
            case (int)(MainWindowBtnType.BTN_LEAVE_TEAM)://解散队伍
                if (TeamManager.isInteam)
                {
                    TeamManager.GetInstance().leaveTeam();
                }
                break;

            //复合按钮
            case (int)(MainWindowBtnType.BTN_COMPLEX)://复合按钮
                OpenComplexInfo();
                break;
            case (int)(MainWindowBtnType.BTN_JIANGLI):		// 右上角领取奖励按钮
                JiangLiWindowManager.GetInstance().Open();
                break;
            case (int)(MainWindowBtnType.BTN_QIYU):			// 奇遇
                SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickAdventureButton);
                QiYuWindowManager.GetInstance().OpenPanel();
                break;
            case (int)(MainWindowBtnType.BTN_YUNBIAO):		//运镖
                YunBiaoWindowManager.GetInstance().ShowDifferenceWindow();
                break;
            case (int)(MainWindowBtnType.BTN_REWARDACTIVITY):
                RewardActivityWindowManager.GetInst().C2SActivityWindowOpen();
                break;
            case (int)(MainWindowBtnType.BTN_WORLDBOSS)://世界BOSS
                WorldBossWindowManager.GetInstance().Open();
                break;
            case (int)(MainWindowBtnType.BTN_SHIZHUANG)://时装按钮
                // Fashion uses the activity window with instance 52 and the limited-activity tab
                // as both the back target and the opened kind.
                ActivityWindowManager.GetInstance().instanceID = 52;
                ActivityWindowManager.GetInstance().backArray = (int)(ActivityWindowManager.ActivityKinds.LimitAct);
                ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.LimitAct);
                break;

            case (int)(MainWindowBtnType.BTN_3V3):
                KuaFuWindowManager.GetInst().Open();
                break;

            case (int)(MainWindowBtnType.BTN_YEWAI):
                FieldFightWindowManager.GetInstance().Open(true);
                break;

            case (int)(MainWindowBtnType.BTN_NPC):
                SelectCollectObj();
                break;

            case (int)(MainWindowBtnType.BTN_QUITFIELDFIGHT):			// 退出野外争夺按钮
                QuitFieldFight();
                break;
            case (int)(MainWindowBtnType.BTN_NPCTALKBTN):		//和离自己最近的NPC对话
                // Talks to the nearest NPC only when both it and the player pawn exist.
                if (ActorsManager.Instance.NearestNpcPawn != null && ActorsManager.Instance.SelfPawn != null)
                {
                    ActorsManager.Instance.SelfPawn.AskNpc(ActorsManager.Instance.NearestNpcPawn);
                }
                break;
            case (int)(MainWindowBtnType.BTN_CHONGZHI_2)://  充值右边充值按钮
                VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
                break;
            case (int)(MainWindowBtnType.BTN_SDK_GONG_GAO)://进入公告界面
                PlatformManager.instance.CurrPlatform.ShowForum();
                break;
            case (int)(MainWindowBtnType.BTN_FENGYUN):
                BianQiangWindowManager.GetInstance().Open();
                break;
            case (int)(MainWindowBtnType.BTN_PHB)://排行榜
                if (GameKuaFu.GetInst().CurrServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("在该场景内无法使用此功能"), false, false);
                    return;
                }
                RankingWindowManager.GetInstance().Open();
                break;
        }
    }
    #region  野外争夺部分
    /// <summary>
    /// 退出野外争夺
    /// </summary>
    private void QuitFieldFight()
    {
        if (PlayerGameInfo.GetInst().IsCombat)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("战斗状态中，无法直接退出野外争夺"), false, false);
            return;
        }
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("系统提示"), StringUtil.GetText("确认要退出野外争夺吗？"), delegate(bool isOk, object data)
        {
            if (isOk)
            {
                RandomSwitchServerLine();
            }
        }, null, null);
    }
    /// <summary>
    /// 随机切线
    /// </summary>
    private void RandomSwitchServerLine()
    {
        List<ServerLine> tmpLineList = ServerLineManager.GetInstance().serverLineList;
        if (tmpLineList != null && tmpLineList.Count > 0)
        {
            int randValue = UnityEngine.Random.Range(1, tmpLineList.Count + 1);
            TabServerLineRightNow((byte)randValue, 1);
        }
    }
    /// <summary>
    /// 请求切线
    /// </summary>
    /// <param name="targetId"></param>
    /// <param name="fieldWarInfo"></param>
    public void TabServerLineRightNow(byte targetId, byte fieldWarInfo)
    {
        // send request to tab server line
        RequestCommand cmd = new RequestCommand();
        cmd.add((ushort)(NetClientCMD.CS_CHG_LINE_REQ));	// cmd type
        cmd.add((byte)(targetId));             // server line index selected
        // 野外争夺战场内请求切线
        cmd.add(fieldWarInfo);
        ServerLineManager.GetInstance().cachedServerLine = targetId;
        Net.VSendMessage(cmd);
    }
    #endregion
    /// <summary>
    /// Rebuilds the top button list in a fixed order and applies login-mode visibility: LoginIsA 1
    /// swaps to the second recharge button and hides the reward activity and VIP entry. The
    /// announcement button is always hidden. Then the activity switches are applied and the visible
    /// buttons are laid out.
    /// </summary>
    public void InitActivityBtnDisplay()
    {
        mainTopBtnList.Clear();
        GameObject turnBtn = mainWindow.windowData.mainUIFunctionButtons[(int)(MainWindowBtnType.BTN_JIANGLI)];
        mainTopBtnList.Add(turnBtn);
        GameObject recharenBtn = mainWindow.windowData.mainUIFunctionButtons[(int)(MainWindowBtnType.BTN_CHONGZHI)];
        mainTopBtnList.Add(recharenBtn);
        GameObject recharenBtnB = mainWindow.windowData.mainUIFunctionButtons[(int)(MainWindowBtnType.BTN_CHONGZHI_2)];
        mainTopBtnList.Add(recharenBtnB);
        GameObject impBtn = mainWindow.windowData.mainUIFunctionButtons[(int)(MainWindowBtnType.BTN_REWARDACTIVITY)];
        mainTopBtnList.Add(impBtn);

        GameObject fengYunBtn = mainWindow.windowData.mainUIFunctionButtons[(int)(MainWindowBtnType.BTN_FENGYUN)];
        mainTopBtnList.Add(fengYunBtn);

        GameObject SDK_GONG_GAO = mainWindow.windowData.mainUIFunctionButtons[(int)(MainWindowBtnType.BTN_SDK_GONG_GAO)];
        mainTopBtnList.Add(SDK_GONG_GAO);

        if (LoginWindowManager.GetInstance().LoginIsA == 1)
        {
            NGUITools.SetActive(mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_CHONGZHI_2], true);
            NGUITools.SetActive(mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_CHONGZHI], false);
            NGUITools.SetActive(mainTopBtnList[3].gameObject, false);
        }
        else
        {
            NGUITools.SetActive(mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_CHONGZHI], true);
            NGUITools.SetActive(mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_CHONGZHI_2], false);
            NGUITools.SetActive(mainTopBtnList[3].gameObject, true);
        }

        NGUITools.SetActive(mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_SDK_GONG_GAO].gameObject, false);

        showRewardNum();

        //根据id确定左上按钮是否显示
        List<KeyAndValue> valueList = new List<KeyAndValue>(activitySwitchDic.Values);
        KeyAndValue keyValue = null;
        for (int i = 0; i < valueList.Count; i++)
        {
            keyValue = valueList[i];
            if ((int)keyValue.value == 1)
            {
                if ((int)keyValue.key > 1000)
                {
                    ShowHideTActivieyBtn((int)keyValue.key, (int)keyValue.value);
                }
            }
        }
        
        
        
        // Visible buttons are placed from x 290 leftward in steps of 64, and only index 0 keeps
        // 290 unshifted. With the first, second and fourth visible they sit at 290, 226 and 162;
        // if the first is hidden, the next visible one starts at 226.
        float xIndex = 290f;
        for (int i = 0; i < mainTopBtnList.Count; i++)
        {
            if (mainTopBtnList[i].gameObject.activeSelf)
            {
                if (i == 0)
                {
                }
                else
                {
                    xIndex -= 64;
                }
                mainTopBtnList[i].transform.localPosition = new Vector3(xIndex, -30.5f, 0);
            }
        }
        if (LoginWindowManager.GetInstance().LoginIsA == 1)
        {
            NGUITools.SetActive(mainWindow.windowData.vipEnterButton.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(mainWindow.windowData.vipEnterButton.gameObject, true);
        }
    }
    /// <summary>
    /// Maps an activity id to its button slot and shows it when st is 1. Unmapped ids leave slot 0
    /// and return. The side flags for YunBiao, cross-server and SLG field fight are set before the
    /// button is checked. The list is repositioned, and an "Eff" child gets a looping 0.8 s
    /// rotation tween once.
    /// </summary>
    public void ShowHideTActivieyBtn(int activityBtnIndex, int st)
    {
        if (mainWindow == null)
        {
            return;
        }
        bool isShow = (st == 1) ? true : false;

        GameObject EffectObj = null;
        int bindex = 0;
        switch (activityBtnIndex)
        {
            //顶部按钮部分
            case (int)ActivityWindowManager.ActivityIDbtnIndex.YUNBIAO:
                GetInstance().isOpenYunBiaoBtn = isShow;
                bindex = (int)MainWindowBtnType.BTN_YUNBIAO;
                break;
            case (int)ActivityWindowManager.ActivityIDbtnIndex.WORLDBOSS:
                bindex = (int)MainWindowBtnType.BTN_WORLDBOSS;
                break;
            case (int)ActivityWindowManager.ActivityIDbtnIndex.SHIZHUANGBACK:
                bindex = (int)MainWindowBtnType.BTN_SHIZHUANG;
                break;
            case (int)ActivityWindowManager.ActivityIDbtnIndex.KUAFUYEWAI:
                bindex = (int)MainWindowBtnType.BTN_3V3;
                ActivityWindowManager.GetInstance().kuaFuIsOpen = isShow;
                break;
            case (int)ActivityWindowManager.ActivityIDbtnIndex.SLGYEWAI:
                FieldFightWindowManager.GetInstance().IsTimeToStartYW = isShow;
                bindex = (int)MainWindowBtnType.BTN_YEWAI;
                break;
            case (int)ActivityWindowManager.ActivityIDbtnIndex.FIELDNPC:
                bindex = 21;
                break;
        }
        if (bindex <= 0)
        {
            return;
        }
        GameObject tempObj = mainWindow.windowData.mainUIFunctionButtons[bindex];
        if (tempObj != null)
        {
            NGUITools.SetActive(tempObj, isShow);
            if (mainWindow.windowData != null && mainWindow.windowData.HuodongList != null)
            {
                mainWindow.windowData.HuodongList.repositionNow = true;
            }
            EffectObj = EngineExpand.GetChildByName(tempObj, "Eff", true);
            if (EffectObj != null)
            {
                // The tween is added only when none exists, so repeated calls do not stack
                // rotations.
                if (EffectObj.GetComponent<TweenRotation>() == null)
                {
                    TweenRotation headtw = TweenRotation.Begin(EffectObj, 0.8f, Quaternion.Euler(new Vector3(0f, 0f, 359f)));
                    headtw.style = UITweener.Style.Loop;
                }
            }
        }
    }
    /// <summary>
    /// Open means x scale above 0. Closed is scale (0,1,1), and the background is shown only while
    /// open.
    /// </summary>
    public void OpenComplexInfo()
    {
        if (mainWindow.windowData.complexBtnOpenObj.transform.localScale.x <= 0f)
        {
            TweenScale.Begin(mainWindow.windowData.complexBtnOpenObj, 0.2f, Vector3.one);
            mainWindow.windowData.complexBgObj.SetActive(true);
        }
        else
        {
            mainWindow.windowData.complexBgObj.SetActive(false);
            TweenScale.Begin(mainWindow.windowData.complexBtnOpenObj, 0.2f, new Vector3(0f, 1f, 1f));
        }
    }
    /// <summary>
    /// Runs only while the window is open, once per load unless forceRefresh is set. With a
    /// main-line task it selects the task tab, draws the tracker and animates the task body to full
    /// height when collapsed, letting the shared parent follow for 0.3 s. Without a task the tab
    /// and body are hidden.
    /// </summary>
    public void InitTaskTrackView(bool forceRefresh = false)
    {
        if (!IsOpen)
        {
            return;
        }
        if (!isFirstOpen && forceRefresh == false)
        {
            return;
        }
        if (mainWindow == null || mainWindow.windowData == null)
		{
			return;
		}
        Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
        if (taskInfo != null)
        {
            isFirstOpen = false;
            mainWindow.windowData.taskBtnBgSelectedSpt.gameObject.SetActive(true);
            mainWindow.windowData.taskBtnOpenObj.SetActive(true);
            ProcessSmallTaskPanel(taskInfo);
            //判断如果任务栏没有展开
            if (mainWindow.windowData.taskBtnOpenObj.transform.localScale.y != 1)
            {
                StartUpdateTeamAndTaskMoveData();
                mainWindow.windowData.surTaskEffPos.SetActive(true);
                TweenScale.Begin(mainWindow.windowData.taskBtnOpenObj, 0.2f, new Vector3(1f, 1f, 1f));
                Tick.AddDelayCallback(StopUpdateTeamAndTaskMoveData, 0.3f);
            }
        }
        else
        {
            mainWindow.windowData.taskBtnBgSelectedSpt.gameObject.SetActive(false);
            mainWindow.windowData.taskBtnOpenObj.SetActive(false);
        }
    }
    /// <summary>
    /// 任务按钮点击事件处理
    /// </summary>
    private void OnClickTaskBtnLogic()
    {
        if (IsTeamAndTaskSafeTime)
        {
            return;
        }
        interTime = Time.realtimeSinceStartup;
        if (PlayerGameInfo.GetInst().Data.Level <= 30f)
        {
            SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickTaskButton);
        }
        Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
        if (taskInfo != null)
        {

            mainWindow.windowData.teamBtnBgSelectedSpt.gameObject.SetActive(false);
            if (mainWindow.windowData.taskBtnBgSelectedSpt.gameObject.activeSelf)
            {
                mainWindow.windowData.taskBtnBgSelectedSpt.gameObject.SetActive(false);
            }
            else
            {
                mainWindow.windowData.taskBtnBgSelectedSpt.gameObject.SetActive(true);
            }
            ProcessTaskDisplay(false);
            // Cancels a stop still pending from an earlier tween, so it cannot end position
            // updates midway through this one.
            Tick.RemoveCallback(StopUpdateTeamAndTaskMoveData);
            // Height 1 is treated as open; the collapse tween lasts 0.2 s and updates stop at 0.22
            // s.
            if (mainWindow.windowData.taskBtnOpenObj.transform.localScale.y >= 1f)
            {

                StartUpdateTeamAndTaskMoveData();
                mainWindow.windowData.surTaskEffPos.SetActive(false);
                TweenScale.Begin(mainWindow.windowData.taskBtnOpenObj, 0.2f, new Vector3(1f, 0f, 1f));
                Tick.AddDelayCallback(0.22f, StopUpdateTeamAndTaskMoveData);
            }
            else
            {
                if (mainWindow.windowData.armyBtnOpenObj.transform.localScale.y >= 1f)
                {
                    StartCloseTeamAndOpenTask();
                }
                else
                {
                    ProcessSmallTaskPanel(taskInfo);
                    OpenTask();
                }
            }
        }
        else
        {
            if (!TaskWindowManager.GetInstance().IsOpen)
            {
                TaskWindowManager.GetInstance().Open(TaskWindowManager.FromWindow.MainWindow, null);
            }
        }
    }
    /// <summary>
    /// 打开任务
    /// </summary>
    private void OpenTask()
    {
        StartUpdateTeamAndTaskMoveData();
        mainWindow.windowData.surTaskEffPos.SetActive(true);
        TweenScale.Begin(mainWindow.windowData.taskBtnOpenObj, 0.2f, new Vector3(1f, 1f, 1f));
        Tick.AddDelayCallback(0.2f, delegate ()
        {
            ProcessTaskDisplay(true);
            Tick.AddDelayCallback(0.15f, StopUpdateTeamAndTaskMoveData);
        });
    }
    /// <summary>
    /// Clears TeamAndTaskMoveData.isUpdate on the shared team/task parent. Before LoadOver it does
    /// nothing; otherwise it looks the component up once and reuses it until Close.
    /// </summary>
    public void StopUpdateTeamAndTaskMoveData()
    {
        if (!LoadOver)
        {
            return;
        }
        if (tempTeamAndTaskMoveData == null)
        {
            tempTeamAndTaskMoveData = mainWindow.windowData.armyAndTaskParentObj.GetComponent<TeamAndTaskMoveData>();
        }
        tempTeamAndTaskMoveData.isUpdate = false;
    }
    /// <summary>
    /// Sets isUpdate on the same cached component while a panel tween runs. The matching Stop call
    /// is always scheduled by Tick afterwards.
    /// </summary>
    public void StartUpdateTeamAndTaskMoveData()
    {
        if (!LoadOver)
        {
            return;
        }
        if (tempTeamAndTaskMoveData == null)
        {
            tempTeamAndTaskMoveData = mainWindow.windowData.armyAndTaskParentObj.GetComponent<TeamAndTaskMoveData>();
        }
        tempTeamAndTaskMoveData.isUpdate = true;
    }
    /// <summary>
    /// 切换任务显示状态
    /// </summary>
    private void ProcessTaskDisplay(bool isShow)
    {
        if (mainWindow != null && tm != null)
        {
            mainWindow.windowData.taskAutoFindBgObj.SetActive(isShow);
        }
    }


    /// <summary>
    /// 收缩队伍 打开任务
    /// </summary>
    private void StartCloseTeamAndOpenTask()
    {
        StartUpdateTeamAndTaskMoveData();
        TweenScale.Begin(mainWindow.windowData.armyBtnOpenObj, 0.2f, new Vector3(1f, 0f, 1f));
        Tick.AddDelayCallback(0.2f, delegate ()
        {
            Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
            if (taskInfo != null)
            {
                ProcessSmallTaskPanel(taskInfo);
            }
            mainWindow.windowData.surTaskEffPos.SetActive(true);
            TweenScale.Begin(mainWindow.windowData.taskBtnOpenObj, 0.2f, new Vector3(1f, 1f, 1f));
            Tick.RemoveCallback(StopUpdateTeamAndTaskMoveData);
            Tick.AddDelayCallback(0.2f, delegate ()
            {
                ProcessTaskDisplay(true);
                StopUpdateTeamAndTaskMoveData();
            });
        });
        HideInviteJionTeamGuide();
    }

    /// <summary>
    /// 邮件箱提示图标处理
    /// </summary>
    /// <param name="isNotice">If set to <c>true</c> is notice.</param>
    public void UpdateMailNotice(bool isNotice)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.complexAllBtnObj.transform.FindChild("提示点").gameObject.SetActive(isNotice);
        mainWindow.windowData.complexMsgBtnObj.transform.FindChild("提示点").gameObject.SetActive(isNotice);
    }

    #region 收缩任务，打开队伍(切换)
#pragma warning disable

    /// <summary>
    /// 关闭任务下拉,展开队伍列表
    /// </summary>
    /// <param name="playOverCallBack"></param>
    private void StartCloseTaskAndOpenTeam(Action playOverCallBack = null)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        if(mainWindow.windowData.taskBtnOpenObj != null)
        {
            TweenScale.Begin(mainWindow.windowData.taskBtnOpenObj, 0.2f, new Vector3(1f, 0f, 1f));
        }
        if(mainWindow.windowData.surTaskEffPos != null)
        {
            mainWindow.windowData.surTaskEffPos.SetActive(false);
        }
        Tick.AddDelayCallback(0.2f, delegate ()
        {
            StartUpdateTeamAndTaskMoveData();
            if (mainWindow != null && mainWindow.windowData != null)
            {
                TweenScale.Begin(mainWindow.windowData.armyBtnOpenObj, 0.2f, new Vector3(1f, 1f, 1f));
            }
            Tick.AddDelayCallback(0.2f, delegate ()
            {
                ProcessTeamMemberDisplay(true);
                Tick.RemoveCallback(StopUpdateTeamAndTaskMoveData);
                Tick.AddDelayCallback(0.2f, delegate ()
                {
                    StopUpdateTeamAndTaskMoveData();
                    if (playOverCallBack != null)
                    {
                        playOverCallBack();
                    }
                });
            });
        });
    }
#pragma warning restore
    #endregion

    #region 战斗相关
    #region 目标选中
    /// <summary>
    /// Sends a click record, then asks ActorsManager to pick an enemy from the player's id,
    /// position and rotation.
    /// </summary>
    public void TabEnemy()
    {
        SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickTargetButton);
        Pawn actor = ActorsManager.Instance.SelfPawn;
        if (actor != null)
        {
            ActorsManager.Instance.GetEnemyByPlayerObject(ActorsManager.Instance.SelfPawn.ActorId, actor.Postion, actor.Rotation, true);
        }
    }
    /// <summary>
    /// 选中距离自己最近的可采集物
    /// </summary>
    public void SelectCollectObj()
    {
        if (PlayerGameInfo.GetInst().Data.isSheep || PlayerGameInfo.GetInst().Data.isFroze || PlayerGameInfo.GetInst().Data.isFrozePrivate)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("该状态下无法采集"), false, false);
            return;
        }
        Actor self = ActorsManager.Instance.SelfPawn;
        if (self != null)
        {
            Actor aimActor = ActorsManager.Instance.GetNearestCollectObj(self.Postion);
            if (aimActor == null)
            {
                return;
            }
            HumanPawn currHumanPawn = ActorsManager.Instance.SelfPawn;
            if (currHumanPawn != null)
            {
                if (currHumanPawn.SeleteActor != null && currHumanPawn.SeleteActor.ActorId == aimActor.ActorId && self.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Collect))
                {
                    return;
                }
                PlayerCollectYWCommand yw = (PlayerCollectYWCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_Collect_YW);
                yw.actorId = aimActor.ActorId;
                CommandManager.GetIns().VTriggerCommand(yw);
            }
        }
    }
    #endregion

    /// <summary>
    /// 打开活动界面而且多活动
    /// </summary>
    private void OpenActivityMedicine()
    {
        ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.defaultWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
    }

    /// <summary>
    /// 打开角色信息界面
    /// </summary>
    /// <param name="go"></param>
    public void OpenAvaterInfo(GameObject go = null)
    {
        RoleInfoWindowManager.GetInst().Open();
    }

    /// <summary>
    /// 打开好友信息界面
    /// </summary>
    private void OpenFriendsInfo()
    {
        GoodfreindWindowManager.GetInst().Open();
    }
    /// <summary>
    /// 显示聊天信息
    /// </summary>
    /// <param name="sendID"></param>
    /// <param name="chatContent"></param>
    public void ShowTeamChatInfo(int sendID, string chatContent)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }

		if (chatContent != null && chatContent.Length > 18) 
        {
			chatContent = string.Format("[99e3ff]{0}...", chatContent.Substring(0, 18));
		}
        else 
        {
			chatContent = string.Format("[99e3ff]{0}", chatContent);
		}   

        if (teamUIObjs.ContainsKey(sendID))
        {
            MainWindowTeamMberTemp mwmData = teamUIObjs[sendID];

            TeamChatTimeSlice tempT = mwmData.teamChatInfoObj.GetComponent<TeamChatTimeSlice>();
            mwmData.teamChatInfoObj.SetActive(true);
            if (tempT == null)
            {
                tempT = mwmData.teamChatInfoObj.AddComponent<TeamChatTimeSlice>();
            }
            tempT.ShowContent(chatContent);
        }
    }

    /// <summary>
    /// 任务和队伍按钮的点击间隔保护
    /// </summary>
    private bool IsTeamAndTaskSafeTime
    {
        get
        {
            if (Time.realtimeSinceStartup - interTime > 0.22f)
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// Shares the click guard with the task button. With no team members the team window opens.
    /// Otherwise the task tab is deselected, the team tab toggled, and the member list collapses,
    /// swaps with an open task body, or opens.
    /// </summary>
    private void OpenTeamInfo()
    {
		if (IsTeamAndTaskSafeTime) {
			return;
		}
        interTime = Time.realtimeSinceStartup;
        SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickArmyButton);
        if (TeamManager.teamMemberList.Count <= 0)
        {
            TeamManager.GetInstance().Open();
        }
        else
        {
            mainWindow.windowData.taskBtnBgSelectedSpt.gameObject.SetActive(false);
            if (mainWindow.windowData.teamBtnBgSelectedSpt.gameObject.activeSelf)
            {
                mainWindow.windowData.teamBtnBgSelectedSpt.gameObject.SetActive(false);
            }
            else
            {
                mainWindow.windowData.teamBtnBgSelectedSpt.gameObject.SetActive(true);
            }
            Tick.RemoveCallback(StopUpdateTeamAndTaskMoveData);
            ProcessTeamMemberDisplay(false);
            if (mainWindow.windowData.armyBtnOpenObj.transform.localScale.y >= 1f)
            {
                StartUpdateTeamAndTaskMoveData();
                TweenScale.Begin(mainWindow.windowData.armyBtnOpenObj, 0.2f, new Vector3(1f, 0f, 1f));
                Tick.AddDelayCallback(0.2f, StopUpdateTeamAndTaskMoveData);
            }
            else
            {
                if (mainWindow.windowData.taskBtnOpenObj.transform.localScale.y >= 1f)
                {
                    StartCloseTaskAndOpenTeam();
                }
                else
                {
                    OpenTeamMember();
                }
            }
        }
    }

    /// <summary>
    /// 打开队伍成员
    /// </summary>
    private void OpenTeamMember()
    {
        StartUpdateTeamAndTaskMoveData();
        TweenScale.Begin(mainWindow.windowData.armyBtnOpenObj, 0.2f, new Vector3(1f, 1f, 1f));
        Tick.AddDelayCallback(0.2f, delegate ()
        {
            ProcessTeamMemberDisplay(true);
            Tick.AddDelayCallback(0.2f, StopUpdateTeamAndTaskMoveData);
        });
    }
    /// <summary>
    /// 切换队伍状态
    /// </summary>
    private void ProcessTeamMemberDisplay(bool isShow)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.teamMberList.gameObject.SetActive(isShow);
        if (isShow)
        {
            mainWindow.windowData.teamMberList.Reposition();
        }
    }

    /// <summary>
    /// 使用药剂
    /// </summary>
    private void OpenUseMedicine()
    {

    }
    /// <summary>
    /// 打开聊天消息界面
    /// </summary>
    private void OpenChatInfo()
    {
        SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickChatButton);
        BackPackManager.GetInstance().Open();
    }
    #region  自动战斗模式界面处理
#pragma warning restore
    /// <summary>
    /// 挂机处理
    /// </summary>
    private void ProcessAutoBattleBtnEvent()
    {
        SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickBattleModeButton);
        if (PlayerGameInfo.GetInst().Data.Level < 20f)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("阁下尚未修炼到20级，还是不要挑起战端为好"), false, false);
            return;
        }
        UIEventListener.Get(mainWindow.windowData.battleModeKillBtnObj).onClick = OnClickKillModelBtnEvent;
        UIEventListener.Get(mainWindow.windowData.battleModeGoodAndEvilBtnObj).onClick = OnClickGoodAndEvilBtnEvent;
        UIEventListener.Get(mainWindow.windowData.battleModePeaceBtnObj).onClick = OnClickPeaceBtnEvent;

        UIEventListener.Get(mainWindow.windowData.battleModeKillBtnObj).onPress = OnPressKillModelBtnEvent;
        UIEventListener.Get(mainWindow.windowData.battleModeGoodAndEvilBtnObj).onPress = OnPressGoodAndEvilBtnEvent;
        UIEventListener.Get(mainWindow.windowData.battleModePeaceBtnObj).onPress = OnPressPeaceBtnEvent;

        mainWindow.windowData.battleModeKillBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 0;
        mainWindow.windowData.battleModeGoodAndEvilBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 0;
        mainWindow.windowData.battleModePeaceBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 0;
        switch (BattleModeManager.GetInstance.PKModel)
        {
            case PKModelEnum.GoodAndEvil:
                mainWindow.windowData.battleModeGoodAndEvilBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1;
                break;
            case PKModelEnum.Slaughter:
                mainWindow.windowData.battleModeKillBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1;
                break;
            case PKModelEnum.Peace:
                mainWindow.windowData.battleModePeaceBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1;
                break;
        }

        AutoProcessBattleDiaplay();
    }

    /// <summary>
    /// 设置自己挂机状态
    /// </summary>
    private void UpdateBattleState()
    {
        if (mainWindow == null)
        {
            return;
        }
        mainWindow.InitAutoBtnUI();
    }

    /// <summary>
    /// 处理战斗显示
    /// </summary>
    public void AutoProcessBattleDiaplay()
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.InitAutoBtnUI();
        if (mainWindow.windowData.battleModeParentObj.transform.localScale.x < 0.99f)
        {
            TweenScale.Begin(mainWindow.windowData.battleModeParentObj, 0.2f, Vector3.one);
            TweenPosition.Begin(mainWindow.windowData.battleModeParentObj, 0.2f, new Vector3(-108f, -36f, 0f));
        }
        else
        {
            TweenScale.Begin(mainWindow.windowData.battleModeParentObj, 0.2f, Vector3.zero);
            TweenPosition.Begin(mainWindow.windowData.battleModeParentObj, 0.2f, new Vector3(0f, 54f, 0f));
        }
    }
    /// <summary>
    ///自动战斗的按钮压住效果
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <param name="isPress">If set to <c>true</c> is press.</param>
    private void OnPressKillModelBtnEvent(GameObject obj, bool isPress)
    {
        if (BattleModeManager.GetInstance.PKModel == PKModelEnum.Slaughter)
        {
            return;
        }
        if (isPress)
        {
            mainWindow.windowData.battleModeKillBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1;
        }
        else
        {
            mainWindow.windowData.battleModeKillBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 0;
        }
    }
    private void OnPressGoodAndEvilBtnEvent(GameObject obj, bool isPress)
    {
        if (BattleModeManager.GetInstance.PKModel == PKModelEnum.GoodAndEvil)
        {
            return;
        }
        if (isPress)
        {
            mainWindow.windowData.battleModeGoodAndEvilBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1;
        }
        else
        {
            mainWindow.windowData.battleModeGoodAndEvilBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 0;
        }
    }
    private void OnPressPeaceBtnEvent(GameObject obj, bool isPress)
    {
        if (BattleModeManager.GetInstance.PKModel == PKModelEnum.Peace)
        {
            return;
        }
        if (isPress)
        {
            mainWindow.windowData.battleModePeaceBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1;
        }
        else
        {
            mainWindow.windowData.battleModePeaceBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 0;
        }
    }
    private void OnPressOnHookBtnEvent(GameObject obj, bool isPress)
    {
    }

    /// <summary>
    /// 击杀回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickKillModelBtnEvent(GameObject obj)
    {
        if (PlayerGameInfo.GetInst().Data.Level >= 20)
        {
            if (BattleModeManager.GetInstance.PKModel == PKModelEnum.Slaughter)
            {
            }
            else
            {
                BattleModeManager.GetInstance.ChangePkMode(2);
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("需要达到20级才能切换PK状态"), false, false);
        }
        AutoProcessBattleDiaplay();
    }
    /// <summary>
    /// Same flow as the kill button, sending mode 1 for GoodAndEvil.
    /// </summary>
    private void OnClickGoodAndEvilBtnEvent(GameObject obj)
    {
        if (PlayerGameInfo.GetInst().Data.Level >= 20)
        {
            if (BattleModeManager.GetInstance.PKModel == PKModelEnum.GoodAndEvil)
            {
            }
            else
            {
                BattleModeManager.GetInstance.ChangePkMode(1);
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("需要达到20级才能切换PK状态"), false, false);
        }

        AutoProcessBattleDiaplay();
    }
    /// <summary>
    /// Lights the peace highlight before any checks, then sends mode 0 when allowed and toggles the
    /// panel.
    /// </summary>
    private void OnClickPeaceBtnEvent(GameObject obj)
    {
        mainWindow.windowData.battleModePeaceBtnObj.GetComponent<UIToggle>().activeSprite.alpha = 1f;
        if (PlayerGameInfo.GetInst().Data.Level >= 20)
        {
            if (BattleModeManager.GetInstance.PKModel == PKModelEnum.Peace)
            {
            }
            else
            {
                BattleModeManager.GetInstance.ChangePkMode(0);
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("需要达到20级才能切换PK状态"), false, false);
        }
        AutoProcessBattleDiaplay();
    }
    /// <summary>
    /// Sends a click record, flips auto-combat through AutoFightManager and closes the on-hook
    /// guide if it is showing.
    /// </summary>
    private void OnClickOnHookBtnEvent(GameObject obj)
    {
        SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.ClickOnHookButton);
        //启动或者关闭挂机
        ChangeAutoCombat();
        HideGuaJiGuide();
    }
    #endregion
    #region 挂机方法
    private void ChangeAutoCombat()
    {
        AutoFightManager.Instance.StratAndStop();
    }
    #endregion
    #endregion
    /// <summary>
    /// Joystick activity follows visibility, though turning it on is refused while a blocking
    /// window is open. The guide callback runs only when shown after loading. Showing also starts
    /// the invite-team guide and redraws the tracker; hiding closes both guides.
    /// </summary>
    public override void ShowAndHide(bool bFlag)
    {
        base.ShowAndHide(bFlag);
        JoystickActive = bFlag;
        if (bFlag && _openCallBackOfGuide != null && LoadOver)
        {
            _openCallBackOfGuide();
            _openCallBackOfGuide = null;
        }
        ShowOrHideVipEnter();
        HideNot3v3ObjList();

        if (bFlag)
        {
            ShowInviteJionTeamGuide();
        }
        else
        {
            HideInviteJionTeamGuide();
            HideGuaJiGuide();
        }
        if (bFlag)
        {
            InitSmallTaskPanel();
        }
    }
    /// <summary>
    /// 显示邀请入队界面
    /// </summary>
    public void ShowInviteJionTeamGuide()
    {
        if (TeamManager.GetInstance().NeedShowInviteGuide)
        {
            TeamManager.GetInstance().NeedShowInviteGuide = false;

            Action afterAction = delegate()
            {
                if (mainWindow == null || mainWindow.windowData == null || mainWindow.windowData.mainUIFunctionButtons == null || mainWindow.windowData.mainUIFunctionButtons.Length <= (int)MainWindowBtnType.BTN_CREATE_TEAM ||mainWindow.windowData.GetComponent<UIPanel>()   == null)
                {
                    return;
                }
			
                GameObject button = mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_CREATE_TEAM];
                UIPanel panel = mainWindow.windowData.GetComponent<UIPanel>();
                if (panel)
                {
                    int depth = panel.depth;
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.TEAM__INVITE_JION_TEAM, button, null, null, false, depth);
                }
            };
            StartCloseTaskAndOpenTeam(afterAction);
        }
    }
    private void HideInviteJionTeamGuide()
    {
        if (YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.TEAM__INVITE_JION_TEAM)
        {
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.TEAM__INVITE_JION_TEAM);
        }
    }
    private void HideGuaJiGuide()
    {
        if (YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.DIE_HOLE__GUA_JI)
        {
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DIE_HOLE__GUA_JI);
        }
    }


    /// <summary>
    /// The entry is hidden on the two SECTION_FOUR maps and whenever LoginIsA is 1; elsewhere it is
    /// re-enabled if inactive.
    /// </summary>
    private void ShowOrHideVipEnter()
    {
        if (mainWindow == null || mainWindow.windowData == null || mainWindow.windowData.vipEnterButton == null)
        {
            return;
        }
        if (TableManager.curMap.mID == ActivityMapID.SECTION_FOUR_NORMAL || TableManager.curMap.mID == ActivityMapID.SECTION_FOUR_NORMAL_NU)
        {//武功殿和交流区不显示
            mainWindow.windowData.vipEnterButton.SetActive(false);
        }
        else
        {   //其他显示
            if (!mainWindow.windowData.vipEnterButton.activeSelf)
            {
                mainWindow.windowData.vipEnterButton.SetActive(true);
            }
        }
        if (LoginWindowManager.GetInstance().LoginIsA == 1)
        {
            NGUITools.SetActive(mainWindow.windowData.vipEnterButton.gameObject, false);
        }
        else
        {

        }
    }
    /// <summary>
    /// Order matters: effect bundles and Main icons are released and the base window closed before
    /// the MainWindow is cleaned and dropped. The rotation tick is removed and the first-open flag
    /// and cached component reset, so the next load rebuilds everything.
    /// </summary>
    public override void Close()
    {

        clearEffects();
        m_skillProDic.Clear();
        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Main);
        base.Close();
        RemoveWindowFromList(mainWindow);
        Tick.RemoveCallback(MainWinRotate);
        if (mainWindow != null)
        {
            mainWindow.Clean();
            mainWindow = null;
        }

        data = null;

        isFirstOpen = true;

        tempTeamAndTaskMoveData = null;

    }

    /// <summary>
    /// Unlike Close, it keeps mainWindow and data, only cleaning the MainWindow and unloading
    /// effect bundles.
    /// </summary>
    public override void Clean()
    {
        if (mainWindow != null)
        {
            mainWindow.Clean();
        }
        clearEffects();
        base.Clean();
    }

    /// <summary>
    /// Values are copied to a list before each bundle is unloaded, then the map is emptied so
    /// LoadNaJieModel can load again.
    /// </summary>
    private void clearEffects()
    {
        if (effInfo.Count > 0)
        {
            var valuse = new List<string>(effInfo.Values);

            int lenght = valuse.Count;
            for (int i = 0; i < lenght; i++)
            {
                ResourceLoad.UnLoadAssetBundle(valuse[i], null, true);
            }

            effInfo.Clear();
        }
    }
    #endregion

    #region 实时更新目标敌人信息

    /// <summary>
    /// Ignores null and the player itself. While something is selected, only that actor passes;
    /// with no selection any actor does. The actor's data is copied into a queued refresh command
    /// that RefreshTargetMonsterInfo later handles. SelfPawn must exist.
    /// </summary>
    public void UpdateEnemyTargetInfo(Actor enemy)
    {
        // 判断当前 对象
        if (null == enemy)
        {
            return;
        }
        if (enemy.ActorId == ActorsManager.Instance.SelfPawn.ActorId)
        {
            return;
        }

        if (ActorsManager.Instance.SelfPawn.SeleteActor != null)
        {
            if (enemy.ActorId != ActorsManager.Instance.SelfPawn.SeleteActor.ActorId)
            {
                return;
            }
        }
        UpdateMonsterInfoCommandData cmd = (UpdateMonsterInfoCommandData)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshTargetMonsterInfo);
        cmd.monsterPlayerId = enemy.Data.IndexID;
        cmd.monsterId = enemy.ActorId;
        cmd.monsterType = enemy.Data.Type;
        cmd.monsterName = enemy.Data.Name;
        cmd.monsterLevel = (int)enemy.Data.Level;
        cmd.monsterCurHP = enemy.Data.CurrHP;
        cmd.monsterMaxHP = enemy.Data.MaxHP;
        cmd.occupation = enemy.Data.Occupation;
        CommandManager.GetIns().VQueueCommand(cmd);
    }


    #endregion

    #region 更新VIP信息
    /// <summary>
    /// The command is cast directly. The VIP level is applied only after loading and when the VIP
    /// level sprite exists.
    /// </summary>
    private void RefreshVIPInfo(IEngineCommandDataPtr cmd)
    {
        if (!LoadOver)
        {
            return;
        }
        if (mainWindow.windowData.myVipLevelSprite == null)
        {
            return;
        }
        InitVipInfoOK ptr = (InitVipInfoOK)cmd;
        UpdateVipInfo(ptr.vipInfo.level);
    }
    /// <summary>
    /// 更新Vip信息
    /// </summary>
    /// <param name="vipLevel">Vip level.</param>
    private void UpdateVipInfo(int vipLevel)
    {
        if (mainWindow == null || mainWindow.windowData == null || mainWindow.windowData.myVipLevelSprite == null || mainWindow.windowData.vipSign == null)
        {
            return;
        }
        if (vipLevel > 0)
        {
            mainWindow.windowData.vipSign.SetActive(true);
            mainWindow.windowData.myVipLevelSprite.gameObject.SetActive(true);
            mainWindow.windowData.myVipLevelSprite.SetCombatPowerStr(vipLevel);
        }
        else
        {
            mainWindow.windowData.vipSign.SetActive(false);
            mainWindow.windowData.myVipLevelSprite.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 技能相关处理
    /// <summary>
    /// 从数据部分拿到数据刷新主界面部分的圈圈
    /// </summary>
    /// <param name="cmd"></param>
    private void RefreshMainUISkill(IEngineCommandDataPtr cmd)
    {
        if (!LoadOver)
        {
            return;
        }
        InitMainUISkill ptr = (InitMainUISkill)cmd;
        if (ptr.type == (int)CommandID.ADD_SKILL)
        {

        }
        else if (ptr.type == (int)CommandID.LOCK_SKILL)
        {
            mainWindow.InitMainUI();

        }
        else  // 等级提升
        {
            mainWindow.InitMainUI();
        }
    }
    /// <summary>
    /// Forwards to the MainWindow when loaded.
    /// </summary>
    public void SetMainSkillEuler()
    {
        if (mainWindow == null)
        {
            return;
        }
        mainWindow.SetSkillEuler();
    }
    /// <summary>
    /// 接受到并保存聊天信息
    /// </summary>
    public void ReceiveChatInfo(ChatInfo chatInfo)
    {
        chatInfo.mSenderName = chatInfo.mSenderName.Replace(StringUtil.GetText("100线"), StringUtil.GetText("野外争夺线"));
        //小聊天指的的内容
        string smallContent = string.Format("[99e3ff]{0}[-]:{1}", chatInfo.mSenderName, chatInfo.mContent);
        if (chatInfo.mChannelId == (byte)(ChatChannelType.Private))
        {
            PlayPrivateChannelSound();
        }
        if (ChatWindowManager.GetInstance().IsShowing)
        {
            // Only while the chat window is showing, a literal backslash-n is rewritten before the
            // message is stored.
            if (chatInfo.mContent.IndexOf(@"\n") != -1)//防止在chat显示有换行符
            {
                chatInfo.mContent = chatInfo.mContent.Replace(@"\n", "/n");
            }
            if (chatInfo.mChannelId == (byte)(ChatChannelType.WHOLE))
            {
            }
            else
            {
                ChatWindowManager.GetInstance().AddChatInfo(chatInfo, (byte)(ChatChannelType.WHOLE));
            }
            ChatWindowManager.GetInstance().AddChatInfo(chatInfo, chatInfo.mChannelId);
            ChatWindowManager.GetInstance().ReceiveChatAndUpdateChanPanel(chatInfo);
        }
        else
        {
            if (chatInfo.mChannelId == (byte)(ChatChannelType.WHOLE))
            {
            }
            else
            {
                ChatWindowManager.GetInstance().AddChatInfo(chatInfo, (byte)(ChatChannelType.WHOLE));
            }
            ChatWindowManager.GetInstance().AddChatInfo(chatInfo, chatInfo.mChannelId);
        }
        //屏蔽系统频道
        if (chatInfo.mChannelId == (byte)(ChatChannelType.SYSTEM))
        {
            //防止刷屏
            return;
        }
        string temps = FixChatContent(smallContent);
        if (chatInfo.isAudioChat)
        {
            temps = StringUtil.GetText("{0} 语音消息", chatInfo.mSenderName);
        }
        if (mainWindow != null)
        {
            string tempStr = string.Empty;
            if (smallContent.IndexOf("e@zhaomu") != -1)
            {
                tempStr = string.Format("[{0}]{1}", chatInfo.GetChannelName(), temps);
            }
            else
            {
                // Bracket tokens of exactly 8 characters are stripped, so an NGUI color tag such
                // as "[ff0000]" is removed while shorter or longer matches stay.
                string pattern = @"\[*[A-Za-z0-9]*\]";
                tempStr = FixChatContent(chatInfo.mContent);
                MatchCollection matches = Regex.Matches(FixChatContent(chatInfo.mContent), pattern, RegexOptions.IgnoreCase);
                for (int i = 0; i < matches.Count; i++)
                {
                    if (matches[i].Value.Length == 8)
                    {
                        tempStr = (tempStr.Replace(matches[i].Value, string.Empty));
                    }
                }
                tempStr = string.Format("[99e3ff]{0}[-]:{1}", chatInfo.mSenderName, tempStr);
                tempStr = string.Format("[{0}]{1}", chatInfo.GetChannelName(), tempStr);
                if (chatInfo.isAudioChat)
                {
                    // Audio messages are replaced on the HUD line by a voice-message text that
                    // includes the current server line and the sender.
                    tempStr = StringUtil.GetText("[{0}][99e3ff][{1}线]{2} 语音消息", chatInfo.GetChannelName(), ServerLineManager.GetInstance().serverLine, chatInfo.mSenderName);
                }
            }
            mainWindow.UpdateChatContent(tempStr);
            if (chatInfo.mChannelId == (byte)ChatChannelType.NEAR && TeamManager.teamMemberList.ContainsKey(chatInfo.mSenderId))
            {
                string showMassage = FixChatContent(chatInfo.mContent);
                ShowTeamChatInfo(chatInfo.mSenderId, showMassage);
            }
        }

		
        temps = FixChatContent(chatInfo.mContent);
        if (chatInfo.isAudioChat)
        {
            temps = StringUtil.GetText("语音消息");
        }
        // Cut like team bubbles: more than 18 characters keep the first 18 plus "...".
        if (temps != null && temps.Length > 18) 
        {
            temps = string.Format("[99e3ff]{0}...", temps.Substring(0, 18));
        }
        else 
        {
            temps = string.Format("[99e3ff]{0}", temps);
        }
        ChatUpWindowManager.GetInst().Open();
        ChatUpWindowManager.GetInst().AddQiPao(chatInfo, Color.white, temps);
    }

    private void PlayPrivateChannelSound()
    {
        SoundManager.Play(SoundID.SD_SOUND_108, WindowSoundSource.MainWindow, true);
    }

    private string FixChatContent(string content)
    {
        content = content.Replace("{@", string.Empty).Replace("@}", " ");
        if (content.IndexOf("e@equip") != -1)
        {
            content = content.Split(new string[] { "e@equip" }, StringSplitOptions.None)[0];
        }
        if (content.IndexOf("e@zhaomu") != -1)
        {
            content = content.Replace(StringUtil.GetText("点击加入"),string.Empty);
            content = content.Split(new string[] { "e@zhaomu" }, StringSplitOptions.None)[0];
        }
        return content;
    }
    /// <summary>
    /// 清除右侧的目标敌人信息
    /// </summary>
    public void ClearTargetInfo()
    {
        if (mainWindow != null && mainWindow.windowData.targetEnemyObj != null)
        {
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyObj, false);
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleBuffTable.gameObject, false);
        }
    }

    /// <summary>
    /// 敌人头像点击回调
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickTargetEnemyAvatarEvent(GameObject obj)
    {
        if (mainWindow.windowData.targetEnemyDetialAreaObj.transform.localScale.x <= 0.4f)
        {
            mainWindow.windowData.targetEnemyBloodAreaObj.SetActive(false);
            TweenScale.Begin(mainWindow.windowData.targetEnemyDetialAreaObj, 0.1f, Vector3.one);
        }
        else
        {
            TweenScale.Begin(mainWindow.windowData.targetEnemyDetialAreaObj, 0.1f, new Vector3(0f, 1f, 1f));
            Tick.AddDelayCallback(0.12f, delegate() 
                {
                    mainWindow.windowData.targetEnemyBloodAreaObj.SetActive(true);
                });
        }
    }
	#region 急救包加载效果

	/// <summary>
	/// 异步加载急救包资源
	/// </summary>
	public void LoadNaJieModel()
	{
		if (!effInfo.ContainsKey(8015))
		{
			Table_ModelInfo modelInfo = TableManager.GetModelInfo(8015);
			if (modelInfo == null) { return; }
			effInfo.Add(8015, modelInfo.strFileName);
			ResourceLoad.Load(modelInfo.strFileName, OnLoadEffOver,null,parameter, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
		}	
	}
	/// <summary>
	/// 急救包资源加载完毕
	/// </summary>
	/// <param name="path">Path.</param>
	/// <param name="obj">对象</param>
	/// <param name="parameter">Parameter.</param>
	/// <param name="isPoolRes">Is pool res.</param>
	private void OnLoadEffOver(string path, UObject obj,object parameter, bool isPoolRes)
	{
		if (obj == null) { return; }
		if (data.najieModelObj != null)
		{
			GameObject goj = UObject.Instantiate(obj) as GameObject;
			goj.SetParent(data.najieModelObj);
			NGUITools.SetLayer(goj, LayerMask.NameToLayer("NGUI"));
			goj.transform.localPosition = Vector3.zero;
			goj.transform.localScale = Vector3.one;
			if (najieModelIsOnShow)
			{
				data.najieModelObj.SetActive(true);
			}
			else
			{
				data.najieModelObj.SetActive(false);
			}
		}
	}
	#endregion

    /// <summary>
    /// The command is cast directly. A positive role icon marks a player target, which gets avatar
    /// and action buttons carrying its id and name in object names. Otherwise a monster layout is
    /// used. The panel hides when HP is 0 or less, when hidden by flag, or when nothing is
    /// selected. Buff and debuff rows fill fixed slots in order and hide unused ones.
    /// </summary>
    private void RefreshTargetMonsterInfo(IEngineCommandDataPtr cmd)
    {
        GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyObj, true);

        UpdateMonsterInfoCommandData ptr = (UpdateMonsterInfoCommandData)cmd;
        int roleIconId = ConstantConfig.GetRoleIconId((byte)ptr.occupation);
        if (roleIconId > 0)
        {
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyAvatarBtnObj, true);
			UIEventListener.Get(mainWindow.windowData.targetEnemyAvatarBtnObj).onClick = OnClickTargetEnemyAvatarEvent;
            
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyBloodAreaObj, true);
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyDetialAreaObj, true);
            mainWindow.windowData.targetEnemyDetialAreaObj.transform.localScale = new Vector3(0f, 1f, 1f);
            UIEventListener.Get(mainWindow.windowData.targetEnemySelectBtnObj).onClick = OnClickSelectTargetEnemyEvent;
			// The invite handler parses this name back into the player id.
			mainWindow.windowData.targetEnemyInviteFormATeamBtnObj.name = ptr.monsterPlayerId + string.Empty ;
            UIEventListener.Get(mainWindow.windowData.targetEnemyInviteFormATeamBtnObj).onClick = OnClickInviteTeamEvent;
            UIEventListener.Get(mainWindow.windowData.targetEnemyAddFriendBtnObj).onClick = OnClickAddTargetEnemeyFriendEvent;
            mainWindow.windowData.targetEnemyPrivateChatBtnObj.name = ptr.monsterName;
            UIEventListener.Get(mainWindow.windowData.targetEnemyPrivateChatBtnObj).onClick = OnClickPrivateChatToEnemyEvent;
            IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, mainWindow.windowData.targetEnemyIconSpt, roleIconId);
            mainWindow.windowData.targetEnemyNameAndLevelLbl.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
            mainWindow.windowData.targetEnemyNameAndLevelLbl.transform.localPosition = new Vector3(-52f, -37f, 0f);
        }
        else
        {
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyAvatarBtnObj, false);
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyBloodAreaObj, true);
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyDetialAreaObj, false);
            mainWindow.windowData.targetEnemyNameAndLevelLbl.GetComponent<UIWidget>().pivot = UIWidget.Pivot.Center;
            mainWindow.windowData.targetEnemyNameAndLevelLbl.transform.localPosition = new Vector3(16f, -37f, 0f);
        }
        mainWindow.windowData.targetEnemyNameAndLevelLbl.text = string.Format("{0} LV.{1}", ptr.monsterName, ptr.monsterLevel);
        // The fill is the HP ratio: 300 of 1200 leaves a quarter of the bar.
        float hpPrecent = ptr.monsterCurHP / ptr.monsterMaxHP;
        mainWindow.windowData.targetEnemyBloodSpt.fillAmount = hpPrecent;
        bool isSeleced = ActorsManager.Instance.SelfPawn.SeleteActor == null ? false : true;
        if (ptr.monsterCurHP <= 0f || _isVisibleTargetEnemyData == false || isSeleced == false)
        {
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyObj, false);
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleBuffTable.gameObject, false);
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleDebuffTable.gameObject,false);
            return;
        }
        GameObjectHelper.SetActive_Extend(mainWindow.windowData.targetEnemyObj, true);
		//处理buff
		Actor enemy = ActorsManager.Instance.GetActorById(ptr.monsterPlayerId);
        if (enemy != null)
        {
			#region buff
            BuffInfoData buffData = null;
            Buff buffInfo = null;
            List<Buff> buffList = enemy.Data.buffsInfo.GetEnemyInfoBuffOrDebuffList(true);
            if (buffList.Count > 0)
            { //设置buffList资源显示
                GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleBuffTable.gameObject, true);
                Table_BuffEffectContent buffTableInfo = null;
                for (int i = 0; i < mainWindow.windowData.buffData.targetRoleBuffList.Count; i++)
                {
                    buffData = mainWindow.windowData.buffData.targetRoleBuffList[i];
                    buffData.StopCD();
                    // Slot i shows buff i only when it has a table row with a positive icon; slots
                    // past the buff count are hidden. A CD starts only for positive durations.
                    if (i < buffList.Count)
					{
						buffInfo = buffList[i];
                        buffTableInfo = buffInfo.content;
						if (buffTableInfo != null && buffTableInfo.buffIcon > 0)
						{
							GameObjectHelper.SetActive_Extend(buffData.gameObject, true);
                            IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, buffData.bgSpt, buffTableInfo.buffIcon);
							buffData.cachedTotalTime = buffInfo.durationTime;
							buffData.cachedStartTime = buffInfo.startTime;
							buffData.cachedBuffId = buffInfo.id;
							buffData.cachedRemainTime = buffInfo.remainTime;
							buffData.cachedActorId = ptr.monsterPlayerId;
							UIEventListener.Get(buffData.gameObject).onClick = OnClickBuffListOfOneEvent;
							if (buffInfo.durationTime <= 0)
							{
							}
							else
							{
								buffData.StartCD();
							}
						}
						else
						{
							buffData.StopCD();
							GameObjectHelper.SetActive_Extend(buffData.gameObject, false);
						}
					}
					else
					{
						buffData.StopCD();
						GameObjectHelper.SetActive_Extend(buffData.gameObject, false);
					}
                    mainWindow.windowData.buffData.targetRoleBuffTable.Reposition();
                }
            }
            else
            {
                GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleBuffTable.gameObject, false);
            }


            List<Buff> debuffList = enemy.Data.buffsInfo.GetEnemyInfoBuffOrDebuffList(false);
            if(debuffList.Count > 0 )
            {
                // With a buff row present, the debuff row moves down 22 units; otherwise it sits
                // at the origin.
                if( buffList.Count > 0 )
                {
                    mainWindow.windowData.buffData.targetRoleDebuffTable.gameObject.transform.localPosition = new Vector3( 0, -22 , 0 );
                }
                else
                {
                    mainWindow.windowData.buffData.targetRoleDebuffTable.gameObject.transform.localPosition = Vector3.zero  ;
                }
                GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleDebuffTable.gameObject, true);
                Table_BuffEffectContent buffTableInfo = null;
                for (int i = 0; i < mainWindow.windowData.buffData.targetRoleDebuffList.Count; i++)
                {
                    buffData = mainWindow.windowData.buffData.targetRoleDebuffList[i];
                    if (i < debuffList.Count)
					{
						buffInfo = debuffList[i];
                        buffTableInfo = buffInfo.content;
                        buffData.StopCD();
                        if (buffTableInfo != null && buffTableInfo.buffIcon > 0)
						{
							GameObjectHelper.SetActive_Extend(buffData.gameObject, true);
                            IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, buffData.bgSpt, buffInfo.content.buffIcon);
							buffData.cachedTotalTime = buffInfo.durationTime;
							buffData.cachedStartTime = buffInfo.startTime;
							buffData.cachedBuffId = buffInfo.id;
							buffData.cachedRemainTime = buffInfo.remainTime;
							buffData.cachedActorId = ptr.monsterPlayerId;
							UIEventListener.Get(buffData.gameObject).onClick = OnClickBuffListOfOneEvent;
							if (buffInfo.durationTime <= 0)
							{
							}
							else
							{
								buffData.StartCD();
							}
						}
						else
						{
							buffData.StopCD();
							GameObjectHelper.SetActive_Extend(buffData.gameObject, false);
						}
					}
					else
					{
						buffData.StopCD();
						GameObjectHelper.SetActive_Extend(buffData.gameObject, false);
					}
                    mainWindow.windowData.buffData.targetRoleDebuffTable.Reposition();
                }
            }
            else
            {
                GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleDebuffTable.gameObject, false);
            }
			#endregion
        }

    }
    /// <summary>
    /// 查看目标玩家信息
    /// </summary>
    private void OnClickSelectTargetEnemyEvent(GameObject obj)
    {
        int monsterPlayerId = int.Parse(obj.transform.parent.GetChild(1).name);
        BackPackManager.GetInstance().OpenLookOtherPlayer(monsterPlayerId);
    }
    /// <summary>
    /// 邀请玩家组队
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickInviteTeamEvent(GameObject obj)
    {
		int id=-1;
		id=int.Parse(obj.name);
		TeamManager.GetInstance().invite(id);
    }
    /// <summary>
    /// 添加玩家为好友
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickAddTargetEnemeyFriendEvent(GameObject obj)
    {
        int monsterPlayerId = int.Parse(obj.transform.parent.GetChild(1).name);
        GoodfreindWindowManager.GetInst().Send_21024(0, monsterPlayerId);
    }
    /// <summary>
    /// 私聊玩家
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickPrivateChatToEnemyEvent(GameObject obj)
    {
        ChatWindowManager.GetInstance().Open(ChatChannelType.Private, obj.name);
    }

    /// <summary>
    /// 展示目标敌人信息
    /// </summary>
    public void ShowTargetEnemyBarInfo(bool isShowFlag)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.targetEnemyObj.SetActive(isShowFlag);
        if(false==isShowFlag)
        {
            GameObjectHelper.SetActive_Extend(mainWindow.windowData.buffData.targetRoleBuffTable.gameObject,false);
        }
    }
    #endregion

    #region 摇杆增强类代码
    /// <summary>
    /// Drops the command registrations and listeners after the base release.
    /// </summary>
    public override void VRelease()
    {
        base.VRelease();
        VRemoveCommandRegister();
        VRemoveListenerToICommandManagerPtr();
    }
    /// <summary>
    /// c从代理层读出主角移动方向
    /// </summary>
	public void PlayerMoveContorl(Quaternion _rotator, Vector3 _tempVec)
	{
		if (ActorsManager.Instance.SelfPawn == null || ActorsManager.Instance.SelfPawn.Data == null)
		{
			return;
		}
		if (ActorsManager.Instance.SelfPawn.Data.isFroze || ActorsManager.Instance.SelfPawn.Data.isFrozePrivate)
		{
			return;
		}
        if (ActorsManager.Instance.SelfPawn.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Fly)) 
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("不满足移动条件"), false, false);
            return;
        }

        if (GetDirSame(currQua, _rotator, _tempVec))
        {
			return;
		}
        currQua = _rotator;
		JoystickMoveDir();
	}
	/// <summary>
	/// 左摇杆移动
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
    private Vector3 xyLeftV3=Vector3.zero;
    private Quaternion xyLeftQ=new Quaternion();
	/// <summary>
	/// Stick (x, y) maps to the ground vector (x, 0, y), so (1, 0) faces +X. Zero input is ignored
	/// because LookRotation needs a non-zero vector.
	/// </summary>
	public void GalvoRaLeftStickMove(float x,float y)
	{
		if (x != 0 || y != 0)
        {
            xyLeftV3.Set(x, 0, y);
            xyLeftQ = Quaternion.LookRotation(xyLeftV3);
            PlayerMoveContorl(xyLeftQ,xyLeftV3);
		}
	}
	/// <summary>
	/// 摇杆移动 发送移动的命令
	/// </summary>
	private void JoystickMoveDir()
    {
        PlayerMoveCommand cmd = (PlayerMoveCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_PlayMove);
		cmd._rotator = currQua;
		cmd.currVecNormalize = currVec;
		CommandManager.GetIns().VTriggerCommand(cmd);

		isUseJoystickMove = true;
		if (!alreadySendMovingState)
		{
            SendRecordDataManager.GetInst().OnSendRecordData(TrackRecordType.StateChangeToRun);
			alreadySendMovingState = true;
		}
    }
    /// <summary>
    /// 停止玩家移动
    /// </summary>
    public void PlayerMoveToDirStop()
    {
        bool isTemp = isUseJoystickMove;
        isUseJoystickMove = false;
        HumanPawn p = ActorsManager.Instance.SelfPawn;
        if (p == null || p.CurrentState == null)
        {
            return;
        }
        if (p.CurrentState.eStateType == Pawn_State_Type.ePawnState_Sit ||
            p.CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand ||
            p.CurrentState.eStateType == Pawn_State_Type.ePawnState_Jump ||
            p.IsFly)
        {
            return;
        }
        if (p != null)
        {
            PlayerMoveDirStop cmd = (PlayerMoveDirStop)TEngineFactory.CreateCommand(CommandType.eCmdType_MoveToDirStop);
            byte ret = TTools.GetDir8(p.Rotation.eulerAngles.y);
            cmd.dir = TTools.ConvertCurrDir(ret);
            cmd.vStart = new Vector2(p.Postion.x, p.Postion.z);
            CommandManager.GetIns().VTriggerCommand(cmd);
        }
        if (p == null || p.Data.isFroze || p.Data.isFrozePrivate || p.GetActorStateType() == Pawn_State_Type.ePawnState_Collect)
        {
            return;
        }
        currVec = Vector3.zero;
		if (PathFindingHelp.GetInst().CheckCurrJumpPoint(p, p.Postion))  // 在跳跃点）
		{
		}
		else
		{
			// The pending field-fight start is cancelled only when joystick movement was active
			// before this call.
			if (isTemp)
			{
                FieldFightWindowManager.GetInstance().IsStartFieldFight = false;
			}
            p.Stand(false);
		}
    }
	/// <summary>
	/// 检查当前摇杆被按住能不能移动
	/// </summary>
	public void CheckJoystickCanMove()
    {
        if (isUseJoystickMove)
        {
            JoystickMoveDir();
        }
    }
    #endregion
    #region 方法重写
	public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, System.Object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }
    /// <summary>
    /// Builds the HUD once the prefab loads. Replayed requests (story effect, guide callback,
    /// pending ShowHideRange) run after the window exists, and the data-driven panels fill in
    /// afterwards. The chat window is opened last.
    /// </summary>
    protected override void LoadResObjOk(string path, UObject obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<MainWindowData>(m_aObj);
            UIObject.AddAndCreateConnection<AchievementNoticeData>(data.achievementCtrlObj);
            // The MainWindow is created only on the first load after Close; a later LoadResObjOk
            // keeps the existing wrapper.
            if (mainWindow == null)
            {
                mainWindow = new MainWindow();
                mainWindow.Init(data);
                AddWindowToList(mainWindow);
            }

            MapWindowTools.mainWindowData = data;
            // Puts the whole HUD tree on layer 19.
            NGUITools.SetLayer(m_aObj, 19);
            if (m_aObj.GetComponent<Joystick>() == null)
            {
                joystick = m_aObj.AddComponent<Joystick>();
            }
            if (PlayerGameInfo.GetInst().AchevementInfo.waitingShowAchievementList.Count > 0)
            {
                mainWindow.InitAchievementUI();
            }
            if (loadEffectTempID >= 0)
            {
                StoryMovieLoadEffect(loadEffectTempID);
            }
            if (_openCallBackOfGuide != null)
            {
                _openCallBackOfGuide();
                _openCallBackOfGuide = null;
            }
            if (PlayerGameInfo.GetInst().Data != null && PlayerGameInfo.GetInst().Data.Level >= 20 && UserAgreementManager.GetInst().firstShow)
            {
                UserAgreementManager.GetInst().ShowActUpdates();
            }
            InitRedTipState();
            RefreshRoleInfo(null);
            OnOpenCallBack();
            UpdateVipInfo(PlayerGameInfo.GetInst().VipInfo.vipLevel);

			// The server power button shows only for players without VIP whose power is below the
			// server's and whose server level is above 3.
			if (PlayerGameInfo.GetInst().VipInfo.vipLevel < 1 && PlayerGameInfo.GetInst().Data.ManZhanLi < PlayerGameInfo.GetInst().ServerPower && PlayerGameInfo.GetInst().ServerLevel > 3)
            {
                mainWindow.windowData.ServerPowerBtn.SetActive(true);
                mainWindow.LoadServerPowerEffect();
            }
            else
            {
                mainWindow.windowData.ServerPowerBtn.SetActive(false);
                //删除 避免误触null
                for (int i = 0; i < mainWindow.windowData.showType2.Length; i++)
                {
                    if (mainWindow.windowData.showType2[i] == mainWindow.windowData.ServerPowerBtn.transform)
                    {
                        mainWindow.windowData.showType2[i] = null;
                    }
                }
            }

            InitTaskTrackView();


            if (PlayerGameInfo.GetInst().GetUnreadMailCount() > 0)
            {
                PictureSystemWindowManager.GetInst().AddMailSystemTip(PictureSystemWindowManager.SystemTipEnum.Email);
                UpdateMailNotice(true);
            }
            else
            {
                UpdateMailNotice(false);
            }
            // Replays the last ShowHideRange call made before loading, then clears it so it runs
            // only once.
            if (tempShowHideRangeType != -1)
            {
                ShowHideRange(tempShowHideRangeType, tempShowHideRangeIsShow);
                tempShowHideRangeType = -1;
            }
            mainWindow.windowData.buffData.myBuffUI.SetActive(false);
            mainWindow.windowData.buffData.buffShowTipCom.gameObject.SetActive(false);

            mainWindow.windowData.buffData.targetRoleBuffTable.gameObject.SetActive(false);
            mainWindow.windowData.buffData.targetRoleDebuffTable.gameObject.SetActive(false);

            InitBuffUI();
            InitDebuffUI();
            mainWindow.windowData.douQiAndExpDialog.currentUI.SetActive(false);
            // The collect button starts hidden, and slot 24 shows only on the field-fight line.
            mainWindow.windowData.mainUIFunctionButtons[22].SetActive(false);
            if (ServerLineManager.GetInstance().IsFieldFightLine())
            {
                mainWindow.windowData.mainUIFunctionButtons[24].SetActive(true);
            }
            else
            {
                mainWindow.windowData.mainUIFunctionButtons[24].SetActive(false);
            }
            InitActivityBtnDisplay();
            ResetMainUI();

            // A pending YunBiao reward opens once; its flag is cleared first.
            if (YunBiaoRewardWindowManager.GetInstance().isCanGetReward)
            {
                YunBiaoRewardWindowManager.GetInstance().isCanGetReward = false;
                YunBiaoRewardWindowManager.GetInstance().Open();
            }

            mainWindow.UpdateChatContent(StringUtil.GetText("[ffcc33]欢迎来到斗气大陆"));
            // With three or fewer chat children, the table and scroll view are reset so the few
            // lines sit at the start.
            if (data != null && data.chatTable.gameObject.activeInHierarchy && data.chatTable.transform.childCount <= 3)
            {
                data.chatTable.Reposition();
                data.chatScrollView.ResetPosition();
                data.chatScrollView.verticalScrollBar.value = 0;
            }
            ChatWindowManager.GetInstance().Open();
        }
    }

    /// <summary>
    /// Hides the collect button when no collectable actors exist; a null actor list leaves it
    /// unchanged.
    /// </summary>
    private void ResetMainUI()
    {
        ActorList<Actor> actor = ActorsManager.Instance.GetActorsByType((int)ActorType.PLAYER_COLLECT);
        if (actor != null && actor.Count <= 0)
        {
            DisplayFieldFightCollectBtn(false);
        }
    }

    /// <summary>
    /// The player's buffs with a positive icon fill the buff buttons in dictionary order, and
    /// buttons past that count are hidden. A CD starts only for positive durations. Without buff
    /// data, every button is hidden.
    /// </summary>
    private void InitBuffUI()
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        if (PlayerGameInfo.GetInst().Data == null || PlayerGameInfo.GetInst().Data.buffsInfo == null || PlayerGameInfo.GetInst().Data.buffsInfo.AllBuffDic.Count <= 0)
        {
            for (int buffBtnIndex = 0; buffBtnIndex < mainWindow.windowData.buffData.buffBtnList.Count; buffBtnIndex++)
            {
                mainWindow.windowData.buffData.buffBtnList[buffBtnIndex].gameObject.SetActive(false);
            }
            return;
        }
        if (PlayerGameInfo.GetInst().Data != null && PlayerGameInfo.GetInst().Data.buffsInfo != null && PlayerGameInfo.GetInst().Data.buffsInfo.AllBuffDic.Count > 0)
        {
            BuffInfoData buffTempCom = null;
			Buff tempBuff = null;
            List<Buff> valuse = new List<Buff>(PlayerGameInfo.GetInst().Data.buffsInfo.AllBuffDic.Values);
            List<Buff> buffList = new List<Buff>();
            Table_BuffEffectContent buffTeblobj = null;
            for (int valueInde = 0; valueInde < valuse.Count; valueInde++)
            {
                buffTeblobj = valuse[valueInde].content;
                if (buffTeblobj != null && buffTeblobj.buffIcon > 0)
                {
                    buffList.Add(valuse[valueInde]);
                }
            }

            //首先判断后台buff数量
            for (int buffBtnIndex = 0; buffBtnIndex < mainWindow.windowData.buffData.buffBtnList.Count; buffBtnIndex++)
            {
                buffTempCom = mainWindow.windowData.buffData.buffBtnList[buffBtnIndex];
                buffTempCom.StopCD();
                if (buffBtnIndex < buffList.Count)
                {
					tempBuff = buffList[buffBtnIndex];
                    mainWindow.windowData.buffData.buffBtnList[buffBtnIndex].gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, buffTempCom.bgSpt, tempBuff.content.buffIcon);

                    if (tempBuff.durationTime > 0)
                    {
                        //设置cd和残留时间
                        buffTempCom.cachedTotalTime = tempBuff.durationTime;
                        buffTempCom.cachedStartTime = tempBuff.startTime;
                        buffTempCom.cachedBuffId = tempBuff.id;
                        buffTempCom.cachedRemainTime = tempBuff.remainTime;
                        buffTempCom.StartCD();
                    }
                    else
                    {

                    }
                    UIEventListener.Get(buffTempCom.gameObject).onClick = OnClickBuffBtnEvent;
                }
                else
                {
                    buffTempCom.StopCD();
                    buffTempCom.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int buffBtnIndex = 0; buffBtnIndex < mainWindow.windowData.buffData.buffBtnList.Count; buffBtnIndex++)
            {
                mainWindow.windowData.buffData.buffBtnList[buffBtnIndex].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Children are collected before detaching, so indices do not shift. Unity's Destroy is
    /// deferred to frame end, so detaching first keeps the dying objects out of the table right
    /// away.
    /// </summary>
    private void InitClearDeBuffUI()
    {
        int count = mainWindow.windowData.buffData.debuffTable.transform.childCount;
        if (count > 0)
        {
            List<GameObject> gojList = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                gojList.Add(mainWindow.windowData.buffData.debuffTable.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < gojList.Count; i++)
            {
                gojList[i].transform.parent = null;
                UObject.Destroy(gojList[i]);
            }
        }
        mainWindow.windowData.buffData.debuffTable.gameObject.SetActive(true);
    }
    #region debuff 的显示相关
    /// <summary>
    /// Clears the debuff table, then creates one icon per non-null debuff of the player.
    /// </summary>
    private void InitDebuffUI()
    {
        InitClearDeBuffUI();


        if (PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        List<Buff> debuffList = PlayerGameInfo.GetInst().Data.buffsInfo.GetDebuffList();
        if (debuffList.Count>0)
        {
			Buff tempBuff = null;
            for (int i = 0; i < debuffList.Count; i++)
            {
				tempBuff = debuffList[i];
				if(tempBuff!=null)
				{
					CreateBuffObj(tempBuff);
				}
            }
        }
    }

    #endregion


    #region buff
    /// <summary>
    /// 创建切状态buff的列表,如果已经有了直接刷头,以实现实时更新
    /// </summary>
    /// <param name="buffInfo"></param>
    /// <param name="IsExist">默认没有</param>
    private void CreateBuffObj(Buff buffInfo, bool IsExist = false)
    {
        if (IsOpen == false)
        {
            return;
        }
        if (LoadOver == false)
        {
            return;
        }
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        BuffInfoData ptr = null;
        Transform uiBuffTF = mainWindow.windowData.buffData.buffTable.transform;
        Transform debuffTF = mainWindow.windowData.buffData.debuffTable.transform;
        if (IsExist)//创建前，查询是否已存在
        {
            bool isTwo = false;
            if (buffInfo != null && buffInfo.IsAdvBuff)
            {
                int uiCount = uiBuffTF.childCount;
                for (int i = 0; i < uiCount; i++)
                {
                    //遍历自己的bufList显示区域
                    ptr = uiBuffTF.GetChild(i).gameObject.GetComponent<BuffInfoData>();//避免消耗，直接用父类
                    if (buffInfo != null && ptr != null && ptr.cachedBuffId == buffInfo.id)
                    {
                        //存在
                        isTwo = true;
                        break;
                    }
                }
            }
            else
            {
                int debuffCount = debuffTF.childCount;
                for (int i = 0; i < debuffCount; i++)
                {
                    //遍历dubuffList显示区域
                    ptr = debuffTF.GetChild(i).gameObject.GetComponent<BuffInfoData>();//避免消耗，直接用父类
                    if (buffInfo != null && ptr != null && ptr.cachedBuffId == buffInfo.id)
                    {
                        //存在
                        isTwo = true;
                        break;
                    }
                }
            }
            if (isTwo)
            {


                ptr.cachedTotalTime = buffInfo.durationTime;
                ptr.cachedStartTime = buffInfo.startTime;
                ptr.cachedBuffId = buffInfo.id;
                ptr.cachedRemainTime = buffInfo.remainTime;

                #region 注册特效更新回调
                ptr.UpdateBuffUIEvent = ReceiveUpdateBuffUIEvent;
                #endregion

                #region 叠加次数
                // The stack count label shows only for two or more stacks.
                if (buffInfo.overlayNum > 1)
                {
                    ptr.overlayNumLbl.gameObject.SetActive(true);
                    ptr.overlayNumLbl.text = buffInfo.overlayNum.ToString();
                }
                else
                {
                    ptr.overlayNumLbl.gameObject.SetActive(false);
                }
                #endregion

                if (ActorsManager.Instance.SelfPawn == null)
                    return;
                ptr.cachedActorId = ActorsManager.Instance.SelfPawn.ActorId;
                UIEventListener.Get(ptr.gameObject).onClick = OnClickBuffListOfOneEvent;
                ptr.isCanDestroy = true;


                #region 时间cd相关
                ptr.StopCD();
                // Buffs with zero or negative duration hide the CD sprite, since they have no
                // countdown.
                if (buffInfo.durationTime <= 0)
                {
                    ptr.cdSpt.gameObject.SetActive(false);
                }
                else
                {
                    ptr.StartCD();
                }
                #endregion
                return;
            }
        }

        if (buffInfo == null)
        {
            return;
        }
          // Creation needs a table row with a positive icon; anything else adds nothing.
          Table_BuffEffectContent buffTableInfo = buffInfo.content;
        if(buffTableInfo == null || buffTableInfo.buffIcon <= 0)
        {
            return;
        }
        GameObject goj = UObject.Instantiate(mainWindow.windowData.buffData.mediumBuffTemplate) as GameObject;
        if (goj != null)
        {
            goj.name = buffInfo.id.ToString();
            if (buffInfo.IsAdvBuff == true)
            {
                goj.transform.parent = uiBuffTF;
            }
            else
            {
                goj.transform.parent = debuffTF;
            }
            goj.transform.localPosition = Vector3.zero;
            goj.transform.localScale = Vector3.one * 0.6f;
            ptr = goj.GetComponent<BuffInfoData>();

            IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, ptr.bgSpt, buffInfo.content.buffIcon);
            ptr.cachedTotalTime = buffInfo.durationTime;
            ptr.cachedStartTime = buffInfo.startTime;
            ptr.cachedBuffId = buffInfo.id;
            ptr.cachedRemainTime = buffInfo.remainTime;

            #region 注册特效更新回调
            ptr.UpdateBuffUIEvent = ReceiveUpdateBuffUIEvent;
            #endregion

            #region 叠加次数
            if (buffInfo.overlayNum > 1)
            {
                ptr.overlayNumLbl.gameObject.SetActive(true);
                ptr.overlayNumLbl.text = buffInfo.overlayNum.ToString();
            }
            else
            {
                ptr.overlayNumLbl.gameObject.SetActive(false);
            }
            #endregion

            ptr.cachedActorId = ActorsManager.Instance.SelfPawn.ActorId;
            UIEventListener.Get(ptr.gameObject).onClick = OnClickBuffListOfOneEvent;
            ptr.isCanDestroy = true;
            #region 时间cd相关
            ptr.StopCD();
            if (buffInfo.durationTime <= 0)
            {
                ptr.cdSpt.gameObject.SetActive(false);
            }
            else
            {
                ptr.StartCD();
            }
            #endregion
        }
        isUpdateBuffUI = true;
    }

    /// <summary>
    /// 从bufftable监听到回调更新消失和残留时间
    /// </summary>
    private void ReceiveUpdateBuffUIEvent()
    {
        isUpdateBuffUI = true;
        InitBuffUI();
    }
    /// <summary>
    /// 点击buffbtn
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickBuffBtnEvent(GameObject obj)
    {
        InitBuffUI();
        if (mainWindow.windowData.buffData.myBuffUI.activeSelf)
        {
            InitBuffList(true);
        }
        else
        {
            InitBuffList(false);
        }
    }
    /// <summary>
    /// 初始化buff列表 要么隐藏要么显示
    /// </summary>
    /// <param name="isHide"></param>
    private void InitBuffList(bool isHide)
    {
        int count = mainWindow.windowData.buffData.buffTable.gameObject.transform.childCount;
        if (count > 0)
        {
            List<GameObject> gojList = new List<GameObject>();
            for (int i = 0; i < count; i++)
            {
                gojList.Add(mainWindow.windowData.buffData.buffTable.gameObject.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < gojList.Count; i++)
            {
                gojList[i].transform.parent = null;
                UObject.Destroy(gojList[i]);
            }
        }


        if (isHide)
        {
            HideBuffList();
        }
        else
        {
            List<Buff> buffList = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuffList();
            count = buffList.Count;
            if (count > 0)
            {
                mainWindow.windowData.buffData.myBuffUI.SetActive(true);
				Buff tempBuff = null;
                for (int i = 0; i < count; i++)
                {
					tempBuff = buffList[i];
                    CreateBuffObj(tempBuff);
                }
                SetBuffListBgSize(count);
            }
            else
            {
                mainWindow.windowData.buffData.myBuffUI.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 设置buff的背景图大小
    /// </summary>
    private void SetBuffListBgSize(int count)
    {
        int rows = 1;
        if (count % 5 == 0)
        {
            rows = count / 5;
        }
        else
        {
            rows = count / 5 + 1;
        }
        int cols = (count > 5) ? 5 : count;
        int widTit = 0;
        int heiTit = 0;

        if (cols > 1)
        {
            widTit = (cols - 1) * 40 + (cols - 1) * 5 + 77;
        }
        else
        {
            widTit = 77;
        }

        if (rows > 1)
        {
            heiTit = 80 + (rows - 1) * 40 + (rows - 1) * 5;
        }
        else
        {
            heiTit = 80;
        }

        mainWindow.windowData.buffData.buffBgSpt.SetDimensions(widTit, heiTit);
    }
    /// <summary>
    /// 点击模状态的详情
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickBuffListOfOneEvent(GameObject obj)
    {
        BuffInfoData tempG = obj.GetComponent<BuffInfoData>();
        if (tempG == null)
        {
            return;
        }
        Actor tempActor = ActorsManager.Instance.GetActorById(tempG.cachedActorId);
        if (tempActor == null)
        {
            return;
        }
        Buff tempInfo = tempActor.Data.buffsInfo.GetBuff(tempG.cachedBuffId);
        if (tempInfo == null)
        {
            return;
        }

        Table_BuffEffectContent buffTableInfo = tempInfo.content;
        if (tempInfo != null && buffTableInfo != null)
        {
            if (mainWindow.windowData.buffData.buffShowTipCom.cachedBuffId == tempInfo.id)
            {
                mainWindow.windowData.buffData.buffShowTipCom.StopCD();
                mainWindow.windowData.buffData.buffShowTipCom.cachedBuffId = 0;
                mainWindow.windowData.buffData.buffShowTipCom.gameObject.SetActive(false);
            }
            else
            {
                //先清除
                mainWindow.windowData.buffData.buffShowTipCom.StopCD();
                //再赋值
                mainWindow.windowData.buffData.buffShowTipCom.gameObject.SetActive(true);
                mainWindow.windowData.buffData.buffShowTipCom.buffNameLbl.text = string.Format("{0}{1}", "[b0f5ff]", buffTableInfo.name);

                if (tempInfo.overlayNum > 1)
                {
                    mainWindow.windowData.buffData.buffShowTipCom.overlayNumLbl.gameObject.SetActive(true);
                    mainWindow.windowData.buffData.buffShowTipCom.overlayNumLbl.text = tempInfo.overlayNum.ToString();
                }
                else
                {
                    mainWindow.windowData.buffData.buffShowTipCom.overlayNumLbl.gameObject.SetActive(false);
                }
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, mainWindow.windowData.buffData.buffShowTipCom.bgSpt, buffTableInfo.buffIcon);

                mainWindow.windowData.buffData.buffShowTipCom.buffDesLbl.text = string.Format("{0}{1}", "[3cadd2]", buffTableInfo.desc);
                mainWindow.windowData.buffData.buffShowTipCom.cachedTotalTime = tempInfo.durationTime;
                mainWindow.windowData.buffData.buffShowTipCom.cachedRemainTime = tempInfo.remainTime;
                mainWindow.windowData.buffData.buffShowTipCom.cachedBuffId = tempInfo.id;
                mainWindow.windowData.buffData.buffShowTipCom.cachedStartTime = tempInfo.startTime;
                if (tempInfo.durationTime <= 0)
                {
                    mainWindow.windowData.buffData.buffShowTipCom.buffDTimeLbl.text = StringUtil.GetText("[b0f5ff]永久");
                    mainWindow.windowData.buffData.buffShowTipCom.cdSpt.gameObject.SetActive(false);
                }
                else
                {
                    mainWindow.windowData.buffData.buffShowTipCom.StartCD();
                }
            }
        }
        else
        {
            mainWindow.windowData.buffData.buffShowTipCom.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 隐藏显示状态
    /// </summary>
    public void HideBuffList()
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.buffData.myBuffUI.SetActive(false);
        HideBuffTips();
    }
    /// <summary>
    /// 隐藏tip提示
    /// </summary>
    private void HideBuffTips()
    {
        mainWindow.windowData.buffData.buffShowTipCom.StopCD();
        mainWindow.windowData.buffData.buffShowTipCom.cachedBuffId = 0;
        mainWindow.windowData.buffData.buffShowTipCom.gameObject.SetActive(false);
    }
    /// <summary>
    /// 外部调用接口
    /// </summary>
    /// <param name="buffId">Buff identifier.</param>
    /// <param name="isExist">默认没有</param>
    public void AddBuffToUI(int buffId, bool isExist = false)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        InitBuffUI();
        Buff buffInfo = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(buffId);
        if (buffInfo != null)
        {
            if (buffInfo.IsAdvBuff == true)
            {
                if (mainWindow.windowData.buffData.myBuffUI.activeSelf)
                {
                    CreateBuffObj(buffInfo, isExist);
                }
            }
            else
            {
                CreateBuffObj(buffInfo, isExist);
            }
        }
        //重置背景长度
        List<Buff> buffList = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuffList();
        if (buffList.Count > 0)
        {
            SetBuffListBgSize(buffList.Count);
        }
    }
    /// <summary>
    /// 从列表中删除id
    /// </summary>
    /// <param name="buffId">Buff identifier.</param>
    /// <param name="isAdvBuff">If set to <c>true</c> is advanced buff.</param>
    public void ReduceBuffFromUI(int buffId, bool isAdvBuff)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        InitBuffUI();
        if (isAdvBuff == true)
        {
            if (mainWindow.windowData.buffData.myBuffUI.activeSelf)
            {
                int uiCount = mainWindow.windowData.buffData.buffTable.transform.childCount;
                BuffInfoData ptr = null;
                for (int i = 0; i < uiCount; i++)
                {
                    //遍历自己的bufList显示区域
                    ptr = mainWindow.windowData.buffData.buffTable.transform.GetChild(i).GetComponent<BuffInfoData>();
                    if (ptr != null && ptr.cachedBuffId == buffId)
                    {
                        ptr.gameObject.transform.parent = null;
                        UObject.Destroy(ptr.gameObject);
                        break;
                    }
                }
                mainWindow.windowData.buffData.buffTable.Reposition();
            }
            //重置背景长度
            List<Buff> buffList = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuffList();
            if (buffList.Count > 0)
            {
                SetBuffListBgSize(buffList.Count);
            }
            else
            {
                HideBuffList();
            }
        }
        else
        {

            int debuffCount = mainWindow.windowData.buffData.debuffTable.gameObject.transform.childCount;
            BuffInfoData ptr = null;
            for (int i = 0; i < debuffCount; i++)
            {
                //遍历自己的bufList显示区域
                ptr = mainWindow.windowData.buffData.debuffTable.transform.GetChild(i).GetComponent<BuffInfoData>();
                if (ptr != null && ptr.cachedBuffId == buffId)
                {
                    ptr.gameObject.transform.parent = null;
                    UObject.Destroy(ptr.gameObject);
                    break;
                }
            }
            mainWindow.windowData.buffData.debuffTable.Reposition();
        }
    }
    #endregion

    #region 摇杆能否移动
    /// <summary>
    /// 摇杆能否移动
    /// </summary>
    public bool JoystickActive
    {
        get { return m_JoystickActive; }
        set
        {
            if (value && CanShowJoystick() == false)
                return;
            m_JoystickActive = value;
            if (joystick == null || joystick.gameObject == null || joystick.m_aObj == null)
            {
                return;
            }
            joystick.m_aObj.SetActive(value);
            if (value)
                joystick.SetEasyJoystickEnable();
        }
    }
	/// <summary>
	/// 当前摇杆能不能显示
	/// </summary>
    public bool CanShowJoystick()
    {
        if (DiaNpcWindowManager.GetInstance().IsOpen ||
			NewEquipWindowManager.GetInstance().IsOpen||
			LockSceneWindowManager.GetInstance().IsOpen||
			YinDaoWindowManager.GetInstance().IsOpen||
		    ThirtyDaysWindowManager.GetInstance().IsOpen||
		    UnlockNewSystemPromptWindowManager.GetInstance().IsOpen ||
		    YunBiaoRewardWindowManager.GetInstance().IsOpen||
			LoadingWindowManager.GetInst().IsOpen||
            WorldBossWindowManager.GetInstance().IsOpenedEventEndRewardPanel()|| 
			SevenDayPackageManager.GetInstance().IsOpen||
			FieldFightCalcWindowManager.GetInstance().IsOpen||
			YunBiaoMyCargoWindowManager.GetInstance().IsOpen||
            YunBiaoEventWindowManager.GetInstance().IsOpen||
			AndroidBackWindowManager.GetInstance().IsOpen||
			JiaZuBossWindowManager.GetInstance().IsOpenedEventEndRewardPanel())
        {
            //禁止摇杆状态
            return false;
        }
        return true;
    }
    /// <summary>
    /// 选中目标时候激活摇杆移动和点击
    /// </summary>
    /// <param name="isActive"></param>
    public void ActiveDirecBar(bool isActive)
    {
        if (joystick == null)
        {
            return;
        }
        EasyJoystick tempJ = joystick.m_aObj.GetComponent<EasyJoystick>();
        tempJ.enableXaxis = isActive;
        tempJ.enableYaxis = isActive;
    }
    #endregion


    #region 按钮点击事件
    /// <summary>
    /// Queues the click as an engine command, which comes back through the registered listener to
    /// ClickMainUIFunction.
    /// </summary>
    public void OnClickMainUIFunctionBtn(int index, GameObject btnObj)
    {
        OnClickMainUIFunctionBtnEvent cmd = (OnClickMainUIFunctionBtnEvent)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterMainUIFuncationBtn);
        cmd.indexId = index;
        cmd.clickObj = btnObj;
        CommandManager.GetIns().VQueueCommand(cmd);
    }
    /// <summary>
    ///  检测方向是否有变化
    /// </summary>
    /// <param name="q1"></param>
    /// <param name="q2"></param>
    /// <returns></returns>
    private bool GetDirSame(Quaternion q1, Quaternion q2, Vector3 _tempVec3)
    {
        _tempVec3.Normalize();
        if (Vector3.Dot(currVec, _tempVec3) <= 0.875f)
        {
            currVec = _tempVec3;
            return false;
        }
        return true;
    }
    #endregion




    /// <summary>
    /// Queues a skill click command with the skill id for the engine to handle.
    /// </summary>
    public void OnClickSkillButton(int skillId)
    {
        OnClickSkillButtonEvent cmd = (OnClickSkillButtonEvent)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterSkillButt);
        cmd.skillID = skillId;
        CommandManager.GetIns().VQueueCommand(cmd);
    }
    /// <summary>
    /// 设置技能cd
    /// </summary>
    /// <param name="skillId">Skill identifier.</param>
    /// <param name="cdTimeLen">Cd time len.</param>
    public void SetSkillCd(int skillId, int cdTimeLen)
    {

        if (mainWindow != null)
        {
            mainWindow.SetSkillCD(skillId, cdTimeLen);
        }
    }

    /// <summary>
    /// 根据技能索引获取相应技能属性组件
    /// </summary>
    /// <param name="index">Index.</param>
    public SkillPropertys GetSkillProperty(int index)
    {
        if (mainWindow == null || data == null)
        {
            return null;
        }
        if (index < 0 || index >= data.skillButtons.Length)
        {
            return null;
        }
        if (m_skillProDic.ContainsKey(index) && m_skillProDic[index] != null)
        {
            return m_skillProDic[index];
        }
        if (data.skillButtons == null || data.skillButtons[index] == null)
        {
            return null;
        }
        SkillPropertys sp = data.skillButtons[index].GetComponent<SkillPropertys>();
        if (m_skillProDic.ContainsKey(index))
        {
            m_skillProDic[index] = sp;
        }
        else
        {
            m_skillProDic.Add(index, sp);
        }
        return sp;
    }
    /// <summary>
    /// 不可使用技能的所有debuff最大持续时间
    /// </summary>
    public int GetDebuffTimeAboutSkill()
    {
        if (PlayerGameInfo.GetInst().Data == null)
        {
            return 0;
        }
        return PlayerGameInfo.GetInst().Data.buffsInfo.GetNOUseSkillDebuffMaxTime();
    }
    /// <summary>
    /// 技能与公共CD的逻辑，先initSkill，后适配公共cd
    /// </summary>
    public void SetSkillPublicCD(int skillID, int cdTime)
    {
        if (mainWindow != null && data != null)
        {
            int skillPTCount = data.skillButtons.Length;
            SkillPropertys sp;
            SkillPublicCD publicCDInfo;
            HeroCD hc = ActorsManager.Instance.SelfPawn.HeroCDData;
            for (int i = 1; i < skillPTCount; i++)
            {
                sp = GetSkillProperty(i);
                if (sp != null)
                {
                    if (skillID == sp.skillId)
                    {
                        continue;
                    }
                    if (sp.IsCDIng() == false)//没有cd
                    {
                        publicCDInfo = hc.GetPublicCDInfo(sp.skillId);
                        if (publicCDInfo != null)
                        {
                            //对比当前剩余时间和公共cd时间，如果剩余cd大，就不变
                            int snum = (int)(sp.GetCurrSurplusTime() * 1000);
                            if (snum < publicCDInfo.totalTime)
                            {
                                sp.ResetCDTime(cdTime, true);
                            }
                        }
                    }
                    else
                    {
                        sp.ResetCDTime(cdTime, true);
                    }
                }
            }
        }
    }
#endregion
    /// <summary>
    /// Returns the table experience for the level, or 0 when no row exists.
    /// </summary>
    public long GetExpLimitByLevel(int level)
    {
        Table_UpLevelInfo tableInfo = TableManager.GetUpLevelInfoFromLevel(level);
        if (tableInfo != null)
        {
            return tableInfo.exp;
        }
        return 0;
    }

    #region 更新队伍信息 增删改
    /// <summary>
    /// Acts only on members with a row. Online members show a plain name color with the leader mark
    /// off. Members neither online nor offline show the online marker and leader state. Offline
    /// members only trigger a reposition. Names are shortened when they exceed the width limit.
    /// </summary>
    public void updataTeamMberState(PlayerInfo info)
    {
        MainWindowData mwd = mainWindow.windowData;

        if (teamUIObjs.ContainsKey(info.m_playerID) == false)
        {
            return;
        }
        if (info == null) { return; }
        MainWindowTeamMberTemp tmmt = teamUIObjs[info.m_playerID];
		if (tmmt.id == info.m_playerID)
		{
            if (info.m_playerStatus == (int)EmOfflineState.isOnline)
			{



                tmmt.teamLeader.SetActive(false);
				// The passed info is replaced by TeamManager's stored entry for the same id before
				// the texts are written.
				TeamManager.teamMemberList.TryGetValue(info.m_playerID, out info);

				string str = info.m_playerName;

                if (string.IsNullOrEmpty(str)) { return; }

                // Each CJK character in the range counts as two, so four CJK characters measure 8
                // and show as the first 3 plus "...", while "Tom12" measures 5 and shows in full.
                string explstr = Regex.Replace(str, @"[\u4e00-\u9fa5]", "aa");
                int chatTrue = explstr.Length;
				if (chatTrue <= 7) {
					tmmt.name.text = string.Format ("[869dbf]{0}", info.m_playerName);
				} else {
					tmmt.name.text = string.Format ("[869dbf]{0}...", str.Substring (0, 3));
				}


                tmmt.lv.text = string.Format("[869dbf]{0}", info.m_playerLevel.ToString()); 
                tmmt.blood.fillAmount = (info.m_playerBloodCurrent / info.m_playerBloodMax);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, tmmt.onLineOccSprite, ConstantConfig.GetRoleTotemIconId((byte)info.m_playerOccupationID, false));
            }
            else if (info.m_playerStatus != (int)EmOfflineState.isOffline)
			{


				tmmt.onLine.SetActive(true);
				if (info.m_playerIsTeamLeader)
				{
					tmmt.teamLeader.SetActive(true);
				}
                else 
                {
					tmmt.teamLeader.SetActive(false);
				}
			    TeamManager.teamMemberList.TryGetValue(info.m_playerID, out info);

			 	if (string.Empty.Equals(info.m_playerName))
			 	{ 
					return;
				}
				string str = info.m_playerName;
                string explstr = Regex.Replace(str, @"[\u4e00-\u9fa5]", "aa");
                int chatTrue = explstr.Length;
				if (chatTrue <= 7) 
                {
					tmmt.name.text = string.Format ("[b0f5ff]{0}", info.m_playerName);
				} 
                else 
                {
					tmmt.name.text = string.Format ("[b0f5ff]{0}...", str.Substring (0, 3));
				}

					tmmt.lv.text = string.Format("[b0f5ff]{0}", info.m_playerLevel.ToString()); 
					tmmt.blood.fillAmount = (info.m_playerBloodCurrent / info.m_playerBloodMax);
					IconManager.SetIcon(ResourcesReferenceTypeEnum.Main, tmmt.onLineOccSprite, ConstantConfig.GetRoleTotemIconId((byte)info.m_playerOccupationID, false));
			}
		}

		mwd.teamMberList.Reposition();
	}
        
    /// <summary>
    /// Needs a loaded window and a player pawn. The player's own entry only updates the member
    /// count. Duplicate ids are ignored. A new row is named by player id, filled in, and recorded
    /// in teamUIObjs.
    /// </summary>
    public void addTeamMber(PlayerInfo info)
    {
        if (info == null) { return; }
        if (LoadOver && ActorsManager.Instance.SelfPawn != null)
        {
            MainWindowData mwd = mainWindow.windowData;
            if (info.m_playerID == ActorsManager.Instance.SelfPawn.ActorId)
            {
                mwd.armyMemNum.transform.parent.gameObject.SetActive(true);
                mwd.armyMemNum.text = TeamManager.teamMemberList.Count.ToString();
                return;
            }
            MainWindowTeamMberTemp tmmt;
            if (teamUIObjs.TryGetValue(info.m_playerID, out tmmt))
            {
                return;
            }
            GameObject go = mwd.teamMberList.AddItemToTable(info.m_playerID.ToString());
            MainWindowTeamMberTemp mwmData = go.GetComponent<MainWindowTeamMberTemp>();
            mwmData.id = info.m_playerID;
            mwd.armyMemNum.transform.parent.gameObject.SetActive(true);
            mwd.armyMemNum.text = TeamManager.teamMemberList.Count.ToString();

            string str = info.m_playerName;
            string explstr = Regex.Replace(str, @"[\u4e00-\u9fa5]", "aa");

            int chatTrue = explstr.Length;
            if (chatTrue <= 7)
            {
                mwmData.name.text = string.Format("[b0f5ff]{0}", info.m_playerName);
            }
            else
            {
                mwmData.name.text = string.Format("[b0f5ff]{0}...", str.Substring(0, 3));
            }

            mwmData.lv.text = string.Format("[b0f5ff]{0}", info.m_playerLevel.ToString());
            mwmData.blood.fillAmount = (info.m_playerBloodCurrent / info.m_playerBloodMax);
            mwmData.onLine.SetActive(true);
            // The occupation id is passed minus 1, so the role icon lookup works from zero.
            IconManager.SetRoleIcon(ResourcesReferenceTypeEnum.Main, mwmData.onLineOccSprite, info.m_playerOccupationID - 1);
            if (info.m_playerIsTeamLeader)
            {
                mwmData.teamLeader.SetActive(true);
            }
            else
            {
                mwmData.teamLeader.SetActive(false);
            }
            teamUIObjs.Add(info.m_playerID, mwmData);
        }
    }
    /// <summary>
    /// Destroys and forgets the member's row, then repositions and updates the count. An empty team
    /// clears the whole area.
    /// </summary>
    public void delTeamMber(PlayerInfo info)
    {
        MainWindowData mwd = mainWindow.windowData;

        if (teamUIObjs.ContainsKey(info.m_playerID))
        {
            UnityEngine.Object.Destroy(teamUIObjs[info.m_playerID].gameObject);
            teamUIObjs.Remove(info.m_playerID);
        }

        mwd.teamMberList.Reposition();
        mwd.armyMemNum.text = TeamManager.teamMemberList.Count.ToString();
        if (TeamManager.teamMemberList.Count == 0)
        {
            clearTeamMber();
        }
    }

    /// <summary>
    /// Hides the count, destroys every row, and empties teamUIObjs. If the team list is showing it
    /// collapses, and parent updates stop after 5 s unless the window is gone by then.
    /// </summary>
    public void clearTeamMber()
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        MainWindowData mwd = mainWindow.windowData;
        mwd.armyMemNum.transform.parent.gameObject.SetActive(false);
        mwd.teamMberList.DestroyChildren(true);
        teamUIObjs.Clear();
        mwd.teamMberList.Reposition();
        if (mainWindow.windowData.armyBtnOpenObj.activeInHierarchy)
        {
            StartUpdateTeamAndTaskMoveData();
            TweenScale.Begin(mainWindow.windowData.armyBtnOpenObj, 0.2f, new Vector3(1f, 0f, 1f));
            //防止被踢或者被退出一个人时去逻辑没有关闭队伍
            Tick.AddDelayCallback(5f, delegate ()
            {
                if (mwd == null || mainWindow == null)
                {
                    return;
                }
                StopUpdateTeamAndTaskMoveData();
            });

        }
    }

    /// <summary>
    /// Repositions the team rows when the list exists.
    /// </summary>
    public void teamMemberRepos()
    {
        if (mainWindow == null || mainWindow.windowData == null || mainWindow.windowData.teamMberList == null)
        {
            return;
        }
        mainWindow.windowData.teamMberList.Reposition();
    }
    #endregion

    #region 自己上线重新加载队伍成员
    /// <summary>
    /// 重载队伍内容
    /// </summary>
    public void InitTeamMemberUI()
    {
        List<PlayerInfo> value = new List<PlayerInfo>(TeamManager.teamMemberList.Values);
        if (value == null)
        {
            return;
        }
        for (int i = 0; i < value.Count; i++)
        {
            addTeamMber(value[i]);
            TeamManager.GetInstance().SetTeamNameColor(value[i].m_playerID);
        }
    }
    #endregion

    /// <summary>
    /// 显示自动挂机模式
    /// </summary>
    /// <param name="bFlag">true:显示挂机按钮(实际关闭的时候是隐藏,没有播放效果).false:隐藏自动挂机按钮(隐藏自动挂机按钮，播放播放效果。由外部传入).</param>
    public void ShowAutoFight(bool bFlag)
    {
        if (mainWindow == null)
        {
            return;
        }
        UpdateBattleState();
        // 挂机状态时，播放的挂机显示，否则播放动画显示，再隐藏
        mainWindow.showPlayAutoFight(bFlag);
        if (bFlag)
        {
            mainWindow.showAutoFindRoad(false);
        }
        bool oldFlag = !bFlag;
        mainWindow.windowData.battleModeOnHookBtnObj.transform.FindChild("Label").gameObject.SetActive(bFlag);
        mainWindow.windowData.battleModeOnHookBtnObj.transform.FindChild("常态").gameObject.SetActive(oldFlag);
    }

	/// <summary>
	/// Showing the convoy tip hides both the path-finding and auto-fight animations.
	/// </summary>
	public void ShowHideConvoyTip(bool  value)
	{
		if (mainWindow == null)
		{
			return;
		}
        UpdateBattleState();
		mainWindow.showHideConvoyTip (value);
		if (value)
		{
			mainWindow.showAutoFindRoad (false);
			mainWindow.showPlayAutoFight (false);
		}
	}

    /// <summary>
    /// 隐藏 显示
    /// </summary>
    public void showSmallMap(bool flag)
    {
        if (mainWindow != null)
        {
            mainWindow.showSmallMap(flag);
        }
    }
    /// <summary>
    /// 展示奖励按钮
    /// </summary>
    public void ShowJiangLiIcon(bool flag)
    {
        if (mainWindow != null && mainWindow.windowData != null)
        {
            mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_JIANGLI].SetActive(flag);
            Vector3 tempV3 = mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_JIANGLI].transform.localPosition;
            mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_JIANGLI].transform.localPosition = new Vector3(290, -30.5f, tempV3.z);
        }
    }
    /// <summary>
    /// 展示每日签到按钮
    /// </summary>
    /// <param name="flag"></param>
    public void ShowDailyIcon(bool flag)
    {
        // Has no effect.
        if (mainWindow != null)
        {

        }
    }
    /// <summary>
    /// 展示奇遇按钮
    /// </summary>
    /// <param name="flag"></param>
    public void ShowQiYuIcon(bool flag)
    {
        if (mainWindow != null)
        {
            mainWindow.ShowQiYuIcon(flag);
        }
    }


    /// <summary>
    /// PK模式下更新队伍人的血量
    /// </summary>
    public void updateblood(PlayerInfo info)
    {
        if (LoadOver && ActorsManager.Instance.SelfPawn != null)
        {
            if (info.m_playerID == ActorsManager.Instance.SelfPawn.ActorId)
            {
                return;
            }
            MainWindowData mwd = mainWindow.windowData;

            for (int i = 0; i < mwd.teamMberList.transform.childCount; i++)
            {
                Transform t = mwd.teamMberList.transform.GetChild(i);
                MainWindowTeamMberTemp mt = t.gameObject.GetComponent<MainWindowTeamMberTemp>();
                if (mt != null && mt.id == info.m_playerID)//找到特定的那个人
                {
                    mt.blood.fillAmount = (info.m_playerBloodCurrent / info.m_playerBloodMax);
                }
            }
        }
    }
    /// <summary>
    /// 设置当前对象为队长
    /// </summary>
    public void setLeaderIcon(PlayerInfo info)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        MainWindowData mwd = mainWindow.windowData;
        for (int i = 0; i < mwd.teamMberList.transform.childCount; i++)
        {
            Transform t = mwd.teamMberList.transform.GetChild(i);
            MainWindowTeamMberTemp mt = t.gameObject.GetComponent<MainWindowTeamMberTemp>();
            if (mt == null)
            {
                continue;
            }
            if (mt.id == info.m_playerID)//找到特定的那个人
            {
                mt.teamLeader.SetActive(true);
            }
            else
            {
                mt.teamLeader.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Has no null checks, so it needs the window to be loaded.
	/// </summary>
	public void SetisFindroad(bool flag)
	{
		mainWindow.windowData.findLogic.SetActive(flag);
	}

    /// <summary>
    /// 显示可领取礼包角标
    /// </summary>
    public void showRewardNum()
    {
        if (!LoadOver)
        {
            return;
        }
        Tick.RemoveCallback(MainWinRotate);
        if (JiangLiWindowManager.GetInstance().RewardPackageNum > 0)
        {
            mainWindow.windowData.jiangLiNum.transform.parent.gameObject.SetActive(true);

            mainWindow.windowData.jiangLiEff.SetActive(true);
            Vector3 tempReward = mainWindow.windowData.jiangLiEff.transform.localRotation.eulerAngles;
            Vector3 tempAdd = new Vector3(0, 0, 15);


            MainWinRotate = delegate
            { //转
                if (LoadOver)
                {
                    tempReward += tempAdd; mainWindow.windowData.jiangLiEff.transform.localRotation = Quaternion.Euler(tempReward);
                }
            };
            Tick.AddCallback(MainWinRotate, 0.02f);
            mainWindow.windowData.jiangLiNum.text = JiangLiWindowManager.GetInstance().RewardPackageNum.ToString();
        }
        else
        {
            mainWindow.windowData.jiangLiEff.SetActive(false);
            mainWindow.windowData.jiangLiEff.transform.localRotation = Quaternion.identity;
            mainWindow.windowData.jiangLiNum.transform.parent.gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// 故事模式下需要加载的左上角模型
    /// </summary>
    /// <param name="id"></param>
    public void StoryMovieLoadEffect(int id)
    {
        if (mainWindow == null && id >= 0)
        {
            loadEffectTempID = id;
            return;
        }
        loadEffectTempID = -1;
        if (loadEffect != null)
        {
            if (id == -1 || loadEffect != null)
            {
                loadEffect.remove();
                loadEffect = null;
            }
        }
        if (id == -1)
        {
            return;
        }
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(id);
        if (modelInfo != null)
        {
            loadEffect = new LoadEffect();

            ResourceLoad.Load(modelInfo.strFileName, loadEffect.LoadOver,null,mainWindow.windowData.storyMovieLoadEffectParent, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        }
        else
        {

        }
    }

    /// <summary>
    /// Loads three HUD effects through the MainWindow once the window is loaded.
    /// </summary>
    public void LoadQBigSkillEffct()
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.LoadQBigSkillEffect();
        mainWindow.LoadTaskSurEffect();
        mainWindow.LoadDouQiFullEffect();
    }

    /// <summary>
    /// The callback runs once on the next load or the next show after loading, then clears; setting
    /// it again replaces one not yet run.
    /// </summary>
    internal void SetOpenCallBackOfGuide(Action callBack)
    {
        _openCallBackOfGuide = callBack;
    }
    /// <summary>
    /// 运镖按钮的显示与隐藏
    /// </summary>
    /// <param name="flag"></param>
    public void SetYunBiaoBtn(bool flag)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_YUNBIAO].SetActive(flag);
    }
    /// <summary>
	/// 调整第一个按钮
	/// </summary>
	public void SetFirstBtnShow(bool FirstBtnShowInWindow)
    {
        if (mainWindow == null || mainWindow.windowData == null)
        {
            return;
        }
        mainWindow.windowData.mainUIFunctionButtons[(int)MainWindowBtnType.BTN_CHONGZHI].SetActive(FirstBtnShowInWindow);
    }

    /// <summary>
    /// 显示上坐骑标签
    /// </summary>
    public void ShowMountUpLbl()
    {
        if (LoadOver && mainWindow != null)
        {
            mainWindow.ShowMountUpLbl();
        }
    }

    /// <summary>
    /// 显示下坐骑标签
    /// </summary>
    public void ShowMountDownLbl()
    {
        if (LoadOver && mainWindow != null)
        {
            mainWindow.ShowMountDownLbl();
        }
    }

    /// <summary>
    /// 初始化坐骑按钮状态
    /// </summary>
    public void InitMountBtnState()
    {
        if (LoadOver && mainWindow != null)
        {
            mainWindow.InitMountListeren();
        }
    }
}
