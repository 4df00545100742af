/*
 * Runs a guide overlay through a single instance that is created lazily and stored on UIManager.
 * It loads the window prefab and a guide role model, then forwards guide requests to a
 * YinDaoWindow. OpenYinDao stores the guide's type, target, callbacks and options in fields and
 * opens the window. openGuide shows the guide only once both the window and the model exist, and
 * the model-load callback calls it again, so the guide appears whichever load finishes last.
 * CloseYinDao clears only the current guide type, and Close tears down the window and the model.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

public class YinDaoWindowManager : BaseUIWindowManager
{
	/// <summary>
	/// Guide identifiers are grouped by feature into numeric ranges; openGuide and
	/// SkipGuideOfCorrentTask also check some of them directly.
	/// </summary>
	public enum GUIDE_TYPE
	{
		/// <summary>
		/// Means no guide is active; CloseYinDao resets the current type to this value.
		/// </summary>
		NULL_GUIDE = -1,
		PLAYER_MOVE = 0,
		PLAYER_ATTACK = 1,
		CLOSE_WINDOW = 1000,
		OPEN_ROLE_INFO_WINDOW = 1001,
		DOUHUN__OPEN_DOUHUN = 1100,
		DOUHUN__OPEN_PRACTICE = 1101,
		DOUHUN__PRACTICE = 1102,
		DOUHUN__BREACH = 1103,
		DOUHUN__ADD_SKILL = 1104,
		DOUHUN__BREACH_SECOND_START = 1105,
		HONG_YAN__OPEN_PANEL = 1106,
		HONG_YAN__UNLOCK_HONG_YAN = 1107,
		HONG_YAN__INTERACT_HONG_YAN = 1108,
		HONG_YAN__TOUCH_HONG_YAN = 1109,
		HONG_YAN__OPEN_ADVANCE_PANEL = 1110,
		HONG_YAN__DESCRIPTION = 1111,
		INSET__OPEN_PANEL = 1112,
		INSET__SELECT_EQUIP = 1113,
		INSET__SELECT_INSET_SLOT = 1114,
		INSET__SELECT_INSET = 1115,
		INSET__UPGRADE_INSET = 1116,
		INSET__CONFIRM_UPGRADE_INSET = 1117,
		INSET__CLOSE_INSET_PANEL = 1118,
		INSET__LOOK_OVER_MAGIC_ENERGYS = 1119,
		DOU_YI__OPEN_PANEL = 1120,
		DOU_YI__UPGRADE_WING_PROGRESS = 1121,
		DOU_YI__UPGRADE_WING_START_DESCRIPTION = 1122,
		DOU_YI__HIGH_START_WING_DESCRIPTION = 1123,
		TASK__OPEN_SUMMARY_TASK_PANEL = 1200,
		TASK__AUTO_FIND_TARGET = 1201,
		MOUNT__OPEN_MOUNT_WINDOW = 1300,
		MOUNT__MOUNT_CUL = 1301,
		NA_JIE__OPEN_NA_JIE_WINDOW = 1500,
		NA_JIE__RECEIVE_REWARD = 1501,
		NA_JIE__CHONG_DOU_QI = 1502,
		Role_Yi_Huo = 10150,
		Yi_Huo_TunShi = 10151,
		Yi_Huo_TunShi_Select = 10152,
		Yi_Huo_TunShi_AI = 10153,
		Yi_Huo_TunShi_Condition = 10154,
		Open_Daily = 27,
		Daily_Lunpan = 28,
		Daily_Lunpan_Easy = 29,
		Daily_Lunpan_Enter = 30,
		Equip_OpenEquipWindow = 31,
		Equip_IntensifyStone = 32,
		Equip_ChooseEquip = 33,
		Equip_IntensifyBtn = 34,
		Equip_JinglianStone = 35,
		Equip_JingLianBtn = 36,
		Map_MiniMapBtn = 37,
		Map_BackToTownBtn = 38,
		FRIEND__OPEN_FRIEND_PANEL = 39,
		FRIEND__OPEN_ONE_BUTTON_ADD_FRIENDS_PANEL = 40,
		FRIEND__ADD_ALL_FRIENDS = 41,
		FENG_YUN__OPEN_PANEL = 42,
		FENG_YUN__SELECT_ENEMY_PLAYER = 43,
		FENG_YUN__START_COMBAT = 44,
		FENG_YUN__CLAIM_RANKING_REWARD = 45,
		GIFT__OPEN_GIFT_PANEL = 46,
		ONLING_GIFT__OPEN_ONLING_GIFT_PANEL = 47,
		ONLING_GIFT__CLAIM_GIFT = 48,
		QI_YU__OPEN_QI_YU_PANEL = 49,
		QI_YU__OPEN_TIAN_JIANG_SHEN_BING_PANEL = 50,
		QI_YU__EXTRACT_SHEN_BING = 51,
		TEAM__INVITE_JION_TEAM = 52,
		DIE_HOLE__OPEN_PANEL = 53,
		DIE_HOLE__ENTER = 54,
		DIE_HOLE__GUA_JI = 55,
		CHUAN_CHENG__OPEN_PANEL = 56,
		CHUAN_CHENG__SELECT_EQUIP = 57,
		CHUAN_CHENG__DESCRIPTION = 58,
		QI_YU_HONG_YAN__OPEN_PANEL = 59,
		QI_YU_HONG_YAN__XIE_HOU = 60,
		XUAN_SHANG__OPAN_PANEL = 61,
		XUAN_SHANG__UPGRADE_START_OF_FRIEND = 62,
		XUAN_SHANG__UPGRADE_START_OF_SELF = 63,
		YUAN_SU_SHI_LIAN__OPEN_PANEL = 64,
		YUAN_SU_SHI_LIAN__CHALLENGE_OPPONENT = 65,
		AUDIO_CHAT__CLICK_MAIN_SETTING_BUTTON = 66,
		AUDIO_CHAT__OPEN_SETTING_PANEL = 67,
		AUDIO_CHAT__OPEN_AUTO_PLAY_AUDIO = 68,
		AUDIO_CHAT__SAVE_SETTING = 69
	}

	private YinDaoWindow gfWindow;

	private YinDaoWindowData data;

	/// <summary>
	/// Type of the guide currently shown or pending; CloseYinDao acts only when it is passed this
	/// exact value.
	/// </summary>
	private GUIDE_TYPE _currentGuideType = GUIDE_TYPE.NULL_GUIDE;

	public bool needShowGuaJiGuide;

	private GameObject _guideTargetObject;

	private UIEventListener.VoidDelegate _onClickGuideTargetCallBack;

	private System.Action _guidePlayOverCallBack;

	/// <summary>
	/// When true and the guide is not PLAYER_MOVE, openGuide disables the joystick while the guide
	/// shows.
	/// </summary>
	private bool _isHartGuide;

	private int _targetPanelDepth;

	public System.Action yinDaoLockScreenClick;

	/// <summary>
	/// Set while the role model load is pending so repeated Open calls do not start a second load;
	/// Close clears it.
	/// </summary>
	private bool isLoadGuideRoleModel;

	private string _rolePath;

	private GameObject _guideRoleModel;

	/// <summary>
	/// Ids of the sounds started by AddAudio, kept so RemoveAudio can later stop them by their
	/// table filename.
	/// </summary>
	private List<int> soundID = new List<int>();

	/// <summary>
	/// Creates and initialises the instance on first use; the reference lives on UIManager, not in
	/// this class.
	/// </summary>
	public static YinDaoWindowManager GetInstance()
	{
		if (UIManager.yinDaoWindowmanager == null)
		{
			UIManager.yinDaoWindowmanager = new YinDaoWindowManager();
			UIManager.yinDaoWindowmanager.VInit();
		}
		return UIManager.yinDaoWindowmanager;
	}

	public override void VInit()
	{
		base.VInit();
		strWindowName = "UI/YindaoWindow";
		FullScreen = false;
		disPoseAllUI = false;
		base.WindowType = UIWindowType.YIN_DAO;
	}

	/// <summary>
	/// The lock screen is applied inside the open callback because gfWindow exists only after the
	/// window prefab has loaded.
	/// </summary>
	public void OpenLockScreen(float alpha = 1f)
	{
		CallBackDelegate openCallBack = delegate
		{
			gfWindow.OpenLockScreen(alpha);
		};
		Open(openCallBack, null);
	}

	public void CloseLockScreen()
	{
		// Needs the window to be loaded; gfWindow is null before the first load and after Close.
		gfWindow.CloseLockScreen();
	}

	public void LockScreenOnClick(System.Action lockScreenCallBack = null)
	{
		// If the window is not loaded, the call is dropped and the earlier callback stays stored.
		if (gfWindow != null)
		{
			yinDaoLockScreenClick = lockScreenCallBack;
			gfWindow.LockScreenAddEvent();
		}
	}

	public void ClosTunShiGuide()
	{
		if (gfWindow != null)
		{
			gfWindow.hideAllGuides();
			gfWindow.hideOrShowTempGuideTargetObject(isShow: false);
		}
	}

	public void AddAudio(GameObject go)
	{
		// Skips null or inactive objects, objects without PlaySoundCopy, and ids missing from the
		// sound table; skipped sounds are not recorded.
		if (!(go != null) || !go.activeSelf)
		{
			return;
		}
		PlaySoundCopy component = go.GetComponent<PlaySoundCopy>();
		if (!(component == null))
		{
			Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(component.Id);
			if (soundInfo != null && !(ActorsManager.Instance.SelfPawn == null) && ActorsManager.Instance.SelfPawn.PawnModule != null)
			{
				// The id is recorded before playback so RemoveAudio can stop this sound later.
				soundID.Add(component.Id);
				IEngineActor obj = ActorsManager.Instance.SelfPawn.PawnModule as IEngineActor;
				string filename = soundInfo.filename;
				bool async = false;
				int montionName = -1;
				obj.VPlaySound(filename, async, montionName);
			}
		}
	}

	public void RemoveAudio()
	{
		if (soundID == null)
		{
			return;
		}
		for (int i = 0; i < soundID.Count; i++)
		{
			Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(soundID[i]);
			// A missing table entry or pawn ends the whole method, so the list is not cleared and
			// all ids stay for the next call.
			if (soundInfo == null || ActorsManager.Instance.SelfPawn == null || ActorsManager.Instance.SelfPawn.PawnModule == null)
			{
				return;
			}
			(ActorsManager.Instance.SelfPawn.PawnModule as IEngineActor).VStopSound(soundInfo.filename, true);
		}
		soundID.Clear();
	}

	/// <summary>
	/// Every argument is stored in a field because the guide is shown later from openGuide,
	/// possibly after async loads; a second call before then overwrites them.
	/// </summary>
	public void OpenYinDao(GUIDE_TYPE type, GameObject guideTargetObject = null, UIEventListener.VoidDelegate callBack = null, System.Action guidePlayOverCallBack = null, bool isHartGuide = true, int targetPanelDepth = 0)
	{
		_currentGuideType = type;
		_guideTargetObject = guideTargetObject;
		_onClickGuideTargetCallBack = callBack;
		_guidePlayOverCallBack = guidePlayOverCallBack;
		_isHartGuide = isHartGuide;
		_targetPanelDepth = targetPanelDepth;
		// Every guide except plain player movement first raises the LockScene lock screen.
		if (_currentGuideType != GUIDE_TYPE.PLAYER_MOVE)
		{
			LockSceneWindowManager.GetInstance().OpenLockScreen(0.3f, null, null, 100, false);
		}
		// Non-null data means the window loaded earlier, so it is marked open straight away.
		if (data != null)
		{
			IsOpen = true;
		}
		Open(openGuide, null);
		ClosShortCutWindow();
	}

	private void openGuide(object parameter)
	{
		// Returns when either the window or the model is still loading; OnGuideRoleModelLoadOver
		// calls this again once the model arrives.
		if (gfWindow != null && !(_guideRoleModel == null))
		{
			ShowAndHide(bFlag: true);
			data.parentContainer.SetActive(value: true);
			if (_currentGuideType != GUIDE_TYPE.PLAYER_MOVE && _isHartGuide)
			{
				MainWindowManager.GetInstance().JoystickActive = false;
			}
			addGuideRoleModelToParent();
			// Drops the lock screen raised in OpenYinDao, except for the three listed guide types,
			// which keep it.
			if (LockSceneWindowManager.GetInstance().IsOpen && getCurrentGuideType() != GUIDE_TYPE.OPEN_ROLE_INFO_WINDOW && getCurrentGuideType() != GUIDE_TYPE.Open_Daily && getCurrentGuideType() != GUIDE_TYPE.GIFT__OPEN_GIFT_PANEL)
			{
				LockSceneWindowManager.GetInstance().CloseLockScreen();
			}
			gfWindow.OpenYinDao(_currentGuideType, _guideTargetObject, _onClickGuideTargetCallBack, _guidePlayOverCallBack, _isHartGuide, _targetPanelDepth);
		}
	}

	public void SkipGuideOfCorrentTask()
	{
		// The record is sent before CloseYinDao resets the current type to NULL_GUIDE.
		GuideRecord.GetInstance().SendGuideRescord(_currentGuideType, isSkip: true);
		GUIDE_TYPE skippedType = getCurrentGuideType();
		CloseYinDao(skippedType);
		// Open_Daily keeps its lock screen in openGuide, so skipping that guide has to close it
		// here.
		if (skippedType == GUIDE_TYPE.Open_Daily && LockSceneWindowManager.GetInstance().IsOpen)
		{
			LockSceneWindowManager.GetInstance().CloseLockScreen();
		}
		// Takes the task id from DiaNpcWindowManager when it returns an instance, otherwise from
		// the player's main task key.
		int num = ((DiaNpcWindowManager.GetInstance() == null) ? PlayerGameInfo.GetInst().currMainTaskIDKey : DiaNpcWindowManager.GetInstance().CurrentTaskId);
		// For these task ids, skipping also advances the task: the first group is delivered and
		// the second accepted, both via the dialog manager's CurrentTaskId. Other ids only close
		// the guide.
		switch (num)
		{
		case 10150:
		case 10154:
		case 10155:
		case 10167:
		case 10168:
		case 10170:
		case 9904:
		case 9905:
		case 9913:
		case 9951:
		case 10107:
		case 10116:
		case 12005:
		case 12022:
			DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
			break;
		case 9915:
		case 12094:
			DiaNpcWindowManager.GetInstance().AcceptQuestResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
			break;
		}
	}

	public GUIDE_TYPE getCurrentGuideType()
	{
		return _currentGuideType;
	}

	protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk(path, obj, parameter, isPoolRes);
		// If the prefab fails to load, no window is built and the lock screen is closed;
		// OnOpenCallBack runs in both cases.
		if (null != m_aObj)
		{
			data = UIObject.AddAndCreateConnection<YinDaoWindowData>(m_aObj, null);
			tm = data;
			gfWindow = new YinDaoWindow();
			gfWindow.Init(data);
			AddWindowToList(gfWindow);
		}
		else
		{
			LockSceneWindowManager.GetInstance().Close();
		}
		OnOpenCallBack();
	}

	public void CloseYinDao(GUIDE_TYPE guideType)
	{
		// A close request for any other type is ignored, so a late close cannot hide a newer
		// guide.
		if (guideType == _currentGuideType)
		{
			_currentGuideType = GUIDE_TYPE.NULL_GUIDE;
			ShowAndHide(bFlag: false);
			if (data != null && data.parentContainer != null)
			{
				data.parentContainer.SetActive(value: false);
			}
			IsOpen = false;
			MainWindowManager.GetInstance().JoystickActive = true;
			yinDaoLockScreenClick = null;
		}
	}

	/// <summary>
	/// Hiding the window always re-enables the joystick; showing it leaves the joystick unchanged.
	/// </summary>
	public override void ShowAndHide(bool bFlag)
	{
		base.ShowAndHide(bFlag);
		if (!bFlag)
		{
			MainWindowManager.GetInstance().JoystickActive = true;
		}
	}

	public override void Close()
	{
		if (gfWindow != null)
		{
			IsOpen = true;
			gfWindow.Close(true);
			RemoveWindowFromList(gfWindow);
			gfWindow.Clean();
			gfWindow = null;
			data = null;
			yinDaoLockScreenClick = null;
			isLoadGuideRoleModel = false;
			// Destroying the model and clearing the load flag makes the next Open load a new
			// model.
			UnityEngine.Object.Destroy(_guideRoleModel);
			_guideRoleModel = null;
		}
		base.Close();
		MainWindowManager.GetInstance().JoystickActive = true;
		SoundManager.UnLoadSoundRes(WindowSoundSource.YinDao);
	}

	public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
	{
		base.Open(openCallBack, parameter, info);
		loadGuideRoleModel();
	}

	/// <summary>
	/// Loads the model for a fixed id from its table path; skipped while a model exists or a load
	/// is pending.
	/// </summary>
	private void loadGuideRoleModel()
	{
		if (!(_guideRoleModel != null) && !isLoadGuideRoleModel)
		{
			isLoadGuideRoleModel = true;
			int modelID = 6064;
			_rolePath = TableManager.GetModelPathById(modelID);
			ResourceLoad.Load(_rolePath, OnGuideRoleModelLoadOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, isSceneAsset: false, int.MaxValue, true);
		}
	}

	private void OnGuideRoleModelLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		// If the load returns null, no model is created and isLoadGuideRoleModel stays set, so
		// later Opens do not retry until Close clears it.
		if (!(obj == null))
		{
			_guideRoleModel = UnityEngine.Object.Instantiate(obj) as GameObject;
			if (!(_guideRoleModel == null))
			{
				TTools.SetLayerModel(_guideRoleModel.transform, 19);
				// If the window is already loaded, its open callback may have run before the model
				// existed, so the guide is shown now.
				if (gfWindow != null)
				{
					openGuide(null);
				}
			}
		}
	}

	private void addGuideRoleModelToParent()
	{
		// Puts the model under the window's role container at the local origin, with no rotation
		// and a uniform scale of 200.
		_guideRoleModel.transform.parent = gfWindow.winData.guideRoleContainer.transform;
		_guideRoleModel.transform.localScale = new Vector3(200f, 200f, 200f);
		_guideRoleModel.transform.localRotation = Quaternion.identity;
		_guideRoleModel.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Closes the shortcut arrow window and the shortcut window, each only if it is open.
	/// </summary>
	private void ClosShortCutWindow()
	{
		if (ShortCutArrowWindowManager.GetInstance().IsOpen)
		{
			ShortCutArrowWindowManager.GetInstance().Close();
		}
		if (ShortCutWindowManager.GetInstance().IsOpen)
		{
			ShortCutWindowManager.GetInstance().Close();
		}
	}
}
