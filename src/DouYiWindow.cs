/*
 * Runs a window with three panel groups (XiuLian, NingYu, HuanHua), filled from the state held by
 * DouYiWindowManager, plus the attribute, star-hover and explanation popups. Button handlers and
 * server-driven Set*Data calls lay out the labels and stars, and Cartoon* methods start countdown
 * timers and slider moves. FixedUpdateMethod runs on every VTick and counts those timers down; the
 * counts are in ticks, not seconds. Once every timer is idle it runs the oldest callback queued
 * through CartoonAddplayEndCallBack, which lets one update span several animation rounds. Init
 * must run before InitLis and ShowPanel, and effect work waits for EffLoadedOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using MelroLix.ARpg.Game;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

public class DouYiWindow : UIWindow
{
    /// <summary>
    /// Holds the shuLian value captured by ShowPanel and SetXiuLianData. SetXiuLianData compares
    /// the live value against it to detect that a star was gained, and then plays the star
    /// animation at this old index.
    /// </summary>
    private int tempLv;//临时记录一次进入系统的修炼
    /// <summary>
    /// Each entry packs the state of one moveEffect slider: x is the target local x, y is the step
    /// added per tick, and z is the ticks left, where a negative z means idle. Because z starts at
    /// 0 here and in Init, the first tick snaps every slider to its x and marks it idle.
    /// </summary>
    private Vector3[] targetX = new Vector3[] { new Vector3(-330f, 0, 0), -new Vector3(-330f, 0, 0), -new Vector3(-330f, 0, 0), new Vector3(-330f, 0, 0), new Vector3(-330f, 0, 0), new Vector3(-330f, 0, 0) };//记录每个Slider需要移动到的位置
    /// <summary>
    /// Timers are reduced by 1 + upSpeed per tick, so with upSpeed 0 a timer set to 50 expires on
    /// the 51st tick, when it drops below zero.
    /// </summary>
    private const int SHOW_TIME = 50;//单个数值移动时间
    /// <summary>
    /// Number of ticks a slider move takes in CartoonMoveEffectPlay. The step per tick is the
    /// distance divided by this value.
    /// </summary>
    private const int SHOW_TIME_YB = 25;//单个元宝数值移动时间
    /// <summary>
    /// Slider travel for 10 stars, so each star moves a slider 13 units. For example, nowValue 4
    /// gives a target of 4 * 13 + (-330) = -278.
    /// </summary>
    private const int LINE_LONG = 130;
    private const float LeftStartPoint = -330f;
    private const float RightStartPoint = -330f;
    /// <summary>
    /// Added to every per-tick decrement, which makes all animations faster. FixedUpdateMethod
    /// raises it by 0.01 per tick only while it is already above 0 and below maxSpeed, so a value
    /// of 0 stays 0. OpenBtn and ShowPanel reset it to 0.
    /// </summary>
    public float upSpeed = 0f;//数值跳动加速度
    public float maxSpeed = 3f;//最大加速度
    public DouYiWindowData winData;
    private DouYiXiuLian douYiXinLian;
    private DouYiNingYu douYiNingYu;
    private DouYiHuanHua douYiHuanHua;
    /// <summary>
    /// This class never sets it to true. While it is false, SetPublicData, FixedUpdateMethod and
    /// CartoonMoveEffectPlay return at once.
    /// </summary>
    public bool EffLoadedOver = false; // 特效加载完毕
    /// <summary>
    /// A clone of xiuLianMsgInfo kept between two queued passes of SetNingYuData. Null means the
    /// first pass has not run yet.
    /// </summary>
    private DouYiXiuLianMsgInfo tempInfo;

    /// <summary>
    /// Resets the per-opening state so a reused window starts clean. Timers are set to 0 rather
    /// than -1 so that the first tick expires each one and hides the object it drives.
    /// </summary>
    public override void Init(Window data)
    {
        base.Init();
        // The cast throws if data is not a DouYiWindowData, and every later method reads widgets
        // through winData.
        winData = (DouYiWindowData)data;
        douYiXinLian = new DouYiXiuLian(winData, this);
        douYiNingYu = new DouYiNingYu(winData, this);
        // Created lazily by ShowPanel the first time the HuanHua group is shown, so SetHuanHuaData
        // does nothing until then.
        douYiHuanHua = null;
        isShowComplete = false;
        // Rewrites the same values as the field initializer. The sliders' x, y and z are changed
        // by earlier animations, and this puts them back.
        targetX[0] = new Vector3(-330f, 0, 0);
        targetX[1] = -new Vector3(-330f, 0, 0);
        targetX[2] = -new Vector3(-330f, 0, 0);
        targetX[3] = new Vector3(-330f, 0, 0);
        targetX[4] = new Vector3(-330f, 0, 0);
        targetX[5] = new Vector3(-330f, 0, 0);
        showTime[0] = 0;
        showTime[1] = 0;
        showTime[2] = 0;
        showTime[3] = 0;
        showTime[4] = 0;
        showTime[5] = 0;
        showUpTextTime = 0;
        showUpStarTime = 0;
        showNingYuTime = 0;
        showUpFullTime[0] = 0;
        showUpFullTime[1] = 0;
        showUpFullTime[2] = 0;
        showUpFullTime[3] = 0;
        showUpFullTime[4] = 0;
        showUpFullTime[5] = 0;
        // Hides the baoJi popup's parent and the fullLv object until an animation or a later
        // update shows them.
        winData.baoJi.transform.parent.gameObject.SetActive(false);
        winData.fullLv.SetActive(false);
    }

    /// <summary>
    /// Wires the widget events. Handlers are added with +=, so a second call subscribes them again
    /// and each click then runs its handler twice.
    /// </summary>
    public void InitLis()
    {
        if (winData == null) return;
        // 属性界面;
        UIEventListener.Get(winData.openShunXingBtn).onClick += ShowShuXing;
        // 幻化界面;
        UIEventListener.Get(winData.toHuanHuaBtn).onClick += ShowOtherPanel;
        // 飞羽界面;
        UIEventListener.Get(winData.toFiyBtn).onClick += ShowOtherPanel;
        // 悬停不同阶数属性界面;
        for (int i = 0; i < winData.starTable.children.Count; i++)
        {
            // Null entries in the star table are skipped. onPress fires on both press and release,
            // and ShowNowShunXing uses the bool to show or hide the popup.
            if (winData.starTable.children[i] != null)
                UIEventListener.Get(winData.starTable.children[i].gameObject).onPress += ShowNowShunXing;
        }
        // 显示说明界面;
        UIEventListener.Get(winData.smBtn).onClick += ShowSM;
        // 隐藏说明界面;
        for (int i = 0; i < winData.closeSMBtn.Length; i++)
        {
            // Each non-null close button hides both explanation panels through CloseSM.
            if (winData.closeSMBtn[i] != null)
                UIEventListener.Get(winData.closeSMBtn[i]).onClick += CloseSM;
        }
    }

    /// <summary>
    /// Computes the cumulative attribute totals and writes them into winData.shuxing. The work is
    /// done only while the child named "展开" under the button's parent is active. ShowShuXing is
    /// also called by SetPublicData with a null sender, so the totals refresh after every update.
    /// </summary>
    void ShowShuXing(GameObject go)
    {
        if (winData == null || winData.openShunXingBtn == null)
            return;
        // GetChildByName is dereferenced directly, so the button's parent must have a child with
        // this name.
        if (EngineExpand.GetChildByName(winData.openShunXingBtn.transform.parent, "展开", true).gameObject.activeSelf)
        {
            DouYiXiuLianMsgInfo info = DouYiWindowManager.GetInstance().xiuLianMsgInfo;
            DouYiNingYuMsgInfo nYInfo = DouYiWindowManager.GetInstance().ningYuMsgInfo;
            Dictionary<int, int> dict = new Dictionary<int, int>();
            //修炼 lv为解锁的最大等级,+1
            int num = winData.showXiuLian[0].gameObject.activeSelf ? info.lv : info.lv - 1;
            // Ensures propPerPoint is added at most once, even when several WindMakeContent rows
            // share the level's Name.
            bool flag = false;
            // Walks every level up to the current one inclusive. Levels without a
            // WingsscrollsContent row add nothing.
            for (int i = 0; i <= info.lv; i++)
            {
                if (TableManager.GetWingsscrollsContent(i) != null)
                {
                    Table_WingsscrollsContent content = TableManager.GetWingsscrollsContent(i);
                    // Rebuilt from the table values for every level, and matched to the level only
                    // by name equality.
                    List<Table_WindMakeContent> list2 = new List<Table_WindMakeContent>(TableManager.GetWindMakeContentList().Values);
                    //判断为几阶;
                    for (int j = 0; j < list2.Count; j++)
                    {
                        Table_WindMakeContent content2 = list2[j];
                        // Rows for levels below num add their props whole. Values for the same
                        // attribute key are summed into dict.
                        if ((content2.name == content.Name) && (i < num))
                        {
                            Dictionary<int, int> dictionary2 = DouYiWindowManager.GetInstance().ToDictionary(content2.props);
                            foreach (KeyValuePair<int, int> pair2 in dictionary2)
                            {
                                if (dict.ContainsKey(pair2.Key))
                                    dict[pair2.Key] += pair2.Value;
                                else
                                    dict.Add(pair2.Key, pair2.Value);
                            }
                        }
                        // Only when the XiuLian group is hidden does level num add propPerPoint
                        // times luckNum for each key. With propPerPoint 5 and luckNum 4, for
                        // example, that key gains 20.
                        if ((content2.name == content.Name) && (i == num) && flag == false && !winData.showXiuLian[0].gameObject.activeSelf)
                        {
                            Dictionary<int, int> dictionary3 = DouYiWindowManager.GetInstance().ToDictionary(content2.propPerPoint);
                            flag = true;
                            foreach (KeyValuePair<int, int> pair3 in dictionary3)
                            {
                                if (dict.ContainsKey(pair3.Key))
                                {
                                    dict[pair3.Key] += pair3.Value * nYInfo.luckNum;
                                }
                                else
                                {
                                    dict.Add(pair3.Key, pair3.Value * nYInfo.luckNum);
                                }
                            }
                        }
                    }

                    list2.Clear();
                    list2 = null;

                    // Star bonuses: every proficiency entry of each level adds its addProp.
                    List<Table_Wingsscroll> list = new List<Table_Wingsscroll>(content.proficiencyLevel.Values);
                    //判断为几星
                    for (int j = 0; j < list.Count; j++)
                    {
                        // For the current level only, entries above the unlocked shuLian are
                        // skipped. With shuLian 3, for example, entries with proficiencyLevel 1 to
                        // 3 count and 4 and later do not.
                        if ((list[j].proficiencyLevel > info.shuLian) && (i == info.lv))
                            continue;
                        Dictionary<int, int> dictionary2 = DouYiWindowManager.GetInstance().ToDictionary(list[j].addProp);
                        foreach (KeyValuePair<int, int> pair2 in dictionary2)
                        {
                            if (dict.ContainsKey(pair2.Key))
                                dict[pair2.Key] += pair2.Value;
                            else
                                dict.Add(pair2.Key, pair2.Value);
                        }
                    }
                    list.Clear();
                    list = null;
                }
            }
            // attrName and attrNameEnum are parallel: label z shows the attribute at index z.
            // shuxing therefore must not have more than ten entries.
            string[] attrName = new string[] { StringUtil.GetText("生命值"), StringUtil.GetText("魔法值"), StringUtil.GetText("攻击力"), StringUtil.GetText("防御力"), StringUtil.GetText("命中专精"), StringUtil.GetText("闪避专精"), StringUtil.GetText("暴击专精"), StringUtil.GetText("暴击伤害"), StringUtil.GetText("暴击抗性"), StringUtil.GetText("暴击减免") };
            int[] attrNameEnum = new int[] { (int)enum_attribute.MaxHp, (int)enum_attribute.MaxMp, (int)enum_attribute.Attack, (int)enum_attribute.Defend, (int)enum_attribute.Hit, (int)enum_attribute.Dodge, (int)enum_attribute.Critical, (int)enum_attribute.CriticalVal, (int)enum_attribute.CriDef, (int)enum_attribute.CriDefNeg };
            for (int z = 0; z < winData.shuxing.Length; z++)
            {
                // [b0f5ff] is an NGUI color tag. Attributes that are missing show the name
                // followed by 0, without a plus sign.
                if (dict.ContainsKey(attrNameEnum[z]))
                    winData.shuxing[z].text = string.Format("[b0f5ff]{0}+{1}", attrName[z], dict[attrNameEnum[z]]);
                else
                    winData.shuxing[z].text = string.Format("[b0f5ff]{0}0", attrName[z]);
            }
        }
    }

    /// <summary>
    /// Shows the explanation panel of whichever group is visible. While the HuanHua group is up,
    /// neither branch runs, and ShowPanel hides smBtn for that group.
    /// </summary>
    void ShowSM(GameObject go)
    {
        if (winData.showXiuLian[0].gameObject.activeSelf)
        {
            winData.xiuLianSM.SetActive(true);
            winData.ningYuSM.SetActive(false);
        }
        else if (winData.showNingLian[0].gameObject.activeSelf)
        {
            winData.ningYuSM.SetActive(true);
            winData.xiuLianSM.SetActive(false);
        }
    }

    void CloseSM(GameObject go)
    {
        winData.xiuLianSM.SetActive(false);
        winData.ningYuSM.SetActive(false);
    }

    /// <summary>
    /// Press handler for a star: a press shows that star's own addProp bonus at the current level,
    /// and a release hides the popup.
    /// </summary>
    void ShowNowShunXing(GameObject go, bool b)
    {
        if (winData == null)
            return;
        if (b)
        {
            // Dark stars, whose Foreground child is inactive, show no popup.
            if (!EngineExpand.GetChildByName(go, "Foreground", true).gameObject.activeSelf)
                return;
            winData.nowShunXingPanel.gameObject.SetActive(true);
            // The star's index in the table maps to the 1-based proficiencyLevel key, so the third
            // star (index 2) reads entry 3.
            int lv = winData.starTable.children.IndexOf(go.transform);
            DouYiXiuLianMsgInfo info = DouYiWindowManager.GetInstance().xiuLianMsgInfo;
            Table_WingsscrollsContent content = TableManager.GetWingsscrollsContent(info.lv);
            Table_Wingsscroll wings = content.proficiencyLevel[lv + 1];
            Dictionary<int, int> dict = DouYiWindowManager.GetInstance().ToDictionary(wings.addProp);
            int[] attrNameEnum = new int[] { (int)enum_attribute.MaxHp, (int)enum_attribute.MaxMp, (int)enum_attribute.Attack, (int)enum_attribute.Defend, (int)enum_attribute.Hit, (int)enum_attribute.Dodge, (int)enum_attribute.Critical, (int)enum_attribute.CriticalVal, (int)enum_attribute.CriDef, (int)enum_attribute.CriDefNeg };
            string[] attrName = new string[] { StringUtil.GetText("生命值"), StringUtil.GetText("魔法值"), StringUtil.GetText("攻击力"), StringUtil.GetText("防御力"), StringUtil.GetText("命中专精"), StringUtil.GetText("闪避专精"), StringUtil.GetText("暴击专精"), StringUtil.GetText("暴击伤害"), StringUtil.GetText("暴击抗性"), StringUtil.GetText("暴击减免") };
            UITable table = winData.nowShunXingPanel.GetComponentInChildren<UITable>();
            int num = 0;
            // Rows of the popup table match attributes by child index, so the table may hold at
            // most ten rows. Rows the star does not raise are hidden, and num counts the visible
            // rows.
            for (int i = 0; i < table.transform.childCount; i++)
            {
                Transform trans = table.transform.GetChild(i);
                if (dict.ContainsKey(attrNameEnum[i]))
                {
                    num++;
                    trans.gameObject.SetActive(true);
                    trans.GetComponentInChildren<UILabel>().text = string.Format("[b0f5ff]{0}+{1}", attrName[i], dict[attrNameEnum[i]]);
                }
                else
                {
                    trans.gameObject.SetActive(false);
                }
            }
            table.Reposition();
            // Sizes the background to the visible rows. For example, 3 rows give 3 * 28 + 70 =
            // 154.
            EngineExpand.GetChildByName(winData.nowShunXingPanel.gameObject, "Background", true).GetComponent<UISprite>().height = num * 28 + 70;
        }
        else
        {
            winData.nowShunXingPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The HuanHua button sends a request through send18007 and does not switch panels here. The
    /// second button only shows the "暂未开放" system message.
    /// </summary>
    void ShowOtherPanel(GameObject go)
    {
        if ((go == winData.toHuanHuaBtn))
        {
            DouYiWindowManager.GetInstance().send18007();
        }
        if ((go == winData.toFiyBtn))
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开放"), false, false);
        }
    }

    #region 界面数据
    /*
     * 鼠标操作修炼、凝玉、幻化点击效果;
     */
    public void OpenBtn(int type)
    {
        // type 0 marks the XiuLian helper and type 1 the NingYu helper as clicked, each only if
        // its group is visible. Any type resets upSpeed.
        if (type == 0 && winData.showXiuLian[0].gameObject.activeSelf)
        {
            douYiXinLian.isClick = true;
        }
        if (type == 1 && winData.showNingLian[0].gameObject.activeSelf)
        {
            douYiNingYu.isClick = true;
        }
        upSpeed = 0;//加速度为0
    }

    /// <summary>
    /// Cleared by every Cartoon* method that starts a timer or a move, and set by FixedUpdateMethod
    /// once all of them are idle. While it is true, the tick does nothing.
    /// </summary>
    public bool isShowComplete = false; //特效播放是否播放完毕
    /*
     *切换修炼、凝玉、幻化界面;
     */
    public void ShowPanel(int type)
    {
        // type indexes the panels array: 0 is XiuLian, 1 is NingYu, 2 is HuanHua. Any other value
        // throws.
        if (winData == null)
            return;
        // The explanation button only applies to XiuLian and NingYu.
        winData.smBtn.SetActive(type < 2 ? true : false);
        upSpeed = 0;//加速度为0
        DouYiWindowManager.GetInstance().tempChiBangID = 0;
        Transform[][] panels = new Transform[3][] { winData.showXiuLian, winData.showNingLian, winData.showHuanHua };
        Transform[] tempSelect = panels[type];
        // Activates every transform of the chosen group and deactivates those of the other two.
        // The [0] entry of each group is later read as its visibility flag.
        for (int i = 0; i < panels.Length; i++)
        {
            for (int j = 0; j < panels[i].Length; j++)
                panels[i][j].gameObject.SetActive(tempSelect == panels[i] ? true : false);
        }
        // Below VIP level 4, the XiuLian and NingYu pages show the tip objects instead of the auto
        // toggles. Opening HuanHua leaves both unchanged.
        if (PlayerGameInfo.GetInst().VipInfo.vipLevel < 4)
        {
            if (type != 2)
            {
                winData.guiZuTIShiXiuLian.SetActive(true);
                winData.guiZuTIShiNingYu.SetActive(true);
                winData.autoXiuLian.gameObject.SetActive(false);
                winData.autoNiniYu.gameObject.SetActive(false);
            }
        }
        else
        {
            winData.autoXiuLian.gameObject.SetActive(true);
            winData.autoNiniYu.gameObject.SetActive(true);
            winData.guiZuTIShiXiuLian.SetActive(false);
            winData.guiZuTIShiNingYu.SetActive(false);
        }
        DouYiXiuLianMsgInfo info = DouYiWindowManager.GetInstance().xiuLianMsgInfo;
        // Snapshot that SetXiuLianData compares against to detect a star gained after this
        // opening.
        tempLv = info.shuLian;
        if (winData.showXiuLian[0].gameObject.activeSelf)
        {
            douYiXinLian.SetXiuLianData(false, false, null);
            douYiXinLian.isClick = true;
        }
        if (winData.showNingLian[0].gameObject.activeSelf)
        {
            douYiNingYu.SetNingYuData(true);
            douYiNingYu.isClick = true;
        }
        // The close transforms and the HuanHua button are hidden while HuanHua is open and shown
        // otherwise.
        if (winData.showHuanHua[0].gameObject.activeSelf)
        {
            if (douYiHuanHua == null)
                douYiHuanHua = new DouYiHuanHua(winData);
            douYiHuanHua.SetData(0, 0, false);
            for (int i = 0; i < winData.huanHuanCloseTran.Length; i++)
            {
                winData.huanHuanCloseTran[i].gameObject.SetActive(false);
            }
            winData.toHuanHuaBtn.SetActive(false);
        }
        else
        {
            for (int i = 0; i < winData.huanHuanCloseTran.Length; i++)
            {
                winData.huanHuanCloseTran[i].gameObject.SetActive(true);
            }
            winData.toHuanHuaBtn.SetActive(true);
        }
        // Refreshes stars, combat power, attributes and the wing model for the group that was just
        // selected.
        SetPublicData();
    }
    /*
     * 设置属性界面
     */
    public void SetXiuLianData(ArrayList parame = null)
    {
        // Ignored while NingYu is open. In that case SetNingYuData drives the switch.
        if (DouYiWindowManager.GetInstance().ningYuMsgInfo.isOpen == 1)
        {
            return;
        }
        DouYiXiuLianMsgInfo info = DouYiWindowManager.GetInstance().xiuLianMsgInfo;
        DouYiXiuLianMsgInfo lastInfo = DouYiWindowManager.GetInstance().lastDouYiXiuLianMsgInfo;
        // A star was gained since tempLv. The first call (parame null) redraws the previous state
        // through lastInfo and queues itself with [true]. When the animation ends, the second call
        // plays sound 1542 and the star animation at the old index, then queues again. The third
        // call finds the values equal and does the normal refresh.
        if (info.shuLian != tempLv)
        {
            if (parame == null)
            {
                Table_WingsscrollsContent content = TableManager.GetWingsscrollsContent(lastInfo.lv);
                // Reads the next star's upCond, which must contain key 1 or the indexer throws.
                Table_Wingsscroll wingsscroll = content.proficiencyLevel[lastInfo.shuLian + 1];
                Dictionary<int, int> dicItem = DouYiWindowManager.GetInstance().ToDictionary(wingsscroll.upCond);
                StringBuilder builder = new StringBuilder();
                // Repeats item 1's amount for every sixNum slot. With six slots and an amount of
                // 20, for example, sNum becomes ";1:20;2:20;3:20;4:20;5:20;6:20".
                for (int i = 1; i <= winData.sixNum.Length; i++)
                {
                    builder.Append(string.Format(";{0}:{1}", i, dicItem[1]));
                }
                if (builder != null)
                {
                    lastInfo.sNum = builder.ToString();
                    douYiXinLian.SetXiuLianData(true, false, lastInfo);
                    ArrayList arr = new ArrayList();
                    arr.Add(true);
                    CartoonAddplayEndCallBack(SetXiuLianData, arr);
                    return;
                }
            }
            SoundManager.Play(1542, WindowSoundSource.DouYi, true);
            CartoonShowUpStar(tempLv);
            tempLv = info.shuLian;
            ArrayList arr1 = new ArrayList();
            arr1.Add(true);
            CartoonAddplayEndCallBack(SetXiuLianData, arr1);
            return;
        }
        tempLv = info.shuLian;
        // True for the second argument when the call came from the callback queue, and false for a
        // direct call.
        douYiXinLian.SetXiuLianData(true, (parame == null ? false : true), null);
        douYiXinLian.isClick = true;
        SetPublicData();
    }

    /*
     * 设置凝玉界面
     */
    public void SetNingYuData(ArrayList array = null)
    {
        // NingYu has become open while its group is not yet visible. If XiuLian is showing, three
        // queued passes follow. The first clones the info and redraws it, the second plays the
        // star animation and clears tempInfo, and the third, with a non-null array, switches to
        // group 1 and plays sound 1545.
        if (!winData.showNingLian[0].gameObject.activeSelf && DouYiWindowManager.GetInstance().ningYuMsgInfo.isOpen == 1)
        {
            if (winData.showXiuLian[0].gameObject.activeSelf && array == null)
            {
                DouYiXiuLianMsgInfo info = DouYiWindowManager.GetInstance().xiuLianMsgInfo;
                if (tempInfo == null)
                {
                    tempInfo = info.Clone();
                    Table_WingsscrollsContent content = TableManager.GetWingsscrollsContent(info.lv);
                    Table_Wingsscroll wingsscroll = content.proficiencyLevel[tempInfo.shuLian + 1];
                    Dictionary<int, int> dicItem = DouYiWindowManager.GetInstance().ToDictionary(wingsscroll.upCond);
                    StringBuilder builder = new StringBuilder();
                    for (int i = 1; i <= winData.sixNum.Length; i++)
                    {
                        builder.Append(string.Format(";{0}:{1}", i, dicItem[1]));
                    }
                    tempInfo.sNum = builder.ToString();
                    douYiXinLian.SetXiuLianData(true, false, tempInfo);
                    // Queued with null, so the next pass comes back into this branch. Because
                    // tempInfo is now set, it takes the else path.
                    CartoonAddplayEndCallBack(SetNingYuData, null);
                    return;
                }
                else
                {
                    CartoonShowUpStar(tempInfo.shuLian);
                    tempInfo = null;
                    ArrayList arr = new ArrayList();
                    arr.Add(true);
                    CartoonAddplayEndCallBack(SetNingYuData, arr);
                    return;
                }
            }
            ShowPanel(1);
            SoundManager.Play(1545, WindowSoundSource.DouYi, true);
            return;
        }
        else if (winData.showNingLian[0].gameObject.activeSelf && DouYiWindowManager.GetInstance().ningYuMsgInfo.isOpen == 0)
        {
            if (array == null)
            {
                CartoonShowNingYuEnd();
                CartoonAddplayEndCallBack(SetNingYuData, new ArrayList());
                return;
            }
            else
            {
                ShowPanel(0);
                return;
            }
        }
        // When no switch is needed, only the shared part and the NingYu helper are refreshed.
        SetPublicData();
        douYiNingYu.SetNingYuData(false);
    }

    /*
     * 设置幻化界面
     */
    public void SetHuanHuaData(int wid, int mid)
    {
        // Ignored until ShowPanel(2) has created the HuanHua helper.
        if (douYiHuanHua == null)
            return;
        douYiHuanHua.SetData(wid, mid, true);
    }

    /*
     * 设置公共界面属性
     */
    public void SetPublicData()
    {
        // Redraws the parts shared by all groups: star lights, combat power, attribute totals and
        // the wing model or zero-level effect.
        if (!EffLoadedOver)
        {
            return;
        }
        DouYiXiuLianMsgInfo xiuLianInfo = DouYiWindowManager.GetInstance().xiuLianMsgInfo;
        if (xiuLianInfo == null || winData == null || winData.showNingLian == null)
            return;
        // With NingYu visible, every star is lit; otherwise the first shuLian stars are. For
        // example, shuLian 3 with 10 stars lights stars 0 to 2, frames star 3 with the kuang
        // effect and leaves stars 4 to 9 dark.
        int lv = winData.showNingLian[0].gameObject.activeSelf ? winData.starTable.children.Count : xiuLianInfo.shuLian;
        for (int i = 0; i < winData.starTable.children.Count; i++)
        {
            if (i < lv)
            {
                EngineExpand.GetChildByName(winData.starTable.children[i], "Foreground", true).gameObject.SetActive(true);
                // The frame effect is looked up by its clone name and may not exist yet, hence the
                // null check.
                GameObject go = (EngineExpand.GetChildByName(winData.starEffParObj[i], "douyi_xingxing_kuang(Clone)", true));
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
            else if (i == lv)
            {
                if (winData.showNingLian[0].gameObject.activeSelf)
                {
                    EngineExpand.GetChildByName(winData.starTable.children[i], "Foreground", true).gameObject.SetActive(true);
                    EngineExpand.GetChildByName(winData.starEffParObj[i], "douyi_xingxing_kuang(Clone)", true).gameObject.SetActive(false);
                }
                else
                {
                    EngineExpand.GetChildByName(winData.starTable.children[i], "Foreground", true).gameObject.SetActive(false);
                    GameObject go = (EngineExpand.GetChildByName(winData.starEffParObj[i], "douyi_xingxing_kuang(Clone)", true));
                    if (go != null)
                    {
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                EngineExpand.GetChildByName(winData.starTable.children[i], "Foreground", true).gameObject.SetActive(false);
                GameObject go = (EngineExpand.GetChildByName(winData.starEffParObj[i], "douyi_xingxing_kuang(Clone)", true)); ;
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
        // Shows the combat power value that PlayerGameInfo keeps for this system.
        winData.fightNumLabel.SetCombatPowerStr(PlayerGameInfo.GetInst().zhanLi_douyi);

        ShowShuXing(null);

        if (winData.showXiuLian[0].gameObject.activeSelf)
        {
            // Level 1 has no wing model, so the zero-level effect (id 23512) is shown. Its key in
            // effIndex marks that the load was already started, and the instance is stored in
            // chiBangZore by the load callback.
            if (xiuLianInfo.lv - 1 == 0)
            {
                if (DouYiWindowManager.GetInstance().effIndex.ContainsKey(23512))
                {
                    if (!winData.chiBangZore.gameObject.activeSelf)
                    {
                        winData.chiBangZore.gameObject.SetActive(true);
                    }
                }
                else
                {
                    LoadzeroWingsEff();
                }
            }
            else
            {
                if (winData.chiBangZore != null && winData.chiBangZore.gameObject.activeSelf)
                {
                    winData.chiBangZore.gameObject.SetActive(false);
                }
                // Once sNum is "over", the model of the current level is shown; otherwise that of
                // the previous level. With lv 4, for example, that is level 4 versus level 3.
                Table_WindMakeContent wind = TableManager.GetWindMakeContent(xiuLianInfo.sNum == "over" ? xiuLianInfo.lv : xiuLianInfo.lv - 1);
                if (wind != null)
                    DouYiWindowManager.GetInstance().ShowChiBang(wind.modelId);
            }
        }

        if (winData.showNingLian[0].gameObject.activeSelf)
        {
            // douYiID 0 shows the NingYu effect (id 23515). Otherwise the wing model of that id is
            // shown. GetWindMakeContent must return a row here, because it is not null-checked.
            int nowDouYiId = DouYiWindowManager.GetInstance().ningYuMsgInfo.douYiID;
            if (nowDouYiId == 0)
            {
                if (DouYiWindowManager.GetInstance().effIndex.ContainsKey(23515))
                {
                    if (!winData.chiBangZoreNY.gameObject.activeSelf)
                    {
                        winData.chiBangZoreNY.gameObject.SetActive(true);
                    }
                    else
                    {
                        LoadNingYuEff();
                    }
                }
                else
                {
                    LoadNingYuEff();
                }
            }
            else
            {
                if (winData.chiBangZoreNY != null && winData.chiBangZoreNY.gameObject.activeSelf)
                {
                    winData.chiBangZoreNY.gameObject.SetActive(false);
                }
                Table_WindMakeContent wind = TableManager.GetWindMakeContent(nowDouYiId);
                DouYiWindowManager.GetInstance().ShowChiBang(wind.modelId);
            }
        }
    }

    /// <summary>
    /// 加载零阶翅膀特效
    /// </summary>
    private void LoadzeroWingsEff()
    {
        // The path is recorded in effIndex before the load starts, so later SetPublicData calls
        // see the key and do not start a second load. Add would throw on a duplicate key, and the
        // caller checks for it first.
        Table_ModelInfo info = TableManager.GetModelInfo(23512);
        if (info == null) return;
        DouYiWindowManager.GetInstance().effIndex.Add(23512, info.strFileName);
        ResourceLoad.Load(info.strFileName, OnLoadZeroJieWingsOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    /// <summary>
    /// The load callback parents the instance under zeroJieWingParObj with zero position and unit
    /// scale, and stores it in chiBangZore for SetPublicData to toggle. A null asset adds nothing,
    /// but the effIndex key stays.
    /// </summary>
    private void OnLoadZeroJieWingsOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        GameObject go = Instantiate(obj) as GameObject;
        go.SetParent(winData.zeroJieWingParObj);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        winData.chiBangZore = go.transform;
    }

    /// <summary>
    /// 加载凝玉特效
    /// </summary>
    private void LoadNingYuEff()
    {
        // Starts a load only the first time. Later calls, including those from SetPublicData and
        // CartoonShowNingYuBad, do nothing once key 23515 exists.
        if (!DouYiWindowManager.GetInstance().effIndex.ContainsKey(23515))
        {
            Table_ModelInfo info = TableManager.GetModelInfo(23515);
            if (info == null) return;
            DouYiWindowManager.GetInstance().effIndex.Add(23515, info.strFileName);
            ResourceLoad.Load(info.strFileName, OnLoadNingYuEffOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        }
    }
    private void OnLoadNingYuEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // Does nothing if the window data is gone by the time the asynchronous load finishes.
        if (obj == null || winData == null || winData.ningYuEffParObj == null)
        {
            return;
        }
        GameObject go = Instantiate(obj) as GameObject;
        go.SetParent(winData.ningYuEffParObj);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Stored so SetPublicData, CartoonShowNingYuBad and the tick can show and hide it.
        winData.chiBangZoreNY = go.transform;
    }
    /// <summary>
    /// 加载凝玉成功特效
    /// </summary>
    private void LoadNingYuSuccessEff()
    {
        // Records key 23516 so CartoonShowNingYuEnd afterwards only toggles the parent instead of
        // loading again.
        Table_ModelInfo info = TableManager.GetModelInfo(23516);
        if (info == null) return;
        DouYiWindowManager.GetInstance().effIndex.Add(23516, info.strFileName);
        ResourceLoad.Load(info.strFileName, OnLoadNingYuSuccEffOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }
    private void OnLoadNingYuSuccEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || winData == null || winData.ningYuSuccessParObj == null)
        {
            return;
        }
        // The instance is not stored; it is shown and hidden through its parent
        // ningYuSuccessParObj.
        GameObject go = Instantiate(obj) as GameObject;
        go.SetParent(winData.ningYuSuccessParObj);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    #endregion

    /// <summary>
    /// The animation step runs before the base tick. deltaTime is not passed on, so timers advance
    /// per tick.
    /// </summary>
    public override void VTick(float deltaTime)
    {
        FixedUpdateMethod();
        base.VTick(deltaTime);
    }

    private void FixedUpdateMethod()
    {
        if (!EffLoadedOver)
            return;
        // Uses the Unity object bool conversion, which is false for a destroyed or missing object.
        if (!winData) return;
        if (isShowComplete == false)
        {
            // Speeds up only once upSpeed is above zero, and caps it near maxSpeed.
            if (upSpeed > 0 && upSpeed < maxSpeed)
            {
                upSpeed += 0.01f;
            }
            for (int i = 0; i < winData.addValue.Length; i++)
            {
                //如果是自动鉴定则实时显示已增加的属性值 +upArrow
                DouYiNingYuMod mod = winData.addValue[i].GetComponent<DouYiNingYuMod>();
                // Reveals the add value and arrow for any module whose text was set, then
                // repositions its table.
                if (mod != null && mod.addValue.text != string.Empty && !mod.addValue.gameObject.activeSelf)
                {
                    mod.addValue.gameObject.SetActive(true);
                    mod.upArrow.gameObject.SetActive(true);
                    mod.gameObject.GetComponent<UITable>().Reposition();
                }
            }
            // baoJi popup state machine. State 1 grows the scale by 0.1 + upSpeed per tick until x
            // reaches 3, and state 2 shrinks it by 0.2 + upSpeed until it is at most 1, then
            // resets it and hides it. From scale 1 with upSpeed 0, that is about 20 ticks up and
            // 10 ticks down.
            float real = 0.1f + upSpeed;
            if (mixStatus == 1)
            {
                winData.baoJi.transform.parent.localScale = new Vector3(winData.baoJi.transform.parent.localScale.x + real, winData.baoJi.transform.parent.localScale.y + real, winData.baoJi.transform.parent.localScale.z);
                if (winData.baoJi.transform.parent.localScale.x >= 3)
                {
                    mixStatus = 2;
                }
            }
            real = 0.2f + upSpeed;
            //暴击
            if (mixStatus == 2)
            {
                winData.baoJi.transform.parent.localScale = new Vector3(winData.baoJi.transform.parent.localScale.x - real, winData.baoJi.transform.parent.localScale.y - real, winData.baoJi.transform.parent.localScale.z);
                if (winData.baoJi.transform.parent.localScale.x <= 1)
                {
                    winData.baoJi.transform.parent.localScale = new Vector3(1, 1, 1);
                    mixStatus = 0;
                    winData.baoJi.transform.parent.gameObject.SetActive(false);
                }
            }
            real = 1f + upSpeed;
            int num = 0;
            //数字向上浮动;
            for (int i = 0; i < showTime.Length; i++)
            {
                // num counts idle slots, those already at -1. Expired slots are clamped to -1 and
                // their upDataNum hidden, so the completion check can compare the count with the
                // array length.
                if (showTime[i] >= 0)
                {
                    if (showTime[i] >= 0)
                        showTime[i] -= real;
                    if (showTime[i] < 0)
                    {
                        showTime[i] = -1;
                        winData.upDataNum[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    num++;
                }
            }
            real = 1f + upSpeed;
            int playFull = 0;
            for (int i = 0; i < showUpFullTime.Length; i++)
            {
                // A full timer runs only while its fullEffect is visible, and the move loop turns
                // that effect on. Until then the slot counts as idle, even with a pending timer.
                if (showUpFullTime[i] >= 0 && winData.fullEffect[i].gameObject.activeSelf)
                {
                    if (showUpFullTime[i] >= 0)
                        showUpFullTime[i] -= real;
                    if (showUpFullTime[i] < 0)
                    {
                        showUpFullTime[i] = -1;
                        winData.fullEffect[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    playFull++;
                }
            }
            real = 1f + upSpeed;
            //修炼提级;
            if (showUpStarTime >= 0)
            {
                if (showUpStarTime >= 0)
                    showUpStarTime -= real;
                if (showUpStarTime < 0)
                {
                    showUpStarTime = -1;
                    for (int i = 0; i < winData.starTable.children.Count; i++)
                    {
                        EngineExpand.GetChildByName(winData.starEffParObj[i], "douyi_xingxing(Clone)", true).gameObject.SetActive(false);
                    }
                }
            }
            real = 1f + upSpeed;
            // When the NingYu success timer expires, the success effect is hidden and every
            // module's add value and arrow are cleared.
            if (showNingYuTime >= 0)
            {
                if (showNingYuTime >= 0)
                    showNingYuTime -= real;
                if (showNingYuTime < 0)
                {
                    showNingYuTime = -1;
                    winData.ningYuSuccessParObj.gameObject.SetActive(false);
                    for (int i = 0; i < winData.addValue.Length; i++)
                    {
                        DouYiNingYuMod mod = winData.addValue[i].GetComponent<DouYiNingYuMod>();
                        mod.addValue.text = string.Empty;
                        mod.addValue.gameObject.SetActive(false);
                        mod.upArrow.gameObject.SetActive(false);
                    }
                }
            }
            real = 1f + upSpeed;
            // When the failure timer expires, the NingYu effect is hidden and the modules are
            // cleared.
            if (showNingYuBadTime >= 0)
            {
                if (showNingYuBadTime >= 0)
                    showNingYuBadTime -= real;
                if (showNingYuBadTime < 0)
                {
                    showNingYuBadTime = -1;
                    if (winData.chiBangZoreNY != null)
                    {
                        winData.chiBangZoreNY.gameObject.SetActive(false);
                    }
                    for (int i = 0; i < winData.addValue.Length; i++)
                    {
                        DouYiNingYuMod mod = winData.addValue[i].GetComponent<DouYiNingYuMod>();
                        if (mod != null)
                        {
                            mod.addValue.text = string.Empty;
                            mod.addValue.gameObject.SetActive(false);
                            mod.upArrow.gameObject.SetActive(false);
                        }
                    }
                }
            }
            real = 1f + upSpeed;
            if (showUpTextTime >= 0)
            {
                if (showUpTextTime >= 0)
                    showUpTextTime -= real;
                if (showUpTextTime < 0)
                {
                    showUpTextTime = -1;
                    winData.upText.transform.parent.gameObject.SetActive(false);
                }
            }
            real = 1f + upSpeed;
            int playOver = 0;
            //花瓣移动;
            for (int i = 0; i < winData.moveEffect.Length; i++)
            {
                if (targetX[i].z >= 0)
                {
                    targetX[i].z -= real;
                    winData.moveEffect[i].localPosition = new Vector3(winData.moveEffect[i].localPosition.x + targetX[i].y, winData.moveEffect[i].localPosition.y, winData.moveEffect[i].localPosition.z);
                    if (targetX[i].z <= 0)
                    {
                        winData.moveEffect[i].localPosition = new Vector3(targetX[i].x, winData.moveEffect[i].localPosition.y, winData.moveEffect[i].localPosition.z);
                        targetX[i].y = 0;
                        targetX[i].z = -1;
                        playOver++;
                        // When a slider arrives, its pending full timer gets its effect shown, and
                        // the full sound is requested.
                        if (showUpFullTime[i] > 0)
                        {
                            winData.fullEffect[i].gameObject.SetActive(true);
                            NeedPlayFullSound = true;
                        }
                    }
                }
                else
                {
                    playOver++;
                }
            }
            // The full sound plays at most once per animation run. HavePlay is cleared only when
            // the run completes.
            if (NeedPlayFullSound && !HavePlay)
            {
                SoundManager.Play(1544, WindowSoundSource.DouYi, true);
                HavePlay = true;
            }
            //播放完;
            if (mixStatus == 0 && num == showTime.Length && showUpTextTime < 0 && playOver == winData.moveEffect.Length && (showUpStarTime == -1) && playFull == showUpFullTime.Length && (showNingYuTime == -1) && (showNingYuBadTime == -1))
            {
                // A move to the tenth star sets isRep. The sliders are then sent back to the start
                // with maxValue -1, which moves them toward the smaller x, and the run goes on
                // until that return also finishes.
                if (isRep)
                {
                    for (int i = 1; i <= winData.moveEffect.Length; i++)
                    {
                        CartoonMoveEffectPlay(i - 1, 0, -1, true);
                        isRep = false;
                    }
                }
                else
                {
                    // Completion runs only the oldest queued callback with its parameters. The two
                    // lists are removed in step so they stay aligned, and a callback may queue
                    // more steps and start new animations. With an empty queue, the XiuLian helper
                    // is told the movie is complete.
                    isShowComplete = true;
                    if (playEndCallBackList != null && playEndCallBackList.Count > 0)
                    {
                        playEndCallBackList[0](parameList[0]);
                        playEndCallBackList.RemoveAt(0);
                        parameList.RemoveAt(0);
                    }
                    else
                    {
                        douYiXinLian.MovieComplete();
                    }
                    HavePlay = false;
                    NeedPlayFullSound = false;
                }
            }
        }
    }

    #region 动画数据
    /// <summary>
    /// 0 is idle, 1 is growing and 2 is shrinking. CartoonBaoJI sets 1.
    /// </summary>
    private int mixStatus = 0;//暴击状态机
    private float showUpTextTime = 0f;//展示增加数值计数
    /// <summary>
    /// One counter per upDataNum entry, so id in CartoonShowUpNum must be below 6.
    /// </summary>
    private float[] showTime = new float[6];//展示文字计数
    private float showUpStarTime = 0f;//展示文星移动计数
    private float showNingYuTime = 0;//展示扣除道行成功时间;
    private float showNingYuBadTime = 0;//展示扣除道行失败时间;
    /// <summary>
    /// One counter per fullEffect slot, parallel to targetX and moveEffect.
    /// </summary>
    private float[] showUpFullTime = new float[6];//星级最大后数字移动播放时间

    /// <summary>
    /// Parallel to playEndCallBackList: entry i is the argument passed to callback i. Both are
    /// created on first use.
    /// </summary>
    private List<ArrayList> parameList = null;
    private List<DouYiPlayEndDelegate> playEndCallBackList = null;
    public delegate void DouYiPlayEndDelegate(ArrayList obj);
    /// <summary>
    /// Set by a move to the tenth star and cleared when the return moves start.
    /// </summary>
    private bool isRep = false;//是否需要重复;
    private bool NeedPlayFullSound = false;//是否播放六星增加属性的声音
    private bool HavePlay = false;//是否播放过声音
    #endregion

    #region 动画方法
    /// <summary>
    /// 特效开启,
    /// </summary>
    /// <param name="id">表头id</param>
    /// <param name="value">值</param>
    public void CartoonShowUpNum(int id, int value)
    {
        // Shows the number popup for slot id and runs it for SHOW_TIME ticks.
        if (winData == null || winData.upDataNum == null)
            return;
        isShowComplete = false;
        winData.upDataNum[id].gameObject.SetActive(true);
        winData.upDataNum[id].GetComponentInChildren<UIMix>().SetZhanLi(value.ToString());
        showTime[id] = SHOW_TIME;
    }

    /// <summary>
    /// 花瓣移动
    /// </summary>
    /// <param name="id">第几个花瓣</param>
    /// <param name="nowValue">现在多少颗星星</param>
    /// <param name="maxValue">一阶中最大多少颗星星</param>
    public void CartoonMoveEffectPlay(int id, int nowValue, int maxValue, bool isPlayEffectMove)
    {
        // maxValue above 0 targets start + nowValue * 13; maxValue of 0 or less targets the start
        // point. isPlayEffectMove false jumps there at once without touching the timers. Otherwise
        // the slider animates over 25 ticks. For example, from -330 with nowValue 4 and maxValue
        // 10, x is -278 and y is 2.08.
        if (!EffLoadedOver)
        {
            return;
        }
        if (maxValue > 0)
        {
            if (nowValue == 10 && isPlayEffectMove)
            {
                isRep = true;
            }
            // Float division, so each star is 13 units of travel.
            float addDis = LINE_LONG / 10f;
            // Slots 0 to 2 use the left start point, and the rest use the right one.
            if (id < 3)
            {
                targetX[id].x = nowValue * addDis + LeftStartPoint;
            }
            else
            {
                targetX[id].x = nowValue * addDis + RightStartPoint;
            }
        }
        else
        {
            targetX[id].x = id < 3 ? LeftStartPoint : RightStartPoint;
        }
        if (!isPlayEffectMove)
        {
            if (winData.moveEffect[id])
            {
                winData.moveEffect[id].localPosition = new Vector3(targetX[id].x, winData.moveEffect[id].localPosition.y, winData.moveEffect[id].localPosition.z);
            }
        }
        else
        {
            // The step's size is the distance over 25, and its sign comes only from maxValue, not
            // from the direction of travel, so a negative maxValue moves toward the smaller x.
            targetX[id].y = (Mathf.Abs(winData.moveEffect[id].localPosition.x - targetX[id].x)) / SHOW_TIME_YB;
            targetX[id].y *= maxValue < 0 ? -1 : 1;
            targetX[id].z = SHOW_TIME_YB;//每次执行需要将值改为正;
            isShowComplete = false;
        }
    }

    /// <summary>
    /// Shows the sprite with the given name, restarts its scale tween and keeps it for 100 ticks.
    /// </summary>
    public void CartoonShowUpText(string name)
    {
        isShowComplete = false;
        winData.upText.transform.parent.gameObject.SetActive(true);
        winData.upText.spriteName = name;
        winData.upText.transform.GetComponent<TweenScale>().ResetToBeginning();
        winData.upText.transform.GetComponent<TweenScale>().PlayForward();
        showUpTextTime = SHOW_TIME * 2;
    }

    public void CartoonBaoJI()
    {
        // Starts the scale state machine from the popup's current scale, which is 1 after the last
        // run reset it.
        mixStatus = 1;
        winData.baoJi.transform.parent.gameObject.SetActive(true);
    }
    /// <summary>
    /// num indexes starEffParObj. The effect under it must exist, because the lookup is not
    /// null-checked.
    /// </summary>
    public void CartoonShowUpStar(int num)
    {
        isShowComplete = false;
        if (winData != null)
        {
            EngineExpand.GetChildByName(winData.starEffParObj[num], "douyi_xingxing(Clone)", true).gameObject.SetActive(true);
        }
        showUpStarTime = SHOW_TIME;
    }

    public void CartoonShowUpFull(int num)
    {
        // Ignored while that slot's full effect is already showing. The effect appears only when
        // the slot's slider move completes.
        if (winData.fullEffect[num].gameObject.activeSelf)
            return;
        isShowComplete = false;
        showUpFullTime[num] = SHOW_TIME;
    }

    /// <summary>
    /// The first call loads the success effect. Later calls only show its parent again.
    /// </summary>
    public void CartoonShowNingYuEnd()
    {
        isShowComplete = false;
        showNingYuTime = SHOW_TIME;
        if (DouYiWindowManager.GetInstance().effIndex.ContainsKey(23516))
        {
            winData.ningYuSuccessParObj.gameObject.SetActive(true);
        }
        else
        {
            LoadNingYuSuccessEff();
        }
    }

    /// <summary>
    /// Shows the NingYu effect for 100 ticks; the first call loads it instead.
    /// </summary>
    public void CartoonShowNingYuBad()
    {
        if (winData == null)
            return;
        isShowComplete = false;
        showNingYuBadTime = SHOW_TIME * 2;
        if (DouYiWindowManager.GetInstance().effIndex.ContainsKey(23515))
        {
            winData.chiBangZoreNY.gameObject.SetActive(true);
        }
        else
        {
            LoadNingYuEff();
        }
    }

    /// <summary>
    /// Appends a callback to the FIFO queue that FixedUpdateMethod drains, one entry per completed
    /// animation run. parames may be null, and that null is passed to the callback unchanged.
    /// </summary>
    public void CartoonAddplayEndCallBack(DouYiPlayEndDelegate playEndCallBack, ArrayList parames)
    {
        if (playEndCallBackList == null)
        {
            playEndCallBackList = new List<DouYiPlayEndDelegate>();
        }
        if (parameList == null)
        {
            parameList = new List<ArrayList>();
        }
        playEndCallBackList.Add(playEndCallBack);
        parameList.Add(parames);
    }

    #endregion
}
