/// <summary>
/// Manages the daily activity window as a lazily created singleton held on UIManager: GetInstance
/// builds it once and VInit sets the prefab path, full-screen mode, depth and window type. Opening
/// checks the player's level, empties the shared ActivityTempData activity list and requests fresh
/// data with message 28001 before the base class loads the prefab. LoadResObjOk then binds the
/// loaded UIObject components to ActivityWindowData and ActivitySelectMod and builds the
/// ActivityWindow. Server replies arrive through the SetData overloads, which store records in
/// ActivityTempData and redraw the window only once LoadOver is set. The Send_ methods build
/// RequestCommand packets and either send them at once or queue them as engine commands, and Close
/// resets the state set up while opening.
/// </summary>
public class ActivityWindowManager : MelroLix.ARpg.Game.BaseUIWindowManager
{
	/// <summary>
	/// Where the window is opened from; Open(SourceWindow, ActivityKinds) handles only
	/// defaultWindow and otherWindow, and najieWindow or guanKaInstanceWindow pass through its
	/// switch without calling Open.
	/// </summary>
	public enum SourceWindow
	{
		defaultWindow,
		otherWindow,
		najieWindow,
		guanKaInstanceWindow
	}

	/// <summary>
	/// Activity ids (above 1000) whose main window button the server switches on and off.
	/// </summary>
	public enum ActivityIDbtnIndex
	{
		YUNBIAO = 1001,
		/// <summary>
		/// Values after the first are implicit and count up from 1001, so WORLDBOSS is 1002 and
		/// FIELDNPC is 1006.
		/// </summary>
		WORLDBOSS,
		SHIZHUANGBACK,
		KUAFUYEWAI,
		SLGYEWAI,
		FIELDNPC
	}

	/// <summary>
	/// Tab choice passed to Open: wholeDay, LimitAct and Instance map to centerIndex 0, 1 and 2,
	/// while haveNoKinds leaves centerIndex as it was.
	/// </summary>
	public enum ActivityKinds
	{
		haveNoKinds,
		wholeDay,
		LimitAct,
		Instance
	}

	/// <summary>
	/// Seconds since startup at the moment CurrentTime was last assigned.
	/// </summary>
	public float curTime;

	private string currentTime;

	public int dayInWeek;

	public bool kuaFuIsOpen;

	public bool _isShowInWindow;

	public bool LunPanIsOpen;

	public bool isHuanjingluopan;

	public bool dieHoleIsOpen;

	private ActivityWindow window;

	private ActivityWindowData data;

	private ActivitySelectMod data2;

	/// <summary>
	/// instanceID, diffcult and backArray use -1 for no preset selection; the defaultWindow open
	/// path and Close both reset them to -1, while an open from otherWindow keeps whatever the
	/// caller set.
	/// </summary>
	public int instanceID;

	public int diffcult;

	public int centerIndex;

	public int backArray;

	public bool isFromOtherWindow;

	public string CurrentTime
	{
		get
		{
			return currentTime;
		}
		set
		{
			// Stamped in the same setter as the value, so curTime and currentTime always change
			// together.
			curTime = UnityEngine.Time.realtimeSinceStartup;
			currentTime = value;
		}
	}

	/// <summary>
	/// On first use this creates the manager, stores it on UIManager, nulls the cached activity
	/// list so the next Open builds a new one, and runs VInit; later calls return the stored
	/// instance.
	/// </summary>
	public static ActivityWindowManager GetInstance()
	{
		if (MelroLix.ARpg.Game.UIManager.activityWindowManager == null)
		{
			MelroLix.ARpg.Game.UIManager.activityWindowManager = new ActivityWindowManager();
			ActivityTempData.GetInstance().activityList = null;
			MelroLix.ARpg.Game.UIManager.activityWindowManager.VInit();
		}
		return MelroLix.ARpg.Game.UIManager.activityWindowManager;
	}

	public override void VInit()
	{
		base.VInit();
		// Prefab path the base manager loads when the window opens.
		strWindowName = "UI/N_DailyHuodongWindow";
		FullScreen = true;
		LoadDiKuangWindow = true;
		nUIdepth = 3;
		base.WindowType = UIWindowType.ACTIVITY;
	}

	public bool IsShowInWindow
	{
		get
		{
			return _isShowInWindow;
		}
		set
		{
			_isShowInWindow = value;
			// Each assignment also shows or hides the daily icon on the main window, even when the
			// value is unchanged.
			MainWindowManager.GetInstance().ShowDailyIcon(_isShowInWindow);
		}
	}

	/// <summary>
	/// Runs after the prefab loads: creates the window logic, attaches ActivityWindowData, binds
	/// each UIObject to its data component by targetName, then sets the experience toggle when
	/// isHuanjingluopan is true.
	/// </summary>
	protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk(path, obj, parameter, isPoolRes);
		if (null != m_aObj)
		{
			window = new ActivityWindow();
			UIObject[] components = m_aObj.GetComponents<UIObject>();
			data = m_aObj.AddComponent<ActivityWindowData>();
			for (int i = 0; i < components.Length; i++)
			{
				if (components[i].targetName == "ActivityWindowData")
				{
					components[i].CreateConnection(data);
				}
				if (components[i].targetName == "ActivitySelectMod")
				{
					// ActivitySelectMod is added only when a UIObject targets it, and it becomes
					// the instance detail module of the window data.
					data2 = m_aObj.AddComponent<ActivitySelectMod>();
					components[i].CreateConnection(data2);
					data.instanceDetailMod = data2;
				}
			}
			// The base-class field tm holds the same data object the window is initialised with.
			tm = data;
			window.Init(data);
			AddWindowToList(window);
		}
		// The open callback runs even when m_aObj is null, and before the experience toggle is
		// set.
		OnOpenCallBack();
		if (!isHuanjingluopan)
		{
			return;
		}
		data2.useExperienceSymbol.transform.parent.gameObject.SetActive(true);
		if (!data2.useExperienceSymbol.transform.parent.gameObject.activeSelf)
		{
			return;
		}
		// Toggle rule: off when buff 76 or 77 is present, otherwise on only if item 16000 or 16001
		// is held; for example, no buffs and only 16001 held gives true, and neither item held
		// leaves it false.
		data2.useExperienceSymbol.value = false;
		if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(76) != null || MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(77) != null)
		{
			data2.useExperienceSymbol.value = false;
		}
		else
		{
			if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16000) == null && MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16001) == null)
			{
				return;
			}
			data2.useExperienceSymbol.value = true;
		}
	}

	/// <summary>
	/// Releases Activity icon resources, closes the FuBenTaoLun window if open, resets the
	/// selection fields, drops the window and data objects, and cancels the pending recoveryPanel
	/// delayed call so it cannot fire after close.
	/// </summary>
	public override void Close()
	{
		MelroLix.ARpg.Game.IconManager.UnLoadResources(MelroLix.ARpg.Game.ResourcesReferenceTypeEnum.Activity);
		base.Close();
		if (MelroLix.ARpg.Game.FuBenTaoLunWindowManager.GetInstance().IsOpen)
		{
			MelroLix.ARpg.Game.FuBenTaoLunWindowManager.GetInstance().Close();
		}
		diffcult = -1;
		instanceID = -1;
		backArray = -1;
		isFromOtherWindow = false;
		RemoveWindowFromList(window);
		if (window != null)
		{
			window.Clean();
			window = null;
		}
		data = null;
		MelroLix.ARpg.Engine.TDelayInvok.Instance.CancelInvoke("recoveryPanel");
	}

	/// <summary>
	/// Example: Open(SourceWindow.otherWindow, ActivityKinds.Instance) sets centerIndex to 2, sets
	/// isFromOtherWindow and keeps instanceID, diffcult and backArray as the caller set them.
	/// </summary>
	public void Open(SourceWindow sourceWindow, ActivityKinds actKinds = ActivityKinds.haveNoKinds)
	{
		switch (actKinds)
		{
		case ActivityKinds.wholeDay:
			centerIndex = 0;
			break;
		case ActivityKinds.LimitAct:
			centerIndex = 1;
			break;
		case ActivityKinds.Instance:
			centerIndex = 2;
			break;
		}
		switch (sourceWindow)
		{
		case SourceWindow.defaultWindow:
			diffcult = -1;
			instanceID = -1;
			backArray = -1;
			isFromOtherWindow = false;
			Open();
			break;
		case SourceWindow.otherWindow:
			isFromOtherWindow = true;
			Open();
			break;
		}
	}

	/// <summary>
	/// Below level 14 the window is not opened: a system message is shown, and if the Open_Daily
	/// guide currently holds the lock screen, both the guide and the lock screen are closed.
	/// </summary>
	public override void Open(MelroLix.ARpg.Game.BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, MelroLix.ARpg.Game.LoadWindowInfo info)
	{
		if (ActivityTempData.GetInstance().activityList == null)
		{
			ActivityTempData.GetInstance().activityList = new System.Collections.Generic.Dictionary<int, ActivityTempVo>();
		}
		// The list is emptied on every open, so the Count check below always passes and 28001 is
		// requested each time the window opens at level 14 or above.
		ActivityTempData.GetInstance().activityList.Clear();
		if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Level < 14f)
		{
			MelroLix.ARpg.Game.SystemMessageManager.GetInst().Msg(StringUtil.GetText("日常活动14级开启"), false, false);
			if (LockSceneWindowManager.GetInstance().IsOpen && YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.Open_Daily)
			{
				YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.Open_Daily);
				LockSceneWindowManager.GetInstance().CloseLockScreen();
			}
		}
		else
		{
			if (ActivityTempData.GetInstance().activityList.Count <= 0)
			{
				Send_28001();
			}
			// SetData checks LoadOver, so a 28001 reply handled before the prefab finishes loading
			// is only stored, not drawn.
			base.Open(openCallBack, parameter, info);
		}
	}

	/// <summary>
	/// Stores each activity record in ActivityTempData, then has the window re-read them if its
	/// prefab has loaded.
	/// </summary>
	public void SetData(System.Collections.Generic.List<ActivityTempVo> r, int[] num)
	{
		for (int i = 0; i < r.Count; i++)
		{
			ActivityTempData.GetInstance().setMsgActivityVo(r[i]);
		}
		if (LoadOver)
		{
			window.InitData();
		}
	}

	/// <summary>
	/// Replaces the stored instance list with r and does not redraw the window.
	/// </summary>
	public void SetData(System.Collections.Generic.List<InstanceTempVo> r)
	{
		ActivityTempData.GetInstance().ClearInstanceList();
		for (int i = 0; i < r.Count; i++)
		{
			ActivityTempData.GetInstance().setMsgInstanceVo(r[i]);
		}
	}

	public void SetData(InstanceTempGiftVo vo)
	{
		ActivityTempData.GetInstance().setMsgInstanceGiftVo(vo);
		if (LoadOver)
		{
			window.setGiftData();
		}
	}

	/// <summary>
	/// Updates the best record of stored instance m and redraws it if the window is loaded.
	/// </summary>
	public void SetData(int m, InstanceBestVo vo)
	{
		ActivityTempData.GetInstance().upDataMsgInstanceVo(m, vo);
		if (LoadOver)
		{
			window.UpdataBest();
		}
	}

	/// <summary>
	/// Copies weekIn, dayIn and getNum into the stored instance with the same zid and sets
	/// isHasData; a zid with no stored instance is ignored.
	/// </summary>
	public void SetData(InstanceTempVo vo)
	{
		if (ActivityTempData.GetInstance().getMsgInstanceVo(vo.zid) != null)
		{
			ActivityTempData.GetInstance().getMsgInstanceVo(vo.zid).weekIn = vo.weekIn;
			ActivityTempData.GetInstance().getMsgInstanceVo(vo.zid).dayIn = vo.dayIn;
			ActivityTempData.GetInstance().getMsgInstanceVo(vo.zid).getNum = vo.getNum;
			ActivityTempData.GetInstance().getMsgInstanceVo(vo.zid).isHasData = true;
		}
	}

	/// <summary>
	/// Sent straight through Net, unlike the queued Send_ methods below.
	/// </summary>
	public void Send_28001()
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(28001);
		Net.VSendMessage(requestCommand);
	}

	/// <summary>
	/// The order of add calls fixes the field order of the request: 24000, then id, then false. The
	/// request is wrapped in a FriendSendMsg engine command and queued on CommandManager rather
	/// than sent at once.
	/// </summary>
	public void Send_24000(int id)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24000);
		requestCommand.add(id);
		requestCommand.add(false);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_FriendSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.friend_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_24053(byte type)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24053);
		requestCommand.add(type);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_FriendSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.friend_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_24052(byte type, int zid, int fbid, bool autoBuy)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24052);
		requestCommand.add(type);
		requestCommand.add(zid);
		requestCommand.add(fbid);
		requestCommand.add(autoBuy);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_FriendSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.friend_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_24044(byte type, int fbid)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24044);
		requestCommand.add(type);
		requestCommand.add(fbid);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_FriendSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.friend_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	/// <summary>
	/// Same queued pattern, but through a MatchTeamSendMsg command; the match-team requests below
	/// use this route too.
	/// </summary>
	public void Send_24107(int id, byte state)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24107);
		requestCommand.add(id);
		requestCommand.add(state);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_MatchTeamSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.matchTeam_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_24041(int invitorId, int lineId, int instanceModeId, bool aggree, bool isAutoBuy)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24041);
		requestCommand.add(invitorId);
		requestCommand.add(lineId);
		requestCommand.add(instanceModeId);
		requestCommand.add(aggree);
		requestCommand.add(isAutoBuy);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_MatchTeamSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.matchTeam_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_MatchTeam_24100(int instID)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24100);
		requestCommand.add(instID);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_MatchTeamSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.matchTeam_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_CancelMatchTeam_24103(int instID)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24103);
		requestCommand.add(instID);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_MatchTeamSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.matchTeam_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	public void Send_ConfirMatchTeam_24102(string confirm, byte type)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(24102);
		requestCommand.add(confirm);
		requestCommand.add(type);
		MelroLix.ARpg.Lib.IEngineCommandDataPtr iEngineCommandDataPtr = MelroLix.ARpg.Engine.TEngineFactory.CreateCommand(MelroLix.ARpg.Engine.CommandType.eCmdType_MatchTeamSendMsg);
		(iEngineCommandDataPtr as MelroLix.ARpg.Game.matchTeam_sendMsg).command = requestCommand;
		MelroLix.ARpg.Lib.CommandManager.GetIns().VQueueCommand(iEngineCommandDataPtr);
	}

	/// <summary>
	/// Sends message 16012 with the bag position cmd and a trailing 1, directly through Net.
	/// </summary>
	public void SendUseItem(short cmd)
	{
		MelroLix.ARpg.Net.RequestCommand requestCommand = new MelroLix.ARpg.Net.RequestCommand();
		requestCommand.add(16012);
		requestCommand.add(cmd);
		requestCommand.add(1);
		Net.VSendMessage(requestCommand);
	}

	/// <summary>
	/// Acts only when the selection module exists and its experience toggle is on; item 16001 is
	/// tried first and 16000 only if 16001 is absent, so at most one use-item request goes out.
	/// </summary>
	public void IsUseExperience()
	{
		if (!(data2 == null) && data2.useExperienceSymbol.value)
		{
			if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16001) != null)
			{
				short cmd = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16001).ItemPos;
				SendUseItem(cmd);
			}
			else if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16000) != null)
			{
				short cmd2 = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16000).ItemPos;
				SendUseItem(cmd2);
			}
		}
	}

	/// <summary>
	/// Ignored until the window exists and its prefab has loaded.
	/// </summary>
	public void greyMatchTeamBtn(bool p)
	{
		if (window != null && LoadOver)
		{
			window.greyMatchTeamBtn(p);
		}
	}

	public void PlaySoundEnterInst(int instanceID)
	{
		// Plays sound 1009 through the main-window sound source.
		MelroLix.ARpg.Game.SoundManager.Play(1009, MelroLix.ARpg.Game.WindowSoundSource.MainWindow, true);
	}
}
