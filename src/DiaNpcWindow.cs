/*
 * Drives an NPC dialog window with two modes: a task panel and an NPC function panel.
 * OpenTaskPanel looks up the current task, chooses which button and text to show from its
 * taskState, and lists rewards filtered by the player's occupation. A click, or the delayed
 * auto-click, goes to OnClickSelectBtn, which uses the same task to accept or deliver it through
 * the host manager. Some task ids take a special branch that may play a story clip, open a guide
 * or show an unlock prompt. OpenFunctionPanel clears old menu buttons before AddNpcMenuBtn and
 * AddDuplicateBtn fill the menu, and menu clicks open a shop, send a request or enter an instance.
 */
using System;
using UnityEngine;
using System.Text.RegularExpressions;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;

public class DiaNpcWindow : UIWindow
{
    /// <summary>
    /// Cast from the Window passed to Init; it holds every widget reference that initView copies
    /// into the fields below.
    /// </summary>
    public NpcDialogWindowData windowData;
    /// <summary>
    /// Owning manager; the window calls it to close and to send accept or deliver responses for
    /// CurrentTaskId.
    /// </summary>
    public DiaNpcWindowManager m_iHost;
    public GameObject m_aCloseBtn;
    public GameObject m_aAccpetBtn;
    public GameObject m_aGetBtn;
    public UILabel m_aAccpetLabel;
    public UILabel m_aGetLabel;
    public UILabel m_aNpcName;
    public UILabel m_aNpcTalk;
    public UITable m_ltWuPing;
    int count = 0;
    /// <summary>
    /// Task cached by OpenTaskPanel; OnClickSelectBtn does nothing while it is null, so
    /// OpenTaskPanel must run before any click.
    /// </summary>
    MelroLix.ARpg.GameInfo.Table.Table_TaskContent m_aCurTask = null;

    /// <summary>
    /// Stays -1 until OpenTaskPanel stores the id of the task being shown; every accept or deliver
    /// call reads it.
    /// </summary>
    public int CurrentTaskId = -1;
    public int CurrentFunctionId = -1;

    /// <summary>
    /// Shared delayed-call scheduler; the key "AutoDoTask" is how the scheduled click is later
    /// cancelled.
    /// </summary>
    private MelroLix.ARpg.Engine.TDelayInvok m_cInvok = MelroLix.ARpg.Engine.TDelayInvok.Instance;

    public override void Init(Window data)
    {
        base.Init();
        windowData = (NpcDialogWindowData)data;
        // initView must run before the listeners below, because UIEventListener.Get reads the
        // button fields it fills.
        initView();
        UIEventListener.Get(m_aCloseBtn).onClick += OnClickCloseBtn;
        UIEventListener.Get(m_aAccpetBtn).onClick += OnClickSelectBtn;
        // Both buttons share one handler; the task's state, not the button pressed, decides
        // whether the task is accepted or delivered.
        UIEventListener.Get(m_aGetBtn).onClick += OnClickSelectBtn;
        // When the map window is open it is closed and the joystick is turned off while this
        // dialog is up.
        if (MapWindowManager.GetInstance().IsOpen)
        {
            MapWindowManager.GetInstance().Close();
            MainWindowManager.GetInstance().JoystickActive = false;
        }
    }

    public void initView()
    {
        m_aCloseBtn = windowData.m_aCloseBtn;
        m_aAccpetBtn = windowData.m_aAccpetBtn;
        m_aGetBtn = windowData.m_aGetBtn;
        m_aAccpetLabel = windowData.m_aAccpetLabel;
        m_aGetLabel = windowData.m_aGetLabel;
        m_aNpcName = windowData.m_aNpcName;
        m_aNpcTalk = windowData.m_aNpcTalk;
        m_ltWuPing = windowData.m_ltWuPing;
    }

    void OnClickCloseBtn(UnityEngine.GameObject g)
    {
        m_iHost.Close();
    }

    private void AddAutoDoTaskAction()
    {
        // Schedules AutoDoTask to fire once, 8 seconds from now, unless RemoveAutoDoTaskAction
        // cancels it first.
        m_cInvok.Invoke("AutoDoTask", AutoDoTask, 8f, null);
    }

    private void AutoDoTask(object obj, ref bool cancelCallBack)
    {
        // Acts like a button press; the handler ignores its GameObject argument, so null is
        // passed.
        OnClickSelectBtn(null);
    }

    public void RemoveAutoDoTaskAction()
    {
        m_cInvok.CancelInvoke("AutoDoTask");
    }

    void OnClickSelectBtn(UnityEngine.GameObject g)
    {
        // Returns early when OpenTaskPanel found no task or has not run yet.
        if (m_aCurTask == null)
            return;
        // Fetched again by id so the story clip fields (scriptName, scripttriggertime) are read
        // from the player's current task entry.
        Table_TaskContent task = PlayerGameInfo.GetInst().GetTask(CurrentTaskId);
        // State 2 is the deliver branch and state 0 the accept branch; any other state, such as 1,
        // leaves a click with no effect.
        if (m_aCurTask.taskState == 2)
        {
            // A deliver-time story clip is used only when the task has a script, its trigger time
            // is 2, and the clip manager allows that clip.
            if (task != null && task.scriptName != string.Empty && task.scripttriggertime == 2
                && StoryMovieClipManage.GetInstance().isShow && StoryMovieClipManage.GetInstance().isShowMovieClip(task.scriptName, false))
            {
                bool playResult = StoryMovieClipManage.GetInstance().ShowMovie(task.scriptName, false, true);
                // When the clip starts, the manager is given the task id and the deliver callback,
                // so delivery is sent from the clip manager and not from here; when it fails to
                // start, delivery is sent at once.
                if (playResult)
                {
                    StoryMovieClipManage.GetInstance().taskID = this.CurrentTaskId;
                    StoryMovieClipManage.GetInstance().callBackFun = m_iHost.TaskDeliverResp;
                }
                else
                {
                    m_iHost.TaskDeliverResp(this.CurrentTaskId);
                }
            }
            else
            {
                // This id gets extra main-window setup before the switch below, which then
                // delivers it through the default case.
                if (this.CurrentTaskId == 9933)
                {
                    MainWindowManager.GetInstance().LoadNaJieModel();
                    MainWindowManager.GetInstance().najieModelIsOnShow = true;
                    MainWindowManager.GetInstance().GetWindowData().najieModelBtnObj.SetActive(true);
                    MainWindowManager.GetInstance().GetWindowData().najieModelBtnObj.SetActive(true);
                    MainWindowManager.GetInstance().GetWindowData().najieModelObj.SetActive(true);
                    MainWindowManager.GetInstance().GetWindowData().najieEffect.SetActive(false);
                    MainWindowManager.GetInstance().GetWindowData().najieOpenStatus.transform.FindChild("已开启").gameObject.SetActive(false);
                    MainWindowManager.GetInstance().GetWindowData().najieOpenStatus.transform.FindChild("未开启").gameObject.SetActive(true);
                    MainWindowManager.GetInstance().GetWindow().najieTimeCounting = true;
                    NaJieWindowManager.GetInstance().AddPlayDouQiEffectFlag();
                    // Sets a countdown end one minute from now, read by the main window while
                    // najieTimeCounting is true.
                    MainWindowManager.GetInstance().GetWindow().endTime = System.DateTime.Now + new System.TimeSpan(0, 1, 0);

                    // Puts the model at an off-screen corner so the tween can slide it to the
                    // origin over one second.
                    MainWindowManager.GetInstance().GetWindowData().najieModelObj.transform.localPosition = new Vector3(-580.000000f, -330.000000f, 0.000000f);
                    TweenPosition.Begin(MainWindowManager.GetInstance().GetWindowData().najieModelObj, 1.0f, new Vector3(0, 0, 0));
                }

                // Built for the prompt cases that should deliver only through the prompt's
                // callback.
                Action deliverAction = () => m_iHost.TaskDeliverResp(this.CurrentTaskId);

                // The listed ids close the dialog and show an unlock prompt or guide. Only 10169
                // and 10155 pass deliverAction, and the other listed ids make no deliver call
                // here. Every unlisted id goes to the default case and delivers at once.
                switch (this.CurrentTaskId)
                {
                    case 10150:
                        m_iHost.Close();
                        AnOtherFireManager.GetInstance().IsOpenFire = true;
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.ANOTHER_FIRE, null);
                        break;

                    case 10116:
                        m_iHost.Close();
                        EquipWindowManager.GetInstance().equipOpenPartStatus[0] = true;
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.EQUIP_STRENGTH, null);
                        break;

                    case 12005:
                        m_iHost.Close();
                        EquipWindowManager.GetInstance().equipOpenPartStatus[1] = true;
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.EQUIP_REFINE, null);
                        break;

                    case 9904:
                        m_iHost.Close();
                        JiangLiWindowManager.GetInstance().IsShowInWindow = true;
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.CLAIM_REWARD, null);
                        break;

                    case 10167:
                        m_iHost.Close();
						YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.OPEN_ROLE_INFO_WINDOW,
                            MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8],
                            MainWindowManager.GetInstance().OpenAvaterInfo);
                        break;

                    case 10168:
                        m_iHost.Close();
                        FengYunBangWindowManager.GetInstance().IsModuleOpened = true;
                        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Open_Daily, MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[7]);
                        break;

                    case 9951:
                        HongYanWindowManager.GetInstance().IsModuleOpened = true;
                        m_iHost.Close();
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.HONG_YAN, null);
                        break;

                    case 9913:
                        m_iHost.Close();
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.QI_YU__HONG_YAN, null);
                        break;

                    case 10169:
                        m_iHost.Close();
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.MOUNT_ADVANCE, deliverAction);
                        break;

                    case 10155:
                        m_iHost.Close();
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.FU_BEN__EQUIP, deliverAction);
                        break;

                    case 12022:
                        m_iHost.Close();
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.FU_BEN__YUAN_SU_SHI_LIAN, null);
                        break;

                    case 10107:
                        m_iHost.Close();
                        MainWindowManager.GetInstance().ShowDailyIcon(true);
                        ActivityWindowManager.GetInstance().dieHoleIsOpen = true;
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.ACTIVATE_EVENT, null);
                        break;

                    case 10170:
                        m_iHost.Close();
                        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.OPEN_ROLE_INFO_WINDOW,
                            MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8],
                            MainWindowManager.GetInstance().OpenAvaterInfo);
                        break;

                    case 10154:
                        m_iHost.Close();
                        // The guide's completion callback starts a second guide step that points
                        // at the settings button.
                        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.AUDIO_CHAT__CLICK_MAIN_SETTING_BUTTON,
                            MainWindowManager.GetInstance().GetWindowData().complexAllBtnObj, null, () =>
                            {
                                ShowOpenSettingPanelGuide();
                            });
                        break;

                    default:
                        // The dialog stays open here; the host decides what happens after the
                        // deliver response.
                        m_iHost.TaskDeliverResp(this.CurrentTaskId);
                        break;
                }
            }
        }
        else if (m_aCurTask.taskState == 0)
        {
            // Same rule as the deliver branch, with trigger time 0 marking a clip that plays when
            // the task is accepted.
            if (task != null && task.scriptName != string.Empty && task.scripttriggertime == 0
                && PlayerGameInfo.GetInst().GetTask(CurrentTaskId) != null && StoryMovieClipManage.GetInstance().isShow &&
                StoryMovieClipManage.GetInstance().isShowMovieClip(task.scriptName, false))
            {
                bool playResult = StoryMovieClipManage.GetInstance().ShowMovie(task.scriptName, false, true);
                if (playResult)
                {
                    StoryMovieClipManage.GetInstance().taskID = this.CurrentTaskId;
                    // Acceptance is sent from the clip manager's callback once the clip starts; if
                    // the clip fails to start, acceptance is sent directly.
                    StoryMovieClipManage.GetInstance().callBackFun = m_iHost.AcceptQuestResp;
                }
                else
                {
                    m_iHost.AcceptQuestResp(this.CurrentTaskId);
                }
            }
            else
            {
                Action acceptAction = () => m_iHost.AcceptQuestResp(this.CurrentTaskId);

                // A case that returns skips the photo check and the guide step at the end. Case
                // 9915 returns only when its guide can be shown, and otherwise goes on to a normal
                // accept.
                switch (this.CurrentTaskId)
                {
                    case 9915:
                        if (CanShowSecondDouhunGuide())
                        {
                            m_iHost.Close();
                            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.OPEN_ROLE_INFO_WINDOW,
                                MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8],
                                MainWindowManager.GetInstance().OpenAvaterInfo);
                            return;
                        }
                        break;

                    case 12094:
                        m_iHost.Close();
                        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.OPEN_ROLE_INFO_WINDOW,
                            MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8],
                            MainWindowManager.GetInstance().OpenAvaterInfo);
                        return;

                    case 10141:
                        m_iHost.Close();
                        // Acceptance goes through the prompt's callback and not through a direct
                        // call here.
                        UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.QI_YU__SHEN_DENG, acceptAction);
                        return;
                }

                // Tasks flagged with isImage 1 open the photo window in place of a direct accept
                // request.
                if (task != null && task.isImage == 1)
                {
                    PhotoTaskWindowManager.GetInstance().OpenPhoto(this.CurrentTaskId);
                    m_iHost.Close();
                    return;
                }

                m_iHost.AcceptQuestResp(this.CurrentTaskId);
            }

            // Runs after an accept from either the clip path or the direct path, but not after any
            // branch above that returned.
            ShowNewPlayerGuideByTaskId(this.CurrentTaskId);
        }
    }

    private void ShowOpenSettingPanelGuide()
    {
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.AUDIO_CHAT__OPEN_SETTING_PANEL,
            MainWindowManager.GetInstance().GetWindowData().complexSetBtnObj);
    }

    /// <summary>
    /// The guide is allowed only when the player's info and node info both exist and the node is
    /// early in realm 10000. For example, realm 10000, node 10001, level 9 fails the first test
    /// because the level is not below 9, then passes the second test. Node 10002 at level 9 passes
    /// neither test.
    /// </summary>
    private bool CanShowSecondDouhunGuide()
    {
        DouHunWindowManager.DouHunInfo douhunInfo = DouHunWindowManager.GetInst().Info;
        if (douhunInfo == null)
        {
            return false;
        }

        DouHunWindowManager.NodeLevelInfo curNode = douhunInfo.nodeLevelInfo;
        if (curNode == null)
        {
            return false;
        }

        if (curNode.realmId == 10000 && curNode.nodeId <= 10002 && curNode.nodeLevel < 9)
        {
            return true;
        }
        if (curNode.realmId == 10000 && DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeId == 10001
            && DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeLevel == 9)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Extra step after an accept for a few ids: each listed id closes the dialog and starts a
    /// prompt or guide, and any other id does nothing.
    /// </summary>
    private void ShowNewPlayerGuideByTaskId(int taskId)
    {
        switch (taskId)
        {
            case 9905:
                m_iHost.Close();
                UnlockNewSystemPromptWindowManager.GetInstance().Show(UnlockNewSystemPromptWindowManager.Modules.DOU_HUN, null);
                break;

            case 27:
                m_iHost.Close();
                // The player leaves the team before the daily guide opens, and the guide's
                // callback opens the activity window.
                TeamManager.GetInstance().leaveTeam();
                ActivityWindowManager.GetInstance().LunPanIsOpen = true;
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Open_Daily,
                    MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[7], openDailyFuBenWindow);
                break;

            case 12073:
                m_iHost.Close();
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.QI_YU__OPEN_QI_YU_PANEL,
                    MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[15]);
                break;
        }
    }

    /// <summary>
    /// The parameter default lets this serve as a guide click callback; the argument is ignored.
    /// Index 2 is set before Open so the activity window starts on that entry.
    /// </summary>
    private void openDailyFuBenWindow(UnityEngine.GameObject gameObject = null)
    {
        ActivityWindowManager.GetInstance().centerIndex = 2;
        ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow,
            ActivityWindowManager.ActivityKinds.haveNoKinds);
    }

    public void OpenTaskPanel(int id, bool finish)
    {
        // Returns when Init has not set windowData, because every widget used below comes from it.
        if (windowData == null)
        {
            return;
        }
        windowData.taskPanel.gameObject.SetActive(true);
        windowData.publicPanel.gameObject.SetActive(true);
        windowData.functionPanel.gameObject.SetActive(false);
        this.CurrentTaskId = id;
        //根据任务状态设置按钮显示和文字
        m_aGetBtn.SetActive(false);
        m_aAccpetBtn.SetActive(false);
        m_aAccpetLabel.gameObject.SetActive(false);
        m_aGetLabel.gameObject.SetActive(false);
        m_aCurTask = PlayerGameInfo.GetInst().GetTask(CurrentTaskId);
        if (m_aCurTask == null)
        {
            return;
        }
        int nNpcId = 0;
        // Deliver state shows the get button and takes the NPC name from the first deliver NPC;
        // state 0 uses the first accept NPC; state 1 reuses the accept button with an in-progress
        // label. Each branch reads index 0, so the list it uses must not be empty.
        if (m_aCurTask.taskState == 2)
        {
            m_aGetLabel.text = StringUtil.GetText("提交任务");
            nNpcId = m_aCurTask.deliverNpcList[0].NpcId;
            m_aGetBtn.SetActive(true);
            m_aGetLabel.gameObject.SetActive(true);
        }
        else if (m_aCurTask.taskState == 0)
        {
            m_aAccpetLabel.text = StringUtil.GetText("接受任务");
            nNpcId = m_aCurTask.acceptNpcList[0].NpcId;
            m_aAccpetBtn.SetActive(true);
            m_aAccpetLabel.gameObject.SetActive(true);
        }
        else if (m_aCurTask.taskState == 1)
        {
            m_aAccpetLabel.text = StringUtil.GetText("未完成");
            nNpcId = m_aCurTask.deliverNpcList[0].NpcId;
            m_aAccpetBtn.SetActive(true);
            m_aAccpetLabel.gameObject.SetActive(true);
        }

        // When the state is not 0, 1 or 2, nNpcId stays 0 and the NPC name label keeps its old
        // text.
        if (nNpcId != 0)
        {
            m_aNpcName.text = TableManager.GetNpcContentList[nNpcId].name;
        }
        string strTalk = string.Empty;

        if (m_aCurTask.taskState == 0)
        {
            strTalk = m_aCurTask.description;
            // Every "<roleName>" marker is replaced with the player's name wrapped in an NGUI
            // color tag; the [-] closes that tag.
            strTalk = Regex.Replace(strTalk, "<roleName>", "[" + "99e3ff" + "]" + PlayerGameInfo.GetInst().Data.Name + "[-]");
        }
        else if (m_aCurTask.taskState == 2)
        {
            strTalk = m_aCurTask.dialogFinish;
            strTalk = Regex.Replace(strTalk, "<roleName>", "[" + "99e3ff" + "]" + PlayerGameInfo.GetInst().Data.Name + "[-]");
        }

        // In state 1, and in any state other than 0 or 2, strTalk stays empty and clears the talk
        // label.
        m_aNpcTalk.text = strTalk;
        // Icons from an earlier task are removed before the rewards are added again.
        m_ltWuPing.DestroyChildren();
        for (int i = 0; i < m_aCurTask.rewardList.Count; i++)
        {
            int myindustry = PlayerGameInfo.GetInst().Data.Occupation;
            // An industryLimit of -1 matches every occupation; any other value shows the reward
            // group only to players with that exact Occupation.
            if (m_aCurTask.rewardList[i].industryLimit == -1 || m_aCurTask.rewardList[i].industryLimit == myindustry)
            {
                for (int j = 0; j < m_aCurTask.rewardList[i].itemList.Count; j++)
                {
                    AddItemForTable(m_ltWuPing, m_aCurTask.rewardList[i].itemList[j]);
                }
            }
        }
        // Lays out the table once after every reward icon has been added.
        m_ltWuPing.Reposition();
    }

    void AddItemForTable(UITable table, TaskItemInfo theItem)
    {
        if (table == null)
        {
            return;
        }

        // The icon is created from the item's ModelID; when it lacks an itemSprite component, the
        // entry stays in the table with no info set on it.
        GameObject AuctionItem = table.AddItemToTable(theItem.ModelID.ToString(), -1);
        if (AuctionItem != null)
        {
            itemSprite gs = AuctionItem.GetComponent<itemSprite>();
            if (gs == null)
            {
                return;
            }

            var baseItemNum = theItem.ItemNum;
            // For ItemType 1, ItemNum is swapped for the value from GetTaskRewardExpCount,
            // computed from the base amount, monster count and percent, only while SetItemInfo
            // reads it; the base value is then written back to the object passed in.
            if (theItem.ItemType == 1)
            {
                theItem.ItemNum = TableManager.GetTaskRewardExpCount(theItem.ItemNum, theItem.Monster_count, theItem.CurrentPercenExp);
            }

            gs.SetItemInfo(theItem, true);
            theItem.ItemNum = baseItemNum;
        }
    }

    /// <summary>
    /// 打开npc 功能面板
    /// </summary>
    /// <param name="npcID"></param>
    public void OpenFunctionPanel(int npcID)
    {
        // Hides the task panel and shows the function panel; the shared public panel stays visible
        // in both modes.
        this.windowData.taskPanel.gameObject.SetActive(false);
        this.windowData.publicPanel.gameObject.SetActive(true);
        this.windowData.functionPanel.gameObject.SetActive(true);

        this.windowData.m_aNpcTalk.text = TableManager.GetNpcContentList[npcID].talk;
        this.windowData.m_aNpcName.text = TableManager.GetNpcContentList[npcID].name;
        // Walks backward because RemoveAt shifts later indices. Buttons carrying NpcFunctionData
        // were made by ShowNpcBtn and are destroyed. Other children are only hidden so
        // AddDuplicateBtn can reuse them.
        for (int i = this.windowData.menu_list.children.Count - 1; i >= 0; i--)
        {
            if (this.windowData.menu_list.children[i].GetComponent<NpcFunctionData>() != null)
            {
                Transform child = this.windowData.menu_list.children[i];
                // Detaching first takes the child out of the hierarchy at once, because Destroy
                // only takes effect at the end of the frame.
                child.parent = null;
                Destroy(child.gameObject);
                this.windowData.menu_list.children.RemoveAt(i);
            }
            else
                this.windowData.menu_list.children[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 通过index 判断添加按钮
    /// </summary>
    /// <param name="npcID"></param>
    /// <param name="functionType"></param>
    public void AddNpcMenuBtn(int npcID, byte functionType)
    {
        // Type 0 has no button. The array below is indexed by functionType, and only types 1 to 5
        // and 16 create a button, so any other type adds nothing.
        if (functionType == 0)
            return;

        string[] arrayStr = new string[17] { string.Empty, StringUtil.GetText("武器商人"), StringUtil.GetText("药品商人"), StringUtil.GetText("杂货商人"), StringUtil.GetText("防具商人"), StringUtil.GetText("饰品商人"), StringUtil.GetText("副本功能"), StringUtil.GetText("战场功能"), StringUtil.GetText("仓库功能"),
                                             StringUtil.GetText("驿站功能"), StringUtil.GetText("结义功能"), StringUtil.GetText("悬赏任务"), StringUtil.GetText("异火副本"), StringUtil.GetText("兑换商人"), StringUtil.GetText("运镖货站"), StringUtil.GetText("婚姻功能"), StringUtil.GetText("晶钻返还") };

        if (functionType <= 5)
        {
            ShowNpcBtn(arrayStr[functionType], npcID, (byte)functionType);
        }

        if (functionType == 16)
        {
            ShowNpcBtn(arrayStr[functionType], npcID, (byte)functionType);
        }
    }

    void ShowNpcBtn(string btnName, int npcID, byte functionType)
    {
        // Each item is named by label plus type, for example the type 3 label followed by "3", and
        // carries NpcFunctionData so OpenFunctionPanel can find and destroy it later.
        GameObject g = this.windowData.menu_list.AddItemToTable(btnName + functionType);
        NpcFunctionData dataScript = g.GetComponent<NpcFunctionData>();

        dataScript.name.text = btnName;
        dataScript.npcID = npcID;
        dataScript.shopType = functionType;
        UIEventListener.Get(g).onClick += OnClickToMenu;

        // Repositions after each button so the list stays laid out when several buttons are added
        // one after another.
        this.windowData.menu_list.Reposition();
    }

    /// <summary>
    /// 增加副本
    /// </summary>
    /// <param name="npcID"></param>
    /// <param name="instanceID"></param>
    public void AddDuplicateBtn(int npcID, int instanceID)
    {
        // Only inactive children are looked at, and each one is switched on and then kept or
        // hidden again. Buttons already shown by an earlier call stay active and are skipped, so
        // calling this once per instance id shows one match for each. Function buttons and every
        // child checked when instanceID is not positive end up hidden.
        Table_InstanceInfo instanceInfo = TableManager.getXMLInstanceVoByID(instanceID);
        for (int i = 0; i < this.windowData.menu_list.transform.childCount; i++)
        {
            Transform child = this.windowData.menu_list.transform.GetChild(i);
            if (child.gameObject.activeSelf)
                continue;
            child.gameObject.SetActive(true);
            if (child.GetComponent<NpcFunctionData>() == null)
            {
                if (instanceID > 0)
                {
                    var btnName = child.GetComponentInChildren<UILabel>();
                    // A child is matched when its label text appears in the instance's name_i18n;
                    // for a match, the instance id is stored on its NpcInInstanceData.
                    if (instanceInfo.name_i18n.IndexOf(btnName.text) >= 0)
                    {
                        child.GetComponent<NpcInInstanceData>().instanceID = instanceID;
                        // Removing the handler before adding it keeps a reused button from firing
                        // the request twice after repeat calls.
                        UIEventListener.Get(child.gameObject).onClick -= OnClickToInstance;
                        UIEventListener.Get(child.gameObject).onClick += OnClickToInstance;
                    }
                    else
                        child.gameObject.SetActive(false);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }
        this.windowData.menu_list.Reposition();
    }

    void OnClickToInstance(GameObject go)
    {
        // Sends the enter request with the id that AddDuplicateBtn stored on the button, then
        // closes the dialog.
        ActivityWindowManager.GetInstance().Send_24000(go.GetComponent<NpcInInstanceData>().instanceID);
        DiaNpcWindowManager.GetInstance().Close();
    }

    void OnClickToMenu(GameObject go)
    {
        NpcFunctionData dataScript = go.GetComponent<NpcFunctionData>();

        // Types 1 to 5 and 13 close the dialog and then open that NPC's shop with the same type.
        if (dataScript.shopType <= 5 || dataScript.shopType == 13)
        {
            DiaNpcWindowManager.GetInstance().Close();
            NPCShowWindowManage.GetInstance().OpenShop(dataScript.npcID, (byte)dataScript.shopType);
        }

        if (dataScript.shopType == 16)
        {
            // Type 16 sends the request with 1 and the NPC id before closing the dialog, and opens
            // no shop.
            DiaNpcWindowManager.GetInstance().send19999(1, dataScript.npcID);
            DiaNpcWindowManager.GetInstance().Close();
        } 
    }
}
