/*
 * Drives a Unity UI window for viewing and upgrading a set of table-defined roles: a selector
 * list, a 3D model that reacts to clicks, star and level progress, stat rows and gift items. Init
 * wires the buttons, builds the selector, calls SetData and preloads effect prefabs. SetData is
 * the central refresh; it runs on selection, when the cooldown expires, and with isServerMsg true
 * for server-driven refreshes, and it records the last shown star, level and exp so that later
 * calls can detect changes. Animations are driven by counters that SetData and the click handlers
 * set and that FixedUpdateMethod steps once per VTick. Models load asynchronously and stay cached
 * per role until Close destroys them.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;
using ZLib;


/// <summary>
/// 红颜窗口
/// </summary>
public class HongYanWindow : UIWindow
{
    #region 变量
    /// <summary>
    /// Widget references for the whole window. Many methods return early when this is null, and
    /// Close sets it to null, so load callbacks that check it do nothing once the window has
    /// closed.
    /// </summary>
    public HongYanWindowData winData;

    //property
    #region 引导
    /// <summary>
    /// 是否触碰过红颜
    /// </summary>
    private bool _isTouchedHongYanGuide;
    #endregion

    /// <summary>
    /// Animated child named "bodyctrl" of the model on display. FixedUpdateMethod plays touch and
    /// idle clips on its Animation and skips both while it is null, which is the case until a model
    /// has loaded.
    /// </summary>
    private Transform bodyctrl
    {
        get { return _bbc; }
        set { _bbc = value; }
    }
    //private variable
    private int nowSelectBID = 1;
    /// <summary>
    /// Star and level last shown by SetData; comparing them with the server values detects an
    /// upgrade, and tempStarNum also decides which body parts react to clicks.
    /// </summary>
    private int tempStarNum = 0; private int tempLv = 0;
    /// <summary>
    /// Exp last shown; together with tempLv it decides whether a server refresh restarts the
    /// iceEff_23583 effect, which only happens once both are above zero.
    /// </summary>
    private int tempExp;
    /// <summary>
    /// Tick countdown for iceEff_23583: SetData sets 300 when level or exp change, and
    /// FixedUpdateMethod hides the effect when it reaches zero, so the value 1 used at start and on
    /// a role switch hides it on the next tick.
    /// </summary>
    private int qinMiEffTime = 1;
    /// <summary>
    /// Checked in OnClick before the paid qinMi request is sent; OnQinMi sets it to true.
    /// </summary>
    private bool isOnQinMi = true;
    /// <summary>
    /// 当前选择的红颜角色ID
    /// </summary>
    private int nowShowID;
    /// <summary>
    /// 当前显示的红颜模型
    /// </summary>
    private GameObject nowShowModel;

    /// <summary>
    /// 红颜时间的倒计时
    /// </summary>
    private float LastTime;
    /// <summary>
    /// Instantiated model per role id. A key holding null marks a load in flight: ShowChiBang then
    /// returns without starting a second load, and LoadWindResObjOk fills the slot when the asset
    /// arrives.
    /// </summary>
    private Dictionary<int, GameObject> modelList = new Dictionary<int, GameObject>();
    /// <summary>
    /// Asset path per role id, added together with the modelList key, so Close can unload the
    /// bundle behind each destroyed model by matching positions in the two value lists.
    /// </summary>
    private Dictionary<int, string> modelFile = new Dictionary<int, string>();

    /// <summary>
    /// 点击每个B的角色
    /// </summary>
    private Dictionary<int, GameObject> clickBList = new Dictionary<int, GameObject>();
    /// <summary>
    /// 存放预设体
    /// </summary>
    private Transform _bbc;

    /// <summary>
    /// Crit popup animation state: 0 idle, 1 growing, 2 shrinking back. SetData sets it to 1 and
    /// FixedUpdateMethod advances it.
    /// </summary>
    private int mixStatus = 0;
    /// <summary>
    /// Tick countdown (set to 100) during which stat gain labels flagged by SetTable stay visible;
    /// on the tick it reaches zero they are hidden and unflagged.
    /// </summary>
    private int isShowAddValue;
    /// <summary>
    /// Set when the shown model changes, so FixedUpdateMethod restarts the idle clip once even if
    /// another animation is still playing.
    /// </summary>
    private bool isChangeMode;
    /// <summary>
    /// Tick countdown for the star-up burst iceEff_23526. It starts at 0, so the first tick already
    /// hides that effect, and it then rests at -1 until SetData sets 100.
    /// </summary>
    private int isShowStarMovieTime;
    /// <summary>
    /// Level shown at the previous SetData; on a server refresh each level gained since then adds
    /// one full bar to targetVlue.
    /// </summary>
    private int lastQinMiLv;
    /// <summary>
    /// Progress-bar distance still to animate, in bar units where 1.0 is one full bar. A nonzero
    /// value also blocks gift presses in UseItemUpExp.
    /// </summary>
    private float targetVlue;
    /// <summary>
    /// Per-tick step of the bar animation, set to a fifth of targetVlue, so an animation finishes
    /// in about five ticks.
    /// </summary>
    private float upValue;
    #endregion

    public override void Init()
    {
        base.Init();

        InitListener();
        // The selector table's component is switched off while its object stays visible;
        // SetSelectB lays the rows out through explicit Reposition calls.
        winData.allBTable.enabled = false;
        winData.allBTable.gameObject.SetActive(true);
        // The selector must be built before SetData, because SetData can call SetSelectB(false),
        // which reads the clickBList entries that SetSelectB(true) fills.
        SetSelectB(true);
        SetData();
        winData.label.text = StringUtil.GetText("[3cadd2]点击打开礼物箱");
        // The gift list starts hidden and the selector shown; the giftBtn handler toggles the two
        // opposite each other.
        winData.giftList.gameObject.SetActive(false);
        // The crit popup's parent stays hidden until SetData receives a crit value.
        winData.baoJi.transform.parent.gameObject.SetActive(false);

        #region 星级特效的预加载
        // Each of the six star-effect holders is filled once: the childCount check skips a holder
        // that already has an instance, the file name goes into the manager's effIndex without
        // duplicate keys, and the holder is passed as the load parameter so OnLoadStarEffOver
        // parents the instance under it.
        if (winData.iceEff_23582.transform.childCount <= 0)
        {

            Table_ModelInfo modelinfo = TableManager.GetModelInfo(23582);
            if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23582))
            {
                HongYanWindowManager.GetInstance().effIndex.Add(23582, modelinfo.strFileName);
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadStarEffOver, null, winData.iceEff_23582);

        }

        if (winData.iceEff_23583.transform.childCount <= 0)
        {

            Table_ModelInfo modelinfo = TableManager.GetModelInfo(23583);
            if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23583))
            {
                HongYanWindowManager.GetInstance().effIndex.Add(23583, modelinfo.strFileName);
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadStarEffOver, null, winData.iceEff_23583);

        }


        if (winData.iceEff_23584.transform.childCount <= 0)
        {

            Table_ModelInfo modelinfo = TableManager.GetModelInfo(23584);
            if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23584))
            {
                HongYanWindowManager.GetInstance().effIndex.Add(23584, modelinfo.strFileName);
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadStarEffOver, null, winData.iceEff_23584);

        }

        if (winData.iceEff_23585.transform.childCount <= 0)
        {

            Table_ModelInfo modelinfo = TableManager.GetModelInfo(23585);
            if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23585))
            {
                HongYanWindowManager.GetInstance().effIndex.Add(23585, modelinfo.strFileName);
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadStarEffOver, null, winData.iceEff_23585);

        }
        if (winData.iceEff_23586.transform.childCount <= 0)
        {

            Table_ModelInfo modelinfo = TableManager.GetModelInfo(23586);
            if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23586))
            {
                HongYanWindowManager.GetInstance().effIndex.Add(23586, modelinfo.strFileName);
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadStarEffOver, null, winData.iceEff_23586);

        }

        if (winData.iceEff_23526.transform.childCount <= 0)
        {

            Table_ModelInfo modelinfo = TableManager.GetModelInfo(23526);
            if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23526))
            {
                HongYanWindowManager.GetInstance().effIndex.Add(23526, modelinfo.strFileName);
            }
            ResourceLoad.Load(modelinfo.strFileName, OnLoadStarEffOver, null, winData.iceEff_23526);

        }

        #endregion

        #region 任务-红颜-解锁引导
        // Starts the guide chain when the window opens during task 9951.
        ShowGuide();
        #endregion
    }

    #region 红颜-解锁-引导
    /// <summary>
    /// 显示一级引导
    /// </summary>
    private void ShowGuide()
    {
        // First step of the guide chain for task 9951, pointing at huoQuBtn. ShowInteractGuide,
        // ShowTouchGuide, the touch check in FixedUpdateMethod, ShowAdvanceDescriptionGuide and
        // ShowCloseGuide follow in that order.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9951 && YinDaoWindowManager.GetInstance().IsOpen)
        {
            //显示一级(解锁)引导
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__UNLOCK_HONG_YAN, winData.huoQuBtn);
        }

    }

    /// <summary>
    /// 显示n级引导
    /// </summary>
    private void ShowInteractGuide(bool isSever)
    {
        // Advances only from the unlock step, so SetData calls made during other steps do not
        // reopen it; ShowTouchGuide runs as this step's callback.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9951 && YinDaoWindowManager.GetInstance().IsOpen && YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__UNLOCK_HONG_YAN)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__INTERACT_HONG_YAN, winData.qinMiBtn, null, ShowTouchGuide);
        }
        else if (isSever && tempClickGo != null)
        {
            // Outside the guide, a server refresh while a gift slot is still held schedules the
            // next use 20 ticks later: FixedUpdateMethod counts lesItemTime down and calls
            // UseItemUpExp again, which makes holding a gift repeat.
            lesItemTime = 20;
        }
    }
    private void ShowTouchGuide()
    {
        // Touch step without a target widget; FixedUpdateMethod detects this step when the model
        // is clicked.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__TOUCH_HONG_YAN);
    }

    private void ShowOpenAdvancePanelGuide()
    {
        // Runs after a delay set in FixedUpdateMethod, so the window may have closed in the
        // meantime.
        if (winData != null)
        {
            ShowAdvanceDescriptionGuide();//专属属性图标
        }
    }
    /// <summary>
    /// 专属属性图标
    /// </summary>
    private void ShowAdvanceDescriptionGuide()
    {
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__DESCRIPTION);

        // The next screen click moves on to the close-button step.
        YinDaoWindowManager.GetInstance().LockScreenOnClick(ShowCloseGuide);
    }

    private void ShowCloseGuide()
    {
        // Callback for the final step: closes the guide and hands in the current task.
        System.Action act = () =>
        {
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW);
            DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
        };

        //手动显示
        if (winData != null)
        {
            // Points at the close button held in DiKuangWindowManager's data rather than at one of
            // this window's widgets.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose, null, act);

        }
    }



    #endregion

    /// <summary>
    /// 红颜界面的关闭数据
    /// </summary>
    public void Close()
    {
        // Resets the selection and the last-shown values, so the next opening starts on role 1 and
        // hides the qinMi effect on its first tick.
        nowSelectBID = 1;
        tempStarNum = 0; tempLv = 0;
        nowShowID = 0; LastTime = 0;
        qinMiEffTime = 1;
        tempExp = 0;
        if (modelList != null)
        {
            // Copies the value lists before destroying anything. Pairing objlist[i] with names[i]
            // relies on modelList and modelFile receiving the same keys in the same order, which
            // ShowChiBang does by adding to both together.
            List<GameObject> objlist = new List<GameObject>(modelList.Values);
            List<string> names = new List<string>(modelFile.Values);
            for (int i = 0; i < objlist.Count; i++)
            {
                // Null entries are loads still in flight; they are skipped here, and
                // LoadWindResObjOk returns early for them because winData is null by then.
                if (objlist[i] != null)
                {
                    UnityEngine.Object.DestroyObject(objlist[i]);
                    ResourceLoad.UnLoadAssetBundle(names[i], LoadWindResObjOk);

                }
            }
        }
        // ShowChiBang recreates modelList and modelFile when they are null, so a later call starts
        // from empty caches.
        modelList = null;
        modelFile = null;
        clickBList = null;
        if (nowShowModel != null)
            nowShowModel = null;
        if (winData != null)
            winData = null;

    }

    /// <summary>
    /// 将红颜的名称转换为目录下的对应直接名称
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetChaneseNameBy(string name)
    {
        // Maps the seven display names to the name part of the sprite names built in SetData and
        // SetSelectB; any other name gives an empty string, leaving the sprite name ending in its
        // prefix and dash.
        string chaneseName;
        switch (name)
        {
            case "Tuyết Y":
                chaneseName = "雪衣";
                break;
            case "Tiêu Mị":
                chaneseName = "箫魅";
                break;
            case "Tử Nghiên":
                chaneseName = "紫妍";
                break;
            case "Nhã Phi":
                chaneseName = "雅绯";
                break;
            case "Tiêu Ngọc":
                chaneseName = "箫钰";
                break;
            case "Thư Vân":
                chaneseName = "纳兰舒芸";
                break;
            case "Vân Chi":
                chaneseName = "云芷";
                break;
            default:
                chaneseName = string.Empty;
                break;

        }
        return chaneseName;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="upDataID">用来判断是否是数据加载时候的刷新还是主动选择时候的刷新</param>
    public void SetData(bool isServerMsg = false, int upDataID = 0, int isSound = 1)
    {
        // baoJi is checked as well because the crit popup below uses it.
        if (winData == null || winData.baoJi == null)
            return;


        // A value above 1 is a crit value: it is shown in the baoJi popup, plays the "bj" voice
        // line and starts the grow/shrink animation in FixedUpdateMethod. The default of 1 shows
        // nothing.
        if (isSound > 1)
        {
            PlaySound("bj");
            mixStatus = 1;
            winData.baoJi.SetZhanLi(isSound.ToString());
            winData.baoJi.transform.parent.gameObject.SetActive(true);
        }
        // Gift counts are refreshed before the upDataID filter, so they update even when the
        // refresh concerns another role.
        if (winData.giftList.gameObject.activeSelf)
        {
            SelectItem();
        }
        HongYanServerInfo nowRoleServerInfo = HongYanWindowManager.GetInstance().infoData[nowSelectBID];
        // A nonzero upDataID that differs from the selected role's id ends the refresh, so updates
        // for other roles leave the display alone; 0 always refreshes.
        if (upDataID != 0 && upDataID != nowRoleServerInfo.id)
            return;

        Table_BeautyContent roleTable = TableManager.GetBeauty(nowRoleServerInfo.id);

        // A bodyId of 0 falls back to model info 6054.
        ShowChiBang(nowRoleServerInfo.id, roleTable.bodyId == 0 ? 6054 : roleTable.bodyId);
        winData.icoSprite.spriteName = string.Format("红颜界面-上头像-{0}", GetChaneseNameBy(roleTable.nameI18N));
        winData.bName.text = roleTable.nameI18N;
        // Server refreshes hand the raw value to SetCombatPowerStr; other calls pass it as text to
        // SetZhanLi.
        if (isServerMsg)
        {
            winData.zhanLi.SetCombatPowerStr(PlayerGameInfo.GetInst().zhanLi_hongYan);
        }
        else
        {
            winData.zhanLi.SetZhanLi(PlayerGameInfo.GetInst().zhanLi_hongYan.ToString());
        }

        // Locked role: shows the unlock panel and the token progress toward the first star's cost.
        if (nowRoleServerInfo.starLv == 0)//未获取
        {
            winData.iceEff_23582.SetActive(false);
            winData.tran.SetActive(false);
            winData.weiHuoQuPanel.SetActive(true);
            winData.yiHuoQuQMPanel.SetActive(false);
            // The ice effect is loaded only while its holder is empty; OnLoadIceEffOver parents it
            // under iceEff, so later calls reuse that instance.
            if (winData.iceEff.transform.childCount <= 0)
            {

                Table_ModelInfo modelinfo = TableManager.GetModelInfo(23523);
                if (!HongYanWindowManager.GetInstance().effIndex.ContainsKey(23523))
                {
                    HongYanWindowManager.GetInstance().effIndex.Add(23523, modelinfo.strFileName);
                }
                ResourceLoad.Load(modelinfo.strFileName, OnLoadIceEffOver, null);

            }
            if (!winData.iceEff.activeSelf)
            {
                winData.iceEff.SetActive(true);
            }
            for (int i = 0; i < winData.star.transform.childCount; i++)
            {
                winData.star.transform.GetChild(i).gameObject.SetActive(false);
                winData.star.transform.GetChild(i).gameObject.SetActive(false);

            }

            winData.star.gameObject.SetActive(false);
            winData.qinMiLv.gameObject.SetActive(false);
            tempStarNum = 0;
            // itemCount is a comma list of token costs indexed by star level, with entry 0 as the
            // unlock cost. With 4 tokens owned and "10,20,30", the text turns red as 4/10 and the
            // bar below shows 0.4.
            string insColor = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId) < int.Parse(roleTable.itemCount.Split(',')[0]) ? "[ff4242]" : "[b3aaed]";
            winData.shiYongXinWuNum.text = StringUtil.GetText("{0}{1}的信物[{2}/{3}]", insColor, roleTable.nameI18N, PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId), roleTable.itemCount.Split(',')[0]);

            // addType 0 makes no comparison, so no gain labels appear.
            SetTable(winData.zongShuXingTable, 0);
            itemSprite itemsprite = winData.xinWu.GetComponent<itemSprite>();
            ItemInfo info = new ItemInfo(roleTable.itemId);
            info.ItemNum = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId);
            itemsprite.SetItemInfo(info);
            winData.xinWuJinDu.value = (float)(PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId)) / (float)int.Parse(roleTable.itemCount.Split(',')[0]);
            winData.xinWuName.text = TableManager.GetItemContent(roleTable.itemId).name;
            winData.qinMiJinDu.value = 0;
        }
        else//已获取
        {
            // Acquired role: hides the unlock panel and shows stars, level and the qinMi panel.
            winData.iceEff_23582.SetActive(true);
            winData.tran.SetActive(true);
            if (winData.iceEff.activeSelf)
            {
                winData.iceEff.SetActive(false);
            }
            winData.weiHuoQuPanel.SetActive(false);
            winData.star.gameObject.SetActive(true);
            winData.qinMiLv.gameObject.SetActive(true);
            winData.yiHuoQuQMPanel.SetActive(true);

            // Refreshes the upgrade red tip on jinjieRedTip, which can also clear the selector
            // item's tip.
            SetObjRedTip(winData.jinjieRedTip, nowSelectBID);
            // A star change on a targeted refresh (upDataID > 0) plays the star-up sequence: the
            // burst restarts with a 100-tick life, iceEff_23584 moves onto the new star (child
            // starLv - 1, offset by the star row's position), and iceEff_23585 flies there along a
            // parabola. endEffectEnd lights the stars when it lands, reading tempStarNum, which is
            // set to the new star count at the end of this call.
            if (tempStarNum != nowRoleServerInfo.starLv && upDataID > 0)
            {
                // Turning the burst off and on again restarts it.
                winData.iceEff_23526.gameObject.SetActive(false);
                isShowStarMovieTime = 100;
                winData.iceEff_23526.gameObject.SetActive(true);
                winData.iceEff_23584.gameObject.SetActive(false);
                winData.iceEff_23584.transform.localPosition = winData.star.transform.GetChild(nowRoleServerInfo.starLv - 1).transform.localPosition + winData.star.transform.localPosition;
                // Fixed start point of the flying effect, in the parent's local space.
                winData.iceEff_23585.transform.localPosition = new Vector3(-69, -342, 0);
                winData.iceEff_23585.SetActive(true);
                Parabola_Full_NGUI parabola = winData.iceEff_23585.GetComponent<Parabola_Full_NGUI>();
                if (parabola == null)
                {
                    parabola = winData.iceEff_23585.AddComponent<Parabola_Full_NGUI>();
                }
                // The parabola component is kept between upgrades, so it is cleared before being
                // configured again.
                parabola.Clear();
                parabola.delayTime = 50;
                parabola.range = 0.1f;
                parabola.end = winData.iceEff_23584.transform;
                parabola.onEnd = endEffectEnd;
                parabola.duration = 0f;
                parabola.lerpSpeed = 2f;
                parabola.Play();
            }
            else if (tempStarNum != nowRoleServerInfo.starLv)
            {
                // A star change without upDataID (opening the window, switching roles) lights the
                // first starLv stars at once, with no animation.
                for (int i = 0; i < winData.star.transform.childCount; i++)
                {
                    if (i < nowRoleServerInfo.starLv)
                    {

                        winData.star.transform.GetChild(i).gameObject.SetActive(true);
                        winData.star.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    else
                    {
                        winData.star.transform.GetChild(i).gameObject.SetActive(false);
                        winData.star.transform.GetChild(i).gameObject.SetActive(false);
                    }

                }
            }
            if (isServerMsg)
            {
                // Each level gained since the last refresh counts as one full bar to animate.
                if (nowRoleServerInfo.lv > lastQinMiLv)
                {
                    targetVlue = targetVlue + (nowRoleServerInfo.lv - lastQinMiLv);
                }
            }
            winData.qinMiLv.text = nowRoleServerInfo.lv.ToString();
            lastQinMiLv = nowRoleServerInfo.lv;
            // Exp needed for the current level, scaled by expAdjustRatio percent in integer math;
            // for example 1000 * 150 / 100 = 1500, and an exp of 300 then fills the bar to 0.2.
            int maxExp = TableManager.GetBeautyLV(nowRoleServerInfo.lv) * roleTable.expAdjustRatio / 100;
            if (isServerMsg)
            {

                float num = (float)nowRoleServerInfo.exp / (float)maxExp;
                // A full bar is read as 0 because the animation wraps a full bar to zero.
                float num1 = winData.qinMiJinDu.value == 1 ? 0 : winData.qinMiJinDu.value;

                // A new fraction no higher than the current one (a level gained, or no growth)
                // makes the bar jump to it, and queued full bars animate from there. Example: bar
                // 0.6, one level gained, new fraction 0.2: the bar is set to 0.2 with targetVlue 1
                // and step 0.2, and FixedUpdateMethod runs it 0.4, 0.6, 0.8, 1.0, wraps to 0 and
                // adds the last 0.2, ending at 0.2.
                if (num <= num1)
                {
                    winData.qinMiJinDu.value = num;
                    if (targetVlue > 0)
                    {
                        upValue = targetVlue / 5f;
                    }
                }
                else
                {
                    // Growth within the level animates just the difference, for example 0.3 to 0.5
                    // adds 0.2; the step is recomputed from the whole remaining target.
                    targetVlue = targetVlue + (num - num1);
                    upValue = targetVlue / 5f;
                }


            }
            else
            {
                // Refreshes that do not come from the server set the bar directly, with no
                // animation.
                winData.qinMiJinDu.value = (float)nowRoleServerInfo.exp / (float)maxExp;
            }

            if (isServerMsg)
            {
                // Restarts the qinMi effect for 300 ticks when a server refresh changes exp or
                // level, provided both earlier values were above zero.
                if (tempExp > 0 && tempLv > 0)
                {
                    if (tempExp != nowRoleServerInfo.exp || tempLv != nowRoleServerInfo.lv)
                    {
                        qinMiEffTime = 300;
                        // Off and then on restarts the effect.
                        winData.iceEff_23583.SetActive(false);
                        winData.iceEff_23583.SetActive(true);
                    }
                }
            }



            // A free qinMi use applies when no cooldown is running and fewer than five free uses
            // are spent; the remaining count is 5 minus the used count, so 2 used shows 3.
            if (HongYanWindowManager.GetInstance().hongYanTime == 0 && 5 - HongYanWindowManager.GetInstance().hongYanFreeNum > 0)
            {
                winData.shouFei.SetActive(false);
                if (winData.free != null)
                    winData.free.SetActive(true);
                winData.cdTime.text = StringUtil.GetText("[b0f5ff]今日免费次数{0}", (5 - HongYanWindowManager.GetInstance().hongYanFreeNum < 0) ? 0 : 5 - HongYanWindowManager.GetInstance().hongYanFreeNum);
                winData.qinMiJingZuan.text = string.Empty;

                //------红点开关
                GameObject freeQinMiTip = winData.freeQinMiTip;
                // The free-use red tip is shown only in the free state and hidden in the paid
                // state below.
                if (freeQinMiTip)
                {
                    freeQinMiTip.SetActive(true);
                }
            }
            else
            {
                winData.shouFei.SetActive(true);
                if (winData.free != null)
                    winData.free.SetActive(false);
                //------红点开关
                GameObject objFreeQinMiTip = winData.freeQinMiTip;
                if (objFreeQinMiTip)
                {
                    objFreeQinMiTip.SetActive(false);
                }

                bool isOver = false;
                int nextCost = 10;
                // The cost row for the next paid use is hongYanMoneyNum + 1; if there is no such
                // row, paid uses are exhausted and the cost shows as 0.
                Table_BeautyInitMateContent hyInitTable = TableManager.GetBeautyInitMeat(HongYanWindowManager.GetInstance().hongYanMoneyNum + 1);


                nextCost = hyInitTable != null ? hyInitTable.cost : 0;
                if (hyInitTable == null)
                {
                    isOver = true;
                }
                if (isOver)
                {
                    winData.qinMiJingZuan.text = "0";//超额时为0
                    winData.cdTime.text = StringUtil.GetText("今日免费次数已满");
                    winData.shouFei.SetActive(true);
                    if (winData.free != null)
                        winData.free.SetActive(false);
                }
                else
                {
                    winData.qinMiJingZuan.text = nextCost.ToString();
                    // Otherwise the cooldown is shown as time remaining, or as a free count of
                    // zero when no cooldown is running.
                    winData.cdTime.text = HongYanWindowManager.GetInstance().hongYanTime != 0
                        ? StringUtil.GetText("[b0f5ff]{0}后免费", TTools.GetMS(HongYanWindowManager.GetInstance().hongYanTime))
                        : StringUtil.GetText("[b0f5ff]今日免费次数0");
                }
            }

            // At or beyond the number of star widgets the role is at full stars. Otherwise the
            // token bar uses the cost at index starLv, which is the cost of the next star.
            if (nowRoleServerInfo.starLv >= winData.star.transform.childCount)//满星
            {
                winData.toOtherPanelBtn.SetActive(false);
                winData.jinJieXinWuNum.text = StringUtil.GetText("已满星");
                winData.jinJieSpr.value = 1;
            }
            else
            {
                winData.toOtherPanelBtn.SetActive(true);
                winData.jinJieSpr.value = (float)PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId) / (float)int.Parse(roleTable.itemCount.Split(',')[nowRoleServerInfo.starLv]);
                string insColor = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId) < int.Parse(roleTable.itemCount.Split(',')[nowRoleServerInfo.starLv]) ? "[ff4242]" : "[b3aaed]";
                winData.jinJieXinWuNum.text = StringUtil.GetText("{0}{1}的信物[{2}/{3}]", insColor, roleTable.nameI18N, PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId), roleTable.itemCount.Split(',')[nowRoleServerInfo.starLv]);
            }


            // When level or star changed, the selector portraits and levels are refreshed. On
            // server refreshes the gain labels also flash for 100 ticks, unless the role is still
            // at its initial star with zero exp.
            if (tempLv != nowRoleServerInfo.lv || tempStarNum != nowRoleServerInfo.starLv)
            {
                SetSelectB(false);
                if (isServerMsg)
                {
                    if (roleTable.initStar != nowRoleServerInfo.starLv || nowRoleServerInfo.exp != 0)
                    {
                        isShowAddValue = 100;
                    }
                }
            }

            // addType 2 compares against one level lower and flags rows whose value rose, so
            // FixedUpdateMethod can flash them.
            SetTable(winData.zongShuXingTable, 2);

            // Stored last, after every comparison above has used the previous values.
            tempLv = nowRoleServerInfo.lv;
            tempStarNum = nowRoleServerInfo.starLv;
            tempExp = nowRoleServerInfo.exp;

            winData.qinMiJinRi.text = StringUtil.GetText("[b0f5ff]付费亲密 {0}/{1}", HongYanWindowManager.GetInstance().hongYanMoneyNum.ToString(), HongYanWindowManager.GetInstance().hongYanMoneyMax.ToString());
            // When every paid use is spent, the cost text is replaced with "--", overriding the
            // text set above.
            if (HongYanWindowManager.GetInstance().hongYanMoneyNum == HongYanWindowManager.GetInstance().hongYanMoneyMax)
            {
                winData.qinMiJingZuan.text = "--";
            }

            // Advances the guide or arms the hold-to-repeat for gifts.
            ShowInteractGuide(isServerMsg);
        }


    }

    /// <summary>
    /// 设置角色是否满足条件
    /// </summary>
    /// <param name="obj"></param>
    private void SetObjRedTip(GameObject obj, int roleId)
    {
        {
            if (obj == null)
            {
                return;
            }
            // Reads the given role's server state, not necessarily the selected one's.
            HongYanServerInfo nowRoleServerInfo = HongYanWindowManager.GetInstance().infoData[roleId];
            // Roles at full stars return without touching the tip.
            if (nowRoleServerInfo.starLv >= winData.star.transform.childCount)
            {
                return;
            }
            Table_BeautyContent roleTable = TableManager.GetBeauty(roleId);
            // Cost of the next star; the tip shows once the owned token count reaches it.
            int needXinWuNUm = int.Parse(roleTable.itemCount.Split(',')[nowRoleServerInfo.starLv]);
            if (PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId) >= needXinWuNUm)
            {
                obj.SetActive(true);
            }
            else
            {
                // When the cost is not met, the selector item of the same role also loses its tip.
                // This branch only hides the selector tip and never shows it.
                obj.SetActive(false);
                int childCount = winData.allBTable.mChildren.Count;

                List<Transform> list = winData.allBTable.mChildren;
                for (int i = 0; i < childCount; i++)
                {
                    HongYanShuXingMod shuxin = list[i].GetComponent<HongYanShuXingMod>();
                    if (shuxin.id == roleId && shuxin.redTip.activeSelf)
                    {
                        shuxin.redTip.SetActive(false);
                    }

                }
            }
        }
    }
    /// <summary>
    /// 升星模型消失 婚纱出现
    /// </summary>
    /// <param name="parabola_Full"></param>
    private void endEffectEnd(Parabola_Full_NGUI parabola_Full)
    {
        if (winData)
        {
            // Restarting iceEff_23584 plays its burst on the new star; the flying effect is hidden
            // and the stars are lit up to tempStarNum, which already holds the new star count.
            winData.iceEff_23584.gameObject.SetActive(false);
            winData.iceEff_23584.gameObject.SetActive(true);
            winData.iceEff_23585.gameObject.SetActive(false);
            for (int i = 0; i < winData.star.transform.childCount; i++)
            {
                if (i < tempStarNum)
                {

                    winData.star.transform.GetChild(i).gameObject.SetActive(true);
                    winData.star.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    winData.star.transform.GetChild(i).gameObject.SetActive(false);
                    winData.star.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

    }
    /// <summary>
    /// 设置选择状态
    /// </summary>
    private void SetSelectB(bool isRep)
    {

        // true rebuilds the whole selector; both modes then refresh the portraits, levels and
        // stars of acquired roles.
        if (isRep)
        {
            if (winData == null)
            {
                return;
            }
            Dictionary<int, Table_BeautyContent> allBeatuyTable = TableManager.GetAllBeauty();
            winData.allBTable.DestroyChildren();

            HongYanShuXingMod first = null;
            // One item per table row, with ids 1 to Count. Both TableManager.GetBeauty and
            // infoData are looked up by these ids, so the table's ids have to run contiguously
            // from 1.
            for (int i = 0; i < allBeatuyTable.Count; i++)
            {
                GameObject b = winData.allBTable.AddItemToTable("0");
                if (b != null)
                {
                    HongYanShuXingMod shuxin = b.gameObject.GetComponent<HongYanShuXingMod>();
                    if (shuxin != null)
                    {
                        shuxin.id = i + 1;
                        shuxin.BIco.spriteName = "红颜-下方选择-头像-未开启";
                        shuxin.lv.text = string.Empty;

                        shuxin.selectPanel.SetActive(false);


                        if (i == 0)
                        {
                            first = shuxin;
                        }
                        Table_BeautyContent roleTable = TableManager.GetBeauty(shuxin.id);
                        HongYanServerInfo nowRoleServerInfo = HongYanWindowManager.GetInstance().infoData[shuxin.id];
                        // Token count toward the next star, skipped for roles at full stars.
                        if (nowRoleServerInfo.starLv < winData.star.transform.childCount)
                        {
                            int needXinWuNUm = int.Parse(roleTable.itemCount.Split(',')[nowRoleServerInfo.starLv]);
                            shuxin.xinWuNum.text = string.Format("{0}/{1}", PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(roleTable.itemId), needXinWuNUm);
                        }

                        for (int j = 0; j < shuxin.star.Length; j++)
                        {
                            shuxin.star[j].SetActive(false);
                        }
                        // Keyed by role id; the refresh below looks items up here.
                        if (!clickBList.ContainsKey(i + 1))
                        {
                            clickBList.Add(i + 1, b);

                        }

                        UIEventListener.Get(b).onClick += Bselect;

                        // Sets this item's red tip from its own role's token count.
                        SetObjRedTip(shuxin.redTip, i + 1);
                    }


                }
            }
            winData.allBTable.Reposition();
            // Highlights the first item, matching the default nowSelectBID of 1.
            if (first != null)
            {
                first.selectPanel.SetActive(true);
            }
        }
        // Every id in infoData is looked up in clickBList. Locked roles (starLv 0) keep the locked
        // look set during the rebuild.
        List<int> listID = new List<int>(HongYanWindowManager.GetInstance().infoData.Keys);

        for (int i = 0; i < listID.Count; i++)
        {

            HongYanShuXingMod shuxin = clickBList[listID[i]].GetComponent<HongYanShuXingMod>();
            HongYanServerInfo servreInfo = HongYanWindowManager.GetInstance().infoData[shuxin.id];


            if (servreInfo != null && servreInfo.starLv > 0)
            {
                Table_BeautyContent roleTable = TableManager.GetBeauty(servreInfo.id);
                shuxin.BIco.spriteName = string.Format("红颜-下方选择-头像-{0}", GetChaneseNameBy(roleTable.nameI18N));
                shuxin.lv.text = servreInfo.lv.ToString();
                shuxin.xinWuNum.text = string.Empty;
                for (int j = 0; j < shuxin.star.Length; j++)
                {
                    // Lights the first starLv star widgets of the item.
                    if (j < servreInfo.starLv)
                    {
                        shuxin.star[j].SetActive(true);
                    }
                    else
                    {
                        shuxin.star[j].SetActive(false);
                    }
                }
            }

        }

    }
    /// <summary>
    /// 设置TABle
    /// </summary>
    /// <param name="table"></param>
    private void SetTable(UITable table, int addType)
    {
        Table_BeautyContent roleTable = TableManager.GetBeauty(nowSelectBID);
        HongYanServerInfo serverInfo = HongYanWindowManager.GetInstance().infoData[nowSelectBID];
        // nameIco and name are parallel arrays, indexed through showIDList.
        string[] nameIco = new string[] { "n-人物属性图标-生命", "n-人物属性图标-法力", "n-人物属性图标-攻击", "n-人物属性图标-防御", "n-人物属性图标-命中", "n-人物属性图标-敏捷", "n-人物属性图标-暴击", "人物属性图标-暴击抗性", "人物属性图标-暴击伤害", "人物属性图标-暴击减伤", "人物属性图标-暴击伤害", "人物属性图标-暴击减伤" };
        string[] name = new string[] { StringUtil.GetText("生命"), StringUtil.GetText("法力"), StringUtil.GetText("攻击"), StringUtil.GetText("防御"), StringUtil.GetText("命中"), StringUtil.GetText("闪避"), StringUtil.GetText("暴击"), StringUtil.GetText("暴击抗性"), StringUtil.GetText("暴击伤害"), StringUtil.GetText("暴击减伤"), StringUtil.GetText("暴击伤害"), StringUtil.GetText("暴击减伤") };
        // Property ids to show, in display-array order: id 9 uses index 0 and id 1 uses index 2.
        // Ids that are not listed get no row.
        int[] showIDList = new int[] { 9, 10, 1, 2, 3, 4, 5, 7, 6, 8, 18, 19 };

        table.DestroyChildren();
        // Locked roles preview the stats of their initial star.
        int value = serverInfo.starLv == 0 ? roleTable.initStar : serverInfo.starLv;

        Dictionary<int, double> backTable = CountShuXingValue(serverInfo.id, value, serverInfo.lv);
        List<int> keyIndex = new List<int>(backTable.Keys);
        List<double> valueList = new List<double>(backTable.Values);

        Dictionary<int, double> backLastTable = null;
        List<double> lastValueList = null;
        // addType 1 compares against one star lower and 2 against one level lower, both clamped at
        // 0; any other value makes no comparison.
        if (addType == 1)
        {
            backLastTable = CountShuXingValue(serverInfo.id, (value - 1 < 0 ? 0 : value - 1), serverInfo.lv);

        }
        if (addType == 2)
        {
            backLastTable = CountShuXingValue(serverInfo.id, value, (serverInfo.lv - 1 < 0 ? 0 : serverInfo.lv - 1));
        }
        if (backLastTable != null)
        {
            lastValueList = new List<double>(backLastTable.Values);
        }
        // valueList and lastValueList are matched by position, which holds because both
        // dictionaries come from the same parse of propInit.
        for (int i = 0; i < keyIndex.Count; i++)
        {

            if (showIDList.IndexOf(keyIndex[i]) >= 0)
            {
                int index = showIDList.IndexOf(keyIndex[i]);

                GameObject shuXinGo = table.AddItemToTable("0");
                HongYanShuXingMod item = shuXinGo.GetComponent<HongYanShuXingMod>();
                item.openShuXingIco.spriteName = nameIco[index];
                if (valueList[i] > 0)
                {
                    item.openPanel.gameObject.SetActive(true);
                    item.closePanel.gameObject.SetActive(false);
                    // Rounded half up, so 12.6 shows as 13.
                    item.openNowValue.text = string.Format("[b0f5ff]{0}", ((int)(valueList[i] + 0.5)).ToString());
                    item.openShuXingName.text = string.Format("[b0f5ff]{0}", name[index]);

                    // Locked roles show no gains.
                    if (serverInfo.starLv == 0)
                    {
                        item.openUp.SetActive(false);
                        item.openUpValue.text = string.Empty;
                    }
                    else if (backLastTable != null)
                    {
                        // A negative previous value means the property was still locked, so it
                        // counts as 0 and the whole current value becomes the gain.
                        double value1 = valueList[i] - (lastValueList[i] < 0 ? 0 : lastValueList[i]);
                        if (value1 > 0)
                        {
                            item.openUp.SetActive(false);
                            //比较后的加成还原-出现的是未经加成的生命数值
                            int newValue = 0;
                            // Gains below 1 compare the rounded value with the truncated raised
                            // value; for example, value 10.3 with gain 0.9 gives 10 - 11 = -1, so
                            // no label. Gains of 1 or more round half up, so 3.6 gives 4.
                            if (value1 > 0 && value1 < 1)
                            {
                                newValue = (int)(valueList[i] + 0.5) - (int)(valueList[i] + value1);
                            }
                            else
                            {
                                newValue = (int)(value1 + 0.5);
                            }
                            if (newValue > 0)
                            {
                                item.openUpValue.text = string.Format("[7fffb2]{0}", newValue.ToString());
                                // The label is prepared but kept hidden; FixedUpdateMethod shows
                                // flagged rows while isShowAddValue counts down.
                                item.isShowAddValue = 1;
                            }
                            else
                            {
                                item.isShowAddValue = 0;
                            }
                            item.openUpValue.gameObject.SetActive(false);
                        }
                        else
                        {
                            item.openUp.SetActive(false);
                            item.openUpValue.text = string.Empty;
                        }
                    }
                }
                else if (valueList[i] < 0)
                {
                    // A negative value encodes the star that unlocks the property, so -3 reads as
                    // 3 stars; a value of exactly 0 adds a row without changing either panel.
                    item.openPanel.gameObject.SetActive(false);
                    item.closePanel.gameObject.SetActive(true);
                    item.closeTj.text = StringUtil.GetText("[3cadd2]{0}星开启", Mathf.Abs((int)valueList[i]));
                    item.closeName.text = string.Format("[3cadd2]{0}", name[index]);
                }
            }
        }

        table.Reposition();
    }

    /// <summary>
    /// 只用于计算属性
    /// </summary>
    /// <param name="id"></param>
    /// <param name="starLv"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    private Dictionary<int, double> CountShuXingValue(int id, int starLv, int lv)
    {
        //表现不做分割
        Table_BeautyContent roleTable = TableManager.GetBeauty(id);
        // propInit is a comma list of "property:value:star" entries, such as "1:100:0,2:50:3".
        string[] t = roleTable.propInit.Split(',');
        Dictionary<int, double> table = new Dictionary<int, double>();
        for (int i = 0; i < t.Length; i++)
        {
            string[] valueData = t[i].Split(':');
            // Unlocked properties keep their base value; locked ones store the negated unlock
            // star, which SetTable shows as a requirement. A repeated property id would throw on
            // Add.
            if (int.Parse(valueData[2]) <= starLv)
            {
                table.Add(int.Parse(valueData[0]), double.Parse(valueData[1]));
            }
            else if (int.Parse(valueData[2]) > starLv)
            {
                table.Add(int.Parse(valueData[0]), -double.Parse(valueData[2]));
            }
        }

        // propAdd entries "property:perLevel:star" apply only when their star equals starLv
        // exactly, and only to unlocked properties, adding perLevel * lv. With "1:5:2", starLv 2
        // and lv 4, property 1 becomes 100 + 20 = 120, while property 2 from the example above
        // stays at -3.
        string[] add = roleTable.propAdd.Split(',');
        for (int i = 0; i < add.Length; i++)
        {
            string[] valueData = add[i].Split(':');
            if (int.Parse(valueData[2]) == starLv)
            {
                if (table.ContainsKey(int.Parse(valueData[0])) && table[int.Parse(valueData[0])] > 0)
                {
                    table[int.Parse(valueData[0])] = table[int.Parse(valueData[0])] + double.Parse(valueData[1]) * lv;
                }
            }
        }
        return table;
    }
    /// <summary>
    /// 显示模型
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="bodyID">用资源ID</param>
    public void ShowChiBang(int roleID, int bodyID)
    {
        // The caches are recreated here after Close has set them to null.
        if (modelList == null)
        {
            modelList = new Dictionary<int, GameObject>();
        }
        if (modelFile == null)
        {
            modelFile = new Dictionary<int, string>();
        }
        // Set before any return, so a model still loading for this role is shown when it arrives.
        nowShowID = roleID;

        // Cached model: hide the current one, show this one and retarget the drag control without
        // loading anything.
        if (modelList.ContainsKey(roleID) && modelList[roleID] != null)
        {
            if (nowShowModel)
            {
                nowShowModel.SetActive(false);
            }

            nowShowModel = modelList[roleID];
            nowShowModel.SetActive(true);
            bodyctrl = nowShowModel.transform.GetChildByName("bodyctrl");

            // Makes the next tick restart the idle clip on the new model.
            isChangeMode = true;
            if (winData != null)
            {
                DragPhotoContorl dragopt = winData.tran.GetComponent<DragPhotoContorl>();
                if (dragopt == null)
                {
                    dragopt = winData.tran.gameObject.AddComponent<DragPhotoContorl>();
                }
                winData.tran.GetComponent<DragPhotoContorl>().target = nowShowModel.transform;
            }

            return;
        }
        else if (modelList.ContainsKey(roleID) && modelList[roleID] == null)
        {
            return;
        }
        Table_ModelInfo modelInfo = TableManager.GetModelInfo(bodyID);



        // Without model info nothing is loaded, and the previously shown model stays visible.
        if (modelInfo != null)
        {
            // The null placeholder blocks duplicate loads until the callback fills it.
            modelList.Add(roleID, null);
            modelFile.Add(roleID, modelInfo.strFileName);

            // roleID travels as the load parameter, so the callback knows which slot to fill.
            ResourceLoad.Load(modelInfo.strFileName, LoadWindResObjOk, null, roleID);
        }
    }

    /// <summary>
    /// 模型加载通用接口
    /// </summary>
    /// <param name="path"></param>
    /// <param name="obj"></param>
    /// <param name="parameter"></param>
    /// <param name="isPoolRes"></param>
    void LoadWindResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // Assets that arrive after Close find winData null and are not instantiated.
        if (obj == null || winData == null)
            return;

        GameObject o = Instantiate(obj) as GameObject;

        if (modelList.ContainsKey((int)parameter))
        {
            // Replaces the null placeholder with the instance.
            modelList[(int)parameter] = o;
            modelFile[(int)parameter] = path;
        }
        // Layer 19, parented under modelRoot 300 units back, scaled by 200 and turned 180 degrees
        // about Y.
        o.transform.SetLayer(19);
        o.transform.parent = winData.modelRoot;
        o.transform.localPosition = new Vector3(0f, 0f, -300f);
        o.transform.localScale = new Vector3(200, 200, 200);
        o.transform.localEulerAngles = new Vector3(0, 180, 0);
        // Shown only if its role is still the selected one; otherwise it stays hidden in the cache
        // for a later ShowChiBang.
        if (nowShowID == (int)parameter)
        {
            if (nowShowModel != null)
            {
                nowShowModel.SetActive(false);
            }
            nowShowModel = o;
            nowShowModel.SetActive(true);
            bodyctrl = nowShowModel.transform.GetChildByName("bodyctrl");
            isChangeMode = true;
            DragPhotoContorl dragopt = winData.tran.GetComponent<DragPhotoContorl>();
            if (dragopt == null)
            {
                dragopt = winData.tran.gameObject.AddComponent<DragPhotoContorl>();
            }
            winData.tran.GetComponent<DragPhotoContorl>().target = nowShowModel.transform;
        }
        else
        {
            o.SetActive(false);
        }
    }

    /// <summary>
    /// 为每个UI按钮组装方法
    /// </summary>
    private void InitListener()
    {
        // Every button routes to OnClick, which tells them apart by comparing the clicked object.
        UIEventListener.Get(winData.huoQuBtn).onClick += OnClick;
        UIEventListener.Get(winData.qinMiBtn).onClick += OnClick;
        UIEventListener.Get(winData.jinJieXinWuBtn).onClick += OnClick;
        UIEventListener.Get(winData.giftBtn).onClick += OnClick;
        UIEventListener.Get(winData.toOtherPanelBtn).onClick += OnClick;
        UIEventListener.Get(winData.toOtherPanelBtn1).onClick += OnClick;
        UIEventListener.Get(winData.smBtn).onClick += OnClick;
        for (int i = 0; i < winData.smCloseBtn.Length; i++)
        {
            UIEventListener.Get(winData.smCloseBtn[i]).onClick += OnClick;
        }
    }
    void OnQinMi(bool state, bool autoBuy, object data)
    {
        isOnQinMi = true;
        // state is true only when the confirmation was accepted.
        if (state)
        {
            HongYanWindowManager.GetInstance().send69102(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
        }

    }
    void OnJinJie(bool state, bool autoBuy, object data)
    {
        // Sends the upgrade request only after the gold cost has been confirmed.
        if (state)
        {
            HongYanWindowManager.GetInstance().send69100(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
        }


    }
    /// <summary>
    /// 选择角色
    /// </summary>
    /// <param name="go"></param>
    private void Bselect(GameObject go)
    {
        if (winData && go)
        {
            // The selector item's id becomes the new key into infoData.
            nowSelectBID = go.GetComponent<HongYanShuXingMod>().id;
            // Hides the qinMi effect on the next tick.
            qinMiEffTime = 1;
            // Clearing the gift slots makes SelectItem rebuild them from the new role's giftItem
            // list.
            winData.giftList.DestroyChildren();
            SetData();
            for (int i = 0; i < winData.allBTable.children.Count; i++)
            {
                HongYanShuXingMod item = winData.allBTable.children[i].GetComponent<HongYanShuXingMod>();
                // Only the item matching the new id keeps its highlight.
                item.selectPanel.SetActive(nowSelectBID == item.id ? true : false);
            }
        }
    }

    /// <summary>
    /// Gift slot being held: set on a press that sends a use, cleared on release or when nothing is
    /// left, and reused for the repeat.
    /// </summary>
    private GameObject tempClickGo;
    /// <summary>
    /// Slot whose last item was just used; SelectItem sets its count to zero, since the inventory
    /// list no longer contains that item.
    /// </summary>
    private itemSprite tempClickItemSprite;

    private void UseItemUpExp(GameObject go, bool isDown)
    {
        // Presses, including repeats from FixedUpdateMethod, are ignored while the bar is still
        // animating, so each gain plays before the next use.
        if (targetVlue != 0 && isDown)
            return;
        itemSprite item = go.GetComponent<itemSprite>();
        if (item.itemInfo.ItemNum > 0 && isDown)
        {
            // Uses one item at the slot's ItemPos for the selected role; the refresh that follows
            // arms the 20-tick repeat in ShowInteractGuide.
            HongYanWindowManager.GetInstance().send69201(item.itemInfo.ItemPos, 1, nowSelectBID);
            tempClickGo = go;
            if (item.itemInfo.ItemNum == 1)
            {
                tempClickItemSprite = item;
            }
        }
        else
        {
            // A release, or a press with nothing left, stops the repeat.
            tempClickGo = null;
            lesItemTime = 0;
        }

        if (item.itemInfo.ItemNum <= 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("物品不足"));
        }
    }
    /// <summary>
    /// Ticks until the held gift is used again; 0 means no repeat is pending.
    /// </summary>
    private int lesItemTime = 0;
    /// <summary>
    /// 物品栏选择
    /// </summary>
    private void SelectItem()
    {
        HongYanServerInfo szGreenInfo = HongYanWindowManager.GetInstance().infoData[nowSelectBID];
        Table_BeautyContent roleTable = TableManager.GetBeauty(szGreenInfo.id);

        // Owned items of the HONGYAN_EXP type, used below to fill the slot counts.
        List<ItemInfo> list = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(ItemType.HONGYAN_EXP, false, true);
        string[] gift = roleTable.giftItem.Split(',');
        // Slots are built once per role from the comma list of item ids in giftItem, all with
        // count 0 and no tips; each press goes to UseItemUpExp.
        if (winData.giftList.transform.childCount == 0)
        {
            for (int i = 0; i < gift.Length; i++)
            {
                GameObject item = winData.giftList.AddItemToTable(gift[i].ToString());
                itemSprite obj = item.GetComponent<itemSprite>();
                ItemInfo info = new ItemInfo(int.Parse(gift[i]));
                info.ItemPos = (short)i;

                info.ItemNum = 0;
                obj.SetItemInfo(info);
                obj.SetItemNum(0);
                obj.isShowTip = false;
                UIEventListener.Get(item).onPress = UseItemUpExp;
            }
            winData.giftList.Reposition();
        }




        // Owned exp items overwrite the count and ItemPos of their slot, found by a child name
        // equal to the item id string given to AddItemToTable, so every owned item of this type
        // needs a slot in this role's list.
        for (int i = 0; i < list.Count; i++)
        {
            Transform item = winData.giftList.transform.GetChildByName(list[i].ModelID.ToString(), true);
            GameObject go = item.gameObject;
            itemSprite temp = go.GetComponent<itemSprite>();
            ItemInfo info = temp.itemInfo;
            info.ItemPos = list[i].ItemPos;
            info.ItemNum = list[i].ItemNum;
            temp.SetItemInfo(info);
            temp.SetItemNum((int)info.ItemNum);
            temp.isShowTip = false;
        }

        if (tempClickItemSprite != null)
        {
            tempClickItemSprite.SetItemNum(0);
            tempClickItemSprite = null;
        }
    }
    /// <summary>
    /// 操作事件
    /// </summary>
    /// <param name="go"></param>
    private void OnClick(GameObject go)
    {
        if (winData == null)
        {
            return;
        }
        if (go == winData.giftBtn)
        {
            // The gift list and the selector table switch opposite each other, and the label
            // follows the list's new state.
            winData.giftList.gameObject.SetActive(!winData.giftList.gameObject.activeSelf);
            winData.allBTable.gameObject.SetActive(!winData.allBTable.gameObject.activeSelf);
            if (winData.giftList.gameObject.activeSelf)
            {
                SelectItem();
                winData.label.text = StringUtil.GetText("[3cadd2]点击关闭");

            }
            else
            {
                winData.label.text = StringUtil.GetText("[3cadd2]点击打开礼物箱");
            }
        }
        else if (go == winData.huoQuBtn)
        {
            // huoQuBtn sends the same send69100 request as jinJieXinWuBtn, without any cost check.
            HongYanWindowManager.GetInstance().send69100(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
        }
        else if (go == winData.qinMiBtn)
        {
            // With a cooldown running the use is paid: the next cost row must exist and the VIP
            // level must reach its vipLevel. Without a cooldown the request goes straight out.
            if (HongYanWindowManager.GetInstance().hongYanTime > 0)
            {
                Table_BeautyInitMateContent hyInitTable = TableManager.GetBeautyInitMeat(HongYanWindowManager.GetInstance().hongYanMoneyNum + 1);
                if (hyInitTable != null)
                {
                    if (hyInitTable.vipLevel > PlayerGameInfo.GetInst().VipInfo.vipLevel)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("VIP等级不足{0}级", hyInitTable.vipLevel));
                        return;
                    }
                    else if (isOnQinMi)
                    {
                        HongYanWindowManager.GetInstance().send69102(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
                        isOnQinMi = true;
                    }
                }
                else
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("今日的亲密次数已经达到了上限"));
                }
            }
            else
            {
                HongYanWindowManager.GetInstance().send69102(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
            }

        }
        else if (go == winData.jinJieXinWuBtn)
        {

            HongYanServerInfo szGreenInfo = HongYanWindowManager.GetInstance().infoData[nowSelectBID];
            // Below full stars, a nonzero gold cost at index starLv of moneyCount asks for
            // confirmation first, and OnJinJie sends on confirm; a zero cost, or a role at full
            // stars, sends directly.
            if (szGreenInfo.starLv < winData.star.transform.childCount)
            {
                Table_BeautyContent roleTable = TableManager.GetBeauty(szGreenInfo.id);
                if (int.Parse(roleTable.moneyCount.Split(',')[szGreenInfo.starLv]) > 0)
                {
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("进阶"), StringUtil.GetText("本次进阶需要花费{0}金币，是否确定?", roleTable.moneyCount.Split(',')[szGreenInfo.starLv])
                        , -1, false, true, OnJinJie);
                }
                else
                {
                    HongYanWindowManager.GetInstance().send69100(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
                }
            }
            else
            {
                HongYanWindowManager.GetInstance().send69100(HongYanWindowManager.GetInstance().infoData[nowSelectBID].id);
            }
        }
        else if (go == winData.toOtherPanelBtn || go == winData.toOtherPanelBtn1)
        {
            // Confirming leads to ToOtherPanel.
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("跳转"), StringUtil.GetText("可以在奇遇-红颜邂逅系统里获取信物\\n点击确定即可邂逅红颜。"), -1, false, true, ToOtherPanel);
        }
        else if (go == winData.smBtn)
        {
            winData.sm.SetActive(true);
        }
        else if (winData.smCloseBtn.IndexOf(go) >= 0)
        {
            // Any of the smCloseBtn objects hides the sm panel.
            winData.sm.SetActive(false);
        }
    }

    /// <summary>
    /// 跳转至奇遇-红颜
    /// </summary>
    /// <param name="state"></param>
    /// <param name="data"></param>
    private void ToOtherPanel(bool state, bool autoBuy, object data = null)
    {
        // Cancelling keeps this window open.
        if (!state)
        {
            return;
        }
        // Closes this window and the DiKuang window before opening the other one.
        HongYanWindowManager.GetInstance().Close();
        DiKuangWindowManager.GetInstance().Close();
        QiYuWindowManager.GetInstance().OpenToHongYan();
    }




    public override void VTick(float deltaTime)
    {
        // Runs this window's per-tick work before the base tick. The counters below count ticks,
        // except the cooldown, which follows Time.time.
        FixedUpdateMethod();
        base.VTick(deltaTime);
    }

    private void FixedUpdateMethod()
    {


        // The crit popup grows by 0.2 per tick from 1 to 3 (10 ticks) and then shrinks back; the
        // final snap to 1 absorbs float drift before the popup is hidden.
        if (mixStatus == 1)
        {
            winData.baoJi.transform.parent.localScale = new Vector3(winData.baoJi.transform.parent.localScale.x + 0.2f, winData.baoJi.transform.parent.localScale.y + 0.2f, winData.baoJi.transform.parent.localScale.z);
            if (winData.baoJi.transform.parent.localScale.x >= 3f)
            {
                mixStatus = 2;
            }
        }
        if (mixStatus == 2)
        {
            winData.baoJi.transform.parent.localScale = new Vector3(winData.baoJi.transform.parent.localScale.x - 0.2f, winData.baoJi.transform.parent.localScale.y - 0.2f, winData.baoJi.transform.parent.localScale.z);
            if (winData.baoJi.transform.parent.localScale.x <= 1f)
            {
                winData.baoJi.transform.parent.localScale = new Vector3(1, 1, 1);
                mixStatus = 0;
                winData.baoJi.transform.parent.gameObject.SetActive(false);
            }
        }


        // Hold-to-repeat: when the countdown reaches zero with a slot still held, the press is
        // replayed.
        if (lesItemTime > 0)
        {
            lesItemTime--;
            if (lesItemTime == 0 && tempClickGo != null)
            {
                UseItemUpExp(tempClickGo, true);
            }
        }
        // Bar animation: a full bar wraps to 0, and the last step adds whatever remains instead of
        // upValue, so the bar lands exactly on the target.
        if (targetVlue > 0 || upValue > 0)
        {
            if (winData.qinMiJinDu.value >= 1f)
            {
                winData.qinMiJinDu.value = 0f;
            }

            if (targetVlue <= upValue)
            {
                winData.qinMiJinDu.value = winData.qinMiJinDu.value + targetVlue;
                targetVlue = 0;
                upValue = 0;
                if (winData.qinMiJinDu.value >= 1f)
                {
                    winData.qinMiJinDu.value = 0f;
                }
            }
            else
            {
                winData.qinMiJinDu.value = winData.qinMiJinDu.value + upValue;
                targetVlue = targetVlue - upValue;
            }
        }


        // Hides the star-up burst when its countdown passes zero.
        if (isShowStarMovieTime >= 0)
        {
            isShowStarMovieTime--;
            if (isShowStarMovieTime < 0)
            {
                isShowStarMovieTime = -1;
                winData.iceEff_23526.gameObject.SetActive(false);
            }
        }
        if (isShowAddValue > 0)
        {
            isShowAddValue--;
            // Flagged rows show their gain labels for the whole countdown; on its last tick the
            // flags are cleared and the labels hidden. Labels are only touched while the acquired
            // panel is visible, although the countdown runs either way.
            if (winData.yiHuoQuQMPanel.activeSelf)
            {
                for (int i = 0; i < winData.zongShuXingTable.children.Count; i++)
                {
                    HongYanShuXingMod item = winData.zongShuXingTable.children[i].GetComponent<HongYanShuXingMod>();
                    if (item.isShowAddValue == 1)
                    {
                        item.openUp.SetActive(true);
                        item.openUpValue.gameObject.SetActive(true);
                        if (isShowAddValue == 0)
                        {
                            item.isShowAddValue = 0;
                            item.openUp.SetActive(false);
                            item.openUpValue.gameObject.SetActive(false);
                        }
                    }
                }
                winData.zongShuXingTable.Reposition();
            }

        }
        //倒计时
        if (HongYanWindowManager.GetInstance().hongYanTime > 0 && Time.time > LastTime + 1 && winData.cdTime.text != StringUtil.GetText("今日免费次数已满"))
        {
            // Steps once per second of Time.time and decrements the manager's shared hongYanTime
            // directly; it does not run while the text says free uses are full.
            LastTime = Time.time;
            winData.cdTime.text = StringUtil.GetText("[b0f5ff]{0}后免费", TTools.GetMS(--HongYanWindowManager.GetInstance().hongYanTime));
            // At zero, SetData switches the display to the free state.
            if (HongYanWindowManager.GetInstance().hongYanTime <= 0)
            {//倒计时结束
                SetData();
            }

        }



        //亲密
        if (qinMiEffTime > 0)
        {
            // When this counter reaches zero, the qinMi effect is hidden.
            qinMiEffTime--;
            if (qinMiEffTime <= 0)
            {
                //特效关闭
                winData.iceEff_23583.SetActive(false);
            }
        }
        //触碰动作
        //触碰击打播放

        if (Input.GetMouseButtonDown(0) && bodyctrl != null&&!winData.weiHuoQuPanel.activeSelf)
        {
           
            // Default clip, meaning nothing is played. Touches count only while the role is
            // acquired and its model has loaded.
            string play = "stand";

            //如果击中的是头部，则播放tou
            Ray ray = GameObject.Find("Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            // All hits along the ray from the object named Camera are checked, and a later hit
            // overrides an earlier one, so when several body colliders are hit the last one
            // decides.
            RaycastHit[] hits = Physics.RaycastAll(ray);
            for (int i = 0; i < hits.Length; i++)
            {

                // Higher star counts unlock more reactions, and parts not yet unlocked play
                // "jujue". At star 0 only the "hud" collider reacts; from star 5 up, each part has
                // its own clip.
                if (tempStarNum == 0)//1星只为红颜选择-----界面默认解锁了一颗星
                {
                    if (hits[i].collider.name == "hud")
                    {
                        play = "jujue";
                    }
                }
                else if (tempStarNum == 1)
                {
                    if (hits[i].collider.name == "toubu")
                    {
                        play = "tou";
                    }
                    if (hits[i].collider.name == "pigu")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "xiong")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "tuijiao")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "shoubi_L")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "shoubi_R")
                    {
                        play = "jujue";
                    }
                }
                else if (tempStarNum == 2)
                {
                    if (hits[i].collider.name == "toubu")
                    {
                        play = "tou";
                    }
                    if (hits[i].collider.name == "shoubi_L")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "shoubi_R")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "pigu")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "xiong")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "tuijiao")
                    {
                        play = "jujue";
                    }
                }
                else if (tempStarNum == 3)
                {
                    if (hits[i].collider.name == "toubu")
                    {
                        play = "tou";
                    }
                    if (hits[i].collider.name == "tuijiao")
                    {
                        play = "tui";
                    }
                    if (hits[i].collider.name == "shoubi_L")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "shoubi_R")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "pigu")
                    {
                        play = "jujue";
                    }
                    if (hits[i].collider.name == "xiong")
                    {
                        play = "jujue";
                    }
                }
                else if (tempStarNum == 4)
                {
                    if (hits[i].collider.name == "toubu")
                    {
                        play = "tou";
                    }
                    if (hits[i].collider.name == "xiong")
                    {
                        play = "xiong";
                    }
                    if (hits[i].collider.name == "tuijiao")
                    {
                        play = "tui";
                    }
                    if (hits[i].collider.name == "shoubi_L")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "shoubi_R")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "pigu")
                    {
                        play = "jujue";
                    }
                }
                else if (tempStarNum >= 5)
                {
                    if (hits[i].collider.name == "toubu")
                    {
                        play = "tou";
                    }
                    if (hits[i].collider.name == "pigu")
                    {
                        play = "pigu";
                    }
                    if (hits[i].collider.name == "xiong")
                    {
                        play = "xiong";
                    }
                    if (hits[i].collider.name == "tuijiao")
                    {
                        play = "tui";
                    }
                    if (hits[i].collider.name == "shoubi_L")
                    {
                        play = "shou";
                    }
                    if (hits[i].collider.name == "shoubi_R")
                    {
                        play = "shou";
                    }
                }

            }
            // Plays once, only if the model has a clip with that name, followed by the matching
            // voice line.
            if (play != "stand" && bodyctrl.gameObject.animation.GetClip(play) != null)
            {
                bodyctrl.gameObject.animation.playAutomatically = false;
                bodyctrl.gameObject.animation.wrapMode = WrapMode.Once;
                bodyctrl.gameObject.animation.Play(play);

                PlaySound(play);

                #region 任务--新手引导--点击红颜
                // During the touch guide step, the first successful touch advances the guide.
                if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9951 && YinDaoWindowManager.GetInstance().IsOpen && YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.HONG_YAN__TOUCH_HONG_YAN)
                {//如果触碰过一次红颜就不再执行引导任务（触碰红颜只限领取奇遇的时候强制执行）
                    // Recorded only on the first touch; the advance guide follows after a delay
                    // equal to the touch clip's length.
                    if (!_isTouchedHongYanGuide)
                    {
                        SendRecordDataManager.GetInst().OnSendRecordData(1153);

                        _isTouchedHongYanGuide = true;

                        float timerDeray = bodyctrl.gameObject.animation.GetClip(play).length;
                        //动作播放完后显示引导,进入详情
                        ZLib.Tick.AddDelayCallback(timerDeray, ShowOpenAdvancePanelGuide);
                    }
                }


                #endregion
            }
        }
        //播放待机动作
        if ((bodyctrl && !bodyctrl.gameObject.animation.isPlaying || isChangeMode))
        {
            // Runs when no clip is playing or the model has just changed. Locked roles hold the
            // idle clip on its last frame (time set to the clip length, ClampForever); acquired
            // ones loop it from the start.
            if (winData.weiHuoQuPanel.activeSelf)
            {
                bodyctrl.gameObject.animation.playAutomatically = false;
                AnimationState aState = bodyctrl.gameObject.animation["stand"];
                aState.time = aState.clip.length;
                aState.blendMode = AnimationBlendMode.Blend;
                aState.wrapMode = WrapMode.ClampForever;
                bodyctrl.gameObject.animation.Play("stand");
            }
            else
            {
                bodyctrl.gameObject.animation.playAutomatically = true;
                AnimationState aState = bodyctrl.gameObject.animation["stand"];
                aState.time = 0;
                aState.blendMode = AnimationBlendMode.Blend;
                aState.wrapMode = WrapMode.Loop;
                bodyctrl.gameObject.animation.Play("stand");
            }
            isChangeMode = false;
        }
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    private void PlaySound(string soundName)
    {
        // Voice lines always belong to the selected role.
        HongYanServerInfo nowRoleServerInfo = HongYanWindowManager.GetInstance().infoData[nowSelectBID];
        Table_BeautyContent roleTable = TableManager.GetBeauty(nowRoleServerInfo.id);
        if (roleTable == null)
            return;
        // Positions in this array index the ';'-separated groups of the voice field, so "bj" is
        // index 6, the seventh group; each group is a comma list of sound ids.
        string[] selectVioceLine = new string[] { "tui", "pigu", "jujue", "tou", "shou", "xiong", "bj" };
        int select = selectVioceLine.IndexOf(soundName);
        if (select >= 0)
        {
            string[] selectVioceLineSound = roleTable.voice.Split(';')[select].Split(',');
            // Random.Range with int bounds excludes the upper bound, so any entry of the group can
            // be picked.
            int selectPlaySound = UnityEngine.Random.Range(0, selectVioceLineSound.Length);
            int value = 0;
            // A non-numeric entry plays nothing. The sound plays through the player's own pawn,
            // and nothing plays when there is no pawn.
            if (int.TryParse(selectVioceLineSound[selectPlaySound], out value))
            {
                Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(value);
                if (soundInfo != null && ActorsManager.Instance.SelfPawn != null)
                {
                    ActorsManager.Instance.SelfPawn.PawnModule.VPlaySound(soundInfo.filename,false);
                }
            }
        }
    }

    #region 红颜特效播放
    private void OnLoadtxEffOver(string path, Object obj, object parameter, bool isPoolRes)
    {


        if (obj != null)
        {


            GameObject effobj = Instantiate(obj) as GameObject;

            // Parents the instance under taoXinEff with scale 320 on X and Y, 0 on Z, and centres
            // it.
            effobj.SetParent(winData.taoXinEff);
            effobj.transform.localScale = new Vector3(320, 320, 0);
            effobj.transform.localPosition = Vector3.zero;

        }
    }
    private void OnLoadIceEffOver(string path, Object obj, object parameter, bool isPoolRes)
    {


        // Assets that arrive after the window has closed are dropped.
        if (obj != null && winData != null)
        {


            GameObject effobj = Instantiate(obj) as GameObject;
            if (effobj != null)
            {
                // Parenting under iceEff is what the childCount check in SetData sees on later
                // calls, which stops a second load.
                effobj.SetParent(winData.iceEff);
                effobj.transform.localScale = new Vector3(320, 320, 0);
                effobj.transform.localPosition = Vector3.zero;
            }
        }
    }

    private void OnLoadStarEffOver(string path, Object obj, object parameter, bool isPoolRes)
    {


        // The holder passed by Init's preload arrives as parameter; the instance is parented under
        // it when the parameter is a GameObject.
        if (obj != null && parameter != null)
        {


            GameObject effobj = Instantiate(obj) as GameObject;
            if (effobj != null)
            {
                GameObject parent = parameter as GameObject;
                if (parent != null)
                    effobj.SetParent(parent);
                // Activated and reset here, because the holder's own active state controls when it
                // is visible.
                effobj.gameObject.SetActive(true);
                effobj.transform.localScale = new Vector3(320, 320, 0);
                effobj.transform.localPosition = Vector3.zero;
            }
        }
    }
    #endregion
}
