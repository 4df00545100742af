/*
 * Queues modules that have just been unlocked and shows a prompt for each in turn, then starts a
 * follow-up guide and runs a caller's callback. Show appends to a queue and opens the window if it
 * is not open. Once the window asset loads, LoadResObjOk builds the view, points its prompt-ended
 * callback at ShowNewSystemPromp and shows the first queued module. Each later call pops the next
 * module, and an empty queue closes the window. Close unloads effect bundles and sound, opens a
 * guide chosen by the last module shown, invokes the stored callback and re-enables the joystick.
 * LoadEffects separately loads an effect model and reports completion through
 * EffectLoadOverCallBack.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Config;
using System;
using MelroLix.ARpg.Game;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

public class UnlockNewSystemPromptWindowManager : MelroLix.ARpg.Game.BaseUIWindowManager
{
	/// <summary>
	/// Passed to the window's ShowPrompBy as the target for the module icon;
	/// GetModuleIconFlyTargetPostion picks one per module and falls back to PLAYER_PORTRAIT.
	/// </summary>
	public enum FlyTargetPositions
	{
		PLAYER_PORTRAIT,
		ACTIVATE_EVENT_ICON,
		CLAIM_REWARD_ICON,
		QI_YU_ICON
	}
	
	/// <summary>
	/// 模块枚举.
	/// 非常重要，模块id不能变，不能随便映射到不同的模块上
	/// </summary>
	public enum Modules
	{
		/// <summary>
		/// 图标未找到.
		/// </summary>
		DEFAULT = -1,
		
		/// <summary>
		/// 装备强化
		/// </summary>
		EQUIP_STRENGTH = 1, 
		
		/// <summary>
		/// 装备精炼.
		/// </summary>
		EQUIP_REFINE = 2,
		
		/// <summary>
		/// 回到主城.
		/// </summary>
		TURN_BACK_MAIN_CITY = 3,
		
		/// <summary>
		/// 异火.
		/// </summary>
		ANOTHER_FIRE = 4,
		
		/// <summary>
		/// 纳界.
		/// </summary>
		NA_JIE = 5,
		
		/// <summary>
		/// 坐骑.
		/// </summary>
		MOUNT = 6,
		
		/// <summary>
		/// 斗魂
		/// </summary>
		DOU_HUN = 7,
		
		/// <summary>
		/// 在线礼包
		/// </summary>
		CLAIM_REWARD = 8,
		
		/// <summary>
		/// 活动
		/// </summary>
		ACTIVATE_EVENT = 9,
		
		/// <summary>
		/// 风云争霸.
		/// </summary>
		FENG_YUN = 10,
		
		/// <summary>
		/// 斗翼
		/// </summary>
		DOU_YI = 11,
		
		/// <summary>
		/// 轮盘.
		/// </summary>
		INSTANCE_ROULETTE = 12,
		
		/// <summary>
		/// 红颜.
		/// </summary>
		HONG_YAN = 13,
		
		/// <summary>
		/// 红颜奇遇.
		/// </summary>
		QI_YU__HONG_YAN = 14,

        WEAPON_COLLECT = 15,
		
		/// <summary>
		/// 魔核镶嵌
		/// </summary>
		INSET = 16,

        TAROT = 17,

        OUTFIT_HERITAGE=18,

        /// <summary>
        /// 奇遇地宝
        /// </summary>
        QI_YU__REWARD = 19,

        CORP = 20,
		
		/// <summary>
		/// 镖师.
		/// </summary>
		ESCORT = 21,
		
		/// <summary>
		/// 悬赏.
		/// </summary>
		XUAN_SHANG = 22,
		
		/// <summary>
		/// 世界BOSS
		/// </summary>
		WORLD_BOSS = 23,
		
		THREE_VS_THREE = 24,
		
		/// <summary>
		/// 炼丹
		/// </summary>
		LIAN_DAN = 104,
		/// <summary>
		/// Ids arrive as plain ints in UnlockNewSystemModule and are cast straight to this enum, so
		/// each value here must equal the int the caller sends.
		/// </summary>
		BACK_PACK = 107,
		SKILL = 108,
		TASK = 109,
		FRIEND = 110,
		
		/// <summary>
		/// 奇遇神灯
		/// </summary>
		QI_YU__SHEN_DENG = 117,

        MOUNT_ADVANCE = 118,
		
		/// <summary>
		/// 紫晶山谷
		/// </summary>
		FU_BEN__EQUIP = 120,
		
		/// <summary>
		/// 元素试练
		/// </summary>
		FU_BEN__YUAN_SU_SHI_LIAN = 121,

		/// <summary>
		/// Names the role window's red tips use for modules above.
		/// </summary>
		EQUIPMENT = EQUIP_STRENGTH,
		/// <summary>
		/// Aliases share the value of their target, so (Modules)20 is both CORP and FAMILY; a
		/// switch case written for one also matches the other, and the two cannot be case labels in
		/// the same switch.
		/// </summary>
		FAMILY = CORP,
		YI_HUO = ANOTHER_FIRE,
		LIAN_DAN__TOUR = LIAN_DAN,
	}
	
	/// <summary>
	/// Icon ids handed to the window; getModuleIconIdBy casts them to int and returns 0 for a
	/// module with no entry here.
	/// </summary>
	public enum ModuleIcons
	{
		DOU_HUN = 2101, 
        EQUIP = 2112,
		MOUNT = 2113,
		ANOTHER_FIRE = 2111,
		LIAN_DAN = 2108,
		DOU_YI = 2102,
		NA_JIE = 2109,
		BACK_PACK = 2100,
		SKILL = 2105,
		TASK = 2110,
		FRIEND = 2103,
		CORP = 2106,
		HONG_YAN = 2104,
		ACTIVATE_EVENT = 2114,
		CLAIM_REWARD = 2116,
		QI_YU__HONG_YAN = 2123,
		QI_YU__REWARD = 2117,
		QI_YU__SHEN_DENG = 2118,
        MOUNT_ADVANCE = 2121,
		
		/// <summary>
		/// 悬赏.
		/// </summary>
		XUAN_SHANG = 2122,
		
		/// <summary>
		/// 紫晶山谷.
		/// </summary>
		FU_BEN__EQUIP = 2120,
		
		/// <summary>
		/// 元素试练.
		/// </summary>
		FU_BEN__YUAN_SU_SHI_LIAN = 2119,
	}

    /// <summary>
    /// Set to the argument of each Show call, then overwritten with the dequeued module in
    /// ShowNewSystemPromp; after Close it still holds the last module, which ShowNewPlayerGuide and
    /// IsUnLockModule read.
    /// </summary>
    private Modules _currentUnlcokModule;

    public Modules CurrentUnlcokModule
    {
        get { return _currentUnlcokModule; }
        set { _currentUnlcokModule = value; }
    }
    
	private UnlockNewSystemPromptWindow _window;
	
	/// <summary>
	/// 数据对象.
	/// </summary>
	private UnlockNewSystemPromptWindowData data;

	/// <summary>
	/// Each Show replaces this, so when several modules are queued only the last caller's callback
	/// runs, once, in Close.
	/// </summary>
	private Action _playEndCallBack;
	
	/// <summary>
	/// Filled once in InitData; ShowNewSystemPromp indexes this and ModuleDescriptionIds directly,
	/// so every module that reaches the prompt needs an entry in both or the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	private Dictionary<Modules, string> ModuleNames = new Dictionary<Modules, string>();
	
	private Dictionary<Modules, int> ModuleDescriptionIds = new Dictionary<Modules, int>();
	
	private int _unlockedModuleId;
	
	/// <summary>
	/// First-in, first-out queue: Show appends and ShowNewSystemPromp removes index 0; a module
	/// added twice is shown twice.
	/// </summary>
	private List<Modules> unlockModules = new List<Modules>();

    /// <summary>
    /// 模块解锁特效
    /// </summary>
    public  Dictionary<int, string> effInfo = new Dictionary<int, string>();
    /// <summary>
    /// Fired from OnLoadEffOver whenever a load finishes while effect1 exists; isEffectLoadOver is
    /// set just before.
    /// </summary>
    public Action EffectLoadOverCallBack = null;
    public bool isEffectLoadOver = false;
    public GameObject effect1 = null;
    public GameObject effect2 = null;
	
	public UnlockNewSystemPromptWindowManager()
	{
	}

	/// <summary>
	/// Lazy singleton kept in a UIManager field; VInit, and with it InitData, runs only on first
	/// creation.
	/// </summary>
	public static UnlockNewSystemPromptWindowManager GetInstance()
	{
		if (UIManager.unlockNewSystemPromptWindowManager == null)
		{                
			UIManager.unlockNewSystemPromptWindowManager = new UnlockNewSystemPromptWindowManager();
			UIManager.unlockNewSystemPromptWindowManager.VInit();
		}
		
		return UIManager.unlockNewSystemPromptWindowManager;
	}
	
	/// <summary>
	/// These settings are assigned before base.VInit runs; InitData runs after it, so the lookup
	/// tables are filled once per instance.
	/// </summary>
	public override void VInit()
	{
		strWindowName = "UI/UnlockNewSystemPromptWindow";
		FullScreen = false;
		nUIdepth = 100;
		disPoseAllUI = false;
		WindowType = UIWindowType.UNLOCK_NEW_SYSTEM_PROMPT;
		base.VInit();
		InitData();
	}
	
	private void InitData()
	{
		ModuleNames[Modules.ACTIVATE_EVENT] = StringUtil.GetText("日常活动");
		ModuleNames[Modules.ANOTHER_FIRE] = StringUtil.GetText("异火");
		ModuleNames[Modules.BACK_PACK] = StringUtil.GetText("背包");
		ModuleNames[Modules.CLAIM_REWARD] = StringUtil.GetText("在线礼包");
		ModuleNames[Modules.CORP] = StringUtil.GetText("家族");
		ModuleNames[Modules.DOU_HUN] = StringUtil.GetText("斗魂");
		ModuleNames[Modules.DOU_YI] = StringUtil.GetText("斗翼");
		ModuleNames[Modules.EQUIP_REFINE] = StringUtil.GetText("装备精炼");
		ModuleNames[Modules.EQUIP_STRENGTH] = StringUtil.GetText("装备强化");
		ModuleNames[Modules.ESCORT] = StringUtil.GetText("押镖");
		ModuleNames[Modules.FENG_YUN] = StringUtil.GetText("风云争霸");
		ModuleNames[Modules.FRIEND] = StringUtil.GetText("好友");
		ModuleNames[Modules.FU_BEN__EQUIP] = StringUtil.GetText("紫晶山谷");
		ModuleNames[Modules.FU_BEN__YUAN_SU_SHI_LIAN] = StringUtil.GetText("元素试练");
		ModuleNames[Modules.HONG_YAN] = StringUtil.GetText("红颜");
		ModuleNames[Modules.INSET] = StringUtil.GetText("魔核镶嵌");
		ModuleNames[Modules.INSTANCE_ROULETTE] = StringUtil.GetText("幻境罗盘");
		ModuleNames[Modules.MOUNT] = StringUtil.GetText("坐骑");
        ModuleNames[Modules.MOUNT_ADVANCE] = StringUtil.GetText("坐骑进阶");
		ModuleNames[Modules.NA_JIE] = StringUtil.GetText("纳界");
		ModuleNames[Modules.QI_YU__HONG_YAN] = StringUtil.GetText("红颜邂逅");
		ModuleNames[Modules.QI_YU__REWARD] = StringUtil.GetText("奇遇探宝");
		ModuleNames[Modules.QI_YU__SHEN_DENG] = StringUtil.GetText("神灯");
		ModuleNames[Modules.XUAN_SHANG] = StringUtil.GetText("悬赏");
		
		
		ModuleDescriptionIds[Modules.ACTIVATE_EVENT] = 10043024;
		ModuleDescriptionIds[Modules.ANOTHER_FIRE] = 10043018;
		ModuleDescriptionIds[Modules.CLAIM_REWARD] = 10043029;
		ModuleDescriptionIds[Modules.DOU_HUN] = 10043015;
		ModuleDescriptionIds[Modules.DOU_YI] = 10043016;
		ModuleDescriptionIds[Modules.EQUIP_REFINE] = 10043021;
		ModuleDescriptionIds[Modules.EQUIP_STRENGTH] = 10043020;
		ModuleDescriptionIds[Modules.FU_BEN__EQUIP] = 10043028;
		ModuleDescriptionIds[Modules.FU_BEN__YUAN_SU_SHI_LIAN] = 10043027;
		ModuleDescriptionIds[Modules.HONG_YAN] = 10043019;
		ModuleDescriptionIds[Modules.INSET] = 10043023;
		ModuleDescriptionIds[Modules.MOUNT] = 10043017;
		ModuleDescriptionIds[Modules.QI_YU__HONG_YAN] = 10043026;
		ModuleDescriptionIds[Modules.QI_YU__SHEN_DENG] = 10043025;
		ModuleDescriptionIds[Modules.XUAN_SHANG] = 10043030;
	}

	/// <summary>
	/// When the window is already open the module only joins the queue and appears after the
	/// current prompt reports its end; otherwise Open loads the window and LoadResObjOk shows the
	/// head of the queue. Show(MOUNT) then Show(DOU_YI) before MOUNT's prompt ends shows MOUNT
	/// first, then DOU_YI.
	/// </summary>
	public void Show(Modules moduleEnum, Action playEndCallBack = null)
	{
		_currentUnlcokModule = moduleEnum;
		unlockModules.Add(moduleEnum);
		_playEndCallBack = playEndCallBack;
		
		if (!IsOpen)
		{
			Open();
		}
	}
	
	/// <summary>
	/// Called once after the window loads and again each time the window reports a prompt ended, so
	/// the queue drains one module per prompt; with nothing left it closes the window.
	/// </summary>
	private void ShowNewSystemPromp()
	{
		if (unlockModules.Count == 0)
		{
			Close();
			return;
		}
		
		// Disabled for the length of the prompt sequence; Close turns it back on.
		MainWindowManager.GetInstance().JoystickActive = false;
		
		_currentUnlcokModule = unlockModules[0];
		
		unlockModules.RemoveAt(0);
		
		int moduleIconId = getModuleIconIdBy(_currentUnlcokModule);
		
		// Both texts get a bracketed colour code prefix before going to the window; the
		// description text is looked up by the id from ModuleDescriptionIds.
		string moduleName = string.Format("[3cadd2]{0}", ModuleNames[_currentUnlcokModule]);
		
		string moduleDescription = string.Format("[b0f5ff]{0}", TableManager.GetTipMsg(ModuleDescriptionIds[_currentUnlcokModule]));
		
		FlyTargetPositions flyTargetPosition = GetModuleIconFlyTargetPostion(_currentUnlcokModule);
		
        _window.ShowPrompBy(moduleIconId, moduleName, moduleDescription, flyTargetPosition);
		
		// 发送解锁功能模块行为记录.
		GuideRecord.GetInstance().SendUnlockNewSystemRescord(_currentUnlcokModule);
	}
	
	/// <summary>
	/// Modules reached from the activity entry share one target, the three encounter modules share
	/// another, and every other module, including unmapped ones, targets the player portrait.
	/// </summary>
	private FlyTargetPositions GetModuleIconFlyTargetPostion(Modules unlockModule)
	{
		switch (unlockModule) 
		{
		case Modules.FU_BEN__EQUIP:
		case Modules.FU_BEN__YUAN_SU_SHI_LIAN:
		case Modules.XUAN_SHANG:
		case Modules.ACTIVATE_EVENT:
			
			return FlyTargetPositions.ACTIVATE_EVENT_ICON;
			
		case Modules.CLAIM_REWARD:
			
			return FlyTargetPositions.CLAIM_REWARD_ICON;
			
		case Modules.QI_YU__SHEN_DENG:
		case Modules.QI_YU__REWARD:
		case Modules.QI_YU__HONG_YAN:
			
			return FlyTargetPositions.QI_YU_ICON;
			
		default:
			
			return FlyTargetPositions.PLAYER_PORTRAIT;
		}
	}
	
	/// <summary>
	/// EQUIP_STRENGTH and EQUIP_REFINE share one icon; modules without a case, such as FENG_YUN or
	/// ESCORT, get 0.
	/// </summary>
	private int getModuleIconIdBy(Modules unlcokModule)
	{
		switch (unlcokModule) 
		{
		case Modules.FRIEND:
			
			return (int)ModuleIcons.FRIEND;
            
		case Modules.ANOTHER_FIRE:
			
			return (int)ModuleIcons.ANOTHER_FIRE;

		case Modules.BACK_PACK:
			
			return (int)ModuleIcons.BACK_PACK;

		case Modules.CORP:
			
			return (int)ModuleIcons.CORP;

		case Modules.DOU_HUN:
			
			return (int)ModuleIcons.DOU_HUN;

		case Modules.DOU_YI:
			
			return (int)ModuleIcons.DOU_YI;

		case Modules.EQUIP_STRENGTH:
		case Modules.EQUIP_REFINE:
			
			return (int)ModuleIcons.EQUIP;

		case Modules.HONG_YAN:
			
			return (int)ModuleIcons.HONG_YAN;

		case Modules.LIAN_DAN:
			
			return (int)ModuleIcons.LIAN_DAN;

		case Modules.MOUNT:
			
			return (int)ModuleIcons.MOUNT;

		case Modules.NA_JIE:
			
			return (int)ModuleIcons.NA_JIE;

		case Modules.SKILL:
			
			return (int)ModuleIcons.SKILL;

		case Modules.TASK:
			
			return (int)ModuleIcons.TASK;

		case Modules.ACTIVATE_EVENT:
			
			return (int)ModuleIcons.ACTIVATE_EVENT;

		case Modules.CLAIM_REWARD:
			
			return (int)ModuleIcons.CLAIM_REWARD;
			
		case Modules.QI_YU__HONG_YAN:
			
			return (int)ModuleIcons.QI_YU__HONG_YAN;
			
		case Modules.QI_YU__REWARD:
			
			return (int)ModuleIcons.QI_YU__REWARD;
			
		case Modules.QI_YU__SHEN_DENG:
			
			return (int)ModuleIcons.QI_YU__SHEN_DENG;
			
		case Modules.XUAN_SHANG:
			
			return (int)ModuleIcons.XUAN_SHANG;

        case Modules.MOUNT_ADVANCE:

            return (int)ModuleIcons.MOUNT_ADVANCE;
			
		case Modules.FU_BEN__EQUIP:
			
			return (int)ModuleIcons.FU_BEN__EQUIP;
			
		case Modules.FU_BEN__YUAN_SU_SHI_LIAN:
			
			return (int)ModuleIcons.FU_BEN__YUAN_SU_SHI_LIAN;
			
		default:
			
			return 0;
		}
	}
	
	/// <summary>
	/// Close this instance.
	/// </summary>
	public override void Close()
	{
        // Teardown order: effects, view, sound, base close; the guide, callback and joystick steps
        // follow so they run after the prompt window is gone.
        ClearEffects();

		// The view is null if Close runs before the asset finished loading or a second time, in
		// which case only the remaining steps run.
		if (_window != null)
		{
			_window.Close(true);
			
			_window.Clean();
			
			_window = null;
			
			data = null;
		}

        SoundManager.UnLoadSoundRes(WindowSoundSource.UnLockNewSys);
		
		base.Close();
		
		// Uses _currentUnlcokModule, which by now is the last module displayed.
		ShowNewPlayerGuide();
		
		if (_playEndCallBack != null)
		{
			_playEndCallBack();
		}
		
		MainWindowManager.GetInstance().JoystickActive = true;
	}

    /// <summary>
    /// Copies the bundle names to a list before unloading each one, then clears the map so a later
    /// LoadEffects loads the effect again.
    /// </summary>
    private void ClearEffects()
    {
        if (effInfo.Count > 0)
        {
            List<string> sva = new List<string>(effInfo.Values);
            int l = sva.Count;
            for (int i = 0; i < l; i++ )
            {
				ResourceLoad.UnLoadAssetBundle(sva[i]);
            }
            effInfo.Clear();
        }
    }


	/// <summary>
	/// Shows the new player guide.
	/// </summary>
	private void ShowNewPlayerGuide()
	{
		// Does nothing without main window data or its button array; otherwise the guide is
		// anchored on a main UI button picked by a fixed array index per module, and modules with
		// no case start no guide.
		if (MainWindowManager.GetInstance().GetWindowData() == null || MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons == null)
		{
			return;
		}
		
		switch (_currentUnlcokModule)
		{
		case Modules.EQUIP_STRENGTH:
		case Modules.EQUIP_REFINE:
		case Modules.ANOTHER_FIRE:
		case Modules.MOUNT:
		case Modules.DOU_HUN:
		case Modules.DOU_YI:
		case Modules.HONG_YAN:
			
			// Only this guide gets a completion callback, OpenRoleInfoOverCallBack, which opens
			// the lock screen.
			YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.OPEN_ROLE_INFO_WINDOW, MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8], MainWindowManager.GetInstance().OpenAvaterInfo, OpenRoleInfoOverCallBack, true, 0);
			
			break;
			
		case Modules.ACTIVATE_EVENT:
        case Modules.FU_BEN__YUAN_SU_SHI_LIAN:
			
			YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Open_Daily, MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[7], openDailyFuBenWindow, null, true, 0);
			
			break;

        case Modules.XUAN_SHANG:

            // Same guide type and button as the daily case above but with no click action, so
            // openDailyFuBenWindow is not called for this module.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Open_Daily, MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[7],null, null, true, 0);

            break;
			
		case Modules.CLAIM_REWARD:
			
			YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.GIFT__OPEN_GIFT_PANEL, MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[14], null, null, true, 0);
			
			break;
			
		case Modules.QI_YU__HONG_YAN:
			
			YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.QI_YU__OPEN_QI_YU_PANEL, MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[15], null, null, true, 0);
			
			break;
		}
	}
	
	private void OpenRoleInfoOverCallBack()
	{
		LockSceneWindowManager.GetInstance().OpenLockScreen(0.3f);
	}
	
	/// <summary>
	/// centerIndex is set before Open so the activity window already has it when it opens.
	/// </summary>
	private void openDailyFuBenWindow(GameObject gameObject = null)
	{
		ActivityWindowManager.GetInstance().centerIndex = 2;
		
		ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
	}


	/// <summary>
	/// Nothing is built if the asset did not load, but OnOpenCallBack still runs. The prompt-ended
	/// callback is wired before the first ShowNewSystemPromp so that the end of each prompt pulls
	/// the next queued module.
	/// </summary>
	protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk (path, obj, parameter, isPoolRes);
		
		if (null != m_aObj)
		{
			data = UIObject.AddAndCreateConnection<UnlockNewSystemPromptWindowData>(m_aObj);
			
			tm = data;
			
			_window = new UnlockNewSystemPromptWindow();
			
			_window.Init(data); 
			
			_window.PrompShowEndedCallBack = ShowNewSystemPromp;
			
			ShowNewSystemPromp();
            // Played under the same sound source that Close unloads.
            SoundManager.Play(1559, WindowSoundSource.UnLockNewSys,true);
        }        
		OnOpenCallBack();
	}


	public override void Open (MelroLix.ARpg.Game.BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, MelroLix.ARpg.Game.LoadWindowInfo info)
	{
		base.Open (openCallBack, parameter, info);
	}

	/// <summary>
	/// Only MOUNT, DOU_YI and XUAN_SHANG lead to a prompt; any other id, for example 5 (NA_JIE), is
	/// stored and nothing else happens.
	/// </summary>
	public void UnlockNewSystemModule(int moduleId)
	{
		_unlockedModuleId = moduleId;
		
		switch ((Modules)moduleId)
		{
		case Modules.MOUNT:
		case Modules.DOU_YI:
		case Modules.XUAN_SHANG:

            ShowUnlockNewSystemEffect(moduleId);

			break;
		}
	}
	
	/// <summary>
	/// True for the module passed to the latest Show call, even while it is still waiting in the
	/// queue, and for the last module shown after the window has closed.
	/// </summary>
	public bool IsUnLockModule(Modules module)
	{
		return CurrentUnlcokModule == module;
	}
	
	/// <summary>
	/// Closes all windows except those in the special list plus four more managers, hides the chat
	/// window if shown and closes the NPC dialogue before queuing the module, so the prompt appears
	/// over a cleared screen.
	/// </summary>
	private void ShowUnlockNewSystemEffect(int moduleId)
	{
		List<BaseUIWindowManager> except = UIWindowContorl.GetInstance().GetSpecialWindowList();
		
		except.Add(TurnTableWindowManager.GetInst());
		
		except.Add(WorldBossWindowManager.GetInstance());
		
		except.Add(ExitInstanceWindowManager.GetInstance());

        except.Add(KuaFuWindowManager.GetInst());
		
		UIWindowContorl.GetInstance().CloseAllWindow(except);
		
		if (ChatWindowManager.GetInstance().IsShow)
		{
			ChatWindowManager.GetInstance().DisplayUI(false);
		}
		DiaNpcWindowManager.GetInstance().Close();
		
		Show((Modules)moduleId);
	}

    /// <summary>
    /// Works on the singleton's effInfo. The id is recorded before the asynchronous load completes,
    /// so repeated calls during a load do not start a second one; a missing table row logs an error
    /// and records nothing.
    /// </summary>
    public void LoadEffects()
    {
        if (!GetInstance().effInfo.ContainsKey(23555))
        {
            Table_ModelInfo tmi = TableManager.GetModelInfo(23555);
            if (tmi == null)
            {
                Debug.LogError("特效 23555 找不到");
                return;
            }
            GetInstance().effInfo.Add(23555, tmi.strFileName);
            ResourceLoad.Load(tmi.strFileName, OnLoadEffOver, null, 23555);
        }
    }

    /// <summary>
    /// The id passed as load parameter selects the slot: 23555 fills effect1 and 23556 fills
    /// effect2, each instantiated inactive. Completion is reported whenever effect1 exists after a
    /// load, so a later effect2 load would fire the callback again.
    /// </summary>
    private void OnLoadEffOver(string path, UnityEngine.Object obj, object paramenter, bool isPoolRes)
    {
		Debug.LogError("技能加载完"+Time.time);

        if (obj == null)
        {
            Debug.LogError("特效找不到 path：" + path);
            return;
        }
        if ((int)paramenter == 23555)
        {
            effect1 = UnityEngine.Object.Instantiate(obj) as GameObject;
            effect1.SetActive(false);
        }
        else if((int)paramenter == 23556)
        {
            effect2 = UnityEngine.Object.Instantiate(obj) as GameObject;
            effect2.SetActive(false);
        }

        if (effect1 != null)
        {
            isEffectLoadOver = true;
            if (EffectLoadOverCallBack != null)
            {
                EffectLoadOverCallBack();
            }
        }
    }

}
