/*
 * Drives the character create and select screen. Open starts loading the xuanren_N scene
 * additively, and once the window prefab has loaded, LoadResObjOk builds the
 * CreateAndSelectWindow, resets some game-wide state and records whether that scene is already the
 * loaded level. setRoleList fills the fixed set of select-slot buttons from a role list, or
 * switches to the create view when the list is empty. createRole, enterGame, AddLoginRoleInfo and
 * SendDelRoleById turn the current UI selection into RequestCommand messages sent through Net.
 * Close tears the window down and nulls window and data, after which setRoleList returns without
 * doing anything. LineInfo and LoginRoleInfo are plain data holders.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using UnityEngine;

public class CreateAndSelectWindowManager : BaseUIWindowManager
{
	private CreateAndSelectWindow window;

	private CreateAndSelectWindowData data;

	/// <summary>
	/// Roles last shown; setRoleList stores the caller's list reference, not a copy, so clearing it
	/// on an empty update empties that same list object.
	/// </summary>
	private List<LoginRoleInfo> roleList;

	/// <summary>
	/// Asset bundle names that clearEffects unloads one by one on Close before emptying the list.
	/// </summary>
	public List<string> effInfo = new List<string>();

	public CreateAndSelectWindowManager()
	{
	}

	/// <summary>
	/// Lazily creates the single instance held in UIManager.createAndSelectWindowManager and runs
	/// VInit only on that first creation.
	/// </summary>
	public static CreateAndSelectWindowManager GetInstance()
	{
		if (UIManager.createAndSelectWindowManager == null)
		{
			UIManager.createAndSelectWindowManager = new CreateAndSelectWindowManager();
			UIManager.createAndSelectWindowManager.VInit();
		}
		return UIManager.createAndSelectWindowManager;
	}

	/// <summary>
	/// Sets the prefab path, UI depth and window type that the base window manager works with.
	/// </summary>
	public override void VInit()
	{
		base.VInit();
		this.strWindowName = "UI/SelectCharactersWindow";
		this.nUIdepth = 3;
		base.WindowType = UIWindowType.CREATE_SELECT;
	}

	/// <summary>
	/// Runs when the window prefab has loaded. The data component, window and NameLib are attached
	/// only if the root object m_aObj exists, but OnOpenCallBack and the ResourceLoad toggle run in
	/// either case.
	/// </summary>
	protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk(path, obj, parameter, isPoolRes);
		Debug.Log(string.Concat(new object[] { "-----Create LoadOver ", obj, "-------------" }));
		if (null != base.m_aObj)
		{
			this.data = UIObject.AddAndCreateConnection<CreateAndSelectWindowData>(base.m_aObj, null);
			this.tm = this.data;
			this.window = new CreateAndSelectWindow();
			this.window.Init(this.data);
			this.AddWindowToList(this.window);
			this.window.lib = base.m_aObj.AddComponent<NameLib>();
			// The player's pawn is dropped while on this screen: its resources are removed and
			// SelfPawn is set to null.
			ActorsManager.Instance.RemoveResources(ActorsManager.Instance.SelfPawn, true);
			ActorsManager.Instance.SelfPawn = null;
			JiangLiWindowManager.GetInstance().RewardPackageNum = 0;
			// Adds an AudioListener to the cached listener object only if it has none, so no
			// duplicate component is added.
			if (null != ActorsManager.Instance.CachAudioListen && null == ActorsManager.Instance.CachAudioListen.gameObject.GetComponent<AudioListener>())
			{
				ActorsManager.Instance.CachAudioListen.gameObject.AddComponent<AudioListener>();
			}
			WaitWindowManager.GetInstance().AddLoginAudio();
			BackPackManager.GetInstance().ClearItemList();
			MainWindowManager.GetInstance().JoystickActive = false;
			// Open only starts the additive load of xuanren_N, so it may not be the loaded level
			// yet; in that case SceneLoadOver starts false and setSceneLoadState is the method
			// that sets it true.
			if (Application.loadedLevelName.Equals("xuanren_N"))
			{
				this.window.SceneLoadOver = true;
			}
			else
			{
				this.window.SceneLoadOver = false;
			}
		}
		base.OnOpenCallBack();
		ResourceLoad.OnOffSceneOtherLoad(true, 1);
	}

	public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
	{
		Debug.Log("-----Open Create-------------");
		// The scene load is started before base.Open begins loading the window prefab.
		LoginHelper.GetInstace().LoadLevelAdditive("xuanren_N");
		base.Open(openCallBack, parameter, info);
	}

	public override void Close()
	{
		// Effects are unloaded first; window teardown, avatar cleanup and deleteYanwu run only if
		// a window was built.
		this.clearEffects();
		if (this.window != null)
		{
			this.window.Close(true);
			this.window.cleanAvater();
			this.window.Clean();
			LoadRESManager.GetIns().deleteYanwu();
		}
		// RemoveWindowFromList is called even when window is null. Nulling window and data makes
		// later setRoleList calls return at once until the prefab loads again.
		this.RemoveWindowFromList(this.window);
		this.window = null;
		this.data = null;
		base.Close();
	}

	private void clearEffects()
	{
		if (this.effInfo.Count > 0)
		{
			for (int i = 0; i < this.effInfo.Count; i++)
			{
				ResourceLoad.UnLoadAssetBundle(this.effInfo[i], null, true);
			}
			this.effInfo.Clear();
		}
	}

	/// <summary>
	/// Returns the 1-based index of the first selected create-screen role button, e.g. the third
	/// button selected gives 3; with none selected it falls back to 1. It reads window directly, so
	/// a built window is required.
	/// </summary>
	private byte getOccupation
	{
		get
		{
			for (int i = 0; i < this.window.data.CreateWindowRoleBtns.Count; i++)
			{
				if (this.window.data.CreateWindowRoleBtns[i].Select)
				{
					int num = i + 1;
					return (byte)num;
				}
			}
			return 1;
		}
	}

	/// <summary>
	/// Linear search by RoleId; returns null when no list is set or nothing matches, and the first
	/// match if ids repeat.
	/// </summary>
	public LoginRoleInfo getInfo(int RoleID)
	{
		if (this.roleList == null)
		{
			return null;
		}
		for (int i = 0; i < this.roleList.Count; i++)
		{
			if (this.roleList[i].RoleId == RoleID)
			{
				return this.roleList[i];
			}
		}
		return null;
	}

	public List<LoginRoleInfo> RoleList
	{
		get
		{
			return this.roleList;
		}
		set
		{
			this.roleList = value;
		}
	}

	/// <summary>
	/// Rebuilds the select view. Returns early if list is null or the window is not built. An empty
	/// list clears roleList and shows the create view instead.
	/// </summary>
	public void setRoleList(List<LoginRoleInfo> list, int selectID = 0)
	{
		if (list == null || this.window == null || this.data == null)
		{
			return;
		}
		if (list.Count == 0)
		{
			if (this.roleList != null)
			{
				this.roleList.Clear();
			}
			this.window.showCreateWindow();
		}
		else
		{
			// Switches to the select view and destroys the effect objects from the previous fill
			// before storing the new list.
			this.window.data.createWindow.Window.SetActive(false);
			this.window.data.selectCharWindow.Window.SetActive(true);
			for (int i = 0; i < this.window.SelectWindowEffect.Count; i++)
			{
				Object.Destroy(this.window.SelectWindowEffect[i]);
			}
			this.window.SelectWindowEffect.Clear();
			this.roleList = list;
			// Walks every slot button, not just the roles: slot j shows list[j] if it exists,
			// otherwise a placeholder; roles beyond the slot count get no slot.
			for (int j = 0; j < this.window.data.SelectedWindowRoleBtns.Count; j++)
			{
				GameObject gameObject = this.window.data.SelectedWindowRoleBtns[j].ToggleBtn.gameObject;
				if (j < list.Count)
				{
					SelectCharListTemp component = gameObject.GetComponent<SelectCharListTemp>();
					if (component != null)
					{
						LoginRoleInfo loginRoleInfo = list[j];
						component.id = loginRoleInfo.RoleId;
						component.delete = loginRoleInfo.Delete;
						component.NameAndLevel.text = string.Format("{0} Lv.{1}", loginRoleInfo.RoleName, loginRoleInfo.RoleLevel);
						component.jobID = (int)loginRoleInfo.RoleOccupation;
						// Sprite arrays are indexed by occupation minus one, so occupation 1 uses
						// entry 0 and occupation 3 uses entry 2.
						component.NormalJobSprite.spriteName = this.window.NormalJobSprites[component.jobID - 1];
						component.NormalBgSprite.spriteName = this.window.NormalBgSprites[component.jobID - 1];
						component.NormalBg1Sprite.spriteName = this.window.NormalBg1Sprites[component.jobID - 1];
						component.SelectedJobSprite.spriteName = this.window.SelectedJobSprites[component.jobID - 1];
						component.SelectedBgSprite.spriteName = this.window.SelectedBgSprites[component.jobID - 1];
						component.SelectedBg1Sprite.spriteName = this.window.SelectedBg1Sprites[component.jobID - 1];
						// Loads the slot's job effect and places it at the position chosen by the
						// same occupation index.
						this.window.LoadWindowJobEffect(this.window.data.effects2[j], component.jobID);
						this.window.data.effects2[j].transform.localPosition = this.window.EffectPosition[component.jobID - 1];
					}
					// A role whose id equals selectID gets a simulated click so it starts
					// selected.
					if (selectID == list[j].RoleId)
					{
						this.window.CallClick(gameObject);
					}
				}
				else
				{
					SelectCharListTemp component2 = gameObject.GetComponent<SelectCharListTemp>();
					if (component2 != null)
					{
						// Placeholder slots get id -1 and jobID 5, so they read sprite entry 4 and
						// use the normal sprites for both the normal and selected states.
						component2.id = -1;
						component2.delete = false;
						component2.NameAndLevel.text = StringUtil.GetText("[869dbf]未创建");
						component2.jobID = 5;
						component2.NormalJobSprite.spriteName = this.window.NormalJobSprites[component2.jobID - 1];
						component2.NormalBgSprite.spriteName = this.window.NormalBgSprites[component2.jobID - 1];
						component2.NormalBg1Sprite.spriteName = this.window.NormalBg1Sprites[component2.jobID - 1];
						component2.SelectedJobSprite.spriteName = this.window.NormalJobSprites[component2.jobID - 1];
						component2.SelectedBgSprite.spriteName = this.window.NormalBgSprites[component2.jobID - 1];
						component2.SelectedBg1Sprite.spriteName = this.window.NormalBg1Sprites[component2.jobID - 1];
					}
				}
			}
			// With no requested id (below 1) the first slot is toggled on, marked selected and
			// clicked; a selectID of 1 or more that matches no role leaves every slot unclicked.
			if (selectID < 1)
			{
				this.window.data.SelectedWindowRoleBtns[0].ToggleBtn.value = true;
				this.window.data.SelectedWindowRoleBtns[0].Select = true;
				this.window.CallClick(this.window.data.SelectedWindowRoleBtns[0].ToggleBtn.gameObject);
			}
		}
	}

	/// <summary>
	/// Sends the enter-game request for this role at once, then appends it to roleList, creating
	/// the list if it is null.
	/// </summary>
	public void AddLoginRoleInfo(LoginRoleInfo info)
	{
		this.SendEnterGame(string.Empty, info.RoleId, ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_PASSWORD, ServerLineManager.GetInstance().serverLine, string.Empty);
		if (this.roleList == null)
		{
			this.roleList = new List<LoginRoleInfo>();
		}
		this.roleList.Add(info);
	}

	/// <summary>
	/// Reshows the select view from the stored list with the first slot selected; does nothing if
	/// roleList is null.
	/// </summary>
	public void showSelectWindow()
	{
		this.setRoleList(this.roleList, 0);
	}

	public int RoleCount
	{
		get
		{
			if (this.roleList == null)
			{
				return 0;
			}
			return this.roleList.Count;
		}
	}

	/// <summary>
	/// Prepares per-role paths for the chosen occupation, then sends 10015 followed by the typed
	/// name, the occupation from getOccupation and a sex of 0.
	/// </summary>
	public void createRole()
	{
		this.perUserEffData((int)this.getOccupation);
		string value = this.window.data.createWindow.NameInputCtrl.value;
		byte occupation = this.getOccupation;
		byte sex = 0;
		RequestCommand requestCommand = new RequestCommand();
		requestCommand.add(10015);
		requestCommand.add(value);
		requestCommand.add(occupation);
		requestCommand.add(sex);
		Net.VSendMessage(requestCommand);
	}

	/// <summary>
	/// Returns the SelectCharListTemp of the first slot whose toggle is on, or null if no toggle is
	/// on or that slot lacks the component.
	/// </summary>
	private SelectCharListTemp getSelectRole()
	{
		for (int i = 0; i < this.window.data.SelectedWindowRoleBtns.Count; i++)
		{
			if (this.window.data.SelectedWindowRoleBtns[i].ToggleBtn.value)
			{
				return this.window.data.SelectedWindowRoleBtns[i].ToggleBtn.gameObject.GetComponent<SelectCharListTemp>();
			}
		}
		return null;
	}

	private void perUserEffData(int job)
	{
		LoadRESManager.GetIns().InitRolePerPaths(job);
	}

	/// <summary>
	/// With no slot toggled, shows a message and stops; otherwise it records the role id on
	/// GameKuaFu, sends the enter-game request and prepares paths for the role's job.
	/// </summary>
	public void enterGame()
	{
		SelectCharListTemp selectRole = this.getSelectRole();
		if (selectRole == null)
		{
			SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择一个角色！"), false, false);
			return;
		}
		LoginHelper.GetInstace().Dadian(0x11);
		GameKuaFu.GetInst().RoleId = selectRole.id;
		this.SendEnterGame(string.Empty, selectRole.id, ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_PASSWORD, ServerLineManager.GetInstance().serverLine, string.Empty);
		this.perUserEffData(selectRole.jobID);
	}

	public void setSceneLoadState()
	{
		if (this.window != null)
		{
			this.window.SceneLoadOver = true;
		}
	}

	/// <summary>
	/// Values are added in a fixed order: 10007, account id, role id, login account, password, line
	/// id, token key, then Time.realtimeSinceStartup. The loading window opens only when neither
	/// ReconnectServer nor CurrKuaFu is set.
	/// </summary>
	public void SendEnterGame(string accountId, int roleId, string loginAccount, string password, byte lineId, string tokenkey)
	{
		RequestCommand requestCommand = new RequestCommand();
		requestCommand.add(10007);
		requestCommand.add(accountId);
		requestCommand.add(roleId);
		requestCommand.add(loginAccount);
		requestCommand.add(password);
		requestCommand.add(lineId);
		requestCommand.add(tokenkey);
		requestCommand.add(Time.realtimeSinceStartup);
		Net.VSendMessage(requestCommand);
		if (!TGameState.GetInst().ReconnectServer && !GameKuaFu.GetInst().CurrKuaFu)
		{
			LoadingWindowManager.GetInst().Open();
		}
	}

	/// <summary>
	/// Deletes the role in the toggled slot found by getSelectRole, sending its id as a string
	/// after 10017; with no slot toggled nothing is sent.
	/// </summary>
	public void SendDelRoleById(GameObject o)
	{
		SelectCharListTemp selectRole = this.getSelectRole();
		if (selectRole == null)
		{
			return;
		}
		RequestCommand requestCommand = new RequestCommand();
		requestCommand.add(10017);
		requestCommand.add(selectRole.id.ToString());
		Net.VSendMessage(requestCommand);
	}
}

/// <summary>
/// Plain holder of a server line's id, name and player count.
/// </summary>
public class LineInfo
{
	public int lineID;

	public string lineName;

	public int playerCount;

	public LineInfo()
	{
	}
}

/// <summary>
/// Record of one role in the selection list; currentSelected is reachable only through bSelected
/// and SetSelected.
/// </summary>
public class LoginRoleInfo
{
	private int roleId;

	private byte roleIcon;

	private string roleName;

	private short roleLevel;

	private byte roleOccupation;

	private string avatarId;

	private int headwearid;

	private int dressid;

	private int pantsid;

	private int outfitAvatarId;

	private int wingId;

	private int aircraftAvatarId;

	private bool currentSelected;

	private int shenzhuangModelID;

	private bool isShowShenzhuang;

	private bool delete;

	private long deleteCountDown;

	/// <summary>
	/// Time.time reference point from which GetCountDown measures elapsed time.
	/// </summary>
	public float curTime;

	public int huanHuaWingModelID = -1;

	public LoginRoleInfo()
	{
		this.roleName = string.Empty;
		this.currentSelected = false;
	}

	/// <summary>
	/// Remaining delete countdown: DeleteCountDown minus the Time.time elapsed since curTime, e.g.
	/// 60 with curTime 10 at Time.time 25 gives 45; it goes negative once that time has passed.
	/// </summary>
	public float GetCountDown()
	{
		float num = Time.time - this.curTime;
		return (float)this.deleteCountDown - num;
	}

	public bool Delete
	{
		get
		{
			return this.delete;
		}
		set
		{
			this.delete = value;
		}
	}

	public long DeleteCountDown
	{
		get
		{
			return this.deleteCountDown;
		}
		set
		{
			this.deleteCountDown = value;
		}
	}

	public int RoleId
	{
		get
		{
			return this.roleId;
		}
		set
		{
			this.roleId = value;
		}
	}

	public byte RoleIcon
	{
		get
		{
			return this.roleIcon;
		}
		set
		{
			this.roleIcon = value;
		}
	}

	public string RoleName
	{
		get
		{
			return this.roleName;
		}
		set
		{
			this.roleName = value;
		}
	}

	public short RoleLevel
	{
		get
		{
			return this.roleLevel;
		}
		set
		{
			this.roleLevel = value;
		}
	}

	public byte RoleOccupation
	{
		get
		{
			return this.roleOccupation;
		}
		set
		{
			this.roleOccupation = value;
		}
	}

	public bool bSelected()
	{
		return this.currentSelected;
	}

	public void SetSelected(bool v)
	{
		this.currentSelected = v;
	}

	public string AvatarId
	{
		get
		{
			return this.avatarId;
		}
		set
		{
			this.avatarId = value;
		}
	}

	public int HeadWearId
	{
		get
		{
			return this.headwearid;
		}
		set
		{
			this.headwearid = value;
		}
	}

	public int DressId
	{
		get
		{
			return this.dressid;
		}
		set
		{
			this.dressid = value;
		}
	}

	public int PantsId
	{
		get
		{
			return this.pantsid;
		}
		set
		{
			this.pantsid = value;
		}
	}

	public int OutfitAvatarId
	{
		get
		{
			return this.outfitAvatarId;
		}
		set
		{
			this.outfitAvatarId = value;
		}
	}

	public int WingId
	{
		get
		{
			return this.wingId;
		}
		set
		{
			this.wingId = value;
		}
	}

	public int ShenzhuangModelID
	{
		get
		{
			return this.shenzhuangModelID;
		}
		set
		{
			this.shenzhuangModelID = value;
		}
	}

	public bool IsShowShenzhuang
	{
		get
		{
			return this.isShowShenzhuang;
		}
		set
		{
			this.isShowShenzhuang = value;
		}
	}

	public int AircraftAvatarId
	{
		get
		{
			return this.aircraftAvatarId;
		}
		set
		{
			this.aircraftAvatarId = value;
		}
	}
}
