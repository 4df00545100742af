/*
 * Manages the mount window and the local rider state behind it, as a single instance kept in
 * UIManager and created on first use. Loading the window prefab attaches MountWindowData, builds a
 * MountWindow and feeds it the shared currMountInfo; Close tears all of that down again. The Send
 * methods queue commands built by TEngineFactory, and the Update and Result methods apply the
 * answers to actors, the progress bar and the open window. A riding change for an actor whose
 * PawnModule does not exist yet is finished later by a repeating delayed call that finds the actor
 * through player_Id.
 */
using System;
using MelroLix.ARpg.GameInfo;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    public class MountWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Null until RefreshMountAttrWindow supplies a mount; IsOpenZuoqi and SendMountState both
        /// depend on it being set.
        /// </summary>
        private MountInfo currMountInfo;
        /// <summary>
        /// Exists only between LoadResObjOk and Close, so every use checks it for null.
        /// </summary>
        private MountWindow window;
        /// <summary>
        /// True while the ride-up progress bar started by PlayerUpZuoqiState is running; cleared by
        /// DownMountEvent and by any riding change for the HumanPawn.
        /// </summary>
        private bool _mountState;
        private bool _PlayerRidMount;
        private MountWindowData data;
        /// <summary>
        /// Written by UpdateChangeZuoqiState and read by the deferred SetZuoqiOverEvent, so a newer
        /// riding change redirects any pending deferred check to the newer actor.
        /// </summary>
        private int player_Id;
        private bool _isAutoBuy = true;
        private List<int> _huanhuaList = new List<int>();
        private List<MountAttr> _huanhuaAttrList = new List<MountAttr>();
        /// <summary>
        /// The values are asset bundle names, which clearEffects unloads before emptying the
        /// dictionary when the window closes.
        /// </summary>
        public Dictionary<int, String> effInfo = new Dictionary<int, string>();

        /// <summary>
        /// Returns null before the prefab has loaded and again after Close.
        /// </summary>
        public MountWindowData GetWindowData()
        {
            if (data == null)
            {
                return null;
            }
            return data;
        }

        public static MountWindowManager GetInstance()
        {
            if (UIManager.mountWindowManager == null)
            {
                UIManager.mountWindowManager = new MountWindowManager();
                UIManager.mountWindowManager.VInit();
            }
            return UIManager.mountWindowManager;
        }

        public MountInfo CurrMount
        {
            get { return currMountInfo; }
        }

        /// <summary>
        /// The caller's lists are stored by reference, so later changes the caller makes to them
        /// show through both getters.
        /// </summary>
        public void SetHuanHuaMountAndAttr(List<int> huanhua, List<MountAttr> attr)
        {
            _huanhuaList = huanhua;
            _huanhuaAttrList = attr;
        }

        public List<int> GetHuanHuaMountList
        {
            get { return _huanhuaList; }
        }
        public List<MountAttr> GetHuanHuaAttrList
        {
            get { return _huanhuaAttrList; }
        }

        public bool PlayerRidMount
        {
            get { return _PlayerRidMount; }
            set { _PlayerRidMount = value; }
        }

        public bool IsOpenZuoqi
        {
            get
            {
                if (currMountInfo != null)
                {
                    return true;
                }
                return false;
            }
        }

        public bool MountState
        {
            get { return _mountState; }
            set { _mountState = value; }
        }

        public bool IsAutoBuy
        {
            get { return _isAutoBuy; }
            set{ _isAutoBuy = value; }
        }

        /// <summary>
        /// Sets the prefab path, depth, full-screen flags and window type that the base manager
        /// uses when Open loads the window.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/N_ZuoqiWindow";
            nUIdepth = 0;
            nUIdepth = 5;
            LoadDiKuangWindow = true;
            FullScreen = true;
            WindowType = UIWindowType.MOUNT;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            if (window != null)
            {
                window.VTick(deltaTime);
            }
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        /// <summary>
        /// Effects and sound are released first, and the window is taken out of the list before it
        /// is closed and cleaned. Nulling window and data makes later result events skip the UI,
        /// after which the guide window is closed and the main window's mount button is refreshed.
        /// </summary>
        public override void Close()
        {
            clearEffects();
            SoundManager.UnLoadSoundRes(WindowSoundSource.MountWindow);
            RemoveWindowFromList(window);
            if (window != null)
            {
                window.viewData = null;
                window.Close(true);
                window.Clean();
                window = null;
                data = null;
            }
            base.Close();
            YinDaoWindowManager.GetInstance().Close();
            MainWindowManager.GetInstance().InitMountBtnState();
        }

        /// <summary>
        /// Only hides the window; window and data stay alive, so Close is still needed to release
        /// them.
        /// </summary>
        public void CloseMountWindow()
        {
            if (window != null)
            {
                window.viewData = null;
                window.Close(true);
            }
        }

        private void clearEffects()
        {
            if (effInfo.Count > 0)
            {
                // Copies the values into a list before the unload loop; Clear then empties the
                // dictionary, so a second call does nothing.
                List<String> abNames = new List<string>(effInfo.Values);

                int l = abNames.Count;
                for (int i = 0; i < l; i++)
                {
                    Engine.ResourceLoad.UnLoadAssetBundle(abNames[i], null, true);
                }
                effInfo.Clear();
            }
        }

        /// <summary>
        /// m_aObj is the loaded prefab instance; a new MountWindowData is added to it, connected
        /// through its UIObject and stored in tm. The window then shows currMountInfo, which may
        /// still be null at this point. OnOpenCallBack runs even when no object was loaded.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                UIObject uiObj = m_aObj.GetComponent<UIObject>();

                data = m_aObj.AddComponent<MountWindowData>();

                uiObj.CreateConnection(data);

                tm = data;

                window = new MountWindow();

                window.Init(data);

                AddWindowToList(window);

                window.SetMountAttrEvent(currMountInfo, false);

                ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.ZuoQi);
            }

            OnOpenCallBack();
        }

        /// <summary>
        /// Starts a 2-second progress bar marked isZuoqi, so DownMountEvent and a later dismount
        /// can tell it apart from other progress bars and end it. Plays sound 202 on the main
        /// window's source.
        /// </summary>
        public void PlayerUpZuoqiState()
        {
            ProgressBarWindowManager.GetInstance().Open(2f);
            ProgressBarWindowManager.GetInstance().SetLabel(StringUtil.GetText("骑乘中..."));
            ProgressBarWindowManager.GetInstance().isZuoqi = true;

            MountState = true;
            SoundManager.Play(202, WindowSoundSource.MainWindow, true);
        }

        public void DownMountEvent()
        {
            // Does nothing unless a ride-up progress bar was started; otherwise it clears the mark
            // and ends the bar through TimeOverEvent.
            if (MountState)
            {
                MountState = false;
                ProgressBarWindowManager.GetInstance().isZuoqi = false;
                ProgressBarWindowManager.GetInstance().TimeOverEvent();
            }
        }

        /// <summary>
        /// Only queues the request; local state changes when the result comes back.
        /// </summary>
        public void SendMountHuanHua(int mountId)
        {
            Send_MountHuanHua _msg = (Send_MountHuanHua)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterMountHuanHua);
            _msg.mountId = mountId;
            CommandManager.GetIns().VQueueCommand(_msg); 
        }

        /// <summary>
        /// Nothing is sent while isSheep is set or when no MountInfo is known. State 1 is sent only
        /// while AircraftAvatarId is 0 or less, and state 2 only while it is above 0; for example,
        /// with AircraftAvatarId 0, a call with state 2 is dropped.
        /// </summary>
        public void SendMountState(byte state)
        {
            if (!PlayerGameInfo.GetInst().Data.isSheep)
            {
                if (GetInstance().IsOpenZuoqi)
                {
                    if ((1 == state && PlayerGameInfo.GetInst().Data.AircraftAvatarId <= 0) || (2 == state && PlayerGameInfo.GetInst().Data.AircraftAvatarId > 0))
                    {
                        Send_MountChangeRidingType _msg = (Send_MountChangeRidingType)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterRidingType);
                        _msg.state = state;
                        CommandManager.GetIns().VQueueCommand(_msg); 
                    }
                }
            }
        }

        /// <summary>
        /// Both bytes are passed through unchanged; the IsAutoBuy property is not read here.
        /// </summary>
        public void SendCulOrAdvEvent(byte type, byte isAutoBuy)
        {
            Send_MountCulOrAdvUpstream _msg = (Send_MountCulOrAdvUpstream)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterCulOrAdv);
            _msg.type = type;
            _msg.autoBuy = isAutoBuy;
            CommandManager.GetIns().VQueueCommand(_msg); 
        }

        /// <summary>
        /// State 1 puts the actor on mount zuoqiId, and any other value takes it off. Only a
        /// HumanPawn also updates PlayerGameInfo, the progress bar, PlayerRidMount and the main
        /// window label. An id with no actor is ignored, although player_Id is still overwritten.
        /// </summary>
        public void UpdateChangeZuoqiState(int playerId, int zuoqiId, byte state)
        {
            player_Id = playerId;
            Pawn player = (Pawn)ActorsManager.Instance.GetActorById(playerId);
            if (player != null)
            {
                if (state == 1)
                {
                    if (player is HumanPawn)
                    {
                        ((player as HumanPawn)).HeroRidingState = true;
                        // Mirrors the mount into PlayerGameInfo, which SendMountState checks
                        // before sending a request.
                        PlayerGameInfo.GetInst().Data.AircraftAvatarId = zuoqiId;
                        MountState = false;
                        MainWindowManager.GetInstance().ShowMountDownLbl();
                    }
                    player.Data.AircraftAvatarId = zuoqiId;
                    
                    // The model is changed only when the avatar is shown; PlayerRidMount still
                    // follows the riding change even when it is not.
                    if (player.PawnModule != null)
                    {
                        if (player.AvatarAndEffectShow)
                        {
                            player.PawnModule.SetMountState(zuoqiId);
                        }
                        if (player is HumanPawn)
                        {
                            PlayerRidMount = true;
                        }
                    }
                    else
                    {
                          // Without a PawnModule, the model change is retried every 0.5 seconds by
                          // SetZuoqiOverEvent, carrying the mount id.
                          TDelayInvok.Instance.InvokeRepeating("SetZuoqiOverEvent", SetZuoqiOverEvent, 0.5f, 0.5f, zuoqiId);
                    }
                }
                else
                {
                    if (player is HumanPawn)
                    {
                        MountState = false;
                        // Ends the progress bar only if one is running and it is the ride-up bar,
                        // so other progress bars are left alone.
                        if (ProgressBarWindowManager.GetInstance().progressing && ProgressBarWindowManager.GetInstance().isZuoqi)
                        {
                            ProgressBarWindowManager.GetInstance().isZuoqi = false;
                            ProgressBarWindowManager.GetInstance().TimeOverEvent();
                        }
                        ((player as HumanPawn)).HeroRidingState = false;
                        PlayerGameInfo.GetInst().Data.AircraftAvatarId = 0;
                        PlayerRidMount = false;
                        MainWindowManager.GetInstance().ShowMountUpLbl();
                    }
                    player.Data.AircraftAvatarId = 0;
                    if (player.PawnModule != null)
                    {
                        if (player.AvatarAndEffectShow)
                        {
                            player.PawnModule.SetMountState(-1);
                        }
                    }
                    else
                    {
                          // -1 is the dismount value, which SetZuoqiOverEvent checks for.
                          TDelayInvok.Instance.InvokeRepeating("SetZuoqiOverEvent", SetZuoqiOverEvent, 0.5f, 0.5f, -1);
                    }
                }
            }
        }

        /// <summary>
        /// obj is a mount id, or -1 for dismount. The repeat is cancelled on the first tick where
        /// PawnModule exists. The model changes only if the avatar is shown; PlayerRidMount changes
        /// only for the HumanPawn.
        /// </summary>
        void SetZuoqiOverEvent(object obj, ref Boolean callback)
        {
            Pawn pawn = (Pawn)ActorsManager.Instance.GetActorById(player_Id);
            if (pawn != null)
            {
                if (pawn.PawnModule != null)
                {
                    TDelayInvok.Instance.CancelInvoke("SetZuoqiOverEvent");
                    // The object is unboxed as an int, so it must be the boxed mount id or -1 that
                    // UpdateChangeZuoqiState passed in.
                    int _zuoqiId = (int)obj;
                    if (pawn.AvatarAndEffectShow)
                    {
                        pawn.PawnModule.SetMountState(_zuoqiId);
                    }
                    if (_zuoqiId == -1 && (pawn is HumanPawn))
                    {
                        PlayerRidMount = false;
                    }
                    else if (_zuoqiId != -1 && (pawn is HumanPawn))
                    {
                        PlayerRidMount = true;
                    }
                }
            }
        }

        public void ResultMountHuanHua()
        {

        }

        /// <summary>
        /// A result of 1 needs nothing here; any other value shows the failure effect and calls
        /// Cullose on the open window.
        /// </summary>
        public void CultureResultEvent(int m_Result)
        {
            if (m_Result != 1)
            {
                PlayEffectManager.GetInstance().ShowAndHide(true);
                PlayEffectManager.GetInstance().ShowFailureEffect();

                if (window != null)
                {
                    window.Cullose();
                }
            }
        }

        public void PlayMountModelAnimation()
        {
            PlayEffectManager.GetInstance().ShowAndHide(true);
            PlayEffectManager.GetInstance().ShowSucceEffect();
            if (window != null)
            {
                window.PlayAnimationStand();
            }
        }

        /// <summary>
        /// The blessing value is stored in currMountInfo even while the window is not loaded, so
        /// currMountInfo must already be set. A later SetMountAttrEvent on load then shows the
        /// stored value.
        /// </summary>
        public void AdvancedResultEvent(int m_Result, int tempId, int blessingValue)
        {
            currMountInfo.blessVelue = blessingValue;
            if (!LoadOver || window == null)
            {
                return;
            }
            window.PlayJinjieSuccess(m_Result, blessingValue);
            window.UpdateBlessingLabel(blessingValue);
        }

        public void RefreshMountAttrWindow(MountInfo info)
        {
            // The info is stored before the window check, so a window loaded later still shows it.
            currMountInfo = info;
            if (window != null)
            {
                window.SetMountAttrEvent(info, false);
            }
        }

        public void ClearMountInfo()
        {
            // Afterwards IsOpenZuoqi is false, and SendMountState stops sending requests.
            currMountInfo = null;
        }

        public void PlayMountSound(int soundId)
        {
            SoundManager.Play(soundId, WindowSoundSource.MountWindow, true);
        }

        /// <summary>
        /// Acts only while the window and its data exist, and each camera object is checked for
        /// null on its own.
        /// </summary>
        public void ShowHideCamera(bool flag)
        {
            if (window != null)
            {
                if (data != null)
                {
                    if (data.camearView != null)
                    {
                        data.camearView.gameObject.SetActive(flag);
                    }
                    if ((data.m_Camare != null))
                    {
                        data.m_Camare.gameObject.SetActive(flag);
                    }
                }
            }
        }
    }
}
