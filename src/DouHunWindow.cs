/*
 * Runs a window where the player spends DouQi to advance through realm nodes and their levels,
 * with a 3D node path, camera flights, shader reveal effects and result panels. Clicks and
 * DouHunWindowManager callbacks come in through handlers bound in AddListenerEvent. A practice or
 * breach click checks the requirements and plays DouQi fly effects, and the last FlyEnd sends the
 * request. The manager's success callbacks then drive camera moves, breach effects and the success
 * or new-skill panels. Shared motion flags block input, node indices track the camera on a path
 * whose entry 0 is the initial view, and Close nulls windowData, which delayed callbacks check.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;

public class DouHunWindow : UIWindow
{
    /// <summary>
    /// Shared scheduler for delayed calls registered under string keys. Code that reschedules a key
    /// cancels it first, so a call such as CameraMove is not queued twice, and Clean cancels the
    /// fixed keys by name.
    /// </summary>
    private TDelayInvok m_cInvok = TDelayInvok.Instance;

    /// <summary>
    /// isMeshMoving, isCameraMoving and isDouQiFlying together block practice, breach and back
    /// actions while an animation runs; see canPracticeOrBreach and OnClickCancelWindow.
    /// </summary>
    private bool isMeshMoving = false;
    private bool isCameraMoving = false;
    private bool isDouQiFlying = false;
    /// <summary>
    /// Set when the back button is pressed while the camera is still moving. OnEndCameraMove then
    /// runs CancelInitView once the current flight ends, because CameraMoveBack refuses to start
    /// during a move.
    /// </summary>
    private bool isCameraMoveBack = false;
    /// <summary>
    /// Set by CancelInitView so the next OnEndCameraMove does not reopen the practice or breach
    /// view; cleared at the end of that handler.
    /// </summary>
    private bool _isBackToInitView = false;

    /// <summary>
    /// Camera position on nodePath.cameraNodePath as path entry and level. Entry 0 is the initial
    /// view, and realm node n sits at entry n + 1.
    /// </summary>
    private int currentNodeIndex = 0;
    private int currentLevelIndex = 0;

    /// <summary>
    /// Target of the camera flight in progress; copied into the current indices when
    /// OnEndCameraMove fires.
    /// </summary>
    private int endNodeIndex = 0;
    private int endLevelIndex = 0;

    /// <summary>
    /// Set from OnPracticeSuccess when the practice result moved to a new node; consumed by
    /// OnEndCameraMove and ShowRealmMeshEffect.
    /// </summary>
    private bool isNodeUp = false;
    /// <summary>
    /// True between OnBreachSuccess and the confirm on the success panel; it picks the success-view
    /// branch in onEndPlayEffBack and the replay branch in OnClickPracticeSuccessKnow.
    /// </summary>
    private bool isBreach = false;

    /// <summary>
    /// Seconds left on the success panel, seeded from BreachCountDown and decreased once per
    /// OnBreachViewCountDown tick.
    /// </summary>
    private int m_iBreachCountDown;

    /// <summary>
    /// Set when a new skill and a node-up arrive together, so ShowRealmMeshEffect shows the success
    /// view instead of moving the camera to the next node.
    /// </summary>
    private bool effFlag = false;
    /// <summary>
    /// Passed by ref as the cancelCallBack argument when callback-shaped methods are called
    /// directly instead of through the scheduler.
    /// </summary>
    private bool flag = false;

    private DouHunWindowData windowData;

    /// <summary>
    /// Blocks the open-practice button until 0.2 s after Init; ShowInitView sets it early when the
    /// open-practice guide is shown.
    /// </summary>
    private bool CanOpenPracticeOrBreachObj = false;
    /// <summary>
    /// Set once the node path has loaded (OpenPracticeOrBreachCameraMove) and cleared on Close;
    /// CameraMove and OnEndCameraMove do nothing without it.
    /// </summary>
    private bool m_bNodeIsOver;

    /// <summary>
    /// Asset bundle name of the loaded breach effect, kept so onEndPlayEffBack or Close can unload
    /// it; nulled after unloading so it is unloaded once.
    /// </summary>
    private StringBuilder effFileName;
    private GameObject effGo;

    /// <summary>
    /// Limits the DOUHUN__BREACH guide in showGuide to one showing per window instance.
    /// </summary>
    private bool isOpenYinDao = false;

    /// <summary>
    /// Set when a level-8 breach guide has been shown; the level-9 close-window guide in showGuide
    /// appears only after it.
    /// </summary>
    private bool _isActivateCloseGuide = false;

    /// <summary>
    /// flyedCount counts finished DouQi fly effects against flyedSumCount; FlyEnd acts when the two
    /// meet.
    /// </summary>
    private int flyedCount;
    private int flyedSumCount;

    /// <summary>
    /// This holds the most recently loaded or restarted node effect, which OnStopNiuDongEffect stops.
    /// </summary>
    private ParticleAndAnimation pa;

    public DouHunWindow()
    { }

    public override void Init(Window data)
    {
        // Init expects a DouHunWindowData; the cast throws for any other Window type.
        windowData = (DouHunWindowData)data;
        hideChildren = windowData.hideChildren;
        firstOpen = true;
        CanOpenPracticeOrBreachObj = false;
        // Opens the practice button after 0.2 s, so clicks that land before the window is set up
        // are ignored.
        ZLib.Tick.AddDelayCallback(0.2f , () => {   
            if(this != null)
            CanOpenPracticeOrBreachObj = true;
        });
        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
        // Each open starts from the initial realm view, whatever view was showing when the window
        // last closed.
        ShowInitView();
    }

    public override void AddListenerEvent()
    {
        // The onClick handlers are assigned with =, so binding again replaces a handler instead of
        // adding a second one.
        base.AddListenerEvent();

        // Close window listener.
        UIEventListener.Get(windowData.closeBtn).onClick = OnClickCloseWindow;
        UIEventListener.Get(windowData.returnBtn).onClick = OnClickCancelWindow;
        // ConfirmAddedSkill listener
        UIEventListener.Get(windowData.realmCollider).onClick = ConfirmAddedSkill;

        // Open realm info panel listener.
        UIEventListener.Get(windowData.openRealmInfoButton).onClick = ShowQueryRealmView;

        // Practice listener
        UIEventListener.Get(windowData.douHunPractice.openPracticePanelButton).onClick = __onOpenPracticeOrBreachPanel;
        UIEventListener.Get(windowData.douHunPractice.practiceButton).onClick = __onPracticeOrBreach;
        UIEventListener.Get(windowData.douHunPractice.breachButton).onClick = __onPracticeOrBreach;

        // Practice success panel anim CallBack.
        UIEventListener.Get(windowData.practiceSuccess.confirmButton).onClick = OnClickPracticeSuccessKnow;

        // Practice get new skill panel listener.
        UIEventListener.Get(windowData.practiceGetNewSkill.skillIcon).onClick = OnClickSkillIcon;

        // Realm info panel listener.
        UIEventListener.Get(windowData.openPrevPageButton).onClick = OnOpenRealmInfoPrevPage;
        UIEventListener.Get(windowData.openNextPageButton).onClick = OnOpenRealmInfoNextPage;

        // Button Event
        UIEventListener.Get(windowData.autoPractice.gameObject).onClick = OnClickAutoPractice;

        UIEventListener.Get(windowData.skipAnim).onClick = OnSkipAnimation;

        // These are class-level delegates on DouHunWindowManager, so the window instance that
        // bound them last receives every manager notification.
        DouHunWindowManager.PracticeSuccess = OnPracticeSuccess;
        DouHunWindowManager.BreachSuccess = OnBreachSuccess;
        DouHunWindowManager.SetCurrRealmInfo = OnSetCurrRealmInfo;
        DouHunWindowManager.UpdateDouQi = OnUpdateDouQi;
        DouHunWindowManager.UpdateCombat = OnUpdateCombat;
        DouHunWindowManager.OnStopPlayNiuDongEffect = OnStopNiuDongEffect;
        DouHunWindowManager.OnLoadWindowEffectOver = OnLoadWindowEffectOver;
        DouHunWindowManager.AutoPracticeOrBreach = OnAutoPracticeOrBreach;
        DouHunWindowManager.RefreshProp = OnRefreshProp;
        // Camera arrival at the end of RunPath or BackPath is reported here; OnEndCameraMove
        // drives the next step of the flow.
        windowData.douHun3D.pathCamera.onEndMove = OnEndCameraMove;
    }

    private void OnClickAutoPractice(GameObject go)
    {
        if (windowData != null)
        {
            // The toggle value is copied into the manager, which OnStartAutoPracticeOrBreach
            // consults through CanAutoPracticeOrBreach.
            DouHunWindowManager.GetInst().IsAutoPracticeOrBreach = windowData.autoPractice.value;
        }
    }

    private void OnSkipAnimation(GameObject go)
    {
        // Skipping hides the button, closes the success effect and runs the end-of-effect handler
        // at once instead of waiting for DelayPlay.onEndPlay.
        ShowSkipAnim(false);
        PlayEffectManager.GetInstance().CloseSuccessEffect();
        onEndPlayEffBack();
    }

    private void OnOpenRealmInfoNextPage(GameObject go)
    {
        // Stops at the last realmInfo page; with 5 pages, index 4 ignores the click.
        if (windowData.realmCenter.CurrIndex == windowData.realmInfo.Count - 1)
        { 
            return;
        }
        windowData.realmCenter.CenterOn(windowData.realmCenter.CurrIndex + 1);
    }

    private void OnOpenRealmInfoPrevPage(GameObject go)
    {
        if (windowData != null)
        {
            // Stops at page 0, the lower bound mirrored by OnOpenRealmInfoNextPage.
            if (windowData.realmCenter.CurrIndex == 0)
            {
                return;
            }
            windowData.realmCenter.CenterOn(windowData.realmCenter.CurrIndex - 1);
        }
    }
    private void OnPressSkillIcon(GameObject go, bool state)
    {
        if (state)
        {
            // The icon object's name carries the skill id; SetSkillInfo names each item after its
            // skill id, so int.Parse reads it back.
            int skillId = int.Parse(go.name);
            ItemTipsWindowManager.GetInstance.ShowSkillTips(skillId);
        }
        else
        {
            ItemTipsWindowManager.GetInstance.CloseAllTips();
        }
    }
    private void OnClickSkillIcon(GameObject go)
    {
        // ShowGetNewSkillEffect renames this icon to LastLevelUpSkillID, which is read back here.
        int skillId = int.Parse(go.name);
        ItemTipsWindowManager.GetInstance.ShowSkillTips(skillId);
    }

    private void OnClickCloseWindow(GameObject go)
    {
        #region 顿悟返回关闭主界面流程

        // Clears every camera and motion flag and the path indices before closing, so the next
        // open starts from entry 0.
        this.isCameraMoving = false;
        this.isDouQiFlying = false;
        this.isMeshMoving = false;
        this.currentNodeIndex = 0;
        this.currentLevelIndex = 0;
        this.endNodeIndex = 0;
        this.endLevelIndex = 0;
        this.isNodeUp = false;
        this.isBreach = false;

        DouHunWindowManager.GetInst().Close();

        #endregion

        // The remaining steps run only when the close-window guide is active: they complete the
        // guide's task and close its arrow.
        if (YinDaoWindowManager.GetInstance().getCurrentGuideType() != YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW)
        {
            return;
        }
        // Task 9915 is accepted and task 9905 is delivered; any other task id passes through
        // without a call.
        switch (DiaNpcWindowManager.GetInstance().CurrentTaskId)
        {
            case 9915:
                DiaNpcWindowManager.GetInstance().AcceptQuestResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
                break;
            case 9905:
                DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
                break;
        }

        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW);

        if (ShortCutArrowWindowManager.GetInstance().IsOpen)
        {
            ShortCutArrowWindowManager.GetInstance().Close();
        }
    }

    private void OnClickCancelWindow(GameObject go)
    {
        // Back is ignored while the mesh reveal or DouQi flight runs, since both end in callbacks
        // that change the view.
        if (isMeshMoving || isDouQiFlying)
        {
            return;
        }

        DouHunWindowManager.ShowViewType showType = DouHunWindowManager.GetInst().CurrShowViewType;
        // Back goes one level up: initial view to role info, practice or breach to the initial
        // view, realm query to the initial view, and success back to practice or breach.
        switch (showType)
        {
            case DouHunWindowManager.ShowViewType.Init:
                DouHunWindowManager.GetInst().Close();
                RoleInfoWindowManager.GetInst().Open();
                break;
            case DouHunWindowManager.ShowViewType.Practice:
            case DouHunWindowManager.ShowViewType.Breach:
                // Recording a flight in progress lets OnEndCameraMove start the return trip once
                // the current move ends.
                isCameraMoveBack = isCameraMoving;
                IsShowPracticeOrBreachButtonAndTip(false);
                // The realm reveal animation plays first, and CancelInitView runs from its finish
                // callback.
                ShowRealmInit(true, CancelInitView);
                m_cInvok.CancelInvoke("CameraMove");
                break;
            case DouHunWindowManager.ShowViewType.QueryRealm:
                ShowInitView();
                break;
            case DouHunWindowManager.ShowViewType.Success:
                {
                    if (DouHunWindowManager.GetInst().CanBreach())
                    {
                        ShowBreachView();
                    }
                    else
                    {
                        ShowPracticeView();
                    }
                }
                break;
        }
    }

    private void __onOpenPracticeOrBreachPanel(GameObject gameObject)
    {
        // Guards against clicks in the first 0.2 s after Init; auto practice calls in here too,
        // with a null object.
        if(!CanOpenPracticeOrBreachObj)
        {
            return ;
        }
		// The camera move waits until the node path has loaded, while the enter-realm effect
		// starts at once and sets isMeshMoving.
		DouHunWindowManager.GetInst().LoadDouHunNode(OpenPracticeOrBreachCameraMove);
        PlayEnterRealmEffect(null, ref flag);
    }

    private void OpenPracticeOrBreachCameraMove()
    {
        m_cInvok.CancelInvoke("CameraMove");
        // The camera starts 1.1 s later, and cancelling the key first keeps only one CameraMove
        // queued.
        m_cInvok.Invoke("CameraMove", CameraMove, 1.1f);
        // Marks the path as loaded, which CameraMove and OnEndCameraMove require.
        m_bNodeIsOver = true;
        if (DouHunWindowManager.GetInst().CanBreach())
        {
            ShowBreachView(true);
        }
        else
        {
            ShowPracticeView(false);
        }
        // Any open-practice or practice guide arrows are closed once the panel opens.
        removeGuide();
    }

    private void __onPracticeOrBreach(GameObject go)
    {
        // A real click passes a GameObject, while auto practice passes null, so only player clicks
        // set IsClickPractice.
        if (go != null && !DouHunWindowManager.GetInst().IsClickPractice)
        {
            DouHunWindowManager.GetInst().IsClickPractice = true;
        }

        if (!canPracticeOrBreach())
        {
            return;
        }
        OnPracticeOrBreach();
    }

    private bool canPracticeOrBreach()
    {
        // An action is allowed only when the camera, DouQi flight and mesh reveal are all idle.
        if (isCameraMoving || isDouQiFlying || isMeshMoving)
        {
            return false;
        }
        return true;
    }

    private void ConfirmAddedSkill(GameObject go)
    {
        // Cancels the 10-second auto-confirm set in ShowGetNewSkillEffect; the auto path comes
        // back through ConfirmAddSkillAction.
        ZLib.Tick.RemoveCallback(ConfirmAddSkillAction);
        // Only acts while the Success view shows the new-skill panel; stray clicks on
        // realmCollider in other views are ignored.
        if (windowData == null || (DouHunWindowManager.GetInst().CurrShowViewType != DouHunWindowManager.ShowViewType.Success) || !windowData.practiceGetNewSkill.panel.activeSelf)
        {
            return;
        }

        // While skill tips are open, this click only closes them, so dismissing a tip does not
        // also dismiss the panel.
        if (SkillTipsWindowManager.GetInstance().IsOpen)
        {
            SkillTipsWindowManager.GetInstance().Close();
            return;
        }

        ChangeGameObjectActivity(windowData.practiceGetNewSkill.panel, false);

        m_cInvok.CancelInvoke("OnBreachViewCountDown");
        // After the panel closes, the success countdown is cancelled and the camera moves on
        // toward the next level.
        CameraMove(null, ref flag);
    }

    private void ConfirmAddSkillAction()
    {
        ConfirmAddedSkill(null);
    }
    /// <summary>
    /// Open practice or breach view.
    /// </summary>
    private void OnPracticeOrBreach()
    {
       
        if (windowData == null || DouHunWindowManager.GetInst().Info == null)
        {
            return;
        }
        // At max level, auto practice stops and a message is shown instead of any cost check.
        if(DouHunWindowManager.GetInst().IsMaxLevel())
        {
            DouHunWindowManager.GetInst().EndAutoPracticeOrBreach();
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("您的斗魂已修炼至最高级"));
            return;
        }
        int requiredDouqi = 0;
        DouHunWindowManager.DouHunInfo info = DouHunWindowManager.GetInst().Info;

        // Practice costs the next level's requiredDouqi, while breach costs the realm's
        // requiredDouqi after a combat power check.
        if (!info.canBreach)
        {
            // requiredDouqi stays 0 if there is no next level, so the DouQi check below passes and
            // one fly effect plays.
            DouHunWindowManager.NodeLevelInfo nextLI = DouHunWindowManager.GetInst().GetNextNodeLevelInfo(info.nodeLevelInfo.realmId, info.nodeLevelInfo.nodeId, info.nodeLevelInfo.nodeLevel);
            if (nextLI != null)
            {
                Table_SoulFightContent sc = TableManager.GetSoulfightContent(nextLI.realmId);
                Table_SoulFightNode sn = sc.GetRealmNodeByNodeId(nextLI.nodeId);
                Table_SoulFightNodeLevels sl = sn.GetNodeLevelByLevelId(nextLI.nodeLevel);
                requiredDouqi = sl.requiredDouqi;
            }
        }else
        {
            Table_SoulFightContent sc = TableManager.GetSoulfightContent(info.nodeLevelInfo.realmId);
            if(sc != null)
            {

                // Breach requires ManZhanLi of at least requiredZhanli; short of it, auto practice
                // stops and message 61010 is shown.
                if (sc.requiredZhanli > PlayerGameInfo.GetInst().Data.ManZhanLi)
                {
                    DouHunWindowManager.GetInst().EndAutoPracticeOrBreach();
                    SystemMessageManager.GetInst().Msg(61010);
                    return;
                }
                requiredDouqi = sc.requiredDouqi;
            }
        }

        // Equal DouQi is enough; e.g. a cost of 500 with 500 current DouQi starts the fly effects.
        if (PlayerGameInfo.GetInst().Data != null && requiredDouqi <= PlayerGameInfo.GetInst().Data.CurrDouQi)
        {
            PlayDouqiFly(requiredDouqi);
        }
        else
        {
            DouHunWindowManager.GetInst().EndAutoPracticeOrBreach();
            SystemMessageManager.GetInst().Msg(62044);
            // The not-enough-DouQi tip is shown and both of its buttons are bound to hide it
            // again.
            windowData.douqiUnenoughTip.SetActive(true);
            UIEventListener.Get(windowData.closeBtnOnTip).onClick = OnClickCloseBtn;
            UIEventListener.Get(windowData.okBtnOnTip).onClick = OnClickCloseBtn;
        }
    }

    private void OnClickCloseBtn(GameObject obj)
    {
        if (windowData != null && windowData.douqiUnenoughTip != null)
        {
            windowData.douqiUnenoughTip.SetActive(false);
        }
    }

    private void OnClickPracticeSuccessKnow(GameObject go)
    {
        // The countdown is cancelled first, because this runs both from the button and from the
        // countdown reaching zero.
        m_cInvok.CancelInvoke("OnBreachViewCountDown");
        ShowPracticeView();
        // A practice result moves the camera at once. A breach result replays the realm reveal,
        // starts the enter effect at 1.1 s and the camera at 2.2 s, then clears isBreach.
        if (!isBreach)
        {
            CameraMove(null, ref flag);
        }
        else
        {
            ShowRealmInit(true);
            m_cInvok.CancelInvoke("PlayEnterRealmEffect");
            m_cInvok.Invoke("PlayEnterRealmEffect", PlayEnterRealmEffect, 1.1f);
            m_cInvok.CancelInvoke("CameraMove");
            m_cInvok.Invoke("CameraMove", CameraMove, 2.2f);
            isBreach = false;
        }
    }

    private void OnPracticeSuccess(bool isNodeUp)
    {
        // Stored for OnEndCameraMove and ShowRealmMeshEffect, which check it after the camera
        // arrives.
        this.isNodeUp = isNodeUp;

        SoundManager.Play(1520, WindowSoundSource.DouHun, true);
        PlayEffectManager.GetInstance().Open((parameter) => 
        {
            PlayEffectManager.GetInstance().ShowSucceEffect();
        }, null);

        // Without a skill gain the camera moves on. A skill gain with a node-up sets effFlag and
        // moves the camera, and one without a node-up shows the new-skill panel first.
        if (!DouHunWindowManager.GetInst().LastIsSkillUp)
        {
            CameraMove(null, ref flag);
        }
        else
        {
            if (isNodeUp)
            {
                effFlag = true;
                CameraMove(null, ref flag);
            }
            else
            {
                ShowGetNewSkillEffect();
            }
        }
    }

    private void ShowGetNewSkillEffect()
    {
        // Nothing is shown unless the last practice raised a skill.
        if(!DouHunWindowManager.GetInst().LastIsSkillUp)
        {
            return;
        }
        // The Success view type is set so ConfirmAddedSkill accepts clicks on realmCollider.
        SetCurrentViewType(DouHunWindowManager.ShowViewType.Success);
        ChangeGameObjectActivity(windowData.practiceGetNewSkill.panel, true);
        Table_SkillContent skillInfo = TableManager.GetSkillContent(DouHunWindowManager.GetInst().LastLevelUpSkillID);

        windowData.practiceGetNewSkill.skillName.text = string.Format("[3cadd2]{0}", skillInfo.name);
        windowData.practiceGetNewSkill.skillDescription.text = string.Format("[b0f5ff]{0}", skillInfo.skillDesc);
        // Naming the icon after the skill id lets OnClickSkillIcon parse it back.
        windowData.practiceGetNewSkill.skillIcon.name = DouHunWindowManager.GetInst().LastLevelUpSkillID.ToString();

        UISprite skillIcon = windowData.practiceGetNewSkill.skillIcon.transform.FindChild("Icon").GetComponent<UISprite>();
        if (skillIcon == null)
            return;
        IconManager.SetSkillIcon(ResourcesReferenceTypeEnum.DouHun, skillIcon, DouHunWindowManager.GetInst().LastLevelUpSkillID);

        // The panel confirms itself after 10 s unless ConfirmAddedSkill removes this callback
        // first.
        ZLib.Tick.AddDelayCallback(ConfirmAddSkillAction, 10f);
    }

    private void OnBreachSuccess()
    {
        // isBreach sends onEndPlayEffBack to the success view once the breach effect ends.
        isBreach = true;

        PlayEffectManager.GetInstance().Open((parameter) => 
        {
            PlayEffectManager.GetInstance().ShowSucceEffect();
        }, null);
        // The breach effect plays alongside the success effect, and the skip button stays visible
        // until it ends.
        showBreachEff();

        ShowCurrProp();
    }

    private void showBreachEff()
    {
        ShowSkipAnim(true);
        SoundManager.Play(1505, WindowSoundSource.DouHun, false);

        // The effect is model-info entry 20035; its file name is kept in effFileName for
        // unloading.
        Table_ModelInfo effInfo = TableManager.GetModelInfo(20035);
        effFileName = new StringBuilder(effInfo.strFileName);
        // tuPoTD is the load callback and also the key passed to UnLoadAssetBundle later.
        ResourceLoad.Load(effInfo.strFileName,tuPoTD, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private void tuPoTD(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // A failed load produces nothing, and the skip button stays visible until clicked.
        if (obj == null)
        {
            return;
        }

        SoundManager.Play(1505, WindowSoundSource.DouHun, true);

        effGo = UnityEngine.Object.Instantiate(obj) as UnityEngine.GameObject;
        // The prefab's DelayPlay reports the end of playback to onEndPlayEffBack, the same handler
        // the skip button calls.
        effGo.transform.GetComponent<DelayPlay>().onEndPlay = onEndPlayEffBack;
        effGo.SetActive(true);
    }

    private void onEndPlayEffBack()
    {
        // The effect can finish after the window closed; in that case nothing is touched.
        if(!DouHunWindowManager.GetInst().IsOpen)
        {
            return;
        }
        ShowSkipAnim(false);

        if (effGo != null)
        {
            effGo.SetActive(false);
        }

        // Unloads the bundle once; nulling effFileName stops Close or a second end call from
        // unloading it again.
        if (effFileName != null)
        {
            ResourceLoad.UnLoadAssetBundle(effFileName.ToString(), tuPoTD);
            effFileName = null;
        }

        // The shader mask and selection plate are set from the next node's name prefix (see
        // GetRealChongShuIndex).
        int id = GetRealChongShuIndex();
        if(windowData != null)
        {
            SetJinJieOrChongshuMask(windowData.douHun3D.chongshuShearShader, id);
        }
        
        showSelectEffect(id);

        // After a breach the success panel shows. Otherwise the breach view opens if now possible,
        // and the camera goes on to the next node.
        if (isBreach)
        {
            ShowSuccessView();
        }
        else
        {
            bool canBreach = DouHunWindowManager.GetInst().CanBreach();
            if (canBreach)
            {
                ShowBreachView(true);
            }
            // A local flag is passed so the shared field is not touched.
            bool cancelCallBack = true;
            ShowRealmMeshEffect(null, ref cancelCallBack);
        }
    }

    private void OnSetCurrRealmInfo()
    {
        // Refresh combat power.
        UpdateCombatPower();

        // Refresh douqi.
        UpdateDouQiCountView();
    }

    private void OnUpdateDouQi()
    {
        UpdateDouQiCountView();
    }

    private void OnUpdateCombat()
    {
        UpdateCombatPower();
    }

    /// <summary>
    /// Empty target for the "OnUpdateBtnState" key, which FlyEnd schedules after BtnResetStateTime
    /// and the button refresh cancels.
    /// </summary>
    private void OnUpdateBtnState(object obj, ref bool cancelCallBack)
    {
    }

    private void OnEndCameraMove()
    {
        // Camera events before the node path has loaded, or after Close, are ignored.
        if (windowData == null || !m_bNodeIsOver)
        {
            return;
        }
        isCameraMoving = false;

        // Read before currentNodeIndex is overwritten: it records whether this flight left the
        // initial view.
        bool isMoveToInitObj = currentNodeIndex == 0;

        currentNodeIndex = endNodeIndex;
        currentLevelIndex = endLevelIndex;
        // Visibility and highlighting are refreshed for the position just reached.
        SetNodeVisible();

        // Arriving at entry 0 shows the body again. On a node-up that is not a back-out, the
        // breach effect plays and any pending mesh effect is cancelled.
        if (endNodeIndex == 0)
        {
            windowData.douHun3D.body.SetActive(true);
            if (isNodeUp && !isCameraMoveBack)
            {
                m_cInvok.CancelInvoke("ShowRealmMeshEffect");
                showBreachEff();
            }
        }
        else if(isMoveToInitObj)
        {
            isMeshMoving = false;
        }

        // The practice or breach view reopens with auto practice after ordinary moves, but not
        // after a node-up or a return to the initial view.
        if (!isNodeUp && !_isBackToInitView)
        {
            if (DouHunWindowManager.GetInst().CanBreach())
            {
                ShowBreachView(true);
            }
            else
            {
                ShowPracticeView(true);
            }
        }

        // A back request made during this flight runs now that the camera is free.
        if (isCameraMoveBack)
        {
            isCameraMoveBack = false;
            CancelInitView();
        }

        if(_isBackToInitView)
        {
            _isBackToInitView = false;
        }
    }

    private void OnResetMoveCamera()
    {
        windowData.douHun3D.nodePath.ResetMoveCamera();
    }

    private void CameraMoveBack(GameObject go)
    {
        if (isCameraMoving)
        {
            return;
        }

        // Returning targets entry 0, level 0, the initial view.
        endNodeIndex = 0;
        endLevelIndex = 0;

        // The body fades in from alpha 0 to 1 during the return flight, opposite to the fade in
        // MoveToNextNode.
        bool hideShow = true;

        List<CameraPath.AlphaObj> alphaObjList = new List<CameraPath.AlphaObj>();
        if (hideShow)
        {
            CameraPath.AlphaObj ao1 = new CameraPath.AlphaObj();
            ao1.obj = windowData.douHun3D.body;
            ao1.startAlpha = 0;
            ao1.endAlpha = 1.0f;
            alphaObjList.Add(ao1);
        }

        // BackPath returns whether a move started; that result becomes isCameraMoving, cleared
        // again by OnEndCameraMove.
        isCameraMoving = windowData.douHun3D.nodePath.BackPath(endNodeIndex, endLevelIndex, currentNodeIndex, currentLevelIndex, hideShow, alphaObjList);
        
    }

    private void CameraMove(object obj, ref bool cancelCallBack)
    {
        // Besides the direct calls, the scheduler calls this under the "CameraMove" key after the
        // path has loaded.
        if (windowData == null || !m_bNodeIsOver)
        {
            return;
        }
        isMeshMoving = false;
        // levelIndex is the index of the next level. E.g. current level at index 3 of node index 2
        // gives levelIndex 4, aimed at path entry 3.
        DouHunWindowManager.NodeLevelInfo info = DouHunWindowManager.GetInst().CurrNodeLevelInfo;
        Table_SoulFightContent sc = TableManager.GetSoulfightContent(info.realmId);
        int realmIndex = sc.GetIndexByNodeId(info.nodeId);
        Table_SoulFightNode sn = sc.nodeslist[realmIndex];
        int levelIndex = sn.GetIndexByLevelId(info.nodeLevel) + 1;

        // When levelIndex equals the level count, the node's last level is done: path entries are
        // recoloured and the camera returns, or from the initial view the camera goes on to the
        // next node.
        if (levelIndex == sn.levellist.Count)
        {
            if (currentNodeIndex != 0)
            {
                bool hightLight = false;
                for (int realmNodeListIndex = 1; realmNodeListIndex < windowData.douHun3D.nodePath.cameraNodePath.Count; realmNodeListIndex++)
                {
                    List<RealmNodePath.RealmNode> realmNodeList = windowData.douHun3D.nodePath.cameraNodePath[realmNodeListIndex].realmNodeList;

                    for (int levelNodeListIndex = 0; levelNodeListIndex < realmNodeList.Count; levelNodeListIndex++)
                    {
                        // Only entry realmIndex + 1, the finished node, keeps the bright material
                        // (sharedMaterials[0]); every other entry gets [1].
                        hightLight = realmNodeListIndex == realmIndex + 1;
                        realmNodeList[levelNodeListIndex].ball.renderer.material = windowData.douHun3D.qiuMaterials.renderer.sharedMaterials[hightLight ? 0 : 1];
                        SetLineShow(realmNodeList[levelNodeListIndex], hightLight);
                    }
                }
                
                CameraMoveBack(null);
            }
            else
            {
                ShowRealmMeshEffect(null, ref flag);
            }
        }
        else
        {
            // Converts to path coordinates. A levelIndex of 0 steps back to the last level of the
            // previous entry.
            int tempNodeIndex = realmIndex + 1;
            int tempLevelIndex = levelIndex - 1;
            if (tempLevelIndex < 0)
            {
                tempNodeIndex--;
                tempLevelIndex = windowData.douHun3D.nodePath.cameraNodePath[tempNodeIndex].realmNodeList.Count - 1;
            }
            if (tempNodeIndex > 0 && tempLevelIndex >= 0)
            {
                if (currentNodeIndex >= tempNodeIndex)
                {
                    for (int i = currentNodeIndex; i <= tempNodeIndex; i++)
                    {
                        for (int j = currentLevelIndex; j <= tempLevelIndex; j++)
                        {
                            GameObject tempObj = windowData.douHun3D.nodePath.cameraNodePath[i].realmNodeList[j].node;
                            tempObj.SetActive(true);
                        }
                    }
                }
            }
            // Flies to the next level of the same node, e.g. (2, 3) → (3, 4) in path coordinates.
            MoveToNextNode(realmIndex + 1, levelIndex);
        }
        
    }

    private void MoveToNextNode(int nexNodeIndex, int nexLevelIndex)
    {
        // The end indices are set before SetNodeVisible, which reads them.
        endNodeIndex = nexNodeIndex;
        endLevelIndex = nexLevelIndex;

        // Leaving the initial view hides the body after 0.5 s, with a check that the window is
        // still open.
        if (currentNodeIndex == 0)
        {
            ZLib.Tick.AddDelayCallback(0.5f, () => {
                if (windowData != null && windowData.douHun3D != null && windowData.douHun3D.body != null)
                {
					windowData.douHun3D.body.SetActive(false);
                }
            });
        }

        SetNodeVisible();

        //与进入相对应的逻辑
        bool hideShow = false;

        // Only a flight out of the initial view fades the body, from 1 to 0.
        if (currentNodeIndex == 0)
        {
            hideShow = true;
        }

        List<CameraPath.AlphaObj> alphaObjList = new List<CameraPath.AlphaObj>();
        if (hideShow)
        {
            CameraPath.AlphaObj ao1 = new CameraPath.AlphaObj();
            ao1.obj = windowData.douHun3D.body;
            ao1.startAlpha = 1.0f;
            ao1.endAlpha = 0;
            alphaObjList.Add(ao1);
        }

        // isCameraMoving takes RunPath's result and stays true until OnEndCameraMove clears it.
        isCameraMoving = windowData.douHun3D.nodePath.RunPath(currentNodeIndex, currentLevelIndex, endNodeIndex, endLevelIndex, hideShow, alphaObjList);
    }

    private void SetNodeVisible()
    {
        if (windowData == null)
        {
            return;
        }

        // A return to entry 0 shows every entry up to the player's progress. Any other target
        // shows only the target entry.
        bool visibleBefore = endNodeIndex == 0;

        int hideRealmIndex = endNodeIndex;
        int hideLevelIndex = endLevelIndex;
        if (visibleBefore)
        {
            // Progress is converted to path coordinates: the node index plus one and the index of
            // the next level.
            DouHunWindowManager.NodeLevelInfo info = DouHunWindowManager.GetInst().CurrNodeLevelInfo;
            Table_SoulFightContent sc = TableManager.GetSoulfightContent(info.realmId);
            hideRealmIndex = sc.GetIndexByNodeId(info.nodeId);
            Table_SoulFightNode sn = sc.nodeslist[hideRealmIndex];
            hideLevelIndex = sn.GetIndexByLevelId(info.nodeLevel)+1;
            hideRealmIndex++;
        }

        for (int realmNodeListIndex = 1; realmNodeListIndex < windowData.douHun3D.nodePath.cameraNodePath.Count; realmNodeListIndex++)
        {
            List<RealmNodePath.RealmNode> realmNodeList = windowData.douHun3D.nodePath.cameraNodePath[realmNodeListIndex].realmNodeList;
            
            for (int levelNodeListIndex = 0; levelNodeListIndex < realmNodeList.Count; levelNodeListIndex++)
            {
                GameObject node = realmNodeList[levelNodeListIndex].node;
                if (node == null)
                {
                    // A missing node object stops the whole refresh, so entries after it keep
                    // their previous state.
                    return;
                }

                // Example with progress at path entry 3, level 4: going back shows entries 1-3,
                // while flying to (3, 4) shows entry 3 alone.
                bool tempBool = visibleBefore ? realmNodeListIndex <= hideRealmIndex : realmNodeListIndex == hideRealmIndex;
                node.SetActive(tempBool);

                
                if (tempBool)
                {
                    bool hightLight = true;
                    if (visibleBefore)
                    {
                        if(realmNodeListIndex == hideRealmIndex)
                        {
                            // In the frontier entry, levels below hideLevelIndex are bright and
                            // the rest dim; earlier entries stay bright.
                            hightLight = levelNodeListIndex < hideLevelIndex;
                        }
                    }else
                    {
                        hightLight = levelNodeListIndex < hideLevelIndex;
                    }
                    // Material 0 of qiuMaterials marks a reached level and material 1 one not yet
                    // reached; lines use lineMaterials with the same index rule.
                    realmNodeList[levelNodeListIndex].ball.renderer.material = windowData.douHun3D.qiuMaterials.renderer.sharedMaterials[hightLight ? 0 : 1];
                    SetLineShow(realmNodeList[levelNodeListIndex], hightLight);
                    
                }
            }
        }
    }

    private void SetLineShow(RealmNodePath.RealmNode nodeList, bool opened)
    {
        if (nodeList.gradeLine != null)
        {
            // Lines already pulled out of a loaded effect are recoloured directly. Otherwise the
            // grey connection effect is loaded, and OnLoadWindowEffectOver attaches its lines to
            // gradeLine.
            if (nodeList.line1 != null)
            {
                nodeList.line1.renderer.material = windowData.douHun3D.lineMaterials.renderer.sharedMaterials[opened ? 0 : 1];
                nodeList.line2.renderer.material = windowData.douHun3D.lineMaterials.renderer.sharedMaterials[opened ? 0 : 1];
            }
            else
            {
                DouHunWindowManager.GetInst().LoadEffect(DouHunWindowManager.GREY_CONNECTION, nodeList.gradeLine, nodeList, opened);
            }
        }
    }

    private void ShowRealmMeshEffect(object obj, ref bool cancelCallBack)
    {
        // A node-up is consumed here. If a skill was also gained (effFlag), the success view shows
        // instead of a camera move.
        if (isNodeUp)
        {
            isNodeUp = false;
            if (effFlag)
            {
                effFlag = false;
                ShowSuccessView();
                return;
            }
        } 

        isCameraMoving = true;
        DouHunWindowManager.DouHunInfo info = DouHunWindowManager.GetInst().Info;
        DouHunWindowManager.NodeLevelInfo nListInfo = info.nodeLevelInfo;
        Table_SoulFightContent sc = TableManager.GetSoulfightContent(nListInfo.realmId);
        Table_SoulFightNode sNode = sc.GetRealmNodeByNodeId(nListInfo.nodeId);
        int realmIndex = sc.GetIndexByNodeId(nListInfo.nodeId);
        int levelIndex = sNode.GetIndexByLevelId(nListInfo.nodeLevel) + 1;

        isCameraMoving = false;
        // Moves to the first level of the next node (entry realmIndex + 2) unless everything is
        // completed or the current node is last. E.g. with 5 nodes, index 3 moves to entry 5 and
        // index 4 does not move.
        if (!DouHunWindowManager.GetInst().Info.allCompleted && (realmIndex + 2) <= sc.nodeslist.Count)
        {
            levelIndex = 0;
            MoveToNextNode(realmIndex + 2, levelIndex);
        }
    }

    private void ChangeGameObjectActivity(GameObject go, bool activity)
    {
        DouHunWindowManager.GetInst().Activity(go, activity);
    }

    private void CancelInitView()
    {
        // Marks the return so OnEndCameraMove skips reopening the practice view.
        _isBackToInitView = true;
        int backRealmInitBackViewCountDown = 1;
        DelayInfo.CallBack inCall = delayShowInitView;
        // The initial view returns 1 s later while the camera flies back.
        m_cInvok.Invoke("delayShowInitView", inCall, backRealmInitBackViewCountDown);

        CameraMoveBack(null);
    }

    public void UpdatePracticeOrBreachButtonAndTips()
    {
        // Buttons show only while the camera and DouQi are still, and also during the mesh reveal
        // when breach is possible or the level is max.
        bool showBtn = (isMeshMoving == false || DouHunWindowManager.GetInst().CanBreach() || DouHunWindowManager.GetInst().IsMaxLevel()) && isCameraMoving == false && isDouQiFlying == false;
        IsShowPracticeOrBreachButtonAndTip(showBtn);
    }

    private void IsShowPracticeOrBreachButtonAndTip(bool value)
    {
        if (windowData == null)
        {
            return;
        }

        if (m_cInvok != null)
        {
            // A refresh cancels the pending OnUpdateBtnState timer set by FlyEnd.
            m_cInvok.CancelInvoke("OnUpdateBtnState");
        }

        // Every button and info panel is hidden first, and at most one set is shown again below.
        windowData.douHunPractice.breachButton.SetActive(false);
        windowData.douHunPractice.practiceButton.SetActive(false);
        windowData.realmNodePractice.panel.SetActive(false); 
        windowData.realmBreachInfo.panel.SetActive(false);
        windowData.closeBtn.transform.parent.gameObject.SetActive(false);
        windowData.returnBtn.transform.parent.gameObject.SetActive(false);

        // While hidden, the shortcut arrow is hidden too and close and back stay off, so
        // navigation waits for the animation.
        if (!value)
        {
            ShowOrHideShortCutWindow(false);
            return;
        }

        ShowOrHideShortCutWindow(true);
        windowData.closeBtn.transform.parent.gameObject.SetActive(true);
        windowData.returnBtn.transform.parent.gameObject.SetActive(true);

        // At max level the breach button and node panel show without the DouQi cost, attributes or
        // skill.
        if (DouHunWindowManager.GetInst().IsMaxLevel())
        {
            windowData.douHunPractice.breachButton.SetActive(true);
            windowData.realmNodePractice.panel.SetActive(true);
            windowData.realmNodePractice.nodeNeedDouQi.gameObject.SetActive(false);
            ChangeGameObjectActivity(windowData.realmNodePractice.addAttributeTable.gameObject, false);
            ChangeGameObjectActivity(windowData.realmNodePractice.addSkill, false);
        }
        else if (DouHunWindowManager.GetInst().CanBreach())
        {
            windowData.douHunPractice.breachButton.SetActive(true);
            windowData.realmBreachInfo.panel.SetActive(true);
        }
        else
        {
            windowData.douHunPractice.practiceButton.SetActive(true);
            windowData.realmNodePractice.panel.SetActive(true);

            // A NextNodeLevelSkillId of 0 means the next level grants attributes; any other id
            // shows the skill block.
            if (DouHunWindowManager.GetInst().NextNodeLevelSkillId == 0)
            {
                ChangeGameObjectActivity(windowData.realmNodePractice.addAttributeTable.gameObject, true);
                ChangeGameObjectActivity(windowData.realmNodePractice.addSkill, false);
            }
            else
            {
                ChangeGameObjectActivity(windowData.realmNodePractice.addAttributeTable.gameObject, false);
                ChangeGameObjectActivity(windowData.realmNodePractice.addSkill, true);
            }
            showGuide();
        }
    }

    public void ShowOrHideShortCutWindow(bool flag)
    {
        // The arrow button follows the flag. Showing also closes the shortcut window if it is
        // open.
        if (ShortCutArrowWindowManager.GetInstance().IsOpen)
        {
            ShortCutArrowWindowManager.GetInstance().ShowOrHideArrowBtn(flag);
        }
        if (ShortCutWindowManager.GetInstance().IsOpen && flag)
        {
            ShortCutWindowManager.GetInstance().Close();
        }
    }

    private void ShowInitView()
    {
        // The view type is set first, since ShowCurrProp and the auto-practice dispatch read it.
        SetCurrentViewType(DouHunWindowManager.ShowViewType.Init);
        UpdateCombatPower();
        UpdateDouQiCountView();

        ShowInitEffect();

        ChangeGameObjectActivity(windowData.initMainUi, true);
        ChangeGameObjectActivity(windowData.practiceInfoObj, false);
        ChangeGameObjectActivity(windowData.realmInfoObj, false);
        ChangeGameObjectActivity(windowData.realmNodePractice.panel, false);
        ChangeGameObjectActivity(windowData.realmBreachInfo.panel, false);
        ChangeGameObjectActivity(windowData.douHun3D.chongshuShearShader.gameObject, false);
        ChangeGameObjectActivity(windowData.douHun3D.jinjieShearShader.gameObject, true);
        windowData.closeBtn.transform.parent.gameObject.SetActive(true);
        windowData.returnBtn.transform.parent.gameObject.SetActive(true);
        // The toggle mirrors the manager's stored auto-practice state.
        windowData.autoPractice.value = DouHunWindowManager.GetInst().IsAutoPracticeOrBreach;
        ShowOrHideShortCutWindow(true);
        ShowAutpPracticeObj();

        ShowSkipAnim(false);
       
        ShowCurrProp();
        
		// On the guided path the open-practice guide opens and the button's 0.2 s lock is
		// released. Otherwise the open-douhun guide closes and auto practice is queued.
		if (NeedShowOpenPracticeGuide())
        {
			CanOpenPracticeOrBreachObj = true;
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__OPEN_PRACTICE, windowData.douHunPractice.openPracticePanelButton, __onOpenPracticeOrBreachPanel);
        }
		else 
		{
			YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__OPEN_DOUHUN);
			OnAutoPracticeOrBreach();
		}
    }

    private bool NeedShowOpenPracticeGuide()
    {
        // Only realm 10000 qualifies: node 10001 at level 0 always, and with task 9915, node 10001
        // at level 9 or node 10002 below level 9.
        if (DouHunWindowManager.GetInst().Info.nodeLevelInfo.realmId != 10000)
        {
            return false;
        }
        if (DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeId == 10001 &&
            DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeLevel == 0)
        {
            return true;
        }

        if(DiaNpcWindowManager.GetInstance().CurrentTaskId != 9915)
        {
            return false;
        }

        if (DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeId == 10001 && DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeLevel == 9)
        {
            return true;
        }

        if (DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeId == 10002 && DouHunWindowManager.GetInst().Info.nodeLevelInfo.nodeLevel < 9)
        {
            return true;
        }
        return false;
    }

    private void ShowPracticeView(bool isAuto = false)
    {
        SetCurrentViewType(DouHunWindowManager.ShowViewType.Practice);
        // Shared setup comes first and node info after it; GetRealChongShuIndex also writes the
        // node name label.
        showPracticeOrBreachView();
        SetNodeInfo();

        int id = GetRealChongShuIndex();
        SetJinJieOrChongshuMask(windowData.douHun3D.chongshuShearShader, id);
        showSelectEffect(id);

        ShowCurrProp();

        // Auto practice runs only when requested, e.g. after a camera arrival from
        // OnEndCameraMove.
        if (isAuto)
        { 
            OnAutoPracticeOrBreach();
        }
    }
    
    private void showGuide()
    {
        DouHunWindowManager.NodeLevelInfo info = DouHunWindowManager.GetInst().Info.nodeLevelInfo;
        // Guides apply only in realm 10000.
        if (info.realmId != 10000)
        {
            return;
        }
        // Under task 9915, node 10002 gets the practice guide at level 0, add-skill at 4,
        // breach-second-start at 8 and close-window at 9 if level 8 was guided.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9915)
        {
            if (info.nodeId == 10002)
            {

                if (info.nodeLevel == 0)
                {
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__PRACTICE, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
                    return;
                }
                if (info.nodeLevel == 4)
                {
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__ADD_SKILL, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
                    
                    return;
                }

                // _isActivateCloseGuide both limits this guide to once and allows the level-9
                // close guide.
                if (info.nodeLevel == 8 && !_isActivateCloseGuide)
                {
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__BREACH_SECOND_START, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
                    _isActivateCloseGuide = true;
                    return;
                }

                if (info.nodeLevel == 9 && _isActivateCloseGuide)
                {
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, windowData.closeBtn, OnClickCloseWindow);
                }
            }
            else if (info.nodeId == 10001)
            {
                if (info.nodeLevel == 9)
                {
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__PRACTICE, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
                    return;
                }
            }
        }
        // Outside the 9915 branches, only node 10001 levels 0, 4, 8 and 9 have guides; node 10002
        // at level 9 ends here.
        if (info.nodeId != 10001)
        {
            return;
        }
        if (info.nodeLevel == 0)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__PRACTICE, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
            return;
        }

        if (info.nodeLevel == 4)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__ADD_SKILL, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
            return;
        }
        //新手引导 顿悟界面
        if (info.nodeLevel == 8 && !isOpenYinDao)
        {
            // The flag is set before the guide opens, so a refresh during the guide does not open
            // it twice.
            isOpenYinDao = true;
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__BREACH, windowData.douHunPractice.practiceButton, __onPracticeOrBreach, removeGuide);
            _isActivateCloseGuide = true;
            return;
        }

        // The close-window guide needs task 9905 and an earlier level-8 breach guide.
        if (info.nodeLevel == 9 && DiaNpcWindowManager.GetInstance().CurrentTaskId == 9905 && _isActivateCloseGuide)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, windowData.closeBtn, OnClickCloseWindow);
        }
    }

    private void removeGuide()
    {
        // Every guide type this window opens during practice is closed, whichever one is showing.
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__OPEN_PRACTICE);
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__PRACTICE);
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__BREACH);
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__ADD_SKILL);
        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.DOUHUN__BREACH_SECOND_START);
    }

    private void ShowBreachView(bool auto = false)
    {
        SetCurrentViewType(DouHunWindowManager.ShowViewType.Breach);
        // showPracticeOrBreachView reads CanBreach to pick the button, so the view type is set
        // before it.
        showPracticeOrBreachView();
        SetBreachInfo();

        int id = GetRealChongShuIndex();
        SetJinJieOrChongshuMask(windowData.douHun3D.chongshuShearShader, id);
        showSelectEffect(id);

        ShowCurrProp();

        // With auto, the next practice or breach is queued 1 s later.
        if (auto)
        {
            OnAutoPracticeOrBreach();
        }
    }

    private void showPracticeOrBreachView()
    {
        if (windowData == null)
        {
            return;
        }
        // Hides result panels and the init UI and shows the practice info, then refreshes the auto
        // toggle and buttons.
        if (windowData != null)
        {
            ChangeGameObjectActivity(windowData.practiceSuccess.panel, false);
            ChangeGameObjectActivity(windowData.practiceGetNewSkill.panel, false);
            ChangeGameObjectActivity(windowData.initMainUi, false);
            ChangeGameObjectActivity(windowData.douHun3D.jinjieShearShader.gameObject, false);

            ChangeGameObjectActivity(windowData.practiceInfoObj, true);
        }

        ShowAutpPracticeObj();
        
        UpdatePracticeOrBreachButtonAndTips();
    }

    private void ShowSuccessView()
    {
        SetCurrentViewType(DouHunWindowManager.ShowViewType.Success);

        // Activity success view.
        ChangeGameObjectActivity(windowData.practiceSuccess.panel, true);

        SetPracticeSuccessInfo();

        // The countdown restarts from the manager's value each time the success panel shows.
        m_iBreachCountDown = DouHunWindowManager.GetInst().BreachCountDown;
        m_cInvok.CancelInvoke("OnBreachViewCountDown");
        // Each tick decreases the counter; the panel confirms itself on the tick that takes it
        // below zero, so a value of 3 needs four ticks.
        m_cInvok.InvokeRepeating("OnBreachViewCountDown", OnBreachViewCountDown, 0, 1);
    }

    private void ShowQueryRealmView(GameObject go)
    {
        if (windowData == null)
        {
            return;
        }

        SetCurrentViewType(DouHunWindowManager.ShowViewType.QueryRealm);
        ChangeGameObjectActivity(windowData.initMainUi, false); 
        ChangeGameObjectActivity(windowData.realmInfoObj, true); 
        ChangeGameObjectActivity(windowData.douHun3D.jinjieShearShader.gameObject, true);
        // Pages up to the current realm index look unlocked and the rest locked.
        UpdateUnlockedRealmPageNodeListBy(GetRealmIndex());

        // Static realm content is built once per Init; descriptions are refreshed on every visit.
        if (firstOpen)
        {
            SetRealmInfo();
            firstOpen = false;
        }

        updateRealmDescription();

        ShowCurrProp();
        // Centring waits 0.1 s for the page layout, and is skipped if the window closed.
        ZLib.Tick.AddDelayCallback(0.1f, () => {
            if(windowData != null)
                windowData.realmCenter.CenterOn(GetRealmIndex());
        });
    }

    private void UpdateUnlockedRealmPageNodeListBy(int currentRealmIndex)
    {
        if (windowData == null)
        {
            return;
        }
        for (int index = 0; index < windowData.realmPageNodeList.Count; index ++)
        {
            DouHunWindowData.RealmPageNodeBackgroundInfo nodeInfo = windowData.realmPageNodeList[index];
            // E.g. current realm index 2 unlocks pages 0-2 and locks page 3 onward.
            if (index <= currentRealmIndex)
            {
                ChangeGameObjectActivity(nodeInfo.lockedBackground.gameObject, false);
                ChangeGameObjectActivity(nodeInfo.unlockedBackground.gameObject, true);
            }
            else
            {
                ChangeGameObjectActivity(nodeInfo.lockedBackground.gameObject, true);
                ChangeGameObjectActivity(nodeInfo.unlockedBackground.gameObject, false);
            }
        }
    }

    private void SetCurrentViewType(DouHunWindowManager.ShowViewType showViewType)
    {
        DouHunWindowManager.GetInst().CurrShowViewType = showViewType;
    }
    private void showSelectEffect(int id)
    {
        // Exactly one plate, the one at id, stays active; an id outside the array leaves all of
        // them off.
        for (int i = 0; i < windowData.douHun3D.selectPlate.Length; i++)
        {
            GameObject go = windowData.douHun3D.selectPlate[i];
            if(i == id)
            {
                go.SetActive(true);
            }else
            {
                go.SetActive(false);
            }
		
        }
    }
    private void UpdateDouQiCountView()
    {
        if (PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        float maxDouQi = PlayerGameInfo.GetInst().Data.MaxDouQi;
        float currDouQi = PlayerGameInfo.GetInst().Data.CurrDouQi;
        if (windowData != null)
        {
            // Over max, the current value is shown in red and the fill bar is not updated.
            if (currDouQi > maxDouQi)
            {
                windowData.douHunPractice.douQiCountText.text = string.Format("{0}{1}[-]/{2}", "[ff3333]", currDouQi, maxDouQi);
            }
            else
            {
                windowData.douHunPractice.douQiCountText.text = string.Format("{0}/{1}", currDouQi, maxDouQi);
                // E.g. 300 of 1000 DouQi fills the sprite to 0.3.
                windowData.douHunPractice.douQiSprite.fillAmount = currDouQi / maxDouQi;
            }
        }
    }

    private void UpdateCombatPower()
    {
        if (windowData != null && PlayerGameInfo.GetInst().Data != null)
        {
            windowData.combatText.SetCombatPowerStr((int)PlayerGameInfo.GetInst().Data.ManZhanLi);
        }
    }

    private void OnBreachViewCountDown(object obj, ref bool cancelCallBack)
    {
        // Runs under the "OnBreachViewCountDown" key set in ShowSuccessView.
        m_iBreachCountDown--;
        if (m_iBreachCountDown < 0)
        {
            m_cInvok.CancelInvoke("OnBreachViewCountDown");
            OnClickPracticeSuccessKnow(null);
        }
    }

    private void PlayDouqiFly(int requiredDouqi)
    {
        isDouQiFlying = true;
        UpdatePracticeOrBreachButtonAndTips();
        flyedCount = 0;
        // One effect per 100 DouQi, kept between 1 and 10: 50 → 1, 350 → 3, 5000 → 10.
        flyedSumCount = requiredDouqi / 100;
        if (flyedSumCount > 10)
        {
            flyedSumCount = 10;
        }
        else if (flyedSumCount < 1)
        {
            flyedSumCount = 1;
        }

        // The index list is drawn from at random without replacement, so the effects start in
        // shuffled order.
        List<int> list = new List<int>();
        for (int z = 0; z < flyedSumCount; z++)
        {
            list.Add(z);
        }

        for (int i = 0; i < flyedSumCount; i++)
        {
            int index = 0;
            if(list.Count  > 1)
            {
                index = UnityEngine.Random.Range(0, list.Count);
            }
            int value = list[index];
            list.RemoveAt(index);
            // Launches are 0.05 s apart, and "DelayFly" plus the index gives each call its own
            // key.
            m_cInvok.Invoke("DelayFly" + value, DelayFly, i*0.05f, value);
        }
        SoundManager.Play(1544, WindowSoundSource.DouHun, true);
    }

    private void DelayFly(object obj, ref bool cancelCallBack)
    {
        if(windowData == null)
        {
            return;
        }
        // The template FlyEffect is cloned under the same parent at the start anchor.
        GameObject effStone = UnityEngine.Object.Instantiate(windowData.FlyEffect) as GameObject;
        if (effStone != null)
        {
            effStone.SetActive(true);
            effStone.transform.parent = windowData.FlyEffect.transform.parent;
            effStone.transform.position = windowData.FlyEffectStartPositionObject.transform.position;
            effStone.transform.localScale = Vector3.one;
            CurveFly cf = effStone.GetComponent<CurveFly>();
            // Each clone reports arrival to FlyEnd, which counts arrivals.
            cf.onEnd += FlyEnd;
        }
    }

    public void FlyEnd(CurveFly pf)
    {
        if(windowData == null)
        {
            return;
        }
        flyedCount++;
        // The finished effect object is destroyed after 1 s.
        UnityEngine.Object.Destroy(pf.gameObject, 1);
        // Only the last arrival ends the flight and sends the practice or breach request.
        if (flyedCount >= flyedSumCount)
        {
            isDouQiFlying = false;
            SoundManager.Play(501, WindowSoundSource.DouHun, true);
            m_cInvok.CancelInvoke("OnUpdateBtnState");
            m_cInvok.Invoke("OnUpdateBtnState", OnUpdateBtnState,DouHunWindowManager.GetInst().BtnResetStateTime);
            // The request goes out after the animation; the results return through the
            // PracticeSuccess or BreachSuccess delegates.
            DouHunWindowManager.GetInst().NetSendPracticeOrBreach();

            // When breach is possible, no next-level marker plays.
            if (DouHunWindowManager.GetInst().CanBreach())
            {
                return;
            }

            DouHunWindowManager.NodeLevelInfo info = DouHunWindowManager.GetInst().CurrNodeLevelInfo;
            Table_SoulFightContent sc = TableManager.GetSoulfightContent(info.realmId);
            int realmIndex = sc.GetIndexByNodeId(info.nodeId);
            Table_SoulFightNode sn = sc.nodeslist[realmIndex];
            int levelIndex = sn.GetIndexByLevelId(info.nodeLevel) + 1;
            // Past the node's last level, the marker wraps to level 0 of the next node.
            if (levelIndex == sn.levellist.Count)
            {
                levelIndex = 0;
                realmIndex += 1;
            }
            

            // The marker sits at path entry realmIndex + 1 and level levelIndex, in the same
            // coordinates as CameraMove.
            for (int realmNodeListIndex = 1; realmNodeListIndex < windowData.douHun3D.nodePath.cameraNodePath.Count; realmNodeListIndex++)
            {
                if(realmNodeListIndex == realmIndex+1)
                {
                    List<RealmNodePath.RealmNode> realmNodeList = windowData.douHun3D.nodePath.cameraNodePath[realmNodeListIndex].realmNodeList;
                    for (int levelNodeListIndex = 0; levelNodeListIndex < realmNodeList.Count; levelNodeListIndex++)
                    {
                        if(levelNodeListIndex == levelIndex)
                        {
                            //showEff
                            if (realmNodeList[levelNodeListIndex].niudong != null)
                            {
                                // A marker cached on the node loops again and becomes pa.
                                // Otherwise it is loaded, and OnLoadWindowEffectOver caches it.
                                pa = realmNodeList[levelNodeListIndex].niudong;
                                pa.PlayLoop();
                            }
                            else
                            {
                                GameObject node = realmNodeList[levelNodeListIndex].node;
                                DouHunWindowManager.GetInst().LoadEffect(DouHunWindowManager.NIUDONG_EFFECT, node, realmNodeList[levelNodeListIndex], false);
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }

    private void OnStopNiuDongEffect()
    {
        if (pa != null)
        {
            pa.Stop();
        }
    }

    private void OnLoadWindowEffectOver(GameObject go, RealmNodePath.RealmNode node, bool opened)
    {
        if (go != null)
        {
            if (windowData != null && windowData.douHun3D != null)
            {
                // The niudong effect has a ParticleAndAnimation and is cached on the node. Any
                // other result is taken as a grey connection effect.
                pa = go.GetComponent<ParticleAndAnimation>();
                if (pa != null)
                {
                    pa.PlayLoop();
                    node.niudong = pa;
                }
                else
                {
                    Transform effTran = go.transform;
                    // Only a two-child connection prefab is used: its children become line1 and
                    // line2.
                    if (effTran.childCount == 2)
                    {
                        // The container is offset on z before the lines are moved out.
                        effTran.localPosition = new Vector3(0, 0, 0.042f); 
                        Transform line1Tran = effTran.GetChild(0);
                        Transform line2Tran = effTran.GetChild(1);
                        line1Tran.renderer.material = windowData.douHun3D.lineMaterials.renderer.sharedMaterials[opened ? 0 : 1];
                        line2Tran.renderer.material = windowData.douHun3D.lineMaterials.renderer.sharedMaterials[opened ? 0 : 1]; ;

                        node.line1 = line1Tran.gameObject;
                        node.line2 = line2Tran.gameObject;

                        // The lines are reparented under gradeLine and the container destroyed, so
                        // later SetLineShow calls recolour them directly.
                        line1Tran.parent = node.gradeLine.transform;
                        line2Tran.parent = node.gradeLine.transform;
                        effTran.parent = null;
                        UnityEngine.Object.Destroy(go);
                    }
                }
            }
        }
    }

    private void SetRealmInfo()
    {
        // Page i shows table entry i, so realmInfo needs at least as many entries as the list.
        List<Table_SoulFightContent> sclist = TableManager.GetSoulfightContentList(0);
        for (int i = 0; i < sclist.Count; i++)
        {
            DouHunWindowData.RealmInfo ri = windowData.realmInfo[i];
            Table_SoulFightContent sc = sclist[i];

            ri.realmName.text = sc.name;
            IconManager.SetIcon(ResourcesReferenceTypeEnum.DouHun,ri.realmIcon, sc.iconId, false);
            SetSkillInfo(ri.realmSkillTable, sc);
            SetPropInfo(ri.realmAddAttributeTable, sc.props);
        }

        updateRealmDescription();
    }

    private void updateRealmDescription()
    {
        List<Table_SoulFightContent> sclist = TableManager.GetSoulfightContentList(0);
        for (int i = 0; i < sclist.Count; i++)
        {
            DouHunWindowData.RealmInfo realmInfo = windowData.realmInfo[i];
            Table_SoulFightContent fightContent = sclist[i];

            DouHunWindowManager.DouHunInfo douHunInfo = DouHunWindowManager.GetInst().Info;
            string tempStr;
            // The current realm shows its node, lower ids count as completed, and higher ids show
            // their combat power requirement.
            if (fightContent.id == douHunInfo.nodeLevelInfo.realmId)
            {
                string nodeName = fightContent.GetRealmNodeByNodeId(douHunInfo.nodeLevelInfo.nodeId).name;
                tempStr = StringUtil.GetText("[ffdc73][当前修炼到{0}]", nodeName);
            }else if(fightContent.id < douHunInfo.nodeLevelInfo.realmId)
            {
                tempStr = StringUtil.GetText("[6cd950][已修炼完成]");
            }else
            {
                tempStr = StringUtil.GetText("[ff4242]战力需求: {0}", fightContent.requiredZhanli.ToString());
            }
            realmInfo.realmDescription.text = tempStr;
        }
    }

    private void SetSkillInfo(UITable table, Table_SoulFightContent sc)
    {
        if (PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        // Old items are removed so a rebuild does not add duplicates.
        table.DestroyChildren();
        Dictionary<int, int> skillSumDic = sc.GetSkillSumInfoByOccupation(PlayerGameInfo.GetInst().Data.Occupation);

        if (skillSumDic != null && skillSumDic.Count > 0)
        {
            // The item template is a named child of the first hidden child of the window.
            table.itemTemplate = hideChildren[0].FindChild("境界展示技能模版").gameObject;
            List<int> skillSums = new List<int>(skillSumDic.Keys);
            for (int i = 0; i < skillSums.Count; i++)
            {
                int skillId = skillSums[i];
                // Each item is named after its skill id, which OnPressSkillIcon parses.
                GameObject skillObj = table.AddItemToTable(skillId.ToString(), -1);
                if (skillObj == null)
                {
                    continue;
                }
                IconManager.SetSkillIcon(ResourcesReferenceTypeEnum.DouHun, skillObj.transform.FindChild("Icon").GetComponent<UISprite>(), skillId);
                // Holding an icon shows skill tips and releasing it closes them.
                UIEventListener.Get(skillObj).onPress += OnPressSkillIcon;
            }
        }
        table.Reposition();
    }

    /// <summary>
    /// 属性信息
    /// </summary>
    /// <param name="table"></param>
    /// <param name="str"> 属性:属性值 ,填充</param>
    private void SetPropInfo(UITable table, string str, bool isNeedDestroyTabelChilren = true)
    {
        // A missing table, template or empty string leaves the table as it is.
        if (table == null || table.itemTemplate == null || string.IsNullOrEmpty(str))
        {
            return;
        }

        if (isNeedDestroyTabelChilren)
        {
            table.DestroyChildren();
        }

        // The string has id:value pairs separated by commas, e.g. "1:120,9:800" gives two rows,
        // attribute ids 1 and 9.
        String[] strArray = str.Split(new Char[]{ ',' });
        for (int i = 0; i < strArray.Length; i++)
        {
            string[] strTemp = strArray[i].Split(new Char[]{ ':' });
            GameObject item;
            // Rebuilding adds fresh items. Otherwise existing children are reused, and pairs
            // beyond the child count are dropped.
            if (isNeedDestroyTabelChilren)
            {
                item = table.AddItemToTable(i.ToString());
                item.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                if (i >= table.children.Count)
                {
                    break;
                }
                item = table.children[i].gameObject;
            }

            UILabel lable1 = null, lable2 = null;
            lable1 = item.transform.FindChild("属性/Label").GetComponent<UILabel>();
            lable2 = item.transform.FindChild("属性/数值").GetComponent<UILabel>();
            // The id must parse as a byte; it selects both the label text and the icon.
            lable1.text = GetPropertyName(byte.Parse(strTemp[0]));
            lable2.text = " + " + GetValueStr(strTemp[1]);

            UITable subTabel = item.transform.FindChild("属性").GetComponent<UITable>();
            UISprite icon = item.transform.FindChild("属性图").GetComponent<UISprite>();
            IconManager.SetPropertyIconBy(ResourcesReferenceTypeEnum.DouHun,byte.Parse(strTemp[0]), icon);
            // Each row's inner table lays out 0.05 s later, once labels and icons are set.
            ZLib.Tick.AddDelayCallback(0.05f, () => {
                if (subTabel != null && subTabel != null)
                {
                    subTabel.Reposition();
                }
            });

        }
        // The outer table lays out after the same delay, once its rows exist.
        ZLib.Tick.AddDelayCallback(0.05f, () => {
            if (table != null)
            {
                table.Reposition();
            }
        });
    }

    private string GetCurrentNeedCostDouqiText(int costDouqiCount)
    {
        if (PlayerGameInfo.GetInst().Data == null)
        {
            return String.Empty;
        }
        float currDouqi = PlayerGameInfo.GetInst().Data.CurrDouQi;
        // The cost is red only when current DouQi is below it; equal DouQi stays uncoloured.
        string color = (currDouqi >= costDouqiCount) ? String.Empty : "[ff3333]";
        string str = StringUtil.GetText("斗气消耗  {0}{1}", color, costDouqiCount.ToString());
        return str;
    }

    private void SetNodeInfo()
    {
        // At max level, fixed labels replace the node data.
        if(DouHunWindowManager.GetInst().IsMaxLevel())
        {
            windowData.realmNodePractice.nodeName.text = StringUtil.GetText("斗仙巅峰");
            windowData.realmNodePractice.nodeDifficulty.text = "[ac59ff]" + StringUtil.GetText("[已到达最高境界]");
            return;
        }
        DouHunWindowManager.DouHunInfo info = DouHunWindowManager.GetInst().Info;
        // Without a next level the panel keeps its previous text.
        DouHunWindowManager.NodeLevelInfo nextNodeInfo = DouHunWindowManager.GetInst().GetNextNodeLevelInfo(info.nodeLevelInfo.realmId, info.nodeLevelInfo.nodeId, info.nodeLevelInfo.nodeLevel);
        if (nextNodeInfo == null)
        {
            return;
        }
        Table_SoulFightNode sNode = TableManager.GetSoulfightContent(nextNodeInfo.realmId).GetRealmNodeByNodeId(nextNodeInfo.nodeId);
        Table_SoulFightNodeLevels sLevel = sNode.GetNodeLevelByLevelId(nextNodeInfo.nodeLevel);

        windowData.realmNodePractice.nodeName.text = ChangeRealmNameColor(sNode.name,nextNodeInfo.realmId);
        windowData.realmNodePractice.nodeNeedDouQi.text = GetCurrentNeedCostDouqiText(sLevel.requiredDouqi);
        // When the current level is 9, the big-node bonus applies instead of the normal node
        // bonus.
        int addSuccRate = isMaxNodeLevel(info.nodeLevelInfo.nodeLevel) ? DouHunWindowManager.GetInst().AddBigNodeSuccessRate : DouHunWindowManager.GetInst().AddNodeSuccessRate;
        // The sum is scaled by 0.01 and truncated: 4500 + 500 gives 50, the 50–59 band in
        // GetSuccRateText.
        windowData.realmNodePractice.nodeDifficulty.text = GetSuccRateText((int)((sLevel.succRate + addSuccRate) * 0.01f));
        if (DouHunWindowManager.GetInst().NextNodeLevelSkillId == 0)
        {
            SetPropInfo(windowData.realmNodePractice.addAttributeTable, nextNodeInfo.props, false);
        }
        else
        {
            Table_SkillContent info1 = TableManager.GetSkillContent(DouHunWindowManager.GetInst().NextNodeLevelSkillId);
            if(info1 == null)
            {
                return;
            }
            UILabel skillName = windowData.realmNodePractice.addSkill.transform.FindChild("nameLabel").GetComponent<UILabel>();
            UISprite icon = windowData.realmNodePractice.addSkill.transform.FindChild("icon").GetComponent<UISprite>();
            skillName.text = info1.name;

            IconManager.SetSkillIcon(ResourcesReferenceTypeEnum.DouHun,icon, info1.id);
            // If the player already owns the skill it shows as +1 level, otherwise as a new skill.
            SkillGui_ID skillVo = PlayerGameInfo.GetInst().GetSkillVO(DouHunWindowManager.GetInst().NextNodeLevelSkillId);
            if (skillVo != null)
            {
                windowData.realmNodePractice.skillAchieve.text = StringUtil.GetText("[b0f5ff]等级+1");
            }
            else
            {
                windowData.realmNodePractice.skillAchieve.text = StringUtil.GetText("[b0f5ff]获得新技能");
            }
        }
    }

    private bool isMaxNodeLevel(int nodeLevel)
    {
        //10级 10小节 
        return nodeLevel == 9;
    }

    private void SetBreachInfo()
    {
        DouHunWindowManager.DouHunInfo info = DouHunWindowManager.GetInst().Info;
        Table_SoulFightContent sc = TableManager.GetSoulfightContent(info.nodeLevelInfo.realmId);

        // The breach panel shows realm-level data: name, combat power, DouQi cost, success rate
        // and realm props.
        windowData.realmBreachInfo.realmNextName.text = StringUtil.GetText("{0}巅峰", sc.name);
        windowData.realmBreachInfo.realmNeedCombatPower.text = StringUtil.GetText("战力需求  {0}", sc.requiredZhanli.ToString());
        windowData.realmBreachInfo.realmNeedDouQi.text = GetCurrentNeedCostDouqiText(sc.requiredDouqi);
        windowData.realmBreachInfo.realmDifficulty.text = GetSuccRateText((int)((sc.succRate + DouHunWindowManager.GetInst().AddBreachSuccessRate) * 0.01f));
        SetPropInfo(windowData.realmBreachInfo.addAttributeTable, sc.props, false);
    }

    private void SetPracticeSuccessInfo()
    {
        // Props come from CurrNodeLevelInfo, while the names and icon come from
        // Info.nodeLevelInfo.
        DouHunWindowManager.NodeLevelInfo info = DouHunWindowManager.GetInst().CurrNodeLevelInfo;
        Table_SoulFightContent sc = TableManager.GetSoulfightContent(info.realmId);

        SetPropInfo(windowData.practiceSuccess.addAttributeTable, sc.props);

        DouHunWindowManager.NodeLevelInfo ni = DouHunWindowManager.GetInst().Info.nodeLevelInfo;
        Table_SoulFightContent scTemp = TableManager.GetSoulfightContent(ni.realmId);
        string cName = scTemp.name;
        string nName = scTemp.GetRealmNodeByNodeId(ni.nodeId).name;
        windowData.practiceSuccess.breachSuccessDescriptionLabel.text = StringUtil.GetText("恭喜您成功突破至{0}", nName);
        windowData.practiceSuccess.breachRealmNameLabel.text = StringUtil.GetText("突破至{0}", cName);

        IconManager.SetIcon(ResourcesReferenceTypeEnum.DouHun, windowData.practiceSuccess.breachRealmIcon, scTemp.iconId, false);
    }

    private void SetPracticeSuccessSkillInfo(int skillId)
    {
        Table_SkillContent sc = TableManager.GetSkillContent(skillId);
        if (sc != null)
        {
        }
    }

    private string GetSuccRateText(int rate)
    {
        String rStr = String.Empty;
        String color = String.Empty;
        String showStr = String.Empty;

        // Rate bands are upper-inclusive: 6, 12, 20, 29, 39, 49, 59 and 79. 80–99 is the last
        // band. 100 and above, and 0 or below, fall to the final branch.
        if (rate > 0 && rate <= 6)
        {
            color = "[ff3333]";
            showStr = StringUtil.GetText("希望渺茫");
        }
        else if (rate > 6 && rate <= 12)
        {
            color = "[ff824c]";
            showStr = StringUtil.GetText("极其困难");                        
        }
        else if (rate > 12 && rate <= 20)
        {
            color = "[ff824c]";
            showStr = StringUtil.GetText("十分困难");
        }
        else if (rate > 20 && rate <= 29)
        {
            color = "[ac59ff]";
            showStr = StringUtil.GetText("比较困难");
        }
        else if (rate > 29 && rate <= 39)
        {
            color = "[ac59ff]";
            showStr = StringUtil.GetText("困难");
        }
        else if (rate > 39 && rate <= 49)
        {
            color = "[298cac]";
            showStr = StringUtil.GetText("容易");
        }
        else if (rate > 49 && rate <= 59)
        {
            color = "[298cac]";
            showStr = StringUtil.GetText("比较容易");
        }
        else if (rate > 59 && rate <= 79)
        {
            color = "[6cd950]";
            showStr = StringUtil.GetText("十分容易");
        }
        else if (rate > 79 && rate < 100)
        {
            color = "[6cd950]";
            showStr = StringUtil.GetText("极其容易");
        }
        else
        {
            color = "[ffffff]";
            showStr = StringUtil.GetText("必成");
        }
        
        // The result is the colour tag followed by the bracketed text.
        rStr = string.Format("{0}[{1}]", color, showStr);
        return rStr;
    }

    //设置加号颜色
    private string GetValueStr(string addValue)
    {
        // Each character gets the tag: "25" becomes "[7fffb2]2[7fffb2]5".
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < addValue.Length; ++i)
        {
            sb.Append(string.Format("{0}{1}", "[7fffb2]", addValue[i]));

        }
        return sb.ToString();
    }
    private string GetPropertyName(byte type)
    {
        // Attribute ids not listed here return an empty label.
        switch(type)
        {
            case 1:
                return StringUtil.GetText("攻击");
            case 2:
                return StringUtil.GetText("防御");
            case 3:
                return StringUtil.GetText("命中专精");
            case 4:
                return StringUtil.GetText("闪避专精");
            case 5:
                return StringUtil.GetText("暴击专精");
            case 7:
                return StringUtil.GetText("暴击抗性");
            case 9:
                return StringUtil.GetText("生命上限");
            case 10:
                return StringUtil.GetText("法力上限");
            case 46:
                return StringUtil.GetText("斗气上限");
            case 20:
                return StringUtil.GetText("力量");
            case 21:
                return StringUtil.GetText("耐力");
            case 22:
                return StringUtil.GetText("敏捷");
            case 23:
                return StringUtil.GetText("智力");
        }
        return string.Empty;
        
    }

    private string ChangeRealmNameColor(string str,int realmId)
    {
        if (str == null)
        {
            str = string.Empty;
        }
        int color = ColorManager.GetDouHunRealm(realmId);
        string symbol = StringUtil.GetText("星");
        // With the symbol present, the colour goes after its first occurrence; only the text
        // before it and up to the next occurrence is kept. Without it, the whole name is coloured.
        if(str.Contains(symbol.ToString()))
        {
            string[] splitStr = str.Split(new string[]{ symbol }, StringSplitOptions.None);
            str = string.Format("{0}{1}{2}{3}" ,splitStr[0],symbol,ColorManager.GetDouHunRealmColor(color), splitStr[1]);
        }else
        {
            str = string.Format("{0}{1}" ,ColorManager.GetDouHunRealmColor(color),str);
        }
        return str;
    }

    private void ShowInitEffect()
    {
        ShowRealmInit(false);
    }

    private void ShowRealmInit(bool playAnimation = false, Action playOverCallBack = null)
    {
        // The shader callback calls playOverCallBack if one was given; CancelInitView comes in
        // this way from the back button.
        ShearShader.PlayOverCallBack callBack = new ShearShader.PlayOverCallBack((bool isClosed)=> 
        {
            if (playOverCallBack != null)
            {
                playOverCallBack();
            }
        });

        windowData.douHun3D.shearShader.ResetShader(playAnimation, callBack);

        if (playAnimation)
        {
            SoundManager.Play(1558, WindowSoundSource.DouHun, true);
        }
       
        ChangeGameObjectActivity(windowData.douHun3D.chongshuShearShader.gameObject, false);
        // The realm index wraps into 0–11 for the texture and plate choice.
        int id = GetRealmIndex()%12;

        // The mask setter is kept in a field and given to MeshRendererObject when present,
        // otherwise it runs at once.
        JingJieAction = () =>
        {
            SetJinJieOrChongshuMask(windowData.douHun3D.jinjieShearShader, id);
        };

        showSelectEffect(id);
        MeshRendererObject mro = windowData.douHun3D.jinjieShearShader.GetComponent<MeshRendererObject>();
        if (mro != null)
        {
            mro.AddCallBack(JingJieAction);
        }
        else
        {
            JingJieAction();
        }
    }

    private Action JingJieAction;

    private void PlayEnterRealmEffect(object obj, ref bool cancelCallBack)
    {
        if (windowData == null || windowData.douHun3D == null)
        {
            return;
        }
        // Set until OnEndCameraMove clears it after the camera leaves the initial view.
        isMeshMoving = true;

        int id = GetRealmIndex()%12;
        // The shear effect for this realm index plays, and its finish callback shows the chongshu
        // shader.
        windowData.douHun3D.shearShader.PlayEffect(id, OnRealmEffectPlayOver);
        SoundManager.Play(1558, WindowSoundSource.DouHun, true);
    }

    private void OnRealmEffectPlayOver(bool isClosed)
    {
        // Nothing is shown if the effect reports it was closed.
        if (!isClosed)
        {
            ChangeGameObjectActivity(windowData.douHun3D.chongshuShearShader.gameObject, true);
        }
    }

    /// <summary>
    /// 0 筑基 （1级->强者）
    /// 10小节+1大节图片换 
    /// </summary>
    /// <param name="id"></param>
    private void SetJinJieOrChongshuMask(ShearShader shader, int id)
    {
        if (shader != null)
        {
            // id indexes shearShaderTexture directly: realm indices 0–11 here, chongshu indices
            // 1–9 elsewhere.
            shader.setMaskTexture(windowData.douHun3D.shearShaderTexture[id].texture as Texture2D);
        }
    }

    private int GetRealmIndex()
    {
        // orderNum starts at 1, so subtracting 1 gives a zero-based index; an unknown realm gives
        // 0.
        int currRealmId = DouHunWindowManager.GetInst().CurrNodeLevelInfo.realmId;
        Table_SoulFightContent sc = TableManager.GetSoulfightContent(currRealmId);
        if (sc != null)
        {
            //configID  orderNum  1 - 始
            //id  orderNum 0 - 始
            return sc.orderNum - 1;
            
        }
        return 0;
    }

    private int GetRealChongShuIndex()
    {
        // Without window data, info or next level, index 9 is returned.
        if (windowData == null)
            return 9;
        DouHunWindowManager.DouHunInfo info = DouHunWindowManager.GetInst().Info;

        if (info == null)
            return 9;

        DouHunWindowManager.NodeLevelInfo nextNodeInfo = DouHunWindowManager.GetInst().GetNextNodeLevelInfo(info.nodeLevelInfo.realmId, info.nodeLevelInfo.nodeId, info.nodeLevelInfo.nodeLevel);
        if (nextNodeInfo != null)
        {
            string idxStr = string.Empty;
            Table_SoulFightNode sNode = TableManager.GetSoulfightContent(nextNodeInfo.realmId).GetRealmNodeByNodeId(nextNodeInfo.nodeId);
            if (sNode != null)
            {
                // Besides returning the index, this also writes the coloured next-node name into
                // the practice panel.
                windowData.realmNodePractice.nodeName.text = ChangeRealmNameColor(sNode.name, nextNodeInfo.realmId);
                // The first three characters of the next node's name pick the index.
                idxStr = sNode.name.Substring(0, 3);
            }

            int id1 = 0;

            // The nine listed prefixes map to 1–9 in order; any other prefix gives 9.
            switch (idxStr)
            {
                case "Nhấ":
                    id1 = 1;
                    break;
                case "Nhị":
                    id1 = 2;
                    break;
                case "Tam":
                    id1 = 3;
                    break;
                case "Tứ ":
                    id1 = 4;
                    break;
                case "Ngũ":
                    id1 = 5;
                    break;
                case "Lục":
                    id1 = 6;
                    break;
                case "Thấ":
                    id1 = 7;
                    break;
                case "Bát":
                    id1 = 8;
                    break;
                case "Cửu":
                    id1 = 9;
                    break;
                default:
                    id1 = 9;
                    break;
            }
            return id1;
        }
        return 9;
    }

    private void CameraMoveToNode()
    {
    }

    private void ShowAutpPracticeObj()
    {
        if (windowData == null)
        {
            return;
        }
        // The auto toggle shows when the manager allows auto practice; otherwise the tip shows.
        if (DouHunWindowManager.GetInst().CanAutoPractice())
        {
            windowData.autoPractice.gameObject.SetActive(true);
            windowData.tipInfo.SetActive(false);
        }
        else
        {
            windowData.autoPractice.gameObject.SetActive(false);
            windowData.tipInfo.SetActive(true);
        }
    }

    private void OnAutoPracticeOrBreach()
    {
        // The auto step runs 1 s later through the tick scheduler.
        ZLib.Tick.AddDelayCallback(OnStartAutoPracticeOrBreach, 1f);
    }

    private void OnStartAutoPracticeOrBreach()
    {
        // This callback is removed from the tick scheduler before it acts.
        ZLib.Tick.RemoveCallback(OnStartAutoPracticeOrBreach);
        
        // The next step depends on the view: open the panel from Init, practice from Practice or
        // Breach, go to Init from QueryRealm, and leave Success.
        if (DouHunWindowManager.GetInst().CanAutoPracticeOrBreach())
        {
            DouHunWindowManager.ShowViewType showType = DouHunWindowManager.GetInst().CurrShowViewType;
            switch (showType)
            {
                case DouHunWindowManager.ShowViewType.Init:
                    __onOpenPracticeOrBreachPanel(null);
                    break;
                case DouHunWindowManager.ShowViewType.Practice:
                case DouHunWindowManager.ShowViewType.Breach:
                    __onPracticeOrBreach(null);
                    break;
                case DouHunWindowManager.ShowViewType.QueryRealm:
                    ShowInitView();
                    break;
                case DouHunWindowManager.ShowViewType.Success:
                    {
                        if (DouHunWindowManager.GetInst().CanBreach())
                        {
                            ShowBreachView();
                        }
                        else
                        {
                            ShowPracticeView();
                        }
                    }
                    break;
                // Any other view type goes straight to a practice or breach attempt.
                default:
                    __onPracticeOrBreach(null);
                    break;
            }
        }
    }

    private void ShowSkipAnim(bool show)
    {
        if(windowData != null)
            windowData.skipAnim.SetActive(show);
    }

    private void OnRefreshProp()
    {
        ShowCurrProp();
    }

    private void ShowCurrProp()
    {
        if(windowData != null)
        {
            // The prop list shows only in the Practice view; ShowInitView, ShowBreachView and
            // others hide it.
            if(DouHunWindowManager.GetInst().CurrShowViewType != DouHunWindowManager.ShowViewType.Practice)
            {
                windowData.propObj.SetActive(false);
            }else
            {
                windowData.propObj.SetActive(true);
                int count = windowData.douhunPropList.Count;
                for (int i = 0; i < count; i++)
                {
                    DouHunWindowData.DouHunProp prop = windowData.douhunPropList[i];
                    // Props without manager info show "0".
                    DouHunWindowManager.DouHunPropInfo info = DouHunWindowManager.GetInst().GetPropInfo(prop.key);
                    if(info != null)
                    {
                        prop.propValue.text = info.propValue.ToString();
                    }
                    else
                    {
                        prop.propValue.text = "0";
                    }
                }
            }
        }
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
        // Nulling windowData stops delayed callbacks that check it from touching the closed
        // window.
        windowData = null;
        m_bNodeIsOver = false;
        if (effFileName != null)
        {
            // A breach effect still loaded at close is unloaded; effFileName is left set.
            ResourceLoad.UnLoadAssetBundle(effFileName.ToString(), tuPoTD);
        }
    }

    public override void Clean()
    {
        windowData = null;
        // Cancels the fixed-key delayed calls before the base cleanup.
        m_cInvok.CancelInvoke("CameraMove");
        m_cInvok.CancelInvoke("OnBreachViewCountDown");
        m_cInvok.CancelInvoke("PlayEnterRealmEffect");
        m_cInvok.CancelInvoke("ShowRealmMeshEffect");
        m_cInvok.CancelInvoke("delayShowInitView");
        m_cInvok.CancelInvoke("OnUpdateBtnState");

        base.Clean();
    }

    void delayShowInitView(object obj, ref bool cancelCallBack)
    {
        // The key is cleared before the initial view is rebuilt.
        m_cInvok.CancelInvoke("delayShowInitView");
        ShowInitView();

    }
}
