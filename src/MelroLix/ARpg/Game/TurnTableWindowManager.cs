/*
 * Drives two UI flows: a turntable instance window and a prompt that announces a newly unlocked
 * system. TurnWheelInfo carries one spin result. TurnTableWindowManager is a lazily created
 * singleton that keeps server events (spin result, remaining time, kill counts) in its fields
 * until the window asset has loaded, then applies them to TurnTabelWindow from LoadResObjOk. A
 * delayed call starts a local 10-count when no server time has arrived, and Close resets the
 * shared state so the next open starts fresh. UnlockNewSystemPromptWindow reveals the prompt after
 * a short delay, then on click or timeout flies the icon to a target transform and fires a
 * completion callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;

/// <summary>
/// Holds one turntable result; startWheel passes numIndex and eventIndex to the window and stores
/// the whole object on window.turnWheelInfo.
/// </summary>
public class TurnWheelInfo
{
    public int actionTime;
    public string actionName;
    public int eventIndex;
    public int numIndex;
    public int normalId;
    public int normalNum;
    public int otherId;
    public int otherNum;
    public int fixedActionTimes;

    public TurnWheelInfo()
    {

    }

    /// <summary>
    /// Copies each argument into the field of the same name.
    /// </summary>
    public TurnWheelInfo(int actionTime, string actionName, int eventIndex, int numIndex, int normalId, int normalNum, int otherId, int otherNum,int fixedActionTimes)
    {
        this.actionTime = actionTime;
        this.actionName = actionName;
        this.eventIndex = eventIndex;
        this.numIndex = numIndex;
        this.normalId = normalId;
        this.normalNum = normalNum;
        this.otherId = otherId;
        this.otherNum = otherNum;
        this.fixedActionTimes = fixedActionTimes;
    }

}

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Events can arrive before or after the window prefab finishes loading; each public entry
    /// point checks LoadOver and, when not loaded, only records its input so LoadResObjOk can apply
    /// it.
    /// </summary>
    public class TurnTableWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// -1 means no remaining time has been received; LoadResObjOk, delayCountDown and Close all
        /// test this value.
        /// </summary>
        public int surplusTime = -1;
        public int actionID = -1;
        public List<TurnWheelInfo> tempTurnWheelInfoList;
        private int normalKilled;
        private int otherKilled;
        /// <summary>
        /// Once set by updateMonsterNum, the window shows kill counts and startWheel and
        /// openTurnWindow stop driving the wheel until Close clears it.
        /// </summary>
        public bool haveMonster;      
        private TurnTabelWindow window;
        private TurnTableWindowData data;
        private TurnWheelInfo cacheInfo;
        /// <summary>
        /// Values are asset bundle paths that Close unloads before clearing the map; the int keys
        /// are not read here.
        /// </summary>
        public Dictionary<int, string> effIndex = new Dictionary<int, string>();
        /// <summary>
        /// True only from an openTurnWindow call until Close, so LoadResObjOk replays
        /// openTurnWindow only for a call received in this session.
        /// </summary>
        private bool openTurnWindowInter;      
        /// <summary>
        /// Buff IDs paired with the item IDs below; ShowUswExpItem checks the buffs and offers the
        /// items.
        /// </summary>
        public int doubleExpBuffID = 76;
        public int threeExpBuffID = 77;
        public int doubleDouQiBuffID = 80;
        public int threeDouQiBuffID = 81;
        public int doubleExpItemID = 16000;
        public int threeExpItemID = 16001;
        public int doubleDouQiItemID = 16100;
        public int threeDouQiItemID = 16101;
        public bool ShowStartBtn = true;
      
        public TurnTableWindowManager()
        {
        }

        /// <summary>
        /// Lazy singleton stored on UIManager; VInit runs once, right after creation, so window
        /// name, depth and type are set before any Open.
        /// </summary>
        public static TurnTableWindowManager GetInst()
        {
            if (UIManager.turnTableWindowManager == null)
            {
                UIManager.turnTableWindowManager = new TurnTableWindowManager();
                UIManager.turnTableWindowManager.VInit();
            }

            return UIManager.turnTableWindowManager;
        }
        
        public void OpenFirst()
        {
            Open(ShowUswExpItem, null);
        }
        /// <summary>
        /// If any of the four buffs is missing, all four item IDs are collected; if all four are
        /// active, nothing is shown. The confirm window then opens once, with the full list, as
        /// soon as GetItemInfoByItemId finds one of them, e.g. holding only threeExpItemID still
        /// passes all four IDs.
        /// </summary>
        private void ShowUswExpItem(System.Object parameter)
        {
            var temp = new List<int>();
            if (PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(threeExpBuffID) == null
                || PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(doubleExpBuffID) == null
                || PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(threeDouQiBuffID) == null
                || PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(doubleDouQiBuffID) == null)
            {
                temp.Add(threeExpItemID);
                temp.Add(doubleExpItemID);
                temp.Add(threeDouQiItemID);
                temp.Add(doubleDouQiItemID);
            }
            if (temp.Count == 0)
            {
                return;
            }
            for (int i = 0; i < temp.Count; i++)
            {
                if (PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(temp[i]) != null)
                {
                    ConfirmWindowManager.GetInstance.ShowExpOrDouQiWin(temp);
                    return;
                }
            }
        }

        public override void Open(CallBackDelegate openCallBack, System.Object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/LunpanFBWindow";
            nUIdepth = 4;
            WindowType = UIWindowType.TURN_TABLE;
        }

        /// <summary>
        /// The data connection and window must exist before cacheInfo and surplusTime are pushed
        /// in, and the open callback fires on every path, including a null m_aObj.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                TDelayInvok.Instance.CancelInvoke("openLunpan");
                window = new TurnTabelWindow();               
                data = UIObject.AddAndCreateConnection<TurnTableWindowData>(m_aObj);
                tm = data;
                UIObject.AddAndCreateConnection<itemSpriteData>(data.mobanIcon);
                UIObject.AddAndCreateConnection<TipsInfo>(data.mobanJiLu);
                window.Init(data);
                AddWindowToList(window);
                // Applies a spin result that startWheel cached while loading; null if none
                // arrived.
                window.turnWheelInfo = cacheInfo;
                window.initInterFace(surplusTime);

                MainWindowManager.GetInstance().showSmallMap(false);

                // A remaining time received before load takes priority: the turntable is shown
                // directly and the 5-second countdown is never scheduled.
                if (surplusTime != -1 && !haveMonster && openTurnWindowInter)
                {
                    openTurnWindow(surplusTime, actionID);
                    OnOpenCallBack();
                    return;
                }
                // When no server time is known yet, delayCountDown starts a local 10-count after 5
                // seconds unless openTurnWindow or updateMonsterNum cancels it first.
                TDelayInvok.Instance.Invoke("delayCountDown", delayCountDown, 5f, null);//倒计时延迟5秒
                if (haveMonster)
                {
                    updateMonsterNum(normalKilled, otherKilled);

                    OnOpenCallBack();
                    return;
                }
            }

            OnOpenCallBack();
        }

        /// <summary>
        /// Returns quietly if Close already released window or data, and does nothing once a server
        /// time has been set.
        /// </summary>
        private void delayCountDown(System.Object obj, ref bool cancelCallBack)
        {
            if (window == null || data == null || data.timeCountDown == null)
            {
                return;
            }
            if (surplusTime == -1)
            {
                data.timeCountDown.startCountLabelNum(10);
            }
        }

        //关闭界面
        public override void Close()
        {

            // Unloads every bundle recorded in effIndex before the base close, then empties the
            // map so a reopen starts with none.
            if (effIndex.Count >= 0)
            {
                 List<string> tempF= new List<string>(effIndex.Values);
                for (int i = tempF.Count, j = 0; j < i; j++)
                {
                    ResourceLoad.UnLoadAssetBundle(tempF[j]);
                }


                effIndex.Clear();
               
            }



            base.Close();

            MainWindowManager.GetInstance().ShowAndHide(true);
            haveMonster = false;
            // Any remaining time is reset to -1, so the next load starts without a server time
            // and delayCountDown can start the 10-count.
            if (surplusTime != -1)
            {
                surplusTime = -1;
            }
            MainWindowManager.GetInstance().showSmallMap(true);
            if (tempTurnWheelInfoList != null)
            {
                tempTurnWheelInfoList.Clear();
            }

            RemoveWindowFromList(window);

            SoundManager.UnLoadSoundRes(WindowSoundSource.LunPan);

            // Clearing the instance id and the cached result below means a later load will not
            // replay this session's state.
            PlayerGameInfo.GetInst().CurrInstaceId = -1;

            openTurnWindowInter = false;
            cacheInfo = null;

            // The window is cleaned only after RemoveWindowFromList has taken it out of the list.
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }


        // 发送请求获得随机数据
        public void sendMsgTurnWheel_24033()
        {
            // The request carries only the id 24033; it is wrapped in a turntable send command and
            // queued on the CommandManager.
            RequestCommand req = new RequestCommand();      
            req.add(24033);

            // create a command
            IEngineCommandDataPtr cmd = TEngineFactory.CreateCommand(CommandType.eCmdTyep_TurnTableSendMsg);
            ((turnTable_sendMsg)cmd).command = req;
            // queue it to sender
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        /// <summary>
        /// Before load the result is cached for LoadResObjOk; after load it is attached to the
        /// window, but the spin is only requested while no kill counts are shown.
        /// </summary>
        public void startWheel(TurnWheelInfo info)
        {
            if (!LoadOver)
            {
                cacheInfo = info;
                return;
            }
            window.turnWheelInfo = info;
            if (haveMonster)
            {
                return;
            }

            if (tempTurnWheelInfoList == null)
            {
                tempTurnWheelInfoList = new List<TurnWheelInfo>();
            }
            window.SetRandomDataFromServer(info.numIndex, info.eventIndex);          
        }

        /// <summary>
        /// Time and actor are stored before the LoadOver check so an early call is replayed on
        /// load. The start button shows only when the local pawn is the acting actor; with no
        /// SelfPawn, ShowStartBtn keeps its previous value.
        /// </summary>
        public void openTurnWindow(int surplusTime, int actionId)
        {
            this.surplusTime = surplusTime;
            actionID = actionId;
            openTurnWindowInter = true;
            if (ActorsManager.Instance.SelfPawn!= null && ActorsManager.Instance.SelfPawn.ActorId == actionId)
            {
                ShowStartBtn = true;
            }
            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.ActorId != actionId)
            {
                ShowStartBtn = false;
            }
                
            // A server time makes the local 10-count unnecessary.
            TDelayInvok.Instance.CancelInvoke("delayCountDown");
            if (!LoadOver || haveMonster)
            {
                return;
            }


            // Closes every other window except the special list, this manager, the exit-instance
            // and confirm windows, so nothing covers the wheel.
            List<BaseUIWindowManager> ignoreWindow = UIWindowContorl.GetInstance().GetSpecialWindowList();
            ignoreWindow.Add(GetInst());
            ignoreWindow.Add(ExitInstanceWindowManager.GetInstance());
            ignoreWindow.Add(ConfirmWindowManager.GetInstance);
            UIWindowContorl.GetInstance().CloseAllWindow(ignoreWindow);
            MainWindowManager.GetInstance().showSmallMap(false);
            if (window != null)
            {
                window.showLunPanInter(true,surplusTime);
            }
        }

        /// <summary>
        /// Counts are stored even before load so LoadResObjOk can call this again with them; the
        /// call also cancels the local countdown.
        /// </summary>
        public void updateMonsterNum(int normalKilledMonsterNum, int otherKilledMonsterNum)
        {
            TDelayInvok.Instance.CancelInvoke("delayCountDown");
            normalKilled = normalKilledMonsterNum;
            otherKilled = otherKilledMonsterNum;
            haveMonster = true;
            if (LoadOver)
            {
                window.updateMonsterNumInfo(normalKilledMonsterNum, otherKilledMonsterNum);
            }
        }
       
    }
}


/// <summary>
/// ShowPrompBy hides the parts, StartPlayPromp waits 0.4 s, DelayDisplayPromp reveals them and arms
/// a close timer, then a click or the timer runs PlayIconFlyAnimation, whose move tween ends in
/// OnFinishIconMove.
/// </summary>
public class UnlockNewSystemPromptWindow : UIWindow
{
    private UnlockNewSystemPromptWindowData _windowData;
    private UnlockNewSystemPromptWindowManager.FlyTargetPositions _targetPosition;
    private Transform _iconFlyTargetLocation;

    /// <summary>
    /// The string keys "DelayDisplayPromp" and "ClosePrompCountDown" used with this instance are
    /// what Close cancels.
    /// </summary>
    private TDelayInvok m_cInvok = TDelayInvok.Instance;

    public  delegate void VoidDelegate();
    public VoidDelegate PrompShowEndedCallBack;

    /// <summary>
    /// Peak scale of the icon during the first part of its flight.
    /// </summary>
    Vector3 iconBlowUpTargetScale = new Vector3(1.5f, 1.5f, 1f);
    
    public UnlockNewSystemPromptWindow() 
    { 
    }

    /// <summary>
    /// The data must be an UnlockNewSystemPromptWindowData; any other Window type throws
    /// InvalidCastException.
    /// </summary>
    public override void Init(Window data)
	{
        _windowData = (UnlockNewSystemPromptWindowData)data;
		base.Init();
	}
	
	public override void AddListenerEvent()
	{    
		base.AddListenerEvent();
    }

    private void OnClickClosePromp(GameObject go) 
    {
        PlayIconFlyAnimation();
    }

    /// <summary>
    /// The icon is set and the texts filled while hidden, so everything appears together when
    /// DelayDisplayPromp activates them.
    /// </summary>
    internal void ShowPrompBy(int moduleIconId, string moduleName, string moduleDescription, UnlockNewSystemPromptWindowManager.FlyTargetPositions targetPosition)
    {
        _targetPosition = targetPosition;
        _windowData.decorateBackground.gameObject.SetActive(false);
        _windowData.moduleName.gameObject.SetActive(false);
        _windowData.moduleDescription.gameObject.SetActive(false);
        IconManager.SetIcon(ResourcesReferenceTypeEnum.UnlockNewSystemPrompt, _windowData.moduleIcon, moduleIconId);
        _windowData.moduleIcon.gameObject.SetActive(false);

        _windowData.moduleName.text = moduleName;
        _windowData.moduleDescription.text = moduleDescription;
        
        StartPlayPromp();
    }

    /// <summary>
    /// Reparents the manager's shared effect1 under baoZhaEffParObj and resets its local position
    /// and scale so it sits at the parent's origin at normal size.
    /// </summary>
    private void ShowEffects()
    {
        var m_effects = _windowData.baoZhaEffParObj;
        var m_effects02 = _windowData.newSystemEffParObj;

        if (m_effects != null)
        {
            UnlockNewSystemPromptWindowManager.GetInstance().effect1.SetParent(m_effects);
            UnlockNewSystemPromptWindowManager.GetInstance().effect1.SetActive(true);
            UnlockNewSystemPromptWindowManager.GetInstance().effect1.transform.localPosition = Vector3.zero;
            UnlockNewSystemPromptWindowManager.GetInstance().effect1.transform.localScale = Vector3.one;
        }

        StartPlayPromp();
    }

    private void StartPlayPromp()
    {
        m_cInvok.Invoke("DelayDisplayPromp", DelayDisplayPromp, 0.4f);
    }

    private void DelayDisplayPromp(System.Object obj, ref bool cancelCallBack)
    {
        // The click handler is added only once the prompt is visible, so a tap during the 0.4 s
        // delay cannot start the flight early.
        UIEventListener.Get(_windowData.lockSceneObject).onClick += OnClickClosePromp;
        m_cInvok.CancelInvoke("DelayDisplayPromp");
        _windowData.background.SetActive(true);
        _windowData.moduleIcon.gameObject.SetActive(true);
        _windowData.decorateBackground.gameObject.SetActive(true);
        _windowData.moduleDescription.gameObject.SetActive(true);
        _windowData.moduleName.gameObject.SetActive(true);
        _iconFlyTargetLocation = getIconFlyTargetLocationBy(_targetPosition);
        // Cancelling before re-arming keeps a single close timer if the prompt is shown again.
        m_cInvok.CancelInvoke("ClosePrompCountDown");
        m_cInvok.Invoke("ClosePrompCountDown", ClosePrompDelay, _windowData.defaultShowSeconds);
    }

    private void ClosePrompDelay(System.Object obj, ref bool cancelCallBack)
    {
        // Unsubscribing stops a later click from starting a second flight after the timer has
        // started one.
        UIEventListener.Get(_windowData.lockSceneObject).onClick -= OnClickClosePromp;
        PlayIconFlyAnimation();
    }

    /// <summary>
    /// The icon grows to 1.5 over 40% of iconFlySeconds, then ReduceIconSacle shrinks it to zero
    /// over the other 60%, while the position tween runs the full duration; e.g. iconFlySeconds 1.0
    /// gives 0.4 s up, 0.6 s down and a 1.0 s move. The lock screen blocks input until
    /// OnFinishIconMove closes it.
    /// </summary>
    private void PlayIconFlyAnimation()
    {
        _windowData.background.SetActive(false);
        _windowData.moduleDescription.gameObject.SetActive(false);
        _windowData.moduleName.gameObject.SetActive(false);
        LockSceneWindowManager.GetInstance().OpenLockScreen(0.1f, null,null, 100);
        m_cInvok.CancelInvoke("ClosePrompCountDown");
        var iconFlyHalfLengthSeconds = _windowData.iconFlySeconds * 0.4f;
        TweenScale.Begin(_windowData.moduleIcon.gameObject, iconFlyHalfLengthSeconds, iconBlowUpTargetScale).callback = ReduceIconSacle;
        var tweenPosition = UITweener.Begin<TweenPosition>(_windowData.moduleIcon.gameObject, _windowData.iconFlySeconds);
        tweenPosition.worldSpace = true;
        tweenPosition.from = _windowData.moduleIcon.gameObject.transform.position;
        tweenPosition.to = _iconFlyTargetLocation.position;
        tweenPosition.callback = OnFinishIconMove;
    }
   
    /// <summary>
    /// Releases the lock screen, then tells the owner the prompt has finished, if a callback is
    /// set.
    /// </summary>
    void OnFinishIconMove()
    {
        LockSceneWindowManager.GetInstance().CloseLockScreen();
        if (PrompShowEndedCallBack != null)
        {
            PrompShowEndedCallBack();
        }
    }

    /// <summary>
    /// The null check covers window data or icon being gone before the first scale tween ends.
    /// </summary>
    private void ReduceIconSacle()
    {
        if (_windowData == null || _windowData.moduleIcon == null)
        {
            return;
        }
        var iconFlyHalfLengthSeconds = _windowData.iconFlySeconds * .6f;
        TweenScale.Begin(_windowData.moduleIcon.gameObject, iconFlyHalfLengthSeconds, Vector3.zero);
    }

    /// <summary>
    /// Maps the manager's enum to a transform from the window data; an unlisted value gives null.
    /// </summary>
    private Transform getIconFlyTargetLocationBy(UnlockNewSystemPromptWindowManager.FlyTargetPositions targetPosition)
    {
        switch (targetPosition)
        {
            case UnlockNewSystemPromptWindowManager.FlyTargetPositions.ACTIVATE_EVENT_ICON:
                return _windowData.activateEventsIconLocation;
            case UnlockNewSystemPromptWindowManager.FlyTargetPositions.PLAYER_PORTRAIT:
                return _windowData.playerPortraitLocation;
            case UnlockNewSystemPromptWindowManager.FlyTargetPositions.CLAIM_REWARD_ICON:
                return _windowData.claimRewardIconLocation;
            case UnlockNewSystemPromptWindowManager.FlyTargetPositions.QI_YU_ICON:
                return _windowData.qiYuIconLocation;
            default:
                return null;
        }
    }

    /// <summary>
    /// Removes the click handler and both pending timers so no delayed callback runs after the
    /// window closes.
    /// </summary>
    public override void Close(bool byuser)
    {
        UIEventListener.Get(_windowData.lockSceneObject).onClick -= OnClickClosePromp;
        m_cInvok.CancelInvoke("ClosePrompCountDown");
        m_cInvok.CancelInvoke("DelayDisplayPromp");
        base.Close(byuser);

    }
}
