/*
 * Draws the quest-log contents and handles its buttons. Two tag tabs filter the task list held in
 * PlayerGameInfo: tab 0 shows tasks already taken and not yet delivered, and tab 1 shows tasks
 * that can be accepted. Each row gets an icon and title by quest mark, a state label, objective
 * lines and rewards filtered by the player's occupation. Its teleport and go-to buttons are
 * renamed to the task id, so the click handlers can parse the id back. Go-to asks
 * TaskWindowManager.GetSpecificTaksInfo for a target and starts auto-pathing, except for some
 * running achievement tasks, which open other windows. checkNum holds the chosen tab, and
 * UpdateTaskDate redraws using it.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using System.Text.RegularExpressions;

public class TaskWindow : UIWindow
{
    public TaskWindowData windowData;
    /// <summary>
    /// Index of the selected tag: 0 after Init and -1 when a click matches no tag. Only 0 and 1
    /// produce rows.
    /// </summary>
    private int checkNum;
	/// <summary>
	/// Set by TaskWindowManager after Init returns, so it is still null while Init builds the first
	/// list.
	/// </summary>
	public TaskWindowManager m_iHost;

    /// <summary>
    /// The Checkmark of the row currently highlighted, turned off when a different row is clicked.
    /// </summary>
    private GameObject selectBgObj;

    /// <summary>
    /// Shared by TaskCaiJi and TaskShaGui. When a collect config is missing, the previous value is
    /// kept, so that row shows whatever name was last set, possibly from another row or task.
    /// </summary>
    string strMonstName = string.Empty;

    public override void Init(Window data)
    {
        base.Init();
        windowData = (TaskWindowData)data;
        // Resetting the tab before StartMethod means the first draw always shows tab 0.
        checkNum = 0;
        StartMethod();
    }
    void StartMethod()
    {
        for (int i = 0; i < windowData.m_arrTag.Length; i++)
        {
            // Handlers are added with +=, so running StartMethod again on the same tags would fire
            // each click more than once. Only Init calls it.
            UIEventListener.Get(windowData.m_arrTag[i].gameObject).onClick += OnClickTagEvent;
        }
        UIPanel TaskListPanel = windowData.m_aTaskList.gameObject.GetComponent<UIPanel>();
        // Raises the list panel one step above the depth it had when loaded.
        TaskListPanel.depth = TaskListPanel.depth + 1;
        AddTaskToPlay();
    }
    void OnClickTagEvent(GameObject go)
    {
        if (windowData == null)
        {
            return;
        }

        // Finds the clicked tag's index. An unmatched object gives -1, which leaves the current
        // rows as they are. Indexes above 1 change checkNum without redrawing.
        int checknum = -1;
        for (int i = 0; i < windowData.m_arrTag.Length; i++)
        {
            if (windowData.m_arrTag[i].gameObject.Equals(go))
            {
                checknum = i;
                break;
            }
        }
		checkNum = checknum;
        switch(checknum)
        {
            case 0:
            case 1:
                AddTaskToPlay();
                break;
        }
    }
    public void UpdateTaskDate()
    {
        switch (checkNum)
        {
            case 0:
            case 1:
                AddTaskToPlay();
                break;
        }
    }
    /// <summary>
    /// Rebuilds the rows from scratch and scrolls back to the top. The task values are copied into
    /// a list, so rows follow the dictionary's enumeration order. Tasks with questMark 8 are never
    /// shown.
    /// </summary>
    public void AddTaskToPlay()
    {
        ClearUpTaskInfo();

        windowData.m_aScrollBar.value = 0;
        windowData.m_aTaskList.GetComponent<UIScrollView>().ResetPosition();

        List<Table_TaskContent> TaskList = new List<Table_TaskContent>(PlayerGameInfo.GetInst().THeroTaskList.Values);

        for (int i = 0; i < TaskList.Count; i++)
        {
            Table_TaskContent taskInfo = TaskList[i];

            //暂时不显示巡航任务
            if (taskInfo.questMark == 8)
            {
                continue;
            }

            // Tab 1 shows state 0 tasks except marks 5, 7, 8 and 10. Tab 0 shows every state
            // except 0 and 3, so failed and given-up tasks appear there too. Example: a mark 7
            // task in state 0 is hidden on both tabs.
            if (checkNum == 1 && taskInfo.taskState == 0)
            {
                if (taskInfo.questMark == 7 || taskInfo.questMark == 8 || taskInfo.questMark == 5 || taskInfo.questMark == 10)
                {
                    continue;
                }
                AddTask(taskInfo, taskInfo.questId, taskInfo.questName, taskInfo.questMark - 1, taskInfo.taskState);
            }
            else if (checkNum == 0 && taskInfo.taskState != 0 && taskInfo.taskState != 3)
            {
                AddTask(taskInfo, taskInfo.questId, taskInfo.questName, taskInfo.questMark - 1, taskInfo.taskState);
            }
        }
    }

    void ClearUpTaskInfo() 
    {
        windowData.m_aTaskList.DestroyChildren();
    }

    /// <summary>
    /// Row and button names are the task id as a string. The teleport and go-to handlers depend on
    /// that, because they parse the id from the clicked object's name. Assigning with = replaces
    /// any earlier handler on a reused object.
    /// </summary>
    public void AddTask(Table_TaskContent taskInfo, int taskId, string text, int index, sbyte state)
    {
        GameObject theobj = windowData.m_aTaskList.AddItemToTable(taskId.ToString());
        theobj.transform.FindChild("Checkmark").gameObject.SetActive(false);

        SetTaskInfo(theobj, taskInfo);

        UIEventListener.Get(theobj).onClick = OnClickTaskListItemEvent;

        //获取子物体
        Transform btn = theobj.transform.FindChild("按钮");
        if (null != btn)
        {
            // Both buttons are expected under the button container whenever it exists, since their
            // transforms are used without null checks.
            Transform chuanSong = btn.transform.FindChild("传送按钮");
            Transform qianwang = btn.transform.FindChild("点击前往按钮");
            chuanSong.gameObject.name = taskId.ToString();
            qianwang.gameObject.name = taskId.ToString();
            UIEventListener.Get(chuanSong.gameObject).onClick = OnClickChuanSong;
            UIEventListener.Get(qianwang.gameObject).onClick = OnClickQianwangEvent;
        }

        theobj.SetActive(true);
    }

    /// <summary>
    /// Keeps at most one row highlighted by switching off the previous Checkmark before showing the
    /// clicked one.
    /// </summary>
    void OnClickTaskListItemEvent(GameObject obj)
    {
        if (selectBgObj != null)
        {
            selectBgObj.SetActive(false);
        }
        selectBgObj = obj.transform.FindChild("Checkmark").gameObject;
        selectBgObj.SetActive(true);
    }

    #region 任务信息

        private void SetTaskInfo(GameObject _obj, Table_TaskContent _taskInfo)
        {
            string strType = string.Empty;
            string actionType = string.Empty;

            // Marks 5, 7 and 10 all choose the same icon and title children. Marks 7 and 10 are
            // then told apart only by the text replacement in the type label below.
            switch (_taskInfo.questMark)
            {
                case (sbyte)QuestType.QUEST_MAIN_LINE:
                    {
                        strType = "主线";
                        actionType = "主线类";
                        break;
                    }
                case (sbyte)QuestType.QUEST_BRANCH_LINE:
                    {
                        strType = "支线";
                        actionType = "支线类";
                        break;
                    }
                case (sbyte)QuestType.QUEST_DAILY_JOB:
                    {
                        strType = "日常";
                        actionType = "日常类";
                        break;
                    }
                //军团
                case (sbyte)5:
                    {
                        strType = "家族";
                        actionType = "家族类";
                        break;
                    }
                //赏金
                case (sbyte)7:
                    {
                        strType = "家族";
                        actionType = "家族类";
                        break;
                    }
                //侦查
                case (sbyte)10:
                    {
                        strType = "家族";
                        actionType = "家族类";
                        break;
                    }
            }

            Transform titleObj = _obj.transform.FindChild("任务标题");
            if (null != titleObj)
            {
                Transform iconObj = titleObj.transform.FindChild("任务Icon");
                // Every icon and title child is hidden first, so only the one matching the mark
                // stays visible. Both containers are expected to exist, because their children are
                // counted before any null check.
                for(int i=0;i<iconObj.childCount;i++)
                {
                    iconObj.GetChild(i).gameObject.SetActive(false);
                }
                Transform iconType = iconObj.FindChild(strType);
                if (null != iconType)
                {
                    iconType.gameObject.SetActive(true);
                }

                Transform textObj = titleObj.transform.FindChild("标题文字");
				for(int i=0;i<textObj.childCount;i++)
                {
                    textObj.GetChild(i).gameObject.SetActive(false);
                }
                if (null != textObj)
                {
                    Transform textType = textObj.FindChild(actionType);
                    if (null != textType)
                    {
                        textType.gameObject.SetActive(true);
                        Transform labelName = textType.FindChild("Label标题名");
                        if (null != labelName)
                        {
                            UILabel labelNameText = labelName.GetComponent<UILabel>();
                            if (null != labelNameText)
                            {
                                labelNameText.text = _taskInfo.questName;//任务名
                            }

                        }
                        if (_taskInfo.questMark == (sbyte)7)
                        {
                            Transform labelInfo = textType.FindChild("Label任务类型");
                            if (labelInfo != null)
                            {
                                UILabel labelInfoText = labelInfo.GetComponent<UILabel>();
                                if (labelInfoText != null)
                                {
                                    labelInfoText.text = labelInfoText.text.Replace(StringUtil.GetText("家"), StringUtil.GetText("赏"));
                                }
                            }
                        }

                        if (_taskInfo.questMark == (sbyte)10)
                        {
                            Transform labelInfo = textType.FindChild("Label任务类型");
                            if (labelInfo != null)
                            {
                                UILabel labelInfoText = labelInfo.GetComponent<UILabel>();
                                if (labelInfoText != null)
                                {
                                    labelInfoText.text = labelInfoText.text.Replace(StringUtil.GetText("家"), StringUtil.GetText("侦"));
                                }
                            }
                        }

                        Transform labelState = textType.FindChild("Label完成状态");
                        if (null != labelState)
                        {
                            UILabel labelStateText = labelState.GetComponent<UILabel>();
                            // A finished task gets its label wrapped in a color tag different from
                            // the others. States not listed, such as delivered or given up, get an
                            // empty label.
                            if (_taskInfo.taskState == (sbyte)(QuestState.QUEST_FINISH))
                            {
                                labelStateText.text = string.Format("{0}[{1}]", "[7fffb2]", StringUtil.GetText("已完成"));
                            }
                            else if (_taskInfo.taskState == (sbyte)(QuestState.QUEST_DOING))
                            {
                                labelStateText.text = string.Format("{0}[{1}]", "[7a7a7a]", StringUtil.GetText("未完成"));
                            }
                            else if (_taskInfo.taskState == (sbyte)(QuestState.QUEST_RECEIVEABLE))
                            {
                                labelStateText.text = string.Format("{0}[{1}]", "[7a7a7a]", StringUtil.GetText("可接取"));
                            }
                            else if (_taskInfo.taskState == (sbyte)(QuestState.QUEST_FAIL))
                            {
                                labelStateText.text = string.Format("{0}[{1}]", "[7a7a7a]", StringUtil.GetText("失败"));
                            }
                            else
                            {
                                labelStateText.text = "";
                            }
                        }
                    }

                }


            }

            Transform taskMubiao = _obj.transform.FindChild("任务目标");
            if (null != taskMubiao)
            {

                // Running and finished tasks show objectives: per-entry counters for kill and
                // gather tasks, and for other action types the track text built by
                // SetTaskTrackInfo(false). Receivable tasks show the plain description instead.
                if(_taskInfo.taskState == (sbyte)QuestState.QUEST_FINISH || _taskInfo.taskState == (sbyte)QuestState.QUEST_DOING)
                {

                    Transform lablemubiao = taskMubiao.FindChild("目标List");

                    if (null != lablemubiao)
                    {
                        lablemubiao.gameObject.SetActive(true);
                        switch ((sbyte)_taskInfo.actionType)
                        {
                            case (sbyte)QuestActionType.ACTION_SHAGUAI:
                                {
                                    TaskShaGui(lablemubiao, _taskInfo);
                                    break;
                                }
                            case (sbyte)QuestActionType.ACTION_CAIJI:
                                {
                                    TaskCaiJi(lablemubiao, _taskInfo);
                                    break;
                                }
                            default:
                                {
                                    Transform mubiao = taskMubiao.FindChild("描述");
                                    if(null != mubiao){
                                        mubiao.gameObject.SetActive(true);
                                        UILabel labelStateText = mubiao.GetComponent<UILabel>();
                                        
                                        _taskInfo.SetTaskTrackInfo(false);
                                        
                                        string ss = _taskInfo.trackDisplay.trackInfo.ToString();
                                        // Replaces the <roleName> placeholder with the player's
                                        // name, wrapped in a color tag and closed with [-], so the
                                        // color does not spill into the rest of the text.
                                        ss = Regex.Replace(ss, "<roleName>", string.Format("{0}{1}[-]", "[99e3ff]", PlayerGameInfo.GetInst().Data.Name));
                                        labelStateText.text = ss;
                                    }
                                    break;
                                }

                        }

                        


                    }
                }else if(_taskInfo.taskState == (sbyte)QuestState.QUEST_RECEIVEABLE)
                {
                    Transform miaoshu = taskMubiao.FindChild("描述");
                    if (null != miaoshu)
                    {
                        miaoshu.gameObject.SetActive(true);
                        UILabel labelStateText = miaoshu.GetComponent<UILabel>();
                        
                        string ss = _taskInfo.description;
                        ss = Regex.Replace(ss, "<roleName>", string.Format("{0}{1}[-]", "[99e3ff]", PlayerGameInfo.GetInst().Data.Name));
                        labelStateText.text = ss;
					}
                }
            }

            Transform taskAward = _obj.transform.FindChild("任务奖励");
            if (null != taskAward)
            {
                UITable tables = taskAward.FindChild("物品List").GetComponent<UITable>();
                AddTaskReward(tables, _taskInfo);
            }
        }

    /// <summary>
    /// Reward groups whose industryLimit is -1 apply to every occupation; other groups are shown
    /// only when the limit equals the player's Occupation. Example: a player with Occupation 2 sees
    /// the -1 and 2 groups but not a group limited to 3.
    /// </summary>
    private void AddTaskReward(UITable table , Table_TaskContent _taskInfo)
        {
            if (table == null)
            {
                return;
            }
            List<TaskReward> taskReward = _taskInfo.rewardList;
            for (int i = 0; i < taskReward.Count; i++)
            {
                int nOccupation = PlayerGameInfo.GetInst().Data.Occupation;
                if (taskReward[i].industryLimit == -1 || taskReward[i].industryLimit == nOccupation)
                {
                    for (int j = 0; j < taskReward[i].itemList.Count; j++)
                    {
                        AddItemForTable(table, taskReward[i].itemList[j]);
                    }
                }
            }
        }

        private void AddItemForTable(UITable table, TaskItemInfo theItem)
        {
            if (table == null)
            {
                return;
            }
            // The item row is named by its ModelID. If the row has no itemSprite, it stays in the
            // table with nothing set on it.
            GameObject item = table.AddItemToTable(theItem.ModelID.ToString());
            itemSprite _itemSprite = item.GetComponent<itemSprite>();
            if (_itemSprite == null)
            {
                return;
            }

            // For experience items, ItemNum is swapped for the computed amount only while
            // SetItemInfo runs, then restored. theItem belongs to the task's rewardList, so
            // without the restore every redraw would feed the already converted number back into
            // the calculation.
            var baseItemNum = theItem.ItemNum;
            if (theItem.ItemType == (int)DropItemType.ITEMTPHE_EXP)
            {
                theItem.ItemNum = TableManager.GetTaskRewardExpCount(theItem.ItemNum, theItem.Monster_count, theItem.CurrentPercenExp);
            }
            _itemSprite.SetItemInfo(theItem);
            theItem.ItemNum = baseItemNum;
        }

       private void BeginAutoGoToPosByTaskID(int taskid)
       {
            if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(taskid))
            {
                // GetSpecificTaksInfo never returns null, so the null check always passes. The
                // target position is offset by one on both axes before pathing starts.
                SpecificTaskInfo posinfo = TaskWindowManager.GetInstance().GetSpecificTaksInfo(taskid);
                if (posinfo != null)
                {
                    ActorsManager.Instance.SelfPawn.AutoGoToPos(posinfo.m_Id, posinfo.m_iPosX+1, posinfo.m_iPosY+1, posinfo.m_iMapId, posinfo.m_iTaskId, posinfo.flag);
                }
            }

            // Closes the DiKuang frame if it is open, whether or not the task id was found.
            if (DiKuangWindowManager.GetInstance().IsOpen == true)
            {
                DiKuangWindowManager.GetInstance().OnClickClose(true);
            }

       }
        void OnClickQianwangEvent(GameObject g)
        {
            // The id comes from the button's name, which AddTask set to the task id.
            int taskid = int.Parse(g.name);
            Table_TaskContent task = PlayerGameInfo.GetInst().GetTask(taskid);
            List<ConditionInfo> taskCondition = task.mFinishCondition.inputConditionList;
			// For achievement-type tasks, each input condition is checked in turn, so a task with
			// several matching conditions can trigger more than one action. Every other action
			// type goes straight to auto-pathing.
			if (task.actionType == (sbyte)QuestActionType.ACTION_ACHIEALL)
            {
                for (int i = 0; i < taskCondition.Count; i++)
                {
                    int taskConditiontype = taskCondition[i].OptType;
                    switch (taskConditiontype)
                    {
                        case 4://驿站
                            {
                                // OptType 4: a running task opens the BianQiang window at its exp
                                // page unless the activity window is open. A finished or
                                // receivable task paths to its target instead.
                                if (task.taskState == (sbyte)QuestState.QUEST_DOING)
                                {
                                    if (!ActivityWindowManager.GetInstance().IsOpen)
                                    {
                                        DiKuangWindowManager.GetInstance().Close();
                                        BianQiangWindowManager.GetInstance().ShowAtExp();
                                        BianQiangWindowManager.GetInstance().Open();
                                    }
                                }
                                else if (task.taskState == (sbyte)QuestState.QUEST_FINISH || task.taskState == (sbyte)QuestState.QUEST_RECEIVEABLE)
                                {
                                    BeginAutoGoToPosByTaskID(taskid);
                                }
                                break;
                            }
                        case 7://斗魂
                            {
                                // OptType 7: a running task closes this window and the frame and
                                // then opens DouHun, unless DouHun is already open. Only a
                                // finished task paths to its target.
                                if (task.taskState == (sbyte)QuestState.QUEST_DOING)
                                {
                                    if (!DouHunWindowManager.GetInst().IsOpen)
                                    {
                                        TaskWindowManager.GetInstance().Close();
                                        DiKuangWindowManager.GetInstance().Close();
                                        DouHunWindowManager.GetInst().Open();
                                    }
                                }
                                else if (task.taskState == (sbyte)QuestState.QUEST_FINISH)
                                {
                                    BeginAutoGoToPosByTaskID(taskid);
                                }
                                break;
                            }
                    }
                }
            }
            else 
            {
               BeginAutoGoToPosByTaskID(taskid);
            }
        }

        //采集
        private void TaskCaiJi(Transform _tran, Table_TaskContent _taskInfo)
        {
            UITable tables = _tran.GetComponent<UITable>();
            if (tables == null)
            {
                return;
            }
            tables.DestroyChildren();
            Table_CollectContent collectConfig;
            Transform listItem = null;

            for(int i=0;i< _taskInfo.mFinishCondition.gatherThingsList.Count;i++)
            {
                GatherInfo info = _taskInfo.mFinishCondition.gatherThingsList[i];
                listItem = tables.AddItemToTable((string.Empty + i)).transform;
                if (null != listItem)
                {
                    listItem.gameObject.SetActive(true);
                    UILabel labelmin = listItem.GetComponentInChildren<UILabel>();
                    if (null != labelmin)
                    {
                        collectConfig = TableManager.GetCollectConfig(info.id);
                        if (collectConfig != null)
                        {
                            strMonstName = collectConfig.name;
                        }
                        if (info.haveNum > 0 && info.haveNum >= info.countNum)
                        {
                            labelmin.text = StringUtil.GetText("采集[6cd950]{0}[{1}/{2}][-]", strMonstName, info.haveNum, info.countNum);
                        }
                        else
                        {
                            labelmin.text = StringUtil.GetText("采集[6cd950]{0}[-][{1}/{2}]", strMonstName, info.haveNum, info.countNum);
                        }
                    }
                }
            }
        }

        //杀怪
        private void TaskShaGui(Transform _tran ,Table_TaskContent _taskInfo)
        {
            UITable tables = _tran.GetComponent<UITable>();
            if (tables == null)
            {
                return;
            }
            tables.DestroyChildren();
            Table_MonsterInfo monstConfig;
            Transform tab =null;
            for(int i=0;i< _taskInfo.mFinishCondition.killMonsterList.Count;i++)
            {
                KillMonsterInfo _monst = _taskInfo.mFinishCondition.killMonsterList[i];
                

                tab = tables.AddItemToTable(string.Empty+i).transform;

                if(null != tab)
                {
                    tab.gameObject.SetActive(true);
                    UILabel label = tab.GetComponentInChildren<UILabel>();
                    if(null != label)
                    {
                        monstConfig = TableManager.GetMonsterConfig(_monst.m_nModeId);
                        if (monstConfig != null)
                        {
                            strMonstName = monstConfig.name;
                        }
                        else
                        {
                            strMonstName = StringUtil.GetText("{0}等级以上的怪",_monst.level);
                        }
						if (_monst.haveKilledNum > 0 && _monst.haveKilledNum >= _monst.countNum)
							label.text = StringUtil.GetText("击败[6cd950]{0}[{1}/{2}][-]", strMonstName, _monst.haveKilledNum, _monst.countNum);
						else
							label.text = StringUtil.GetText("击败[6cd950]{0}[-][{1}/{2}]", strMonstName, _monst.haveKilledNum, _monst.countNum);
                    }
                }

            }
        }

        /// <summary>
        ///点击传送按钮
        /// </summary>
        /// <param name="go"></param>
        public void OnClickChuanSong(GameObject go)
        {
            // Looks up the player's stock of item 72. With none in stock, it asks for confirmation
            // to spend the price of product 72, passing the clicked button along as data. If that
            // product is missing, nothing happens.
            ItemInfo chuancIteminfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(72);
            if (chuancIteminfo == null || chuancIteminfo.ItemNum <= 0)
            {
                ProductInfo prodInfo = ResourcesManager.GetInst().GetProductInfoByProductId(72);
                if (prodInfo == null)
                {
                    return;
                }
                int nPrice = prodInfo.productPrice;

                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("确认购买"), StringUtil.GetText("是否花费[ffdc73]") + nPrice + StringUtil.GetText("个晶钻[-]购买1个传送符?"), ConfirmBugItem, null, go);
                return;
            }
            else
            {
                // The button passed on is named by the task id, which is what OnClickFlyBtnEvent
                // receives. The frame is then closed.
                MainWindowManager.GetInstance().OnClickFlyBtnEvent(go);
                DiKuangWindowManager.GetInstance().OnClickClose(true);
            }
        }

        /// <summary>
        /// On confirm, runs the same fly-then-close steps as the in-stock path, using the button
        /// that was stored as data. On cancel, nothing happens.
        /// </summary>
        void ConfirmBugItem(bool state, object data)
        {
            if (state == true)
            {
                MainWindowManager.GetInstance().OnClickFlyBtnEvent((GameObject)data);
                DiKuangWindowManager.GetInstance().OnClickClose(true);
            }
        }



        #endregion
    
}
