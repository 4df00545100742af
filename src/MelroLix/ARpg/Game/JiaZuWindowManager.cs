using System;
using System.Collections.Generic;
using System.Text;

using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

using UnityEngine;

namespace MelroLix.ARpg.Game
{
	public class JiaZuWindowManager : BaseUIWindowManager
	{
		/// <summary>
		/// View object created in LoadResObjOk and cleaned and set to null in Close. While it is
		/// null, the methods that check it return without touching the UI.
		/// </summary>
		private JiaZuWindow window;
		/// <summary>
		/// Data component attached to the loaded prefab. It is null until LoadResObjOk runs. Some
		/// methods check for null first, but others (ClearJiaZuList, OnClickBackEvent, the click
		/// handlers) dereference it directly, so they expect the window to be loaded.
		/// </summary>
		public JiaZuWindowData windowData = null;

        /// <summary>
        /// The player's own JiaZu model, stored by InitMyJiaZuUIInfo. Its member list, skill list,
        /// YiShiTing data, contact fields and honor values are read and edited by most panels in
        /// this class.
        /// </summary>
        public JiaZuInfo myJiaZuInfo = null;

		/// <summary>
		/// Last list page shown. Together with totalPageCount it decides whether the "more" button
		/// appears (while currentPage &lt; totalPageCount) and which page OnClickMoreBtnEvent asks
		/// for next. Both are set only by non-search list results.
		/// </summary>
		public short currentPage = 1;
		/// <summary>
		/// Starts at -1, so before any list page arrives currentPage (1) is never below it and the
		/// "more" button stays hidden.
		/// </summary>
		public short totalPageCount = -1;

		//打开家族之前是否是请求的开服info并判断是否已经有了周常任务
		public bool isOpenTask = false;

        /// <summary>
        /// Back-navigation state read by OnClickBackEvent: -1 main page or nothing open, 1
        /// CangBaoGe, 2 task list, 3 task detail, 4 task-refresh confirm, 5 CangBaoGe-refresh
        /// confirm, 6 search result, 7 skills, 8 YiShiTing, 9 task list opened from outside (back
        /// returns to the activity window), 10 JiaZu list.
        /// </summary>
        private int currentBackFlag = -1;

        //选择用于指示当前按钮的图片控件响应
        private GameObject currentSelectBtnObj = null;

        /// <summary>
        /// Sprite name for the skill detail icon. InitSkillGroupIconName fills it and
        /// OnClickSkillEvent copies it to skillIconSpt.
        /// </summary>
        private string groupSkillIconName = string.Empty;

        /// <summary>
        /// Instance field initializers cannot use this, so these delegate fields reach the manager
        /// through GetInstance(). Because they are stored fields and not new lambdas on each use,
        /// ZLib.Tick.RemoveCallback can find and cancel the same delegate it was given.
        /// </summary>
        private System.Action ClickMembePosition = () => {
            if(GetInstance().windowData != null)
            {
                GetInstance().windowData.jiaZuMemberUI.memberParentTable.Reposition();
            }
        };

        /// <summary>
        /// Runs after a member row's open or close tween: it relays out the member list without the
        /// flag passed on click, then repositions the table once more 0.26 s later. Removing the
        /// pending call first keeps at most one delayed reposition queued, however fast rows are
        /// clicked.
        /// </summary>
        private System.Action ClickMemberFix = () =>
        {
            if (GetInstance().window != null)
            {
                GetInstance().window.RepositionJiaZuMemberList(false);
                ZLib.Tick.RemoveCallback(GetInstance().ClickMembePosition);
                ZLib.Tick.AddDelayCallback(0.26f, GetInstance().ClickMembePosition);
            }
        };

        /// <summary>
        /// Runs after a JiaZu list row toggles. It shows the join button of the last clicked row
        /// again (OnClickJiaZuListItemEvent hides it on collapse), relays out the list, and queues
        /// one more table reposition 0.26 s later, replacing any that is still pending.
        /// </summary>
        private System.Action ClickJiaZuFixUI = () => {
            if(GetInstance().cacheItem != null && GetInstance().cacheItem.joinJiaZuBtnObj != null)
            {
                NGUITools.SetActive(GetInstance().cacheItem.joinJiaZuBtnObj, true);
            }
            if(GetInstance().window != null)
            {
                GetInstance().window.RepositionJiaZuList(false);
            }
            ZLib.Tick.RemoveCallback(GetInstance().ClickJiaZuFixUI2);
            ZLib.Tick.AddDelayCallback(0.26f, GetInstance().ClickJiaZuFixUI2);
        };

        /// <summary>
        /// Second-stage reposition of the JiaZu list table, guarded so that it does nothing once
        /// the window data is gone.
        /// </summary>
        private System.Action ClickJiaZuFixUI2 = () => {
            if(GetInstance().windowData != null && GetInstance().windowData.jiaZuListParentsTable != null)
            {
                GetInstance().windowData.jiaZuListParentsTable.Reposition();
            }
        };

        public JiaZuWindowManager()
		{

		}

		/// <summary>
		/// Returns the view, or null before the prefab has loaded or after Close.
		/// </summary>
		public JiaZuWindow GetWindow()
		{
			if (this.window == null)
			{
				return null;
			}
			return this.window;
		}

		public JiaZuWindowData GetWindowData()
		{
			if (this.windowData == null)
			{
				return null;
			}
			return this.windowData;
		}

		/// <summary>
		/// Creates the manager lazily on first use and runs VInit once. It is stored on UIManager,
		/// so every caller and every delegate field above shares the same instance.
		/// </summary>
		public static JiaZuWindowManager GetInstance()
		{
			if (UIManager.jiaZuWindowManager == null)
			{
				UIManager.jiaZuWindowManager = new JiaZuWindowManager();
				UIManager.jiaZuWindowManager.VInit();
			}
			return UIManager.jiaZuWindowManager;
		}

		/// <summary>
		/// Sets up window loading: prefab path, full-screen mode, loading of the DiKuang frame
		/// (which owns the back button this class installs a handler on), UI depth 3 and window
		/// type.
		/// </summary>
		public override void VInit()
		{
			base.VInit();
			this.strWindowName = "UI/JiazuWindow";
			this.FullScreen = true;
			this.LoadDiKuangWindow = true;
            this.nUIdepth = 3;
            this.WindowType = UIWindowType.JIA_ZU;
		}

        /// <summary>
        /// 重置家族内红点提醒（是否显示）
        /// </summary>
        /// <param name="moduleID">模块ID</param>
        /// <param name="showState">True显示红点</param>
        public void ResetJiaZuRedPointTipState(int moduleID, bool showState)
        {
            // Returns before the window has loaded. Only module ids 8 and 9 map to a red tip; any
            // other id falls through with redTip still null, so nothing changes.
            if(windowData == null)
            {
                return;
            }

            GameObject redTip = null;

            switch(moduleID)
            {
                case 8:     //任务
                    redTip = windowData.jiaZuMainUI.jiaZuTaskRedTip;
                    break;

                case 9:     //异世庭
                    redTip = windowData.jiaZuMainUI.yiShiTingRedTip;
                    break;

                default:
                    break;
            }

            if(redTip != null)
            {
                redTip.SetActive(showState);
            }
        }

		/// <summary>
		/// Only forwards to the base class. Loading then completes in LoadResObjOk.
		/// </summary>
		public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
		{
			base.Open(openCallBack, parameter, info);
		}

        /// <summary>
        /// Read-only view of the back state. Other code can check which sub-panel is showing but
        /// only this class changes it.
        /// </summary>
        public int CurrentBackFlag
        {
            get { return currentBackFlag; }
        }

        /// <summary>
        /// Each case undoes one navigation step and sets the flag for the level below. For example,
        /// from task detail (3) one back shows the task list and sets 2, or 9 if the window was
        /// opened through OpenJiaZuTaskUI; a second back from 2 shows the main page and sets -1; a
        /// back at -1 hits the default branch, which closes the frame and opens the role info
        /// window.
        /// </summary>
        private void OnClickBackEvent()
        {
            switch(currentBackFlag)
            {
                case 1:
                    windowData.jiaZuMainUIObj.SetActive(true);
                    windowData.cangBaoGeUI.currentUIObj.SetActive(false);
                    currentBackFlag = -1;
                    break;

                case 2:
                    windowData.jiaZuMainUIObj.SetActive(true);
                    windowData.taskUI.currentUIObj.SetActive(false);
                    windowData.taskUI.taskMainObj.SetActive(false);
                    windowData.taskUI.taskDetailUI.currentUIObj.SetActive(false);
                    currentBackFlag = -1;
                    break;

                case 3:
                    windowData.taskUI.taskMainObj.SetActive(true);
                    windowData.taskUI.taskDetailUI.currentUIObj.SetActive(false);
                    // The same task list can sit under two different parents, so the flag written
                    // here decides whether the next back goes to the JiaZu main page or to the
                    // activity window.
                    if(isOpenTask)
                    {
                        currentBackFlag = 9;
                    }
                    else
                    {
                        currentBackFlag = 2;
                    }
                    break;

                case 4:
                    //关闭确认框
                    ConfirmWindowManager.GetInstance.Close();
                    currentBackFlag = 2;
                    break;

                // Cases 4 and 5 only close the confirm box opened by a refresh button and put the
                // flag back to the panel under it (task list or CangBaoGe).
                case 5:
                    //关闭确认框
                    ConfirmWindowManager.GetInstance.Close();
                    currentBackFlag = 1;
                    break;

                case 6:
                    // Clearing the search text and calling the change handler brings back the
                    // normal list rows that a search had hidden. That handler also resets the flag
                    // to -1.
                    windowData.input.value = string.Empty;
                    OnInputChangeEvent();
                    currentBackFlag = -1;
                    break;

                case 7:
                    windowData.skillUI.currentUIObj.SetActive(false);
                    windowData.jiaZuMainUIObj.SetActive(true);
                    currentBackFlag = -1;
                    break;

                case 8:
                    windowData.yiShiTingUI.currentUIObj.SetActive(false);
                    windowData.jiaZuMainUIObj.SetActive(true);
                    currentBackFlag = -1;
                    break;

                case 9:
                    // The flag-9 exit leaves this window entirely. isOpenTask is cleared so a
                    // later normal open takes the main-page path in LoadResObjOk.
                    DiKuangWindowManager.GetInstance().OnClickClose(false);
                    ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.defaultWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
                    currentBackFlag = -1;
                    isOpenTask = false;
                    break;

                case 10:
                    //列表界面返回操作
                    NGUITools.SetActive(windowData.jiaZuMainUIObj, true);
                    NGUITools.SetActive(windowData.jiaZuListObj, false);
                    currentBackFlag = -1;
                    break;

                default:
                    // Used when no sub-panel is tracked (flag -1 or any value without a case):
                    // back closes the whole frame and opens the role info window.
                    DiKuangWindowManager.GetInstance().OnClickClose(false);
                    RoleInfoWindowManager.GetInst().Open();
                    break;
            }
        }

        public void UpdateJiaZuInfo(string QQ, string YY, string shaikhWord)
        {
            // The model is updated before the window check, so the new contact data is kept even
            // when the window is closed. Only the QQ and YY labels are refreshed here; the
            // announcement text is not redrawn.
            myJiaZuInfo.QQ = QQ;
            myJiaZuInfo.YY = YY;
            myJiaZuInfo.announce = shaikhWord;

            if(windowData == null)
            {
                return;
            }

            windowData.jiaZuMainUI.QQ.text = string.Format("[b0f5ff]{0}", QQ);
            windowData.jiaZuMainUI.YY.text = string.Format("[b0f5ff]{0}", YY);
        }

        public void ClearJiaZuList()
        {
            // Children are collected first and destroyed in a second loop, because detaching them
            // inside the first loop would shift the indexes GetChild uses.
            int childCount = windowData.jiaZuListParentsTable.transform.childCount;
            List<GameObject> childList = new List<GameObject>();
            GameObject childObj = null;
            for (int i = 0; i < childCount; ++i)
            {
                childObj = windowData.jiaZuListParentsTable.transform.GetChild(i).gameObject;
                // A child named "90000" is the one kept in the table; every other row is removed.
                if(! "90000".Equals(childObj.name))
                {
                    childList.Add(childObj);
                }
            }
            for (int i = 0; i < childList.Count; i++)
            {
                // Destroy only takes effect at the end of the frame, so each row is unparented
                // first. That way the Reposition call below already lays out the table without it.
                childList[i].transform.parent = null;
                UnityEngine.Object.Destroy(childList[i]);
            }
            windowData.moreBtnObj.SetActive(false);
            windowData.jiaZuListParentsTable.Reposition();
        }

        /// <summary>
        /// Runs once the prefab is loaded. It creates the view and data binding, resets the back
        /// state and installs OnClickBackEvent as the frame's back handler, then either requests
        /// task info (opened through OpenJiaZuTaskUI) or builds the normal first screen.
        /// OnOpenCallBack runs even when no object was produced.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
		{
			base.LoadResObjOk(path, obj, parameter, isPoolRes);

			if (null != m_aObj)
			{
				this.window = new JiaZuWindow();
				this.windowData = UIObject.AddAndCreateConnection<JiaZuWindowData>(m_aObj, null);
				this.window.Init(windowData);
				AddWindowToList(this.window);

                currentBackFlag = -1;
                //添加返回按钮回调
                DiKuangWindowManager.GetInstance().backOnClick = this.OnClickBackEvent;

                // A task-list entry from outside skips the main page: the flag is set to 9 first
                // so back leads to the activity window, and the reply is expected to fill the task
                // list.
                if(isOpenTask)
                {
                    currentBackFlag = 9;
                    UI_RequestJiaInfo jiaZuInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                    jiaZuInfoCommand.type = (int)JiaZuRequestType.GetTaskInfo;
                    CommandManager.GetIns().VQueueCommand(jiaZuInfoCommand);
                }
                else
                {
					InitJiaZuUI();
					ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.JiaZu);
				}
			}
			OnOpenCallBack();
		}

        /// <summary>
        /// A GangID above zero means the player belongs to a JiaZu, so its own data is requested.
        /// Otherwise the list table is emptied and page 1 of all JiaZu is requested, so the first
        /// reply starts from an empty table.
        /// </summary>
        public void InitJiaZuUI()
        {
            if (PlayerGameInfo.GetInst().Data.GangID > 0)
            {
                UI_RequestJiaInfo jiaZuInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                jiaZuInfoCommand.type = (int)JiaZuRequestType.GetJiaZuWindowInfo;
                jiaZuInfoCommand.jiaZuId = PlayerGameInfo.GetInst().Data.GangID;
                CommandManager.GetIns().VQueueCommand(jiaZuInfoCommand);
            }
            else
            {
                ClearJiaZuList();
                UI_RequestJiaInfo jiaZuInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                jiaZuInfoCommand.type = (int)JiaZuRequestType.GetJiaZuList;
                jiaZuInfoCommand.pageNum = 1;
                CommandManager.GetIns().VQueueCommand(jiaZuInfoCommand);
            }
        }

		/// <summary>
		/// isOpenTask is reset first so the next plain Open goes to the main page. The view is
		/// cleaned and set to null after base.Close(), and from then on the methods that check
		/// window return early. Sounds and icon resources loaded under the JiaZu keys are released
		/// here.
		/// </summary>
		public override void Close()
		{
            isOpenTask = false;
			RemoveWindowFromList(this.window);
            SoundManager.UnLoadSoundRes(WindowSoundSource.JiaZuWindow);
			base.Close();
			if (this.window != null)
			{
				this.window.Clean();
				this.window = null;
			}
			IconManager.UnLoadResources(ResourcesReferenceTypeEnum.JiaZu);
		}

        public void UpdateMemberInfo(int type, int roleId, byte duty, int jiaZuId, string jiaZuName, string QQ, string YY, int jiaZuLevel)
        {
            // Type 1 is a change of duty for one member, type 2 a join or leave (jiaZuId above
            // zero means join). Any other type does nothing.
            if(type == 1)
            {
                if(windowData == null || windowData.jiaZuMemberUI == null || windowData.jiaZuMemberUI.currentUIObj == null)
                {
                    return;
                }
                // The model is updated before the UI, so the new duty is kept even when the member
                // panel is hidden. Only the first entry with a matching roleId is changed.
                for(int i = 0; i < myJiaZuInfo.memberList.Count; ++i)
                {
                    if(myJiaZuInfo.memberList[i].roleId == roleId)
                    {
                        myJiaZuInfo.memberList[i].duty = duty;
                        break;
                    }
                }
                // Rows exist only while the member panel is built, so job labels are refreshed
                // only when it is active. Every row with the role id gets the new duty text.
                if(windowData.jiaZuMemberUI.currentUIObj.activeSelf)
                {
                    int childCount = windowData.jiaZuMemberUI.memberParentTable.transform.childCount;
                    JiaZuMemberItemInfo itemInfo = null;
                    for (int i = 0; i < childCount; ++i)
                    {
                        itemInfo = windowData.jiaZuMemberUI.memberParentTable.transform.GetChild(i).gameObject.GetComponent<JiaZuMemberItemInfo>();
                        if(itemInfo != null && itemInfo.cachedRoleId == roleId)
                        {
                            itemInfo.jobLbl.text = string.Format("[3cadd2]{0}", GetPostStringByDuty(duty));
                        }
                    }
                }
            }else if(type == 2)
            {
                SpiritInfo playerData = PlayerGameInfo.GetInst().Data;
                if(playerData == null)
                {
                    return;
                }
                // Join branch. The player's own GangID, name and level change only when roleId is
                // the local player, but the voice channel call and the name plate shown over
                // roleId run for any joiner.
                if (jiaZuId > 0)
                {
                    if (roleId == playerData.IndexID)
                    {
                        playerData.GangID = jiaZuId;
                        playerData.Gangname = jiaZuName;
                        playerData.GangLevel = jiaZuLevel;
                    }

                    ChatVoiceManager.GetInst().AddVoiceChannel(ChatChannelType.Family);
                    HealthWindowManager.GetInst().ShowJiaZuName(roleId, jiaZuName);
                    if (roleId == playerData.IndexID)
                    {
                        // A local player with the ZuZhang duty has just created the JiaZu, so the
                        // window reloads its own data in place. Any other local joiner has this
                        // window closed and the welcome window opened, unless the welcome window
                        // is already open.
                        if (duty == (byte)JiaZuMemberPostType.ZuZhang)
                        {
                            this.InitJiaZuUI();
                        }
                        else if (!JiaZuWelcomeWindowManager.GetInstance().IsOpen)
                        {
                            if(GetInstance().IsOpen)
                            {
                                DiKuangWindowManager.GetInstance().OnClickClose(true);
                                GetInstance().Close();
                            }

                            JiaZuWelcomeWindowManager.GetInstance().Open(QQ, YY, jiaZuName);
                        }
                    }

                    SoundManager.Play(1008, WindowSoundSource.MainWindow, true);
                }
                else
                {
                    // Leave branch. Player data is checked again here because the next steps read
                    // it through PlayerGameInfo.
                    if(PlayerGameInfo.GetInst().Data == null)
                    {
                        return;
                    }

                    // GangID -1 makes later checks (InitJiaZuUI, create and join buttons) treat
                    // the player as having no JiaZu.
                    if (roleId == PlayerGameInfo.GetInst().Data.IndexID)
                    {
                        ChatVoiceManager.GetInst().RemoveVoiceChannel(ChatChannelType.Family);
                        PlayerGameInfo.GetInst().Data.GangID = -1;
                        PlayerGameInfo.GetInst().Data.Gangname = null;
                    }
                    HealthWindowManager.GetInst().HideJiaZuName(roleId);
                    // When the local player leaves, the frame is closed and the window opened
                    // again. With GangID now -1, the reload requests the JiaZu list instead of the
                    // old JiaZu's data.
                    if (roleId == PlayerGameInfo.GetInst().Data.IndexID)
                    {
                        if (DiKuangWindowManager.GetInstance().IsOpen)
                        {
                            DiKuangWindowManager.GetInstance().OnClickClose(true);
                        }
                        GetInstance().Open();
                    }
                }    
            }
        }

        /// <summary>
        /// Maps a duty byte to its post text. Unknown duties give an empty string, so the job label
        /// shows only its color code.
        /// </summary>
        private string GetPostStringByDuty(byte duty)
        {
            switch(duty)
            {
                case (byte)JiaZuMemberPostType.ZuZhang:
                    return StringUtil.GetText("族长");
                case (byte)JiaZuMemberPostType.FuZuZhang:
                    return StringUtil.GetText("副族长");
                case (byte)JiaZuMemberPostType.DiXi:
                    return StringUtil.GetText("嫡系精英");
                case (byte)JiaZuMemberPostType.ChengYuan:
                    return StringUtil.GetText("普通成员");

                default:
                    return string.Empty;
            }
        }

        private void ProcessApplyCountDisplay()
        {
			// The applicant badge is an optional child named "applyCount". Every use below is
			// null-checked, so a prefab without it still shows or hides the button.
			Transform applyCountObj = windowData.jiaZuMainUI.applyMemberBtnObj.transform.FindChild("applyCount");

            JiaZuMemberInfo myMemberInfo = myJiaZuInfo.GetMemberOfMyInfo();
            // Only ZuZhang and FuZuZhang get the applicant button and its click handler. For
            // example applyCount 3 shows the badge with "3", and 0 hides it. Every other duty
            // hides both button and badge.
            switch(myMemberInfo.duty)
            {
                case (byte)JiaZuMemberPostType.ZuZhang:
                case (byte)JiaZuMemberPostType.FuZuZhang:
                    windowData.jiaZuMainUI.applyMemberBtnObj.gameObject.SetActive(true);
                    UIEventListener.Get(windowData.jiaZuMainUI.applyMemberBtnObj).onClick = OnClickSelectApplyMemberListEvent;
                    if(applyCountObj != null)
                    {
                        if(myJiaZuInfo.applyCount > 0)
                        {
                            applyCountObj.gameObject.SetActive(true);
							applyCountObj.FindChild("Label").gameObject.GetComponent<UILabel>().text = myJiaZuInfo.applyCount + string.Empty;
						}
						else
						{
							applyCountObj.gameObject.SetActive(false);
						}
                    }
                    break;

                default:
                    if(applyCountObj != null)
                    {
                        applyCountObj.gameObject.SetActive(false);
                    }
                    windowData.jiaZuMainUI.applyMemberBtnObj.gameObject.SetActive(false);
                    break;
            }
           
        }

        public void InitMyJiaZuUIInfo(JiaZuInfo info)
        {
            // Does nothing before the window loads. In that case the incoming info is not stored
            // either, because the assignment comes after this check.
            if (window == null || windowData == null)
            {
                return;
            }
            this.myJiaZuInfo = info;
            // If the info dialog is open, only that dialog is refreshed from the new data and the
            // main page is left as it is.
            if (windowData.jiaZuInfoUI.currentUIObj.activeSelf)
            {
                OpenInternalUI((int)JiaZUDialogType.JIAZU_INFO_DIALOG);
                return;
            }
            // The main page is built only while the view's isNeedRefresh flag is set. Clearing it
            // here means later replies update myJiaZuInfo without rebuilding the page.
            if (!window.isNeedRefresh)
            {
                return;
            }
            window.isNeedRefresh = false;

            windowData.jiaZuMainUIObj.SetActive(true);
            windowData.jiaZuListObj.SetActive(false);
            windowData.createJiaZuUI.dialogObj.SetActive(false);

            // The red tip states come from the main window's per-module table. A module id missing
            // from the table leaves its tip as the prefab set it.
            bool btnState = false;
            if(MainWindowManager.GetInstance().moduleRedTipStates.TryGetValue(8, out btnState))
            {
                //任务界面红点显示状态
                ResetJiaZuRedPointTipState(8, btnState);
            }
            if(MainWindowManager.GetInstance().moduleRedTipStates.TryGetValue(9, out btnState))
            {
                //异世庭界面红点显示状态
                ResetJiaZuRedPointTipState(9, btnState);
            }
         
            // Uses the member entry of the local player in myJiaZuInfo to decide what applicant
            // controls to show, so info must already hold that member.
            ProcessApplyCountDisplay();

            // Each function button gets the same setup: background shown, "选中框" frame hidden, its
            // own click handler, and the shared press handler that shows the frame while the
            // button is held.
            windowData.jiaZuMainUI.cangBaoGeBtnObj.transform.FindChild("Background").gameObject.SetActive(true);
            windowData.jiaZuMainUI.cangBaoGeBtnObj.transform.FindChild("选中框").gameObject.SetActive(false);
            UIEventListener.Get(windowData.jiaZuMainUI.cangBaoGeBtnObj).onClick = OnClickCangBaoGeEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.cangBaoGeBtnObj).onPress = OnPressJizZuFunctionEvent;

            windowData.jiaZuMainUI.jiaZuStoreBtnObj.transform.FindChild("Background").gameObject.SetActive(true);
            windowData.jiaZuMainUI.jiaZuStoreBtnObj.transform.FindChild("选中框").gameObject.SetActive(false);
            UIEventListener.Get(windowData.jiaZuMainUI.jiaZuStoreBtnObj).onClick = OnClickStoreEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.jiaZuStoreBtnObj).onPress = OnPressJizZuFunctionEvent;

            windowData.jiaZuMainUI.yiShiTingBtnObj.transform.FindChild("Background").gameObject.SetActive(true);
            windowData.jiaZuMainUI.yiShiTingBtnObj.transform.FindChild("选中框").gameObject.SetActive(false);
            UIEventListener.Get(windowData.jiaZuMainUI.yiShiTingBtnObj).onClick = OnClickYiShiTingEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.yiShiTingBtnObj).onPress = OnPressJizZuFunctionEvent;
            
            windowData.jiaZuMainUI.douJiGeBtnObj.transform.FindChild("Background").gameObject.SetActive(true);
            windowData.jiaZuMainUI.douJiGeBtnObj.transform.FindChild("选中框").gameObject.SetActive(false);
            UIEventListener.Get(windowData.jiaZuMainUI.douJiGeBtnObj).onClick = OnClickDouJiGeEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.douJiGeBtnObj).onPress = OnPressJizZuFunctionEvent;

            windowData.jiaZuMainUI.jiaZuTaskBtnObj.transform.FindChild("Background").gameObject.SetActive(true);
            windowData.jiaZuMainUI.jiaZuTaskBtnObj.transform.FindChild("选中框").gameObject.SetActive(false);
            UIEventListener.Get(windowData.jiaZuMainUI.jiaZuTaskBtnObj).onClick = OnClickJiaZuTaskEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.jiaZuTaskBtnObj).onPress = OnPressJizZuFunctionEvent;

            UIEventListener.Get(windowData.jiaZuMainUI.selectJiaZuInfoBtnObj).onClick = OnClickSelectJiaZuInfoEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.memberBtnObj).onClick = OnClickSelectMemberListEvent;
            UIEventListener.Get(windowData.jiaZuMainUI.jiaZuListBtnObj).onClick = OnClickSelectJiaZuListEvent;

            // Header labels are filled from the info passed in, which is now also stored in
            // myJiaZuInfo.
            windowData.jiaZuMainUI.jiaZuNameLbl.text = info.jName;
            windowData.jiaZuMainUI.zhanLiMix.SetCombatPowerStr(info.battlePawer);
            windowData.jiaZuMainUI.QQ.text = string.Format("[b0f5ff]{0}", info.QQ);
            windowData.jiaZuMainUI.YY.text = string.Format("[b0f5ff]{0}", info.YY);
            windowData.jiaZuMainUI.onlineMemberCountLbl.text = StringUtil.GetText("[3cadd2]在线人数 {0}", info.GetMemberOnLineCount());
            windowData.jiaZuMainUI.desLbl.text = info.announce;
        }

        /// <summary>
        /// 选中图片显示相应
        /// </summary>
        /// <param name="btnObj">需要显示响应的按钮</param>
        private void SelectBtn(GameObject btnObj)
        {
            // Only one "选中框" frame stays lit: the one from the previous click is hidden before the
            // clicked button's frame is shown. The clicked object must have that child.
            if(currentSelectBtnObj != null)
            {
                currentSelectBtnObj.SetActive(false);
            }
            currentSelectBtnObj = btnObj.transform.FindChild("选中框").gameObject;
            currentSelectBtnObj.SetActive(true);
        }

        private void OnClickCangBaoGeEvent(GameObject obj)
        {
            // Marks the button and only sends the request. The CangBaoGe panel is not shown until
            // InitCangBaoGeUI is called with the data.
            SelectBtn(obj);

            UI_RequestJiaInfo jiaInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            jiaInfoCommand.type = (int)JiaZuRequestType.RequestUIInfo;
            CommandManager.GetIns().VQueueCommand(jiaInfoCommand);
        }

        private void OnClickStoreEvent(GameObject obj)
        {
            SelectBtn(obj);

            // The store button only marks itself and shows a message; no request is sent.
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开放，敬请期待！"));
        }
        
		private void OnPressJizZuFunctionEvent(GameObject obj, bool isok)
		{
			// Shows the selection frame while the press lasts and hides it on release. SelectBtn's
			// tracked frame is not updated here.
			if (isok)
			{
				obj.transform.FindChild("选中框").gameObject.SetActive(true);
			}
			else
			{
				obj.transform.FindChild("选中框").gameObject.SetActive(false);
			}
		}

		private void OnClickYiShiTingEvent(GameObject obj)
		{
			SelectBtn(obj);

			// YiShiTing is built at once from myJiaZuInfo, which is already loaded, so no request
			// is sent before the panel opens.
			this.InitYiShiTingUI();

            currentBackFlag = 8;
		}

        private void OnClickDouJiGeEvent(GameObject obj)
        {
            SelectBtn(obj);

            // Opens the skill panel on the base group, then sets flag 7 so back returns to the
            // main page.
            InitSkillUI((int)JiaZuSkillType.BaseSkill);

            currentBackFlag = 7;
        }

        private void OnClickJiaZuTaskEvent(GameObject obj)
        {
            SelectBtn(obj);

            // The task panel needs fresh task data, so this only sends the request; InitTaskUI
            // builds the panel.
            UI_RequestJiaInfo jiaInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            jiaInfoCommand.type = (int)JiaZuRequestType.GetTaskInfo;
            CommandManager.GetIns().VQueueCommand(jiaInfoCommand);
        }

        public void OpenJiaZuTaskUI()
        {
            // The flag must be set before Open so that LoadResObjOk takes the task path and sends
            // the task request. If the window is already open, only the flag changes and nothing
            // is requested.
            isOpenTask = true;
            if(! GetInstance().IsOpen)
            {
                GetInstance().Open();
            }
        }

        public void UpdateCangBaoGeUIItemInfo(int itemKey)
        {
            // Marks the first row whose cached key matches as redeemed (button hidden, redeemed
            // mark shown). A key with no row changes nothing. Every child must carry
            // JiaZuCBGItemData.
            int childCount = windowData.cangBaoGeUI.itemListParentTable.transform.childCount;
            GameObject childObj = null;
            JiaZuCBGItemData itemInfo = null;
            for(int i = 0; i < childCount; ++i)
            {
                childObj = windowData.cangBaoGeUI.itemListParentTable.transform.GetChild(i).gameObject;
                itemInfo = childObj.GetComponent<JiaZuCBGItemData>();
                if(itemInfo.cachedItemKey == itemKey)
                {
                    itemInfo.redeemBtnObj.SetActive(false);
                    itemInfo.redeemedObj.SetActive(true);
                    break;
                }
            }
        }

        /// <summary>
        /// 初始化藏宝阁UI
        /// </summary>
        /// <param name="refreshMs">剩余刷新时间</param>
        /// <param name="itemList">商品信息列表</param>
        public void InitCangBaoGeUI(long refreshMs, List<JiaZuCangBaoGeItemInfo> itemList)
        {
            // Returns before the window loads. Afterwards the flag is set to 1, both for back
            // navigation and so RefreshMemberHonor knows to update this panel's honor label.
            if (windowData == null)
            {
                return;
            }

            currentBackFlag = 1;

            windowData.jiaZuMainUIObj.SetActive(false);
            windowData.cangBaoGeUI.currentUIObj.SetActive(true);

      
            // The token count on the refresh button is capped at 99; for example 150 tokens shows
            // "刷新(99)". The task panel shows the same count without a cap.
            int count = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount((int)MelroLix.ARpg.GameInfo.Table.StoreType.FamilyBoxCoin);
            windowData.cangBaoGeUI.refreshBtnDesLbl.text = StringUtil.GetText("[b0f5ff]刷新({0})", Mathf.Min(count, 99));
            UIEventListener.Get(windowData.cangBaoGeUI.refreshBtnObj).onClick = OnClickCangBaoGeRefreshEvent;


            // The CountDown component is added only once and restarted after that, so repeated
            // calls do not stack timers. This countdown has no completion callback.
            CountDown countDown = windowData.cangBaoGeUI.autoRefreshTimeLbl.gameObject.GetComponent<CountDown>();
            if (countDown == null)
            {
                windowData.cangBaoGeUI.autoRefreshTimeLbl.gameObject.AddComponent<CountDown>().StartRun(string.Empty, refreshMs, 1);
            }
            else
            {
                countDown.StartRun(string.Empty, refreshMs, 1);
            }


            windowData.cangBaoGeUI.selfContributionLbl.text = string.Format("[b0f5ff]{0}", myJiaZuInfo.GetMemberOfMyInfo().totalHonor);


            // Rows from the previous call are detached and destroyed before new ones are made, so
            // the table holds only this result.
            int childCount = windowData.cangBaoGeUI.itemListParentTable.transform.childCount;
            List<GameObject> itemList1 = new List<GameObject>();
            for (int i = 0; i < childCount; ++i)
            {
                itemList1.Add(windowData.cangBaoGeUI.itemListParentTable.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < itemList1.Count; ++i)
            {
                itemList1[i].transform.parent = null;
                UnityEngine.Object.Destroy(itemList1[i]);
            }

            GameObject itemObj = null;
            JiaZuCangBaoGeItemInfo goodInfo = null;
            JiaZuCBGItemData uiInfo = null;
            Table_ItemContent itemContent = null;
            for (int i = 0; i < itemList.Count; i++)
            {
                goodInfo = itemList[i];

                // Goods whose item model id is not in the item table are skipped, so fewer rows
                // than itemList entries can appear.
                itemContent = TableManager.GetItemContent(goodInfo.itemModeId);
                if(itemContent == null)
                {
                    continue;
                }
                
                itemObj = UnityEngine.Object.Instantiate(windowData.cangBaoGeUI.itemTemplateObj) as GameObject;
                itemObj.transform.parent = windowData.cangBaoGeUI.itemListParentTable.transform;
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;
                
                uiInfo = itemObj.GetComponent<JiaZuCBGItemData>();
                IconManager.SetIcon(ResourcesReferenceTypeEnum.JiaZu, uiInfo.iconSpt, itemContent.icon_id);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.JiaZu, uiInfo.qualitySpt, itemContent.GetEquipQualityIconId(false));

                uiInfo.nameLbl.text = string.Format("[3cadd2]{0}", itemContent.name);
                uiInfo.consumeCountLbl.text = string.Format("[b0f5ff]{0}", goodInfo.needValue);

                // Key, price and model id are kept on the row because the click and redeem
                // handlers read them back from it.
                uiInfo.cachedItemKey = goodInfo.itemKey;
                uiInfo.cachedNeetValue = goodInfo.needValue;
                uiInfo.cachedItemModeId = goodInfo.itemModeId;
                UIEventListener.Get(uiInfo.itemBtnObj).onClick = OnClickCangBaoGeItemEvent;
                // Redeemable rows show the redeem button and get its handler. Other rows show only
                // the redeemed mark and get no redeem handler.
                if (goodInfo.isCanRedeem)
                {
                    uiInfo.redeemBtnObj.SetActive(true);
                    uiInfo.redeemedObj.SetActive(false);
                    UIEventListener.Get(uiInfo.redeemBtnObj).onClick = OnClickRedeemItemEvent;
                }
                else
                {
                    uiInfo.redeemBtnObj.SetActive(false);
                    uiInfo.redeemedObj.SetActive(true);
                }
            }
            windowData.cangBaoGeUI.itemListParentTable.Reposition();
        }

        /// <summary>
        /// 家族任务界面自动刷新时间完成回调
        /// </summary>
        private void onRefreshTimeOver()
        {
            // Called by the task countdown when it reaches zero. It requests task info again so
            // the list is rebuilt with the new tasks.
            UI_RequestJiaInfo jiaInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            jiaInfoCommand.type = (int)JiaZuRequestType.GetTaskInfo;
            CommandManager.GetIns().VQueueCommand(jiaInfoCommand);
        }

        /// <summary>
        /// 初始化家族任务界面
        /// </summary>
        /// <param name="refreshMs">刷新倒计时时间</param>
        /// <param name="completedCount">已经完成的任务数</param>
        /// <param name="taskList">任务集合</param>
        public void InitTaskUI(long refreshMs, int completedCount, List<JiaZuTaskInfo> taskList)
        {
            // Returns before the window loads. The flag is set to 9 or 2 so back either returns to
            // the activity window or to the JiaZu main page.
            if(windowData == null || windowData.jiaZuMainUIObj == null)
            {
                return;
            }

            if(isOpenTask)
            {
                currentBackFlag = 9;
            }
            else
            {
                currentBackFlag = 2;
            }

            windowData.jiaZuMainUIObj.SetActive(false);
            windowData.taskUI.currentUIObj.SetActive(true);
            windowData.taskUI.taskMainObj.SetActive(true);
            windowData.taskUI.taskDetailUI.currentUIObj.SetActive(false);

            UIEventListener.Get(windowData.taskUI.refreshBtnObj).onClick = OnClickRefreshTaskListEvent;
            int count = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount((int)MelroLix.ARpg.GameInfo.Table.StoreType.FamilyBoxCoin);
            // This count is shown uncapped, unlike the CangBaoGe label.
            windowData.taskUI.refreshBtnDesLbl.text = StringUtil.GetText("[b0f5ff]刷新({0})", count);

            // The countdown is reused if present, and its completion callback requests fresh task
            // info.
            CountDown countDown = windowData.taskUI.autoRefreshTimeLbl.gameObject.GetComponent<CountDown>();
            if (countDown == null)
            {
                windowData.taskUI.autoRefreshTimeLbl.gameObject.AddComponent<CountDown>().StartRun(string.Empty, refreshMs, 1, onRefreshTimeOver);
            }
            else
            {
                countDown.StartRun(string.Empty, refreshMs, 1, onRefreshTimeOver);
            }
             
            // Progress reads completed/total. When every task is done, for example 5 of 5, the
            // refresh button's parent is hidden; otherwise it is shown.
            windowData.taskUI.taskProgressLbl.text = string.Format("[b0f5ff]{0}/{1}", completedCount, taskList.Count);
            if(completedCount == taskList.Count)
            {
                NGUITools.SetActive(windowData.taskUI.refreshBtnObj.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(windowData.taskUI.refreshBtnObj.transform.parent.gameObject, true);
            }
            // Old task rows are removed first, so the list shows only this result.
            ClearListInfo(windowData.taskUI.taskListParentTable);

            JiaZuTaskInfo taskInfo = null;
            GameObject obj = null;
            JiaZuTaskInfoData itemInfo = null;
            for (int i = 0; i < taskList.Count; ++i)
            {
                taskInfo = taskList[i];
                obj = UnityEngine.Object.Instantiate(windowData.taskUI.taskTemplateObj) as GameObject;
                obj.transform.parent = windowData.taskUI.taskListParentTable.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                itemInfo = obj.GetComponent<JiaZuTaskInfoData>();
                // The task content row must exist for every task id; its name, quality and stars
                // are read without a null check.
                Table_TaskContent taskContent = TableManager.GetTaskContent(taskInfo.taskId);
                itemInfo.taskNameLbl.text = taskContent.questName;
                itemInfo.cachedTaskId = taskInfo.taskId;
                itemInfo.cachedTaskState = taskInfo.state;
                // Tasks in states 2 and 3 show the progress mark and have their collider turned
                // off, so they cannot be clicked to open the detail.
                if(taskInfo.state == 2 || taskInfo.state == 3)
                {
                    obj.GetComponent<BoxCollider>().enabled = false;
                    itemInfo.progressStateObj.SetActive(true);
                }
                else
                {
                    itemInfo.progressStateObj.SetActive(false);
                }
                UIEventListener.Get(obj).onClick = OnClickTaskEvent;

                // Quality decides both background and stars; for example quality 2 lights the
                // first 3 stars of the row and hides the rest.
                int starCount = GetStarCountByTaskQuality((int)taskContent.quality);
                itemInfo.bgSpt.spriteName = GetTaskBgSpriteNameByTaskQuality((int)taskContent.quality);
                for(int j = 0; j < itemInfo.starObjList.Count; ++j)
                {
                    if(j < starCount)
                    {
                        itemInfo.starObjList[j].SetActive(true);
                    }
                    else
                    {
                        itemInfo.starObjList[j].SetActive(false);
                    }
                }
            }
            windowData.taskUI.taskListParentTable.Reposition();


            // When one task is already running, the panel jumps straight to its detail and
            // returns. Only the first running task is used.
            for(int i = 0; i < taskList.Count; ++i)
            {
                if(taskList[i].state == (int)TaskState.Running)
                {
                    if(isOpenTask)
                    {
                        currentBackFlag = 9;
                    }
                    else
                    {
                        currentBackFlag = 2;
                    }
                    this.ProcessTaskDetail(taskList[i].taskId, taskList[i].state);
                    return;
                }
            }

        }

        public void GoOnTask(int taskId, int state)
        {
            DiKuangWindowManager.GetInstance().OnClickClose(true);
        }

        /// <summary>
        /// Only acts while the detail panel is showing. The cancelled task's row is reset to
        /// NotStart so reopening it offers Accept, and the detail buttons are switched at once
        /// without waiting for a rebuild.
        /// </summary>
        public void InitCancelTaskUI(int taskId)
        {
            if(windowData == null)
            {
                return;
            }

            if(windowData.taskUI.taskDetailUI.currentUIObj.activeSelf)
            {
                int childCount = windowData.taskUI.taskListParentTable.transform.childCount;
                for(int i = 0; i < childCount; ++i)
                {
                    JiaZuTaskInfoData tjInfo = windowData.taskUI.taskListParentTable.transform.GetChild(i).gameObject.GetComponent<JiaZuTaskInfoData>();
                    if(tjInfo != null && tjInfo.cachedTaskId == taskId)
                    {
                        tjInfo.cachedTaskState = (int)TaskState.NotStart;
                        break;
                    }
                }
                currentBackFlag = 3;
                windowData.taskUI.taskDetailUI.acceptBtnObj.SetActive(true);
                windowData.taskUI.taskDetailUI.cancelBtnObj.SetActive(false);
                // The button's name carries the task id, which OnClickAcceptTaskEvent parses back.
                windowData.taskUI.taskDetailUI.acceptBtnObj.name = taskId + string.Empty;
                UIEventListener.Get(windowData.taskUI.taskDetailUI.acceptBtnObj).onClick = OnClickAcceptTaskEvent;
            }
        }

        private void OnClickTaskEvent(GameObject obj)
        {
            // The flag and panel switch are set before the component check, so a clicked object
            // without JiaZuTaskInfoData still leaves the detail panel shown, just empty.
            currentBackFlag = 3;

            windowData.taskUI.taskMainObj.SetActive(false);
            windowData.taskUI.taskDetailUI.currentUIObj.SetActive(true);

            JiaZuTaskInfoData infoData = obj.GetComponent<JiaZuTaskInfoData>();
            if(infoData == null)
            {
                return;
            }
            this.ProcessTaskDetail(infoData.cachedTaskId, infoData.cachedTaskState);
        }

        private void ProcessTaskDetail(int taskId, int taskState)
        {
            // Shows the whole task chain (panel on, list off, detail on) instead of assuming the
            // caller did, because InitTaskUI calls this straight after building the list.
            windowData.jiaZuMainUIObj.SetActive(false);
            windowData.taskUI.currentUIObj.SetActive(true);
            windowData.taskUI.taskMainObj.SetActive(false);
            windowData.taskUI.taskDetailUI.currentUIObj.SetActive(true);
            Table_TaskContent taskContent = TableManager.GetTaskContent(taskId);
            windowData.taskUI.taskDetailUI.taskNameLbl.text = taskContent.questName;

            windowData.taskUI.taskDetailUI.taskDetailTitleNameLbl.text = taskContent.questName;

            //adjust arrow position
            float halfWith = windowData.taskUI.taskDetailUI.taskNameLbl.width / 2f;
            // Arrows sit 30 units outside the title on each side. For example a title 200 wide and
            // arrows 40 wide give x = ±(100 + 20 + 30) = ±150.
            float spriteHalfWidth = windowData.taskUI.taskDetailUI.leftArrowSpt.width / 2f;
            windowData.taskUI.taskDetailUI.leftArrowSpt.transform.localPosition = new Vector3(-(halfWith + spriteHalfWidth + 30.0f), 0, 0);
            windowData.taskUI.taskDetailUI.rightArrowSpt.transform.localPosition = new Vector3((halfWith + spriteHalfWidth + 30.0f), 0, 0);

            windowData.taskUI.taskDetailUI.taskDesLbl.text = string.Format("[b0f5ff]{0}", taskContent.description);
            // Accept and cancel buttons carry the task id in their names for the click handlers.
            // Completed and HaveReceived show neither button; any other state leaves the buttons
            // as they were.
            switch(taskState)
            {
                case (int)TaskState.NotStart:
                    windowData.taskUI.taskDetailUI.acceptBtnObj.SetActive(true);
                    windowData.taskUI.taskDetailUI.cancelBtnObj.SetActive(false);
                    windowData.taskUI.taskDetailUI.acceptBtnObj.name = taskId + string.Empty;
                    UIEventListener.Get(windowData.taskUI.taskDetailUI.acceptBtnObj).onClick = OnClickAcceptTaskEvent;
                    break;
                case (int)TaskState.Running:
                    windowData.taskUI.taskDetailUI.acceptBtnObj.SetActive(false);
                    windowData.taskUI.taskDetailUI.cancelBtnObj.SetActive(true);
                    windowData.taskUI.taskDetailUI.cancelBtnObj.name = taskId + string.Empty;
                    UIEventListener.Get(windowData.taskUI.taskDetailUI.cancelBtnObj).onClick = OnClickCancelTaskEvent;
                    break;
                case (int)TaskState.Completed:
                    windowData.taskUI.taskDetailUI.acceptBtnObj.SetActive(false);
                    windowData.taskUI.taskDetailUI.cancelBtnObj.SetActive(false);
                    break;
                case (int)TaskState.HaveReceived:
                    windowData.taskUI.taskDetailUI.acceptBtnObj.SetActive(false);
                    windowData.taskUI.taskDetailUI.cancelBtnObj.SetActive(false);
                    break;
            }
            if(taskState == (int)TaskState.Completed)
            {
                windowData.taskUI.taskDetailUI.progressStateObj.SetActive(true);
            }
            else
            {
                windowData.taskUI.taskDetailUI.progressStateObj.SetActive(false);
            }

            windowData.taskUI.taskDetailUI.bgSpt.spriteName = GetTaskBgSpriteNameByTaskQuality((int)taskContent.quality);
            int starCount = GetStarCountByTaskQuality((int)taskContent.quality);
            for(int i = 0; i < windowData.taskUI.taskDetailUI.starObjList.Count; ++i)
            {
                if(i < starCount)
                {
                    windowData.taskUI.taskDetailUI.starObjList[i].gameObject.SetActive(true);
                }
                else
                {
                    windowData.taskUI.taskDetailUI.starObjList[i].gameObject.SetActive(false);
                }
            }

			// The track text is generated first, then its line breaks are replaced with three
			// spaces so it fits on one line in the target label.
			taskContent.SetTaskTrackInfo(false);
			windowData.taskUI.taskDetailUI.taskTargetLbl.text = string.Format("[b0f5ff]{0}", taskContent.trackDisplay.trackInfo.Replace("\n", "   "));

            // All three reward blocks are hidden first, so only reward types that appear in the
            // task's reward list are shown.
            windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject.SetActive(false);
            windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.gameObject.SetActive(false);
            windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.gameObject.SetActive(false);

			Vector3 expLblSize = Vector3.zero;
			Vector3 prestigeLblSize = Vector3.zero;
			Vector3 contributionLblSize = Vector3.zero;

            for (int i = 0; i < taskContent.rewardList.Count; ++i)
            {
                for (int j = 0; j < taskContent.rewardList[i].itemList.Count; ++j)
                {
		            TaskItemInfo taskItemInfo = taskContent.rewardList[i].itemList[j];
                    switch(taskItemInfo.ModelID)
                    {
                        // The experience amount is computed from the base number, monster count
                        // and percent, and written into the shared reward entry only while
                        // displaying. The base value is restored afterwards, so the next display
                        // starts from the table value again.
                        case (int)ItemType.ExpTask:
							var baseItemNum = taskItemInfo.ItemNum;
							taskItemInfo.ItemNum = TableManager.GetTaskRewardExpCount(taskItemInfo.ItemNum, taskItemInfo.Monster_count, taskItemInfo.CurrentPercenExp);

                            if (taskItemInfo.ItemNum > 0)
                            {
                                windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject.SetActive(true);
                                windowData.taskUI.taskDetailUI.expCountLbl.text = string.Format("[b0f5ff]{0}", taskItemInfo.ItemNum);
                                expLblSize = NGUIMath.CalculateRelativeWidgetBounds(windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.transform).size;
                                BoxCollider collider = windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject.GetComponent<BoxCollider>();
                                if (collider != null)
                                {
                                    // The collider covers the block's measured width at a height
                                    // of 25, and is shifted right by 36/97 of that width; for
                                    // example a width of 97 puts the center at x = 36.
                                    collider.size = new Vector3(expLblSize.x, 25f, 0f);
                                    collider.center = new Vector3(expLblSize.x * 36f / 97f, 0f, 0f);
                                    // Names "1", "2" and "3" tell OnPressTaskRewardEvent which tip
                                    // to show.
                                    windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject.name = "1";
                                    UIEventListener.Get(windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject).onPress = OnPressTaskRewardEvent;
                                }
                            }
                            else
                            {
                                windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject.SetActive(false);
                            }
                            taskItemInfo.ItemNum = baseItemNum;
                            break;

                        case (int)ItemType.Honor:

                            if(taskItemInfo.ItemNum > 0)
                            {
                                windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.gameObject.SetActive(true);
                                windowData.taskUI.taskDetailUI.prestigeCountLbl.text = string.Format("[b0f5ff]{0}", taskItemInfo.ItemNum);
								prestigeLblSize = NGUIMath.CalculateRelativeWidgetBounds(windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.transform).size;
                                BoxCollider collider = windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.gameObject.GetComponent<BoxCollider>();
                                if(collider != null)
                                {
                                    collider.size = new Vector3(prestigeLblSize.x, 25f, 0f);
                                    collider.center = new Vector3(prestigeLblSize.x * 36f / 97f, 0f, 0f);
                                    windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.gameObject.name = "2";
                                    UIEventListener.Get(windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.gameObject).onPress = OnPressTaskRewardEvent;
                                }
                            }
                            else
                            {
                                windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.gameObject.SetActive(false);
                            }
                            
                            break;

                        case (int)ItemType.Gongxian:
                            if(taskItemInfo.ItemNum > 0)
                            {
                                windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.gameObject.SetActive(true);
                                windowData.taskUI.taskDetailUI.contributionCountLbl.text = string.Format("[b0f5ff]{0}", taskItemInfo.ItemNum);
								contributionLblSize = NGUIMath.CalculateRelativeWidgetBounds(windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.transform).size;
                                BoxCollider collider = windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.gameObject.GetComponent<BoxCollider>();
                                if (collider != null)
                                {
                                    collider.size = new Vector3(contributionLblSize.x, 25f, 0f);
                                    collider.center = new Vector3(contributionLblSize.x * 36f / 97f, 0f, 0f);
                                    windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.gameObject.name = "3";
                                    UIEventListener.Get(windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.gameObject).onPress = OnPressTaskRewardEvent;
                                }
                            }
                            else
                            {
                                windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.gameObject.SetActive(false);
                            }
                            break;
                    }
                }
            }

			// Blocks are placed left to right, 20 units apart. With the first block at x 0 and
			// widths 100, 60 and 80, the second sits at 0 + 50 + 30 + 20 = 100 and the third at
			// 100 + 30 + 40 + 20 = 190. A missing reward keeps a size of zero, leaving only the
			// 20-unit gap.
			Vector3 firstPos = windowData.taskUI.taskDetailUI.expCountLbl.transform.parent.gameObject.transform.localPosition;
			Vector3 secondPos = windowData.taskUI.taskDetailUI.prestigeCountLbl.transform.parent.transform.localPosition = 
				new Vector3(firstPos.x + expLblSize.x / 2f + prestigeLblSize.x / 2f + 20f, firstPos.y, firstPos.z);
			windowData.taskUI.taskDetailUI.contributionCountLbl.transform.parent.transform.localPosition = new Vector3(secondPos.x + prestigeLblSize.x / 2f
				+ contributionLblSize.x / 2f + 20f, secondPos.y, secondPos.z);
        }

        private void OnPressTaskRewardEvent(GameObject obj, bool isPress)
        {
            // The block's name (1 experience, 2 prestige, 3 contribution) picks the tip. It is
            // shown while pressed and hidden on release; other numbers do nothing.
            int index = int.Parse(obj.name);
            if (isPress)
            {
                switch (index)
                {
                    case 1:
                        windowData.taskUI.taskDetailUI.expCountLblTip.SetActive(true);
                        break;

                    case 2:
                        windowData.taskUI.taskDetailUI.prestigeCountLblTip.SetActive(true);
                        break;

                    case 3:
                        windowData.taskUI.taskDetailUI.contributionCountLblTip.SetActive(true);
                        break;
                }
            }
            else
            {
                switch (index)
                {
                    case 1:
                        windowData.taskUI.taskDetailUI.expCountLblTip.SetActive(false);
                        break;

                    case 2:
                        windowData.taskUI.taskDetailUI.prestigeCountLblTip.SetActive(false);
                        break;

                    case 3:
                        windowData.taskUI.taskDetailUI.contributionCountLblTip.SetActive(false);
                        break;
                }
            }
        }

        private void OnClickCancelTaskEvent(GameObject obj)
        {
            // The button's name holds the task id set by ProcessTaskDetail or InitCancelTaskUI.
            // The panel is updated when the reply arrives, not here.
            int taskId = int.Parse(obj.name);

            UI_RequestJiaInfo jiaInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            jiaInfoCommand.type = (int)JiaZuRequestType.CancelTask;
            jiaInfoCommand.taskId = taskId;
            CommandManager.GetIns().VQueueCommand(jiaInfoCommand);
        }

        private void OnClickAcceptTaskEvent(GameObject obj)
        {
            // Same id-in-name scheme as cancel, but with the AcceptTask request type.
            int taskId = int.Parse(obj.name);

            UI_RequestJiaInfo jiaInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            jiaInfoCommand.type = (int)JiaZuRequestType.AcceptTask;
            jiaInfoCommand.taskId = taskId;
            CommandManager.GetIns().VQueueCommand(jiaInfoCommand);
        }

        public void InitTaskUIOfBox(int starCount, List<int> boxStateList)
        {
            // Box states only matter while the task panel is open; otherwise the call does
            // nothing. boxStateList must not be longer than boxBtnObjList.
            if(windowData == null)
            {
                return;
            }
            if(windowData.taskUI.currentUIObj.activeSelf)
            {
                for(int i = 0; i < boxStateList.Count; ++i)
                {
                    // State 1 hides both the glow and the opened look, state 2 shows the glow, and
                    // state 3 shows the opened look. The RotateEffet component is added only the
                    // first time a box reaches state 2.
                    switch(boxStateList[i])
                    {
                        case 1:
                            windowData.taskUI.boxBtnObjList[i].transform.FindChild("SpriteEff").gameObject.SetActive(false);
                            windowData.taskUI.boxBtnObjList[i].transform.FindChild("打开后显示").gameObject.SetActive(false);
                            break;

                        case 2:
                            windowData.taskUI.boxBtnObjList[i].transform.FindChild("SpriteEff").gameObject.SetActive(true);
                            windowData.taskUI.boxBtnObjList[i].transform.FindChild("打开后显示").gameObject.SetActive(false);
                            if(windowData.taskUI.boxBtnObjList[i].transform.FindChild("SpriteEff").GetComponent<RotateEffet>() == null)
                            {
                                windowData.taskUI.boxBtnObjList[i].transform.FindChild("SpriteEff").gameObject.AddComponent<RotateEffet>();
                            }
                            break;

                        case 3:
                            windowData.taskUI.boxBtnObjList[i].transform.FindChild("SpriteEff").gameObject.SetActive(false);
                            windowData.taskUI.boxBtnObjList[i].transform.FindChild("打开后显示").gameObject.SetActive(true);
                            break;

                        default:
                            break;
                    }
                    // The state is stored in the box's name, where OnClickTaskAwardBoxEvent reads
                    // it on click.
                    windowData.taskUI.boxBtnObjList[i].name = boxStateList[i] + string.Empty;
                    UIEventListener.Get(windowData.taskUI.boxBtnObjList[i]).onClick = OnClickTaskAwardBoxEvent;
                }

                windowData.taskUI.currentStarCountLbl.text = string.Format("[b0f5ff]{0}/50", starCount);
                // The slider runs over 50 stars to match the "/50" label: 25 stars gives 0.5 and
                // 50 gives 1.0.
                windowData.taskUI.starSlider.value = starCount * 0.02f;
            }
        }

        public void InitYiShiTingUI()
        {
            // Returns before the window loads. Otherwise it switches from the main page to
            // YiShiTing and rebuilds its event list from myJiaZuInfo.
            if(windowData == null)
            {
                return;
            }
            windowData.yiShiTingUI.currentUIObj.SetActive(true);
            windowData.jiaZuMainUIObj.SetActive(false);

            //事件列表
            int childCount = windowData.yiShiTingUI.eventTable.transform.childCount;
            // Old event rows are collected and then destroyed, so new rows are not mixed with the
            // previous list.
            if(childCount > 0)
            {
                List<GameObject> childList = new List<GameObject>();
                for(int i = 0; i < childCount; ++i)
                {
                    childList.Add(windowData.yiShiTingUI.eventTable.transform.GetChild(i).gameObject);
                }

                for(int i = 0; i < childList.Count; ++i)
                {
                    childList[i].transform.parent = null;
                    UnityEngine.Object.Destroy(childList[i]);
                }
            }

            if (myJiaZuInfo.yiShiTingInfo.eventList.Count > 0)
            {
                GameObject obj = null;
                for (int i = 0; i < myJiaZuInfo.yiShiTingInfo.eventList.Count; ++i)
                {
                    // Event rows are named 1000 plus their index, giving each a distinct name in
                    // the table.
                    obj = windowData.yiShiTingUI.eventTable.AddItemToTable((1000 + i) + string.Empty);
                    obj.GetComponent<UILabel>().text = myJiaZuInfo.yiShiTingInfo.eventList[i];
                }
                windowData.yiShiTingUI.eventTable.Reposition();
            }


            // A module without a stored state shows no red tip.
            windowData.yiShiTingUI.donateRedTip.SetActive(MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey((int)FunctionKeyBtnType.DIVINE_FAVOUR) && MainWindowManager.GetInstance().moduleRedTipStates[(int)FunctionKeyBtnType.DIVINE_FAVOUR]);


            //次数限制
            InitYiShiTingCountLimitUI();

            //按钮功能
            UIEventListener.Get(windowData.yiShiTingUI.yqBtn).onClick = (GameObject obj) =>
            {
                // jxType 0 is sent with no local check. Types 1 and 2 below check the player's
                // funds before sending.
                UI_RequestJiaInfo yiShiTingCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                yiShiTingCommand.type = (int)JiaZuRequestType.YiQing;
                yiShiTingCommand.jxType = 0;
                CommandManager.GetIns().VQueueCommand(yiShiTingCommand);
            };

            UIEventListener.Get(windowData.yiShiTingUI.rqBtn).onClick = (GameObject obj) =>
            {
                // Type 1 needs at least 30000 gold coins locally; below that only a message is
                // shown and nothing is sent.
                if(PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount() < 30000)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("捐赠失败，金币不足！"));
                    return;
                }
                UI_RequestJiaInfo yiShiTingCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                yiShiTingCommand.type = (int)JiaZuRequestType.YiQing;
                yiShiTingCommand.jxType = 1;
                CommandManager.GetIns().VQueueCommand(yiShiTingCommand);
            };

            UIEventListener.Get(windowData.yiShiTingUI.ttBtn).onClick = (GameObject obj) =>
            {
                // Type 2 costs ttConsume diamonds. When short, a confirm box offers to go to the
                // diamond purchase page via GotoVipWindow.
                if (PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond() < myJiaZuInfo.yiShiTingInfo.ttConsume)
                {
                    ConfirmWindowManager.GetInstance.JingZuanBuzu(GotoVipWindow);
                    return;
                }
                UI_RequestJiaInfo yiShiTingCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                yiShiTingCommand.type = (int)JiaZuRequestType.YiQing;
                yiShiTingCommand.jxType = 2;
                CommandManager.GetIns().VQueueCommand(yiShiTingCommand);
            };


            //家族活动
            childCount = this.windowData.yiShiTingUI.activityTable.transform.childCount;
            // Activity children are renamed to their index (0, 1, 2, …) each time, because
            // OnClickJiaZuActivityEvent parses the index from the name.
            if(childCount > 0)
            {
                GameObject childObj = null;
                for(int i = 0; i < childCount; ++i)
                {
                    childObj = this.windowData.yiShiTingUI.activityTable.transform.GetChild(i).gameObject;
                    childObj.name = i + string.Empty;
                    UIEventListener.Get(childObj).onClick = OnClickJiaZuActivityEvent;
                }
            }
        }

        private void GotoVipWindow(bool state, object data)
        {
            // Only a confirmed answer leaves this window for the diamond purchase panel;
            // cancelling does nothing.
            if(state)
            {
                GetInstance().Close();
                VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
            }
        }

        private void OnClickJiaZuActivityEvent(GameObject obj)
        {
            // Index 0 opens field fight and index 2 the JiaZu boss, unless the player is already
            // in the boss scene. Index 1 and any other index only show a message.
            int index = int.Parse(obj.name);
            switch(index)
            {
                case 0:
                    DiKuangWindowManager.GetInstance().OnClickClose();
                    FieldFightWindowManager.GetInstance().Open();
                    break;

                case 1:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("敬请期待下个版本！"), false, false);
                    break;

                case 2:
                    if(!JiaZuBossWindowManager.GetInstance().IsInBossScene())
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose();
                        JiaZuBossWindowManager.GetInstance().Open();
                    }
                    else
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("已在boss场景中！"));
                    }
                    break;

                default:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开启，敬请期待！"));
                    break;
            }
        }

        public void InitYiShiTingCountLimitUI()
        {
            // Returns before the window loads or when the YiShiTing part is missing; myJiaZuInfo
            // must already be set.
            if(windowData == null || windowData.yiShiTingUI == null)
            {
                return;
            }
            windowData.yiShiTingUI.myHonorLbl.text = string.Format("[b0f5ff]{0}", this.myJiaZuInfo.GetMemberOfMyInfo().totalHonor);

            windowData.yiShiTingUI.yqCountAndLimit.text = string.Format("[7fffb2]{0}/{1}", this.myJiaZuInfo.yiShiTingInfo.yqCount, this.myJiaZuInfo.yiShiTingInfo.yqLimitCount);
            // The countdown gets the remaining time in milliseconds: table seconds × 1000 minus
            // the time since receipt. For example a 60 s CD received 15000 ms ago starts at 45000
            // ms.
            CountDown cdScript = windowData.yiShiTingUI.yqCdLbl.gameObject.GetComponent<CountDown>();
            if(cdScript == null)
            {
                cdScript = windowData.yiShiTingUI.yqCdLbl.gameObject.AddComponent<CountDown>();
            }

			/**
			 * 表中CD单位为秒，此处时间数据应已转为毫秒且为发送时的本地时间戳，包含上述判定
			 * */
            cdScript.StartRun("[7fffb2]", this.myJiaZuInfo.yiShiTingInfo.yqCDTime * 1000 - (TTools.GetLocalSystemMillilsTime() - this.myJiaZuInfo.yiShiTingInfo.receiveCDTime), 2);

            windowData.yiShiTingUI.rqCountAndLimit.text = string.Format("[7fffb2]{0}/{1}", this.myJiaZuInfo.yiShiTingInfo.rqCount, this.myJiaZuInfo.yiShiTingInfo.rqLimitCount);
            windowData.yiShiTingUI.tsCountAndLimit.text = string.Format("[7fffb2]{0}/{1}", this.myJiaZuInfo.yiShiTingInfo.ttCount, this.myJiaZuInfo.yiShiTingInfo.ttLimitCount);
            windowData.yiShiTingUI.tsConsumeLbl.text = string.Format("[b0f5ff]{0}", this.myJiaZuInfo.yiShiTingInfo.ttConsume);
        }

        /// <summary>
        /// Checkmark of the active skill tab. It is hidden before another tab's checkmark is shown.
        /// </summary>
        private GameObject selectSptObj = null;
        /// <summary>
        /// Group of the last tab picked in OnClickSkillTabBtnEvent. InitSkillGroupIconName and
        /// OnClickSkillEvent use it to choose the icon name.
        /// </summary>
        private int groupId = 0;
        /// <summary>
        /// Rebuilds the whole skill list each time it is called. The base tab's checkmark is reset
        /// on, and each tab's name is set to its group number for OnClickSkillTabBtnEvent to parse.
        /// </summary>
        private void InitSkillUI(int groupType)
        {
            windowData.skillUI.currentUIObj.SetActive(true);
            windowData.jiaZuMainUIObj.SetActive(false);

            int childCount = windowData.skillUI.skillTable.transform.childCount;
            if(childCount > 0)
            {
                List<GameObject> childObjList = new List<GameObject>();
                for(int i = 0; i < childCount; ++i)
                {
                    childObjList.Add(windowData.skillUI.skillTable.transform.GetChild(i).gameObject);
                }
                for(int i = 0; i < childObjList.Count; ++i)
                {
                    childObjList[i].transform.parent = null;
                    UnityEngine.Object.Destroy(childObjList[i]);
                }
            }



            windowData.skillUI.baseSkillBtn.name = (int)JiaZuSkillType.BaseSkill + string.Empty;
            selectSptObj = windowData.skillUI.baseSkillBtn.transform.FindChild("Checkmark").gameObject;
            selectSptObj.SetActive(true);
            UIEventListener.Get(windowData.skillUI.baseSkillBtn).onClick = OnClickSkillTabBtnEvent;

            windowData.skillUI.jinJieSkillBtn.name = (int)JiaZuSkillType.JinJieSkill + string.Empty;
            windowData.skillUI.jinJieSkillBtn.transform.FindChild("Checkmark").gameObject.SetActive(false);
            UIEventListener.Get(windowData.skillUI.jinJieSkillBtn).onClick = OnClickSkillTabBtnEvent;

            windowData.skillUI.advancedSkillBtn.name = (int)JiaZuSkillType.AdvancedSkill + string.Empty;
            windowData.skillUI.advancedSkillBtn.transform.FindChild("Checkmark").gameObject.SetActive(false);
            UIEventListener.Get(windowData.skillUI.advancedSkillBtn).onClick = OnClickSkillTabBtnEvent;


            // Level-0 rows from the skill table give one row per skill. Sorting by skillId keeps
            // the row order the same on every open.
            List<Table_Gang_Skill> skillList = TableManager.GetGangSkillByLevel(0);
            skillList.Sort(delegate(Table_Gang_Skill skill1, Table_Gang_Skill skill2) {
                return skill1.skillId.CompareTo(skill2.skillId);
            });
            GameObject skillItemObj = null;
            JiaZuSkillItemData uiInfo = null;
            JiaZuSkillInfo jiaZuSkill = null;
            Table_Gang_Skill tabSkill = null;
            {
                GameObject defaultSelectObj = null;

                for (int i = 0; i < skillList.Count; ++i)
                {
                    // Every skill gets a row named 2000 plus its index, but only rows of the
                    // requested group stay active; the first such row becomes the default
                    // selection.
                    skillItemObj = windowData.skillUI.skillTable.AddItemToTable((2000 + i) + string.Empty);
                    UIEventListener.Get(skillItemObj).onClick = OnClickSkillEvent;

                    uiInfo = skillItemObj.GetComponent<JiaZuSkillItemData>();
                    uiInfo.selectObj.SetActive(false);
                    uiInfo.qualitySpt.gameObject.SetActive(false);
                    if (skillList[i].group_id == groupType)
                    {
                        if (!skillItemObj.activeSelf)
                        {
                            skillItemObj.SetActive(true);
                        }
                        if (defaultSelectObj == null)
                        {
                            defaultSelectObj = skillItemObj;
                        }
                    }
                    else
                    {
                        if (skillItemObj.activeSelf)
                        {
                            skillItemObj.SetActive(false);
                        }
                    }

                    // Checks whether the JiaZu has learned this skill, matching both group and id.
                    // A learned skill is shown at its learned level from the table.
                    jiaZuSkill = ((List<JiaZuSkillInfo>)myJiaZuInfo.skillList).Find((JiaZuSkillInfo sk) =>
                    {
                        return sk.skillGroup == skillList[i].group_id && sk.skillId == skillList[i].skillId;
                    });

                    if (jiaZuSkill != null)
                    {
                        tabSkill = TableManager.GetGangSkillByGroupAndSkillIdAndLevel(jiaZuSkill.skillGroup, jiaZuSkill.skillId, jiaZuSkill.skillLevel);
                        if (tabSkill != null)
                        {
                            uiInfo.cachedGroup = jiaZuSkill.skillGroup;
                            uiInfo.cachedLevel = jiaZuSkill.skillLevel;
                            uiInfo.cachedSkillId = jiaZuSkill.skillId;
							uiInfo.nameLbl.text = string.Format("{0}{1}", TTools.GetQualityColorBBCode(tabSkill.quality), tabSkill.skill_name_i18n);
                            uiInfo.levelLbl.text = string.Format("[b0f5ff]LV.{0}", tabSkill.level);

                            switch (jiaZuSkill.skillGroup)
                            {
                                case (int)JiaZuSkillType.BaseSkill:
                                    uiInfo.iconSpt.spriteName = "家族界面-基础技能书";
                                    break;
                                case (int)JiaZuSkillType.JinJieSkill:
                                    uiInfo.iconSpt.spriteName = "家族界面-进阶技能书";
                                    break;
                                case (int)JiaZuSkillType.AdvancedSkill:
                                    uiInfo.iconSpt.spriteName = "家族界面-高级技能书";
                                    break;
                            }

                            uiInfo.qualitySpt.spriteName = GetJiaZuSkillQualityName(tabSkill.group_id);
                        }
                    }
                    else
                    {
                        // An unlearned skill shows its level-0 table row, with "未学习" in place of a
                        // level number.
                        uiInfo.cachedGroup = skillList[i].group_id;
                        uiInfo.cachedLevel = skillList[i].level;
                        uiInfo.cachedSkillId = skillList[i].skillId;
						uiInfo.nameLbl.text = string.Format("{0}{1}", TTools.GetQualityColorBBCode(skillList[i].quality), skillList[i].skill_name_i18n);
                        if (skillList[i].level == 0)
                        {
                            uiInfo.levelLbl.text = StringUtil.GetText("[b0f5ff]未学习");
                        }
                        else
                        {
                            uiInfo.levelLbl.text = string.Format("[b0f5ff]LV.{0}", skillList[i].level);
                        }

                        uiInfo.qualitySpt.spriteName = GetJiaZuSkillQualityName(skillList[i].group_id);

                        switch (uiInfo.cachedGroup)
                        {
                            case (int)JiaZuSkillType.BaseSkill:
                                uiInfo.iconSpt.spriteName = "家族界面-基础技能书";
                                break;
                            case (int)JiaZuSkillType.JinJieSkill:
                                uiInfo.iconSpt.spriteName = "家族界面-进阶技能书";
                                break;
                            case (int)JiaZuSkillType.AdvancedSkill:
                                uiInfo.iconSpt.spriteName = "家族界面-高级技能书";
                                break;
                        }
                    }
                }

                // Reposition and scroll reset run only when the table has a UIScrollView on it.
                UIScrollView scrollView = windowData.skillUI.skillTable.GetComponent<UIScrollView>();
                if (scrollView != null)
                {
                    windowData.skillUI.skillTable.Reposition();
                    scrollView.ResetPosition();
                }

                // The default row is selected 0.3 s later, after the new rows have been laid out.
                ZLib.Tick.AddDelayCallback(0.3f, () =>
                {
                    this.OnClickSkillEvent(defaultSelectObj);
                });
            }
        }

        /// <summary>
        /// 族内技能窗口选项卡切换事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickSkillTabBtnEvent(GameObject obj)
        {
            // The checkmark moves even when the same tab is clicked again. The list is refiltered
            // only when the parsed group differs from groupId.
            if(selectSptObj != null)
            {
                selectSptObj.SetActive(false);
            }
            selectSptObj = obj.transform.FindChild("Checkmark").gameObject;
            selectSptObj.SetActive(true);

            int group = 0;
            int.TryParse(obj.name, out group);
            if(group == groupId)
            {
                return;
            }
            InitSkillGroupIconName(groupId);

            groupId = group;
            //显示列表中符合条件项
            int childCount = windowData.skillUI.skillTable.transform.childCount;
            // Existing rows are shown or hidden by their cached group instead of being rebuilt;
            // the first visible row is selected right away.
            JiaZuSkillItemData childSkillItem = null;
            GameObject defaultSelectObj = null;
            for (int i = 0; i < childCount; ++i)
            {
                childSkillItem = windowData.skillUI.skillTable.transform.GetChild(i).gameObject.GetComponent<JiaZuSkillItemData>();
                if (childSkillItem.cachedGroup == group)
                {
                    childSkillItem.gameObject.SetActive(true);
                    if (defaultSelectObj == null)
                    {
                        defaultSelectObj = childSkillItem.gameObject;
                    }
                }
                else
                {
                    childSkillItem.gameObject.SetActive(false);
                }
            }

            UIScrollView scrollView = windowData.skillUI.skillTable.GetComponent<UIScrollView>();
            if (scrollView != null)
            {
                windowData.skillUI.skillTable.Reposition();
                scrollView.ResetPosition();
            }


            this.OnClickSkillEvent(defaultSelectObj);
        }

        /// <summary>
        /// 初始化族内技能icon显示
        /// </summary>
        /// <param name="groupId">当前页签：基础、进阶、高级</param>
        private void InitSkillGroupIconName(int groupId)
        {
            // Maps groups 0, 1 and 2 to their book icon. Any other value keeps the previous name.
            switch (groupId)
            {
                case 0:
                    groupSkillIconName = "家族界面-基础技能书";
                    break;
                case 1:
                    groupSkillIconName = "家族界面-进阶技能书";
                    break;
                case 2:
                    groupSkillIconName = "家族界面-高级技能书";
                    break;
            }
        }
		//选择用于指示当前选中的神技
	    private GameObject selectSkillObj = null;
        /// <summary>
        /// 技能item点击事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickSkillEvent(GameObject obj)
        {
            // Returns before the window loads or when the clicked object has no skill row data.
            // Otherwise it moves the selection mark and fills the detail panel from the table row
            // at the row's cached level.
            if (windowData == null)
            {
                return;
            }
            JiaZuSkillItemData uiInfo = obj.GetComponent<JiaZuSkillItemData>();

            if (uiInfo == null)
            {
                return;
            }

            InitSkillGroupIconName(groupId);

            /**
             * 选择用于指示当前选中的神技
             */
            if (selectSkillObj != null)
            {
                selectSkillObj.SetActive(false);
            }
            selectSkillObj = uiInfo.selectObj;
            selectSkillObj.SetActive(true);

            Table_Gang_Skill tabSkill = TableManager.GetGangSkillByGroupAndSkillIdAndLevel(uiInfo.cachedGroup, uiInfo.cachedSkillId, uiInfo.cachedLevel);
            if(tabSkill == null)
            {
                return;
            }
            // The highest level is the number of table rows for this group and skill minus one;
            // for example 11 rows give a maximum of 10.
            int maxLevel = TableManager.GetGangSkillByGroupAndSkillId(uiInfo.cachedGroup, uiInfo.cachedSkillId).Count - 1;
            windowData.skillUI.myHonorLbl.text = string.Format("[b0f5ff]{0}", myJiaZuInfo.GetMemberOfMyInfo().totalHonor);
			windowData.skillUI.skillNameLbl.text = string.Format("{0}{1}", TTools.GetQualityColorBBCode(tabSkill.quality), tabSkill.skill_name_i18n);
            windowData.skillUI.skillIconSpt.spriteName = groupSkillIconName;
            windowData.skillUI.skillDesLbl.text = string.Format("[3cadd2]{0}", tabSkill.skill_des_i18n);        
            windowData.skillUI.levelAndLimitLbl.text = StringUtil.GetText("[b0f5ff]当前等级 {0}/{1}", uiInfo.cachedLevel, maxLevel);
            windowData.skillUI.currentSkillTitleLbl.text = string.Format("[3cadd2]{0}", tabSkill.des_i18n);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.JiaZu, windowData.skillUI.currentSkillPropSpt, tabSkill.icon);
            float propValue = 0.0f;
         
            // A type of 0 or less takes a "propertyId:value" string and shows the raw value. A
            // positive type shows value × 0.01 as a percent, so 250 shows "2.5%".
            if(tabSkill.type <= 0)
            {
                windowData.skillUI.propertiesNameLbl.text = string.Format("[b0f5ff]{0}", ResourcesManager.GetInst().GetPropertyName(int.Parse(tabSkill.props.Split(':')[0])));
                propValue = float.Parse(tabSkill.props.Split(':')[1]);
                windowData.skillUI.propertiesValueLbl.text = string.Format("[b0f5ff]{0}", propValue);
            }
            else
            {
                windowData.skillUI.propertiesNameLbl.text = string.Format("[b0f5ff]{0}", GetSkillPropsName(tabSkill.type));
                propValue = tabSkill.value * 0.01f;
                windowData.skillUI.propertiesValueLbl.text = string.Format("[b0f5ff]{0}%", propValue);
            }


            // Every block is reset to its visible default first, and the learned and max-level
            // checks below then switch off what does not apply.
            windowData.skillUI.currentSkillObj.SetActive(true);
            windowData.skillUI.nextSkillObj.SetActive(true);
            windowData.skillUI.upgradeSkillConsumeObj.SetActive(true);
            windowData.skillUI.unlearnedObj.SetActive(false);
            windowData.skillUI.learnedLimitObj.SetActive(false);
            windowData.skillUI.upgardeBtn.gameObject.SetActive(true);
            windowData.skillUI.propertiesNameLbl.transform.parent.GetComponent<UITable>().Reposition();
            
            
            // A skill that is not in myJiaZuInfo.skillList is unlearned, so the current-level
            // block is hidden and the button reads "学习" instead of "升级".
            JiaZuSkillInfo learningSkill = ((List<JiaZuSkillInfo>)myJiaZuInfo.skillList).Find((JiaZuSkillInfo skill) => {
                return skill.skillGroup == tabSkill.group_id && skill.skillId == tabSkill.skillId;
            });
            if(learningSkill == null)
            {    
                //未学习
                windowData.skillUI.unlearnedObj.SetActive(true);
                windowData.skillUI.currentSkillObj.SetActive(false);
                windowData.skillUI.upgradeBtnLbl.text = StringUtil.GetText("学习");
            }
            else
            {
                windowData.skillUI.unlearnedObj.SetActive(false);
                windowData.skillUI.currentSkillObj.SetActive(true);
                windowData.skillUI.upgradeBtnLbl.text = StringUtil.GetText("升级");
            }

            // At the top level the next-level and cost blocks and the button are hidden, and the
            // limit mark is shown.
            if (tabSkill.level + 1 > maxLevel)
            {    
                windowData.skillUI.nextSkillObj.SetActive(false);
                windowData.skillUI.upgradeSkillConsumeObj.SetActive(false);
                windowData.skillUI.learnedLimitObj.SetActive(true);
                windowData.skillUI.upgradeBtnLbl.text = StringUtil.GetText("已满级");
                windowData.skillUI.upgardeBtn.gameObject.SetActive(false);
            }
            else
            {
                // The next level is read at cachedLevel + 1, below the maximum checked above, and
                // its property is shown in the same format as the current one.
                Table_Gang_Skill nextSkill = TableManager.GetGangSkillByGroupAndSkillIdAndLevel(uiInfo.cachedGroup, uiInfo.cachedSkillId, uiInfo.cachedLevel + 1);
                windowData.skillUI.nextSkillLevelLbl.text = StringUtil.GetText("[b0f5ff]下一等级 {0}", nextSkill.level);
                windowData.skillUI.nextSkillTitleLbl.text = string.Format("[3cadd2]{0}", nextSkill.des_i18n);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.JiaZu, windowData.skillUI.nextSkillPropSpt, nextSkill.icon);
			    float nextSkillPropValue = 0.0f;
                if(nextSkill.type <= 0)
                {
                    windowData.skillUI.nextSkillPropertiesNameLbl.text = string.Format("[b0f5ff]{0}", ResourcesManager.GetInst().GetPropertyName(int.Parse(nextSkill.props.Split(':')[0])));
                    nextSkillPropValue = float.Parse(nextSkill.props.Split(':')[1]);
                    windowData.skillUI.nextSkillPropertiesValueLbl.text = string.Format("[b0f5ff]{0}", nextSkillPropValue);
                    // The added value is next minus current; for example 20 after 10 shows 10.
                    windowData.skillUI.nextSkillAddPropLbl.text = string.Format("[b0f5ff]{0}", nextSkillPropValue - propValue);
                }
                else
                {
                    windowData.skillUI.nextSkillPropertiesNameLbl.text = string.Format("[b0f5ff]{0}", GetSkillPropsName(nextSkill.type));
                    nextSkillPropValue = nextSkill.value * 0.01f;
                    windowData.skillUI.nextSkillPropertiesValueLbl.text = string.Format("[b0f5ff]{0}%", nextSkillPropValue);
                    windowData.skillUI.nextSkillAddPropLbl.text = string.Format("[b0f5ff]{0}%", nextSkillPropValue - propValue);
                }

                windowData.skillUI.nextSkillPropertiesNameLbl.transform.parent.GetComponent<UITable>().Reposition();

                windowData.skillUI.upgardeBtn.gameObject.GetComponent<BoxCollider>().enabled = true;
                // The JiaZu level requirement is drawn red while myJiaZuInfo.level is below it.
                // Both honor branches use the same color.
                if (myJiaZuInfo.level < nextSkill.gang_lv_limit)
                {
                    windowData.skillUI.upgradeJiaZuLevelLbl.text = StringUtil.GetText("[3cadd2]家族等级 [ff4242]{0}", nextSkill.gang_lv_limit);
                }
                else
                {
                    windowData.skillUI.upgradeJiaZuLevelLbl.text = StringUtil.GetText("[3cadd2]家族等级 [b0f5ff]{0}", nextSkill.gang_lv_limit);
                }

                if (myJiaZuInfo.GetMemberOfMyInfo().totalHonor < nextSkill.upgrade_honor)
                {
                    windowData.skillUI.upgradeContributionLbl.text = string.Format("[b0f5ff]{0}", nextSkill.upgrade_honor);
                }
                else
                {
                    windowData.skillUI.upgradeContributionLbl.text = string.Format("[b0f5ff]{0}", nextSkill.upgrade_honor);
                }


                // The limits are checked again on click, against the values at that moment, before
                // the upgrade request with the skill id is sent. The handler keeps this call's
                // nextSkill and tabSkill.
                UIEventListener.Get(windowData.skillUI.upgardeBtn).onClick = (GameObject a) =>
                {
                    if (myJiaZuInfo.level < nextSkill.gang_lv_limit)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("升级失败，家族等级不够！"));
                        return;
                    }
                    if (myJiaZuInfo.GetMemberOfMyInfo().totalHonor < nextSkill.upgrade_honor)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("升级失败，个人贡献度不足！"));
                        return;
                    }

                    UI_RequestJiaInfo upgradeSkillCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                    upgradeSkillCommand.type = (int)JiaZuRequestType.UpgradeSkill;
                    upgradeSkillCommand.skillId = tabSkill.skillId;
                    CommandManager.GetIns().VQueueCommand(upgradeSkillCommand);
                };
            }
        }

        private string GetSkillPropsName(int type)
        {
            switch(type)
            {
                case (int)JiaZuSKillPropsType.Experience:
                    return StringUtil.GetText("经验加成");
                case (int)JiaZuSKillPropsType.DouQi:
                    return StringUtil.GetText("斗气加成");
                case (int)JiaZuSKillPropsType.Equip:
                    return StringUtil.GetText("装备掉落几率");
                case (int)JiaZuSKillPropsType.Coin:
                    return StringUtil.GetText("金币加成");
                default:
                    return string.Empty;
            }
        }

        public void UpdateJiaZuSkill(int skillId, int level, int group)
        {
            // Inserts or updates the learned entry for this group and id in myJiaZuInfo.skillList.
            // No UI is touched; UpgradeSkillResult redraws.
            JiaZuSkillInfo skillInfo = ((List<JiaZuSkillInfo>)myJiaZuInfo.skillList).Find((JiaZuSkillInfo skill) => {
                return skill.skillId == skillId && skill.skillGroup == group;
            });

            if(skillInfo == null)
            {
                skillInfo = new JiaZuSkillInfo();
                skillInfo.skillGroup = (byte)group;
                skillInfo.skillId = skillId;
                skillInfo.skillLevel = level;
                myJiaZuInfo.skillList.Add(skillInfo);
            }
            else
            {
                skillInfo.skillLevel = level;
            }
        }

        public void UpgradeSkillResult(int skillId, int level, int group)
        {
            // Updates the honor label and the level of the first matching row, then replays the
            // row click so the detail panel shows the new level and cost.
            windowData.skillUI.myHonorLbl.text = string.Format("[b0f5ff]{0}", myJiaZuInfo.GetMemberOfMyInfo().totalHonor);
            
            int childCount = windowData.skillUI.skillTable.transform.childCount;
            GameObject childObj = null;
            JiaZuSkillItemData childInfo = null;
            for(int i = 0; i < childCount; ++i)
            {
                childObj = windowData.skillUI.skillTable.transform.GetChild(i).gameObject;
                childInfo = childObj.GetComponent<JiaZuSkillItemData>();
                if(childInfo.cachedSkillId == skillId && childInfo.cachedGroup == group)
                {
                    childInfo.cachedLevel = level;
                    childInfo.levelLbl.text = string.Format("[3cadd2]LV.{0}", level);

                    OnClickSkillEvent(childObj);
                    break;
                }
            }
        }

        private string GetJiaZuSkillQualityName(int group)
        {
            // Groups 0, 1 and 2 all give the same frame sprite, and any other group gives an empty
            // name.
            switch(group)
            {
                case 0:
                    return "n-品质框-蓝色";
                case 1:
                    return "n-品质框-蓝色";
                case 2:
                    return "n-品质框-蓝色";
                default:
                    return string.Empty;
            }
        }

		/// <summary>
		/// Last list row clicked, kept so ClickJiaZuFixUI can show that row's join button again
		/// after the tween.
		/// </summary>
		private JiaZuItemInfo cacheItem = null;

        //箱子领取操作
        private void OnClickTaskAwardBoxEvent(GameObject obj)
        {
            // The box's name holds the state set by InitTaskUIOfBox. Only a receivable box sends a
            // request; the other known states only show a message, and unknown states do nothing.
            int boxState = int.Parse(obj.name);
            switch(boxState)
            {
                case (int)BoxState.CannotReceive:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("还不可以领取！"));
                    break;

                case (int)BoxState.CanReceive:
                    UI_RequestJiaInfo taskCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                    taskCommand.type = (int)JiaZuRequestType.ReceiveTaskReward;
                    CommandManager.GetIns().VQueueCommand(taskCommand);
                    break;

                case (int)BoxState.HaveReceived:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("已领取！"));
                    break;
            }
        }

        private string GetTaskBgSpriteNameByTaskQuality(int qulaity)
        {
            // Task quality 0–4 picks one of five background sprites; any other quality falls back
            // to the quality-0 sprite.
            switch(qulaity)
            {
                case 0:
                    return "苍穹变手游-家族界面-家族任务-白色一星副本底图";
                case 1:
                    return "苍穹变手游-家族界面-家族任务-绿色两星副本底图";
                case 2:
                    return "苍穹变手游-家族界面-家族任务-蓝色三星副本底图";
                case 3:
                    return "苍穹变手游-家族界面-家族任务-紫色四星副本底图";
                case 4:
                    return "苍穹变手游-家族界面-家族任务-橙色五星副本底图";
                default:
                    return "苍穹变手游-家族界面-家族任务-白色一星副本底图";
            }
        }

        private int GetStarCountByTaskQuality(int quality)
        {
            // Stars are quality plus one for 0–4 (quality 2 gives 3 stars); any other quality
            // gives 0, so every star is hidden.
            switch(quality)
            {
                case 0:
                    return 1;
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 4;
                case 4:
                    return 5;
                default:
                    return 0;
            }
        }

        private void ClearListInfo(UITable parentTable)
        {
            // Detaches and destroys every child of the given table, then repositions it so it lays
            // out as empty in the same frame.
            int childCount = parentTable.transform.childCount;
            List<GameObject> childList = new List<GameObject>();
            for (int i = 0; i < childCount; ++i)
            {
                childList.Add(parentTable.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < childList.Count; i++)
            {
                childList[i].transform.parent = null;
                UnityEngine.Object.Destroy(childList[i]);
            }
            parentTable.Reposition();
        }

        //刷新任务列表
        private void OnClickRefreshTaskListEvent(GameObject obj)
        {
            // With at least one token the refresh is sent without a purchase. Otherwise a confirm
            // box quotes the price of one token, and flag 4 lets back close that box.
            int count = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount((int)MelroLix.ARpg.GameInfo.Table.StoreType.FamilyBoxCoin);
            if (count >= 1)
            {
                UI_RequestJiaInfo taskCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                taskCommand.type = (int)JiaZuRequestType.RefreshTask;
                taskCommand.isAutoPurchase = false;
                CommandManager.GetIns().VQueueCommand(taskCommand);
            }
            else
            {
				int count1 = 1;
                int price = ResourcesManager.GetInst().GetProductInfoByProductId((int)MelroLix.ARpg.GameInfo.Table.StoreType.FamilyBoxCoin).productPrice * count1;

                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族消息"), StringUtil.GetText("家族令牌不足，是否花费") + price + StringUtil.GetText("晶钻购买并刷新？"), OnConfirmRefreshTaskList);

                currentBackFlag = 4;
            }
        }

        private void OnConfirmRefreshTaskList(bool isok, object data)
        {
            // A confirmed answer sends the refresh with automatic purchase. The flag returns to 2,
            // the task list, whatever the answer.
            if (isok)
            {
                UI_RequestJiaInfo taskCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                taskCommand.type = (int)JiaZuRequestType.RefreshTask;
                taskCommand.isAutoPurchase = true;
                CommandManager.GetIns().VQueueCommand(taskCommand);
            }
            currentBackFlag = 2;
        }

        private void OnClickCangBaoGeItemEvent(GameObject obj)
        {
            // The click comes from a child button, so the row data is read from its parent; the
            // tip is shown by item model id.
            GameObject temp = obj.transform.parent.gameObject;
            JiaZuCBGItemData uiInfo = temp.GetComponent<JiaZuCBGItemData>();
            if (uiInfo == null)
            {
                return;
            }

            int modeId = uiInfo.cachedItemModeId;

            ItemTipsWindowManager.GetInstance.ShowItemTips(modeId);
        }

        private void OnClickRedeemItemEvent(GameObject obj)
        {
            // The redeem button sits two levels below the row. The honor check here is local, and
            // on success only the request is sent; UpdateCangBaoGeUIItemInfo marks the row later.
            GameObject temp = obj.transform.parent.parent.gameObject;
            JiaZuCBGItemData uiInfo = temp.GetComponent<JiaZuCBGItemData>();
            if (uiInfo == null)
            {
                return;
            }

            if (myJiaZuInfo.GetMemberOfMyInfo().totalHonor < uiInfo.cachedNeetValue)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("兑换失败，贡献度不足") + uiInfo.cachedNeetValue + "!");
                return;
            }
            UI_RequestJiaInfo cangBaoGeCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            cangBaoGeCommand.type = (int)JiaZuRequestType.RedeemCangBaoGeItem;
            cangBaoGeCommand.itemKey = uiInfo.cachedItemKey;
            CommandManager.GetIns().VQueueCommand(cangBaoGeCommand);
        }

        private void OnClickCangBaoGeRefreshEvent(GameObject obj)
        {
            // Same token-or-confirm flow as the task refresh, with the CangBaoGe request type.
            // Flag 5 lets back close the confirm box.
            int count = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount((int)MelroLix.ARpg.GameInfo.Table.StoreType.FamilyBoxCoin);
            if (count >= 1)
            {
                UI_RequestJiaInfo cangBaoGeCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                cangBaoGeCommand.type = (int)JiaZuRequestType.CangBaoGeRefresh;
                cangBaoGeCommand.isAutoPurchase = false;
                CommandManager.GetIns().VQueueCommand(cangBaoGeCommand);
            }
            else
            {
                int count1 = 1;
                int price = ResourcesManager.GetInst().GetProductInfoByProductId((int)MelroLix.ARpg.GameInfo.Table.StoreType.FamilyBoxCoin).productPrice * count1;
                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族消息"), StringUtil.GetText("家族令牌不足，是否花费") + price + StringUtil.GetText("晶钻购买并刷新？"), OnConfirmRefreshCBG);
                currentBackFlag = 5;
            }
        }

        private void OnConfirmRefreshCBG(bool isok, object data)
        {
            // Confirmed answers buy and refresh. The flag returns to 1 for the CangBaoGe panel
            // either way.
            if (isok)
            {
                UI_RequestJiaInfo cangBaoGeCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                cangBaoGeCommand.type = (int)JiaZuRequestType.CangBaoGeRefresh;
                cangBaoGeCommand.isAutoPurchase = true;
                CommandManager.GetIns().VQueueCommand(cangBaoGeCommand);
            }
            currentBackFlag = 1;
        }

        private void OnClickSelectJiaZuInfoEvent(GameObject obj)
        {
            OpenInternalUI((int)JiaZUDialogType.JIAZU_INFO_DIALOG); 
        }

        //仅仅限于家族职位大于等于副族长情况调用
        private void OnClickSelectApplyMemberListEvent(GameObject obj)
        {
            // ProcessApplyCountDisplay binds this handler only for ZuZhang and FuZuZhang. It only
            // requests the list; InitJiaZuApplyMemberListUI shows it.
            UI_RequestJiaInfo joinMemberCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            joinMemberCommand.type = (int)JiaZuRequestType.RequestVerifyList;
            CommandManager.GetIns().VQueueCommand(joinMemberCommand);
        }

        private void OnClickSelectJiaZuListEvent(GameObject obj)
        {
            // Flag 10 lets back return to the main page. The table is emptied before page 1 is
            // requested, so the reply is not appended to old rows.
            currentBackFlag = 10;

            ClearJiaZuList();

            UI_RequestJiaInfo listInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            listInfoCommand.type = (int)JiaZuRequestType.GetJiaZuList;
            listInfoCommand.pageNum = 1;
            CommandManager.GetIns().VQueueCommand(listInfoCommand);
        }

        private void OnClickSelectMemberListEvent(GameObject obj)
        {
            OpenInternalUI((int)JiaZUDialogType.JIAZU_MEMBER_DIALOG);
        }

        public void InitJiaZuUIListInfo(List<JiaZuInfo> listInfo, short pageNum, short totalPage, int seconds)
        {
            // Returns before the window loads. pageNum -1 marks a search result; any other value
            // is a normal page that is appended to the list.
            if(windowData == null)
            {
                return;
            }

            // For a search, earlier "-1" rows are destroyed and normal rows only hidden, so
            // ClearSearchResult can show them again. The page counters are left untouched.
            if(pageNum == -1)
            {
                int childCount = windowData.jiaZuListParentsTable.transform.childCount;
                GameObject firstChildObj = null;
                GameObject childObj = null;
                for(int index = 0; index < childCount; ++index)
                {
                    childObj = windowData.jiaZuListParentsTable.transform.GetChild(index).gameObject;
                    if(childObj.name.Equals("-1"))
                    {
                        // Every "-1" row found is destroyed in turn: each new match destroys the
                        // one held before, and the last is destroyed after the loop.
                        if(firstChildObj != null)
                        {
                            GameObject.Destroy(firstChildObj);
                        }
                        firstChildObj = childObj;
                    }
                    else
                    {
                        childObj.SetActive(false);
                    }
                }
                if(firstChildObj != null)
                {
                    GameObject.Destroy(firstChildObj);
                }
            }
            else
            {
                currentPage = pageNum;
                totalPageCount = totalPage;
            }

            //列表界面
            windowData.jiaZuMainUIObj.SetActive(false);
            windowData.jiaZuListObj.SetActive(true);
            windowData.createJiaZuUI.dialogObj.SetActive(false);
            UIEventListener.Get(windowData.openCreateJiaZuBtnObj).onClick = OnClickOpenCreateJiaZuEvent;
            UIEventListener.Get(windowData.searchBtnObj).onClick = OnClickSearchJiaZuEvent;
            // The input handler is registered by method name on windowData. The onChange list is
            // cleared first, so repeated calls never stack duplicate handlers.
            windowData.InputChangeContent = OnInputChangeEvent;
            windowData.input.onChange.Clear();
            EventDelegate eventDelegate = new EventDelegate();
            eventDelegate.target = this.windowData;
            eventDelegate.methodName = "OnInputJiaZuNameChangeEvent";
            windowData.input.onChange.Add(eventDelegate);

            GameObject obj = null;
            JiaZuInfo jiaZuInfo = null;
            JiaZuItemInfo itemInfo = null;
            // The member limit comes from a comma list indexed by JiaZu level; for example
            // "20,30,40" at level 1 gives 30. Without the parameter the limit shown is 100.
            string memberCountStr = TableManager.GetGameParamsByKey("gang.membercount");
            string[] membersCounts = memberCountStr != null ? memberCountStr.Split(',') : null;
            for (int i = 0; i < listInfo.Count; ++i)
            {
                jiaZuInfo = listInfo[i];
                obj = UnityEngine.Object.Instantiate(windowData.jiazuListTemplateObj) as GameObject;
                if (pageNum == -1)
                {
                    obj.name = -1 + string.Empty;
                }
                else
                {
                    // Page rows are named 10000 plus the child count before parenting, and ranked
                    // by child count minus one after it. When the table holds only the kept child,
                    // the first row becomes 10001 with rank 1.
                    obj.name = (10000 + windowData.jiaZuListParentsTable.transform.childCount) + string.Empty;
                }
                obj.transform.parent = windowData.jiaZuListParentsTable.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                itemInfo = obj.GetComponent<JiaZuItemInfo>();
                itemInfo.cachedJiaZuId = jiaZuInfo.jid;
                if (pageNum == -1)
                {
                    itemInfo.rankingLbl.text = "[b0f5ff]--";
                }
                else
                {
                    itemInfo.rankingLbl.text = string.Format("[b0f5ff]{0}", windowData.jiaZuListParentsTable.transform.childCount - 1);
                }
                itemInfo.jiaZuNameLbl.text = string.Format("[b0f5ff]{0}", jiaZuInfo.jName);
                itemInfo.shaikhNameLbl.text = string.Format("[b0f5ff]{0}", jiaZuInfo.shaikhName);
                itemInfo.levelLbl.text = StringUtil.GetText("[b0f5ff]{0}级", jiaZuInfo.level);
                if (memberCountStr != null && membersCounts != null && membersCounts.Length > 0)
                {
                    itemInfo.memberCountLbl.text = string.Format("[b0f5ff]{0}/{1}", jiaZuInfo.memberCount, int.Parse(membersCounts[(int)jiaZuInfo.level]));
                }
                else
                {
                    itemInfo.memberCountLbl.text = string.Format("[b0f5ff]{0}/100", jiaZuInfo.memberCount);
                }
                // The detail part starts folded to zero height; OnClickJiaZuListItemEvent tweens
                // it open.
                itemInfo.showObj.SetActive(true);
                itemInfo.hideObj.transform.localScale = new Vector3(1f, 0f, 1f);
                itemInfo.hideObj.SetActive(true);
                UIEventListener.Get(obj).onClick = OnClickJiaZuListItemEvent;

                // Already-applied JiaZu get "已申请" and a disabled join button. Others store the
                // JiaZu id in the button name for OnClickJoinJiaZuEvent.
                if (jiaZuInfo.isApply)
                {
                    itemInfo.joinJiaZuBtnObj.transform.FindChild("Label").GetComponent<UILabel>().text = StringUtil.GetText("[3cadd2]已申请");
                    itemInfo.joinJiaZuBtnObj.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    itemInfo.joinJiaZuBtnObj.name = jiaZuInfo.jid + string.Empty;
                    UIEventListener.Get(itemInfo.joinJiaZuBtnObj).onClick = OnClickJoinJiaZuEvent;
                }
            }

            // Search results never show the "more" button. Normal pages show it while pages
            // remain.
            if (pageNum == -1)
            {
                windowData.moreBtnObj.SetActive(false);
            }
            else
            {
                if (currentPage < totalPageCount)
                {
                    windowData.moreBtnObj.SetActive(true);
                    UIEventListener.Get(windowData.moreBtnObj).onClick = OnClickMoreBtnEvent;
                }
                else
                {
                    windowData.moreBtnObj.SetActive(false);
                }
            }
            windowData.jiaZuListParentsTable.Reposition();

            // A search result scrolls back to the top so it is visible at once.
            if (pageNum == -1)
            {
                UIScrollView scrollview = windowData.jiaZuListParentsTable.GetComponent<UIScrollView>();
                scrollview.verticalScrollBar.value = 0f;
                scrollview.ResetPosition();
            }

            // A positive seconds value shows the leave countdown text; zero or less hides both the
            // text and its description.
            if(seconds > 0)
            {
                windowData.leaveJiaZucountDownLbl.transform.parent.gameObject.SetActive(true);
                windowData.leaveJiaZuDesObj.SetActive(true);
                windowData.leaveJiaZucountDownLbl.text = StringUtil.GetText("[7fffb2]剩余{0}", TTools.GetHM(seconds));
            }
            else
            {
                windowData.leaveJiaZucountDownLbl.transform.parent.gameObject.SetActive(false);
                windowData.leaveJiaZuDesObj.SetActive(false);
            }
        }

        /// <summary>
        /// 将家族列表中对应家族标记为已申请
        /// </summary>
        /// <param name="jid">家族ID</param>
        public void UpdateJiaZuListUIInfo(int jid)
        {
            // Disables the join button of the first row with this JiaZu id. Does nothing before
            // load or when no row matches.
            if (windowData == null || windowData.jiaZuListParentsTable == null)
            {
                return;
            }
            int childCount = windowData.jiaZuListParentsTable.transform.childCount;
            GameObject childObj = null;
            JiaZuItemInfo itemInfo = null;
            for (int i = 0; i < childCount; ++i)
            {
                childObj = windowData.jiaZuListParentsTable.transform.GetChild(i).gameObject;
                itemInfo = childObj.GetComponent<JiaZuItemInfo>();
                if (itemInfo != null && itemInfo.cachedJiaZuId == jid)
                {
                    itemInfo.joinJiaZuBtnObj.transform.FindChild("Label").GetComponent<UILabel>().text = StringUtil.GetText("[3cadd2]已申请");
                    itemInfo.joinJiaZuBtnObj.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            }
        }

        /// <summary>
        /// 搜索家族点击事件
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickSearchJiaZuEvent(GameObject obj)
        {
            // An empty or whitespace-only name is rejected with a message. A valid search sets
            // flag 6 so back clears the search; the original untrimmed text is sent.
            if (windowData.input.value == null || string.Empty.Equals(windowData.input.value.Trim().ToString()))
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("请输入要搜索的家族名字！"));
                return;
            }
            else
            {
                currentBackFlag = 6;
                UI_RequestJiaInfo jiaZuInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                jiaZuInfoCommand.type = (int)JiaZuRequestType.SearchJiaZuByName;
                jiaZuInfoCommand.jiaZuName = windowData.input.value;
                CommandManager.GetIns().VQueueCommand(jiaZuInfoCommand);
            }
        }

        /// <summary>
        /// 搜索框内容改变事件
        /// </summary>
        private void OnInputChangeEvent()
        {
            // Only an empty field restores the normal list. The flag is reset to -1 on any change.
            if(windowData.input.value == null || windowData.input.value.Equals(string.Empty))
            {
                ClearSearchResult();
            }
            currentBackFlag = -1;
        }

        /// <summary>
        /// 清除搜索结果，显示族长家族以及后续的家族
        /// </summary>
        private void ClearSearchResult()
        {
            // Walks the children backwards, showing every row again and destroying every "-1"
            // search row. It then restores the "more" button from the page counters and scrolls to
            // the top.
            int childCount = windowData.jiaZuListParentsTable.transform.childCount;
            GameObject firstJiaZuInfoObj = null;
            GameObject childObj = null;
            for(int i = childCount - 1; i >= 0; --i)
            {
                childObj = windowData.jiaZuListParentsTable.transform.GetChild(i).gameObject;
                if(childObj.name.Equals("-1"))
                {
                    if(firstJiaZuInfoObj != null)
                    {
                        firstJiaZuInfoObj.transform.parent = null;
                        UnityEngine.Object.Destroy(firstJiaZuInfoObj);
                    }
                    firstJiaZuInfoObj = childObj;
                }
                childObj.SetActive(true);
            }
            if(currentPage < totalPageCount)
            {
                windowData.moreBtnObj.SetActive(true);
            }
            else
            {
                windowData.moreBtnObj.SetActive(false);
            }
            if(firstJiaZuInfoObj != null)
            {
                firstJiaZuInfoObj.transform.parent = null;
                UnityEngine.Object.Destroy(firstJiaZuInfoObj);
            }
            windowData.jiaZuListParentsTable.Reposition();
            UIScrollView scrollview = windowData.jiaZuListParentsTable.GetComponent<UIScrollView>();
            scrollview.ResetPosition();
        }

        private void OnClickMoreBtnEvent(GameObject obj)
        {
            UI_RequestJiaInfo listInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            listInfoCommand.type = (int)JiaZuRequestType.GetJiaZuList;
            listInfoCommand.pageNum = (short)(currentPage + 1);
            CommandManager.GetIns().VQueueCommand(listInfoCommand);
        }

        private void OnClickOpenCreateJiaZuEvent(GameObject obj)
        {
            if (PlayerGameInfo.GetInst().Data.GangID > 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("您已经有家族了"));
            }
            else
            {
                OpenInternalUI((int)JiaZUDialogType.CREATE_JIAZU_DIALOG);
            }
        }

        /// <summary>
        /// 更新家族成员信息
        /// </summary>
        /// <param name="type">0：家族列表，1：成员列表，2：申请成员列表</param>
        /// <param name="info"></param>
        public void UpdateMemberListAndApplyMemberList(int type, JiaZuMemberInfo info)
        {
            // Type 1 appends the member to the model and refreshes the online count. Type 0 and
            // any other type change nothing.
            switch(type)
            {
                case 0:
                    break;

                case 1:
                    myJiaZuInfo.memberList.Add(info);
                    windowData.jiaZuMainUI.onlineMemberCountLbl.text = StringUtil.GetText("[3cadd2]在线人数 {0}", myJiaZuInfo.GetMemberOnLineCount());
                    break;
            }
        }

        /// <summary>
        /// 初始化家族申请成员列表
        /// </summary>
        /// <param name="memberList"></param>
        public void InitJiaZuApplyMemberListUI(List<JiaZuMemberInfo> memberList)
        {
            // Does nothing unless the window is open, fully loaded and bound to a table. The
            // dialog is opened before the rows are rebuilt.
            if (!IsOpen)
            {
                return;
            }
            if (!LoadOver)
            {
                return;
            }
            if (windowData == null)
            {
                return;
            }
            if(windowData.jiaZuApplyMemberUI.applyMemberParentTable == null || windowData.jiaZuApplyMemberUI.applyMemberParentTable.transform == null)
            {
                return;
            }
            OpenInternalUI((int)JiaZUDialogType.JIAZU_APPLY_MEMBER_LIST_DIALOG);
            int childCount = windowData.jiaZuApplyMemberUI.applyMemberParentTable.transform.childCount;
            List<GameObject> childObjList = new List<GameObject>();
            for(int i = 0; i < childCount; ++i)
            {
                childObjList.Add(windowData.jiaZuApplyMemberUI.applyMemberParentTable.transform.GetChild(i).gameObject);
            }
            for(int i = 0; i < childObjList.Count; ++i)
            {
                childObjList[i].transform.parent = null;
                UnityEngine.Object.Destroy(childObjList[i]);
            }

            GameObject itemObj = null;
            JiaZuMemberInfo itemInfo = null;
            JiaZuMemberItemInfo uiInfo = null;
            for (int i = 0; i < memberList.Count; ++i)
            {
                itemInfo = memberList[i];

                itemObj = UnityEngine.Object.Instantiate(windowData.jiaZuApplyMemberUI.applyMemberItemTemplateObj) as GameObject;
                itemObj.transform.parent = windowData.jiaZuApplyMemberUI.applyMemberParentTable.transform;
                itemObj.name = (10000 + windowData.jiaZuApplyMemberUI.applyMemberParentTable.transform.childCount) + string.Empty;
                itemObj.transform.parent = windowData.jiaZuApplyMemberUI.applyMemberParentTable.transform;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;

                uiInfo = itemObj.GetComponent<JiaZuMemberItemInfo>();

                uiInfo.cachedRoleId = itemInfo.roleId;
                uiInfo.cachedRoleName = itemInfo.roleName;

                // Occupations 1–4 each have an emblem sprite; any other id keeps the template's
                // sprite.
                switch(itemInfo.occupationId)
                {
                    case 1:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-斗士-常态";
                        break;
                    case 2:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-游侠-常态";
                        break;
                    case 3:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-猎杀者-常态";
                        break;
                    case 4:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-元素师-常态";
                        break;
                }

                // The player's own entry gets no action buttons. Other entries name each button
                // "index_roleId" for OnClickApplyMemberFunctionEvent.
                for (int j = 0; j < uiInfo.btnListObj.Count; ++j)
                {
                    if (itemInfo.roleId == PlayerGameInfo.GetInst().Data.IndexID)
                    {
                        uiInfo.btnListObj[j].gameObject.SetActive(false);
                    }
                    else
                    {
                        uiInfo.btnListObj[j].name = string.Format("{0}_{1}", j, itemInfo.roleId);
                        UIEventListener.Get(uiInfo.btnListObj[j]).onClick = OnClickApplyMemberFunctionEvent;
                    }
                }
                uiInfo.roleNameLbl.text = string.Format("[b0f5ff]{0}", itemInfo.roleName);
                uiInfo.roleLevelLbl.text = string.Format("[3cadd2]{0}", itemInfo.level);
                uiInfo.combatPawerLbl.text = string.Format("[3cadd2]{0}", itemInfo.combatPower);
               
            }
            windowData.jiaZuApplyMemberUI.applyMemberParentTable.Reposition();
        }

        private void OnClickApplyMemberFunctionEvent(GameObject obj)
        {
            // The name gives button index and role id. Index 0 sends verify_type 1 and index 1
            // sends 2; for any other index verify_type is left unset.
            int index = int.Parse(obj.name.Split('_')[0]);
            int roleId = int.Parse(obj.name.Split('_')[1]);
            UI_RequestJiaInfo joinMemberCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            joinMemberCommand.type = (int)JiaZuRequestType.RequestVerifyMember;
            joinMemberCommand.roleId = roleId;
            switch (index)
            {
                case 0:
                    joinMemberCommand.verify_type = 1;
                    break;

                case 1:
                    joinMemberCommand.verify_type = 2;
                    break;
            }
            CommandManager.GetIns().VQueueCommand(joinMemberCommand);
            // The row is destroyed at once, but the removal only takes effect at frame end, so the
            // table is repositioned 0.2 s later.
            UnityEngine.Object.Destroy(obj.transform.parent.gameObject);
            ZLib.Tick.AddDelayCallback(() =>
            {
                if (windowData != null)
                {
                    windowData.jiaZuApplyMemberUI.applyMemberParentTable.Reposition();
                }
            }, 0.2f);
        }

        public void OpenInternalUI(int type)
        {
			// Each case shows its own dialog and its content, and turns off the content of the
			// other three sub-UIs. Returns before load.
			if (windowData == null)
			{
				return;
			}
			switch ((JiaZUDialogType)type)
			{
				case JiaZUDialogType.CREATE_JIAZU_DIALOG:
					windowData.createJiaZuUI.dialogObj.SetActive(true);
					windowData.createJiaZuUI.currentUIObj.SetActive(true);
					windowData.jiaZuMemberUI.currentUIObj.SetActive(false);
					windowData.jiaZuApplyMemberUI.currentUIObj.SetActive(false);
					windowData.jiaZuInfoUI.currentUIObj.SetActive(false);

                    windowData.createJiaZuUI.coinsCountLbl.text = "[ffdc73]" + TableManager.GetGameParamsByKey("gangCreateJinbi");
					
					UIEventListener.Get(windowData.createJiaZuUI.createJiaZuBtnObj).onClick = OnClickCreateJiaZuEvent;
					UIEventListener.Get(windowData.createJiaZuUI.closeBtnObj).onClick = OnClickCloseEvent;
					break;

				case JiaZUDialogType.JIAZU_MEMBER_DIALOG:
					windowData.jiaZuMemberUI.dialogObj.SetActive(true);
					windowData.createJiaZuUI.currentUIObj.SetActive(false);
					windowData.jiaZuMemberUI.currentUIObj.SetActive(true);
					windowData.jiaZuApplyMemberUI.currentUIObj.SetActive(false);
					windowData.jiaZuInfoUI.currentUIObj.SetActive(false);

					// The member list is rebuilt from myJiaZuInfo every time the member dialog
					// opens.
					this.InitJiaZuMemberListUI(myJiaZuInfo.memberList);
					UIEventListener.Get(windowData.jiaZuMemberUI.closeBtnObj).onClick = OnClickCloseEvent;
					break;

				case JiaZUDialogType.JIAZU_APPLY_MEMBER_LIST_DIALOG:
					windowData.jiaZuApplyMemberUI.dialogObj.SetActive(true);
					windowData.createJiaZuUI.currentUIObj.SetActive(false);
					windowData.jiaZuMemberUI.currentUIObj.SetActive(false);
					windowData.jiaZuApplyMemberUI.currentUIObj.SetActive(true);
					windowData.jiaZuInfoUI.currentUIObj.SetActive(false);
                    // Opening the applicant list hides the count badge on the main page's
                    // applicant button.
                    windowData.jiaZuMainUI.applyMemberBtnObj.transform.FindChild("applyCount").gameObject.SetActive(false);
					UIEventListener.Get(windowData.jiaZuApplyMemberUI.closeBtnObj).onClick = OnClickCloseEvent;
					break;

				case JiaZUDialogType.JIAZU_INFO_DIALOG:
					windowData.jiaZuInfoUI.dialogObj.SetActive(true);
					windowData.createJiaZuUI.currentUIObj.SetActive(false);
					windowData.jiaZuMemberUI.currentUIObj.SetActive(false);
					windowData.jiaZuApplyMemberUI.currentUIObj.SetActive(false);
					windowData.jiaZuInfoUI.currentUIObj.SetActive(true);

					// The info dialog's close button is named after the dialog type. That name is
					// how OnClickCloseEvent knows to check for edits.
					windowData.jiaZuInfoUI.closeBtnObj.name = (int)JiaZUDialogType.JIAZU_INFO_DIALOG + string.Empty;
					UIEventListener.Get(windowData.jiaZuInfoUI.closeBtnObj).onClick = OnClickCloseEvent;

					windowData.jiaZuInfoUI.jiaZuNameLbl.text = myJiaZuInfo.jName;
                    windowData.jiaZuInfoUI.shaikhNameLbl.text = string.Format("[b0f5ff]{0}", myJiaZuInfo.shaikhName);
                    // A negative upgrade value shows "--" as the target.
                    if(myJiaZuInfo.upgradePrestige < 0)
                    {
                        windowData.jiaZuInfoUI.prestigeLbl.text = string.Format("[b0f5ff]{0}/--", myJiaZuInfo.bankroll);
                    }
                    else
                    {
                        windowData.jiaZuInfoUI.prestigeLbl.text = string.Format("[b0f5ff]{0}/{1}", myJiaZuInfo.bankroll, myJiaZuInfo.upgradePrestige);
                    }

					JiaZuMemberInfo jiaZuInfo = myJiaZuInfo.GetMemberOfMyInfo();
					if(jiaZuInfo != null)
					{
						windowData.jiaZuInfoUI.contributionLbl.text = string.Format("[b0f5ff]{0}", jiaZuInfo.totalHonor);
					}
					else
					{
						windowData.jiaZuInfoUI.contributionLbl.text = "[b0f5ff]0";
					}
					
					windowData.jiaZuInfoUI.jiaZuLevelLbl.text = string.Format("[b0f5ff]{0}", myJiaZuInfo.level);
					// The member limit is read from the comma list at the JiaZu's level, as in the
					// list view; without the parameter it is 100.
					string memberCountStr = TableManager.GetGameParamsByKey("gang.membercount");
					if (memberCountStr != null)
					{
						string[] members = memberCountStr.Split(',');
						windowData.jiaZuInfoUI.memberCountLbl.text = string.Format("[b0f5ff]{0}/{1}", myJiaZuInfo.memberList.Count, int.Parse(members[myJiaZuInfo.level]));
					}
					else
					{
						windowData.jiaZuInfoUI.memberCountLbl.text = string.Format("[b0f5ff]{0}/{1}", myJiaZuInfo.memberList.Count, 100);
					}

					windowData.jiaZuInfoUI.QQInput.validation = UIInput.Validation.Integer;
					windowData.jiaZuInfoUI.QQInput.value = myJiaZuInfo.QQ;
					windowData.jiaZuInfoUI.YYInput.value = myJiaZuInfo.YY;
					windowData.jiaZuInfoUI.shaikhWordInput.value = myJiaZuInfo.announce;

					// Duties 1 and 2 can edit QQ, YY and the announcement; for everyone else the
					// input colliders are disabled.
					if (jiaZuInfo != null && (jiaZuInfo.duty == 1 || jiaZuInfo.duty == 2))
					{
						windowData.jiaZuInfoUI.QQInput.gameObject.GetComponent<BoxCollider>().enabled = true;
						windowData.jiaZuInfoUI.YYInput.gameObject.GetComponent<BoxCollider>().enabled = true;
						windowData.jiaZuInfoUI.shaikhWordInput.gameObject.GetComponent<BoxCollider>().enabled = true;
					}
					else
					{
						windowData.jiaZuInfoUI.QQInput.gameObject.GetComponent<BoxCollider>().enabled = false;
						windowData.jiaZuInfoUI.YYInput.gameObject.GetComponent<BoxCollider>().enabled = false;
						windowData.jiaZuInfoUI.shaikhWordInput.gameObject.GetComponent<BoxCollider>().enabled = false;
					}
					// The ZuZhang gets invite, level-up and disband actions. Anyone else gets a
					// quit button and no countdown.
					if (jiaZuInfo != null && jiaZuInfo.IsShaikh())
					{
						windowData.jiaZuInfoUI.inviteBtnNameLbl.text = StringUtil.GetText("发布招募");
						UIEventListener.Get(windowData.jiaZuInfoUI.sendInviteBtnObj).onClick = this.OnClickSendInviteEvent;
						windowData.jiaZuInfoUI.countDownLbl.text = string.Format("[7fffb2]{0}", TTools.GetMS(myJiaZuInfo.inviteCountDownSeconds));
                            NGUITools.SetActive(this.windowData.jiaZuInfoUI.upgradeJiaZuLevelBtnObj, true);
                            UIEventListener.Get(this.windowData.jiaZuInfoUI.upgradeJiaZuLevelBtnObj).onClick = this.OnClickUpgradeJiaZuLevelEvent;
                            NGUITools.SetActive(this.windowData.jiaZuInfoUI.breakupBtnObj, true);
                            UIEventListener.Get(this.windowData.jiaZuInfoUI.breakupBtnObj).onClick = this.OnClickBreakUpJiaZuEvent;
					}
					else
					{
						NGUITools.SetActive(windowData.jiaZuInfoUI.upgradeJiaZuLevelBtnObj, false);
                        NGUITools.SetActive(windowData.jiaZuInfoUI.breakupBtnObj, false);
						windowData.jiaZuInfoUI.inviteBtnNameLbl.text = StringUtil.GetText("退出家族");
						UIEventListener.Get(windowData.jiaZuInfoUI.sendInviteBtnObj).onClick = this.OnClickQuitJiaZuEvent;
						windowData.jiaZuInfoUI.countDownLbl.transform.parent.gameObject.SetActive(false);
					}

					break;
			}
        }

        /// <summary>
        /// 解散家族按钮点击
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickBreakUpJiaZuEvent(GameObject obj)
        {
            // Disbanding goes through a confirm box; the request is sent only when the player
            // confirms.
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族消息"), StringUtil.GetText("确定要解散家族吗？"), OnConfirmBreakUpJiaZuResult);
        }

        private void OnConfirmBreakUpJiaZuResult(bool isOk, object data)
        {
            if(isOk)
            {
                UI_RequestJiaInfo breakUpCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                breakUpCommand.type = (int)JiaZuRequestType.BreakUpJiaZu;
                CommandManager.GetIns().VQueueCommand(breakUpCommand);
            }
        }

        /// <summary>
        /// 升级家族
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickUpgradeJiaZuLevelEvent(GameObject obj)
        {
            // Sends the JiaZu level-up request with no local check.
            UI_RequestJiaInfo breakUpCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            breakUpCommand.type = (int)JiaZuRequestType.UpgradeJiaZu;
            CommandManager.GetIns().VQueueCommand(breakUpCommand);
        }

        /// <summary>
        /// 退出家族按钮点击
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickQuitJiaZuEvent(GameObject obj)
        {
            // If the JiaZu has learned skills, the confirm text warns that they stop working while
            // the player is out of the JiaZu.
            string tip = StringUtil.GetText("确定要退出家族吗？");
            if(myJiaZuInfo.skillList.Count > 0)
            {
                tip = StringUtil.GetText("退出家族后，家族技能将暂时失效，再次加入家族后技能重新生效。确定要退出吗？");
            }
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族消息"), tip, OnConfirmQuitJiaZuResult);
        }

        private void OnConfirmQuitJiaZuResult(bool isOk, object data)
        {
            if(isOk)
            {
                // Quitting uses the remove-member request with the player's own id.
                ManagerMemberPost((byte)3, PlayerGameInfo.GetInst().Data.IndexID);
            }
        }

        private void OnClickSendInviteEvent(GameObject obj)
        {
            // Invites have a cooldown in seconds: now minus receiveInfoTimeSeconds must reach
            // inviteCountDownSeconds. For example, received at 1000 with a cooldown of 180, a
            // click at 1100 is refused and shows 80 seconds left.
            if(TTools.GetGameSystemTime()/1000L - myJiaZuInfo.receiveInfoTimeSeconds >= myJiaZuInfo.inviteCountDownSeconds)
            {
                // A successful send makes now the new baseline and sets a 180-second cooldown
                // locally, so the next click is checked before any reply arrives.
                myJiaZuInfo.receiveInfoTimeSeconds = TTools.GetGameSystemTime()/1000L;

                myJiaZuInfo.inviteCountDownSeconds = 180;

                windowData.jiaZuInfoUI.countDownLbl.text = string.Format("[7fffb2]{0}", TTools.GetMS(myJiaZuInfo.inviteCountDownSeconds));

                UI_RequestJiaInfo breakUpCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                breakUpCommand.type = (int)JiaZuRequestType.Invite;
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // The invite text is the JiaZu name, a recruit line with a link marker, and the
                // JiaZu id appended at the end.
                breakUpCommand.inviteContent = sb.Append("[7fffb2]").Append(myJiaZuInfo.jName).Append(StringUtil.GetText("[-]正在招募成员，欢迎加入{@点击加入@}e@zhaomu6cd950_")).Append(myJiaZuInfo.jid).ToString();
                CommandManager.GetIns().VQueueCommand(breakUpCommand);
            }
            else
            {
                windowData.jiaZuInfoUI.countDownLbl.text = string.Format("[7fffb2]{0}", TTools.GetMS(myJiaZuInfo.inviteCountDownSeconds - (TTools.GetGameSystemTime() / 1000L - myJiaZuInfo.receiveInfoTimeSeconds)));
                                
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("招募时间冷却中！"));
            }
        }

        public void ApplyJoinJiaZu(int jiaZuId)
        {
            // Sends the same request as the join button, but without the GangID check.
            UI_RequestJiaInfo joinInfoCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            joinInfoCommand.type = (int)JiaZuRequestType.ApplyJoinJiaZu;
            joinInfoCommand.jiaZuId = jiaZuId;
            CommandManager.GetIns().VQueueCommand(joinInfoCommand);
        }

        private void OnClickCloseEvent(GameObject obj)
        {
            // Only the info dialog's close button carries this name. If QQ, YY or the announcement
            // changed, the model is updated first, then redrawn; with the info dialog still
            // active, InitMyJiaZuUIInfo just refreshes that dialog. Then the edits are sent.
            if(obj.name.Equals((int)JiaZUDialogType.JIAZU_INFO_DIALOG + string.Empty))
            {
                if(!myJiaZuInfo.QQ.Equals(windowData.jiaZuInfoUI.QQInput.value) || !myJiaZuInfo.YY.Equals(windowData.jiaZuInfoUI.YYInput.value) || !myJiaZuInfo.announce.Equals(windowData.jiaZuInfoUI.shaikhWordInput.value))
                {
                    myJiaZuInfo.QQ = windowData.jiaZuInfoUI.QQInput.value;
                    myJiaZuInfo.YY = windowData.jiaZuInfoUI.YYInput.value;
                    myJiaZuInfo.announce = windowData.jiaZuInfoUI.shaikhWordInput.value;

                    this.InitMyJiaZuUIInfo(myJiaZuInfo);

                    UI_RequestJiaInfo requestCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                    requestCommand.type = (int)JiaZuRequestType.JiaZuModify;
                    requestCommand.QQ = windowData.jiaZuInfoUI.QQInput.value;
                    requestCommand.YY = windowData.jiaZuInfoUI.YYInput.value;
                    requestCommand.shaikhWord = windowData.jiaZuInfoUI.shaikhWordInput.value;
                    CommandManager.GetIns().VQueueCommand(requestCommand);
                }
            }
            // Runs for every close button, whichever dialog it came from.
            windowData.createJiaZuUI.dialogObj.SetActive(false);
        }

        private List<JiaZuMemberInfo> SortJiaZuMember(List<JiaZuMemberInfo> list)
        {
            // Four bubble passes, each sweeping adjacent pairs list.Count² times, sort in place by
            // duty ascending, then level descending, total honor descending and name ascending.
            // Later passes swap only pairs that tie on all earlier keys, so the earlier order
            // holds. For 50 members that is 2500 sweeps of 49 comparisons per pass.
            if (list.Count <= 1)
            {
                return list;
            }


            for (int sortType = 0; sortType < 4; ++sortType)
            {
                for (int time = list.Count * list.Count, i = 0; i < time; ++i)
                {
                    JiaZuMemberInfo temp = null;
                    for (int j = 0; j < list.Count; ++j)
                    {
                        // The last index has no right neighbour, so it is skipped.
                        if (j == list.Count - 1)
                        {
                            continue;
                        }
                        switch (sortType)
                        {
                            case 0:
                                if (list[j].duty > list[j + 1].duty)
                                {
                                    temp = list[j];
                                    list[j] = list[j + 1];
                                    list[j + 1] = temp;
                                }
                                break;

                            case 1:
                                if (list[j].duty == list[j + 1].duty && list[j].level < list[j + 1].level)
                                {
                                    temp = list[j];
                                    list[j] = list[j + 1];
                                    list[j + 1] = temp;
                                }
                                break;

                            case 2:
                                if (list[j].duty == list[j + 1].duty && list[j].level == list[j + 1].level && list[j].totalHonor < list[j + 1].totalHonor)
                                {
                                    temp = list[j];
                                    list[j] = list[j + 1];
                                    list[j + 1] = temp;
                                }
                                break;

                            case 3:
                                if (list[j].duty == list[j + 1].duty && list[j].level == list[j + 1].level && list[j].totalHonor == list[j + 1].totalHonor && list[j].roleName.CompareTo(list[j + 1].roleName) > 0)
                                {
                                    temp = list[j];
                                    list[j] = list[j + 1];
                                    list[j + 1] = temp;
                                }
                                break;
                        }
                    }
                }
            }
            return list;
        }

        private void InitJiaZuMemberListUI(List<JiaZuMemberInfo> memberList)
        {
            // Old rows are destroyed before the rebuild. The sort then reorders the list passed
            // in, which from OpenInternalUI is myJiaZuInfo.memberList itself.
            int childCount = windowData.jiaZuMemberUI.memberParentTable.transform.childCount;
            List<GameObject> childObjList = new List<GameObject>();
            for (int i = 0; i < childCount; ++i)
            {
                childObjList.Add(windowData.jiaZuMemberUI.memberParentTable.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < childObjList.Count; ++i)
            {
                childObjList[i].transform.parent = null;
                UnityEngine.Object.Destroy(childObjList[i]);
            }

            GameObject itemObj = null;
            JiaZuMemberInfo itemInfo = null; 
            JiaZuMemberInfo myInfo = myJiaZuInfo.GetMemberOfMyInfo();
            JiaZuMemberItemInfo uiInfo = null;

            if(memberList.Count > 1)
            {
                memberList = SortJiaZuMember(memberList);
            }

            for (int i = 0; i < memberList.Count; ++i)
            {
                itemInfo = memberList[i];

                itemObj = UnityEngine.Object.Instantiate(windowData.jiaZuMemberUI.memberItemTemplateObj) as GameObject;
                itemObj.transform.parent = windowData.jiaZuMemberUI.memberParentTable.transform;
                itemObj.name = (10000 + windowData.jiaZuMemberUI.memberParentTable.transform.childCount) + string.Empty;
                itemObj.transform.parent = windowData.jiaZuMemberUI.memberParentTable.transform;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;

                uiInfo = itemObj.GetComponent<JiaZuMemberItemInfo>();

                uiInfo.cachedRoleId = itemInfo.roleId;
                uiInfo.cachedRoleName = itemInfo.roleName;
                // Each row starts folded, with the first button area selected.
                // OnClickMemberItemEvent and the Back and CloseFunc buttons change these flags.
                uiInfo.showObj.SetActive(true);
                uiInfo.hideObj.SetActive(true);
                uiInfo.hideObj.transform.localScale = new Vector3(1f, 0f, 1f);
                uiInfo.isOpen = false;
                uiInfo.isShowBtnArea1 = true;
                uiInfo.isShowBtnArea2 = false;
                UIEventListener.Get(itemObj).onClick = OnClickMemberItemEvent;

                switch(itemInfo.occupationId)
                {
                    case 1:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-斗士-常态";
                        break;
                    case 2:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-游侠-常态";
                        break;
                    case 3:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-猎杀者-常态";
                        break;
                    case 4:
                        uiInfo.occupationSpt.spriteName = "n-四职业小图腾-元素师-常态";
                        break;
                }

                // The player's own row cannot be expanded, so it gets no click handler.
                if (itemInfo.roleId == PlayerGameInfo.GetInst().Data.IndexID)
                {
                    UIEventListener.Get(itemObj).onClick = null;
                }
                else
                {
                    for (int j = 0; j < uiInfo.btnListObj.Count; ++j)
                    {
                        // Viewers with duty 3 or 4 do not get the Back button, so they cannot
                        // reach the second button area.
                        if(j == (int)JiaZuBntType.Back)
                        {
                            if(myInfo.duty == 3 || myInfo.duty == 4)
                            {
                                uiInfo.btnListObj[j].gameObject.SetActive(false);
                                continue;
                            }
                        }
                        // Only a viewer with duty 1 sees the Transfer button. Every other visible
                        // button is named "index_roleId_roleName" and bound.
                        if(j == (int)JiaZuBntType.Transfer && myInfo.duty != 1)
                        {
                            uiInfo.btnListObj[j].gameObject.SetActive(false);
                        }
                        else
                        {
                            uiInfo.btnListObj[j].name = string.Format("{0}_{1}_{2}", j, itemInfo.roleId, itemInfo.roleName);
                            UIEventListener.Get(uiInfo.btnListObj[j]).onClick = OnClickMemberFunctionEvent;
                        }
                    }
                }
                if(itemInfo.isOnLine)
                {
                    uiInfo.roleNameLbl.text = string.Format("[b0f5ff]{0}", itemInfo.roleName);
                    uiInfo.combatPawerLbl.text = string.Format("[3cadd2]{0}", itemInfo.combatPower);
                    uiInfo.roleLevelLbl.text = string.Format("[3cadd2]{0}", itemInfo.level);
                    uiInfo.jobLbl.text = string.Format("[3cadd2]{0}", GetPostStringByDuty(itemInfo.duty));
                    uiInfo.contributionLbl.text = string.Format("[3cadd2]{0}/{1}", itemInfo.totalHonor, itemInfo.historyHonor);
                }
                else
                {
                    uiInfo.roleNameLbl.text = string.Format("[869dbf]{0}", itemInfo.roleName);
                    uiInfo.combatPawerLbl.text = string.Format("[869dbf]{0}", itemInfo.combatPower);
                    uiInfo.roleLevelLbl.text = string.Format("[869dbf]{0}", itemInfo.level);
                    uiInfo.jobLbl.text = string.Format("[869dbf]{0}", GetPostStringByDuty(itemInfo.duty));
                    uiInfo.contributionLbl.text = string.Format("[869dbf]{0}/{1}", itemInfo.totalHonor, itemInfo.historyHonor);
                }
            }

            windowData.jiaZuMemberUI.memberParentTable.Reposition();
        }

        private void OnClickMemberFunctionEvent(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            string[] splitStr = obj.name.Split('_');
            int index = int.Parse(splitStr[0]);
            int roleId = int.Parse(splitStr[1]);
            // The name is taken after both separators, so names containing '_' stay whole. For
            // example "3_1024_a_b" gives index 3, roleId 1024, and a substring from 1 + 4 + 2 = 7,
            // which is "a_b".
            string roleName = obj.name.Substring(splitStr[0].Length + splitStr[1].Length + 2);
            switch ((JiaZuBntType)index)
            {
                case JiaZuBntType.Chat:
                    if(DiKuangWindowManager.GetInstance().IsOpen)
                    {
                        DiKuangWindowManager.GetInstance().OnClickClose(true);
                    }
                    ChatWindowManager.GetInstance().Open(ChatChannelType.Private, roleName, null, FromWindow.JIA_ZU_WINDOW);
                    break;

                case JiaZuBntType.Info:
				BackPackManager.GetInstance().OpenLookOtherPlayer(roleId);
                    break;

                case JiaZuBntType.MakeFriend:
                    GoodfreindWindowManager.GetInst().Send_21024((int)FriendAction.WISH, roleId);
                    break;

                case JiaZuBntType.Team:
                    TeamManager.GetInstance().invite(roleId);
                    break;

                case JiaZuBntType.Back:
                    // The button sits two levels below its area parent, and that parent's parent
                    // is the row. Back swaps the first area for the second and records the change
                    // on the row.
                    Transform parent = obj.transform.parent.parent;
                    if(parent != null)
                    {
                        JiaZuMemberItemInfo itemInfo = parent.parent.GetComponent<JiaZuMemberItemInfo>();
                        itemInfo.isShowBtnArea1 = false;
                        itemInfo.isShowBtnArea2 = true;
                        parent.FindChild("功能按钮1").gameObject.SetActive(false);
                        parent.FindChild("功能按钮2").gameObject.SetActive(true);
                    }
                    break;

                case JiaZuBntType.UpgradeVice:
                    // Both use the manage-post request: UpgradeVice sends action 1 and
                    // DowngradeVice sends action 2.
                    ManagerMemberPost((byte)1, roleId);
                    break;

                case JiaZuBntType.DowngradeVice:
                    ManagerMemberPost((byte)2, roleId);
                    break;

                case JiaZuBntType.Transfer:
                    string transferStr = StringUtil.GetText("确定要将族长职位传给[3cadd2]{0}[-]吗？", roleName);
                    // The role id travels as the confirm box's data and is cast back in
                    // OnConfirmTransferJiaZuResult.
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族消息"), transferStr, OnConfirmTransferJiaZuResult, null, roleId);
                    break;

                case JiaZuBntType.Remove:
                    string removeStr = string.Empty;
                    // The ZuZhang is asked about removing the named member; any other viewer sees
                    // the quit text, though the request still targets roleId.
                    if(myJiaZuInfo.GetMemberOfMyInfo().IsShaikh())
                    {
                        removeStr = StringUtil.GetText("确定要将[3cadd2]{0}[-]踢出家族吗？", roleName);
                    }
                    else
                    {
                        removeStr = StringUtil.GetText("确定要退出家族吗？");
                    }
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("家族消息"), removeStr, (bool isOk, object data) => {
                        if (isOk)
                        {
                            ManagerMemberPost((byte)3, roleId);
                            // The row (three levels above the button) is destroyed 0.2 s after the
                            // request, and the table is repositioned at 0.4 s, after that deferred
                            // destroy has finished.
                            ZLib.Tick.AddDelayCallback(0.2f, () => {
                                if (obj != null)
                                {
                                    UnityEngine.Object.Destroy(obj.transform.parent.parent.parent.gameObject);
                                }
                            });
                            ZLib.Tick.AddDelayCallback(0.4f, () => {
                                if (windowData != null)
                                {
                                    windowData.jiaZuMemberUI.memberParentTable.Reposition();
                                }
                            });
                        }
                    });
                    break;

                case JiaZuBntType.CloseFunc:
                    // CloseFunc goes back to the first button area and clears the second on the
                    // row's flags.
                    parent = obj.transform.parent.parent;
                    if(parent != null)
                    {
                        parent.FindChild("功能按钮1").gameObject.SetActive(true);
                        parent.FindChild("功能按钮2").gameObject.SetActive(false);
                        JiaZuMemberItemInfo itemInfo = parent.parent.GetComponent<JiaZuMemberItemInfo>();
                        itemInfo.isShowBtnArea1 = true;
                        itemInfo.isShowBtnArea2 = false;
                    }
                    break;
            }
        }

        private void OnConfirmTransferJiaZuResult(bool isOk, object data)
        {
            if(isOk)
            {
                // The data is the role id boxed by the Transfer case.
                int roleId = (int)data;
                ManagerMemberPost((byte)4, roleId);
            }
        }

        /// <summary>
        /// 管理成员职位
        /// </summary>
        /// <param name="type">1：升级，2：降级，3：踢出，4：移交族长权限</param>
        /// <param name="roleId"></param>
        private void ManagerMemberPost(byte type, int roleId)
        {
            // Types 1 and 2 are sent as the action of a manage-post request, 3 as member removal
            // and 4 as transfer, each with the role id. The command is queued after the switch in
            // every case.
            UI_RequestJiaInfo managerCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            switch (type)
            {
                case 1:
                case 2:
                    managerCommand.type = (int)JiaZuRequestType.ManageMemberPost;
                    managerCommand.roleId = roleId;
                    managerCommand.action = type;
                    break;

                case 3:
                    managerCommand.type = (int)JiaZuRequestType.RemoveJiaZuMember;
                    managerCommand.roleId = roleId;
                    break;

                case 4:
                    managerCommand.type = (int)JiaZuRequestType.TransferJiaZu;
                    managerCommand.roleId = roleId;
                    break;
            }
            CommandManager.GetIns().VQueueCommand(managerCommand);
        }

        private void OnClickMemberItemEvent(GameObject obj)
        {
            // Returns before load or for objects without member row data. Each click toggles
            // isOpen, tweening the detail part open or shut over 0.15 s.
            if (windowData == null || window == null || obj == null)
            {
                return;
            }

            JiaZuMemberItemInfo uiInfo = obj.GetComponent<JiaZuMemberItemInfo>();
            if (uiInfo == null)
            {
                return;
            }

            window.RepositionJiaZuMemberList(true);
            if (uiInfo.isOpen)
            {
                TweenScale.Begin(uiInfo.hideObj, 0.15f, new Vector3(1f, 0f, 1f));
                // On collapse only the areas flagged as showing are hidden; on expand each area
                // follows its flag.
                if (uiInfo.isShowBtnArea1)
                {
                    uiInfo.btnArea1Table.gameObject.SetActive(false);
                }
                if (uiInfo.isShowBtnArea2)
                {
                    uiInfo.btnArea2Table.gameObject.SetActive(false);
                }
            }
            else
            {
                TweenScale.Begin(uiInfo.hideObj, 0.15f, Vector3.one);
                uiInfo.btnArea1Table.gameObject.SetActive(uiInfo.isShowBtnArea1);
                uiInfo.btnArea2Table.gameObject.SetActive(uiInfo.isShowBtnArea2);
            }
            uiInfo.isOpen = !uiInfo.isOpen;
            
            // Any delayed layout pass still pending is replaced, so one runs 0.26 s after the last
            // click.
            ZLib.Tick.RemoveCallback(ClickMemberFix);
            ZLib.Tick.AddDelayCallback(0.26f, ClickMemberFix);
        }

        private void OnClickCreateJiaZuEvent(GameObject obj)
        {
            // The name must have non-space text. QQ and YY may be at most 12 characters, so a
            // 13-character QQ is refused. The untrimmed name is sent.
            if (windowData.createJiaZuUI.jiaZuNameInput.value == null || string.Empty.Equals(windowData.createJiaZuUI.jiaZuNameInput.value.Trim()))
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("请为自己的家族起个名字！"));
                return;
            }
            else
            {
                string qq = windowData.createJiaZuUI.QQInput.value;
                if (qq != null && qq.Length > 12)
                {    
					SystemMessageManager.GetInst().Msg(StringUtil.GetText("QQ号长度太长！"));
					return;
                }

                string yy = windowData.createJiaZuUI.YYInput.value;
				if (yy != null && yy.Length > 12)
				{
					SystemMessageManager.GetInst().Msg(StringUtil.GetText("YY号长度太长！"));
					return;
				}

                UI_RequestJiaInfo createJiaZuCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                createJiaZuCommand.type = (int)JiaZuRequestType.CreateJiaZu;
                createJiaZuCommand.createName = windowData.createJiaZuUI.jiaZuNameInput.value;
                createJiaZuCommand.QQ = windowData.createJiaZuUI.QQInput.value;
                createJiaZuCommand.YY = windowData.createJiaZuUI.YYInput.value;
                CommandManager.GetIns().VQueueCommand(createJiaZuCommand);
            }
        }

        private void OnClickJoinJiaZuEvent(GameObject obj)
        {
            // Players already in a JiaZu are stopped here. Otherwise the JiaZu id is parsed from
            // the button name set in InitJiaZuUIListInfo.
            if (PlayerGameInfo.GetInst().Data.GangID > 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("您已经有家族了"));
                return;
            }
            int jiaZuId = int.Parse(obj.name);
            UI_RequestJiaInfo applyJoinCommand = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
            applyJoinCommand.type = (int)JiaZuRequestType.ApplyJoinJiaZu;
            applyJoinCommand.jiaZuId = jiaZuId;
            CommandManager.GetIns().VQueueCommand(applyJoinCommand);
        }

        //家族列表条目点击事件
        private void OnClickJiaZuListItemEvent(GameObject obj)
        {
            // The row is stored in cacheItem for ClickJiaZuFixUI. On collapse its join button is
            // hidden at once and ClickJiaZuFixUI shows it again after 0.16 s; any pending call is
            // replaced first.
            if (window == null || obj == null)
            {
                return;
            }

            JiaZuItemInfo info = obj.GetComponent<JiaZuItemInfo>();
			if (info != null)
			{
                cacheItem = info;

				window.RepositionJiaZuList(true);
				
				if (info.isOpen)
				{
                    info.joinJiaZuBtnObj.SetActive(false);
					TweenScale.Begin(info.hideObj, 0.15f, new Vector3(1f, 0f, 1f));
				}
				else
				{
					TweenScale.Begin(info.hideObj, 0.15f, Vector3.one);
				}

				info.isOpen = !info.isOpen;

                ZLib.Tick.RemoveCallback(ClickJiaZuFixUI);
                ZLib.Tick.AddDelayCallback(0.16f, ClickJiaZuFixUI);
			}
        }

        public void AddCreateJiaZuSound()
        {
            // Plays the creation sound under the JiaZu window's sound group, which Close unloads.
            SoundManager.Play(1010, WindowSoundSource.JiaZuWindow, true);
        }

        /// <summary>
        /// 刷新成员贡献度
        /// </summary>
        /// <param name="honor"></param>
        public void RefreshMemberHonor(int honor)
        {
            // Stores the new honor on the model even when no panel shows it. The CangBaoGe label
            // is refreshed only while that panel is open (flag 1).
            if(myJiaZuInfo == null)
            {
                return;
            }
            myJiaZuInfo.SetMemberHonor(honor);

            if(currentBackFlag == 1)
            {
                windowData.cangBaoGeUI.selfContributionLbl.text = string.Format("[b0f5ff]{0}", myJiaZuInfo.GetMemberOfMyInfo().totalHonor);
            }
        }
    }
}
