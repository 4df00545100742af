/*
 * Runs a Unity UI window for one player mount. It shows the mount's model and stats, sends culture
 * or advance requests after checking item and diamond costs, and offers a sliding carousel for
 * switching to another mount. Init wires the view, the auto-buy toggle and the buttons, and asks
 * for effect prefabs whose load callbacks copy each effect into matching view containers.
 * SetMountAttrEvent is the central refresh: it caches the table row and MountInfo, fills labels,
 * picks culture or advance mode and prices the cost. VTick eases the progress rings, repeats
 * requests while a button is held, plays queued result particles and slides the carousel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZLib;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;

/// <summary>
/// Nearly all state is plain fields filled by SetMountAttrEvent, so methods that read currContent,
/// currMount or the ring targets expect at least one refresh to have run.
/// </summary>
public class MountWindow : UIWindow
{
	/// <summary>
	/// Set by casting the Window given to Init; every view reference in the class goes through it,
	/// so nothing here works before Init.
	/// </summary>
	public MountWindowData viewData;

	/// <summary>
	/// Ring targets from 0 to 1, each equal to culture count divided by culture size. VTick eases
	/// the fill toward them, and a value of 1 or more counts as full for effects and
	/// isAttributeAllFull.
	/// </summary>
	private float attackMoveLine;
	private float defenceMoveLine;
	private float hpMoveLine;
	private float mpMoveLine;

	/// <summary>
	/// Minimum gap in seconds between two presses that each send a request at once; a second press
	/// within 0.5 s only restarts the hold timer.
	/// </summary>
	private float saveTime = 0.5f;
	/// <summary>
	/// Seconds VTick waits after a result is queued before it plays the success or lose particles.
	/// </summary>
	private float delayTime = 0.1f;

    /// <summary>
    /// False until SetMountAttrEvent completes once. While false, SetPeiYangPanel sets rings
    /// directly; once true, it only sets targets and queues particles, and VTick eases the rings.
    /// RemoveListener clears it on Close.
    /// </summary>
    private bool _isFristOpen;
	public bool IsFristOpen
	{
		get { return _isFristOpen; }
		set { _isFristOpen = value; }
	}

	/// <summary>
	/// Stat values kept as display strings; SetMountAttrEvent overwrites them from the attribute
	/// list, and the carousel view shows the same cached values.
	/// </summary>
	private string attack = "0";
	private string defence = "0";
	private string hp = "0";
	private string mp = "0";
	private string move = "0";

    /// <summary>
    /// The one main model instance under MountModelObj; SetMountModelObj destroys it before loading
    /// a replacement.
    /// </summary>
    private GameObject mountModel;
	private Animation mountAnimat;
    private MountAnimation ani;
    /// <summary>
    /// Set by SetCurrentStateIsAdvance. It chooses which item id and item size the cost checks, the
    /// tips and the request use, and which of the two buttons and explain texts is shown.
    /// </summary>
    private bool _canAdvance;

    /// <summary>
    /// Mode shown by the last refresh. None holds only before the first refresh, and the
    /// ring-collapse transition runs only when moving from PeiYang to JinJie.
    /// </summary>
    enum MountPanelType
    {
        PeiYang,
        HuanHua,
        JinJie,
		None,
    }

    /// <summary>
    /// Starts as None, so the first refresh into advance mode hides the culture overlay at once
    /// rather than animating it.
    /// </summary>
    MountPanelType curMountPanelType = MountPanelType.None;

    /// <summary>
    /// Table row of the mount last shown; its tempId is compared so bless units are parsed again
    /// only when the mount id changes.
    /// </summary>
    Table_MountContent currContent = null;

    /// <summary>
    /// Bless bonus per bless point for each stat, parsed from propperUint; shown bless values equal
    /// bless times these.
    /// </summary>
    int curPropUintHp;
    int curPropUintMp;
    int curPropUintAttack;
    int curPropUintDefence;

    float tempTime = 0.0f;
    /// <summary>
    /// True for a stat whose culture size is above zero. Ready effects and queued lose particles
    /// are used only for open stats.
    /// </summary>
    bool isOpenAttack = false;
    bool isOpenDefence = false;
    bool isOpenHp = false;
    bool isOpenMp = false;

    float saveDelayTime = 0;

    /// <summary>
    /// Queue flags set when a result should play. VTick consumes them after delayTime, plays one
    /// particle per flagged stat and clears all four together.
    /// </summary>
    bool attackPlay = false;
    bool defencePlay = false;
    bool shengmingPlay = false;
    bool mofaPlay = false;

    /// <summary>
    /// Choose the particle for a queued stat: true plays the success effect, false plays the lose
    /// effect.
    /// </summary>
    bool attackPeiYang = false;
    bool defencePeiYang = false;
    bool shengmingPeiYang = false;
    bool mofaPeiYang = false;

    /// <summary>
    /// Index of the centred carousel entry; selectTargetMount changes it when a slide starts, not
    /// when the slide ends.
    /// </summary>
    int mountModelIndex;
    /// <summary>
    /// A slide is running while either flag is set, and arrow clicks and the switch request are
    /// then ignored. Left moves the strip toward negative x, right toward positive x.
    /// </summary>
    bool isLeftMountHuanHua;
    bool isRightMountHuanHua;
    /// <summary>
    /// Local position the carousel strip must reach to end the current slide.
    /// </summary>
    Vector3 tempPos;
    /// <summary>
    /// Last MountInfo passed to SetMountAttrEvent; the carousel uses it to pick the selected entry,
    /// and GoBackMountHuanHua redraws from it.
    /// </summary>
    MountInfo currMount;
    /// <summary>
    /// Combat power, taken as an int from the MOUNT_ALL_FORCE attribute.
    /// </summary>
    int battle;

    /// <summary>
    /// Bless bonus currently on the labels; PlayJinjieSuccess moves these toward bless times unit
    /// over five ticks.
    /// </summary>
    int curBlessHp;
    int curBlessMp;
    int curBlessAttack;
    int curBlessDefence;

    /// <summary>
    /// Hold-to-repeat state. VTick adds deltaTime to pressTime and fires a request when it reaches
    /// timeinterval, which starts at 1.0 s and drops by 0.1 after each fire while it is at least
    /// 0.4, so it settles near 0.3 s.
    /// </summary>
    bool isPressButton;
    float pressTimeStart;
    float pressTime;
    float timeinterval;

    /// <summary>
    /// advSuccessTempId of the current row. Zero together with isAttributeAllFull hides the action
    /// button and cost and blocks presses and repeats.
    /// </summary>
    public int mountGrade;
    public bool isAttributeAllFull;
    /// <summary>
    /// Diamond price of the missing items: shop price times the shortfall, with the shortfall
    /// floored at zero. It is shown when the auto-buy toggle is off.
    /// </summary>
    public int jingzuanNum;

    Action playCritNum;
    /// <summary>
    /// Model id last requested; starts at 0, and SetMountAttrEvent reloads the model only when the
    /// row's modelId differs.
    /// </summary>
    int mountModelId;
    /// <summary>
    /// Row handed through the model load as its parameter and read back for modelSize. In
    /// SetMountAttrEvent it is hidden by a local of the same name.
    /// </summary>
    Table_MountContent mount;

    /// <summary>
    /// Carousel slot spacing in local x. A strip x of index times -500 centres that index, e.g.
    /// index 3 sits at -1500.
    /// </summary>
    int mountHuanHuaOffset = -500;
    /// <summary>
    /// Slide speed in local units per second, so a one-slot move of 500 takes about 0.5 s.
    /// </summary>
    int offsetSpeed = 1000;

    /// <summary>
    /// Carousel entries in build order; entries whose template lacks a mountHuanhuaData component
    /// are not added.
    /// </summary>
    public List<mountHuanhuaData> mountHuanHuaList = new List<mountHuanhuaData>();

    /// <summary>
    /// Stores the view data before base.Init. After that it reads viewData without a null check, so
    /// a null window data fails at the auto-buy line.
    /// </summary>
    public override void Init(Window data)
    {
		viewData = (MountWindowData)data;

		base.Init();

		// The cost container is looked up by child name only if the view did not already supply
		// one.
		if(null != viewData)
		{
			viewData.onChangeButtonValue = OnChangeAutoBuy;
			if(null == viewData.culOrAdvCostContainer && null != viewData.paramUpPanel)
			{
				viewData.culOrAdvCostContainer = viewData.paramUpPanel.GetChildByName("培养消耗", true);
			}
		}

		// Turns the toggle on and applies it at once. OnChangeAutoBuy inverts it, so each Init
		// starts with IsAutoBuy false and the diamond label at 0.
		viewData.AutoBuyItemButton.value = true;
		OnChangeAutoBuy(true);

		// Registers GoBackFunction as the frame's back action; the carousel swaps in
		// GoBackMountHuanHua and restores this one on return.
		DiKuangWindowManager.GetInstance().ChangeBtn(true, GoBackFunction);

        InitListener();
        InitEffect();
    }

    /// <summary>
    /// Requests each effect prefab by table id. LoadEffects skips ids already in the manager's
    /// effInfo, so each id is loaded at most once while that dictionary holds it.
    /// </summary>
    private void InitEffect()
    {
        LoadEffects(23518, OnLoadDiZuoEffOver);
        LoadEffects(23568, OnLoadJinjieRedQiuEffOver);
        LoadEffects(23569, OnLoadAdvSuccessEffOver);
        LoadEffects(23570, OnLoadAdvFailEffOver);
        LoadEffects(23571, OnLoadPeiYangZiQiuEffOver);
        LoadEffects(23573, OnLoadAttributeLoopEffOver);
        LoadEffects(23574, OnLoadAttributeMaxEffOver);
        LoadEffects(23575, OnLoadAttributeZhongXinMaxEffOver);
        LoadEffects(23576, OnLoadReadyJinjieEffOver);
        LoadEffects(23577, OnLoadJinJieSuccessEffOver);
    }

    private void OnLoadFlyEffOver(string path, UnityEngine.Object obj, object parameter, string script)
    {
        for (int i = 0; i < viewData.JinJieFlyEffObjs.Length; i++)
        {
            AddCopyEffectToGameObject(obj, viewData.JinJieFlyEffObjs[i]);
        }
    }

    /// <summary>
    /// The copied effect sits under JinJieSuccess, which stays inactive until PlayJinjieSuccess
    /// shows it for a zero bless result.
    /// </summary>
    private void OnLoadJinJieSuccessEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }
        AddCopyEffectToGameObject(obj, viewData.JinJieSuccess);
    }
    /// <summary>
    /// Left inactive here; PlayAdvanceOrCultureEffect turns it on in advance mode and
    /// PlayJinjieSuccess turns it off.
    /// </summary>
    private void OnLoadReadyJinjieEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }

        AddCopyEffectToGameObject(obj, viewData.readyJinjieEffect);
    }

    /// <summary>
    /// Copies go into a named child of each stat's max container, and that child is activated.
    /// Whether the outer container shows stays with OpenParamMaxEffect.
    /// </summary>
    private void OnLoadAttributeZhongXinMaxEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        if (null != viewData.attackMaxEffect)
        {
            GameObject child = viewData.attackMaxEffect.GetChildByName("Zuoqi_fazheng_zhongxin_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);
        }
        if (null != viewData.defenceMaxEffect)
        {
            GameObject child = viewData.defenceMaxEffect.GetChildByName("Zuoqi_fazheng_zhongxin_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);

        }
        if (null != viewData.hpMaxEffect)
        {
            GameObject child = viewData.hpMaxEffect.GetChildByName("Zuoqi_fazheng_zhongxin_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);

        }
        if (null != viewData.mpMaxEffect)
        {
            GameObject child = viewData.mpMaxEffect.GetChildByName("Zuoqi_fazheng_zhongxin_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);
        }
    }

    /// <summary>
    /// Instantiates the loaded asset, parents the copy at the container's origin with unit scale
    /// and activates the copy. The container itself is set to isActive, so the default false keeps
    /// the effect hidden until other code turns the container on. Returns silently when either
    /// argument is missing or the asset is not a GameObject.
    /// </summary>
    private void AddCopyEffectToGameObject(UnityEngine.Object effectSource, GameObject container, bool isActive = false)
    {
        if (effectSource == null || container == null)
        {
            return;
        }
        GameObject effectObj = Instantiate(effectSource) as GameObject;
        if (effectObj == null)
        {
            return;
        }

        effectObj.SetParent(container);
        effectObj.transform.localPosition = Vector3.zero;
        effectObj.transform.localScale = Vector3.one;

        effectObj.SetActive(true);

        container.SetActive(isActive);
    }

    /// <summary>
    /// Same pattern as the centre max effect, but it fills a differently named child in each of the
    /// four max containers.
    /// </summary>
    private void OnLoadAttributeMaxEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        if (null != viewData.attackMaxEffect)
        {
            GameObject child = viewData.attackMaxEffect.GetChildByName("Zuoqi__fazheng_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);
        }
        if (null != viewData.defenceMaxEffect)
        {
            GameObject child = viewData.defenceMaxEffect.GetChildByName("Zuoqi__fazheng_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);
          
        }
        if (null != viewData.hpMaxEffect)
        {
            GameObject child = viewData.hpMaxEffect.GetChildByName("Zuoqi__fazheng_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);
        
        }
        if (null != viewData.mpMaxEffect)
        {
            GameObject child = viewData.mpMaxEffect.GetChildByName("Zuoqi__fazheng_maxeffect", true);
            AddCopyEffectToGameObject(obj, child, true);
        }
    }

    /// <summary>
    /// Loop effect copied into the four ready containers. SetMountAttrEvent switches them off on
    /// each refresh, and PlayAdvanceOrCultureEffect switches on only the open, not-yet-full ones.
    /// </summary>
    private void OnLoadAttributeLoopEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        AddCopyEffectToGameObject(obj, viewData.readyAttackEffect, true);
        AddCopyEffectToGameObject(obj, viewData.readyDefenceEffect, true);
        AddCopyEffectToGameObject(obj, viewData.readyHpEffect, true);
        AddCopyEffectToGameObject(obj, viewData.readyMpEffect, true);
    }

    /// <summary>
    /// Lose effects that VTick restarts through PlayEffectParticleOfChild when a stat is queued
    /// with its PeiYang flag false.
    /// </summary>
    private void OnLoadAdvFailEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        AddCopyEffectToGameObject(obj, viewData.attackLoseEffect, true);
        AddCopyEffectToGameObject(obj, viewData.defenceLoseEffect, true);
        AddCopyEffectToGameObject(obj, viewData.hpLoseEffect, true);
        AddCopyEffectToGameObject(obj, viewData.mpLoseEffect, true);
    }

    /// <summary>
    /// Success effects that VTick restarts when a stat is queued with its PeiYang flag true.
    /// </summary>
    private void OnLoadAdvSuccessEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        AddCopyEffectToGameObject(obj, viewData.attackEffect, true);
        AddCopyEffectToGameObject(obj, viewData.defenceEffect, true);
        AddCopyEffectToGameObject(obj, viewData.hpEffect, true);
        AddCopyEffectToGameObject(obj, viewData.mpEffect, true);
    }

    /// <summary>
    /// peiyangEffect also serves as the template for the flying item in OnClickButtonEvent, so each
    /// flight copies this effect along with it.
    /// </summary>
    private void OnLoadPeiYangZiQiuEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null != viewData)
        {
            AddCopyEffectToGameObject(obj, viewData.peiyangEffect, true);
        }
    }

    /// <summary>
    /// The same prefab also goes into each fly object. Those stay inactive until the PeiYang to
    /// JinJie transition in SetMountAttrEvent turns them on.
    /// </summary>
    private void OnLoadJinjieRedQiuEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        AddCopyEffectToGameObject(obj, viewData.jinjieEffect, true);





        if (viewData.JinJieFlyEffObjs != null)
        {


            for (int i = 0; i < viewData.JinJieFlyEffObjs.Length; i++)
            {
                AddCopyEffectToGameObject(obj, viewData.JinJieFlyEffObjs[i]);
            }
        }

    }

    /// <summary>
    /// Effect for the model's base stand.
    /// </summary>
    private void OnLoadDiZuoEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (null == viewData)
        {
            return;
        }

        AddCopyEffectToGameObject(obj, viewData.dizuoEffect, true);
    }

    /// <summary>
    /// Inverted mapping: true sets IsAutoBuy false and shows 0 diamonds, false enables auto-buy and
    /// shows jingzuanNum. material.Reposition lays the cost row out again after the label changes.
    /// </summary>
    public void OnChangeAutoBuy(bool value)
    {
		MountWindowManager.GetInstance().IsAutoBuy = !value;

        if (!value)
        {
            viewData.moneyNumLabel.text = jingzuanNum.ToString();
			viewData.material.Reposition();
        }
        else
        {
            viewData.moneyNumLabel.text = "0";
			viewData.material.Reposition();
        }
    }

    /// <summary>
    /// The culture and advance buttons share one press handler, which gets both press and release.
    /// Clicking the drag control plays the stand animation.
    /// </summary>
    private void InitListener()
    {

        UIEventListener.Get(viewData.mountHuanhuaButton).onClick = OnClickOpenHuanHuaEvent;                                 //坐骑幻化打开
        UIEventListener.Get(viewData.costItemObject).onClick = OnToggleCostItemObjectTips;
        DragPhotoContorl drag = viewData.contorl.GetComponent<DragPhotoContorl>();
        if (null != drag)
        {
            drag.onClickEvent = PlayAnimationStand;
        }
        UIEventListener.Get(viewData.cultureButton).onPress = OnPressCulOrAdvButton;                                         //培养按钮触发
        UIEventListener.Get(viewData.advanceButton).onPress = OnPressCulOrAdvButton;                                         //进阶按钮触发
        UIEventListener.Get(viewData.explainButton).onClick = OpenExplainPanel;                                              //说明按钮
        // Top grade with every stat full leaves nothing to spend on, so the action button and its
        // cost are hidden.
        if (mountGrade == 0 && isAttributeAllFull)
        {
            viewData.CulOrAdvButton.SetActive(false);
            viewData.culOrAdvCostContainer.SetActive(false);
        }

    }
    /// <summary>
    /// Handles both press and release. A press sends one request at once only if more than saveTime
    /// has passed since the last immediate send, then arms hold-repeat with a 1 s first interval. A
    /// release stops repeating. Example: presses at 10.0 s and 10.3 s send once; the second only
    /// restarts the hold timer.
    /// </summary>
    private void OnPressCulOrAdvButton(GameObject go, bool state)
    {

        // Also reached on a synthetic release from SetCurrentStateIsAdvance, which then only hides
        // the action area.
        if (mountGrade == 0 && isAttributeAllFull && null != viewData.CulOrAdvButton)
		{
            viewData.CulOrAdvButton.SetActive(false);
            viewData.culOrAdvCostContainer.SetActive(false);
            return;
        }

        if (state)
        {
            // pressTimeStart starts at 0, so the first press goes through once the app has run
            // longer than saveTime.
            if (Time.realtimeSinceStartup - pressTimeStart > saveTime)
            {
                OnClickButtonEvent(go);
                OnSendCulOrAdvPlay();
                pressTimeStart = Time.realtimeSinceStartup;
            }

            // The timer resets on every press, so a new hold waits a full second before its first
            // repeat.
            isPressButton = true;

            pressTime = 0;
            timeinterval = 1.0f;
        }
        else
        {
            isPressButton = false;
        }
    }

    /// <summary>
    /// Called from Close. Clearing IsFristOpen stops ring easing in VTick and makes the next
    /// refresh set rings directly; clearing currContent makes the next refresh parse bless units
    /// again.
    /// </summary>
    void RemoveListener()
    {
        IsFristOpen = false;
        currContent = null;
    }

    #region 说明按钮逻辑
    /// <summary>
    /// Shows the explain panel and turns the model camera off until CloseExplainPanel turns it back
    /// on. All four close buttons get the same handler, set with = so reopening does not stack
    /// handlers.
    /// </summary>
    private void OpenExplainPanel(GameObject go)
    {
        if (null == viewData)
        {
            return;
        }
        if (null != viewData.explain)
        {
            viewData.explain.SetActive(true);         //培养/进阶 说明按钮
        }
        if (null != viewData.modleCamera)
        {
            viewData.modleCamera.SetActive(false);    //坐骑模型停止渲染
        }

        if (null != viewData.explainCloseButton)
        {
            UIEventListener.Get(viewData.explainCloseButton).onClick = CloseExplainPanel;  //说明关闭按钮
        }
        if (null != viewData.knowExplainButton)
        {
            UIEventListener.Get(viewData.knowExplainButton).onClick = CloseExplainPanel;  //说明我知道了
        }

        if (null != viewData.upgradeKnowBut)
        {
            UIEventListener.Get(viewData.upgradeKnowBut).onClick = CloseExplainPanel;  //说明我知道了
        }
        if (null != viewData.upgradeExplainCloBut)
        {
            UIEventListener.Get(viewData.upgradeExplainCloBut).onClick = CloseExplainPanel;  //说明我知道了
        }
    }

    /// <summary>
    /// Does nothing unless both the panel and the model camera exist, so the camera is never turned
    /// on without the panel being hidden too.
    /// </summary>
    private void CloseExplainPanel(GameObject go)
    {
        if (null == viewData || null == viewData.explain || null == viewData.modleCamera)
        {
            return;
        }
        viewData.explain.SetActive(false);              //培养/进阶 说明按钮
        viewData.modleCamera.SetActive(true);           //开启坐骑模型渲染
    }
    #endregion

    /// <summary>
    /// Shows tips for the item the current mode uses; before any refresh currContent is null and id
    /// 0 is passed.
    /// </summary>
    private void OnToggleCostItemObjectTips(GameObject go)
    {
        int id = 0;
        if (null != currContent)
        {
            // _canAdvance chooses between advance and culture items, the same rule the cost checks
            // use.
            id = _canAdvance ? currContent.advancedUseItemId : currContent.cultureUseItemId;
        }
        ItemTipsWindowManager.GetInstance.ShowItemTips(id);
    }

    #region 坐骑幻化逻辑
    /// <summary>
    /// Builds the carousel. It hides the main panels, destroys earlier entries under mountModelShow
    /// and instantiates one template per mount id that has a table row. The entry whose model
    /// matches currMount is marked selected, and each model load is started with its entry as the
    /// parameter.
    /// </summary>
    void OnClickOpenHuanHuaEvent(GameObject go)
    {
        if (!MountWindowManager.GetInstance().IsOpen || null == viewData)
        {
            return;
        }
        if (null != viewData.explain)
        {
            viewData.explain.SetActive(false);
        }

        if (null != viewData.modleCamera)
        {
            viewData.modleCamera.SetActive(true);
        }

        if (null != viewData.mountHuanHua)
        {
            viewData.mountHuanHua.SetActive(true);
        }
        if (null != viewData.mountShowPanel)
        {
            viewData.mountShowPanel.SetActive(false);
        }
        if (null != viewData.paramUpPanel)
        {
            viewData.paramUpPanel.SetActive(false);
        }
        if (null != viewData.AdvPanel)
        {
            viewData.AdvPanel.SetActive(false);
        }
        if (null != viewData.explainButton)
        {
            viewData.explainButton.SetActive(false);
        }

        // Mount ids the player may switch to, in the manager's order; the strip follows this
        // order.
        List<int> HuanHuaList = MountWindowManager.GetInstance().GetHuanHuaMountList;
        if (null != mountHuanHuaList)
        {
            mountHuanHuaList.Clear();
        }

        if (null != viewData.totalMountPanel)
        {
            viewData.totalMountPanel.SetActive(false);
        }
        if (null != viewData.mountModelShow)
        {
            // Removes entries from a previous opening so they do not pile up.
            viewData.mountModelShow.DestroyChildren();
        }
        if (null != viewData.m_Camare)
        {
            viewData.m_Camare.sourceCamera = AnOtherFireManager.GetInstance().GetCameraUI();
        }
        if (null != HuanHuaList)
        {
            for (int i = 0; i < HuanHuaList.Count; i++)
            {
                Table_MountContent table = TableManager.GetMountContent(HuanHuaList[i]);
                if (table == null) continue;

                // Without the template the method returns here, so arrows, listeners, positioning
                // and hiding are not set up.
                if (null == viewData.tempCurObj)
                {
                    return;
                }

                GameObject mountObj = (GameObject)Instantiate(viewData.tempCurObj);            // fire model  item icon
                if (null == mountObj)
                {
                    continue;
                }

                if (null != viewData.mountModelShow)
                {
                    mountObj.transform.parent = viewData.mountModelShow.transform;		  // let the model as child of container
                }

                // Names the entry after the mount id, padded to two digits: 7 becomes "07".
                // OnLoadLineMountModelOver parses the name back with int.Parse to find the table
                // row.
                mountObj.name = HuanHuaList[i] < 10 ? string.Format("0{0}", HuanHuaList[i]) : HuanHuaList[i].ToString();
                mountObj.transform.localScale = Vector3.one;

                mountHuanhuaData temp = mountObj.GetComponent<mountHuanhuaData>();          //  control script
                if (temp == null)
                {
                    continue;
                }

                temp.mountId = HuanHuaList[i];

                // Matched by model id, not mount id, so the entry that shares the current model's
                // id is centred and becomes the drag target.
                if (table.modelId == currMount.modelId)
                {
                    temp.isSelect = true;
                    mountModelIndex = i;

                    if (null != viewData.mountShowCotorlr && null != viewData.mountShowCotorlr.GetComponent<DragPhotoContorl>())
                    {
                        viewData.mountShowCotorlr.GetComponent<DragPhotoContorl>().target = mountObj.transform;
                    }
                }
                else
                {
                    temp.isSelect = false;
                }

                if (null != mountHuanHuaList)
                {
                    mountHuanHuaList.Add(temp);
                }

                string path = TableManager.GetModelPathById(table.modelId);

                // The entry is passed as the load parameter; the callback parents the loaded model
                // under that entry's mountModel.
                ResourceLoad.Load(path, OnLoadLineMountModelOver, null, mountObj, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
            }
        }

        // The carousel reuses the stat strings cached by the last refresh.
        if (null != viewData.attackLabel && attack != null)
        {
            viewData.attackLabel.text = attack.ToString();
        }
        if (null != viewData.defenceLabel && defence != null)
        {
            viewData.defenceLabel.text = defence.ToString();
        }
        if (null != viewData.hplimitLabel && hp != null)
        {
            viewData.hplimitLabel.text = hp.ToString();
        }
        if (null != viewData.mplimitLabel && mp != null)
        {
            viewData.mplimitLabel.text = mp.ToString();
        }

        // The back button now leaves the carousel instead of closing the window.
        DiKuangWindowManager.GetInstance().ChangeBtn(false, GoBackMountHuanHua);

        if (null != viewData.mountShowLeft)
        {
            // Handlers are added with +=. GoBackMountHuanHua removes them only while the carousel
            // is still active, so each opening is matched by one removal.
            UIEventListener.Get(viewData.mountShowLeft).onPress += OnPressShowAllMounts;
        }
        if (null != viewData.mountShowRight)
        {
            UIEventListener.Get(viewData.mountShowRight).onPress += OnPressShowAllMounts;
        }

        if (null != viewData.mountShowLeft)
        {
            UIEventListener.Get(viewData.mountShowLeft).onClick += OnClickMountHuanHuaLeftEvent;
        }
        if (null != viewData.mountShowRight)
        {
            UIEventListener.Get(viewData.mountShowRight).onClick += OnClickMountHuanHuaRightEvent;
        }
        if (null != viewData.huanhuButton)
        {
            UIEventListener.Get(viewData.huanhuButton).onClick += OnClickMountHuanHuaEvent;
        }

        if (null != viewData.mountModelShow)
        {
            viewData.mountModelShow.Reposition();
        }

        // Positions the strip on the selected entry first, so HideMountsOfOutsideScene keeps the
        // right neighbours visible.
        InitMountHuanHuaView();
        HideMountsOfOutsideScene();
    }

    /// <summary>
    /// Sends the switch request for the centred entry only when no slide is running and the index
    /// is inside the list.
    /// </summary>
    public void OnClickMountHuanHuaEvent(GameObject go)
    {
        if (!isLeftMountHuanHua && !isRightMountHuanHua)
        {
            if (mountModelIndex < 0 || mountModelIndex >= mountHuanHuaList.Count || null == mountHuanHuaList)
            {
                return;
            }
            MountWindowManager.GetInstance().SendMountHuanHua(mountHuanHuaList[mountModelIndex].mountId);
        }
    }

    /// <summary>
    /// Leaves the carousel. It restores the main back action, unhooks the carousel handlers while
    /// the carousel is still active, shows the main panels, then redraws from currMount.
    /// </summary>
    public void GoBackMountHuanHua()                                 
    {
        viewData.explainButton.SetActive(true);

        DiKuangWindowManager.GetInstance().ChangeBtn(true, GoBackFunction);
        // Handlers are removed only while the carousel is still visible, so a second call after it
        // is hidden does not touch them.
        if (viewData.mountHuanHua.activeSelf)
        {
            UIEventListener.Get(viewData.mountShowLeft).onPress -= OnPressShowAllMounts;
            UIEventListener.Get(viewData.mountShowRight).onPress -= OnPressShowAllMounts;


            UIEventListener.Get(viewData.mountShowLeft).onClick -= OnClickMountHuanHuaLeftEvent;
            UIEventListener.Get(viewData.mountShowRight).onClick -= OnClickMountHuanHuaRightEvent;
            UIEventListener.Get(viewData.huanhuButton).onClick -= OnClickMountHuanHuaEvent;
        }
        
        // Must come before SetMountAttrEvent, which returns early while mountHuanHua is active.
        viewData.mountHuanHua.SetActive(false);
        viewData.mountShowPanel.SetActive(true);
        viewData.totalMountPanel.SetActive(true);
        viewData.paramUpPanel.SetActive(true);
        viewData.AdvPanel.SetActive(true);

		SetMountAttrEvent(currMount, false);
		mountAnimationPlayStand(mountModel);
    }

    /// <summary>
    /// On an arrow press, turns every hidden carousel entry and its sibling named UI_beibao_juese
    /// back on so neighbours are visible during the slide; HideMountsOfOutsideScene hides them
    /// again when the slide ends.
    /// </summary>
    private void OnPressShowAllMounts(GameObject go, bool state)
    {
        if (!state)
        {
            return;
        }

        for (int i = 0; i < mountHuanHuaList.Count; i++)
        {
            mountHuanhuaData hData = mountHuanHuaList[i];
            if (!hData.mountModel.activeSelf)
            {
                hData.mountModel.SetActive(true);
                mountAnimationPlayStand(hData.mountModel);

                GameObject obj = hData.mountModel.transform.parent.FindChild("UI_beibao_juese").gameObject;
                if (null != obj)
                {
                    obj.SetActive(true);
                }
            }
        }
    }

	private void mountAnimationPlayStand(GameObject mount)
	{
        if (null == mount)
        {
            return;
        }
	}

	/// <summary>
	/// Delayed-invoke callback. Once the model has a bodyctrl child it cancels the invoke by name
	/// and loops the stand clip; until then it does nothing.
	/// </summary>
	private void mountAnimationEvent(object go, ref bool cancelCallBack)
	{
		if (null == go)
		{
			return;
		}

		GameObject mount = (GameObject)go;

		Transform bodyctrl = TTools.GetChildByName(mount.transform, "bodyctrl");

		if (null != bodyctrl)
		{
			TDelayInvok.Instance.CancelInvoke("mountAnimationEvent");

			Animation anim = bodyctrl.GetComponent<Animation>();

			if (null == anim)
			{
				return;
			}

			// Loops both the clip and the component so stand keeps playing after it ends.
			anim.GetClip("stand").wrapMode = WrapMode.Loop;
			anim.wrapMode = WrapMode.Loop;
			anim.Play("stand");
		}
	}

    /// <summary>
    /// Left arrow selects the previous entry. Moving to index-1 makes selectTargetMount raise the
    /// target x by 500, so the strip slides toward +x and the right flag is set. Ignored at index
    /// 0, during a slide, or with one entry.
    /// </summary>
    void OnClickMountHuanHuaLeftEvent(GameObject go)
    {
        // exceptions
        if (isLeftMountHuanHua || isRightMountHuanHua || mountHuanHuaList.Count <= 1)
        {
            return;
        }

        // change model to move right
        if (mountModelIndex > 0)
        {
            selectTargetMount(mountModelIndex - 1, mountModelIndex);
            // VTick moves the strip toward tempPos until it reaches it, then clears this flag.
            isRightMountHuanHua = true;
        }

        // determine show left or right
        SetMountArrowState(mountModelIndex, mountHuanHuaList.Count - 1);
    }

    /// <summary>
    /// Right arrow selects the next entry; the target x drops by 500, so the strip slides toward
    /// -x. Ignored at the last index, during a slide, or with one entry.
    /// </summary>
    void OnClickMountHuanHuaRightEvent(GameObject go)
    {
        // exceptions
        if (isLeftMountHuanHua || isRightMountHuanHua || mountHuanHuaList.Count <= 1)
        {
            return;
        }

        // change model to move left
        if (mountModelIndex < mountHuanHuaList.Count - 1)
        {
            selectTargetMount(mountModelIndex + 1, mountModelIndex);
            isLeftMountHuanHua = true;
        }

        // determine show left or right
        SetMountArrowState(mountModelIndex, mountHuanHuaList.Count - 1);
    }

    // not the selected model on left , the selected model on right
    void selectTargetMount(int targetIndex, int currentIndex)
    {
        // judge the select state
        if (null != mountHuanHuaList)
        {
            // Moves the selected state off the current entry and onto the target, each only if its
            // index is inside the list.
            if (mountHuanHuaList.Count > currentIndex && null != mountHuanHuaList[currentIndex])
            {
                mountHuanHuaList[currentIndex].CancelThisModel();
            }

            if (mountHuanHuaList.Count > targetIndex && null != mountHuanHuaList[targetIndex])
            {
                mountHuanHuaList[targetIndex].SelectThisModel();
            }
        }

        // change control target , when mount Hua changed
        if (null != viewData && null != viewData.mountShowCotorlr
            && null != viewData.mountShowCotorlr.GetComponent<DragPhotoContorl>()
            && mountHuanHuaList.Count > targetIndex && null != mountHuanHuaList[targetIndex])
        {
            viewData.mountShowCotorlr.GetComponent<DragPhotoContorl>().target = mountHuanHuaList[targetIndex].transform;
        }

        // calculate the offset
        Vector3 temp = Vector3.zero;
        if (null != viewData && null != viewData.mountModelShow)
        {
            temp = viewData.mountModelShow.transform.localPosition;
        }
        // Target is the strip's present x plus the slot change times -500. Example: strip at -1000
        // (index 2) moving to index 3 gives tempPos.x -1500; moving back to 1 gives -500.
        temp.x += ((int)targetIndex - (int)currentIndex) * (int)mountHuanHuaOffset;

        tempPos = temp;

        // change the index
        mountModelIndex = targetIndex;
    }

    mountHuanhuaData GetSelectMountData()
    {
        for (int i = 0; i < mountHuanHuaList.Count; i++)
        {
            mountHuanhuaData temp = mountHuanHuaList[i];

            if (temp.isSelect)
            {
                return temp;
            }
        }

        return null;
    }

    /// <summary>
    /// Snaps the strip to x = index times -500 for the entry flagged selected and updates the
    /// arrows. With no entry flagged, the strip stays put and the arrows keep their state.
    /// </summary>
    void InitMountHuanHuaView()
    {
        // select the current item(fire) , cancle others
        for (int i = 0; i < mountHuanHuaList.Count; i++)
        {
            mountHuanhuaData temp = mountHuanHuaList[i];

            if (temp.isSelect)
            {
                // Example: selected index 2 puts the strip at -1000 so that entry sits at the
                // centre.
                float xPos = (int)i * (int)mountHuanHuaOffset;
                Vector3 pos = viewData.mountModelShow.transform.localPosition;
                pos.x = xPos;
                viewData.mountModelShow.transform.localPosition = pos;

                temp.SelectThisModel();
                SetMountArrowState(i, mountHuanHuaList.Count - 1);
            }
        }
    }

    /// <summary>
    /// i is the current index and p the last index. With p 0 (one entry) both arrows hide; at the
    /// first index only right shows; at the last only left shows; otherwise both. Example: three
    /// entries at index 2 show only left.
    /// </summary>
    void SetMountArrowState(int i, int p)
    {
        if (p == 0)
        {
            // hide the arrow
            viewData.mountShowLeft.SetActive(false);
            viewData.mountShowRight.SetActive(false);
        }
        else if (i == 0)
        {
            viewData.mountShowLeft.SetActive(false);
            viewData.mountShowRight.SetActive(true);
        }
        else if (i == p)
        {
            viewData.mountShowLeft.SetActive(true);
            viewData.mountShowRight.SetActive(false);
        }
        else
        {
            viewData.mountShowLeft.SetActive(true);
            viewData.mountShowRight.SetActive(true);
        }
    }

    /// <summary>
    /// Model load callback for one carousel entry. The parameter is the entry whose name holds the
    /// mount id, and the model goes under its mountModel child.
    /// </summary>
    void OnLoadLineMountModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        GameObject hcontainer = parameter as GameObject;
        if (null == hcontainer || obj == null)
        {
            return;
        }
        // int.Parse reads back the padded name, e.g. "07" gives 7.
        Table_MountContent table = TableManager.GetMountContent(int.Parse(hcontainer.name));
        GameObject mYingJi = (GameObject)Instantiate(obj) as GameObject;
        mYingJi.SetActive(true);
        if (null != hcontainer.GetComponent<mountHuanhuaData>() && null != hcontainer.GetComponent<mountHuanhuaData>().mountModel)
        {
            mYingJi.transform.parent = hcontainer.GetComponent<mountHuanhuaData>().mountModel.transform;
        }

        if (null != table)
        {
            // Scaled to 130 times the row's modelSize, e.g. modelSize 1.2 gives 156; without a
            // table row the prefab's own scale is kept.
            mYingJi.transform.localScale = Vector3.one * 130.0f * table.modelSize;
        }
        mYingJi.transform.localRotation = Quaternion.identity;
        //模型位置处理 坐骑
        if (hcontainer.name.Equals("70"))
        {
            // The entry named 70 gets a vertical offset of -250; every other model sits at the
            // origin.
            mYingJi.transform.localPosition = new Vector3(0, -250, 0);
        }
        else
        {
            mYingJi.transform.localPosition = Vector3.zero;
        }
        TTools.SetLayerModel(mYingJi.transform, LayerMask.NameToLayer("U3D"));

        mountAnimationPlayStand(mYingJi);
    }

    #endregion

    /// <summary>
    /// Starts only the visual side of a culture or advance action; callers send the request with
    /// OnSendCulOrAdvPlay right after. With too few items and no affordable auto-buy it stops
    /// hold-repeat and returns before any effect plays.
    /// </summary>
    public void OnClickButtonEvent(GameObject go)
    {
        if (!hasEnoughItemToCultureOrAdvance())
        {
            isPressButton = false;
            return;
        }

        GameObject effectObj = null;

        // Culture mode uses peiyangEffect if present; advance mode, or a missing peiyangEffect,
        // falls back to jinjieEffect.
        if (!_canAdvance && null != viewData.peiyangEffect)
        {
            effectObj = (GameObject)Instantiate(viewData.peiyangEffect);
        }
        else if (null != viewData.jinjieEffect)
        {
            effectObj = (GameObject)Instantiate(viewData.jinjieEffect);// 进阶
        }
        if (effectObj == null)
        {
            return;
        }

        // Both modes parent the copy under peiyangEffect's parent.
        effectObj.transform.parent = viewData.peiyangEffect.transform.parent;

        // The copy flies along a half parabola toward effectTop over 0.8 s, starting at the cost
        // item icon.
        Parabola_Half halfPara = effectObj.AddComponent<Parabola_Half>();
		halfPara.duration = 0.8f;
        halfPara.top = viewData.effectTop.transform;

        effectObj.transform.position = viewData.useItemIcon.transform.position;
        // PlayOverDevEffect destroys the copy when the flight ends.
        halfPara.onEnd = PlayOverDevEffect;
        PlayAdvanceOrCultureEffect();
    }

    /// <summary>
    /// True with enough items, or with auto-buy on and enough diamonds for the shortfall.
    /// </summary>
    bool hasEnoughItemToCultureOrAdvance()
    {
		if (hasEnoughItemToUpgradeMount)
		{
			return true;
		}

		if (MountWindowManager.GetInstance().IsAutoBuy && hasEnoughDiamondCountToUpgradeMount)
		{
			return true;
		}

		return false;
    }

    /// <summary>
    /// Marks each cost label by whether its own check passes.
    /// </summary>
    public void UpdateCostTextColor()
    {
        if (null != viewData)
        {
            ChangeTextColorBy(viewData.itemNumLabel, hasEnoughItemToUpgradeMount);
            ChangeTextColorBy(viewData.moneyNumLabel, hasEnoughDiamondCountToUpgradeMount);
        }
    }

    /// <summary>
    /// When the check fails, prefixes the [ff3333] colour tag; removing any existing tag first
    /// keeps repeated calls from stacking it. For itemNumLabel, the "[-]" written after the count
    /// ends the colour, so only the owned count is coloured, as in "[ff3333]3[-]/5".
    /// </summary>
    void ChangeTextColorBy(UILabel label, bool isWhite)
    {
        if (isWhite)
        {
            label.text = label.text.Replace("[ff3333]", string.Empty);
        }
        else
        {
            label.text = string.Format("{0}{1}", "[ff3333]", label.text.Replace("[ff3333]", string.Empty));
        }
    }

    /// <summary>
    /// Looks up the mode's item in the bag and compares its ItemNum with the needed size. With
    /// currContent null it checks item id 0 against size 0.
    /// </summary>
    public bool hasEnoughItemToUpgradeMount
    {
        get
        {
            int itemId = 0, useItemSize = 0;
            if (null != currContent)
            {
                itemId = _canAdvance ? currContent.advancedUseItemId : currContent.cultureUseItemId;
                useItemSize = _canAdvance ? currContent.advancedUseItemSize : currContent.cultureUseItemSize;
            }

			ItemInfo itemInfo = null;
            if (null != PlayerGameInfo.GetInst().GoodsInfo)
            {
                itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(itemId);
            }
            if (null != itemInfo && itemInfo.ItemNum >= useItemSize)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Prices the shortfall: needed count minus count in the bag, times the shop price, against
    /// current plus bound diamonds. Example: need 5, own 2, price 10 costs 30, so 30 diamonds or
    /// more returns true. Without a shop entry for the item it returns false.
    /// </summary>
    public bool hasEnoughDiamondCountToUpgradeMount
    {
        get
        {
            int itemId = _canAdvance ? currContent.advancedUseItemId : currContent.cultureUseItemId;
            int itemCountInBag = PlayerGameInfo.GetInst().GoodsInfo.GetItemTotalCountByID(itemId);
            int withoutUsedCountSize = _canAdvance ? currContent.advancedUseItemSize : currContent.cultureUseItemSize;
            withoutUsedCountSize = withoutUsedCountSize - itemCountInBag;
            
            int diamondCount = PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount + PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount;
            ProductInfo product = ResourcesManager.GetInst().GetProductInfoByProductId(itemId);
            if (null != product)
            {
                int costValue = product.productPrice * withoutUsedCountSize;

                if (diamondCount >= costValue)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Restarts the first PlayEffectParticle found on the object or its children; objects without
    /// one are skipped.
    /// </summary>
    void PlayEffectParticleOfChild(GameObject go)
    {
        PlayEffectParticle pp = go.GetComponentInChildren<PlayEffectParticle>();

        if (null != pp)
        {
            pp.PlayParticle();
        }
    }

    /// <summary>
    /// Advance mode shows one ready effect. Culture mode shows the ready effect only for open stats
    /// whose ring target is below 1, so full stats stay quiet. Cullose and the next refresh turn
    /// them off.
    /// </summary>
    void PlayAdvanceOrCultureEffect()
    {
        if (_canAdvance)
        {
            viewData.readyJinjieEffect.SetActive(true);
        }
        else
        {
            if (isOpenAttack && attackMoveLine < 1.0f)
            {
	            viewData.readyAttackEffect.SetActive(true);
                PlayEffectParticleOfChild(viewData.readyAttackEffect);
            }
            if (isOpenDefence && defenceMoveLine < 1.0f)
            {
	            viewData.readyDefenceEffect.SetActive(true);
                PlayEffectParticleOfChild(viewData.readyDefenceEffect);
            }
            if (isOpenHp && hpMoveLine < 1.0f)
            {
	            viewData.readyHpEffect.SetActive(true);
                PlayEffectParticleOfChild(viewData.readyHpEffect);
            }
            if (isOpenMp && mpMoveLine < 1.0f)
            {
	            viewData.readyMpEffect.SetActive(true);
                PlayEffectParticleOfChild(viewData.readyMpEffect);
            }
        }
    }

    /// <summary>
    /// End callback of the flight; addValue is not used.
    /// </summary>
    public void PlayOverDevEffect(Parabola_Half parabola_Half, int addValue)
    {
        UnityEngine.Object.DestroyImmediate(parabola_Half.gameObject);
    }

    /// <summary>
    /// Builds the request flags: first byte 1 for advance and 0 for culture, second byte 1 when
    /// auto-buy is on. With auto-buy on and too few diamonds, it hides the model camera and opens
    /// the shortage prompt instead of sending.
    /// </summary>
    void OnSendCulOrAdvPlay()
    {
        byte cro = (byte)0;
        byte isbuy = (byte)1;

        if (_canAdvance)
        {
            cro = (byte)1;
        }
        else
        {
            cro = (byte)0;
        }
        if (MountWindowManager.GetInstance().IsAutoBuy)
        {
            isbuy = (byte)1;
        }
        else
        {
            isbuy = (byte)0;
        }
        if(isbuy == 1 )
        {
            if(!hasEnoughDiamondCountToUpgradeMount)
            {
                if (null != viewData && null != viewData.modleCamera)
                {
                    viewData.modleCamera.SetActive(false);
                }
                // GoToVipWindow gets the answer: yes closes this window and opens diamond
                // purchase, no turns the model camera back on.
                ConfirmWindowManager.GetInstance.JingZuanBuzu(GoToVipWindow);
            }
            else
            {
                MountWindowManager.GetInstance().SendCulOrAdvEvent(cro, isbuy);
            }
        }
        else
        {
            MountWindowManager.GetInstance().SendCulOrAdvEvent(cro, isbuy);
        }
    }

    void GoToVipWindow(bool state, object data)
    {
        if (state)
        {
            MountWindowManager.GetInstance().Close();
            VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
        }
        else if (null != viewData && null != viewData.modleCamera)
        {
            viewData.modleCamera.SetActive(true);
        }
    }

	/// <summary>
	/// Redraws the window for a mount. It caches the row and MountInfo, then, unless the carousel
	/// is open, fills labels and decides between advance mode (all culture counts at their sizes
	/// and a next grade) and culture mode, prices the cost and sets the button. Finally it marks
	/// the first refresh done and may start the guide.
	/// </summary>
	public void SetMountAttrEvent(MountInfo info ,bool isOpenObj)
	{
		if (info == null)
		{
			return;
		}

        // A null info or a mount id without a table row returns before any state changes.
        Table_MountContent mount = TableManager.GetMountContent(info.mountId);
		if(null == mount)
		{
			return;
		}


        currMount = info;
		// Bless units are parsed only for the first mount shown or after the mount id changes; the
		// bless labels are redrawn at the same time.
		if(currContent == null || currContent.tempId != info.mountId)
		{
			SetCurPropUintValues(mount.propperUint, info.blessVelue);
		}

        currContent = mount;

        // While the carousel is open only the cached row and info change; GoBackMountHuanHua
        // redraws after hiding it.
        if (null == viewData || null == viewData.mountHuanHua || viewData.mountHuanHua.activeSelf || null == info.attrList)
        {
            return;
        }

		// Stats missing from the list keep their previous strings, and keys outside this switch
		// are ignored.
		for(int i = 0; i < info.attrList.Count; i++)
		{
			MountAttr attr = info.attrList[i];

			if(null == attr)
			{
				continue;
			}

			switch(attr.attrKey)
			{
			case (int)MountAttrEnum.MOUNT_ALL_ATT:
				attack = attr.value.ToString();
				break;
				
			case (int)MountAttrEnum.MOUNT_ALL_DEFENCE:
				defence = attr.value.ToString();
				break;
				
			case (int)MountAttrEnum.MOUNT_ALL_HP:
				hp = attr.value.ToString();
				break;
				
			case (int)MountAttrEnum.MOUNT_ALL_MP:
				mp = attr.value.ToString();
				break;
            case (int)MountAttrEnum.MOUNT_ALL_FORCE:
				battle = attr.value;
				break;
				
			case (int)MountAttrEnum.MOUNT_MOVE_SPEED:
				move = attr.value.ToString();
				break;
			}
		}
	
		// find active camera
		if(null != viewData.camearView && null == viewData.camearView.sourceCamera)
		{
			// Finds the scene object named Camera only while no source camera is set.
			GameObject camearSource = GameObject.Find("Camera");
			if(null != camearSource)
			{
				viewData.camearView.sourceCamera = camearSource.GetComponent<Camera>();
			}
		}

		//set fire model
		if(mountModelId != mount.modelId)
		{
			// Reloads the main model only when the model id changes, so stat-only refreshes keep
			// the same instance.
			SetMountModelObj(mount.modelId, mount);
		}

		//set mount Hua
        if (null != viewData.mountHuanHua)
        {
            viewData.mountHuanHua.SetActive(false);
        }

		//set show panel

        if (null != viewData.mountShowPanel)
        {
            viewData.mountShowPanel.SetActive(true);
        }

		//set param panel
        if (null != viewData.paramUpPanel)
        {
            viewData.paramUpPanel.SetActive(true);
        }

        if (null != viewData.mountName)
        {
            viewData.mountName.text = mount.name;                                    // mount name
        }
        // Stored for the top-grade checks in the press handler, VTick and SetPeiYangPanel.
        mountGrade = mount.advSuccessTempId;                                     // record the grade of mount
        if (null != viewData.moveSpeedObj)
        {
            viewData.moveSpeedObj.SetActive(true);                                   // speed value
        }
        if (null != viewData.moveSpeedLabel)
        {
            viewData.moveSpeedLabel.text = move;
        }
        if (null != viewData.attackLabel)
        {
            viewData.attackLabel.text = attack;
        }
        if (null != viewData.defenceLabel)
        {
            viewData.defenceLabel.text = defence;                                // defence value
        }

        if (null != viewData.hplimitLabel)
        {
            viewData.hplimitLabel.text = hp;                                     // hp value
        }

        if (null != viewData.mplimitLabel)
        {
            viewData.mplimitLabel.text = mp;
        }

        if (null != viewData.attackMix)
        {
			viewData.attackMix.SetCombatPowerStr(battle);
        }

		//reset effects 
        if (null != viewData.readyAttackEffect)
        {
            // Ready effects from the previous action are switched off on every redraw.
            viewData.readyAttackEffect.SetActive(false);
        }
        if (null != viewData.readyDefenceEffect)
        {
            viewData.readyDefenceEffect.SetActive(false);
        }
        if (null != viewData.readyHpEffect)
        {
            viewData.readyHpEffect.SetActive(false);
        }
        if (null != viewData.readyMpEffect)
        {
            viewData.readyMpEffect.SetActive(false);
        }

        //check grade can advance
        Table_ItemContent itemContent;
        // Advance mode needs each stat's culture count equal to its size and a non-zero next
        // grade; everything else falls to culture mode.
        if (info.attackCultureNum == mount.attackCultureSize && info.defenceCultureNum == mount.defenceCultureSize && info.hpCultureNum == mount.hpCultureSize && info.mpCultureNum == mount.mpCultureSize && mount.advSuccessTempId != 0)
        {
            //reset PeiYnag Panel
            if (curMountPanelType == MountPanelType.None && null != viewData.paramUpProper)
            {
                // On the first refresh the culture overlay hides at once; coming from PeiYang it
                // hides at the end of the 1.7 s transition below.
                viewData.paramUpProper.SetActive(false);//关闭培养属性加成显示
            }

            if (null != viewData.blessProper)
            {
                viewData.blessProper.SetActive(true);//进阶祝福属性打开
            }

            if (null != viewData.moveSpeedObj)
            {
                viewData.moveSpeedObj.SetActive(true);
            }
            if (null != viewData.attackObj)
            {
                viewData.attackObj.SetActive(true);
            }
            if (null != viewData.defenceObj)
            {
                viewData.defenceObj.SetActive(true);
            }
            if (null != viewData.hplimitObj)
            {
                viewData.mplimitObj.SetActive(true);
            }
            if (null != viewData.hplimitObj)
            {
                viewData.hplimitObj.SetActive(true);
            }
            // Transition from culture to advance. It hides the culture rows and max effects and
            // shrinks each progress object to zero over 0.75 s. At 1 s each fly effect jumps to
            // its progress object and tweens toward effectTop over 0.5 s; at 1.7 s the culture
            // overlay and fly effects hide. The callbacks check viewData in case the window has
            // gone.
            if (curMountPanelType == MountPanelType.PeiYang)    //处在培养界面进阶
            {
				if(null != viewData.PeiYangAttackPro)
				{
					viewData.PeiYangAttackPro.SetActive(false);
				}
				if(null != viewData.PeiYangDefencePro)
				{
					viewData.PeiYangDefencePro.SetActive(false);
				}
				if(null != viewData.PeiYangHpPro)
				{
					viewData.PeiYangHpPro.SetActive(false);
				}
				if(null != viewData.PeiYangMpPro)
				{
					viewData.PeiYangMpPro.SetActive(false);
				}

                if (null != viewData.attackMaxEffect)
                {
                    viewData.attackMaxEffect.SetActive(false);
                }
                if (null != viewData.hpMaxEffect)
                {
                    viewData.hpMaxEffect.SetActive(false);
                }
                if (null != viewData.mpMaxEffect)
                {
                    viewData.mpMaxEffect.SetActive(false);
                }
                if (null != viewData.defenceMaxEffect)
                {
                    viewData.defenceMaxEffect.SetActive(false);
                }

                // A fly effect is shown only when it has a matching index in JinJieFlyEffObjs.
                if (viewData.PeiYangJingDuObjs != null)
                {
                    for (int i = 0; i < viewData.PeiYangJingDuObjs.Length; i++)
                    {
                        if (viewData.JinJieFlyEffObjs != null && viewData.JinJieFlyEffObjs.Length > i)
                        {
                            viewData.JinJieFlyEffObjs[i].SetActive(true);
                        }

                        if (viewData.PeiYangJingDuObjs != null && viewData.PeiYangJingDuObjs.Length > i)
                        {
                            viewData.PeiYangJingDuObjs[i].transform.localScale = Vector3.one;

                            // The culture branch sets these back to unit scale, undoing this
                            // shrink.
                            TweenScale.Begin(viewData.PeiYangJingDuObjs[i], 0.75f, Vector3.zero);
                        }
                    }

                }

                Tick.AddDelayCallback(1, delegate()
                {
                    if (null != viewData && viewData.JinJieFlyEffObjs != null)
                    {
                        for (int i = 0; i < viewData.JinJieFlyEffObjs.Length; i++)
                        {
                            if (viewData.JinJieFlyEffObjs[i] == null)
                            {
                                continue;
                            }

                            if (viewData.PeiYangJingDuObjs != null)
                            {
                                viewData.JinJieFlyEffObjs[i].transform.position = viewData.PeiYangJingDuObjs[i].transform.position;
                            }
                            if (null != viewData.effectTop)
                            {
                                TweenPosition.Begin(viewData.JinJieFlyEffObjs[i], 0.5f, viewData.effectTop.transform.localPosition);
                            }
                        }
                    }
                }
                );

                Tick.AddDelayCallback(1.7f, delegate()
                {
                    if (null != viewData && null != viewData.paramUpProper)
                    {
                        viewData.paramUpProper.SetActive(false);
                    }
                    
                    if (viewData.JinJieFlyEffObjs != null)
                    {
                        for (int i = 0; i < viewData.JinJieFlyEffObjs.Length; i++)
                        {
                            if (null != viewData.JinJieFlyEffObjs[i])
                            {
                                viewData.JinJieFlyEffObjs[i].SetActive(false);
                            }
                        }
                    }
                }
                );
            }

            // Set after the transition check, so the transition runs once per culture-to-advance
            // change.
            curMountPanelType = MountPanelType.JinJie;

            itemContent = TableManager.GetItemContent(mount.advancedUseItemId);


            // Labels are cleared and then appended with +=; UpdateCostTextColor adds the colour
            // tag afterwards.
            if (null != viewData.moneyNumLabel)
            {
                viewData.moneyNumLabel.text = string.Empty;
            }

            if (null != viewData.itemNumLabel)
            {
                viewData.itemNumLabel.text = string.Empty;
            }
            
            int totalcount = PlayerGameInfo.GetInst().GoodsInfo.GetItemTotalCountByID(mount.advancedUseItemId);
            if (null != viewData.itemNumLabel)
            {
                // Writes owned over needed, e.g. "3[-]/5", where [-] ends the colour tag added
                // later.
                viewData.itemNumLabel.text += string.Format("{0}[-]/{1}", totalcount, mount.advancedUseItemSize.ToString());
            }

            //set advancePanel

            if (null != viewData.AdvPanel)
            {
                // The advance panel shows the bless bar filled by UpdateBlessingLabel.
                viewData.AdvPanel.SetActive(true);
            }

            // bless panel
            UpdateBlessingLabel(info.blessVelue);

            //calculate the need of diamond
            if (itemContent != null)
            {
                // Price comes from the shop entry of the advance item; without one both
                // jingzuanNum and the label stay unchanged.
                ProductInfo product = ResourcesManager.GetInst().GetProductInfoByProductId(itemContent.id);
                if (null != product && null != viewData.moneyNumLabel)
                {
					// Shortfall is floored at zero: need 5 and own 2 at price 10 gives jingzuanNum
					// 30; owning 7 gives 0.
					int withoutUsedCountSize = mount.advancedUseItemSize - totalcount;
					if (withoutUsedCountSize < 0)
					{
						withoutUsedCountSize = 0;
					}
					jingzuanNum = product.productPrice * withoutUsedCountSize;

                    // The inverted toggle again: off means auto-buy, so the real price is shown;
                    // on shows 0.
                    if (!viewData.AutoBuyItemButton.value)
                    {
                        viewData.moneyNumLabel.text += jingzuanNum.ToString();
                    }
                    else
                    {
                        viewData.moneyNumLabel.text += "0";
                    }
                }
            }
            // Must come before UpdateCostTextColor, whose checks read _canAdvance to pick the
            // item.
            SetCurrentStateIsAdvance(true);
            UpdateCostTextColor();

        }
        else
        {
            // Culture mode shows the per-stat rows and the culture overlay that advance mode hid.
            if (null != viewData.PeiYangAttackPro)
            {
                viewData.PeiYangAttackPro.SetActive(true);
            }
            if (null != viewData.PeiYangDefencePro)
            {
                viewData.PeiYangDefencePro.SetActive(true);
            }
            if (null != viewData.PeiYangHpPro)
            {
                viewData.PeiYangHpPro.SetActive(true);
            }
            if (null != viewData.PeiYangMpPro)
            {
                viewData.PeiYangMpPro.SetActive(true);
            }
            if (null != viewData.paramUpProper)
            {
                viewData.paramUpProper.SetActive(true);
            }
            if (null != viewData.paramUpPanel && !viewData.paramUpPanel.activeInHierarchy)
            {
                viewData.paramUpPanel.SetActive(true);
            }


            if (viewData.PeiYangJingDuObjs != null)
            {
                for (int i = 0; i < viewData.PeiYangJingDuObjs.Length; i++)
                {
                    if (null != viewData.PeiYangJingDuObjs[i])
                    {
                        // Restores unit scale after a possible shrink from an earlier advance
                        // transition.
                        viewData.PeiYangJingDuObjs[i].transform.localScale = Vector3.one;

                    }
                }
            }

            // Set before SetPeiYangPanel so a later switch to advance sees PeiYang and plays the
            // transition.
            curMountPanelType = MountPanelType.PeiYang;

            //reset the peiYang pannel
            SetPeiYangPanel(mount, info);

            itemContent = TableManager.GetItemContent(mount.cultureUseItemId);


            if (null != viewData.moneyNumLabel)
            {
                viewData.moneyNumLabel.text = string.Empty;
            }

            if (null != viewData.itemNumLabel)
            {
                viewData.itemNumLabel.text = string.Empty;
            }
            
            int totalcount = PlayerGameInfo.GetInst().GoodsInfo.GetItemTotalCountByID(mount.cultureUseItemId);
            if (null != viewData.itemNumLabel)
            {
                // Writes owned over needed for the culture item, e.g. "3[-]/5".
                viewData.itemNumLabel.text += string.Format("{0}[-]/{1}", totalcount, mount.cultureUseItemSize.ToString());
            }

            //close advance Panel
            
            if (null != viewData.AdvPanel)
            {
                viewData.AdvPanel.SetActive(false);
            }

            #region this will calculate the diamond value
            // Same pricing as advance mode, using the culture item and size, with the shortfall
            // floored at zero.
            ProductInfo product2 = ResourcesManager.GetInst().GetProductInfoByProductId(itemContent.id);
            if (null != viewData.moneyNumLabel && null != product2)
            {
				int withoutUsedCountSize = mount.cultureUseItemSize - totalcount;
				if (withoutUsedCountSize < 0)
				{
					withoutUsedCountSize = 0;
				}
				jingzuanNum = product2.productPrice * withoutUsedCountSize;
				
                if (!viewData.AutoBuyItemButton.value)
                {
                    viewData.moneyNumLabel.text += jingzuanNum.ToString();
                }
                else
                {
                    viewData.moneyNumLabel.text += "0";
                }
            }
            #endregion

            // Switching to culture mode hides the advance button and shows cultureButton.
            SetCurrentStateIsAdvance(false);
            UpdateCostTextColor();
        }

        // load and set the cost item icon
        if (null != viewData.useItemIcon)
        {
            // itemContent is the item of whichever branch ran, so the icon matches the current
            // mode.
            IconManager.SetItemIcon(ResourcesReferenceTypeEnum.Mount, viewData.useItemIcon, itemContent.id);
        }

        // From here on SetPeiYangPanel eases rings and queues particles instead of setting rings
        // directly.
        IsFristOpen = true;

        // Guide step for culture: if the frame data and window exist, it sends one request and
        // then opens the close-window guide on the frame's close button.
        Action action = () =>
        {
            if (YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.MOUNT__MOUNT_CUL)
            {
                if (null != DiKuangWindowManager.GetInstance().GetDiKuangData() && DiKuangWindowManager.GetInstance().GetWindow() != null)
                {
                    OnSendCulOrAdvPlay();
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose, DiKuangWindowManager.GetInstance().GetWindow().OnClickClose, null, true, 0);
                }
            }

        };

        if (UnlockNewSystemPromptWindowManager.GetInstance().IsUnLockModule(UnlockNewSystemPromptWindowManager.Modules.MOUNT) && YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.MOUNT__OPEN_MOUNT_WINDOW)
        {

            // With the mount module unlocked and the guide at the open-window step, it opens the
            // culture guide on cultureButton, with OnClickButtonEvent for the click and the action
            // above for what follows.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.MOUNT__MOUNT_CUL, viewData.cultureButton, OnClickButtonEvent, action);

        }
    }

    /// <summary>
    /// Sets up the four culture stats in one pattern. A stat is open when its size is above zero
    /// and its count is at most its size, and locked when its size is 0. On the first refresh the
    /// ring is set directly; later, the new ratio becomes the ring target and particles are queued.
    /// With a count above a non-zero size, neither branch runs and the stat keeps its previous
    /// state.
    /// </summary>
    void SetPeiYangPanel(Table_MountContent mount, MountInfo info)
    {
        // Attack
        if (mount.attackCultureSize > 0 && info.attackCultureNum <= mount.attackCultureSize)
        {
            isOpenAttack = true;

            viewData.attackLocked.SetActive(false);
            viewData.currAttack.SetActive(true);
            viewData.currAttackLabel.text = attack;

            // Later refreshes compare the new ratio with the ring's current fill to decide between
            // a success and a lose particle.
            if (IsFristOpen)
            {
                if (info.attackCultureNum != 0)
                {
                    // Example: count 3 of size 4 gives a target of 0.75.
                    attackMoveLine = (float)info.attackCultureNum / (float)mount.attackCultureSize;
                }
                else
                {
                    OpenParamMaxEffect(1, false);
                    attackMoveLine = 0;
                }

                // A rise queues the success particle and, on reaching 1, shows the max effect.
                if (attackMoveLine > viewData.currAttackRing.fillAmount)
                {
                    attackPeiYang = true;
                    attackPlay = true;

                    if (attackMoveLine >= 1.0f)
                    {
                        OpenParamMaxEffect(1, true);
                    }
                }
                else if (attackMoveLine < 1.0f)
                {
                    // No rise and not full queues the lose particle; a stat already full queues
                    // nothing.
                    attackPeiYang = false;
                    attackPlay = true;
                }
            }
            else if(!IsFristOpen)
            {
                // First refresh: the fill is set directly and the target copied from it, so no
                // particle is queued.
                if (info.attackCultureNum != 0)
                {
                    viewData.currAttackRing.fillAmount = (float)info.attackCultureNum / (float)mount.attackCultureSize;

                    if (viewData.currAttackRing.fillAmount >= 1.0f)
                    {
                        OpenParamMaxEffect(1, true);
                    }
                }
                else
                {
                    viewData.currAttackRing.fillAmount = 0;
                    OpenParamMaxEffect(1, false);
                }
                // Copying the fill keeps VTick from easing an already-placed ring.
                attackMoveLine = viewData.currAttackRing.fillAmount;
            }
        }
        else if (mount.attackCultureSize == 0)
        {
            // Locked stat: hides its value, empties its ring and shows the lock.
            isOpenAttack = false;

            viewData.currAttack.SetActive(false);
            viewData.currAttackRing.fillAmount = 0;                          
            viewData.attackLocked.SetActive(true);
        }


        // Defence
        if (mount.defenceCultureSize > 0 && info.defenceCultureNum <= mount.defenceCultureSize)
        {
            // Defence follows the attack pattern, with max effect type 2.
            isOpenDefence = true;

            viewData.defenceLocked.SetActive(false);
            viewData.currDefence.SetActive(true);
            viewData.currDefenceLabel.text = defence;

            if (IsFristOpen)
            {
                if (info.defenceCultureNum != 0)
                {
                    defenceMoveLine = (float)info.defenceCultureNum / (float)mount.defenceCultureSize;
                }
                else
                {
                    OpenParamMaxEffect(2, false);
                    defenceMoveLine = 0;
                }

                if (defenceMoveLine > viewData.currDefenceRing.fillAmount)
                {
                    defencePeiYang = true;
                    defencePlay = true;

                    if (defenceMoveLine >= 1.0f)
                    {
                        OpenParamMaxEffect(2, true);
                    }
                }
                else if (defenceMoveLine < 1.0f)
                {
                    defencePeiYang = false;
                    defencePlay = true;
                }
            }
            else if(!IsFristOpen)
            {
                if (info.defenceCultureNum != 0)
                {
                    viewData.currDefenceRing.fillAmount = (float)info.defenceCultureNum / (float)mount.defenceCultureSize;

                    if (viewData.currDefenceRing.fillAmount >= 1.0f)
                    {
                        OpenParamMaxEffect(2, true);
                    }
                }
                else
                {
                    viewData.currDefenceRing.fillAmount = 0;
                    OpenParamMaxEffect(2, false);
                }

                defenceMoveLine = viewData.currDefenceRing.fillAmount;
            }
        }
        else if (mount.defenceCultureSize == 0)
        {
            isOpenDefence = false;

            viewData.currDefence.SetActive(false);
            viewData.currDefenceRing.fillAmount = 0;
            viewData.defenceLocked.SetActive(true);
        }

        // HP
        if (mount.hpCultureSize > 0 && info.hpCultureNum <= mount.hpCultureSize)
        {
            // HP follows the attack pattern, with max effect type 3 and the shengming flags.
            isOpenHp = true;

            viewData.hpLocked.SetActive(false);
            viewData.currHp.SetActive(true);
            viewData.currHpLabel.text = hp;

            if (IsFristOpen)
            {
                if (info.hpCultureNum != 0)
                {
                    hpMoveLine = (float)info.hpCultureNum / (float)mount.hpCultureSize;
                }
                else
                {
                    OpenParamMaxEffect(3, false);
                    hpMoveLine = 0;
                }

                if (hpMoveLine > viewData.currHpRing.fillAmount)
                {
                    shengmingPeiYang = true;
                    shengmingPlay = true;

                    if (hpMoveLine >= 1.0f)
                    {
                        OpenParamMaxEffect(3, true);
                    }
                }
                else if (hpMoveLine < 1.0f)
                {
                    shengmingPeiYang = false;
                    shengmingPlay = true;

                }
            }
            else if(!IsFristOpen)
            {
                if (info.hpCultureNum != 0)
                {
                    viewData.currHpRing.fillAmount = (float)info.hpCultureNum / (float)mount.hpCultureSize;

                    if (viewData.currHpRing.fillAmount >= 1.0f)
                    {
                        OpenParamMaxEffect(3, true);
                    }
                }
                else
                {
                    viewData.currHpRing.fillAmount = 0;
                    OpenParamMaxEffect(3, false);
                }

                hpMoveLine = viewData.currHpRing.fillAmount;
            }
        }
        else if (mount.hpCultureSize == 0)
        {
            isOpenHp = false;

            viewData.currHp.SetActive(false);
            viewData.currHpRing.fillAmount = 0;
            viewData.hpLocked.SetActive(true);
        }

        // MP
        if (mount.mpCultureSize > 0 && info.mpCultureNum <= mount.mpCultureSize)
        {
            // MP follows the attack pattern, with max effect type 4 and the mofa flags.
            isOpenMp = true;
            
            viewData.mpLocked.SetActive(false);
            viewData.currMp.SetActive(true);
            viewData.currMpLabel.text = mp;

            if (IsFristOpen)
            {
                if (info.mpCultureNum != 0)
                {
                    mpMoveLine = (float)info.mpCultureNum / (float)mount.mpCultureSize;
                }
                else
                {
                    OpenParamMaxEffect(4, false);
                    mpMoveLine = 0;
                }

                if (mpMoveLine > viewData.currMpRing.fillAmount)
                {
                    mofaPeiYang = true;
                    mofaPlay = true;

                    if (mpMoveLine >= 1.0f)
                    {
                        OpenParamMaxEffect(4, true);
                    }
                }
                else if (mpMoveLine < 1.0f)
                {
                    mofaPeiYang = false;
                    mofaPlay = true;

                }
            }
            else if(!IsFristOpen)
            {
                if (info.mpCultureNum != 0)
                {
                    viewData.currMpRing.fillAmount = (float)info.mpCultureNum / (float)mount.mpCultureSize;

                    if (viewData.currMpRing.fillAmount >= 1.0f)
                    {
                        OpenParamMaxEffect(4, true);
                    }
                }
                else
                {
                    OpenParamMaxEffect(4, false);
                    viewData.currMpRing.fillAmount = 0;
                }

                mpMoveLine = viewData.currMpRing.fillAmount;
            }
        }
        else if (mount.mpCultureSize == 0)
        {
            isOpenMp = false;

            viewData.currMp.SetActive(false);
            viewData.currMpRing.fillAmount = 0;
            viewData.mpLocked.SetActive(true);
        }
        // Full means all four targets are at 1 or more; this flag gates the button hiding and
        // hold-repeat.
        if (attackMoveLine >= 1.0f && defenceMoveLine >= 1.0f && hpMoveLine >= 1.0f && mpMoveLine >= 1.0f)
        {
            isAttributeAllFull = true;
        }
        else
        {
            isAttributeAllFull = false;
        }
        // Top grade with every stat full hides the action button and cost.
        if (mountGrade == 0 && isAttributeAllFull)
        {
            viewData.CulOrAdvButton.SetActive(false);
            viewData.culOrAdvCostContainer.SetActive(false);
        }

     
    }

    /// <summary>
    /// Switches the button, explain text and next-grade preview between advance and culture. When
    /// the mode flips, a synthetic release first stops any hold-repeat so it does not carry into
    /// the other mode.
    /// </summary>
    void SetCurrentStateIsAdvance(bool value)
    {
        //close press buttonds
        if (_canAdvance != value)
        {
            OnPressCulOrAdvButton(viewData.cultureButton, false);
        }

        _canAdvance = value;

        viewData.cultureButton.SetActive(!_canAdvance);
        viewData.advanceButton.SetActive(_canAdvance);

        AlterExplain();

        // Looks up the next grade's row; when none exists the preview is left as it was.
        Table_MountContent mount2 = TableManager.GetMountContent(currContent.advSuccessTempId);
        if (null == mount2)
        {
            return;
        }

        if (!_canAdvance)
        {
            // In this branch _canAdvance is false, so each call takes
            // UpdateAdvanceIncreaseAttribute's first branch and hides both the unlocked sign and
            // the increase container.
            UpdateAdvanceIncreaseAttribute(currContent.increaseAttack, mount2.increaseAttack, viewData.advanceAttackUnlocked, viewData.advanceIncreaseAttackLabel, viewData.advanceIncreaseAttackContainer);
            UpdateAdvanceIncreaseAttribute(currContent.increaseDefence, mount2.increaseDefence, viewData.advanceDefenceUnlocked, viewData.advanceIncreaseDefenceLabel, viewData.advanceIncreaseDefenceContainer);
            UpdateAdvanceIncreaseAttribute(currContent.increaseHP, mount2.increaseHP, viewData.advanceHpUnlocked, viewData.advanceIncreaseHpLabel, viewData.advanceInceaseHpContainer);
            UpdateAdvanceIncreaseAttribute(currContent.increaseMP, mount2.increaseMP, viewData.advanceMpUnlocked, viewData.advanceIncreaseMpLabel, viewData.advanceIncreaseMpContainer);
        }
    }

    void AlterExplain()
    {
        // Both texts are hidden first so exactly one is shown.
        viewData.upgradeExplain.SetActive(false);
        viewData.fosterExplain.SetActive(false);
        if (_canAdvance)
        {
            viewData.upgradeExplain.SetActive(true);
        }
        else
        {
            viewData.fosterExplain.SetActive(true);
        }
    }

    void UpdateAdvanceIncreaseAttribute(int currentAttrValue, int nextAttrValue, GameObject arrtAdvanceUnlockedSign, UILabel advanceIncreaseAttrLabel, GameObject advanceIncreaseAttrContainer)
    {
        // Three cases: not advancing or no change hides both; a stat rising from 0 shows only the
        // unlocked sign; otherwise the next-grade value is shown.
        if (!_canAdvance || nextAttrValue - currentAttrValue == 0)
        {
            arrtAdvanceUnlockedSign.SetActive(false);
            advanceIncreaseAttrContainer.SetActive(false);
        }
        else if (currentAttrValue == 0)
        {
            arrtAdvanceUnlockedSign.SetActive(true);
            advanceIncreaseAttrContainer.SetActive(false);
        }
        else
        {
            arrtAdvanceUnlockedSign.SetActive(false);
            advanceIncreaseAttrContainer.SetActive(true);
            // Example: 40 at this grade and 55 at the next shows 55.
            advanceIncreaseAttrLabel.text = nextAttrValue.ToString();
        }
    }

    public void GoBackFunction()
	{
		// Closes the frame without user flag and returns to the role info window.
		DiKuangWindowManager.GetInstance().OnClickClose(false, null);
		RoleInfoWindowManager.GetInst().Open();
    }

    public void PlayCritAnim()
    {

        // Grows the badge to 1.5 times over 0.25 s, back to normal by 0.5 s, then hides it; the
        // delayed steps check viewData in case the window has gone.
        TweenScale.Begin(viewData.blessBaoJiNumObj, 0.25f, Vector3.one * 1.5f);

        Tick.AddDelayCallback(0.25f, delegate()
         {
             if (null == viewData)
             {
                 return;
             }
             TweenScale.Begin(viewData.blessBaoJiNumObj, 0.25f, Vector3.one);
         }
        );

        Tick.AddDelayCallback(.5f, delegate()
        {
            if (null == viewData)
            {
                return;
            }
            viewData.blessBaoJiNumObj.SetActive(false);
        }
    );


    }


    /// <summary>
    /// Shows the result of a bless or advance action. baojiNum multiplies each stat's unit for the
    /// +N labels, and bless is the new bless total the shown bonus moves toward.
    /// </summary>
    public void PlayJinjieSuccess(int baojiNum, int bless)
    {
        UpdateCostTextColor();

        viewData.readyJinjieEffect.SetActive(false);





        // A multiplier above 1 shows the multiplier badge with the same pop timing as
        // PlayCritAnim.
        if (baojiNum > 1)
        {
            viewData.blessBaoJiNumObj.SetActive(true);

            NGUITools.SetActiveChildren(viewData.blessBaoJiNumMix.gameObject, true);
            viewData.blessBaoJiNumMix.SetZhanLi(baojiNum.ToString());
            viewData.blessBaoJiTable.Reposition();

            viewData.blessBaoJiNumObj.transform.localScale = Vector3.one;
            TweenScale.Begin(viewData.blessBaoJiNumObj, 0.25f, Vector3.one * 1.5f);

            Tick.AddDelayCallback(0.25f, delegate()
             {
                 if (null == viewData)
                 {
                     return;
                 }
                 TweenScale.Begin(viewData.blessBaoJiNumObj, 0.25f, Vector3.one);
             }
            );

            Tick.AddDelayCallback(.5f, delegate()
            {
                if (null == viewData)
                {
                    return;
                }
                viewData.blessBaoJiNumObj.SetActive(false);
            }
        );
        }
        // A zero bless plays the success effect and the stand animation.
        if (bless == 0)
        {
            viewData.JinJieSuccess.SetActive(true);
            PlayEffectParticleOfChild(viewData.JinJieSuccess);
            PlayAnimationStand();
        }



        // Each +N label shows only for stats with a positive unit, e.g. baojiNum 2 with attack
        // unit 15 shows +30.
        if (curPropUintAttack > 0)
        {
            viewData.blessAddAttackLabel.transform.parent.gameObject.SetActive(true);
            viewData.blessAddAttackLabel.text = string.Format("[6cd950]+{0}", baojiNum * curPropUintAttack);
        }
        else
        {
            viewData.blessAddAttackLabel.transform.parent.gameObject.SetActive(false);
        }

        if (curPropUintDefence > 0)
        {
            viewData.blessAdddefensiveLabel.transform.parent.gameObject.SetActive(true);
            viewData.blessAdddefensiveLabel.text = string.Format("[6cd950]+{0}", baojiNum * curPropUintDefence);
        }
        else
        {
            viewData.blessAdddefensiveLabel.transform.parent.gameObject.SetActive(false);
        }


        if (curPropUintMp > 0)
        {
            viewData.blessAddMpLabel.transform.parent.gameObject.SetActive(true);
            viewData.blessAddMpLabel.text = string.Format("[6cd950]+{0}", baojiNum * curPropUintMp);
        }
        else
        {
            viewData.blessAddMpLabel.transform.parent.gameObject.SetActive(false);
        }

        if (curPropUintHp > 0)
        {
            viewData.blessAddHpLabel.text = string.Format("[6cd950]+{0}", baojiNum * curPropUintHp);
            viewData.blessAddHpLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            viewData.blessAddHpLabel.transform.parent.gameObject.SetActive(false);
        }


        // Each step is a fifth of the gap, truncated toward zero.
        int addCurBlessHp = (bless * curPropUintHp - curBlessHp) / 5;
        int addCurBlessMp = (bless * curPropUintMp - curBlessMp) / 5;
        int addCurBlessAttack = (bless * curPropUintAttack - curBlessAttack) / 5;
        int addCurBlessDefence = (bless * curPropUintDefence - curBlessDefence) / 5;

        int addTimeNum = 0;


        // Runs with interval 0.1 and count 5. The first four calls add the step and the fifth sets
        // the exact target, so truncation leaves no error: from 0 to 23 the label shows 4, 8, 12,
        // 16, then 23.
        Tick.AddCallback(delegate()
        {
            if (null == viewData)
            {
                return;
            }

            addTimeNum++;
            if (addTimeNum >= 5)
            {
                curBlessHp = bless * curPropUintHp;
                curBlessMp = bless * curPropUintMp;
                curBlessAttack = bless * curPropUintAttack;
                curBlessDefence = bless * curPropUintDefence;

                // The +N labels hide once the count is complete.
                viewData.blessAddAttackLabel.transform.parent.gameObject.SetActive(false);
                viewData.blessAdddefensiveLabel.transform.parent.gameObject.SetActive(false);
                viewData.blessAddMpLabel.transform.parent.gameObject.SetActive(false);
                viewData.blessAddHpLabel.transform.parent.gameObject.SetActive(false);

            }
            else
            {
                curBlessHp += addCurBlessHp;
                curBlessMp += addCurBlessMp;
                curBlessAttack += addCurBlessAttack;
                curBlessDefence += addCurBlessDefence;
            }


            viewData.blessHpLabel.text = string.Format("[b0f5ff]{0}", curBlessHp);
            viewData.blessMpLabel.text = string.Format("[b0f5ff]{0}", curBlessMp);
            viewData.blessAttackLabel.text = string.Format("[b0f5ff]{0}", curBlessAttack);
            viewData.blessdefensiveLabel.text = string.Format("[b0f5ff]{0}", curBlessDefence);
        }, 0.1f, 5);



    }

    /// <summary>
    /// Culture-result handler. It refreshes cost colours, turns off all ready effects, and queues a
    /// lose particle for each open stat whose target is still below 1; VTick plays them after
    /// delayTime.
    /// </summary>
    public void Cullose()
    {
        UpdateCostTextColor();

        viewData.readyAttackEffect.SetActive(false);
        viewData.readyDefenceEffect.SetActive(false);
        viewData.readyHpEffect.SetActive(false);
        viewData.readyMpEffect.SetActive(false);
        if (isOpenAttack && attackMoveLine < 1.0f)
        {
            attackPeiYang = false;
            attackPlay = true;

        }
        if (isOpenDefence && defenceMoveLine < 1.0f)
        {
            defencePeiYang = false;
            defencePlay = true;
        }
        if (isOpenHp && hpMoveLine < 1.0f)
        {
            shengmingPeiYang = false;
            shengmingPlay = true;
        }
        if (isOpenMp && mpMoveLine < 1.0f)
        {
            mofaPeiYang = false;
            mofaPlay = true;
        }
    }

    /// <summary>
    /// Type 1 attack, 2 defence, 3 HP, 4 MP; other values do nothing.
    /// </summary>
    void OpenParamMaxEffect(int type, bool isShow)
    {
        switch (type)
        {
            case 1:
                viewData.attackMaxEffect.SetActive(isShow);
                break;
            case 2:
                viewData.defenceMaxEffect.SetActive(isShow);
                break;
            case 3:
                viewData.hpMaxEffect.SetActive(isShow);
                break;
            case 4:
                viewData.mpMaxEffect.SetActive(isShow);
                break;
        }
    }

    public void UpdateBlessingLabel(int bless)
    {
        // Bar value is bless over the row's blessingValue, e.g. 30 of 120 gives 0.25 and the label
        // "30/120".
        viewData.blessScorll.value = (float)bless / (float)currContent.blessingValue;
        viewData.blessLabel.text = string.Format("{0}/{1}", bless, currContent.blessingValue);
    }

    /// <summary>
    /// Parses comma-separated "key:value" pairs whose keys are MountAttrEnum values, then redraws
    /// bless values as bless times unit. Empty entries are skipped and unknown keys ignored; a stat
    /// missing from the string keeps its earlier unit. Example: an attack entry of 15 with bless 4
    /// shows 60.
    /// </summary>
    void SetCurPropUintValues(string prop, int bless)
    {
        if (string.IsNullOrEmpty(prop))
        {
            return;
        }

        // An empty or null string returns before the bless labels are touched.
        string[] str2Array = prop.Split(new char[] { ',' });

        for (int i = 0; i < str2Array.Length; i++)
        {
            if (string.IsNullOrEmpty(str2Array[i]))
            {
                continue;
            }

            string[] propertyArray = str2Array[i].Split(new char[] { ':' });

            switch (int.Parse(propertyArray[0]))
            {
                case (int)MountAttrEnum.MOUNT_ALL_HP:
                    curPropUintHp = int.Parse(propertyArray[1]);
                    break;
                case (int)MountAttrEnum.MOUNT_ALL_MP:
                    curPropUintMp = int.Parse(propertyArray[1]);
                    break;
                case (int)MountAttrEnum.MOUNT_ALL_ATT:
                    curPropUintAttack = int.Parse(propertyArray[1]);
                    break;
                case (int)MountAttrEnum.MOUNT_ALL_DEFENCE:
                    curPropUintDefence = int.Parse(propertyArray[1]);
                    break;
            }
        }

        curBlessHp = bless * curPropUintHp;
        curBlessMp = bless * curPropUintMp;
        curBlessAttack = bless * curPropUintAttack;
        curBlessDefence = bless * curPropUintDefence;

        viewData.blessHpLabel.text = string.Format("[b0f5ff]{0}", curBlessHp);
        viewData.blessMpLabel.text = string.Format("[b0f5ff]{0}", curBlessMp);
        viewData.blessAttackLabel.text = string.Format("[b0f5ff]{0}", curBlessAttack);
        viewData.blessdefensiveLabel.text = string.Format("[b0f5ff]{0}", curBlessDefence);

    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);

        // Rings rise 0.02 per frame, so an empty-to-full move takes about 50 frames whatever the
        // frame time. At or above the target they snap to it, so a lowered target drops at once.
        if (IsFristOpen)
        {
            if (viewData.currMpRing.fillAmount < mpMoveLine)
            {
                viewData.currMpRing.fillAmount += 0.02f;
            }
            else
            {
                viewData.currMpRing.fillAmount = mpMoveLine;
            }

            if (viewData.currHpRing.fillAmount < hpMoveLine)
            {
                viewData.currHpRing.fillAmount += 0.02f;
            }
            else
            {
                viewData.currHpRing.fillAmount = hpMoveLine;
            }

            if (viewData.currAttackRing.fillAmount < attackMoveLine)
            {
                viewData.currAttackRing.fillAmount += 0.02f;
            }
            else
            {
                viewData.currAttackRing.fillAmount = attackMoveLine;
            }

            if (viewData.currDefenceRing.fillAmount < defenceMoveLine)
            {
                viewData.currDefenceRing.fillAmount += 0.02f;
            }
            else
            {
                viewData.currDefenceRing.fillAmount = defenceMoveLine;
            }
        }

        // Repeats only while held. Each fire runs the visual and the request, with CulOrAdvButton
        // as the sender.
        if (isPressButton)
        {
            pressTime += deltaTime;
            if (pressTime >= timeinterval)
            {
                // The interval shrinks only while it is at least 0.4, so repeats settle near 0.3 s
                // apart.
                if (timeinterval >= 0.4)
                {
                    timeinterval -= 0.1f;
                }

                pressTime = 0;
                // Top grade with every stat full skips the action but keeps the timer running.
                if (mountGrade != 0 || !isAttributeAllFull)
                {
                    OnClickButtonEvent(viewData.CulOrAdvButton);
                    OnSendCulOrAdvPlay();
                }
            }
        }
        
        // Particles wait delayTime after the first flag is set; then every flagged stat plays
        // together and all flags clear.
        if (attackPlay || defencePlay || shengmingPlay || mofaPlay)
        {
            saveDelayTime += deltaTime;
            if (saveDelayTime >= delayTime)
            {
                if (attackPlay)
                {
                    if (attackPeiYang)
                    {
                        PlayEffectParticleOfChild(viewData.attackEffect);
                    }
                    else
                    {
                        PlayEffectParticleOfChild(viewData.attackLoseEffect);
                    }
                }

                if (defencePlay)
                {
                    if (defencePeiYang)
                    {
                        PlayEffectParticleOfChild(viewData.defenceEffect);
                    }
                    else
                    {
                        PlayEffectParticleOfChild(viewData.defenceLoseEffect);
                    }
                }

                if (shengmingPlay)
                {
                    if (shengmingPeiYang)
                    {
                        PlayEffectParticleOfChild(viewData.hpEffect);
                    }
                    else
                    {
                        PlayEffectParticleOfChild(viewData.hpLoseEffect);
                    }
                }

                if (mofaPlay)
                {
                    if (mofaPeiYang)
                    {
                        PlayEffectParticleOfChild(viewData.mpEffect);
                    }
                    else
                    {
                        PlayEffectParticleOfChild(viewData.mpLoseEffect);
                    }
                }

                saveDelayTime = 0;

                attackPlay = false;
                defencePlay = false;
                shengmingPlay = false;
                mofaPlay = false;
            }
        }

        // Slides the carousel strip while it is open; each direction stops when it reaches or
        // passes tempPos.
        if (null != viewData && viewData.mountHuanHua.activeSelf)
        {
            if (isLeftMountHuanHua)
            {
                // Moves offsetSpeed times deltaTime per frame, about 16.7 units at 60 frames per
                // second, so a 500 slot takes about 30 frames.
                if (tempPos.x < viewData.mountModelShow.transform.localPosition.x)
                {
                    Vector3 temp = viewData.mountModelShow.transform.localPosition;
                    temp.x -= (int)offsetSpeed * deltaTime;
                    viewData.mountModelShow.transform.localPosition = temp;
                }
                else
                {
                    // Snaps exactly to the target to remove overshoot, then hides entries far from
                    // the new centre.
                    isLeftMountHuanHua = false;
                    viewData.mountModelShow.transform.localPosition = tempPos;
                    HideMountsOfOutsideScene();
                }

            }
            if (isRightMountHuanHua)
            {
                if (tempPos.x > viewData.mountModelShow.transform.localPosition.x)
                {
                    Vector3 temp = viewData.mountModelShow.transform.localPosition;
                    temp.x += (int)offsetSpeed * deltaTime;
                    viewData.mountModelShow.transform.localPosition = temp;
                }
                else
                {
                    isRightMountHuanHua = false;
                    viewData.mountModelShow.transform.localPosition = tempPos;
                    HideMountsOfOutsideScene();
                }

            }
        }
    }

    /// <summary>
    /// Keeps the centre entry and one on each side active and hides every other entry and its
    /// UI_beibao_juese sibling.
    /// </summary>
    void HideMountsOfOutsideScene()
    {
        for (int i = 0; i < mountHuanHuaList.Count; i++)
        {
            if (i >= mountModelIndex - 1 && i <= mountModelIndex + 1)
            {
                continue;
            }

            mountHuanhuaData hData = mountHuanHuaList[i];
            hData.mountModel.SetActive(false);

            GameObject obj = hData.mountModel.transform.parent.FindChild("UI_beibao_juese").gameObject;
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes cost colours, then asks MountAnimation to play stand, unless there is no
    /// Animation, stand02 is already playing, or no MountAnimation was added.
    /// </summary>
    public void PlayAnimationStand()
    {
        UpdateCostTextColor();

        if (null == mountAnimat || mountAnimat.IsPlaying("stand02"))
        {
            return;
        }

        if (null == ani)
        {
            return;
        }

        ani.PlayAnimationStand(mountAnimat);
    }

    public void SetMountModelObj(int modelId, Table_MountContent mount)
    {
        // Destroys the old model and drops its Animation, so PlayAnimationStand does nothing until
        // the new one loads.
        if (null != mountModel)
        {
            UnityEngine.Object.Destroy(mountModel);
            mountModel = null;
		    mountAnimat = null;
        }

        // Recorded before the load finishes, so repeated refreshes with the same model do not
        // start a second load.
        mountModelId = modelId;

        string path = TableManager.GetModelPathById(modelId);
        // The row is the load parameter and comes back as mount for sizing.
        ResourceLoad.Load(path, OnLoadLineFireModelOver, null, mount, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
    }

    /// <summary>
    /// Load callback for the main model. If the view or its model holder is not ready, it retries
    /// every 0.5 s through a named invoke that SetMountModelOverEvent cancels once it succeeds.
    /// </summary>
    void OnLoadLineFireModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }

        mount = parameter as Table_MountContent;

        if (null != viewData && null != viewData.MountModelObj)
        {
            mountModel = Instantiate(obj) as GameObject;
            mountModel.SetActive(true);

            mountModel.transform.parent = viewData.MountModelObj.transform;
            // Scaled by modelSize alone and placed at local x 0.15, unlike carousel entries which
            // use 130 times modelSize.
            mountModel.transform.localScale = Vector3.one * mount.modelSize;

            mountModel.transform.localRotation = Quaternion.identity;
            Vector3 pos = Vector3.zero;
            pos.x = 0.15f;
            mountModel.transform.localPosition = pos;
            TTools.SetLayerModel(mountModel.transform, LayerMask.NameToLayer("U3D"));

            mountAnimationPlayStand(mountModel);

            Transform bodyctrl = TTools.GetChildByName(mountModel.transform, "bodyctrl");
            if (null != bodyctrl)
            {
                // A fresh MountAnimation is added to each new instance, since the previous model
                // was destroyed with its component.
                ani = bodyctrl.gameObject.AddComponent<MountAnimation>();

                Animation anim = bodyctrl.GetComponent<Animation>();
			    mountAnimat = anim;
                PlayAnimationStand();
            }
        }
        else
        {
            TDelayInvok.Instance.InvokeRepeating("SetMountModelOverEvent", SetMountModelOverEvent, 0.5f, 0.5f, obj);
        }
    }

    /// <summary>
    /// Retry path for the main model. It repeats the placement of OnLoadLineFireModelOver once the
    /// view and holder exist, and does nothing until then.
    /// </summary>
    void SetMountModelOverEvent(object obj, ref bool callBack)
    {
        if (null != viewData && null != viewData.MountModelObj)
        {
            // Cancelled first so the repeating invoke stops once the model is placed.
            TDelayInvok.Instance.CancelInvoke("SetMountModelOverEvent");

            mountModel = Instantiate(obj as GameObject) as GameObject;
            mountModel.SetActive(true);

            mountModel.transform.parent = viewData.MountModelObj.transform;
            mountModel.transform.localScale = Vector3.one * mount.modelSize;

            mountModel.transform.localRotation = Quaternion.identity;
            Vector3 pos = Vector3.zero;
            pos.x = 0.15f;
            mountModel.transform.localPosition = pos;
            TTools.SetLayerModel(mountModel.transform, LayerMask.NameToLayer("U3D"));

            mountAnimationPlayStand(mountModel);

            Transform bodyctrl = TTools.GetChildByName(mountModel.transform, "bodyctrl");
            if (null != bodyctrl)
            {
                ani = bodyctrl.gameObject.AddComponent<MountAnimation>();

                Animation anim = bodyctrl.GetComponent<Animation>();
                mountAnimat = anim;
                PlayAnimationStand();
            }
        }
    }

    private void LoadEffects(int effId, AssetNode.OnLoadOver OnLoadEffOver = null, object parameter = null)
    {
        // The id is recorded with its file name before loading. An id without model info returns
        // unrecorded, so a later call can try it again.
        if (!MountWindowManager.GetInstance().effInfo.ContainsKey(effId))
        {
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(effId);

            if (modelInfo == null)
            {
                return;
            }
            MountWindowManager.GetInstance().effInfo.Add(effId, modelInfo.strFileName);
            ResourceLoad.Load(modelInfo.strFileName, OnLoadEffOver, null, parameter, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
        }
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    public override void Close(bool byuser)
    {
        // Clears the first-refresh flag and cached row before base.Close.
        RemoveListener();
        base.Close(byuser);

        // When the NPC dialogue manager's current task id is 9935, closing also closes the guide
        // and delivers that task.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9935)
        {
            YinDaoWindowManager.GetInstance().Close();
            DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
        }
    }
}
