/*
 * Runs the quest-log window as a singleton kept on UIManager.taskWindowManager. It also turns a
 * task id into a navigation target. Open(FromWindow) records which screen the window came from
 * before the base class loads the "UI/RenwuWindow" prefab. When the load finishes, LoadResObjOk
 * attaches TaskWindowData, builds a TaskWindow around it and points the DiKuang back button at
 * TaskBackStep, which reads the recorded origin. Close undoes that setup, so the next open builds
 * everything again. GetSpecificTaksInfo reads the player's THeroTaskList and picks a target by
 * task state and action type; TaskWindow passes the result to auto-pathing.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
	public class TaskWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Records which screen opened the window. TaskBackStep uses it to choose between simply
        /// closing and returning to the role info window.
        /// </summary>
        public enum FromWindow
        {
            MainWindow,
            RoleWindow,
        }

        /// <summary>
        /// A task's mark (questMark: main, branch, side, activity, home) and its state (taskState,
        /// numbered like QuestState: 0 acceptable, 1 running, 2 goal done, 3 delivered, -1 failed,
        /// -2 given up).
        /// </summary>
        public enum TaskType
        {
            TASKTYPE_MAIN = 1,
            TASKTYPE_BRANCH = 2,
            TASKTYPE_CURSE = 3,
            TASKTYPE_ACTIVE = 4,
            TASKTYPE_HOME = 5,

            /// <summary>
            /// Mark and state members share numbers; for example, TASKTYPE_MAIN and
            /// TASK_STATE_CURRENT are both 1. A value cast to this enum therefore cannot tell which
            /// group it came from, so compare it only against the group you expect.
            /// </summary>
            TASK_STATE_ACCEPT = 0,
            TASK_STATE_CURRENT = 1,
            TASK_STATE_FINISH = 2,
            TASK_STATE_DELIVER = 3,
            TASK_STATE_FAIL = QuestState.Failured,
            TASK_STATE_CANCEL = QuestState.GiveUped,
        }

        /// <summary>
        /// Created in LoadResObjOk and cleared in Close, so it is null before the prefab loads and
        /// after closing. ChuanSong and UpdateTaskDate check it for that reason.
        /// </summary>
        private TaskWindow m_aTaskWindowCom = null;
        /// <summary>
        /// The component attached to the loaded window object; LoadResObjOk also assigns it to tm.
        /// Close sets it back to null.
        /// </summary>
        private TaskWindowData data = null;

        /// <summary>
        /// Creates the manager on first use and calls VInit once on that instance. If
        /// UIManager.taskWindowManager is later set to null, a new instance is built and
        /// initialised on the next call.
        /// </summary>
        public static TaskWindowManager GetInstance()
        {
            if (UIManager.taskWindowManager == null)
            {
                UIManager.taskWindowManager = new TaskWindowManager();
                UIManager.taskWindowManager.VInit();
            }
            return UIManager.taskWindowManager;
        }

        /// <summary>
        /// Sets the window up as a full-screen window at depth 3, loaded together with the DiKuang
        /// frame window. The base class then loads the resource at strWindowName.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            FullScreen = true;
            LoadDiKuangWindow = true;
            strWindowName = "UI/RenwuWindow";
            nUIdepth = 3;
            WindowType = UIWindowType.TASK;
        }
        
        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            // A second open while the window is showing returns before base.Open, so the callback
            // passed in that call is never invoked.
            if (IsOpen == true)
            {
                return;
            }
            base.Open(openCallBack, parameter, info);
        }

        /// <summary>
        /// Calls base.Close directly, so the override's steps do not run here: removing
        /// m_aTaskWindowCom from the window list, calling Clean on it and resetting data. It then
        /// reopens the role info window.
        /// </summary>
        public void Back()
        {
            DiKuangWindowManager.GetInstance().ChangeBtn(true);
            base.Close();
            RoleInfoWindowManager.GetInst().Open();
        }

        private FromWindow m_FormWindow;
        public void Open(FromWindow fwindow, LoadWindowInfo info = null)
        {
            if (CanOpenWindow() == false)
            {
                return;
            }
            // The origin is stored before the IsOpen guard in the other Open overload. A call made
            // while the window is already open still overwrites it, even though nothing else
            // happens.
            m_FormWindow = fwindow;
            Open(null, null,info);
        }

        public override void Close()
        {
            // Unregisters the child window before base.Close runs, then cleans it up and drops it.
            // Dropping data as well means every reopen goes through LoadResObjOk again.
            RemoveWindowFromList(m_aTaskWindowCom);
            base.Close();
            
            if (null != m_aTaskWindowCom)
            {
                m_aTaskWindowCom.Clean();
                m_aTaskWindowCom = null;
            }

            data = null;
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }

        /// <summary>
        /// Runs after the prefab has loaded. If m_aObj is null, all setup is skipped, but
        /// OnOpenCallBack is still called so whoever opened the window is not left waiting.
        /// </summary>
        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<TaskWindowData>(m_aObj);
                tm = data;
                // The item template inside the window data gets its own itemSpriteData connection
                // before the TaskWindow is created.
                UIObject.AddAndCreateConnection<itemSpriteData>(data.itemModel);
                m_aTaskWindowCom = new TaskWindow();
                // Init already fills the list from the current THeroTaskList. This happens before
                // m_iHost is set and before RefreshTaskList is called further down.
                m_aTaskWindowCom.Init(data);
                AddWindowToList(m_aTaskWindowCom);
                m_aTaskWindowCom.m_iHost = this;
                MelroLix.ARpg.Engine.TTools.SetLayer(m_aObj.transform, 19);
                ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.RenWu);
                PlayerGameInfo.GetInst().RefreshTaskList();
                // Replaces whatever handler the shared DiKuang back button had, so pressing back
                // while this window is open goes through TaskBackStep.
                DiKuangWindowManager.GetInstance().backOnClick = TaskBackStep;
            }

            OnOpenCallBack();
        }

        void TaskBackStep()
        {
            // RoleWindow closes with OnClickClose(false) and then reopens role info. MainWindow
            // and any other value close with OnClickClose(true).
            FromWindow frow = m_FormWindow;
            switch (frow)
            {
                case FromWindow.MainWindow:
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(true);
                        break;
                    }
                case FromWindow.RoleWindow:
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(false);
                        RoleInfoWindowManager.GetInst().Open();
                        break;
                    }
                default:
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(true);
                        break;
                    }

            }
        }

        /// <summary>
        /// Forwards a teleport request to the child window; it does nothing until the prefab has
        /// loaded.
        /// </summary>
        public void ChuanSong(GameObject obj)
        {
            if (null != m_aTaskWindowCom)
            {
                m_aTaskWindowCom.OnClickChuanSong(obj);
            }
        }

        public void UpdateTaskDate()
        {
            // Redraws only while the window is open and built. The child window then rebuilds the
            // list only if tab 0 or 1 is selected.
            if (IsOpen == false)
            {
                return;
            }
            if (null != m_aTaskWindowCom)
            {
                m_aTaskWindowCom.UpdateTaskDate();
            }
        }

        /// <summary>
        /// Always returns a new object, never null. An unknown id returns it with default fields. A
        /// finished task targets its first deliver NPC, a receivable task its first accept NPC, and
        /// a running task is handled by action type. Any other state leaves the fields at their
        /// defaults. Example: a running kill task whose entries are 5/5 and 2/10 targets the second
        /// monster.
        /// </summary>
        public SpecificTaskInfo GetSpecificTaksInfo(int taskId)
        {
            SpecificTaskInfo posinfo = new SpecificTaskInfo();
            if (!PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(taskId))
            {
                return posinfo;
            }
            Table_TaskContent _task = PlayerGameInfo.GetInst().THeroTaskList[taskId];
            switch (_task.taskState)
            {

                //完成
                case (sbyte)QuestState.QUEST_FINISH:
                    {
                        // With an empty deliver list, the NPC id, position and map stay at their
                        // defaults, but m_iTaskId is still set.
                        if (_task.deliverNpcList.Count > 0)
                        {
                            posinfo.m_Id = _task.deliverNpcList[0].NpcId;
                            posinfo.m_iPosX = _task.deliverNpcList[0].m_nPosX;
                            posinfo.m_iPosY = _task.deliverNpcList[0].m_nPosY;
                            posinfo.m_iMapId = _task.deliverNpcList[0].sceneId;
                        }
                        else
                        {
                        }
                        posinfo.m_iTaskId = _task.questId;
                        break;
                    }

                //可接取
                case (sbyte)QuestState.QUEST_RECEIVEABLE:
                    {
						if (_task.acceptNpcList.Count > 0)
						{
							posinfo.m_Id = _task.acceptNpcList[0].NpcId;
							posinfo.m_iPosX = _task.acceptNpcList[0].m_nPosX;
							posinfo.m_iPosY = _task.acceptNpcList[0].m_nPosY;
							posinfo.m_iMapId = _task.acceptNpcList[0].sceneId;
						}
						else
						{

						}
						posinfo.m_iTaskId = _task.questId;
                        break;
                    }


                case (sbyte)QuestState.QUEST_DOING:
                    {
                        // Action types not listed below leave every field, including m_iTaskId, at
                        // its default.
                        switch ((sbyte)_task.actionType)
                        {
                            case(sbyte)QuestActionType.ACTION_SHAGUAI:
                                {
                                    SetShaGuaiInfo(posinfo, _task);
                                    break;
                                }
                                //对话
                            case (sbyte)QuestActionType.ACTION_TANHUA:
                                {
                                    SetTanHuaInfo(posinfo, _task);                    
                                    break;
                                }

                            case (sbyte)QuestActionType.ACTION_POST_TASK:
                                {
                                    if (_task.deliverNpcList.Count > 0)
                                    {
                                        posinfo.m_Id = _task.deliverNpcList[0].NpcId;
                                        posinfo.m_iPosX = _task.deliverNpcList[0].m_nPosX;
                                        posinfo.m_iPosY = _task.deliverNpcList[0].m_nPosY;
                                        posinfo.m_iMapId = _task.deliverNpcList[0].sceneId;
                                    }
                                    else
                                    {
                                    }
                                    posinfo.m_iTaskId = _task.questId;
                                    break;
                                }
                            //采集
                            case (sbyte)QuestActionType.ACTION_CAIJI:
                                {
                                    SetCaiJiInfo(posinfo, _task);
                                    break;
                                }
                                //仙值成就任务
                            case (sbyte)QuestActionType.ACTION_ACHIEALL:
                                {
                                    // Does not look at _task; it searches the whole task list for
                                    // the target instead.
                                    SetXianZhiInfo(posinfo);
                                    break;
                                }
                                //探索
                            case (sbyte)QuestActionType.ACTION_ADVENTURE:
                                {
                                    SetTanSuoInfo(posinfo, _task);
                                    break;
                                }

                                //答题
                            case (sbyte)QuestActionType.ACTION_ANSWERQUESTION:
                                {
                                    SetDaTiInfo(posinfo, _task);
                                    break;
                                }
                            case (sbyte)QuestActionType.ACTION_USEITEM:
                                {
                                    SetShouJiInfo(posinfo, _task);
                                    break;
                                }
                        }

                        break;
                    }

            }
            return posinfo;
        }

       
        /// <summary>
        /// Takes the GpsId, position and map from the first navigation entry only. m_iTaskId is not
        /// assigned here, and an empty list leaves info unchanged.
        /// </summary>
        private void SetShouJiInfo(SpecificTaskInfo info, Table_TaskContent _task)
        {

            if (_task.navigationsList.Count > 0)
            {
                info.m_Id = _task.navigationsList[0].GpsId;
                info.m_iPosX = _task.navigationsList[0].m_nPosX;
                info.m_iPosY = _task.navigationsList[0].m_nPosY;
                info.m_iMapId = _task.navigationsList[0].sceneId;
            }
        }

       


        /// <summary>
        /// Goes through every task in THeroTaskList. Each one whose first input condition has
        /// OptType 6 overwrites info, so the last match in dictionary enumeration order wins. A
        /// matching task is expected to have at least one navigation entry, because [0] is read
        /// without a count check.
        /// </summary>
        private void SetXianZhiInfo(SpecificTaskInfo info)
        {
            foreach (var task in PlayerGameInfo.GetInst().THeroTaskList)
            {
                if (task.Value != null && task.Value.mFinishCondition.inputConditionList.Count > 0)
                {
                    if (task.Value.mFinishCondition.inputConditionList[0].OptType == 6)
                    {
                        info.m_iPosX = task.Value.navigationsList[0].m_nPosX;
                        info.m_iPosY = task.Value.navigationsList[0].m_nPosY;
                        info.m_iMapId = task.Value.navigationsList[0].sceneId;
                        info.m_Id = task.Value.navigationsList[0].GpsId;
                        info.m_iTaskId = task.Value.questId;
                    }
                }
            }
        }

        private void SetTanHuaInfo(SpecificTaskInfo info, Table_TaskContent _task)
        {
            // Targets the first dialog whose talkState is 0. If every dialog has another state,
            // info stays at its defaults.
            for (int i = 0; i < _task.mFinishCondition.talkDialogList.Count; i++)
            {
                if (_task.mFinishCondition.talkDialogList[i].talkState == 0)
                {
                    info.m_Id = _task.mFinishCondition.talkDialogList[i].talkNpc.NpcId;
                    info.m_iPosX = _task.mFinishCondition.talkDialogList[i].talkNpc.m_nPosX;
                    info.m_iPosY = _task.mFinishCondition.talkDialogList[i].talkNpc.m_nPosY;
                    info.m_iMapId = _task.mFinishCondition.talkDialogList[i].talkNpc.sceneId;
                    info.m_iTaskId = _task.questId;
                    break;
                }
            }
            
        }

        private void SetShaGuaiInfo(SpecificTaskInfo info, Table_TaskContent _task)
        {
            // Tasks with questMark 7 ignore the kill list and use the first navigation entry. An
            // empty navigation list leaves info untouched, m_iTaskId included.
            if (_task.questMark == (sbyte)7)//军团任务
            {
                if (_task.navigationsList.Count > 0)
                {
                    info.m_Id = _task.navigationsList[0].GpsId;
                    info.m_iMapId = _task.navigationsList[0].sceneId;
                    info.m_iPosX = _task.navigationsList[0].m_nPosX;
                    info.m_iPosY = _task.navigationsList[0].m_nPosY;
                    info.m_iTaskId = _task.questId;
                }
                else
                {
                }
                return;
            }

            // Picks the first monster entry still short of its count. Example: entries 3/3 and 0/5
            // select the second one. If every entry is complete, info is left unchanged.
            for (int i = 0; i < _task.mFinishCondition.killMonsterList.Count; i++)
            {
                if (_task.mFinishCondition.killMonsterList[i].haveKilledNum < _task.mFinishCondition.killMonsterList[i].countNum)
                {
                    info.m_Id = _task.mFinishCondition.killMonsterList[i].m_nModeId;
                    info.m_iPosX = _task.mFinishCondition.killMonsterList[i].m_nPosX;
                    info.m_iPosY = _task.mFinishCondition.killMonsterList[i].m_nPosY;
                    info.m_iMapId = _task.mFinishCondition.killMonsterList[i].scenceId;
                    info.m_iTaskId = _task.questId;
                    break;
                }
            }
        }

        /// <summary>
        /// Picks the first gather entry still short of its count. It also sets flag, which
        /// BeginAutoGoToPosByTaskID passes on to AutoGoToPos.
        /// </summary>
        private void SetCaiJiInfo(SpecificTaskInfo info, Table_TaskContent _task)
        {
            for (int i = 0; i < _task.mFinishCondition.gatherThingsList.Count; i++)
            {
                if (_task.mFinishCondition.gatherThingsList[i].haveNum < _task.mFinishCondition.gatherThingsList[i].countNum)
                {
                    info.m_Id = _task.mFinishCondition.gatherThingsList[i].id;
                    info.m_iPosX = _task.mFinishCondition.gatherThingsList[i].m_nPosX;
                    info.m_iPosY = _task.mFinishCondition.gatherThingsList[i].m_nPosY;
                    info.m_iMapId = _task.mFinishCondition.gatherThingsList[i].scenceId;
                    info.m_iTaskId = _task.questId;
                    info.flag = "FALG_TASK_COLLECT";
                    break;
                }
            }
        }

        private void SetTanSuoInfo(SpecificTaskInfo info, Table_TaskContent _task)
        {
            // There is no break, so the last unsearched place wins. Example: states false, true,
            // false select index 2.
            for (int i = 0; i < _task.mFinishCondition.searchList.Count; i++)
            {
                if (_task.mFinishCondition.searchList[i].state == false)
                {
                    info.m_Id = _task.mFinishCondition.searchList[i].placeID;
                    info.m_iPosX = _task.mFinishCondition.searchList[i].m_nPosX;
                    info.m_iPosY = _task.mFinishCondition.searchList[i].m_nPosY;
                    info.m_iMapId = _task.mFinishCondition.searchList[i].scenceID;
                    info.m_iTaskId = _task.questId;
                }
            }
        }

        /// <summary>
        /// 设置答题任务的目的地
        /// </summary>
        /// <param name="info">任务位置信息</param>
        /// <param name="_task">任务信息</param>
        private void SetDaTiInfo(SpecificTaskInfo info, Table_TaskContent _task)
        {
            // Even for a running task, the target is the first accept NPC. acceptNpcList must not
            // be empty, because [0] is read without a count check.
            info.m_Id = _task.acceptNpcList[0].NpcId;
            info.m_iPosX = _task.acceptNpcList[0].m_nPosX;
            info.m_iPosY = _task.acceptNpcList[0].m_nPosY;
            info.m_iMapId = _task.acceptNpcList[0].sceneId;
            info.m_iTaskId = _task.questId;
        }
    }
}
