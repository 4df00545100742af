/*
 * Connects the quest UI to the server through the engine's command manager. VInit registers
 * factories for two task command types and subscribes four handlers. Each handler casts its queued
 * command and sends a request made of a fixed opcode and the task id; the dialogue request also
 * carries the NPC id. ReciveTaskAction applies a server task result to the hero's task list in
 * PlayerGameInfo, may start auto-navigation toward the task's next target, and then queues a
 * TaskDataUpdate command. ReciveTaskProgress merges progress into a known task and branches on its
 * action type. VRelease undoes the registrations that VInit made.
 */
namespace MelroLix.ARpg.Game
{
    using MelroLix.ARpg.Engine;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.GameInfo.Table;
    using MelroLix.ARpg.Lib;
    using MelroLix.ARpg.Net;
    using UnityEngine;

    public class UISkillNetLogic : TLogicBase
    {
        public UISkillNetLogic()
        {
        }

        /// <summary>
        /// Base setup runs first, then the factories are registered, then the listeners, so every
        /// command type is creatable before any handler can receive it.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            this.VRegisterCommand();
            this.VAddListenerToICommandManagerPtr();
        }

        /// <summary>
        /// ReciveTaskAction and ReciveTaskProgress cast the result of
        /// CreateCommand(eCmdType_TaskDataUpdate) to TaskUpdateCommand, so they depend on the
        /// factory registered here.
        /// </summary>
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            TEngineFactory.RegisterCommand(CommandType.eCmdType_TaskDataOk, delegate 
            {
                return new TaskLogicCommand();
            });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_TaskDataUpdate, delegate 
            {
                return new TaskUpdateCommand();
            });
        }        

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Each handler is bound to a numeric listener id, and
            // VRemoveListenerToICommandManagerPtr must use the same method and id pairs to
            // unsubscribe.
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.TaskGiveUpResp), 0x43);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.TaskDeliverResp), 0x44);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.AcceptQuestResp), 0x45);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.NpcDialogueQuestResp), 70);
        }

        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            // A new delegate built from the same instance and method compares equal to the one
            // added earlier under .NET delegate equality, so removal can match it.
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.TaskGiveUpResp), 0x43);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.TaskDeliverResp), 0x44);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.AcceptQuestResp), 0x45);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.NpcDialogueQuestResp), 70);
        }
        /// <summary>
        /// Base release runs first; after that, both the command registrations and the listener
        /// subscriptions made in VInit are removed.
        /// </summary>
        public override void VRelease()
        {
            base.VRelease();
            this.VRemoveCommandRegister();
            this.VRemoveListenerToICommandManagerPtr();
        }

        public void AskNpc(NpcInfo npc, int questId)
        {
            // The target is offset by one on both axes from the NPC's stored position; for
            // example, an NPC at (10, 20) sends the pawn to (11, 21).
            ActorsManager.Instance.SelfPawn.AutoGoToPos(npc.NpcId, npc.m_nPosX + 1, npc.m_nPosY + 1, npc.sceneId, questId, string.Empty);
        }

        private void ReciveTaskAction(CommandSys iMsg)
        {
            // Only resultNum 1 counts as success; every other value leaves the task list
            // untouched.
            Command_TaskActionBack back = (Command_TaskActionBack) iMsg;
            bool ret = false;
            ret = (back.resultNum == 1) ? true : false;
            this.PlayerEffect(back.action, ret);
            if (ret && (ActorsManager.Instance.SelfPawn != null))
            {
                if (DiaNpcWindowManager.GetInstance().IsOpen)
                {
                    DiaNpcWindowManager.GetInstance().Close();
                }
                // If the list is null or lacks this task id, nothing changes. Action 1 sets the
                // task's state to 1, action 2 removes the task and clears m_nSubmitTask, and
                // action 3 clears the task's info before removing it.
                if ((PlayerGameInfo.GetInst().THeroTaskList != null) && PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(back.taskId))
                {
                    if (back.action == 1)
                    {
                        PlayerGameInfo.GetInst().THeroTaskList[back.taskId].taskState = 1;
                    }
                    else if (back.action == 2)
                    {
                        PlayerGameInfo.GetInst().THeroTaskList.Remove(back.taskId);
                        if (ret)
                        {
                            ActorsManager.Instance.SelfPawn.m_nSubmitTask = false;
                        }
                    }
                    else if (back.action == 3)
                    {
                        PlayerGameInfo.GetInst().THeroTaskList[back.taskId].ClearTaskInfo();
                        PlayerGameInfo.GetInst().THeroTaskList.Remove(back.taskId);
                    }
                }
            }
            // These steps run whether or not the action succeeded, so the NPC quest markers and
            // the pawn's text effect update after failures too.
            TableManager.GetTaskContent(back.taskId);
            ActorsManager.Instance.UpdateQuestNpcState();
            ActorsManager.Instance.SelfPawn.ShowTextEffect(back.action, ret);
            // After action 2, the NPC dialogue window is shown again.
            if (back.action == 2)
            {
                ActorsManager.Instance.SelfPawn.ShowNpcDialogueWindow(true, true);
            }
            // Auto-navigation is chosen only when the action is 1, the task is still in the list,
            // and its questMark is 1.
            bool autoNavigate = false;
            if ((back.action == 1) && ((PlayerGameInfo.GetInst().THeroTaskList != null) && PlayerGameInfo.GetInst().THeroTaskList.ContainsKey(back.taskId)))
            {
                Table_TaskContent task = PlayerGameInfo.GetInst().THeroTaskList[back.taskId];
                if (task.questMark == 1)
                {
                    autoNavigate = true;
                }
            }
            if ((PlayerGameInfo.GetInst().THeroTaskList != null) && autoNavigate)
            {
                // The indexer cannot miss here, because autoNavigate is set only after ContainsKey
                // succeeded.
                Table_TaskContent theTask = PlayerGameInfo.GetInst().THeroTaskList[back.taskId];
                // A task with a script and trigger time 0 records a path to its first talk NPC and
                // returns at once, so the update command and the task window refresh below are
                // skipped. A script with any other trigger time falls through to the action-type
                // routing.
                if (theTask.scriptName.Length > 0)
                {
                    if ((theTask.scripttriggertime == 0) && (theTask.scriptName.Length > 0))
                    {
                        ActorsManager.Instance.SelfPawn.RecordPathDataAndTellServer(theTask.mFinishCondition.talkDialogList[0].talkNpc.NpcId, theTask, new Vector3((float) (theTask.mFinishCondition.talkDialogList[0].talkNpc.m_nPosX + 1), 0f, (float) (theTask.mFinishCondition.talkDialogList[0].talkNpc.m_nPosY + 1)), "OnMoveToNpc", theTask.mFinishCondition.talkDialogList[0].talkNpc.sceneId);
                        return;
                    }
                }
                else if (back.taskId == 0x2733)
                {
                    NpcInfo info2 = theTask.acceptNpcList[0];
                    ActorsManager.Instance.SelfPawn.AutoGoToPos(info2.NpcId, info2.m_nPosX + 1, info2.m_nPosY + 1, info2.sceneId, back.taskId, string.Empty);
                }
                // Action types other than 1, 2, 3, 5, 7, 9 and 10 go to the first deliver NPC, and
                // only if one exists.
                if (((((theTask.actionType != 1) && (theTask.actionType != 2)) && ((theTask.actionType != 3) && (theTask.actionType != 7))) && ((theTask.actionType != 5) && (theTask.actionType != 9))) && (theTask.actionType != 10))
                {
                    if (theTask.deliverNpcList.Count > 0)
                    {
                        this.AskNpc(theTask.deliverNpcList[0], theTask.questId);
                    }
                }
                else if (theTask.actionType == 5)
                {
                    // For type 5, the first talk entry whose talkState is 0 is chosen. With
                    // entries in states [1, 0, 0], the pawn walks to the second entry's NPC. If
                    // there are no talk entries, the pawn goes to the first deliver NPC.
                    if (theTask.mFinishCondition.talkDialogList.Count > 0)
                    {
                        for (int i = 0; i < theTask.mFinishCondition.talkDialogList.Count; i++)
                        {
                            if (theTask.mFinishCondition.talkDialogList[i].talkState == 0)
                            {
                                DiaNpcWindowManager.GetInstance().Close();
                                ActorsManager.Instance.SelfPawn.AutoGoToPos(theTask.mFinishCondition.talkDialogList[i].talkNpc.NpcId, theTask.mFinishCondition.talkDialogList[i].talkNpc.m_nPosX + 1, theTask.mFinishCondition.talkDialogList[i].talkNpc.m_nPosY + 1, theTask.mFinishCondition.talkDialogList[i].talkNpc.sceneId, theTask.questId, string.Empty);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (DiaNpcWindowManager.GetInstance().IsOpen)
                        {
                            DiaNpcWindowManager.GetInstance().Close();
                        }
                        this.AskNpc(theTask.deliverNpcList[0], theTask.questId);
                    }
                }
                else if (theTask.actionType == 3)
                {
                    // Type 3 goes back to the first accept NPC.
                    this.AskNpc(theTask.acceptNpcList[0], theTask.questId);
                }
                else if (theTask.actionType == 2)
                {
                    // Type 2 walks to the first gather point without the one-tile offset and tags
                    // the move "FALG_TASK_COLLECT". Types 1, 7, 9 and 10 start no navigation.
                    if (theTask.mFinishCondition.gatherThingsList.Count > 0)
                    {
                        GatherInfo info3 = theTask.mFinishCondition.gatherThingsList[0];
                        ActorsManager.Instance.SelfPawn.AutoGoToPos(info3.id, info3.m_nPosX, info3.m_nPosY, info3.scenceId, theTask.questId, "FALG_TASK_COLLECT");
                    }
                }
            }
            // This update is queued for every result that did not take the early return, whether
            // it succeeded or not.
            IEngineCommandDataPtr obj2 = TEngineFactory.CreateCommand(CommandType.eCmdType_TaskDataUpdate);
            ((TaskUpdateCommand) obj2).nTaskID = back.taskId;
            CommandManager.GetIns().VQueueCommand(obj2);
            // The task window is refreshed only when it is open; a closed window picks up the data
            // when it is next shown.
            if (TaskWindowManager.GetInstance().IsOpen)
            {
                TaskWindowManager.GetInstance().UpdateTaskDate();
            }
        }

        private void PlayerEffect(byte action, bool ret)
        {
        }

        /// <summary>
        /// Progress is merged into the locally held task with the same questId. An unknown task
        /// returns before any refresh or queued update.
        /// </summary>
        private void ReciveTaskProgress(CommandSys iMsg)
        {
            Command_TaskProgressBack back = (Command_TaskProgressBack) iMsg;
            Table_TaskContent task = PlayerGameInfo.GetInst().GetTask(back.theTask.questId);
            if (task != null)
            {
                task.UpDataTaskInfo(back.theTask);
            }
            else
            {
                return;
            }
            if (TaskWindowManager.GetInstance().IsOpen)
            {
                TaskWindowManager.GetInstance().UpdateTaskDate();
            }
            IEngineCommandDataPtr obj2 = TEngineFactory.CreateCommand(CommandType.eCmdType_TaskDataUpdate);
            ((TaskUpdateCommand) obj2).nTaskID = back.theTask.questId;
            CommandManager.GetIns().VQueueCommand(obj2);
            // Only action types 1 and 5 receive follow-up handling; other types stop after the
            // update command is queued.
            switch (task.actionType)
            {
                case 1:
                    this.TaskShaGuai(task);
                    return;

                case 5:
                    this.TaskTanHua(task);
                    break;
            }
        }

        private void TaskShaGuai(Table_TaskContent theTask)
        {
            if (((theTask.taskState == 1) && (theTask.questId == -1)) && (theTask.mFinishCondition.killMonsterList[0].haveKilledNum == 0))
            {
            }
        }

        private void TaskTanHua(Table_TaskContent theTask)
        {
            // Once a talk task reaches state 2, the talk window is closed and the NPC dialogue
            // window is opened on that quest's task panel.
            if (theTask.taskState == 2)
            {
                NpcTalkWindowManager.GetInstance().Close();
                DiaNpcWindowManager.GetInstance().OpenTaskPanel(theTask.questId, true);
            }
        }
        /// <summary>
        /// The four request senders share one shape: a cast to the expected command type, the
        /// opcode, the task id, then the send. They differ only in their opcode, and
        /// NpcDialogueQuestResp appends the NPC id after the task id.
        /// </summary>
        public void AcceptQuestResp(IEngineCommandDataPtr cmd)
        {
            AcceptTaskCommand command2 = (AcceptTaskCommand) cmd;
            RequestCommand msg = new RequestCommand();
            msg.add(0xfde9);
            msg.add(command2.nTaskID);
            this.Net.VSendMessage(msg);
        }

        public void TaskGiveUpResp(IEngineCommandDataPtr cmd)
        {
            GiveUpTaskCommand command2 = (GiveUpTaskCommand) cmd;
            RequestCommand msg = new RequestCommand();
            msg.add(0xfdf0);
            msg.add(command2.nTaskID);
            this.Net.VSendMessage(msg);
        }

        public void NpcDialogueQuestResp(IEngineCommandDataPtr cmd)
        {
            DialogueTaskCommand command2 = (DialogueTaskCommand) cmd;
            RequestCommand msg = new RequestCommand();
            msg.add(0xfdf3);
            msg.add(command2.nTaskID);
            // The NPC id follows the task id, so the request lists its fields in that order.
            msg.add(command2.NpcId);
            this.Net.VSendMessage(msg);
        }

        public void TaskDeliverResp(IEngineCommandDataPtr cmd)
        {
            DeliverTaskCommand command2 = (DeliverTaskCommand) cmd;
            RequestCommand msg = new RequestCommand();
            msg.add(0xfdeb);
            msg.add(command2.nTaskID);
            this.Net.VSendMessage(msg);
        }
    }
}
