/*
 * Manages the NPC dialogue window as a lazily created singleton. OpenTaskPanel and
 * OpenFunctionPanel store the task id and panel mode, then either update a live DiaNpcWindow or
 * call Open, which closes other windows and blocks joystick and screen input. When the prefab
 * finishes loading, LoadResObjOk builds the DiaNpcWindow, shows the stored panel and replays shop
 * and duplicate buttons queued while no window existed. Close restores input and tears the window
 * down. Accept and deliver requests are throttled by separate short timers, and a one-off font
 * effect tied to the main-line task can be preloaded and later played.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
	public class DiaNpcWindowManager : BaseUIWindowManager
	{
        public enum NPCFunctionTypeEnum
        {
            Shop = 0,
            Duplicate = 1,
        }
        /// <summary>
        /// Interval in seconds armed after each accept or deliver request; a further request is
        /// sent only when its timer reports OK.
        /// </summary>
        private const float TASK_TIME = 0.2f;
        public int CurrentTaskId = -1;
        /// <summary>
        /// Tells LoadResObjOk which panel to show once the window finishes loading.
        /// </summary>
        private bool isOpenFunctionPanel = false;
        private DiaNpcWindow m_aDiaNpcWindow;
        private NpcDialogWindowData data;
        /// <summary>
        /// Holds buttons requested before the window object exists; CheckNpcFunction drains it
        /// after loading.
        /// </summary>
        List<NpcFunctionType> npcFunctionList = new List<NpcFunctionType>();
        private SafeTimer acceptTaskTime = new SafeTimer();
        private SafeTimer submitTaskTime = new SafeTimer();
        /// <summary>
        /// Finish flag forwarded to the task panel together with CurrentTaskId.
        /// </summary>
        public bool bFlag;
        private GameObject fontEffObj = null;
        private string fontEffPath;

        /// <summary>
        /// Cleanup scheduled by PlayFontEff that destroys the effect and releases its bundle.
        /// </summary>
        private System.Action OnDestoryFontEffect = null;
        /// <summary>
        /// Set only by Open, so Close restores the joystick and lock screen exactly once per Open.
        /// </summary>
        private bool m_bInputLocked = false;

		public DiaNpcWindowManager()
		{

		}

		/// <summary>
		/// Creates, initialises and stores the shared instance on UIManager on first use; later
		/// calls return that same object.
		/// </summary>
		static public DiaNpcWindowManager GetInstance()
		{
			   if(UIManager.diaNpcWindowManager == null)
			   {
				      UIManager.diaNpcWindowManager = new DiaNpcWindowManager ();
				      UIManager.diaNpcWindowManager.VInit ();
				      UIManager.diaNpcWindowManager.nUIdepth= 3;
			   } 
			   return UIManager.diaNpcWindowManager;
		}

		public override void VInit()
		{
            base.VInit();			 
			strWindowName = "UI/NPCtask";
			nUIdepth      = 3;
            disPoseAllUI  = false;
		    WindowType    = UIWindowType.DIA_NPC;
		}

        /// <summary>
        /// Windows in the keep list survive CloseAllWindow: the special windows plus this one and
        /// two others. Input is blocked only after the base open starts.
        /// </summary>
        public override void Open(CallBackDelegate openCallBack, object parameter, Game.LoadWindowInfo info)
        {        
            //关闭其他界面
            List<BaseUIWindowManager> list = UIWindowContorl.GetInstance().GetSpecialWindowList();
            list.Add(this);
            list.Add(ScrollMessageWindowManager.GetInstance());
            list.Add(PictureSystemWindowManager.GetInst());
            UIWindowContorl.GetInstance().CloseAllWindow(list);
            base.Open(openCallBack, parameter, info);
            MainWindowManager.GetInstance().JoystickActive = false;
            LockSceneWindowManager.GetInstance().OpenLockScreen(0.01f, null, null, 100, false);
            m_bInputLocked = true;
        }

        public override void Close()
        {
            base.Close();

            // The joystick and lock screen are restored whenever Open blocked them, even if the
            // window object was never created.
            if (m_bInputLocked)
            {
                m_bInputLocked = false;
                MainWindowManager.GetInstance().JoystickActive = true;
                LockSceneWindowManager.GetInstance().CloseLockScreen();
            }
            // The teardown runs only if loading produced a window; clearing it and data makes the
            // next Open rebuild from the loaded object.
            if (this.m_aDiaNpcWindow != null)
            {
                this.m_aDiaNpcWindow.RemoveAutoDoTaskAction();
                ItemTipsWindowManager.GetInstance.CloseAllTips();
                RemoveWindowFromList(m_aDiaNpcWindow);
                this.m_aDiaNpcWindow.Clean();
                this.m_aDiaNpcWindow = null;
                this.data = null;
            }            
        }



        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != this.m_aObj)
            {
                // The item and button templates get their data components too, before the window
                // is initialised with data.
                data = UIObject.AddAndCreateConnection<NpcDialogWindowData>(this.m_aObj);
                tm = data;
                UIObject.AddAndCreateConnection<itemSpriteData>(data.itemModel);
                UIObject.AddAndCreateConnection<NpcFunctionData>(data.npcButtonModel);
                m_aDiaNpcWindow = new DiaNpcWindow();
                m_aDiaNpcWindow.Init(data);
                m_aDiaNpcWindow.m_iHost = this;
                AddWindowToList(m_aDiaNpcWindow);
                // Layer 19 is also the layer LoadFontEffectOK gives the font effect.
                TTools.SetLayer(this.m_aObj.transform,19);
                if(isOpenFunctionPanel) {
                    m_aDiaNpcWindow.OpenFunctionPanel(CurrentTaskId);
                } else {
                    m_aDiaNpcWindow.OpenTaskPanel(CurrentTaskId,bFlag);
                }
            }
            // These run even if no object loaded; CheckNpcFunction then adds nothing but still
            // empties the queue.
            OnOpenCallBack();
            CheckNpcFunction();
        }

        /// <summary>
        /// Arguments are stored first so a window still loading shows this task when LoadResObjOk
        /// runs.
        /// </summary>
        public void OpenTaskPanel(int id, bool finish) {
            CurrentTaskId = id;
            bFlag = finish;
			isOpenFunctionPanel = false;
            if(m_aDiaNpcWindow != null) {
                m_aDiaNpcWindow.OpenTaskPanel(CurrentTaskId, bFlag);
            } else {
                Open();
            }          
        }
        public void OpenQuestionAndAnswer(int taskID, QuestionInfo theQuestion)
        {
           
        }
        /// <summary>
        /// The timer is started before the command is queued, so a second call inside 0.2 seconds
        /// is dropped rather than sent twice.
        /// </summary>
        public void AcceptQuestResp(int taskId)
        {
            if (GetInstance().IsAcceptTimeOK())
            {
                GetInstance().StartAcceptTime();
                var command = TEngineFactory.CreateCommand(CommandType.eCmdType_AcceptTask) as AcceptTaskCommand;
                command.nTaskID = taskId;
                CommandManager.GetIns().VQueueCommand(command);   
            }
        }
        /// <summary>
        /// Uses its own timer, so an accept request does not hold back a delivery, or the reverse.
        /// </summary>
        public void TaskDeliverResp(int taskId)
        {
            if (GetInstance().IsSubmitTimeOK())
            {
                GetInstance().StartSubmitTime();
                var command = TEngineFactory.CreateCommand(CommandType.eCmdType_DeliverTask) as DeliverTaskCommand;
                command.nTaskID = taskId;
                CommandManager.GetIns().VQueueCommand(command);   
            }
        }
	    public void OpenFunctionPanel(int id) {
            CurrentTaskId = id;
            isOpenFunctionPanel = true;
            if(m_aDiaNpcWindow != null) {
                m_aDiaNpcWindow.OpenFunctionPanel(CurrentTaskId);
            } else {
                Open();
            }
	    } 
        /// <summary>
        /// Without a live window the button is queued as a Shop entry; otherwise it is added at
        /// once.
        /// </summary>
        public void AddNpcShop(int npcId, byte functionType) {
            if(m_aDiaNpcWindow == null) {
                NpcFunctionType npcData = new NpcFunctionType(npcId, functionType, NPCFunctionTypeEnum.Shop);
                npcFunctionList.Add(npcData);
            } else {
                m_aDiaNpcWindow.AddNpcMenuBtn(npcId, functionType);
            }
        }
        /// <summary>
        /// The instance type is stored in the entry's functionType field and read back by
        /// CheckNpcFunction.
        /// </summary>
        public  void AddDuplicate(int npcId, int instanceType) {
            if(m_aDiaNpcWindow == null) {
                NpcFunctionType npcData = new NpcFunctionType(npcId, instanceType, NPCFunctionTypeEnum.Duplicate);
                npcFunctionList.Add(npcData);
            } else {
                m_aDiaNpcWindow.AddDuplicateBtn(npcId, instanceType);
            }
        }

        /// <summary>
        /// Entries are replayed in the order they were queued; the list is cleared afterwards even
        /// if no window existed, so those entries are then lost.
        /// </summary>
        void CheckNpcFunction() {
            if(npcFunctionList == null) return;
            for(int i = 0; i < npcFunctionList.Count; i ++) {
                if(npcFunctionList[i] != null && m_aDiaNpcWindow != null) {
                    NpcFunctionType npc = npcFunctionList[i];
                    if(npc.type == NPCFunctionTypeEnum.Shop) {
                        // functionType is kept as int, so the shop value is narrowed back to byte
                        // here.
                        m_aDiaNpcWindow.AddNpcMenuBtn(npc.id, (byte)npc.functionType);
                    } else if(npc.type == NPCFunctionTypeEnum.Duplicate) {
                        m_aDiaNpcWindow.AddDuplicateBtn(npc.id, npc.functionType);
                    }
                }
            }
            npcFunctionList.Clear();
        }

        public void StartAcceptTime()
        {
            acceptTaskTime.Start(TASK_TIME);
        }

        public void StartSubmitTime()
        {
            submitTaskTime.Start(TASK_TIME);
        }
        public bool IsAcceptTimeOK()
        {
            return acceptTaskTime.IsOK();
        }
        public bool IsSubmitTimeOK()
        {
            return submitTaskTime.IsOK();
        }

        /// <summary>
        /// 加载任务字体特效
        /// </summary>
        public void LoadFontEff() {
            // Only main-line tasks 9907 and 10019 select an effect id; for any other task the id
            // stays -1 and loading continues only if the table returns an entry for it.
            Table_TaskContent taskInfo = PlayerGameInfo.GetInst().GetMainLineTask();
            if(taskInfo == null) return;
            
            int taskId = taskInfo.questId;
            int fontEffId = -1;
            if(taskId == 9907) {
                fontEffId = 40002;
            }
            if(taskId == 10019) {
                fontEffId = 40009;
            } 
            
            Table_ModelInfo effInfo = TableManager.GetModelInfo(fontEffId);
            if(effInfo == null) return;
            ResourceLoad.Load(effInfo.strFileName, LoadFontEffectOK);
        }

        /// <summary>
        /// A null asset just releases its bundle. Otherwise the instance is created hidden under
        /// the UI camera, 145 units up and scaled by 320, and kept with its path for PlayFontEff.
        /// </summary>
        void LoadFontEffectOK(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) {
            if(obj == null) {                
                ResourceLoad.UnLoadAssetBundle(path, null);
                return;
            }
            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
            go.SetActive(false);
            go.transform.parent = UICamera.mainCamera.transform;
            go.transform.localPosition = new Vector3(0, 145, 0);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one * 320;
            NGUITools.SetLayer(go, 19);
            fontEffObj = go;
            fontEffPath = path;
        }

        /// <summary>
        /// Does nothing until LoadFontEffectOK has stored an object. Cleanup is scheduled only when
        /// a TSEffect is present, one second after its fTime, and it clears both fields so a later
        /// LoadFontEff can load again.
        /// </summary>
        public void PlayFontEff() {
            if(fontEffObj != null) {
                fontEffObj.SetActive(true);
                SoundManager.Play(1548, WindowSoundSource.MainWindow, true);
                TSEffect ts = fontEffObj.GetComponent<TSEffect>();
                if(ts != null) {
                    ts.bAutoDestory = true;
                    OnDestoryFontEffect = () =>
                    {
                        if(ts != null) {
                            ts.transform.parent = null;
                            GameObject.Destroy(ts.gameObject);                          
                        }
                        ResourceLoad.UnLoadAssetBundle(fontEffPath, LoadFontEffectOK, false);
                        fontEffObj = null;
                        fontEffPath = null;
                    };
                    ZLib.Tick.AddDelayCallback(ts.fTime + 1.0f, OnDestoryFontEffect);
                }
            }
        }

        /// <summary>
        /// Fields are written in order: message id 19999, then the type byte, then the NPC id.
        /// </summary>
        public void send19999(byte type, int npcID)
        {
            RequestCommand msg = new RequestCommand();
            msg.add(19999);
            msg.add(type);
            msg.add(npcID);
            Net.VSendMessage(msg);
        }
	}

    /// <summary>
    /// Queued button request; functionType holds a shop function byte or a duplicate instance type,
    /// depending on type.
    /// </summary>
    public class NpcFunctionType {
        public int id;
        public int functionType;
        public DiaNpcWindowManager.NPCFunctionTypeEnum type;
        public NpcFunctionType(int id, int functionType, DiaNpcWindowManager.NPCFunctionTypeEnum type) {
            this.id =  id;
            this.functionType = functionType;
            this.type = type;
        }
    }
}
