/*
 * Drives the role information window: it wires the two circular scroll buttons and the system
 * entry buttons to their handlers, shows lock state and red-point tips taken from other window
 * managers, and places the player's model in the window. Init runs first and schedules a refresh
 * of the red tips and a guide check for 0.2 seconds later. The guide check may turn a circular
 * menu toward a target angle through a repeating TickAngle callback, then open a guide on one
 * button. Guide clicks and finished effects end in the OnClick handlers, each of which opens
 * another manager's window. Close clears RoleInfoData and cancels the delayed callback and the
 * rotation, so neither runs against the cleared data.
 */
using UnityEngine;
using System;
using ZLib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;

public class RoleInfoWindow : UIWindow
{
    /// <summary>
    /// Window data cast from the argument to Init. Most methods read it without a null check, so
    /// they are only valid between Init and Close, which sets it back to null.
    /// </summary>
    RoleInfoWindowData RoleInfoData;
    buttonIndexData leftBtn;
    buttonIndexData rightBtn;
    public Actor m_Photo;
    /// <summary>
    /// Kept in a field so that Close can remove the same delegate from Tick before it fires.
    /// </summary>
    Action DelayAction;
    /// <summary>
    /// Angle the circular menu is turned toward. StartRotateCircular sets it and TickAngle compares
    /// it with the current angle on each tick.
    /// </summary>
    float targetAngle;
    /// <summary>
    /// Repeat interval handed to TDelayInvok when TickAngle is scheduled.
    /// </summary>
    float interval = 0.03f;
    /// <summary>
    /// Called once when TickAngle reaches the target angle. StartRotateCircular overwrites it on
    /// each rotation, so only the latest rotation's callback can run.
    /// </summary>
    Action _RotatePlayOverCallBack;
    /// <summary>
    /// UIDragScrollCircular component from the button being rotated. TickAngle stops the rotation
    /// at once if it or its circular is null.
    /// </summary>
    UIDragScrollCircular sc;

    public RoleInfoWindow()
    {
    }

    public override void Init(Window data)
    {
        // The cast comes before base.Init, and every step below depends on it. A data object of
        // another type throws an InvalidCastException here.
        RoleInfoData = (RoleInfoWindowData)data;
        base.Init();

        // Reuses the buttonIndexData component the button already has, or adds one. Repeated Init
        // calls therefore never stack a second component on the same button.
        if(!RoleInfoData.MovieLeftBtn.GetComponent<buttonIndexData>())
        {
            leftBtn = RoleInfoData.MovieLeftBtn.AddComponent<buttonIndexData>();
        }
        else
        {
            leftBtn = RoleInfoData.MovieLeftBtn.GetComponent<buttonIndexData>();
        }
        // Left and right buttons are told apart only by this index (1 and 2). Both send clicks to
        // the same manager callback along with the window data.
        leftBtn.index = 1;
        leftBtn.onClickItem = RoleInfoWindowManager.GetInst().GetOnClickItem;
        leftBtn.data = RoleInfoData;

        if (!RoleInfoData.MovieRightBtn.GetComponent<buttonIndexData>())
        {
            rightBtn = RoleInfoData.MovieRightBtn.AddComponent<buttonIndexData>();
        }
        else
        {
            rightBtn = RoleInfoData.MovieRightBtn.GetComponent<buttonIndexData>();
        }
        rightBtn.index = 2;
        rightBtn.onClickItem = RoleInfoWindowManager.GetInst().GetOnClickItem;
        rightBtn.data = RoleInfoData;


        UIEventListener.Get(RoleInfoData.takePhotoBtn).onClick = OnClickTakingPhotoBtn;

        // Runs after a 0.2 second delay rather than in Init itself. The unlock state and guide
        // flags are read when it fires, not when the window is initialised.
        DelayAction = () =>
        {
            SetModuleRedTipStates();
            showGuide();
        };
        Tick.AddDelayCallback(0.2f, DelayAction);
    }

    void OnClickTakingPhotoBtn(GameObject obj)
    {
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("此功能未开启，敬请期待"), false, false);
    }

    private void SetModuleRedTipStates()
    {
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.NA_JIE);
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.FAMILY);
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.EQUIPMENT);
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.MOUNT);
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.LIAN_DAN__TOUR);
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.DOU_YI);
        SetSingleRedTipState((int)UnlockNewSystemPromptWindowManager.Modules.YI_HUO);
        ShowFriendRedTips();   
    }

    private void SetSingleRedTipState(int moduleID)
    {
        // Does nothing if the main window has no red-tip entry for the module, or if the window
        // has already been closed and its data cleared.
        if (!MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(moduleID) || RoleInfoData == null)
        {
            return;
        }
        bool state = MainWindowManager.GetInstance().moduleRedTipStates[moduleID];
        GameObject showObj = null;
        // Maps a module to its red-point object. Modules without a case leave showObj null, so no
        // tip changes for them.
        switch ((UnlockNewSystemPromptWindowManager.Modules)moduleID)
        {
            case UnlockNewSystemPromptWindowManager.Modules.NA_JIE:
                showObj = RoleInfoData.najie.redPointTip;
                break;
            case UnlockNewSystemPromptWindowManager.Modules.FAMILY:
                showObj = RoleInfoData.jiazu.redPointTip;
                break;
            case UnlockNewSystemPromptWindowManager.Modules.EQUIPMENT:
                showObj = RoleInfoData.zhuangbei.redPointTip;
                break;
            case UnlockNewSystemPromptWindowManager.Modules.MOUNT:
                showObj = RoleInfoData.zuoqi.redPointTip;
                break;
            case UnlockNewSystemPromptWindowManager.Modules.DOU_YI:
                showObj = RoleInfoData.douyi.redPointTip;
                break;
            case UnlockNewSystemPromptWindowManager.Modules.YI_HUO:
                showObj = RoleInfoData.yihuo.redPointTip;
                break;
            case UnlockNewSystemPromptWindowManager.Modules.LIAN_DAN__TOUR:
                showObj = RoleInfoData.liandan.redPointTip;
                break;
            default:
                break;
        }
        if (showObj != null)
        {
            showObj.SetActive(state);
        }
    }

    /// <summary>
    /// Mirrors the friend manager's showRedPointTip flag onto the friend entry. It only checks that
    /// the tip object exists, not that RoleInfoData is set.
    /// </summary>
    private void ShowFriendRedTips()
    {
        if (RoleInfoData.haoyou.redPointTip == null)
        {
            return;
        }

        if (GoodfreindWindowManager.GetInst().showRedPointTip)
        {
            RoleInfoData.haoyou.redPointTip.SetActive(true);
        }
        else
        {
            RoleInfoData.haoyou.redPointTip.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the Shaluzhi value only when it is positive. For example, 5 activates the object and
    /// formats 5 into the label, while 0 or a negative value hides it. Nothing changes if the
    /// player data or the window data is missing.
    /// </summary>
    public void SetShaLuShow()
    {
        if (PlayerGameInfo.GetInst().Data != null && RoleInfoData != null)
        {
            int shalu = PlayerGameInfo.GetInst().Data.Shaluzhi;
            if ((int)(shalu) > 0)
            {
                RoleInfoData.MidInfo.shaLuObj.SetActive(true);
                RoleInfoData.MidInfo.shaLuNum.text = StringUtil.GetText("[ff4242]杀戮值 {0}", shalu);
            }
            else
            {
                RoleInfoData.MidInfo.shaLuObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// isRight picks the button whose UIDragScrollCircular is turned. A lock screen is opened for
    /// 0.3 seconds, and TickAngle starts with no initial delay. TickAngle later closes the lock
    /// screen and calls playOverCallBack.
    /// </summary>
    void StartRotateCircular(bool isRight, int angle, Action playOverCallBack)
    {
        GameObject movie = isRight ? RoleInfoData.MovieRightBtn : RoleInfoData.MovieLeftBtn;
        if(movie == null)
        {
            return;
        }
        _RotatePlayOverCallBack = playOverCallBack;
        sc = movie.GetComponent<UIDragScrollCircular>();
        targetAngle = angle;
        LockSceneWindowManager.GetInstance().OpenLockScreen(0.3f);
        // The string key "TickAngle" is what TickAngle and Close use to cancel this repeating
        // call, so the name must stay the same in all three places.
        TDelayInvok.Instance.InvokeRepeating("TickAngle", TickAngle, 0, interval);
    }

    /// <summary>
    /// Each tick passes 8% of the remaining angle to StartMove, so the steps get smaller near the
    /// target. For example, a target of 165 from 0 gives a first step of 13.2. Once the gap is 1
    /// degree or less, the tick cancels itself, passes the leftover gap, closes the lock screen and
    /// runs the stored callback.
    /// </summary>
    void TickAngle(object obj, ref bool cancelCallBack)
    {
        if (sc == null || sc.circular==null)
        {
            TDelayInvok.Instance.CancelInvoke("TickAngle");
            return;
        }
        float restAngle = targetAngle - sc.circular.currrentAngle;
        if (Mathf.Abs(restAngle) > 1)
        {
            float d = restAngle* 0.08f;
            sc.circular.StartMove(d);
        }
        else
        {
            TDelayInvok.Instance.CancelInvoke("TickAngle");
            // Moves the last part of the gap, at most 1 degree either way, in a single step.
            if (restAngle != 0)
            {
                sc.circular.StartMove(restAngle);
            }
            LockSceneWindowManager.GetInstance().CloseLockScreen();
            if (_RotatePlayOverCallBack != null)
            {
                _RotatePlayOverCallBack();
            }
        }
    }

    /// <summary>
    /// The ring guide runs only when its open flag, its show flag and the guide window are all set.
    /// Clearing ShowNajieYinDao first means it plays only once. In every other case both ring flags
    /// are cleared before the task checks.
    /// </summary>
    void showGuide()
    {
        if (NaJieWindowManager.GetInstance().najieYinDaoIsOpen && NaJieWindowManager.GetInstance().ShowNajieYinDao && YinDaoWindowManager.GetInstance().IsOpen)
        {
            NaJieWindowManager.GetInstance().ShowNajieYinDao = false;
            StartRotateCircular(false, 165, ShowNaJieGuide);
            return;
        }else
        {
            NaJieWindowManager.GetInstance().najieYinDaoIsOpen = false;
            NaJieWindowManager.GetInstance().ShowNajieYinDao = false;

            // With no guide window open, neither the task switch nor the unlock-module switch
            // below runs.
            if (!YinDaoWindowManager.GetInstance().IsOpen)
            {
                return;
            }
            // Each matched task ID opens its guide and returns. The unlock-module switch below is
            // reached only when the guide window is open and the current task ID matches none of
            // these cases.
            switch (DiaNpcWindowManager.GetInstance().CurrentTaskId)
            {
                case 9905:
                case 9915:
                    ShowDouHunGuide();
                    return;
                case 10170:
                case 10116:
                case 12005:
                case 12094:
                    ShowEquipGuide();
                    return;
                case 10150:
                    // The icon is unlocked before the rotation, so the button the guide points at
                    // is already shown as open.
                    UnlockSystemIcon(RoleInfoData.yihuo);
                    StartRotateCircular(false, 115, ShowYiHuoGuide);
                    return;
                case 10167:
                    StartRotateCircular(true, 65, ShowFriendGuide);
                    return;
                case 9951:
                    StartRotateCircular(false, 149, ShowHongYanGuide);
                    return;
            }
        }

        UnlockNewSystemPromptWindowManager.Modules currentUnlockModuleType = UnlockNewSystemPromptWindowManager.GetInstance().CurrentUnlcokModule;
        // A mount unlock opens its guide directly with no rotation. A DOU_YI unlock first unlocks
        // the icon and turns the left menu.
        switch (currentUnlockModuleType)
        {
            case UnlockNewSystemPromptWindowManager.Modules.MOUNT:
                ShowZuoQiGuide();
                MainWindowManager.GetInstance().InitMountBtnState();
                break;
            case UnlockNewSystemPromptWindowManager.Modules.DOU_YI:
                UnlockSystemIcon(RoleInfoData.douyi);
                StartRotateCircular(false, 149, ShowDouYinGuide);
                break;
        }
    }

    /// <summary>
    /// Marks an entry as open and swaps its locked icon for its normal icon. The guide paths use it
    /// when the module is unlocked during this window's life.
    /// </summary>
    void UnlockSystemIcon(RoleInfoWindowData.OnClickBtn onClickBtn)
    {
        onClickBtn.isOpen = true;
        onClickBtn.systemIcon.gameObject.SetActive(true);
        onClickBtn.lockSystemIcon.SetActive(false);
    }

    void ShowHongYanGuide()
    {
        // Every guide passes OnGuideClick, so a click on the highlighted button goes through the
        // same routing as a button's own click.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__OPEN_PANEL, RoleInfoData.liandan.button,
            OnGuideClick, null, true);
    }

    void ShowDouYinGuide()
    {
         YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOU_YI__OPEN_PANEL, RoleInfoData.douyi.button,
             OnGuideClick, null, true);
      
    }

    void ShowNaJieGuide()
    {
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.NA_JIE__OPEN_NA_JIE_WINDOW, RoleInfoData.najie.button,
            OnGuideClick, null, true);
    }

    void CloseGuide()
    {
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GetInstance().getCurrentGuideType());
    }

    void ShowYiHuoGuide()
    {
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Role_Yi_Huo, RoleInfoData.yihuo.button,
            OnGuideClick, null, true);
    }

    void ShowFriendGuide()
    {
        // The only guide method that checks the data and its entry for null first. The others
        // assume RoleInfoData is still set.
        if (RoleInfoData != null && RoleInfoData.haoyou != null)
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FRIEND__OPEN_FRIEND_PANEL, RoleInfoData.haoyou.button,
                OnGuideClick, null, true);
    }

    void ShowDouHunGuide()
    {
        // Marks the module as opened in its manager before unlocking the icon. A later
        // AddListenerEvent then reads it as open.
        DouHunWindowManager.GetInst().IsModuleOpened = true;
        UnlockSystemIcon(RoleInfoData.douhun);
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__OPEN_DOUHUN, RoleInfoData.douhun.button,
            OnGuideClick, null, true);
    }

    void ShowZuoQiGuide()
    {
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.MOUNT__OPEN_MOUNT_WINDOW, RoleInfoData.zuoqi.button,
            OnGuideClick, null, true);
    }

    void ShowEquipGuide()
    {
        UnlockSystemIcon(RoleInfoData.zhuangbei);
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Equip_OpenEquipWindow, RoleInfoData.zhuangbei.button,
            OnGuideClick, null, true);
    }

    /// <summary>
    /// Hides all green points first, then tags each entry button with an OnClickRoleBtnEvent of its
    /// type. Each entry's isOpen comes from its own manager's state, and a closed entry shows the
    /// locked icon. AddComponent adds a new component on every call.
    /// </summary>
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        if(RoleInfoData.greenPointList != null && RoleInfoData.greenPointList.Count>0)
        {
            for(int i=0;i< RoleInfoData.greenPointList.Count;i++)
            {
                GameObject greenPoint = RoleInfoData.greenPointList[i];
                if(greenPoint!=null)
                {
                    greenPoint.SetActive(false);
                }
            }
        }

        //座骑
        RoleInfoData.zuoqi.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.ZUOQI;
        RoleInfoData.zuoqi.isOpen = MountWindowManager.GetInstance().IsOpenZuoqi;
        if (!RoleInfoData.zuoqi.isOpen)
        {
            RoleInfoData.zuoqi.systemIcon.gameObject.SetActive(false);
            RoleInfoData.zuoqi.lockSystemIcon.SetActive(true);
        }

        //装备
        RoleInfoData.zhuangbei.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.ZHUANGBEI;
        RoleInfoData.zhuangbei.isOpen = false;
        // The equipment entry starts marked as closed. Its icon is shown locked when no part
        // statuses exist or the first status is false.
        if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count == 0 || (EquipWindowManager.GetInstance().equipOpenPartStatus.Count > 0 && !EquipWindowManager.GetInstance().equipOpenPartStatus[0]))
        {
            RoleInfoData.zhuangbei.systemIcon.gameObject.SetActive(false);
            RoleInfoData.zhuangbei.lockSystemIcon.SetActive(true);
        }

        //好友
        RoleInfoData.haoyou.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.HAOYOU;
        RoleInfoData.haoyou.isOpen = true;
        //斗魂
        RoleInfoData.douhun.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.DOUHUN;
        RoleInfoData.douhun.isOpen = DouHunWindowManager.GetInst().IsModuleOpened;
         if (!RoleInfoData.douhun.isOpen)
         {
             RoleInfoData.douhun.systemIcon.gameObject.SetActive(false);
             RoleInfoData.douhun.lockSystemIcon.SetActive(true);
         }
        //异火
        RoleInfoData.yihuo.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.YIHUO;
        RoleInfoData.yihuo.isOpen = AnOtherFireManager.GetInstance().IsOpenFire;
        if (!RoleInfoData.yihuo.isOpen)
        {
            RoleInfoData.yihuo.systemIcon.gameObject.SetActive(false);
            RoleInfoData.yihuo.lockSystemIcon.SetActive(true);
        }
        //斗艺
        RoleInfoData.douyi.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.DOUYI;
        RoleInfoData.douyi.isOpen = DouYiWindowManager.GetInstance().IsOpened();
        if (!RoleInfoData.douyi.isOpen)
        {
            RoleInfoData.douyi.systemIcon.gameObject.SetActive(false);
            RoleInfoData.douyi.lockSystemIcon.SetActive(true);
        }
        //技能
        RoleInfoData.jineng.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.JINENG;
        RoleInfoData.jineng.isOpen = true;
        //家族
        RoleInfoData.jiazu.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.JIAZU;
        RoleInfoData.jiazu.isOpen = true;
        //背包
        RoleInfoData.beibao.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.BEIBAO;
        RoleInfoData.beibao.isOpen = true;
        //任务
        RoleInfoData.renwu.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.RENWU;
        RoleInfoData.renwu.isOpen = true;
        //结婚
        RoleInfoData.jiehun.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.JIEHUN;
        // The marriage entry is always marked closed, so its locked icon is always shown.
        RoleInfoData.jiehun.isOpen = false;
        if (!RoleInfoData.jiehun.isOpen)
        {
            RoleInfoData.jiehun.systemIcon.gameObject.SetActive(false);
            RoleInfoData.jiehun.lockSystemIcon.SetActive(true);
        }
        //日常
        RoleInfoData.richang.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.RICHANG;
        RoleInfoData.richang.isOpen = true;
        if (!RoleInfoData.richang.isOpen)
        {
            RoleInfoData.richang.systemIcon.gameObject.SetActive(false);
            RoleInfoData.richang.lockSystemIcon.SetActive(true);
        }
        //纳戒
        RoleInfoData.najie.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.NAJIE;
        RoleInfoData.najie.isOpen = PlayerGameInfo.GetInst().NajieIsOpen;
        if (!RoleInfoData.najie.isOpen)
        {
            RoleInfoData.najie.systemIcon.gameObject.SetActive(false);
            RoleInfoData.najie.lockSystemIcon.SetActive(true);
        }
        //联丹
        RoleInfoData.liandan.button.AddComponent<OnClickRoleBtnEvent>().ButtonType = (int)OnClickRoleBtnEvent.ClickButtonType.LIANDAN;
        RoleInfoData.liandan.isOpen = HongYanWindowManager.GetInstance().IsModuleOpened;
        if (!RoleInfoData.liandan.isOpen)
        {
            RoleInfoData.liandan.systemIcon.gameObject.SetActive(false);
            RoleInfoData.liandan.lockSystemIcon.SetActive(true);
        }
        // Effects that finish on this data report back through OnShowWindow with their type.
        RoleInfoData.playEffectOver = OnShowWindow;
        UIEventListener.Get(RoleInfoData.ShowBtn.gameObject).onClick += OnClickShowBtn;

    }

    void OnShowWindow(int type)
    {
        RoleInfoWindowManager.GetInst().OnShowWindowOver(type);
    }

    /// <summary>
    /// A clicked button tagged with OnClickRoleBtnEvent opens its window ahead of time and reports
    /// its ButtonType. An untagged object reports -1. Nothing happens if the object or the window
    /// data is null.
    /// </summary>
    void OnGuideClick(GameObject go)
    {
        if (go!=null && RoleInfoData!=null)
        {
            OnClickRoleBtnEvent script = go.GetComponent<OnClickRoleBtnEvent>();
            if(script!=null)
            {
                RoleInfoWindowManager.GetInst().AdvanceOpenWindow(script.ButtonType);
                OnShowWindow(script.ButtonType);
            }
            else
            {
                OnShowWindow(-1);
            }
        }
    }

    /// <summary>
    /// Maps a finished effect type to its click handler. The handlers never read their GameObject
    /// argument, so passing null is enough. Types without a case do nothing.
    /// </summary>
    public void PlayEffectOver(int playType)
    {
        GameObject go = null;
        switch ((RoleInfoWindowData.MovieType)playType)
        {
            case RoleInfoWindowData.MovieType.ZUOQI:
                OnClickZuoQiBtn(go); break;
            case RoleInfoWindowData.MovieType.ZHUANGBEI:
                OnClickEquipBtn(go); break;
            case RoleInfoWindowData.MovieType.HAOYOU:
                OnClickFriendBtn(go); break;
            case RoleInfoWindowData.MovieType.DOUHUN:
                OnClickDouHunBtn(go); break;
            case RoleInfoWindowData.MovieType.YIHUO:
                OnClickYiHuoBtn(go); break;
            case RoleInfoWindowData.MovieType.DOUYI:
                OnClickDouYiBtn(go); break;
            case RoleInfoWindowData.MovieType.JINENG:
                OnClickSkillBtn(go); break;
            case RoleInfoWindowData.MovieType.JIAZU:
                OnClickFamilyBtn(go); break;
            case RoleInfoWindowData.MovieType.BEIBAO:
                OnClickBackPackBtn(go); break;
            case RoleInfoWindowData.MovieType.RENWU:
                OnClickTaskBtn(go); break;
            case RoleInfoWindowData.MovieType.JIEHUN:
                OnClickJieHunBtn(go); break;
            case RoleInfoWindowData.MovieType.CHENGHAO:
                OnClickChengHaoBtn(go); break;
            case RoleInfoWindowData.MovieType.NAJIE:
                OnClickNaJieBtn(go); break;
            // The daily entry opens HongYanWindowManager's window.
            case RoleInfoWindowData.MovieType.RICHANG:
                OnClickRiChangBtn(go); break;
        }
    }

    public void OnClickNaJieBtn(GameObject go)
    {
        // Closes any open guide window before the ring window opens.
        if(YinDaoWindowManager.GetInstance().IsOpen)
        {
            YinDaoWindowManager.GetInstance().Close();
        }
        // Each handler asks RoleInfoWindowManager for load info, registers the target manager's
        // Close with it if there is any, and then opens the target with that info, which may be
        // null.
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, NaJieWindowManager.GetInstance().Close);
        }
        NaJieWindowManager.GetInstance().Open(FromWindow.ROLE_WINDOW, loadWindowInfo);
    }

    public void OnClickRiChangBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, HongYanWindowManager.GetInstance().Close);
        }
        HongYanWindowManager.GetInstance().Open(loadWindowInfo);
    }

    public void OnClickDouYiBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, DouYiWindowManager.GetInstance().Close);
        }
        DouYiWindowManager.GetInstance().Open(loadWindowInfo);
    }

    public void OnClickFriendBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, GoodfreindWindowManager.GetInst().Close);
        }
        GoodfreindWindowManager.GetInst().Open(loadWindowInfo);
    }
    public void OnClickDouHunBtn(GameObject go)
    {
        // Closes only the DOUHUN guide type, not whichever guide is current.
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__OPEN_DOUHUN);
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            // Like the YiHuo handler, this passes true and no close callback, unlike the other
            // handlers.
            loadWindowInfo.SetCloseDiKuWindow(true);
        }
        DouHunWindowManager.GetInst().Open(loadWindowInfo);
    }
    public void OnClickZuoQiBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, MountWindowManager.GetInstance().Close);
        }
        MountWindowManager.GetInstance().Open(loadWindowInfo);
    }

    public void OnClickTaskBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, TaskWindowManager.GetInstance().Close);
        }
        TaskWindowManager.GetInstance().Open(TaskWindowManager.FromWindow.RoleWindow, loadWindowInfo);
    }
    public void OnClickYiHuoBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(true);
        }
        AnOtherFireManager.GetInstance().Open(loadWindowInfo);
    }

    public void OnClickBackPackBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, BackPackManager.GetInstance().Close);
        }
        BackPackManager.GetInstance().Open(loadWindowInfo);
    }
    public void OnClickEquipBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, EquipWindowManager.GetInstance().Close);
        }
        EquipWindowManager.GetInstance().Open(loadWindowInfo);
    }
    public void OnClickFamilyBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, JiaZuWindowManager.GetInstance().Close);
        }
        JiaZuWindowManager.GetInstance().Open(loadWindowInfo);
    }
    public void OnClickSkillBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, SkillWindowManager.GetInstance().Close);
        }
        SkillWindowManager.GetInstance().Open(loadWindowInfo);
    }
    public void OnClickTeamBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, TeamManager.GetInstance().Close);
        }
        TeamManager.GetInstance().Open(loadWindowInfo);
    }
    public void OnClickJieHunBtn(GameObject go)
    {
    }

    public void OnClickChengHaoBtn(GameObject go)
    {
        LoadWindowInfo loadWindowInfo = RoleInfoWindowManager.GetInst().GetLoadWindowInfo();
        if (loadWindowInfo != null)
        {
            loadWindowInfo.SetCloseDiKuWindow(false, ChengHaoWindowManager.GetInstance().Close);
        }
        ChengHaoWindowManager.GetInstance().Open(loadWindowInfo);
    }

    public void OnClickShowBtn(GameObject go)
    {
    }

    void SetRoleInfo()
    {
        // RoleName is tested with Unity's object-to-bool conversion, so a destroyed label also
        // skips the update. The name and level are written only if the player's own pawn and its
        // data exist.
        if (RoleInfoData != null && RoleInfoData.MidInfo != null && RoleInfoData.MidInfo.RoleName)
        {
            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.Data != null)
                RoleInfoData.MidInfo.RoleName.text = StringUtil.GetText("{0} {1}级", ActorsManager.Instance.SelfPawn.Data.Name, ActorsManager.Instance.SelfPawn.Data.Level);
        }
    }

    public void CreatePlayerModel()
    {
        // Looks the model actor up by a fixed ID and does nothing if it is not found.
        m_Photo = ActorsManager.Instance.GetActorById(99999);
        if (m_Photo != null)
        {
            m_Photo.ActorModule.VShow();
            (m_Photo as PlayerPawn).Stand(false);
            m_Photo.Rotation = new Quaternion(0, 180, 0, 0);
            m_Photo.Rotation = new Quaternion(0, 180, 0, 0);
            // Scans all of SpriteRoot's children for "playerPhoto". The loop does not break, so
            // the last match wins.
            Transform[] child = ActorsManager.Instance.SpriteRoot.GetChildren(true);
            GameObject obj2 = null;
            for (int i = 0; i < child.Length; i++)
            {
                if (child[i].name.Equals("playerPhoto"))
                {
                    obj2 = child[i].gameObject;
                }
            }
            // If no such child exists, the actor is renamed to "playerPhoto" and then looked up
            // under that name.
            if (obj2 == null)
            {
                m_Photo.SetActorName("playerPhoto");
                obj2 = ActorsManager.Instance.SpriteRoot.GetChildByName("playerPhoto", true).gameObject;
            }
            TTools.SetLayer(obj2.transform, 19);
            obj2.transform.parent = null;
            // The model is moved under the window's Model transform, with a local scale of 160 and
            // an offset of 300 on z, on layer 19.
            obj2.transform.parent = RoleInfoData.MidInfo.Model.transform;
            obj2.transform.localScale = new Vector3(160, 160, 160);
            obj2.transform.localPosition = new Vector3(0, 0, 300);
            // Makes sure the photo control has a DragPhotoContorl, adding one if needed, and
            // points its target at the model's transform.
            DragPhotoContorl drag = RoleInfoData.MidInfo.PhotoCtrl.GetComponent<DragPhotoContorl>();
            if (drag == null)
            {
                RoleInfoData.MidInfo.PhotoCtrl.AddComponent<DragPhotoContorl>();
                drag = RoleInfoData.MidInfo.PhotoCtrl.GetComponent<DragPhotoContorl>();
            }
            RoleInfoData.MidInfo.PhotoCtrl.GetComponent<DragPhotoContorl>().target = obj2.transform;
          }
    }
    public override void Open(bool byuser)
    {
        base.Open(byuser);
        // The name and level label is refreshed on every open, not only in Init.
        SetRoleInfo();
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
        // Data is cleared before the delayed callback and the rotation are cancelled. The null
        // checks in the red-tip and guide paths guard against any callback that runs after this
        // point.
        RoleInfoData = null;
        Tick.RemoveCallback(DelayAction);
        TDelayInvok.Instance.CancelInvoke("TickAngle");
    }
}
