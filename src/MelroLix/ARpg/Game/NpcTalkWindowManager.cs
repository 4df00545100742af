/*
 * Drives the NPC dialogue window as a singleton that is created on first use and kept on
 * UIManager. A caller sets the talk and task through OpenNpcTalkWin, which also stops player
 * movement, and then calls Open. Open closes the special windows together with this one and hides
 * this one through UIWindowContorl. When the asset arrives, LoadResObjOk builds the NpcTalkWindow,
 * passes it CurTalk and talkTaskId, and queues a start-dialogue command. Close undoes this: it
 * shows the hidden windows again, clears the talk state, queues an end-dialogue command, cleans
 * the view and lets the player move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using ZLib;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// NPC对话窗口管理器
    /// </summary>
    public class NpcTalkWindowManager : BaseUIWindowManager
    {
       
        /// <summary>
        /// 当前对话
        /// </summary>
        public TaskTalkInfo CurTalk = null;
        /// <summary>
        /// 任务ID
        /// </summary>
        public int talkTaskId = 0;

        /// <summary>
        /// View built in LoadResObjOk after the asset loads; it is null before that and again after
        /// Close.
        /// </summary>
        private NpcTalkWindow window = null;

        /// <summary>
        /// Data component attached to the loaded object; the same object is also stored in the base
        /// tm field.
        /// </summary>
        private NPCTalkWindowData data = null;

        public NpcTalkWindowManager()
            : base()
        {

        }

        /// <summary>
        /// VInit runs only when this call creates the instance, so later calls return the same
        /// configured object.
        /// </summary>
        static public NpcTalkWindowManager GetInstance()
        {
            if (UIManager.npcTalkWindowManager == null)
            {
                UIManager.npcTalkWindowManager = new NpcTalkWindowManager();
                UIManager.npcTalkWindowManager.VInit();
            }
            return UIManager.npcTalkWindowManager;
        }

       
        /// <summary>
        /// Sets the asset path, depth 4 and window type that the base loader reads; GetInstance
        /// runs this before any Open.
        /// </summary>
        public override void VInit()
        {
            base.VInit();

            strWindowName = "UI/NPCtalk";
            nUIdepth = 4;
            disPoseAllUI = false;
            WindowType = UIWindowType.NPC_TALK;
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            // A repeat request while the window is open is ignored, so the close and hide steps
            // below run once per opening.
            if (IsOpen)
            {
                return;
            }

            base.Open(openCallBack, parameter, info);
            // Passes the special windows plus this one to CloseAllWindow, then this window alone
            // to ShowOrHideAllWindow with false; Close later calls ShowOrHideAllWindow with true.
            var closeList = UIWindowContorl.GetInstance().GetSpecialWindowList();
            closeList.Add(this);
            UIWindowContorl.GetInstance().CloseAllWindow(closeList);

            var hideList = new List<BaseUIWindowManager>();
            hideList.Add(this);
            UIWindowContorl.GetInstance().ShowOrHideAllWindow(false, hideList);

        }

        //注册的指令
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            // Registering these factories lets LoadResObjOk and Close create the start and end
            // commands by type.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_StartDialogue, () => { return new StartDialogueTaskCommand(); });  //开始对话
            TEngineFactory.RegisterCommand(CommandType.eCmdType_EndDialogue, () => { return new EndDialogueTaskCommand(); });  //结束对话

        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void LoadResObjOk(String path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            //窗口类型
            if (null != m_aObj)
            {
                // Builds the view, attaches its data component to the loaded object, stores that
                // data in tm and hands it to the view.
                window = new NpcTalkWindow();
                data = UIObject.AddAndCreateConnection<NPCTalkWindowData>(m_aObj, null);
                tm = data;
                window.Init(data);

                AddWindowToList(window);
                // Reads the talk and task stored by OpenNpcTalkWin; they must be set before Open
                // because loading can finish later.
                window.OpenNpcTalkWin(CurTalk, talkTaskId);

                //发送消息已经进入对话
                StartDialogueTaskCommand startCommond = (StartDialogueTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_StartDialogue);
                CommandManager.GetIns().VQueueCommand(startCommond);
            }
            else
            {
                PlayerGameInfo.GetInst().CanMove = true;
            }

            // The open callback runs in both branches, after the view is built when loading
            // succeeded.
            OnOpenCallBack();
        }

        //打开窗口
        public void OpenNpcTalkWin(TaskTalkInfo theTalk, int taskID)
        {
            // Stores the talk before Open because the view reads these fields only once the asset
            // has loaded.
            CurTalk = theTalk;
            talkTaskId = taskID;
            // Movement stays off until Close or a failed load turns it back on.
            PlayerGameInfo.GetInst().CanMove = false;
            Open();

        }

        //对话任务
        public void NpcDialogueQuestResp(int QuestId, int NpcId)
        {

            // Builds a dialogue-task command from the quest and NPC ids and queues it instead of
            // running it here.
            DialogueTaskCommand cmd = (DialogueTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_DialogueTask);
            cmd.nTaskID = QuestId;
            cmd.NpcId = NpcId;
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        //关闭窗口
        public override void Close()
        {
            base.Close();
            RemoveWindowFromList(window);
            UIWindowContorl.GetInstance().ShowOrHideAllWindow(true, false);

            // Resets the talk state so the next opening does not show stale data.
            CurTalk = null;
            talkTaskId = 0;

            // Queued on every Close, including after a failed load when no start command was
            // queued.
            EndDialogueTaskCommand endCommand = (EndDialogueTaskCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_EndDialogue);
            CommandManager.GetIns().VQueueCommand(endCommand);
            if (window != null)
            {
                // Drops the view and data so the next load builds new ones.
                window.Clean();
                window = null;
            }

            data = null;

            PlayerGameInfo.GetInst().CanMove = true;
        }
    }
}
