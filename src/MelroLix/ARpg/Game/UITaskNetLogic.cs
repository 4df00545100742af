/*
 * Turns the server's task messages into the player's local task list, and turns task requests
 * raised elsewhere in the game into outgoing network messages. VHandleMessage sends each incoming
 * message to a Recive* method by its command code. Those methods rebuild or change the task
 * dictionary held by PlayerGameInfo, refresh NPC quest marks and task windows, and queue a
 * TaskDataOk or TaskDataUpdate command for other listeners. After a progress update, GetCanAuto
 * decides from quest type and id whether the player pawn should walk on by itself. If so, the
 * Task* helpers choose a target from the finish conditions and call AutoGoToPos. The auto flag,
 * the modelId dictionary and two delayed photo callbacks are instance state shared between these
 * steps.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using ZLib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One instance serves as both sides of the task flow. Incoming CommandSys messages are handled
    /// in VHandleMessage, and outgoing requests are built by the listener methods registered in
    /// VAddListenerToICommandManagerPtr.
    /// </summary>
    public class UITaskNetLogic : TLogicBase
    {
        /// <summary>
        /// Written by GetCanAuto at the start of each progress update and read right after it in
        /// ReciveTaskProgress. It carries no meaning between messages, because every call resets it
        /// to false first.
        /// </summary>
        private bool auto = false;//是否需要自动跑
        /// <summary>
        /// Holds the 1-second delayed re-entry for a photo task that is still in progress. It is
        /// kept in a field so that the completion callback can cancel it through
        /// Tick.RemoveCallback.
        /// </summary>
        System.Action delayUnCompletePhotoTask;
        /// <summary>
        /// Holds the 2-second delayed re-entry for a completed photo task. The callback clears both
        /// fields to null once it has run.
        /// </summary>
        System.Action delayCompletePhotoTask;

        //已经找过的怪物model id;
        Dictionary<int, int> modelId = new Dictionary<int, int>();
        /// <summary>
        /// Nothing is set up here. Registration happens in VInit, so the instance handles nothing
        /// until VInit is called.
        /// </summary>
        public UITaskNetLogic()
        {
        }

        /// <summary>
        /// Runs the base setup first, then registers command factories, then attaches listeners.
        /// VRelease undoes the last two steps in the same order.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            this.VRegisterCommand();
            this.VAddListenerToICommandManagerPtr();
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            // After this registration, TEngineFactory.CreateCommand returns new TaskLogicCommand
            // and TaskUpdateCommand objects for these two types. ReciveTaskData and the update
            // paths rely on that when they cast the result.
            TEngineFactory.RegisterCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_TaskDataOk, delegate() { return new TaskLogicCommand(); });
            TEngineFactory.RegisterCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_TaskDataUpdate, delegate() { return new TaskUpdateCommand(); });
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();

            //cmd合成
            CommandManager.GetIns().VAddListener(this.TaskGiveUpResp, (int)CommandType.eCmdType_TaskGiveUp);
            // Each listener turns one command from the game side into one network request. The
            // same five method and type pairs must be passed to VRemoveListener on release, or the
            // singleton CommandManager keeps references to this instance.
            CommandManager.GetIns().VAddListener(this.TaskDeliverResp, (int)CommandType.eCmdType_TaskDeliver);
            CommandManager.GetIns().VAddListener(this.AcceptQuestResp, (int)CommandType.eCmdType_TaskAccept);
            CommandManager.GetIns().VAddListener(this.NpcDialogueQuestResp, (int)CommandType.eCmdType_TaskDialogue);
            CommandManager.GetIns().VAddListener(this.TaskGatherUp, (int)CommandType.eCmdType_TaskGather);
        }

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();

            // Mirrors the five registrations in VAddListenerToICommandManagerPtr pair by pair. A
            // listener added there without a matching line here would still be called after
            // release.
            CommandManager.GetIns().VRemoveListener(this.TaskGiveUpResp, (int)CommandType.eCmdType_TaskGiveUp);
            CommandManager.GetIns().VRemoveListener(this.TaskDeliverResp, (int)CommandType.eCmdType_TaskDeliver);
            CommandManager.GetIns().VRemoveListener(this.AcceptQuestResp, (int)CommandType.eCmdType_TaskAccept);
            CommandManager.GetIns().VRemoveListener(this.NpcDialogueQuestResp, (int)CommandType.eCmdType_TaskDialogue);
            CommandManager.GetIns().VRemoveListener(this.TaskGatherUp, (int)CommandType.eCmdType_TaskGather);
        }

        /// <summary>
        /// Runs the base release first, then removes the command registration and the listeners.
        /// </summary>
        public override void VRelease()
        {
            base.VRelease();
            this.VRemoveCommandRegister();
            this.VRemoveListenerToICommandManagerPtr();
        }

        /// <summary>
        /// Dispatches on iMsg.cmd and ignores unknown codes. Every path returns false, whatever the
        /// message was.
        /// </summary>
        public override bool VHandleMessage(CommandSys iMsg)
        {
            switch (iMsg.cmd)
            {
                case (int)ENetLogicCommand.Task_GetTaskDataList_Resp:
                    // A full task list arrives, for example on login. It replaces the local list.
                    ReciveTaskData(iMsg);
                    break;
                case (int)ENetLogicCommand.Task_UpdateTaskProgress:
                    // A single task's progress changed. This can lead to cutscenes, delayed photo
                    // handling or auto-walking.
                    ReciveTaskProgress(iMsg);
                    break;
                //状态改变
                case (int)ENetLogicCommand.Task_Action:
                    // The server's answer to an accept, submit or give-up action, with a success
                    // code.
                    ReciveTaskAction(iMsg);
                    break;
                case (int)ENetLogicCommand.Task_Addable:
                    // New tasks became available. They are forced into the list as not started.
                    ReciveAddAbleTask(iMsg);
                    break;
                case (int)ENetLogicCommand.Task_Deleteable:
                    // Tasks are no longer available. They are removed only while they are still
                    // unstarted.
                    ReciveDelAbleTask(iMsg);
                    break;
                case (int)ENetLogicCommand.Task_GatherStuffPutOut:
                    // Start, finish or interrupt of a gather action, for this player or for
                    // another player.
                    ReciveGaterPutOut(iMsg);
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// 任务列表刷新/载入
        /// </summary>
        /// <param name="iMsg"></param>
        private void ReciveTaskData(CommandSys iMsg)
        {
            // The incoming list is authoritative, so the local dictionary is emptied before the
            // rebuild. Tasks the server no longer sends disappear this way.
            PlayerGameInfo.GetInst().ClearTask();
            Command_GetHeroTaskListBack cmdOK = (Command_GetHeroTaskListBack)iMsg;
            // Copies the values into a list so the loop can use an index. The keys of the incoming
            // dictionary are not used.
            List<Table_TaskContent> taskList = new List<Table_TaskContent>(cmdOK.heroTaskList.Values);
            for (int i = 0; i < taskList.Count; i++)//刷选任务
            {
                // Static task data comes from the table by questId. Ids with no table entry are
                // skipped without any message.
                Table_TaskContent task = TableManager.GetTaskContent(taskList[i].questId);
                if (task != null)
                {
                    Table_TaskContent curTask = new Table_TaskContent();
                    curTask = task;

                    // Only state and action type are taken from the server entry. Everything else
                    // comes from the table row.
                    curTask.taskState = taskList[i].taskState;
                    curTask.actionType = taskList[i].actionType;

                    //需要更新任务进度
                    if (curTask.taskState != 0)
                    {
                        // A state of 0 skips the progress merge, so unstarted tasks keep their
                        // table values.
                        curTask.UpDataTaskInfo(taskList[i]);
                    }

                    // AddTask is keyed by questId. If the incoming list held the same questId
                    // twice, only PlayerGameInfo's handling decides the result.
                    PlayerGameInfo.GetInst().AddTask(curTask.questId, curTask);
                }
                else
                {
                }
            }
            // These refreshes run once after the whole list is built, not once per task. NPC
            // marks, listeners of TaskDataOk, the task window and the tracker therefore all see
            // the complete list.
            ActorsManager.Instance.UpdateQuestNpcState();
            TaskLogicCommand task_cmd = (TaskLogicCommand)TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_TaskDataOk);
            // Queued rather than run directly, so listeners handle TaskDataOk later, when
            // CommandManager processes its queue.
            CommandManager.GetIns().VQueueCommand(task_cmd);

            TaskWindowManager.GetInstance().UpdateTaskDate();

            MainWindowManager.GetInstance().InitTaskTrackView(true);

        }

        /// <summary>
        /// Walks the player pawn toward the NPC, to the tile one step off the NPC's position on
        /// both axes. For example, an NPC at (40, 12) gives a target of (41, 13). It does nothing
        /// when there is no player pawn or no NPC.
        /// </summary>
        public void AskNpc(NpcInfo npc, int questId)
        {
            if (ActorsManager.Instance.SelfPawn == null ||npc==null)
            {
                return;
            }
            ActorsManager.Instance.SelfPawn.AutoGoToPos(npc.NpcId, npc.m_nPosX + 1, npc.m_nPosY + 1, npc.sceneId,questId, string.Empty);
        }

        /// <summary>
        /// 任务接受、提交
        /// </summary>
        /// <param name="iMsg"></param>
        private void ReciveTaskAction(CommandSys iMsg)
        {
            // The message carries the action code, the task id and a result number.
            Command_TaskActionBack cmdTask = (Command_TaskActionBack)iMsg;
            bool ok = false;
            // Only a result number of 1 counts as success. Every other value is treated as
            // failure.
            ok = cmdTask.resultNum == 1 ? true : false;
            //特效
            PlayerEffect(cmdTask.action, ok);
			
            // The local list changes only on success and only when a player pawn exists. The NPC
            // marks, the overhead text, the layer check and the update command further down run on
            // failure too.
            if (ok &&ActorsManager.Instance.SelfPawn!=null)
	        {
                //任务面板关闭
                if (DiaNpcWindowManager.GetInstance().IsOpen)
                {
                    // The NPC dialogue window is closed on any successful action before the list
                    // is changed.
                    DiaNpcWindowManager.GetInstance().Close();
                }
                // A task with questMark 5 that is not in the list yet is added here from the
                // table. Without this, the branches below would not find it.
                if (!PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(cmdTask.taskId))
                {
                    Table_TaskContent taskCon = TableManager.GetTaskContent(cmdTask.taskId);
                    if (taskCon != null
                            && taskCon.questMark == 5)
                    {
                        PlayerGameInfo.GetInst().AddTask(cmdTask.taskId, taskCon);
                    }
                }
                //完成任务列表已存在
                if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(cmdTask.taskId))
                {
                    // The effect code calls this action an accept. The task moves to the
                    // in-progress state.
                    if (cmdTask.action == PlayerGameInfo.Task_Exit)
                    {
                        PlayerGameInfo.GetInst().THeroTaskList[cmdTask.taskId].taskState = PlayerGameInfo.Task_InPro;
                        //接取任务
                        //收集的npc状态改变
                        ActorList<Actor> collectPawnA = ActorsManager.Instance.GetActorsByType((int)PawnType.CollectPawn);
                        if (collectPawnA != null)
                        {
                            for (int i = 0; i < collectPawnA.Count; i++)
                            {
                                (collectPawnA[i] as CollectPawn).AddCaiJiEffect();
                            }
                        }

                    }
                    else if (cmdTask.action == PlayerGameInfo.Task_Complete)
                    {
                        // The entry is read before removal, so its questMark and actionType are
                        // still available.
                        Table_TaskContent task = PlayerGameInfo.GetInst().THeroTaskList[cmdTask.taskId];
                        //清除探索任务
                        if (task.questMark == 5 && task.actionType == PlayerGameInfo.TASK_ACTION_TYPE_SEARCH_NPC)
                        {
                            //移除探索任务特效
                            ActorsManager.Instance.DestoryTanSuoFadeEff();
                            // Both search-task effects are removed only for questMark 5 tasks
                            // whose action type is search-NPC.
                            ActorsManager.Instance.DestoryTanSuoEff();
                        }
                        //删除完成任务
                        PlayerGameInfo.GetInst().THeroTaskList.Remove(cmdTask.taskId);
                        if (ok)
                        {
                            // Clears the pawn's submit flag after a successful completion.
                            ActorsManager.Instance.SelfPawn.m_nSubmitTask = false;
                        }
                    }
                    else if (cmdTask.action == PlayerGameInfo.Task_Give_Up)
                    {

                        // The task data is cleared before the entry is removed from the
                        // dictionary.
                        PlayerGameInfo.GetInst().THeroTaskList[cmdTask.taskId].ClearTaskInfo();
                        PlayerGameInfo.GetInst().THeroTaskList.Remove(cmdTask.taskId);
                    }
                    else
                    { }
                }
            }
            else
	        {
		    }
            
            // Runs on success and failure alike, so NPC marks follow whatever state the list now
            // has.
            ActorsManager.Instance.UpdateQuestNpcState();

            //提交任务，头顶接取or完成任务
            if (ActorsManager.Instance.SelfPawn != null)
            {
                // Shows the accept or complete text above the pawn. The success flag is passed so
                // the pawn can tell the two outcomes apart.
                ActorsManager.Instance.SelfPawn.ShowTextEffect(cmdTask.action, ok);
            }

            // For action 2, the NPC dialogue window is reopened after the action.
            if (cmdTask.action == 2 && ActorsManager.Instance.SelfPawn != null)//提交任务
            {
                ActorsManager.Instance.SelfPawn.ShowNpcDialogueWindow(true, true);
            }
            //处理血量显示
            ActorsManager.Instance.CheckAndSetLayer();

            //往下一个任务走的逻辑
            bool needAutoGo = false;

            // Auto-walking is considered only for action 1 and only if the task is still in the
            // list after the branches above.
            if (cmdTask.action == 1 && PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(cmdTask.taskId))
            {
                Table_TaskContent taskCon = PlayerGameInfo.GetInst().THeroTaskList[cmdTask.taskId];
                
                // Only questMark 1 tasks qualify, and the three ids listed here are excluded.
                // Adding a task id to this list stops the walk after its action.
                if (taskCon.questMark == 1 && cmdTask.taskId != 9905 && cmdTask.taskId != 9900 && cmdTask.taskId != 12073 )  //主线任务可以继续顺着走
                {
                    needAutoGo = true;
                }
            }

            if (needAutoGo)
            {
                Table_TaskContent currentTask = PlayerGameInfo.GetInst().THeroTaskList[cmdTask.taskId];
                // For this one task id the pawn is first sent to the first accept NPC. The
                // action-type branch below still runs afterwards and can issue a further
                // AutoGoToPos.
                if (cmdTask.taskId == 10035)
                { 
                    // Indexes acceptNpcList[0] directly, so the list must have at least one entry
                    // for this task id.
                    NpcInfo npcPos=currentTask.acceptNpcList[0];
                    ActorsManager.Instance.SelfPawn.AutoGoToPos(npcPos.NpcId, npcPos.m_nPosX + 1, npcPos.m_nPosY + 1, npcPos.sceneId, cmdTask.taskId, string.Empty);
                    
                }

                //await状态
                if (currentTask.actionType != 1 //综合
                    && currentTask.actionType != PlayerGameInfo.TASK_ACTION_TYPE_COLLECT //采集任务 
                    && currentTask.actionType != PlayerGameInfo.TASK_ACTION_TYPE_COLLECT_THING //收集物品
                    && currentTask.actionType != PlayerGameInfo.TASK_ACTION_TYPE_SEARCH_NPC //找NPC交谈
                    && currentTask.actionType != PlayerGameInfo.TASK_ACTION_TYPE_TALK//谈话
                    && currentTask.actionType != 9
                    && currentTask.actionType != 10)
                {
                    //await状态往指定npc那走
                    if (currentTask.deliverNpcList.Count > 0)
                    {
                        // Action types outside the listed set go straight to the first deliver
                        // NPC, and only if there is one.
                        AskNpc(currentTask.deliverNpcList[0],currentTask.questId);
                    }
                }
                else
                {
                    // For action type 5 the pawn goes to the first talk entry whose talkState is 0
                    // and stops there because of the break. If the talk list is empty, it goes to
                    // the first deliver NPC instead.
                    if (currentTask.actionType == 5)
                    {
                        if (currentTask.mFinishCondition.talkDialogList.Count > 0)//有指定NPC，非对话
                        {
                            for (int i = 0; i < currentTask.mFinishCondition.talkDialogList.Count; i++)
                            {
                                if (currentTask.mFinishCondition.talkDialogList[i].talkState == 0)
                                {
                                    //任务面板关闭
                                    if (DiaNpcWindowManager.GetInstance().IsOpen)
                                    {
                                        // The dialogue window is closed before the walk starts.
                                        DiaNpcWindowManager.GetInstance().Close();
                                    }
                                    ActorsManager.Instance.SelfPawn.AutoGoToPos(currentTask.mFinishCondition.talkDialogList[i].talkNpc.NpcId, currentTask.mFinishCondition.talkDialogList[i].talkNpc.m_nPosX + 1, currentTask.mFinishCondition.talkDialogList[i].talkNpc.m_nPosY + 1, currentTask.mFinishCondition.talkDialogList[i].talkNpc.sceneId,currentTask.questId, string.Empty); //有指定NPC，非对话
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //任务面板关闭
                            if (DiaNpcWindowManager.GetInstance().IsOpen)
                            {
                                DiaNpcWindowManager.GetInstance().Close();
                            }
                            // Indexes deliverNpcList[0] with no count check, so this path needs at
                            // least one deliver NPC.
                            AskNpc(currentTask.deliverNpcList[0],currentTask.questId);  //无指定NPC，自动跳转
                        }
                    }
                    else if(currentTask.actionType == 3)//收集物品
                    {
                        // For action type 3 the target is the first accept NPC, not a deliver NPC.
                        AskNpc(currentTask.acceptNpcList[0],currentTask.questId);
                    }
                    else if (currentTask.actionType == 2)//采集任务
                    {
                        //去采集那里
                        if (currentTask.mFinishCondition.gatherThingsList.Count > 0)
                        {
                            // For action type 2 the pawn walks to the first gather point. It uses
                            // the exact coordinates with no +1 offset and passes the collect flag,
                            // the same way as TaskCaiJi.
                            GatherInfo gatherPos = currentTask.mFinishCondition.gatherThingsList[0];
                            ActorsManager.Instance.SelfPawn.AutoGoToPos(gatherPos.id, gatherPos.m_nPosX, gatherPos.m_nPosY, gatherPos.scenceId, currentTask.questId, "FALG_TASK_COLLECT");
                        }
                        else
                        { }
                    }
                }
            }
            else
            { 
            }
            
            //任务刷新
            TaskUpdateCommand updateCmd = (TaskUpdateCommand)TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_TaskDataUpdate);
            // The task id is set on the queued update so listeners can tell which task changed.
            updateCmd.nTaskID = cmdTask.taskId;
            CommandManager.GetIns().VQueueCommand(updateCmd);

            if (TaskWindowManager.GetInstance().IsOpen)
            { 
                // The task window is refreshed only while it is open. ReciveTaskData refreshes it
                // without checking.
                TaskWindowManager.GetInstance().UpdateTaskDate();
            }
        }

        /// <summary>
        /// Picks an effect from the action code when ret is true. A failed action, or any action
        /// other than accept or complete, plays nothing.
        /// </summary>
        private void PlayerEffect(byte action, bool ret)
        {
            if (ret)
            {
                if (action == PlayerGameInfo.Task_Exit)//接取
                {
                    PlayEffectManager.GetInstance().ShowAcceptEffect();
                }
                else if (action == PlayerGameInfo.Task_Complete)//提交
                {
                    PlayEffectManager.GetInstance().ShowCompleteEffect();
                }
            }
            else
            { 
            }
        }

        /// <summary>
        /// 任务进度刷新
        /// </summary>
        /// <param name="iMsg"></param>
        private void ReciveTaskProgress(CommandSys iMsg, bool isShowMovieClip = true)
        {
            // The second parameter lets the delayed paths below call this method again with the
            // cutscene and photo gates switched off.
            Command_TaskProgressBack cmdTask = (Command_TaskProgressBack)iMsg;
            // The task must already be in the local list. Progress for an unknown quest id is
            // dropped before any UI work.
            Table_TaskContent task = PlayerGameInfo.GetInst().GetTask(cmdTask.theTask.questId);
            if (task != null)
            {
                task.UpDataTaskInfo(cmdTask.theTask);
                // The small task panel is refreshed as soon as the progress is merged, even when a
                // later gate returns early.
                MainWindowManager.GetInstance().InitSmallTaskPanel();
            }
            else
            {
                return;
            }

            // A completed task (state 2) whose script is set to trigger before completion plays
            // its cutscene first, as long as the movie manager allows it. All other handling is
            // then left to the callback set below.
            if (isShowMovieClip && cmdTask.theTask.taskState == 2
                && task.scripttriggertime == 1 && task.scriptName != string.Empty
                && StoryMovieClipManage.GetInstance().isShow && StoryMovieClipManage.GetInstance().isShowMovieClip(task.scriptName, false))
            {
                if (ChatWindowManager.GetInstance().IsShowing)
                    ChatWindowManager.GetInstance().DisplayUI(false);
                bool isShow = StoryMovieClipManage.GetInstance().ShowMovie(task.scriptName, false, true);
                if (isShow)
                {
                    ActorsManager.Instance.DestoryTanSuoEff();
					
                    // This method and the original message are handed to the movie manager. The
                    // method returns right after, so the NPC refresh, the update command and
                    // auto-walking are skipped here.
                    StoryMovieClipManage.GetInstance().callBackFun2 = ReciveTaskProgress;
                    StoryMovieClipManage.GetInstance().iMsg = iMsg;
                }
                // Returns even when ShowMovie reported false. In that case no callback was stored.
                return;
            }
            else if (task.isImage == 1 && cmdTask.theTask.taskState == 1 && isShowMovieClip)
            {
                // An in-progress photo task (isImage 1, state 1) is processed again after 1 second
                // with the gates off. isShowMovieClip is false on re-entry, so none of these three
                // branches can fire again.
                delayUnCompletePhotoTask = () =>
                {
                    ReciveTaskProgress(iMsg, false);
                };
                Tick.AddDelayCallback(1f, delayUnCompletePhotoTask);
                return;
            }
            else if (task.isImage == 1 && cmdTask.theTask.taskState == 2 && isShowMovieClip)
            {
                // A completed photo task waits 2 seconds. When that callback runs it first cancels
                // whichever in-progress callback is still stored and pending. For example, a
                // completion at t=0 fires at t=2; an in-progress message at t=1.5 would fire at
                // t=2.5 and is removed at t=2, so only the completion is handled.
                delayCompletePhotoTask = () =>
                {
                    Tick.RemoveCallback(delayUnCompletePhotoTask);
                    ReciveTaskProgress(iMsg, false);
                    delayCompletePhotoTask = null;
                    delayUnCompletePhotoTask = null;
                };
                Tick.AddDelayCallback(2f, delayCompletePhotoTask);
                return;
            }

            // From here on the progress is handled normally: NPC marks, the window, queued
            // listeners and then the choice of walk.
            ActorsManager.Instance.UpdateQuestNpcState();

            if (TaskWindowManager.GetInstance().IsOpen)
            {
                TaskWindowManager.GetInstance().UpdateTaskDate();
            }

            TaskUpdateCommand updateCmd = (TaskUpdateCommand)TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_TaskDataUpdate);
            updateCmd.nTaskID = cmdTask.theTask.questId;
            CommandManager.GetIns().VQueueCommand(updateCmd);
			
            // The return value is ignored. The result is read from the auto field, which this call
            // has just set.
            GetCanAuto(task);

            if (auto)
            {
                // The finished-target ids are collected again for every auto run, so entries from
                // an earlier progress message cannot affect the target choice.
                modelId.Clear();
                //添加自动走的逻辑
                if (task.taskState == 2)
                {
                    // Completed tasks (state 2) head for the hand-in. Unfinished tasks head for
                    // their next objective.
                    AutoProcessComplete(cmdTask.theTask, task);
                }
                else
                {
                    AutoProcessUnComplete(cmdTask.theTask, task);
                }

            }
            else
            {
                // Without auto-walking, only the dialogue windows are tidied.
                UnAutoProcess(cmdTask.theTask, task);
            }

            //给了NPC后播一段特效
            if (cmdTask.theTask.taskState == 2)
            {
                // After a state 2 update for either of these two ids, the dialogue window plays
                // its font effect.
                if (cmdTask.theTask.questId == 9907 || cmdTask.theTask.questId == 10019)
                {
                    DiaNpcWindowManager.GetInstance().PlayFontEff();
                }
            }
        }

        /// <summary>
        /// Decides whether the player should auto-walk after a progress update and stores the
        /// answer in auto. For example, a completed kill task with auto-commit turned off gives
        /// false. A main or branch task, or questMark 10, gives true unless its id is in the
        /// exclusion list. Every other questMark gives false.
        /// </summary>
        private bool GetCanAuto(Table_TaskContent task)
        {
            auto = false;//不自动

            // This early return happens before auto could be set, so the field is already false.
            if (task.actionType == PlayerGameInfo.TASK_ACTION_TYPE_SHA_GUAI 
                && !AutoFightManager.Instance.Info.autoCommitTask && task.taskState == PlayerGameInfo.TASK_STATE_COMPLETE)
            {
                return false;
            }

            if (task.questMark == TaskInfo.Task_Main
                || task.questMark == TaskInfo.Task_Branch
                || task.questMark == 10)//主线、支线任务
            {
                auto = true;

                // Ids in this list never auto-walk, even when their questMark qualifies. The -1
                // entry matches a questId of -1.
                if (task.questId == 10154
                    ||task.questId==10153
                    ||task.questId==10118
                    ||task.questId==-1
                    || task.questId == 10126
                    || task.questId == 10117
                    || task.questId == 20
                    ||task.questId==11003
                    || task.questId == 9905//指程序导向的任务
                    || task.questId == 9900
                    || task.questId == 9940 || task.questId == 12073)
                    
                { 
                    auto = false;                
                }

            }

            return auto;
        }

        /// <summary>
        /// 任务完成过
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        /// <returns></returns>
        private bool AutoProcessComplete(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // questMark 7 stops auto-walking to hand-in, and the method returns false. Every other
            // path returns true, including action types that do nothing.
            if (task.questMark == 7)
            {
                return false;
            }

            // The switch reads actionType from the server's copy (cmdTask), while targets are read
            // from the local task.
            switch (cmdTask.actionType)
            {
                case PlayerGameInfo.TASK_ACTION_TYPE_SHA_GUAI:
                case PlayerGameInfo.TASK_ACTION_TYPE_COLLECT:
                case PlayerGameInfo.TASK_ACTION_TYPE_COLLECT_THING:
                case PlayerGameInfo.TASK_ACTION_TYPE_DIAOLUO:
                case PlayerGameInfo.TASK_ACTION_TYPE_TALK:
                case PlayerGameInfo.TASK_ACTION_TYPE_HUSONG:
                case PlayerGameInfo.TASK_ACTION_TYPE_SEARCH_NPC:
                    if (cmdTask.actionType == PlayerGameInfo.TASK_ACTION_TYPE_COLLECT)
                    {
                        // For collect tasks the layer check runs again before the walk.
                        ActorsManager.Instance.CheckAndSetLayer();
                    }

                    //任务已经有了探索任务
                    if (cmdTask.actionType == PlayerGameInfo.TASK_ACTION_TYPE_SEARCH_NPC)
                    { 
                        //移除探索任务特效
                        ActorsManager.Instance.DestoryTanSuoFadeEff();
                        // A completed search task no longer needs its marker effects, so both are
                        // removed before walking to hand-in.
                        ActorsManager.Instance.DestoryTanSuoEff();
                    }
                    

                    // All seven listed action types share one hand-in walk to the first deliver
                    // NPC.
                    AutoGoToPos(cmdTask,task);

                    break;

                case 9:
                    // Action type 9 has its own rule based on the first input condition.
                    ProcessXianZhi(cmdTask, task);
                    break;
                default:
                    break;
            }

            return true;
        }

        /// <summary>
        /// 任务未完成
        /// </summary>
        private void AutoProcessUnComplete(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Marks the pawn as auto-finding before dispatch, even for action types that then do
            // nothing.
            HumanPawn hp = ActorsManager.Instance.SelfPawn;
            if (hp != null)
            {
                hp.isAutoFindCon = true;
            }

            // Each unfinished action type has its own target-picking helper. Types not listed do
            // nothing.
            switch (cmdTask.actionType)
            {
                case PlayerGameInfo.TASK_ACTION_TYPE_SHA_GUAI:
                    TaskShaGuai(cmdTask, task);
                    break;
                case PlayerGameInfo.TASK_ACTION_TYPE_COLLECT:
                    TaskCaiJi(cmdTask, task);
                    break;
                case PlayerGameInfo.TASK_ACTION_TYPE_COLLECT_THING:
                    TaskShouJi(cmdTask, task);
                    break;
                case PlayerGameInfo.TASK_ACTION_TYPE_DIAOLUO:
                    TaskDiaoLuo(cmdTask, task);
                    break;
                case PlayerGameInfo.TASK_ACTION_TYPE_TALK:
                    TaskTanHua(cmdTask, task);
                    break;
                case PlayerGameInfo.TASK_ACTION_TYPE_HUSONG:
                    TaskHuSong(cmdTask, task);
                    break;
                case PlayerGameInfo.TASK_ACTION_TYPE_SEARCH_NPC:
                    TaskTanSuo(cmdTask, task);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 不自动走
        /// </summary>
        /// <param name="cmdTask"></param>
        private void UnAutoProcess(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            if (task != null)
            {
                HumanPawn hp = ActorsManager.Instance.SelfPawn;
                //任务面板关闭
                if (DiaNpcWindowManager.GetInstance().IsOpen)
                {
                    DiaNpcWindowManager.GetInstance().Close();
                }
                // For a completed task, the NPC talk window is replaced by the dialogue window so
                // the player can hand in.
                if (cmdTask.taskState == 2 && NpcTalkWindowManager.GetInstance().IsOpen)
                {
                    NpcTalkWindowManager.GetInstance().Close();
                    hp.ShowNpcDialogueWindow(true, true);
                }
            }
        }
        /// <summary>
        /// 往那个NPC走
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void AutoGoToPos(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            //任务面板关闭
            if (cmdTask != null && cmdTask.actionType == PlayerGameInfo.TASK_ACTION_TYPE_TALK)
            {            
                // For talk tasks the NPC talk window is closed before the walk.
                NpcTalkWindowManager.GetInstance().Close();
            }

            if (task.deliverNpcList != null && task.deliverNpcList.Count>0)
            {
                if (task.scriptName != null && task.scriptName.Length > 0) //剧情
                {
                    if (task.scripttriggertime == 1)  // 脚本播放时间 0为完成任务后 1为完成任务前
                    {
                        HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                        if (selfPawn != null)
                        {
                            selfPawn.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty); //发脚本
                        }

                    }
                    else
                    {
                        HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                        if (selfPawn != null)
                        {
                            selfPawn.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty); //不发脚本
                        }
                    }
                }
                else
                {
                    HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                    if (selfPawn != null)
                    {
                        selfPawn.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty); //没剧情
                    }
                }
            }

        }

        /// <summary>
        /// 走到指定的npc上面去
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void ProcessXianZhi(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Only the first input condition is checked. The pawn moves only when its OptType is 6
            // or 2 and there is at least one deliver NPC. Otherwise nothing happens.
            if (task.mFinishCondition.inputConditionList[0].OptType == 6 || task.mFinishCondition.inputConditionList[0].OptType == 2)//搜索NPC或者点击类型的
            {
                if (task.deliverNpcList.Count > 0)
                {
                    // Unlike AutoGoToPos, this reads scriptName.Length directly and uses the
                    // player pawn without a null check, so both must be present.
                    if (task.scriptName.Length > 0) //剧情
                    {
                        if (task.scripttriggertime == 1)  // 脚本播放时间 0为完成任务后 1为完成任务前
                        {
                            HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                            selfPawn.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty); //发脚本
                        }
                        else
                        {
                            HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                            selfPawn.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty); //不发脚本
                        }
                    }
                    else
                    {
                        HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
                        selfPawn.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty); //没剧情
                    }
                }
            }
        }

        /// <summary>
        /// 杀怪任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void TaskShaGuai(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Picks which monster group to walk to, and only when countType is 0. index starts at
            // the first unfinished entry. At the first unfinished entry that matches lastModelId,
            // or at the last entry if it is unfinished, the choice is kept only when lastModelId
            // is -1 or was found finished earlier in this scan; otherwise index becomes -1 and the
            // pawn stays put. Example: [A done, B 2/5] with lastModelId A gives {A} in modelId and
            // a walk to B. With lastModelId B the result is -1, so the player keeps fighting where
            // it is.
            if (cmdTask.mFinishCondition.countType == 0)
            {
                int index = -1;
                for (int i = 0; i < task.mFinishCondition.killMonsterList.Count; i++)
                {
                    if (task.mFinishCondition.killMonsterList[i].haveKilledNum < task.mFinishCondition.killMonsterList[i].countNum)
                    {
                        //没有找到任何杀怪任务
                        index = index == -1 ? i : index;
                        if (cmdTask.lastModelId == -1
                            || task.mFinishCondition.killMonsterList[i].m_nModeId == cmdTask.lastModelId
                            || (i == task.mFinishCondition.killMonsterList.Count - 1 && cmdTask.lastModelId != task.mFinishCondition.killMonsterList[i].m_nModeId))
                        {
                            if (cmdTask.lastModelId == -1)  //如果杀怪任务是最开始的任务
                            {
                                break;
                            }
                            if (modelId.ContainsKey(cmdTask.lastModelId))  //杀怪任务如果之前已经有杀过
                            {
                                break;
                            }
                            index = -1;
                            break;
                        }
                    }
                    else
                    {
                        // Finished entries are recorded so a later unfinished entry can check
                        // whether the last monster the player fought is already done.
                        modelId.Add(task.mFinishCondition.killMonsterList[i].m_nModeId, task.mFinishCondition.killMonsterList[i].m_nModeId);
                    }
                }
                // When index is -1, either nothing is unfinished or the player is still working on
                // the current monster.
                if (index != -1)
                {
                    HumanPawn hp = ActorsManager.Instance.SelfPawn;
                    if (hp != null)
                    {
                        // The walk targets the monster group's model id and position, one tile off
                        // on both axes.
                        hp.AutoGoToPos(task.mFinishCondition.killMonsterList[index].m_nModeId, task.mFinishCondition.killMonsterList[index].m_nPosX + 1, task.mFinishCondition.killMonsterList[index].m_nPosY + 1, task.mFinishCondition.killMonsterList[index].scenceId, task.questId, string.Empty);
                    }
                }

            }
        }

        /// <summary>
        /// 采集任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void TaskCaiJi(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Uses the same selection rule as TaskShaGuai, applied to gather points and their id.
            // Null entries are skipped. Every step checks for null, and when index stays -1 the
            // pawn is not moved.
            int index = -1;
            if (task != null && task.mFinishCondition != null && task.mFinishCondition.gatherThingsList != null)
            {
                for (int i = 0; i < task.mFinishCondition.gatherThingsList.Count; i++)
                {

                    if (task.mFinishCondition.gatherThingsList[i] == null)
                    {
                        continue;
                    }
                    // Without cmdTask, no entry counts as unfinished, so index stays -1.
                    if (task.mFinishCondition.gatherThingsList[i].haveNum < task.mFinishCondition.gatherThingsList[i].countNum && cmdTask != null)
                    {
                        //没有找到任何杀怪任务
                        index = index == -1 ? i : index;
                        if (cmdTask.lastModelId == -1
                            || task.mFinishCondition.gatherThingsList[i].id == cmdTask.lastModelId
                            || (i == task.mFinishCondition.gatherThingsList.Count - 1 && cmdTask.lastModelId != task.mFinishCondition.gatherThingsList[i].id))
                        {

                            if (cmdTask.lastModelId == -1)  //如果最开始的任务
                            {
                                break;
                            }
                            if (modelId != null && modelId.ContainsKey(cmdTask.lastModelId))
                            {
                                break;
                            }
                            index = -1;
                            break;
                        }
                    }
                    else
                    {
                        if (modelId != null)
                        {
                            modelId.Add(task.mFinishCondition.gatherThingsList[i].id, task.mFinishCondition.gatherThingsList[i].id);
                        }
                    }
                }
            }
            if (index != -1)
            {
                HumanPawn hp = ActorsManager.Instance.SelfPawn;
                GatherInfo gatherPara = null;
                // Rechecks the bounds before indexing, so a list that changed size cannot be read
                // past its end.
                if (task != null && task.mFinishCondition != null && task.mFinishCondition.gatherThingsList != null && task.mFinishCondition.gatherThingsList.Count > index)
                {
                    gatherPara = task.mFinishCondition.gatherThingsList[index];
                }

                if (hp != null && gatherPara!=null && task!=null)
                {
                    // Gather targets use the exact coordinates and the collect flag, so
                    // AutoGoToPos can treat arrival as the start of gathering.
                    hp.AutoGoToPos(gatherPara.id, gatherPara.m_nPosX, gatherPara.m_nPosY, gatherPara.scenceId, task.questId, "FALG_TASK_COLLECT");
                }
            }
            else
            { 
                
            }

        }

        /// <summary>
        /// 收集物品任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private bool TaskShouJi(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Takes the first item that is short of its count, but only while the task has
            // navigation points. If the task is already in state 2 it walks to hand-in; otherwise
            // it walks to the navigation point whose GpsId equals the item id. If no point
            // matches, the next item is tried. Every path returns true, whether or not a walk
            // happened.
            for (int i = 0; i < task.mFinishCondition.collectList.Count; i++)
            {
                if (task.mFinishCondition.collectList[i].haveNum < task.mFinishCondition.collectList[i].countNum && task.navigationsList.Count > 0)
                {
                    //await去交任务
                    if (task.taskState == 2)
                    {
                        HumanPawn hp = ActorsManager.Instance.SelfPawn;
                        // Indexes deliverNpcList[0] and uses the pawn with no checks, so both must
                        // exist on this path.
                        hp.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty);
                        return true;
                    }
                    for (int j = 0; j < task.navigationsList.Count; j++)
                    {
                        if (task.navigationsList[j].GpsId == task.mFinishCondition.collectList[i].itemId)
                        {
                            HumanPawn hp = ActorsManager.Instance.SelfPawn;
                            hp.AutoGoToPos(task.navigationsList[j].GpsId, task.navigationsList[j].m_nPosX + 1, task.navigationsList[j].m_nPosY + 1, task.navigationsList[j].sceneId, task.questId, string.Empty);
                            return true;
                        }
                    }
                }
                else
                { 
                
                }
            }

            return true;

        }

        /// <summary>
        /// 掉落物品任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void TaskDiaoLuo(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Uses the same selection rule as TaskShaGuai, keyed on the dropped item id. It only
            // reads countType and checks nothing for null.
            int index = -1;
            for (int i = 0; i < task.mFinishCondition.dropList.Count; i++)
            {
                if (task.mFinishCondition.dropList[i].haveNum < task.mFinishCondition.dropList[i].countNum)
                {
                    //没有找到任何杀怪任务
                    index = index == -1 ? i : index;
                    if (cmdTask.lastModelId == -1
                        || task.mFinishCondition.dropList[i].itemId == cmdTask.lastModelId
                        || (i == task.mFinishCondition.dropList.Count - 1 && task.mFinishCondition.dropList[i].itemId != cmdTask.lastModelId))
                    {

                        if (cmdTask.lastModelId == -1)  //如果最开始的任务
                        {
                            break;
                        }
                        if (modelId.ContainsKey(cmdTask.lastModelId))
                        {
                            break;
                        }
                        index = -1;
                        break;
                    }
                }
                else
                {
                    modelId.Add(task.mFinishCondition.dropList[i].itemId, task.mFinishCondition.dropList[i].itemId);
                }
            }
            if (index != -1)
            {
                HumanPawn hp = ActorsManager.Instance.SelfPawn;
                // The walk goes to the monster that drops the item, at its exact coordinates with
                // no +1 offset.
                hp.AutoGoToPos(task.mFinishCondition.dropList[index].monsterId, task.mFinishCondition.dropList[index].m_nPosX, task.mFinishCondition.dropList[index].m_nPosY, task.mFinishCondition.dropList[index].senceId, task.questId, string.Empty);
            }
        }

        /// <summary>
        /// 谈话任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void TaskTanHua(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // There is no break here, so a walk is requested for every talk entry whose talkState
            // is 0, in list order. AutoGoToPos decides which request ends up counting.
            for (int i = 0; i < task.mFinishCondition.talkDialogList.Count; i++)
            {
                if (task.mFinishCondition.talkDialogList[i].talkState == 0)
                {   
                	//任务面板关闭
                    if (NpcTalkWindowManager.GetInstance().IsOpen)
                    {
                        // The talk window is closed before each walk.
                        NpcTalkWindowManager.GetInstance().Close();
                    }
                
                    HumanPawn hp = ActorsManager.Instance.SelfPawn;
                    if (hp != null)
                    {
                        hp.AutoGoToPos(task.mFinishCondition.talkDialogList[i].talkNpc.NpcId, task.mFinishCondition.talkDialogList[i].talkNpc.m_nPosX + 1, task.mFinishCondition.talkDialogList[i].talkNpc.m_nPosY + 1, task.mFinishCondition.talkDialogList[i].talkNpc.sceneId, task.questId, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// 护送任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private bool TaskHuSong(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // The first escort entry that has not arrived and has a model id above 0 sends the
            // pawn to the first deliver NPC, if there is one. The method then returns true whether
            // or not a walk happened. An arrived entry, or one with no model, only logs an error
            // and the loop goes on. The method returns false when no entry qualifies.
            for (int i = 0; i < task.mFinishCondition.convoyList.Count; i++)
            {
                if (task.mFinishCondition.convoyList[i].state == false && task.mFinishCondition.convoyList[i].m_nModeId > 0)//护送对象未到达
                {
                    if (task.deliverNpcList.Count > 0)//有完成对象
                    {
                        HumanPawn hp = ActorsManager.Instance.SelfPawn;

                        if (hp != null)
                        {
                            hp.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty);
                        }
                    }
                    return true;//没有完成对象，没法走
                }
                else if (task.mFinishCondition.convoyList[i].m_nModeId > 0)
                {

                    //护送任务状态错误
                    TDebug.LogError("护送任务状态错误");
                }
                else
                {
                    //护送任务无护送对象
                    TDebug.LogError("护送任务无护送对象");
                }
            }
            return false;

        }

        /// <summary>
        /// 探索任务
        /// </summary>
        /// <param name="cmdTask"></param>
        /// <param name="task"></param>
        private void TaskTanSuo(Table_TaskContent cmdTask, Table_TaskContent task)
        {
            // Returns early when the search data is missing. Otherwise the old marker effect is
            // removed before a new one may be created.
            if (task == null || task.mFinishCondition == null || task.mFinishCondition.searchList == null)
            {
                return;
            }
            //移除探索任务特效
            ActorsManager.Instance.DestoryTanSuoEff();
            bool taskAllOk = true;
            //交任务
            for (int i = 0; i < task.mFinishCondition.searchList.Count; i++)
            {
                // The first unvisited place gets the walk, with the search flag, and a marker
                // effect. The break keeps it to one place per update.
                if (task.mFinishCondition.searchList[i].state == false)
                {
                    taskAllOk = false;
                    //生成光圈
                    HumanPawn hp = ActorsManager.Instance.SelfPawn;
                    hp.AutoGoToPos(task.mFinishCondition.searchList[i].placeID, task.mFinishCondition.searchList[i].m_nPosX + 1, task.mFinishCondition.searchList[i].m_nPosY + 1, task.mFinishCondition.searchList[i].scenceID, task.questId, "FLAG_TANSUO");

                    // The marker comes from this fixed model table entry. If that row is missing,
                    // the walk has already been issued but no effect is loaded.
                    Table_ModelInfo modelInfo= TableManager.GetModelInfo(20064);
                    if (modelInfo == null)
                    {
                        break;
                    }
                    ActorsManager.Instance.LoadTanSuoEffect(modelInfo.strFileName, task.mFinishCondition.searchList[i]);
                    break;
                }
            }
            // When every place is visited, the pawn walks to the first deliver NPC to hand in, if
            // there is one.
            if (taskAllOk == true && task.deliverNpcList.Count > 0)
            {
                HumanPawn hp = ActorsManager.Instance.SelfPawn;
                hp.AutoGoToPos(task.deliverNpcList[0].NpcId, task.deliverNpcList[0].m_nPosX + 1, task.deliverNpcList[0].m_nPosY + 1, task.deliverNpcList[0].sceneId, task.questId, string.Empty);
            }
            else
            { 
                
            }

        }

        /// <summary>
        /// Sends the request with the command code first and the task id second. The same order is
        /// used by the other request builders below.
        /// </summary>
        public void AcceptQuestResp(IEngineCommandDataPtr cmd)
        {
            AcceptTaskCommand requestCmd = (AcceptTaskCommand)cmd;

            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add((int)ENetLogicCommand.Task_AcceptTask_Request);
            req.add(requestCmd.nTaskID);
            Net.VSendMessage(req);
        }

        /// <summary>
        /// Sends a give-up request with the task id. The server's answer comes back as a task
        /// action message.
        /// </summary>
        public void TaskGiveUpResp(IEngineCommandDataPtr cmd)
        {

            GiveUpTaskCommand requestCmd = (GiveUpTaskCommand)cmd;

            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add((int)ENetLogicCommand.Task_GiveTask_Up);
            req.add(requestCmd.nTaskID);
            Net.VSendMessage(req);

        }

        /// <summary>
        /// The dialogue request adds the NPC id after the task id.
        /// </summary>
        public void NpcDialogueQuestResp(IEngineCommandDataPtr cmd)
        {
            DialogueTaskCommand requestCmd = (DialogueTaskCommand)cmd;

            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add((int)ENetLogicCommand.Task_NPC_Dialogue);
            req.add(requestCmd.nTaskID);
            req.add(requestCmd.NpcId);
            Net.VSendMessage(req);


        }

        /// <summary>
        /// Sends a hand-in request with only the task id.
        /// </summary>
        public void TaskDeliverResp(IEngineCommandDataPtr cmd)
        {

            DeliverTaskCommand requestCmd = (DeliverTaskCommand)cmd;
            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add((int)ENetLogicCommand.Task_DeliverTask_Request);
            req.add(requestCmd.nTaskID);
            Net.VSendMessage(req);
        }

        /// <summary>
        /// The gather request sends the task id and then the gather item's index id.
        /// </summary>
        public void TaskGatherUp(IEngineCommandDataPtr cmd)
        {
            GatherUpTaskCommand gatherUp = (GatherUpTaskCommand)cmd;
            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add((int)ENetLogicCommand.Task_Gatherup);
            req.add(gatherUp.taskId);
            req.add(gatherUp.itemIndexId);
            Net.VSendMessage(req);
        }

        /// <summary>
        /// Sends the gather-interrupt code with no payload. The command argument is not read.
        /// </summary>
        public void TaskCollectStop(IEngineCommandDataPtr cmd)
        {
            MelroLix.ARpg.Net.RequestCommand req = new MelroLix.ARpg.Net.RequestCommand();
            req.add((int)ENetLogicCommand.Task_GatherInterrupt);
            Net.VSendMessage(req);
        }

        /// <summary>
        /// Each id with a table entry is written into the list as not started, and its progress
        /// info is cleared.
        /// </summary>
        private void ReciveAddAbleTask(CommandSys iMsg)
        {
            //最新任务信息
            Command_TaskAddAbleBack task = (Command_TaskAddAbleBack)iMsg;
            if (task != null && task.heroAddTaskIDList != null)
            {
                for (int i = 0; i < task.heroAddTaskIDList.Count; i++)
                {
                    Table_TaskContent tempTask = TableManager.GetTaskContent(task.heroAddTaskIDList[i]);
                    if (tempTask != null)
                    {
                        Table_TaskContent currentTask = new Table_TaskContent();
                        currentTask = tempTask;

                        // An existing entry is removed first so that Dictionary.Add below never
                        // meets a key that is already present.
                        if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(currentTask.questId))
                        {
                            PlayerGameInfo.GetInst().THeroTaskList.Remove(currentTask.questId); //任务状态有误，删除后强制写入
                        }

                        currentTask.taskState = PlayerGameInfo.TASK_STATE_UNSTART;
                        PlayerGameInfo.GetInst().THeroTaskList.Add(currentTask.questId, currentTask);

                        // Clearing happens after insertion, through the dictionary entry that was
                        // just added.
                        PlayerGameInfo.GetInst().THeroTaskList[currentTask.questId].ClearTaskInfo();  //清空所有任务配置
                    }
                }
            }
            //刷新任务面板
            TaskWindowManager.GetInstance().UpdateTaskDate();
            ActorsManager.Instance.UpdateQuestNpcState();

            if (ActorsManager.Instance.SelfPawn != null)
            {
                // The dialogue window is reopened so it can show the newly available tasks.
                ActorsManager.Instance.SelfPawn.ShowNpcDialogueWindow(true, true);
            }
            MainWindowManager.GetInstance().InitSmallTaskPanel();
        }

        /// <summary>
        /// Ids missing from the list are ignored.
        /// </summary>
        private void ReciveDelAbleTask(CommandSys iMsg)
        {
            //最新任务信息
            Command_TaskDeleteAbleBack task = (Command_TaskDeleteAbleBack)iMsg;

            for (int i = 0; i < task.heroDeleteTaskIDList.Count; i++)
            {
                if (PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(task.heroDeleteTaskIDList[i]))
                {
                    // Only tasks in state 0 are removed. A task that is already started or further
                    // along stays, even when the server lists it for deletion.
                    if (PlayerGameInfo.GetInst().THeroTaskList[task.heroDeleteTaskIDList[i]].taskState == 0)
                    {
                        PlayerGameInfo.GetInst().THeroTaskList.Remove(task.heroDeleteTaskIDList[i]);
                    }
                    else
                    {
                        //状态有误
                    }
                }
                else
                { }
            }
            //刷新任务面板
            TaskWindowManager.GetInstance().UpdateTaskDate();
            ActorsManager.Instance.UpdateQuestNpcState();
            MainWindowManager.GetInstance().InitSmallTaskPanel();
        }
        /// <summary>
        /// 采集任务
        /// </summary>
        /// <param name="iMsg"></param>
        private void ReciveGaterPutOut(CommandSys iMsg)
        {
            // resultNum 0 means gathering finished, 2 means interrupted and 1 means started, as
            // the branch comments say. The collect object must exist locally, or the whole message
            // is ignored.
            Command_TaskGatherPutOut cmd = (Command_TaskGatherPutOut)iMsg;

            CollectPawn collectPawn = ActorsManager.Instance.GetActorById((int)PawnType.CollectPawn, cmd.itemId) as CollectPawn;
            if (collectPawn == null)
            {
                return;
            }
            // A missing collect config leaves curCollect null. StopCollect and StartCollect still
            // receive it, and the effect steps are skipped.
            Table_CollectContent curCollect = TableManager.GetCollectConfig(collectPawn.Data.ModelID);
            if (curCollect == null)
            { }
            // Messages about this player drive the player pawn's own state. Other players are
            // looked up by id.
            if (cmd.playerId == ActorsManager.Instance.SelfPawn.ActorId)
            {
                if (cmd.resultNum == 0 || cmd.resultNum == 2)
                {
                    //0采集完成
                    //2被中断
                    if (collectPawn != null)
                    {
                        // true is passed only for a finished gather, not for an interrupted one.
                        collectPawn.StopCollect(cmd.resultNum == 0, curCollect);

                        if (curCollect != null && curCollect.CollectEffectId > 0)
                        {
                            collectPawn.PawnModule.VRemoveEffect(curCollect.CollectEffectId);
                        }
                    }
                    // The pawn is set idle only if it is still in the collect state, so a state
                    // the player chose in the meantime is not overwritten.
                    if (ActorsManager.Instance.SelfPawn.CurrentState.eStateType == MelroLix.ARpg.Game.Pawn_State_Type.ePawnState_Collect)
                    {
                        ActorsManager.Instance.SelfPawn.Idle(false);
                    }
                }
                else//1开始采集
                {
                    if (collectPawn != null)
                    {
                        // Puts the player pawn into the collect state at the object, then starts
                        // the object's own collect display and effect.
                        ActorsManager.Instance.SelfPawn.StateHandler.Collect(collectPawn.Postion, collectPawn.Data.ModelID, collectPawn.Data.IndexID);
                        collectPawn.StartCollect(curCollect);

                        if (curCollect != null && curCollect.CollectEffectId > 0)
                        {
                            collectPawn.PawnModule.VPlayEffect(curCollect.CollectEffectId, collectPawn.PawnModule);
                        }
                    }
                    else
                    { }
                }
            }
            else
            {
                PlayerPawn playPawn = ActorsManager.Instance.GetActorById((int)PawnType.Player, cmd.playerId) as PlayerPawn;
                if (playPawn != null)
                {
                    // For another player, only a result of 1 starts gathering. Any other result
                    // sets that player idle and stops the object. A player not loaded locally is
                    // ignored.
                    if (cmd.resultNum == 1)
                    {
                        playPawn.StateHandler.Collect(collectPawn.Postion, collectPawn.Data.ModelID, collectPawn.Data.IndexID);
                        collectPawn.StartCollect(curCollect);
                    }
                    else
                    {
                        playPawn.Idle(false);
                        if (collectPawn != null)
                        {
                            collectPawn.StopCollect(cmd.resultNum == 0, curCollect);
                        }
                    }
                }
                else
                { }
            }
        }
    }
}
