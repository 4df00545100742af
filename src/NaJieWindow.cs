/*
 * Drives the NaJie screen: a star-funded lottery that highlights reward slots in turn until it
 * reaches the slot index held by NaJieWindowManager, a 3D character whose animation clips chain
 * the lottery phases, a timed-reward strip, and an achievement list that sends the player to other
 * features. Init stores the NaJieWindowData and calls InitUI, which checks manager and player
 * flags to pick either the scripted first-open intro or the normal layout. A lottery click sends
 * RequestLottery. StartScrollLotteryUI then spins through the slots, and ReadyRequestGetReward
 * sends RequestGetReward and starts the reward clip. VTick polls the character's Animation so that
 * each finished clip starts the next step, until InitLotteryUI redraws the slots. The manager's
 * effInfo dictionary is shared state that records which model and effect ids have been requested,
 * so each id is loaded once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ZLib;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// Among the fields, btn flips on every star-button click. lottery_refresh_delta_t is the highlight
/// delay of a spin: it starts at 0.5 s, falls no lower than the quick constant 0.04, and once
/// rising goes no higher than the slow constant 0.16. isListenAnimation tells VTick to watch the
/// character's clip. Coroutines are started through windowData.StartCoroutine, so they belong to
/// that component rather than to this class.
/// </summary>
public class NaJieWindow : UIWindow {
    // 是否点击“显示 未显示”按钮
    private bool btn = true;
    // 转动的时间差
    private float lottery_refresh_delta_t = 0.5f;
    // 转动慢 的时间间隔
    const float lottery_refresh_slow_t = 0.16f;
    // 转动快 的时间间隔
    const float lottery_refresh_quick_t = 0.04f;
    /// <summary>
    /// Names the clip VTick is waiting on. Every startPlayAnim call that gets past its first null
    /// check sets it, and VTick puts it back to DEFAULT whenever it sees a clip end.
    /// </summary>
    private NAJIE_MODEL_ANIMATION_TYPE animation_type = NAJIE_MODEL_ANIMATION_TYPE.DEFAULT;
    // 界面数据
    public NaJieWindowData windowData;
    // 动画监听是否开启
    private bool isListenAnimation;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public override void Init(Window data) {
        // The explicit cast throws InvalidCastException if data is some other Window type.
        // windowData must be set before InitUI, because InitUI reads it at once.
        windowData = (NaJieWindowData)data;
        InitUI();
        base.Init();
    }

    /// <summary>
    /// Runs again from the intro coroutine and from VTick after the walk-then-magic clip.
    /// LoadEffects skips ids already in effInfo, so repeat calls do not create the effects again.
    /// najieYinDaoIsOpen is checked before NajieIsOpen. When both are false, only the shared steps
    /// at the top and bottom run.
    /// </summary>
    public void InitUI() {
        //刷新特效
        LoadEffects((int)NAJIE_EFFECT_ITEM.REFRESH_CIRCLE, OnLoadEffOver, windowData.refreshEffParObj);
        //摇奖结果动画
        LoadEffects((int)NAJIE_EFFECT_ITEM.SHOW_FINAL_REWARD, OnLoadEffOver, windowData.showAwardBigEffParObj);
        //初始化NetMessage并且初始化成就信息（为了任务进度刷新）
        NaJieWindowManager.GetInstance().RequestFirstOpenData();
        //关闭动画
        windowData.refreshEffParObj.SetActive(false);

        // First-open path. The flag is cleared at once, so the later InitUI call from the intro
        // coroutine does not enter this branch again. Every HUD part is hidden, and both the
        // character and the ring model are loaded; the character's load callback runs the scripted
        // intro.
        if (NaJieWindowManager.GetInstance().najieYinDaoIsOpen)//首次进入纳戒
        {
            // The effect is requested here, before the intro needs it, so it is usually attached
            // under douQiEffParObj by the time playerChongDouqiEffect shows that object.
            LoadEffects((int)NAJIE_EFFECT_ITEM.CHONG_DOUQI, OnLoadEffOver, windowData.douQiEffParObj);//提前播放冲斗气特效
            NaJieWindowManager.GetInstance().najieYinDaoIsOpen = false;
            windowData.countTimeGetAwardObj.SetActive(false);
            windowData.chongDouQiObj.SetActive(false);
            windowData.chongDouQiBtnObj.SetActive(false);
            windowData.countDownRewardDialogObj.SetActive(false);
            // Hides the star counter label together with everything else under its grandparent.
            // The intro coroutine shows the same grandparent again.
            windowData.remainLotteryNum.transform.parent.parent.gameObject.SetActive(false);
            windowData.getStarBtn.SetActive(false);
            // Every child of Offset is hidden here. The intro coroutine later turns back on only
            // ItemList and Background, which it finds by name.
            Transform background = windowData.naJieRoleModeParentObj.transform.FindChild("Offset");

            for (int i = 0; i < background.childCount; i++) {
                background.GetChild(i).gameObject.SetActive(false);
            }
            windowData.lotteryObj.SetActive(true);
            InitializeZiYan3DModel();

            InitializeNajieModel();
            SoundManager.Play(1528, WindowSoundSource.NaJie, true);
        }
        else if (PlayerGameInfo.GetInst().NajieIsOpen) {//已经开启纳戒
            // Normal path. The handler on the chong dou qi button is removed, and the countdown
            // cover is moved to y 0 while keeping its x and z. The character is loaded centred
            // (isLeft false) unless a model is already set, then the slots and the achievement
            // list are drawn.
            windowData.chongDouQiObj.SetActive(false);
            UIEventListener.Get(windowData.chongDouQiBtnObj).onClick = null;
            Transform countDownCoverObj = windowData.countTimeGetAwardObj.transform.FindChild("压屏");
            countDownCoverObj.localPosition = new Vector3(countDownCoverObj.localPosition.x, 0, countDownCoverObj.localPosition.z);
            windowData.lotteryObj.SetActive(true);
            // Init3DModel returns at once when model3dObj is already set. This happens when the
            // intro has placed the character, so the intro's second InitUI call does not load a
            // second copy.
            Init3DModel(false);
            windowData.countTimeGetAwardObj.SetActive(false);
            windowData.achievementScrollBarObj.SetActive(true);
            InitLotteryUI(true);
            InitScrollBarUI();
            SoundManager.Play(1553, WindowSoundSource.NaJie, true);
        }

        //刷新界面
        windowData.refreshEffParObj.SetActive(false);
        // Wired on every path. Assigning onClick replaces any earlier handler rather than adding
        // one, so repeat InitUI calls leave exactly this handler.
        UIEventListener.Get(windowData.getStarBtn.gameObject).onClick = OnClickGetSatrBtn;
    }

    //播放入场效果
    private void InitializeZiYan3DModel() {
        windowData.model3dObj = windowData.maskSpt.gameObject;
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(6037);
        NaJieWindowManager.GetInstance().effInfo.Add(6037, modelInfo.strFileName);
        ResourceLoad.Load(modelInfo.strFileName, OnLoadZiYanModelOver);
    }

    /// <summary>
    /// An empty load result leaves model3dObj on the mask placeholder. A null parent does the same
    /// and also skips the intro.
    /// </summary>
    private void OnLoadZiYanModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) {
        if (obj == null) {
            return;
        }
        // Places the character on the left at (-320, -254, -200), scale 260, turned to 90 degrees,
        // then starts the timed intro on windowData.
        if (windowData.naJieRoleModeParentObj != null) {
            GameObject model3d = UnityEngine.Object.Instantiate(obj) as GameObject;
            model3d.name = "3dModel";
            NGUITools.SetChildLayer(model3d.transform, windowData.naJieRoleModeParentObj.layer);
            model3d.transform.parent = windowData.naJieRoleModeParentObj.transform;
            model3d.transform.localScale = new Vector3(260, 260, 260);
            model3d.transform.localPosition = new Vector3(-320, -254, -200);
            model3d.transform.localRotation = Quaternion.Euler(0, 90, 0);
            model3d.SetActive(true);
            windowData.model3dObj = model3d;
            windowData.StartCoroutine(OnLoadZiYanModelOverLater());
        }
    }

    /// <summary>
    /// Times are counted from the start. At 0 s the character stands. At 0.5 s it plays the magic
    /// clip. At 2.5 s it stands again and the chong dou qi effect shows. At 5.5 s the turn is
    /// scheduled; it begins at 6.5 s, and the ring model is hidden then too. At 9.5 s the lottery
    /// HUD appears and InitUI runs again. At 11.5 s the guide bubble shows and the lock-screen
    /// cover is hooked. Only the turn listens for its end, so VTick drives turn, then walk, then
    /// magic, then stand.
    /// </summary>
    private IEnumerator OnLoadZiYanModelOverLater() {

        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.STAND, false);
        // startPlayAnim turns the model to -180 for stand and magic. Each call in the intro is
        // therefore followed by a reset to 90 degrees, which keeps the character side-on until the
        // turn.
        windowData.model3dObj.transform.localRotation = Quaternion.Euler(0, 90, 0);

        yield return new WaitForSeconds(0.5f);

        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE, false);
        windowData.model3dObj.transform.localRotation = Quaternion.Euler(0, 90, 0);

        yield return new WaitForSeconds(2.0f);

        //播放纳戒摇奖器的开启特效
        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.STAND, false);
        windowData.model3dObj.transform.localRotation = Quaternion.Euler(0, 90, 0);

        //冲斗气特效
        playerChongDouqiEffect();

        yield return new WaitForSeconds(3.0f);
        // Started as its own coroutine, so the turn begins 1 s later while this one keeps counting
        // its own waits alongside it.
        windowData.StartCoroutine(StartPlayRefreshCircleAction());

        yield return new WaitForSeconds(1.0f);
        // najie3dObj is the ring model from OnLoadNajieModelOver. If that load has not finished,
        // it is still the mask sprite's object, and that object is what gets hidden.
        windowData.najie3dObj.SetActive(false);
        yield return new WaitForSeconds(3.0f);

        windowData.lotteryBtnObj.gameObject.SetActive(true);
        windowData.naJieRoleModeParentObj.transform.FindChild("Offset").FindChild("ItemList").gameObject.SetActive(true);
        windowData.remainLotteryNum.transform.parent.parent.gameObject.SetActive(true);
        windowData.getStarBtn.SetActive(true);
        windowData.naJieRoleModeParentObj.transform.FindChild("Offset").FindChild("Background").gameObject.SetActive(true);
        windowData.achievementListPanel.SetActive(true);
        // The first-open flag is already false at this point, so this call takes the normal branch
        // or none. Its Init3DModel returns early because model3dObj holds the intro character.
        InitUI();
        // OnOpenLockSceneWindow is registered as the open callback, so the lock-scene object's z
        // is zeroed once the lock screen is up.
        LockSceneWindowManager.GetInstance().OpenLockScreen(0.5f, null, null, 100, false);
        LockSceneWindowManager.GetInstance().SetOpenCallBack(OnOpenLockSceneWindow, null);

        yield return new WaitForSeconds(2.0f);

        // The bubble's panel depth is raised to 100 after the lock screen has opened.
        windowData.yindaoBupple.SetActive(true);
        windowData.yindaoBupple.GetComponent<UIPanel>().depth = 100;

        // The cover is looked up by path on the lock screen's window data. Clicking it ends the
        // guide through OnClickCloseCover.
        GameObject coverObj = LockSceneWindowManager.GetInstance().GetWindowData().transform.FindChild("Anchor/Offset/压屏").gameObject;
        UIEventListener.Get(coverObj).onClick = OnClickCloseCover;

    }

    /// <summary>
    /// Keeps the lock-scene object's x and y and sets only its local z to 0.
    /// </summary>
    private void OnOpenLockSceneWindow(object parm) {
        Vector3 localPos = LockSceneWindowManager.GetInstance().GetWindowData().lockSceneObject.transform.localPosition;
        LockSceneWindowManager.GetInstance().GetWindowData().lockSceneObject.transform.localPosition = new Vector3(localPos.x, localPos.y, 0);
    }

    /// <summary>
    /// Ends the first-open guide. It closes the lock screen if it is still open, hides the bubble,
    /// flips the star button's children as a normal click would, plays the button's tween forward
    /// and closes the guide window.
    /// </summary>
    private void OnClickCloseCover(GameObject obj) {

        if (LockSceneWindowManager.GetInstance().IsOpen) {
            LockSceneWindowManager.GetInstance().Close();
        }
        windowData.yindaoBupple.SetActive(false);
        OnClickGetSatrBtn(windowData.getStarBtn);
        windowData.getStarBtn.GetComponent<UIPlayTween>().Play(true);
        YinDaoWindowManager.GetInstance().Close();
    }


    /// <summary>
    /// Shows chongDouQiObj with the effect parent at local z -500. StartOpenDouQiEffect hides
    /// chongDouQiObj again 5 s later; the effect parent itself is left active.
    /// </summary>
    private void playerChongDouqiEffect() {
        GameObject douqiEffect = windowData.douQiEffParObj.gameObject;
        douqiEffect.transform.localPosition = new Vector3(0, 0, -500);
        windowData.chongDouQiObj.SetActive(true);
        douqiEffect.SetActive(true);
        windowData.StartCoroutine(StartOpenDouQiEffect());
    }

    /// <summary>
    /// Ring model load for the intro. Unlike the character load, this one checks for a missing
    /// table row. najie3dObj keeps the mask placeholder until the callback replaces it.
    /// </summary>
    private void InitializeNajieModel() {
        windowData.najie3dObj = windowData.maskSpt.gameObject;
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(8006);
        if (modelInfo != null) {
            NaJieWindowManager.GetInstance().effInfo.Add(8006, modelInfo.strFileName);
            ResourceLoad.Load(modelInfo.strFileName, OnLoadNajieModelOver);
        }
    }

    /// <summary>
    /// An empty load result leaves najie3dObj on the placeholder.
    /// </summary>
    private void OnLoadNajieModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) {
        if (obj == null) {
            return;
        }
        GameObject najie3DModel = UnityEngine.Object.Instantiate(obj) as GameObject;
        najie3DModel.name = "NaJie3dModel";
        NGUITools.SetChildLayer(najie3DModel.transform, windowData.naJieRoleModeParentObj.layer);
        najie3DModel.transform.parent = windowData.naJieRoleModeParentObj.transform;
        najie3DModel.transform.localScale = new Vector3(50, 50, 50);
        najie3DModel.transform.localPosition = new Vector3(-320, -254, -200);
        najie3DModel.transform.localRotation = Quaternion.Euler(0, -180, 0);
        najie3DModel.SetActive(true);
        // The last position assignment wins, so the ring ends at (0, -204, -200) with scale 50,
        // facing -180.
        najie3DModel.transform.localPosition = new Vector3(0, -204, -200);
        windowData.najie3dObj = najie3DModel;
    }
    /// <summary>
    /// After 1 s, hides the countdown strip and starts the turn with listening on. From there VTick
    /// chains the walk and the magic clip.
    /// </summary>
    private IEnumerator StartPlayRefreshCircleAction() {
        yield return new WaitForSeconds(1.0f);
        windowData.countTimeGetAwardObj.SetActive(false);
        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.TURN_ROUND, true);

        yield return null;
    }


    /// <summary>
    /// 加载半身像
    /// </summary>
    private void Init3DModel(bool isLeft) {
        // Returns when a model or its placeholder is already set, so only the first call for a
        // window loads a character. The placeholder is the mask sprite's object.
        if (windowData == null || windowData.model3dObj != null) {
            return;
        }
        windowData.model3dObj = windowData.maskSpt.gameObject;
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(6037);
        NaJieWindowManager.GetInstance().effInfo.Add(6037, modelInfo.strFileName);
        // isLeft is the extra argument of the load. OnOnLoadOver reads it back as parameter to
        // choose between the left and centred placements.
        ResourceLoad.Load(modelInfo.strFileName, OnLoadOver, null, isLeft);
    }

    /// <summary>
    /// A null parent or an empty result leaves model3dObj on the placeholder and plays no clip.
    /// </summary>
    private void OnLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) {
        if (windowData.naJieRoleModeParentObj == null) {
            return;
        }
        if (obj == null) {
            return;
        }
        // The parameter must be a boxed bool. This unboxing cast throws if the load carried
        // anything else.
        bool isLeft = (bool)parameter;
        GameObject model3d = UnityEngine.Object.Instantiate(obj) as GameObject;
        model3d.name = "3dModel";
        NGUITools.SetChildLayer(model3d.transform, windowData.naJieRoleModeParentObj.layer);
        model3d.transform.parent = windowData.naJieRoleModeParentObj.transform;

        // The left placement matches the intro. The centred placement matches the target that
        // StartRunPlayGiveReward tweens the character to, so both routes end with the character in
        // the same spot and size.
        if (isLeft) {
            model3d.transform.localScale = new Vector3(260, 260, 260);
            model3d.transform.localPosition = new Vector3(-320, -254, -200);
        }
        else {
            model3d.transform.localScale = new Vector3(210, 210, 210);
            model3d.transform.localPosition = new Vector3(0, -204, -200);
        }
        model3d.transform.localRotation = Quaternion.Euler(0, -180, 0);
        model3d.SetActive(true);
        windowData.model3dObj = model3d;
        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.STAND, false);
    }

    /// <summary>
    /// 加载特效
    /// </summary>
    private void LoadEffects(int effId, AssetNode.OnLoadOver LoadEffOver = null, object parameter = null) {
        // effInfo acts as a requested-once registry. An id is recorded before its load starts, so
        // a later call for the same id does nothing and its callback never runs, even while the
        // first load is still pending. parameter becomes the parent passed to the callback.
        if (!NaJieWindowManager.GetInstance().effInfo.ContainsKey(effId)) {
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(effId);
            NaJieWindowManager.GetInstance().effInfo.Add(effId, modelInfo.strFileName);
            ResourceLoad.Load(modelInfo.strFileName, LoadEffOver, null, parameter);
        }
    }

    /// <summary>
    /// Loads that return nothing, or that were started without a parent, are dropped.
    /// </summary>
    private void OnLoadEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) {
        if (obj == null) {
            return;
        }
        if (parameter == null) {
            return;
        }
        // The effect is attached under the parent given to LoadEffects, at local origin and unit
        // scale.
        GameObject objInstance = UnityEngine.Object.Instantiate(obj) as GameObject;
        GameObject parentObj = (GameObject)parameter;
        EngineExpand.SetParent(objInstance, parentObj);
        objInstance.transform.localPosition = Vector3.zero;
        objInstance.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 刷新限时奖励
    /// </summary>
    public void RefreshCountDownRewardUI() {
        // The strip is shown only while stageIsNotOver holds. Otherwise it is hidden and nothing
        // below runs.
        if (PlayerGameInfo.GetInst().AchevementInfo.stageIsNotOver) {
            windowData.countTimeGetAwardObj.SetActive(true);
        }
        else {
            windowData.countTimeGetAwardObj.SetActive(false);
            return;
        }
        GameObject itemModel = null;
        NaJieRewardItemData itemData = null;
        List<GameObject> recycleObjs = new List<GameObject>();
        // Old reward icons are copied to a list first, because detaching them while looping would
        // shift GetChild indices.
        for (int i = 0; i < windowData.timeRewardListParentObj.transform.childCount; i++) {
            recycleObjs.Add(windowData.timeRewardListParentObj.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < recycleObjs.Count; i++) {
            GameObject var = recycleObjs[i];
            // Each icon is detached before Destroy. Destroy takes effect only at the end of the
            // frame, and the UITable reposition below would otherwise still see the old icons.
            var.transform.parent = null;
            UnityEngine.Object.Destroy(var);
        }
        List<RewardInfo> rewardList = PlayerGameInfo.GetInst().AchevementInfo.timeRewardList;
        // Creates one template copy per entry in timeRewardList, in list order.
        for (int i = 0; i < rewardList.Count; i++) {
            RewardInfo reward = rewardList[i];
            itemModel = UnityEngine.Object.Instantiate(windowData.lotteryTemplateObj) as GameObject;
            itemModel.transform.parent = windowData.timeRewardListParentObj.transform;
            itemModel.transform.localPosition = Vector3.zero;
            itemModel.transform.localScale = Vector3.one;
            itemData = itemModel.GetComponent<NaJieRewardItemData>();
            Table_ItemContent item = TableManager.GetItemContent((int)reward.itemId);
            IconManager.SetIcon(ResourcesReferenceTypeEnum.NaJie, itemData.iconSpt, item.icon_id);
            int qualityIconId = item.GetEquipQualityIconId(false);
            // A quality icon id of 0 or less means the item has no quality frame, so the frame is
            // hidden.
            if (qualityIconId <= 0) {
                itemData.qualitySpt.gameObject.SetActive(false);
            }
            else {
                itemData.qualitySpt.gameObject.SetActive(true);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.NaJie, itemData.qualitySpt, qualityIconId);
            }
            // Fixed depths 13, 14 and 15 stack the background, icon and quality frame in that
            // order.
            itemData.backgroundSpt.depth = 13;
            itemData.iconSpt.depth = 14;
            itemData.qualitySpt.depth = 15;
        }

        // repositionNow asks UITable to lay out the new icons on its next update rather than
        // immediately.
        windowData.timeRewardListParentObj.GetComponent<UITable>().repositionNow = true;
        // The claim dialog and its button handler follow isCanAcceptGift here. The time check
        // further down can still switch them on.
        if (PlayerGameInfo.GetInst().AchevementInfo.isCanAcceptGift) {
            windowData.countDownRewardDialogObj.SetActive(true);
            UIEventListener.Get(windowData.timeRewardBtnObj).onClick = OnClickGetCountDownReward;
        }
        else {
            windowData.countDownRewardDialogObj.SetActive(false);
            UIEventListener.Get(windowData.timeRewardBtnObj).onClick = null;
        }

        InitCountDownRewardProgressPoinit();
        // Remaining time in ms is the stored remainder minus the time that has passed since
        // currentHistorMs. Example: remainTimeMs 60000 with 70000 ms passed gives -10000.
        long haveTime = PlayerGameInfo.GetInst().AchevementInfo.remainTimeMs - (TTools.GetGameSystemTime() - PlayerGameInfo.GetInst().AchevementInfo.currentHistorMs);
        // When no progress cell is filled and time has run out, the claim dialog is opened and
        // wired even if isCanAcceptGift was false.
        if (PlayerGameInfo.GetInst().AchevementInfo.cellNum == 0 && haveTime < 0) {
            windowData.countDownRewardDialogObj.SetActive(true);
            UIEventListener.Get(windowData.timeRewardBtnObj).onClick = OnClickGetCountDownReward;
        }
    }

    /// <summary>
    /// Flips between the star button's two named children. While btn is true, a call hides the
    /// first child and shows the second, then sets btn to false; the next call reverses this.
    /// OnClickCloseCover calls it too, and with btn still at its starting true that call shows the
    /// second child.
    /// </summary>
    private void OnClickGetSatrBtn(GameObject obj) {
        if (windowData == null) {
            return;
        }
        windowData.getStarBtn.transform.FindChild("展开显示").gameObject.SetActive(!btn);
        windowData.getStarBtn.transform.FindChild("未展开展开显示").gameObject.SetActive(btn);
        btn = !btn;
    }

    /// <summary>
    /// 显示限时奖励的进度提示
    /// </summary>
    private void InitCountDownRewardProgressPoinit() {
        // The first cellNum markers show Foreground, the rest Background. With cellNum 2 and five
        // markers, markers 0–1 are filled. children lists the markers (and fills mChildren) even
        // before the table's first layout, as at the first open.
        int count = windowData.timeRewardProgressObj.children.Count;
        for (int i = 0; i < count; i++) {
            windowData.timeRewardProgressObj.mChildren[i].gameObject.SetActive(true);
            if (i < PlayerGameInfo.GetInst().AchevementInfo.cellNum) {
                windowData.timeRewardProgressObj.mChildren[i].FindChild("Background").gameObject.SetActive(false);
                windowData.timeRewardProgressObj.mChildren[i].FindChild("Foreground").gameObject.SetActive(true);
            }
            else {
                windowData.timeRewardProgressObj.mChildren[i].FindChild("Background").gameObject.SetActive(true);
                windowData.timeRewardProgressObj.mChildren[i].FindChild("Foreground").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// While listening, polls the character's bodyctrl Animation on every tick. When the clip stops
    /// playing, the branch for animation_type runs once, then the type is reset to DEFAULT and
    /// listening stops.
    /// </summary>
    public override void VTick(float deltaTime) {
        base.VTick(deltaTime);
        // Does nothing unless a listened clip is pending, so clips started without listening never
        // reach the switch below.
        if (isListenAnimation) {
            Animation curAnimation = windowData.model3dObj.transform.FindChild("bodyctrl").GetComponent<Animation>();
            if (!curAnimation.isPlaying) {
                switch (animation_type) {
                    // The reward clip has finished. The mask goes to depth 6, the big winning icon
                    // is revealed, and both the icon and the mask now take the click that collects
                    // the prize.
                    case NAJIE_MODEL_ANIMATION_TYPE.GIVE_REWARD:
                        SetMaskPanelDepth(6);
                        windowData.StartCoroutine(ShowFinallyLotteryReward());
                        isListenAnimation = false;
                        UIEventListener.Get(windowData.winningObj).onClick = OnClickFinalReward;
                        UIEventListener.Get(windowData.maskSpt.gameObject).onClick = OnClickFinalReward;
                        break;
                    // The turn has finished. The walk loops while StartRunPlayGiveReward moves the
                    // character to the centre. That coroutine starts the listened magic clip 0.75
                    // s later, after this tick has already cleared the flag, so the new listen
                    // survives.
                    case NAJIE_MODEL_ANIMATION_TYPE.TURN_ROUND:
                        isListenAnimation = false;
                        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.RUN, false);
                        windowData.StartCoroutine(StartRunPlayGiveReward());
                        break;
                    // The magic clip after the walk has finished. The character goes back to stand
                    // and InitUI redraws the layout.
                    case NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE:
                        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.STAND, false);
                        InitUI();
                        break;
                    // The magic clip after a prize collect has finished. The character only goes
                    // back to stand, because RefreshCircle redraws the slots itself.
                    case NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE_TO_TURN_STAND:
                        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.STAND, false);
                        break;
                    default:
                        break;
                }
                // The reset runs after the branch. A startPlayAnim call made inside a branch
                // therefore loses its type, so any step that must be watched next is started later
                // from a coroutine.
                animation_type = NAJIE_MODEL_ANIMATION_TYPE.DEFAULT;
                isListenAnimation = false;
            }
        }
    }

    /// <summary>
    /// For 0.5 s only the child named najie_zhongjiang_da is shown.
    /// </summary>
    private IEnumerator ShowFinallyLotteryReward() {
        windowData.winningObj.SetActive(true);
        for (int i = 0; i < windowData.winningObj.transform.childCount; i++) {
            if (windowData.winningObj.transform.GetChild(i).name.Equals("najie_zhongjiang_da")) {
                windowData.winningObj.transform.GetChild(i).gameObject.SetActive(true);
            }
            else {
                windowData.winningObj.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.5f);
        // After the wait, every child is enabled and the whole object grows from scale 0.01 to 1
        // over 0.3 s.
        windowData.winningObj.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        for (int i = 0; i < windowData.winningObj.transform.childCount; i++) {
            windowData.winningObj.transform.GetChild(i).gameObject.SetActive(true);
        }
        TweenScale.Begin(windowData.winningObj, 0.3f, Vector3.one);
        yield return null;
    }

    /// <summary>
    /// Scale and position tween together over 0.7 s to the centred placement that OnLoadOver uses.
    /// </summary>
    private IEnumerator StartRunPlayGiveReward() {
        TweenScale.Begin(windowData.model3dObj, 0.7f, new Vector3(210, 210, 210));
        TweenPosition.Begin(windowData.model3dObj, 0.7f, new Vector3(0, -204, -200));
        // The 0.75 s wait lets both tweens finish before the listened magic clip starts.
        yield return new WaitForSeconds(0.75f);
        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE, true);
    }

    /// <summary>
    /// Every call also shows countTimeGetAwardObj and hides the countdown area and the claim
    /// dialog. Callers pass 1 during a spin, 6 while the prize is shown and -1 when it is
    /// collected.
    /// </summary>
    private void SetMaskPanelDepth(int depth) {
        if (windowData == null || windowData.countTimeGetAwardObj == null)
            return;
        windowData.countTimeGetAwardObj.SetActive(true);
        windowData.countDownAreaObj.SetActive(false);
        windowData.countDownRewardDialogObj.SetActive(false);

        // -1 hides the mask, and its depth is still set to -1. Any other value shows the mask at
        // that depth.
        if (depth == -1) {
            windowData.maskSpt.gameObject.SetActive(false);
        }
        else {
            windowData.maskSpt.gameObject.SetActive(true);
        }
        windowData.maskSpt.depth = depth;
    }

    /// <summary>
    /// Collects the prize. It clears every slot highlight and hides the mask, flies a copy of
    /// winningObj toward moveTargetObj while the original is hidden, then lets RefreshCircle redraw
    /// the slots.
    /// </summary>
    private void OnClickFinalReward(GameObject obj) {
        SetMaskPanelDepth(-1);
        for (int i = 0; i < windowData.rewardList.Count; i++) {
            windowData.rewardList[i].GetComponent<NaJieRewardItemData>().selectedSpt.gameObject.SetActive(false);
        }

        GameObject winningObj = windowData.winningObj;
        // The copy takes winningObj's parent and position, and any click handler on it is cleared.
        GameObject copyWinningObj = UnityEngine.Object.Instantiate(winningObj) as GameObject;
        UIEventListener.Get(copyWinningObj).onClick = null;
        copyWinningObj.transform.parent = winningObj.transform.parent;
        copyWinningObj.transform.localScale = Vector3.one;
        copyWinningObj.transform.localPosition = winningObj.transform.localPosition;
        for (int i = 0; i < copyWinningObj.transform.childCount; i++) {
            UISprite winningObjSprite = copyWinningObj.transform.GetChild(i).GetComponent<UISprite>();
            if (winningObjSprite != null) {
                // Child sprites of the copy get depth +10, so they draw above sprites of lower
                // depth while the copy flies.
                winningObjSprite.depth += 10;
            }
        }
        copyWinningObj.AddComponent<TSDestroy>().fTime = 1;
        Vector3 copyLocalPos = copyWinningObj.transform.localPosition;
        copyWinningObj.transform.localPosition = new Vector3(copyLocalPos.x, copyLocalPos.y, -100);
        Vector3 targetPos = windowData.moveTargetObj.transform.localPosition;
        // Over 0.6 s the copy, set to z -100, moves to 10 units above the target and shrinks to
        // 0.2.
        TweenPosition.Begin(copyWinningObj, 0.6f, new Vector3(targetPos.x, targetPos.y + 10, targetPos.z));
        TweenScale.Begin(copyWinningObj, 0.6f, new Vector3(0.2f, 0.2f, 0.2f));
        windowData.winningObj.SetActive(false);
        // Runs on windowData, so this click returns while the refresh carries on over the next
        // frames.
        windowData.StartCoroutine(RefreshCircle());
        SoundManager.Play(509, WindowSoundSource.NaJie, true);
    }

    /// <summary>
    /// Both routes end with InitLotteryUI(true), which redraws the slots from AwardList.
    /// </summary>
    private IEnumerator RefreshCircle() {
        // 不显示最终的获取结果，直接重新刷新
        if (NaJieWindowManager.GetInstance().LotteryRewardItemIdIndex == 0) {

            // Only when LotteryRewardItemIdIndex is 0: each visible slot's frame shrinks to zero,
            // one slot every 0.1 s, before the refresh effect and the magic clip play. The 2 s
            // wait after that clip comes before the redraw.
            for (int i = 0; i < windowData.rewardList.Count; i++) {
                if (!windowData.rewardList[i].GetComponent<NaJieRewardItemData>().iconSpt.gameObject.activeSelf) {
                    continue;
                }
                TweenScale.Begin(windowData.rewardList[i].GetComponent<NaJieRewardItemData>().selectedSpt.transform.parent.gameObject, 0.1f, Vector3.zero);
                yield return new WaitForSeconds(0.1f);
            }
            //播放额外的刷新特效
            if (windowData.refreshEffParObj.activeSelf) {
                // Switching the effect off first means that turning it on again below fires its
                // activation even if it was already active.
                windowData.refreshEffParObj.SetActive(false);
            }
            windowData.refreshEffParObj.SetActive(true);

            // Listened, so when the magic clip ends VTick returns the character to stand.
            startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE_TO_TURN_STAND, true);
            yield return new WaitForSeconds(2.0f);
        }
        else {
            // Any other result index skips the slot-shrinking and the refresh effect, and the
            // slots are redrawn at once.
            startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.STAND, false);
        }
        InitLotteryUI(true);
        yield return null;
    }

    /// <summary>
    /// 请求获取限时奖励
    /// </summary>
    /// <param name="obj"></param>
    public void OnClickGetCountDownReward(GameObject obj) {
        NaJieWindowManager.GetInstance().RequestGetCountDownReward();
    }

    /// <summary>
    /// 冲斗气
    /// </summary>
    /// <param name="obj"></param>
    public void OnClickChongDouQiEvent(GameObject obj) {
        // Hides the clicked button and shows the sibling effect najie_douqixiru at local z -270.
        // chongDouQiObj is hidden 5 s later. InitUI's normal path removes this button's handler.
        obj.SetActive(false);
        GameObject douqiEffect = windowData.chongDouQiBtnObj.transform.parent.gameObject.transform.FindChild("najie_douqixiru").gameObject;
        douqiEffect.transform.localPosition = new Vector3(0, 0, -270);
        douqiEffect.SetActive(true);
        windowData.StartCoroutine(StartOpenDouQiEffect());
    }

    /// <summary>
    /// windowData is checked after the 5 s wait, not before it.
    /// </summary>
    private IEnumerator StartOpenDouQiEffect() {
        yield return new WaitForSeconds(5.0f);
        if (windowData != null) {

            windowData.chongDouQiObj.SetActive(false);
        }
    }
    private bool IsAlreadyPlayDouQiEffect() {
        // The key is chongdouqi_effect followed by the player's IndexID, so it is kept per
        // character in PlayerPrefs. Only its presence is checked, not its value.
        if (PlayerPrefs.HasKey("chongdouqi_effect" + PlayerGameInfo.GetInst().Data.IndexID)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 初始化系统摇奖UI
    /// </summary>
    /// <param name="isShow"></param>
    private void InitLotteryUI(bool isShow) {
        // With isShow true, slots are filled from AwardList by index, so AwardList needs at least
        // as many entries as rewardList.
        AchievementInfo achievementInfo = PlayerGameInfo.GetInst().AchevementInfo;
        NaJieRewardItemData itemData = null;
        if (isShow) {
            windowData.winningObj.SetActive(false);
            // An empty AwardList returns after hiding winningObj, so the slots keep their old
            // content and the lottery button is not refreshed.
            if (achievementInfo.AwardList.Count <= 0) {
                return;
            }
            for (int i = 0; i < windowData.rewardList.Count; i++) {
                UIEventListener.Get(windowData.rewardList[i]).onClick = OnClickReward;
                itemData = windowData.rewardList[i].GetComponent<NaJieRewardItemData>();
                // An id of 0 or less marks an empty slot: its icon and quality frame are hidden.
                // itemModeId is still stored so that OnClickReward can ignore the slot.
                int itemId = achievementInfo.AwardList[i];
                itemData.selectedSpt.gameObject.SetActive(false);
                itemData.iconSpt.transform.parent.gameObject.transform.localScale = Vector3.one;
                // Scale is reset and the highlight cleared on every slot, whether empty or not,
                // undoing what the last spin and refresh left behind.
                itemData.iconSpt.gameObject.SetActive(itemId > 0);
                itemData.qualitySpt.gameObject.SetActive(itemId > 0);
                itemData.itemModeId = itemId;
                if (itemId > 0) {
                    SetRewardUI(itemData, itemId);
                }
            }
            refreshLotteryBtn();

        }
        else {

            // With isShow false, every slot's icon sprite is blanked, quality frames and
            // winningObj are hidden, and so is the lottery button.
            windowData.winningObj.SetActive(false);
            windowData.lotteryBtnObj.SetActive(false);
            for (int i = 0; i < windowData.rewardList.Count; i++) {
                itemData = windowData.rewardList[i].GetComponent<NaJieRewardItemData>();
                itemData.iconSpt.spriteName = string.Empty;
                itemData.qualitySpt.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// 点击获取的奖励
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickReward(GameObject obj) {
        // Empty slots carry itemModeId 0 or less and open no item tips.
        int itemModeId = obj.GetComponent<NaJieRewardItemData>().itemModeId;
        if (itemModeId <= 0)
            return;
        ItemTipsWindowManager.GetInstance.ShowItemTips(itemModeId);
    }

    /// <summary>
    /// Turns back on the collider and scale effect that OnClickLottery disabled, rewires the click,
    /// and redraws the star count.
    /// </summary>
    public void refreshLotteryBtn() {
        windowData.lotteryBtnObj.SetActive(true);
        windowData.lotteryBtnObj.GetComponent<BoxCollider>().enabled = true;
        windowData.lotteryBtnObj.GetComponent<UIButtonScale>().enabled = true;
        UIEventListener.Get(windowData.lotteryBtnObj).onClick = OnClickLottery;
        // Each remaining lottery counts 4, plus one for every full 5 credits within the current
        // 20. Example: Credits 47 and RemainLotteryNum 2 give 47 % 20 = 7, 7 / 5 = 1, 1 + 8 = 9,
        // shown as x9.
        int len = (PlayerGameInfo.GetInst().AchevementInfo.Credits % 20) / 5 + PlayerGameInfo.GetInst().AchevementInfo.RemainLotteryNum * 4;
        windowData.remainLotteryNum.text = string.Format("x{0}", len);

        // Star i, counting from 0, is lit when the count is at least i + 1. With four stars a
        // count of 9 lights all of them and a count of 1 lights only the first.
        for (int i = 0; i < windowData.fourStars.Count; i++) {
            if (len >= i + 1) {
                windowData.fourStars[i].SetActive(true);
            }
            else {
                windowData.fourStars[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing for a null holder or for an id without an ItemContent row.
    /// </summary>
    private void SetRewardUI(NaJieRewardItemData itemData, int itemModeId) {
        if (itemData == null) {
            return;
        }
        Table_ItemContent item = TableManager.GetItemContent(itemModeId);
        if (item == null) {
            return;
        }
        itemData.iconSpt.gameObject.SetActive(true);
        itemData.qualitySpt.gameObject.SetActive(true);
        IconManager.SetIcon(ResourcesReferenceTypeEnum.NaJie, itemData.iconSpt, item.icon_id);
        // Here the quality icon comes from GetEquipQualityIconId(true) and is always shown. The
        // timed-reward strip uses false and hides the frame for ids of 0 or less.
        IconManager.SetIcon(ResourcesReferenceTypeEnum.NaJie, itemData.qualitySpt, item.GetEquipQualityIconId(true));
    }

    /// <summary>
    /// Checks run in this order: stars left, then bag room, then window data. A failed check
    /// returns before anything on screen changes.
    /// </summary>
    private void OnClickLottery(GameObject obj) {
        if (PlayerGameInfo.GetInst().AchevementInfo.RemainLotteryNum <= 0) {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("星星数量不足，快去获取星星吧！"), false, false);
            return;
        }
        // Compares the count GetItemRage returns for the attack goods bag with the number of
        // opened bag slots.
        if (PlayerGameInfo.GetInst().GoodsInfo.GetItemRage((int)PackType.eBT_AtkGoodsBag, 599).Count >= NBackPackWindowManager.GetInstance().openBackPackCount) {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("背包已满！"), false, false);
            return;
        }
        if (windowData == null || windowData.lotteryBtnObj == null) {
            return;
        }

        // The mask goes to depth 1 and its click is cleared, so clicks on it during the spin do
        // nothing.
        SetMaskPanelDepth(1);
        UIEventListener.Get(windowData.maskSpt.gameObject).onClick = null;
        // Disabling the collider and the scale effect blocks a second RequestLottery until
        // refreshLotteryBtn turns them back on.
        windowData.lotteryBtnObj.GetComponent<BoxCollider>().enabled = false;
        windowData.lotteryBtnObj.GetComponent<UIButtonScale>().enabled = false;
        NaJieWindowManager.GetInstance().RequestLottery();
    }

    /// <summary>
    /// Marks the manager as spinning and counts the slots whose icon is visible.
    /// </summary>
    public void StartScrollLotteryUI() {
        NaJieWindowManager.GetInstance().IsInTheLottery = true;
        int curNum = 0;
        for (int i = 0; i < windowData.rewardList.Count; i++) {
            if (windowData.rewardList[i].GetComponent<NaJieRewardItemData>().iconSpt.gameObject.activeSelf) {
                curNum++;
            }
        }
        // When the result index is 0 and only one slot is visible, the spin is skipped and
        // rewardList[0] goes straight to the reveal.
        if (NaJieWindowManager.GetInstance().LotteryRewardItemIdIndex == 0 && curNum == 1) {
            windowData.StartCoroutine(ReadyRequestGetReward(windowData.rewardList[0]));
        }
        else {
            windowData.StartCoroutine(RefreshRewardOneByOne());
        }
    }


    /// <summary>
    /// 转动刷新逐个刷新
    /// </summary>
    private IEnumerator RefreshRewardOneByOne() {
        // Five passes over the visible slots. Each step highlights one slot and plays a tick
        // sound, then waits lottery_refresh_delta_t. Passes 1 to 3 shorten the delay and pass 4
        // lengthens it. Pass 5 keeps the delay and stops on the result slot. Example with 6
        // visible slots: pass 1 waits 0.5, 0.45 … 0.25, and the 0.04 floor is reached during pass
        // 2. Pass 4 climbs through about 0.04, 0.07, 0.10 and 0.13 to 0.16, and the delay stays
        // there.
        for (int i = 1; i <= 5; i++) {
            for (int j = 0; j < windowData.rewardList.Count; j++) {
                if (!windowData.rewardList[j].GetComponent<NaJieRewardItemData>().iconSpt.gameObject.activeSelf) {
                    continue;
                }
                windowData.rewardList[j].GetComponent<NaJieRewardItemData>().selectedSpt.gameObject.SetActive(true);
                // winningObj copies the highlighted slot's item at every step, so when the spin
                // stops it already shows the prize.
                SetRewardUI(windowData.winningObj.GetComponent<NaJieRewardItemData>(), windowData.rewardList[j].GetComponent<NaJieRewardItemData>().itemModeId);
                SoundManager.Play(509, WindowSoundSource.NaJie, true);
                yield return new WaitForSeconds(lottery_refresh_delta_t);

                // Pass 4 adds 0.03 after each step and clamps at the slow constant.
                if (i == 4) {
                    lottery_refresh_delta_t += 0.03f;
                    if (lottery_refresh_delta_t >= lottery_refresh_slow_t) {
                        lottery_refresh_delta_t = lottery_refresh_slow_t;
                    }
                }
                else if (i == 5) {
                    // The result is matched by the slot's index in rewardList, counting hidden
                    // slots. break skips the un-highlight below, so the chosen slot stays
                    // selected. It also ends the last pass, since it is the only pass that can
                    // break.
                    if (j == NaJieWindowManager.GetInstance().LotteryRewardItemIdIndex) {
                        windowData.StartCoroutine(ReadyRequestGetReward(windowData.rewardList[j]));
                        break;
                    }
                }
                else {
                    // Passes 1 to 3 take 0.05 off after each step and clamp at the quick constant.
                    lottery_refresh_delta_t -= 0.05f;
                    if (lottery_refresh_delta_t < lottery_refresh_quick_t) {
                        lottery_refresh_delta_t = lottery_refresh_quick_t;
                    }
                }
                // Un-highlights the slot before moving on, so only one slot is lit at a time.
                windowData.rewardList[j].GetComponent<NaJieRewardItemData>().selectedSpt.gameObject.SetActive(false);
            }
        }
        //摇奖结束还原
        lottery_refresh_delta_t = 0.5f;
        yield return null;
    }

    /// <summary>
    /// 最终播放选中的那个Icon特效
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private IEnumerator ReadyRequestGetReward(GameObject obj) {
        // After 0.7 s the chosen slot's frame shrinks to zero over 0.3 s. About 0.45 s later the
        // small reward effect is placed on the slot.
        yield return new WaitForSeconds(0.7f);
        TweenScale.Begin(obj.GetComponent<NaJieRewardItemData>().selectedSpt.transform.parent.gameObject, 0.3f, Vector3.zero);
        yield return new WaitForSeconds(0.45f);

        // Once REWARD_SMALL is in effInfo, the stored effect object is moved onto the slot and
        // shown. Before that, the effect is loaded and OnLoadSmallEffOver finishes the same steps.
        if (NaJieWindowManager.GetInstance().effInfo.ContainsKey((int)NAJIE_EFFECT_ITEM.REWARD_SMALL)) {
            if (windowData != null && windowData.rewardSmallEffect != null) {
                EngineExpand.SetParent(windowData.rewardSmallEffect, obj);
                windowData.rewardSmallEffect.transform.localPosition = Vector3.zero;
                windowData.rewardSmallEffect.transform.localScale = Vector3.one;
                windowData.rewardSmallEffect.SetActive(true);
                // Hides the effect 2 s later. windowData is checked again when the callback fires,
                // not only when it is scheduled.
                Tick.AddDelayCallback(2f, delegate
                {
                    if (windowData != null && windowData.rewardSmallEffect != null) {
                        windowData.rewardSmallEffect.SetActive(false);
                    }
                });
            }
            // The reward request, the cleared spinning flag, the hidden button and the listened
            // reward clip follow, and VTick turns the end of that clip into the prize display.
            NaJieWindowManager.GetInstance().RequestGetReward();
            NaJieWindowManager.GetInstance().IsInTheLottery = false;
            if (windowData != null) {
                windowData.lotteryBtnObj.SetActive(false);
            }

            startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.GIVE_REWARD, true);
        }
        else {
            // The slot travels as the load parameter and becomes the effect's parent in
            // OnLoadSmallEffOver.
            LoadEffects((int)NAJIE_EFFECT_ITEM.REWARD_SMALL, OnLoadSmallEffOver, obj);
        }
    }

    /// <summary>
    /// Returns without sending the reward request only when windowData is null.
    /// </summary>
    private void OnLoadSmallEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) {
        if (windowData == null) {
            return;
        }
        // The newly loaded effect is attached to the slot at local origin and unit scale.
        if (obj != null && parameter != null) {
            GameObject itemResObj = UnityEngine.Object.Instantiate(obj) as GameObject;
            GameObject parentObj = (GameObject)parameter;
            EngineExpand.SetParent(itemResObj, parentObj);
            itemResObj.transform.localPosition = Vector3.zero;
            itemResObj.transform.localScale = Vector3.one;
            if (windowData.rewardSmallEffect) {
                windowData.rewardSmallEffect = itemResObj;
            }
            Tick.AddDelayCallback(2f, delegate
            {
                if (windowData != null && windowData.rewardSmallEffect != null) {
                    windowData.rewardSmallEffect.SetActive(false);
                }
            });
        }
        // The reward request and the reward clip follow even when the load returned nothing.
        NaJieWindowManager.GetInstance().RequestGetReward();
        NaJieWindowManager.GetInstance().IsInTheLottery = false;
        windowData.lotteryBtnObj.SetActive(false);
        startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE.GIVE_REWARD, true);
    }

    /// <summary>
    /// 初始化动画
    /// </summary>
    /// <param name="type"></param>
    private void startPlayAnim(NAJIE_MODEL_ANIMATION_TYPE type, bool isNeedListen) {
        // Returns before changing animation_type when there is no window data or no model.
        if (windowData == null || windowData.model3dObj == null) {
            return;
        }
        // Set before the Animation lookup, so VTick sees the new type even if no clip starts.
        animation_type = type;
        Animation curAnimation = windowData.model3dObj.transform.FindChild("bodyctrl").GetComponent<Animation>();
        if (curAnimation == null) {
            return;
        }
        AnimationState curAnimationState = null;
        // Every call first turns the model to face -180. TURN_ROUND and RUN then turn it to 90.
        windowData.model3dObj.transform.localRotation = Quaternion.Euler(0, -180, 0);
        switch (type) {
            case NAJIE_MODEL_ANIMATION_TYPE.STAND:
                curAnimationState = curAnimation["stand"];
                if (curAnimationState != null) {
                    // stand and walk loop, while xianjiang, magic and zhuanshen play once; only
                    // clips that play once ever stop, which is what lets VTick notice their end. A
                    // missing clip state skips the CrossFade, but the rest of the case still runs,
                    // including the listen flag.
                    curAnimationState.wrapMode = WrapMode.Loop;
                    curAnimation.CrossFade("stand");
                }
                break;
            case NAJIE_MODEL_ANIMATION_TYPE.GIVE_REWARD:
                curAnimationState = curAnimation["xianjiang"];
                if (curAnimationState != null) {
                    curAnimationState.wrapMode = WrapMode.Once;
                    curAnimation.CrossFade("xianjiang");
                }
                isListenAnimation = isNeedListen;
                SoundManager.Play(1555, WindowSoundSource.NaJie, true);
                break;
            case NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE:
                // The effect is switched off first when active, so turning it on replays its
                // activation.
                GameObject refreshEffect = windowData.refreshEffParObj.gameObject;
                if (refreshEffect.activeSelf) {
                    refreshEffect.SetActive(false);
                }
                refreshEffect.SetActive(true);
                curAnimationState = curAnimation["magic"];
                if (curAnimationState != null) {
                    curAnimationState.wrapMode = WrapMode.Once;
                    curAnimation.CrossFade("magic");
                }
                isListenAnimation = isNeedListen;
                break;
            case NAJIE_MODEL_ANIMATION_TYPE.REFRESH_CIRCLE_TO_TURN_STAND:
                // Unlike REFRESH_CIRCLE, this case only switches the effect on, so an effect that
                // is already active is not restarted.
                windowData.refreshEffParObj.SetActive(true);
                curAnimationState = curAnimation["magic"];
                if (curAnimationState != null) {
                    curAnimationState.wrapMode = WrapMode.Once;
                    curAnimation.CrossFade("magic");
                }
                isListenAnimation = isNeedListen;
                break;
            case NAJIE_MODEL_ANIMATION_TYPE.TURN_ROUND:
                // The turn and the walk face 90 degrees instead of -180.
                windowData.model3dObj.transform.localRotation = Quaternion.Euler(0, 90, 0);
                curAnimationState = curAnimation["zhuanshen"];
                if (curAnimationState != null) {
                    curAnimationState.wrapMode = WrapMode.Once;
                    curAnimation.CrossFade("zhuanshen");
                }
                isListenAnimation = isNeedListen;
                break;
            case NAJIE_MODEL_ANIMATION_TYPE.RUN:
                windowData.model3dObj.transform.localRotation = Quaternion.Euler(0, 90, 0);
                curAnimationState = curAnimation["walk"];
                if (curAnimationState != null) {
                    curAnimationState.wrapMode = WrapMode.Loop;
                    curAnimation.CrossFade("walk");
                }
                break;
        }
    }

    /// <summary>
    /// 刷新成就滚动条UI
    /// </summary>
    private void InitScrollBarUI() {
        // Builds nothing until the manager's LoadOver is set.
        if (!NaJieWindowManager.GetInstance().LoadOver) {
            return;
        }
        // Old rows are removed first, so each call rebuilds the list from AchievementList.
        ClearScollBar();
        AchievementInfo achievementInfo = PlayerGameInfo.GetInst().AchevementInfo;
        List<AchievementTask> achievementList = achievementInfo.AchievementList;

        for (int i = 0; i < achievementList.Count; i++) {
            AchievementTask achievementItem = achievementList[i];
            GameObject itemModel = UnityEngine.Object.Instantiate(windowData.templateObj) as GameObject;
            itemModel.transform.parent = windowData.scrollBarParentObj.transform;
            itemModel.transform.localPosition = Vector3.zero;
            itemModel.transform.localScale = Vector3.one;
            // Creates one template copy per achievement, parented under the scroll bar.
            AchievementItemData itemData = itemModel.GetComponent<AchievementItemData>();
            Table_AchievementInfo table_achievementItem = TableManager.GetAchievementInfoById((int)achievementItem.id);
            //共享数据赋值
            itemData.cacheMapId = table_achievementItem.mapId;
            // Navigation data from the table row is copied onto the row's AchievementItemData,
            // which is all that OnClickGoOnAchievement and doAchievement read later.
            itemData.cacheNavPosX = table_achievementItem.navPosX;
            itemData.cacheNavPosY = table_achievementItem.navPosY;
            itemData.cacheNavType = table_achievementItem.navType;
            itemData.cachePanelId = table_achievementItem.panelId;
            itemData.cacheAchievementName = table_achievementItem.name;
            // Incomplete and completed rows differ only in their NGUI colour tags and the finish
            // mark.
            if (!achievementItem.isComplete) {
                itemData.targetLbl.text = string.Format("[b0f5ff]{0} [b0f5ff]{1}", table_achievementItem.name, achievementItem.trackStr);
                itemData.desLbl.text = string.Format("[3cadd2]{0}", table_achievementItem.description);
                itemData.awardLbl.text = StringUtil.GetText("[3cadd2]奖励");
                // The shown figure is awardVitality divided by 5 with integer division, so 23
                // shows 4.
                int vitality = achievementItem.awardVitality / 5;
                itemData.startCountLbl.text = string.Format("[3cadd2]{0}", vitality);
                itemData.finishTipSpr.SetActive(false);
            }
            else {
                itemData.targetLbl.text = string.Format("[869dbf]{0} [869dbf]{1}", table_achievementItem.name, achievementItem.trackStr);
                itemData.desLbl.text = string.Format("[869dbf]{0}", table_achievementItem.description);
                itemData.awardLbl.text = StringUtil.GetText("[869dbf]奖励");
                int vitality = achievementItem.awardVitality / 5;
                itemData.startCountLbl.text = string.Format("[869dbf]{0}", vitality);
                itemData.finishTipSpr.SetActive(true);
            }

            // The prefix 9000 marks completed rows and 1000 open rows, so the Alphabetic sort
            // below puts open ones first: id 7 gives "10007 " ahead of "90007 ". Completed rows
            // get no click handler and no scale effect.
            if (achievementItem.isComplete) {
                itemModel.name = string.Format("9000{0} ", achievementItem.id);
                itemModel.GetComponent<UIButtonScale>().enabled = false;
                itemData.backgroundSpt.spriteName = "二级按钮-灰色";
            }
            else {
                itemModel.name = string.Format("1000{0} ", achievementItem.id);
                UIEventListener.Get(itemModel).onClick = OnClickGoOnAchievement;
            }
        }

        //置顶
        UITable scollBarTable = windowData.scrollBarParentObj.GetComponent<UITable>();
        // Reposition runs at once. This works because ClearScollBar detached the old rows instead
        // of leaving them until Destroy takes effect.
        scollBarTable.sorting = UITable.Sorting.Alphabetic;
        scollBarTable.Reposition();
    }

    /// <summary>
    /// 清除滚动条
    /// </summary>
    private void ClearScollBar() {
        // Returns when there is no window data or no scroll bar parent.
        if (windowData == null || windowData.scrollBarParentObj == null) {
            return;
        }
        // Children are copied to a list first, because detaching them while looping would shift
        // GetChild indices and skip rows.
        int childCount = windowData.scrollBarParentObj.transform.childCount;
        List<GameObject> gameObjList = new List<GameObject>();
        for (int i = 0; i < childCount; i++) {
            GameObject item = (GameObject)windowData.scrollBarParentObj.transform.GetChild(i).gameObject;
            gameObjList.Add(item);
        }
        // Each row is detached before Destroy, so it leaves the table straight away even though
        // Destroy takes effect only at the end of the frame.
        for (int i = 0; i < gameObjList.Count; i++) {
            GameObject var = gameObjList[i];
            var.transform.parent = null;
            UnityEngine.Object.Destroy(var);
        }
    }
    /// <summary>
    /// Row picked in OnClickGoOnAchievement. It is kept here because the confirm callback receives
    /// only the choice and a data object, and doAchievement reads it from this field.
    /// </summary>
    private GameObject currentSelectAchievementItemObj;

    /// <summary>
    /// 点击成就条，前往对应的目标面板，不是目标面板则弹出提示框
    /// </summary>
    private void OnClickGoOnAchievement(GameObject obj) {
        //1000+achievement表的id:未完成
        //9000+achievement表的id：已经完成
        AchievementItemData achievementItemData = obj.GetComponent<AchievementItemData>();
        // Rows without AchievementItemData show a message and are not stored.
        if (achievementItemData == null) {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("点击成就前往失败！目标无数据"), false, false);
            return;
        }

        //赋值
        currentSelectAchievementItemObj = obj;

        //执行操作
        switch (achievementItemData.cacheNavType) {
            // Nav types 1 to 3 ask for confirmation first. 0 and any other value do nothing.
            case 0://不前往
                break;
            case 1://地图传送
            case 2://自动寻路
            case 3://打开面板
                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("纳戒"), StringUtil.GetText("您确认要去完成《{0}》吗？", achievementItemData.cacheAchievementName), doAchievement);
                break;
        }
    }

    /// <summary>
    /// Acts only when state is true. It re-reads the stored row, which must still exist and carry
    /// its AchievementItemData.
    /// </summary>
    private void doAchievement(bool state , object data) {
        if (state) {
            if (currentSelectAchievementItemObj == null) {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("点击成就前往失败！目标无数据"), false, false);
                return;
            }
            // The nav type is read from the stored row again, not passed through the confirm data.
            AchievementItemData achievementItemData = currentSelectAchievementItemObj.GetComponent<AchievementItemData>();            
            if (achievementItemData == null) {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("点击成就前往失败！目标无数据"), false, false);
                return;
            }
            switch (achievementItemData.cacheNavType) {
                case 0://不前往
                    break;
                case 1://地图传送
                    // Map transfer acts only for the row whose cached name equals the localized
                    // 幻境罗盘 text. Other type-1 rows do nothing.
                    if (achievementItemData.cacheAchievementName == StringUtil.GetText("幻境罗盘")) {
                        ActivityWindowManager.GetInstance().Send_24000(4);
                    }
                    break;
                case 2://自动寻路
                    // Sends the self pawn to the cached position and map when one exists.
                    Pawn curPawn = ActorsManager.Instance.SelfPawn;
                    if (curPawn != null) {
                        ActorsManager.Instance.SelfPawn.
                           AutoGoToPos(curPawn.ActorId, achievementItemData.cacheNavPosX, achievementItemData.cacheNavPosY, (int)achievementItemData.cacheMapId);
                    }
                    // DiKuang is closed with true even when there is no self pawn.
                    DiKuangWindowManager.GetInstance().OnClickClose(true);
                    break;
                case 3://打开面板
                    //打开新面板，关闭主城窗口时出现问题的面板id集合
                    switch (achievementItemData.cachePanelId) {
                        // Feature gates return before any window is closed, so a locked feature
                        // only shows a message and leaves the current screen as it is.
                        case (int)AchievementGoTagType.DouQi://斗气
                            if (!AnOtherFireManager.GetInstance().IsOpenFire) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("异火功能未开启"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.DouHun://斗魂
                            if (!DouHunWindowManager.GetInst().IsModuleOpened) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("斗魂功能未开启"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.DouYi://斗翼
                            if (!DouYiWindowManager.GetInstance().IsOpened()) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("斗翼功能未开启"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.XuanShang:
                            // Level gates: XuanShang needs level 33, WorldBoss 35 and FengYunBang
                            // 32.
                            if (PlayerGameInfo.GetInst().Data.Level < 33) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("悬赏任务尚未开启"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.WorldBoss:
                            if (PlayerGameInfo.GetInst().Data.Level < 35) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("35级开启世界Boss！"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.FengYunBang:
                            if (PlayerGameInfo.GetInst().Data.Level < 32) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("32级开启风云争霸！"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.LingShou://坐骑
                            if (!MountWindowManager.GetInstance().IsOpenZuoqi) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("坐骑功能未开启！"), false, false);
                                return;
                            }
                            break;
                        case (int)AchievementGoTagType.ZhuangBei://神兵
                            // The || short-circuit means the weapon slot is read only when
                            // equipOpenPartStatus is not empty.
                            if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count == 0 || !EquipWindowManager.GetInstance().equipOpenPartStatus[(int)EquipOpenPosition.WuQi]) {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("装备功能未开启"), false, false);
                                return;
                            }
                            break;
                        // Panel id 40 is gated on dieHoleIsOpen.
                        case 40://寻回装备
                            if (!ActivityWindowManager.GetInstance().dieHoleIsOpen)
                            {
                                SystemMessageManager.GetInst().Msg(StringUtil.GetText("完成18级任务“寻回装备”后开启"), false, false);
                                return;
                            }
                            break;
                    }

                    // The listed panels close DiKuang with true and all others with false. The
                    // switch below then opens the target.
                    if (achievementItemData.cachePanelId == (int)AchievementGoTagType.DouQi ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.DouHun ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.LingShou ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.GongHuo ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.ZhuangBei ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.DouYi ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.XuanShang ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.WorldBoss ||
                        achievementItemData.cachePanelId == (int)AchievementGoTagType.FengYunBang) {
                        DiKuangWindowManager.GetInstance().OnClickClose(true);
                    }
                    else {
                        DiKuangWindowManager.GetInstance().OnClickClose(false);
                    }
                    // A panel id missing from this switch still closes DiKuang but opens nothing.
                    switch (achievementItemData.cachePanelId) {
                        case (int)AchievementGoTagType.HaoYou://好友
                            GoodfreindWindowManager.GetInst().Open();
                            break;
                        case (int)AchievementGoTagType.DouQi://斗气
                            AnOtherFireManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.DouHun://斗魂
                            DouHunWindowManager.GetInst().Open();
                            break;
                        case (int)AchievementGoTagType.Activity://活动
                            ActivityWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.DouYi://斗翼
                            DouYiWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.XuanShang://悬赏
                            XuanShangWindowManage.GetInstance().OpenToPage(0);
                            break;
                        // Activity targets set centerIndex, instanceID and backArray on the
                        // manager before Open is called.
                        case (int)AchievementGoTagType.LiMengYÁn://离梦炎
                            ActivityWindowManager.GetInstance().centerIndex = 1;
                            ActivityWindowManager.GetInstance().instanceID = 18;
                            ActivityWindowManager.GetInstance().backArray = (int)ActivityWindowManager.SourceWindow.najieWindow;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.LimitAct);
                            break;
                        case (int)AchievementGoTagType.WorldBoss://世界Boss
                            WorldBossWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.FengYunBang://风云榜
                            FengYunBangWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.YuanHunXueQiu://元魂雪球
                            ActivityWindowManager.GetInstance().instanceID = 11;
                            ActivityWindowManager.GetInstance().backArray = (int)ActivityWindowManager.SourceWindow.guanKaInstanceWindow;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
                            break;
                        case (int)AchievementGoTagType.JuSheng:
                            ActivityWindowManager.GetInstance().instanceID = 15;
                            ActivityWindowManager.GetInstance().backArray = (int)ActivityWindowManager.SourceWindow.guanKaInstanceWindow;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
                            break;
                        case (int)AchievementGoTagType.DragonSoul:
                            ActivityWindowManager.GetInstance().instanceID = 48;
                            ActivityWindowManager.GetInstance().backArray = (int)ActivityWindowManager.SourceWindow.guanKaInstanceWindow;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
                            break;
                        case (int)AchievementGoTagType.BlackMarketAuction:
                            ActivityWindowManager.GetInstance().instanceID = 47;
                            ActivityWindowManager.GetInstance().backArray = (int)ActivityWindowManager.SourceWindow.guanKaInstanceWindow;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
                            break;
                        case (int)AchievementGoTagType.SoulCircle:
                            ActivityWindowManager.GetInstance().instanceID = 101;
                            ActivityWindowManager.GetInstance().backArray = (int)ActivityWindowManager.SourceWindow.guanKaInstanceWindow;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
                            break;
                        case (int)AchievementGoTagType.GongHuo://聊天
                            ChatWindowManager.GetInstance().DisplayUI(true);
                            break;
                        case (int)AchievementGoTagType.LingShou://坐骑
                            MountWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.JiangLi://奖励
                            JiangLiWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.JiaZhu://家族
                            JiaZuWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.JiaZhu_Impress://家族
                            JiaZuWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.ZhuangBei://神兵
                            EquipWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.HongYan://红颜
                            HongYanWindowManager.GetInstance().Open();
                            break;
                        case (int)AchievementGoTagType.QiYu_TanBao://奇遇
                            QiYuWindowManager.GetInstance().OpenToTanBao();
                            break;
                        case (int)AchievementGoTagType.QiYu_ZhanBu://奇遇
                            QiYuWindowManager.GetInstance().OpenToZhanBu();
                            break;
                        case (int)AchievementGoTagType.QiYu_Tujian://奇遇
                            QiYuWindowManager.GetInstance().OpenToShenDeng();
                            break;
                        case 40://寻回装备
                            ActivityWindowManager.GetInstance().instanceID = 56;
                            ActivityWindowManager.GetInstance().backArray = 6;
                            ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.Instance);
                            break;
                    }
                    break;
            }
        }
    }
}
