/*
 * Decodes the server's task messages into command objects and, for some of them, updates game
 * windows directly. Each id in RegistMsg has a Recevie method of the same number below. That
 * method reads its fields from this reader in a fixed order through ReadInt, ReadByte and similar
 * calls, fills one of the Command_ classes at the bottom, and passes it to RegisterCommand. The
 * task list and task progress handlers share one record layout: a quest id, a state, an action
 * type, then a payload shaped by the action type and, for boss kills, by the countType taken from
 * the task table. Reads are sequential, so a payload layout can change only in step with what the
 * sender writes, or every later field in the message is misread.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// 任务响应
    /// </summary>
    public class NetTaskBack : TNetBack
    {
        public NetTaskBack()
        {
        }

        /// <summary>
        /// 注册接收的消息(强制调用)
        /// </summary>
        /// <returns></returns>
        public override int[] RegistMsg()
        {
            // Each id here matches a Recevie method with the same number in this class.
            int[] regCmd = { 65006, 65012, 65005, 65010, 65004, 65018, 51000 };
            return regCmd;
        }

        /// <summary>
        /// 65006    任务获取任务列表
        /// </summary>
        public void Recevie65006()
        {
            // One command holds every task in the message, keyed by quest id.
            Command_GetHeroTaskListBack commandSys = new Command_GetHeroTaskListBack();
            commandSys.cmd = 65006;

            // Count of task records; each record is an int id, an sbyte state and a byte action
            // type, and may be followed by a progress payload that the switch below decodes.
            int taskNum = this.ReadInt();
            for (int i = 0; i < taskNum; i++)
            {
                int taskId = this.ReadInt();
                Table_TaskContent taskContent = new Table_TaskContent();
                taskContent.questId = taskId;
                taskContent.taskState = this.ReadSbyte();
                taskContent.actionType = this.ReadByte();
                // Stays true while every progress count read so far is zero; the kill, gather and
                // drop branches use it to replace lastModelId with -1 when nothing has been
                // counted yet.
                bool flag = true;

                //如果任务已经完成则不考虑
                if (taskContent.taskState != 0)
                {
                    // This switch is reached only for a nonzero state; for state 0 nothing more is
                    // read, so the next int read is the following record's id.
                    switch ((int)taskContent.actionType)
                    {
                        case (int)TaskExecType.EXECTYPE_KILL_BOSS:
                            {
                                // countType comes from the static task table, not from the
                                // message, and picks which payload layout follows; with no table
                                // entry it keeps the value a new Table_TaskContent starts with.
                                Table_TaskContent taskInfo = TableManager.GetTaskContent(taskContent.questId);
                                if (taskInfo != null)
                                {
                                    taskContent.mFinishCondition.countType = taskInfo.mFinishCondition.countType;
                                }

                                // Any countType other than 0 or 1 reads no payload for this task.
                                if (taskContent.mFinishCondition.countType == 0)
                                {
                                    // Per-monster layout: a count, then each monster's model id
                                    // and kill count, then one lastModelId.
                                    int monsterNum = this.ReadInt();
                                    for (int j = 0; j < monsterNum; j++)
                                    {
                                        KillMonsterInfo monsterInfo = new KillMonsterInfo();
                                        monsterInfo.m_nModeId = this.ReadInt();
                                        monsterInfo.haveKilledNum = this.ReadInt();
                                        taskContent.mFinishCondition.killMonsterList.Add(monsterInfo);
                                        if (flag && monsterInfo.haveKilledNum != 0)
                                        {
                                            flag = false;
                                        }
                                    }
                                    taskContent.lastModelId = this.ReadInt();
                                    // Example: kill counts 0 and 0 leave flag true, so lastModelId
                                    // becomes -1 whatever was read; counts 0 and 3 keep the id
                                    // read.
                                    if (flag)
                                    {
                                        taskContent.lastModelId = -1;
                                    }
                                }
                                else if (taskContent.mFinishCondition.countType == 1)
                                {
                                    // Aggregate layout: one kill total, then lastModelId, stored
                                    // as a single list entry whose m_nModeId is never assigned;
                                    // clearing first leaves exactly that one entry.
                                    taskContent.mFinishCondition.killMonsterList.Clear();
                                    KillMonsterInfo monsterInfo = new KillMonsterInfo();
                                    monsterInfo.haveKilledNum = this.ReadInt();
                                    taskContent.lastModelId = this.ReadInt();
                                    taskContent.mFinishCondition.killMonsterList.Add(monsterInfo);
                                    // A total of zero marks lastModelId as -1, matching the
                                    // per-monster rule.
                                    if (monsterInfo.haveKilledNum == 0)
                                    {
                                        taskContent.lastModelId = -1;
                                    }
                                }
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_GATHER:
                            {
                                // Same shape as the per-monster kill payload: a count, id and
                                // count pairs, then lastModelId, which becomes -1 when every count
                                // is zero.
                                int gatherNum = this.ReadInt();
                                for (int j = 0; j < gatherNum; ++j)
                                {
                                    GatherInfo gatherInfo = new GatherInfo();
                                    gatherInfo.id = this.ReadInt();
                                    gatherInfo.haveNum = this.ReadInt();
                                    taskContent.mFinishCondition.gatherThingsList.Add(gatherInfo);
                                    if (flag && gatherInfo.haveNum != 0)
                                    {
                                        flag = false;
                                    }
                                }
                                taskContent.lastModelId = this.ReadInt();
                                if (flag)
                                {
                                    taskContent.lastModelId = -1;
                                }
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_COLLECT:
                            {
                                // Item id and held count pairs only; no lastModelId follows and
                                // flag is not consulted.
                                int collectNum = this.ReadInt();
                                for (int j = 0; j < collectNum; j++)
                                {
                                    CollectInfo collectInfo = new CollectInfo();
                                    collectInfo.itemId = this.ReadInt();
                                    collectInfo.haveNum = this.ReadInt();
                                    taskContent.mFinishCondition.collectList.Add(collectInfo);
                                }
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_KILL_MOB:
                            {
                                //任务杀怪，记录1个
                                int KillMonsterNum = this.ReadInt();
                                // Pairs here are stored as drop entries of item id and held count
                                // and are followed by lastModelId, with the same all-zero rule as
                                // the gather case.
                                for (int j = 0; j < KillMonsterNum; j++)
                                {
                                    DropInfo dropInfo = new DropInfo();
                                    dropInfo.itemId = this.ReadInt();
                                    dropInfo.haveNum = this.ReadInt();
                                    taskContent.mFinishCondition.dropList.Add(dropInfo);
                                    if (flag && dropInfo.haveNum != 0)
                                    {
                                        flag = false;
                                    }
                                }
                                taskContent.lastModelId = this.ReadInt();
                                if (flag)
                                {
                                    taskContent.lastModelId = -1;
                                }
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_TALK://对白
                            {
                                // Each entry is only an NPC id; talkState is set to 1 locally for
                                // every NPC listed.
                                int talkNumTotal = this.ReadInt();
                                for (int j = 0; j < talkNumTotal; j++)
                                {
                                    TaskTalkInfo talkInfo = new TaskTalkInfo();
                                    talkInfo.talkNpc.NpcId = this.ReadInt();
                                    talkInfo.talkState = 1;
                                    taskContent.mFinishCondition.talkDialogList.Add(talkInfo);
                                }
                            }
                            break;
                        // Goto, letter and escort tasks read no payload here.
                        case (int)TaskExecType.EXECTYPE_GOTO:
                            {
                              
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_SEARCH:
                            {
                                // Place ids are single bytes, unlike the int ids of the other
                                // payloads; every listed place is marked true.
                                int searchTotal = this.ReadInt();
                                for (int j = 0; j < searchTotal; j++)
                                {
                                    SearchInfo info = new SearchInfo();
                                    info.placeID = this.ReadByte();
                                    info.state = true;
                                    taskContent.mFinishCondition.searchList.Add(info);
                                }
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_LETTER:
                            {
                               
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_ESCORT:
                            {
                               
                            }
                            break;
                        case (int)TaskExecType.EXECTYPE_ANSWER:
                            {
                                // Question ids are also single bytes, each marked true.
                                int questionTotal = this.ReadInt();
                                for (int j = 0; j < questionTotal; j++)
                                {
                                    QuestionInfo info = new QuestionInfo();
                                    info.questionId = this.ReadByte();
                                    info.state = true;
                                    taskContent.mFinishCondition.questionList.Add(info);
                                }
                            }
                            break;
                        // An action type not listed here reads nothing further for this record.
                        default: break;
                    }
                }
                // Dictionary.Add throws if the same quest id appears twice in one message.
                commandSys.heroTaskList.Add(taskContent.questId, taskContent);
            }
            //将当前任务的角色信息以Command的形式存储起来
            this.RegisterCommand(commandSys);
        }

        /// <summary>
        /// 65012    任务奖励发送
        /// </summary>
        public void Recevie65012()
        {
            // Carries one task's new state and progress, decoded like a task-list record except
            // that the payload is read whatever the state is.
            Command_TaskProgressBack commandSys = new Command_TaskProgressBack();
            commandSys.cmd = 65012;
            commandSys.theTask.questId = this.ReadInt();
            commandSys.theTask.taskState = this.ReadSbyte();
            commandSys.theTask.actionType = this.ReadByte();
            // One hard-coded quest reaching the Finished state sets the map window's
            // backToTownBtnFlag and opens the minimap-button guide on the main window's small map
            // plane.
            if(commandSys.theTask.questId==11003  && commandSys.theTask.taskState==(int)TaskState.Finished)
            {
                MapWindowManager.GetInstance().backToTownBtnFlag = true;
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Map_MiniMapBtn, MainWindowManager.GetInstance().GetWindowData().smallMapPlane.gameObject, MapWindowTools.OnClickOpenSmalSlgMap);
            }

            bool flag = true;

            switch ((int)commandSys.theTask.actionType)
            {
                case (int)TaskExecType.EXECTYPE_KILL_BOSS:
                    {
                        Table_TaskContent taskInfo = TableManager.GetTaskContent(commandSys.theTask.questId);
                        if (taskInfo != null)
                        {
                            commandSys.theTask.mFinishCondition.countType = taskInfo.mFinishCondition.countType;
                        }

                        if (commandSys.theTask.mFinishCondition.countType == 0)
                        {
                            int monsterNum = this.ReadInt();
                            for (int j = 0; j < monsterNum; j++)
                            {
                                KillMonsterInfo monsterInfo = new KillMonsterInfo();
                                monsterInfo.m_nModeId = this.ReadInt();
                                monsterInfo.haveKilledNum = this.ReadInt();
                                commandSys.theTask.mFinishCondition.killMonsterList.Add(monsterInfo);
                                if (flag && monsterInfo.haveKilledNum != 0)
                                {
                                    flag = false;
                                }
                            }
                            commandSys.theTask.lastModelId = this.ReadInt();
                            // Unlike the task list, a nonzero lastModelId must also match a listed
                            // monster id to be kept. Example: ids 101 and 102 with counts 0 and 2
                            // keep lastModelId 102 but turn 105 into -1, and a lastModelId of 0
                            // stays 0. With both counts 0 it becomes -1 regardless.
                            if (!flag && commandSys.theTask.lastModelId != 0)
                            {
                                flag = true;
                                for (int j = 0; j < monsterNum; j++)
                                {
                                    if (commandSys.theTask.lastModelId == commandSys.theTask.mFinishCondition.killMonsterList[j].m_nModeId)
                                    {
                                        flag = false;
                                        break;
                                    }
                                }
                            }
                            if (flag)
                            {
                                commandSys.theTask.lastModelId = -1;
                            }
                        }
                        else if (commandSys.theTask.mFinishCondition.countType == 1)
                        {
                            // Clearing first leaves exactly one aggregate entry in the list.
                            commandSys.theTask.mFinishCondition.killMonsterList.Clear();
                            KillMonsterInfo monsterInfo = new KillMonsterInfo();
                            monsterInfo.haveKilledNum = this.ReadInt();
                            commandSys.theTask.lastModelId = this.ReadInt();
                            commandSys.theTask.mFinishCondition.killMonsterList.Add(monsterInfo);
                            if (monsterInfo.haveKilledNum == 0)
                            {
                                commandSys.theTask.lastModelId = -1;
                            }
                        }
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_GATHER:
                    {
                        int gatherNum = this.ReadInt();
                        for (int j = 0; j < gatherNum; j++)
                        {
                            GatherInfo gatherInfo = new GatherInfo();
                            gatherInfo.id = this.ReadInt();
                            gatherInfo.haveNum = this.ReadInt();
                            commandSys.theTask.mFinishCondition.gatherThingsList.Add(gatherInfo);
                            if (flag && gatherInfo.haveNum != 0)
                            {
                                flag = false;
                            }
                        }
                        commandSys.theTask.lastModelId = this.ReadInt();
                        // A nonzero lastModelId survives only if it equals one of the gather ids
                        // just read; otherwise, or when all counts are zero, it becomes -1.
                        if (!flag && commandSys.theTask.lastModelId != 0)
                        {
                            flag = true;
                            for (int j = 0; j < gatherNum; j++)
                            {
                                if (commandSys.theTask.lastModelId == commandSys.theTask.mFinishCondition.gatherThingsList[j].id)
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                        if (flag)
                        {
                            commandSys.theTask.lastModelId = -1;
                        }
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_COLLECT:
                    {
                        int collectNum = this.ReadInt();
                        for (int j = 0; j < collectNum; j++)
                        {
                            CollectInfo collectInfo = new CollectInfo();
                            collectInfo.itemId = this.ReadInt();
                            collectInfo.haveNum = this.ReadInt();
                            commandSys.theTask.mFinishCondition.collectList.Add(collectInfo);
                        }
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_KILL_MOB:
                    {
                        flag = true;
                        //任务杀怪
                        int KillMonsterNum = this.ReadInt();
                        for (int j = 0; j < KillMonsterNum; j++)
                        {
                            DropInfo dropInfo = new DropInfo();
                            dropInfo.itemId = this.ReadInt();
                            dropInfo.haveNum = this.ReadInt();

                            commandSys.theTask.mFinishCondition.dropList.Add(dropInfo);
                            if (flag && dropInfo.haveNum != 0)
                            {
                                flag = false;
                            }
                        }
                        commandSys.theTask.lastModelId = this.ReadInt();
                        // A nonzero lastModelId is kept only if it matches an item id in the drop
                        // list, checked over the KillMonsterNum entries just added.
                        if (!flag && commandSys.theTask.lastModelId != 0)
                        {
                            flag = true;
                            for (int j = 0; j < KillMonsterNum; j++)
                            {
                                if (commandSys.theTask.lastModelId == commandSys.theTask.mFinishCondition.dropList[j].itemId)
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                        if (flag)
                        {
                            commandSys.theTask.lastModelId = -1;
                        }
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_TALK://对白
                    {
                        int talkNumTotal = this.ReadInt();
                        for (int j = 0; j < talkNumTotal; j++)
                        {
                            TaskTalkInfo talkInfo = new TaskTalkInfo();
                            talkInfo.talkNpc.NpcId = this.ReadInt();
                            talkInfo.talkState = 1;
                            commandSys.theTask.mFinishCondition.talkDialogList.Add(talkInfo);
                        }
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_GOTO:
                    {
                      
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_SEARCH:
                    {
                        int searchTotal = this.ReadInt();
                        for (int j = 0; j < searchTotal; j++)
                        {
                            SearchInfo info = new SearchInfo();
                            info.placeID = this.ReadByte();
                            info.state = true;
                            commandSys.theTask.mFinishCondition.searchList.Add(info);
                        }
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_LETTER:
                    {
                        
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_ESCORT:
                    {
                        
                    }
                    break;
                case (int)TaskExecType.EXECTYPE_ANSWER:
                    {
                        int questionTotal = this.ReadInt();
                        for (int j = 0; j < questionTotal; j++)
                        {
                            QuestionInfo info = new QuestionInfo();
                            info.questionId = this.ReadByte();
                            info.state = true;
                            commandSys.theTask.mFinishCondition.questionList.Add(info);
                        }
                    }
                    break;
                default: break;
            }
            // Registered only after the whole payload has been read, so the command carries the
            // complete progress lists.
            this.RegisterCommand(commandSys);
        }

        /// <summary>
        /// 65005    任务受理
        /// </summary>
        public void Recevie65005()
        {
            Command_TaskActionBack commandSys = new Command_TaskActionBack();
            commandSys.cmd = 65005;
            // Fields arrive as action byte, task id, result byte and error message id; resultNum 1
            // is the only value the checks below treat as success.
            commandSys.action = this.ReadByte();
            commandSys.taskId = this.ReadInt();
            commandSys.resultNum = this.ReadByte();
            commandSys.errorMsgId = this.ReadInt();

            // The command is registered before any of the window updates below run.
            this.RegisterCommand(commandSys);

            // On a successful main-line accept, the accepted id is removed from the player's task
            // list and the small task panel is redrawn from the remaining main-line task; if there
            // is none, the panel is not touched.
            if (commandSys.action == (byte)TaskAction.ACTION_ACCEPT_MAIN_TASK && commandSys.resultNum == 1)
            {
                PlayerGameInfo.GetInst().THeroTaskList.Remove(commandSys.taskId);
                Table_TaskContent curTask = PlayerGameInfo.GetInst().GetMainLineTask();
                if (curTask != null)
                {
                    MainWindowManager.GetInstance().ProcessSmallTaskPanel(curTask);
                }
            }

            // JiaZu window reactions apply only while it is open: a successful accept continues
            // the task there, and a give-up resets that task's cancel UI whatever the result.
            if (JiaZuWindowManager.GetInstance().IsOpen)
            {
                switch (commandSys.action)
                {
                    case (int)TaskAction.ACTION_ACCEPT:
                        {
                            if (commandSys.resultNum == 1)
                            {
                                JiaZuWindowManager.GetInstance().GoOnTask(commandSys.taskId, commandSys.resultNum);
                            }
                        }
                        break;
                    case (int)TaskAction.ACTION_ACCEPT_MAIN_TASK:
                        {

                        }
                        break;
                    case (int)TaskAction.ACTION_GIVEUP:
                        {
                            JiaZuWindowManager.GetInstance().InitCancelTaskUI(commandSys.taskId);
                        }
                        break;
                    default:
                        {

                        }
                        break;
                }
            }
            // For one hard-coded task id, an accept stores 0 under the OpenYiHuoGuide preference
            // regardless of resultNum.
            if (commandSys.taskId == 10150 && commandSys.action == (byte)TaskAction.ACTION_ACCEPT)
            {
                PlayerPrefs.SetInt("OpenYiHuoGuide", 0);
            }
        }

        /// <summary>
        /// 65010    新任务能领取通知
        /// </summary>
        public void Recevie65010()
        {
            Command_TaskAddAbleBack commandSys = new Command_TaskAddAbleBack();
            commandSys.cmd = 65010;
            // taskId is overwritten on each pass, so afterwards it holds the last id read while
            // heroAddTaskIDList holds all of them in order; a count of 0 leaves both at their
            // defaults.
            int num = this.ReadInt();
            for (int i = 0; i < num; ++i)
            {
                commandSys.taskId = this.ReadInt();
                commandSys.heroAddTaskIDList.Add(commandSys.taskId);
            }
            this.RegisterCommand(commandSys);
        }

        /// <summary>
        /// 65004    移除新任务
        /// </summary>
        public void Recevie65004()
        {
            Command_TaskDeleteAbleBack commandSys = new Command_TaskDeleteAbleBack();
            commandSys.cmd = 65004;
            // Count-prefixed list of task ids, kept in arrival order with duplicates retained.
            int num = this.ReadInt();
            for (int i = 0; i < num; ++i)
            {
                int taskId = this.ReadInt();
                commandSys.heroDeleteTaskIDList.Add(taskId);
            }
            this.RegisterCommand(commandSys);
        }

        /// <summary>
        /// 65018    玩家放置采集物
        /// </summary>
        public void Recevie65018()
        {
            Command_TaskGatherPutOut commandSys = new Command_TaskGatherPutOut();
            commandSys.cmd = 65018;
            commandSys.itemId = this.ReadInt();
            commandSys.playerId = this.ReadInt();
            commandSys.resultNum = this.ReadByte();
            this.RegisterCommand(commandSys);
        }

        /// <summary>
        /// 51000 服务器通知启动自动任务
        /// </summary>
        public void Recevie51000()
        {
            // Only the byte 1 counts as enabling, and that branch does nothing; any other value, 0
            // included, turns auto-fight off and closes the photo task window. No command is
            // registered for this message.
            bool isAutoTask = this.ReadByte()==1 ? true : false;
            if (isAutoTask)
            {
            }
            else
            {
                AutoFightManager.Instance.IsAutoFight = false;
                PhotoTaskWindowManager.GetInstance().ClosePhotoWindow();
            }
        }
    }

    #region//接收内容结构
    /// <summary>
    /// 任务获取任务列表
    /// </summary>
    public class Command_GetHeroTaskListBack : CommandSys
    {
        /// <summary>
        /// Keyed by quest id, which is also stored in each value's questId.
        /// </summary>
        public Dictionary<int, Table_TaskContent> heroTaskList = new Dictionary<int, Table_TaskContent>();
    }

    /// <summary>
    /// 任务奖励发送
    /// </summary>
    public class Command_TaskProgressBack : CommandSys
    {
        /// <summary>
        /// A fresh task object per command, filled in place by Recevie65012.
        /// </summary>
        public Table_TaskContent theTask = new Table_TaskContent();
    }

    /// <summary>
    /// 任务受理/提交
    /// </summary>
    public class Command_TaskActionBack : CommandSys
    {
        /// <summary>
        /// action is compared against TaskAction values, and resultNum 1 means success to the
        /// handler above.
        /// </summary>
        public byte action;
        public int taskId;
        public byte resultNum;
        public int errorMsgId;
    }

    /// <summary>
    /// 新任务能领取通知
    /// </summary>
    public class Command_TaskAddAbleBack : CommandSys
    {
        /// <summary>
        /// Holds only the last id read; the full set is in heroAddTaskIDList.
        /// </summary>
        public int taskId;
        public List<int> heroAddTaskIDList = new List<int>();
    }

    /// <summary>
    /// 移除新任务
    /// </summary>
    public class Command_TaskDeleteAbleBack : CommandSys
    {
        public List<int> heroDeleteTaskIDList = new List<int>();
    }

    /// <summary>
    /// 任务玩家放置采集物
    /// </summary>
    public class Command_TaskGatherPutOut : CommandSys
    {
        public int itemId;
        public int playerId;
        public byte resultNum;
    }

    #endregion
}
