/*
 * Runs the wing practice panel of the DouYi window. It hooks click handlers onto the controls in
 * DouYiWindowData, turns the checked practice-type toggle into a send18001 request code, and
 * redraws costs and the six attribute progress labels from a DouYiXiuLianMsgInfo. SetXiuLianData
 * is the refresh point: it stores the current level row in xmlpro, which OnAutoBuy later reads to
 * price the missing item, and keeps the previous progress string in tempValue so the next call can
 * tell which attributes rose and animate them through DouYiWindow. The isClick flag blocks repeat
 * sends: btnOnclick clears it, and OnToggle or OnAutoBuy set it again. MovieComplete re-presses
 * the practice button while auto practice is checked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
public class DouYiXiuLian
{
    private DouYiWindowData winData;
    private DouYiWindow window;
    /// <summary>
    /// Cached UIAlignment of each xiuLianTypeTrans entry, filled on the first SetXiuLianData call
    /// and kept in the same positions, null entries included.
    /// </summary>
    private List<UIAlignment> uiaList;
    /// <summary>
    /// Counts guide steps shown so far; it decides when the progress guide hands over to the
    /// description guide.
    /// </summary>
    private int _xiuLianGuideCount;

    public DouYiXiuLian(DouYiWindowData data, DouYiWindow win)
    {
        // Listeners are registered before auto-buy is forced on. At this point xmlpro is still
        // null, because only SetXiuLianData sets it, so OnAutoBuy here only resets isClick.
        window = win;
        winData = data;
        InitLis();
        winData.autoBuyXiuLian.value=true;
        OnAutoBuy();
        ShowXiuLianGuide();
    }

    private void ShowXiuLianGuide()
    {
        // The guide runs only when the DOU_YI module is unlocked and the guide window is open;
        // otherwise nothing happens.
        if (!UnlockNewSystemPromptWindowManager.GetInstance().IsUnLockModule(UnlockNewSystemPromptWindowManager.Modules.DOU_YI) || !YinDaoWindowManager.GetInstance().IsOpen)
            return;
        _xiuLianGuideCount++;
        // Calls 1 to 3 show the progress guide and call 4 shows the description. For example, the
        // count goes 1, 2, 3 (progress) and then 4 (description).
        if (_xiuLianGuideCount > 3)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOU_YI__UPGRADE_WING_START_DESCRIPTION, null, null, null, true);
            YinDaoWindowManager.GetInstance().LockScreenOnClick(ShowHighStartWingDescription);
        }
        else
        {
            // Clicking the highlighted button during the guide sends code 1, the same code the
            // first practice toggle maps to in btnOnclick.
            var tempUIEventListener_VoidDelegate = new UIEventListener.VoidDelegate(delegate
            {
                DouYiWindowManager.GetInstance().send18001(1);
            });
            // ShowXiuLianGuide is passed as the callback argument, so each finished step re-enters
            // this method and advances the counter.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOU_YI__UPGRADE_WING_PROGRESS, winData.xiuLianBtn, tempUIEventListener_VoidDelegate, ShowXiuLianGuide, true);
        }
    }


    private void ShowHighStartWingDescription()
    {
        // After the description is clicked, the chain continues to ShowCloseGuide.
        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.DOU_YI__HIGH_START_WING_DESCRIPTION, null, null, null, true);
        YinDaoWindowManager.GetInstance().LockScreenOnClick(ShowCloseGuide);
    }

    private void ShowCloseGuide()
    {
        // Runs when the close-window guide is clicked: it closes that guide and delivers the
        // current NPC task.
        var tempAction = new Action(delegate
        {
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW);
            DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
        });
        // If there is no close button in the DiKuang data, the guide chain simply ends here and
        // the action never runs.
        if (DiKuangWindowManager.GetInstance().GetDiKuangData() != null && DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose != null)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose, null, tempAction, true);
        }
    }

    public void InitLis()
    {
        // Handlers are added with +=, so each call to InitLis attaches another copy of every
        // handler.
        UIEventListener.Get(winData.xiuLianBtn).onClick += btnOnclick;
        UIEventListener.Get(winData.cuiYiDan).onClick += OnItemTip;
        // Every practice-type toggle shares OnToggle, which works out which toggle was clicked
        // from its position in the array.
        for(int i=0;i< winData.xiuLianType.Length;i++){
            GameObject go= winData.xiuLianType[i];
            UIEventListener.Get(go).onClick += OnToggle;
        }
        EventDelegate.Add(winData.autoBuyXiuLian.onChange, OnAutoBuy);
    }
    /// <summary>
	/// 展示翠翼丹 物品tips
	/// </summary>
	/// <param name="go"></param>
    void OnItemTip(GameObject go)
    {
        // The same item id 700100 is used below for the owned count and the shop price.
        ItemTipsWindowManager.GetInstance.ShowItemTips(700100);
    }
    /// <summary>
    /// 自动购买与翠翼丹
    /// </summary>
    void OnAutoBuy()
    {
        if (!winData || winData.autoBuyXiuLian == null) return;

        // Re-arms the practice button that btnOnclick disables after sending.
        isClick = true;
        if (!winData.autoBuyXiuLian.value)
        {
            // With auto-buy off, the cost row is shown and shows "--" until xmlpro can price it.
            winData.useYaoJingZuan.transform.parent.gameObject.SetActive(true);
            winData.useYaonNum.text = "--";
        }
        // xmlpro is null before the first SetXiuLianData call and when no row exists for the next
        // proficiency level.
        if (xmlpro != null)
        {
            // The owned count turns red when it is below the required count.
            string num1Color = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700100) < xmlpro.consumeItemNum ? "[ff0000]" : "[ffffff]";
            winData.useYaonNum.text = string.Format("{0}{1}[-]/{2}", num1Color, PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700100), xmlpro.consumeItemNum);
            if (!winData.autoBuyXiuLian.value)
            {
                ProductInfo cuiyidanpro = ResourcesManager.GetInst().GetProductInfoByProductId(700100);
                // The missing amount is clamped at zero. For example, need 5, have 2, price 10
                // gives 3 × 10 = "30"; have 7 gives 0.
                int cuiyidanneed = xmlpro.consumeItemNum - PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700100);
                if (cuiyidanneed < 0) cuiyidanneed = 0;
                // If the product has no shop entry, a localized notice is shown instead of a
                // price.
                winData.useYaoJingZuan.text = cuiyidanpro == null ? StringUtil.GetText("物品没勾取不到价格") : (cuiyidanneed * cuiyidanpro.productPrice).ToString();
            }
            else
            {
                // With auto-buy on, the cost label shows "0".
                winData.useYaoJingZuan.text = "0";
            }
        }
    }
    /// <summary>
	/// 切换、隐藏每次修炼的类型
	/// </summary>
	/// <param name="go"></param>
    public bool isClick = true;
    void OnToggle(GameObject go)
    {
        if (winData && go && winData.xiuLianType != null)
        {
            // The clicked object's index in xiuLianType selects the entry at the same index in
            // xiuLianTypeTrans, so both arrays must be in the same order. Clicks on objects not in
            // the list give -1 and are ignored.
            int index = winData.xiuLianType.IndexOf<GameObject>(go);
            if (index >= 0)
            {
                for (int i = 0; i < winData.xiuLianTypeTrans.Length; i++)
                {
                    bool flag = i == index ? true : false;
                    // Only the panel matching the clicked toggle stays active; all others are
                    // hidden.
                    winData.xiuLianTypeTrans[i].gameObject.SetActive(flag);
                    isClick = true;
                }
            }
        }
    }
    /// <summary>
	/// dotween动画播动完调用，自动修炼
	/// </summary>
	public void MovieComplete()
    {
        
        // Speed becomes maxSpeed only if the auto toggle is visible and checked and the first
        // showXiuLian object is active; otherwise 0, which stops the chain.
        window.upSpeed = (winData.autoXiuLian.gameObject.activeSelf && winData.showXiuLian[0].gameObject.activeSelf) && winData.autoXiuLian.value ? window.maxSpeed : 0;
        // xiuLianBtn is passed, so the auto-toggle check in btnOnclick is skipped, but the isClick
        // and isShowComplete gates still apply.
        if (window.upSpeed > 0) btnOnclick(winData.xiuLianBtn);
    }
    void btnOnclick(GameObject go)
    {
        // A click arriving from the auto toggle while it is unchecked is ignored.
        if(go==winData.autoXiuLian.gameObject&& !winData.autoXiuLian.value)
        {
            return;
        }
        if (!isClick)
            return;
        if (window.isShowComplete == false)
            return;
        // Cleared before sending; only OnToggle or OnAutoBuy set it back to true in this class.
        isClick = false;
        // Maps toggle position to request code: 0→1, 1→0, 3→3. Position 2 is handled separately
        // below, so typeArry[2] is never read.
        int[] typeArry = new int[] { 1, 0, 2, 3 };
        // The first checked toggle wins. If none is checked, nothing is sent and isClick stays
        // false.
        for (int i = 0; i < winData.xiuLianType.Length; i++)
        {
            if (winData.xiuLianType[i].GetComponent<UIToggle>().value)
            {
                if (i == 2)
                {
                    // Toggle 2 sends 3 when auto-buy is off and 2 when it is on.
                    if (!winData.autoBuyXiuLian.value)
                    {
                        DouYiWindowManager.GetInstance().send18001((byte)3);
                    }
                    else
                    {
                        DouYiWindowManager.GetInstance().send18001((byte)2);
                    }
                    
                }
                else
                {
                    DouYiWindowManager.GetInstance().send18001((byte)typeArry[i]);
                }
                return;
            }
        }
    }
    /// <summary>
    /// Level row for proficiency shuLian+1. TryGetValue leaves it null when no such row exists,
    /// which marks full level.
    /// </summary>
    Table_Wingsscroll xmlpro;
    /// <summary>
    /// Snapshot of the previous sNum progress string, used to work out which attributes rose since
    /// the last draw.
    /// </summary>
    private string tempValue = string.Empty;
    /// <summary>
	/// 翅膀属性显示和修炼演示
	/// </summary>
	/// <param name="isShowEff">是否播放修炼演示</param>
	/// <param name="isReplayYB">是否先重置属性演示</param>
    public void SetXiuLianData(bool isShowEff, bool isReplayYB, DouYiXiuLianMsgInfo tempInfo = null)
    {
        if (winData == null || winData.showXiuLian == null || !winData.showXiuLian[0].gameObject.activeSelf) return;
        // A passed tempInfo overrides the manager's stored message.
        DouYiXiuLianMsgInfo info = tempInfo == null ? DouYiWindowManager.GetInstance().xiuLianMsgInfo : tempInfo;
        Table_WingsscrollsContent table = TableManager.GetWingsscrollsContent(info.lv);
        // Labels for steps zero to ten, indexed by shuLian+1, so shuLian must lie between -1 and
        // 9.
        string[] stepStr = new string[] { StringUtil.GetText("零"), StringUtil.GetText("一"), StringUtil.GetText("二"), StringUtil.GetText("三"), StringUtil.GetText("四"), StringUtil.GetText("五"), StringUtil.GetText("六"), StringUtil.GetText("七"), StringUtil.GetText("八"), StringUtil.GetText("九"), StringUtil.GetText("十") };
        winData.dyName.text = string.Format(StringUtil.GetText("{0}-{1}阶"), table.Name, stepStr[info.shuLian + 1]);
        if (table != null && table.proficiencyLevel.TryGetValue(info.shuLian + 1, out xmlpro))
        {
            for (int i = 0; i < winData.xiuLianType.Length; i++)
            {
                winData.xiuLianType[i].SetActive(true);
            }
            // Values above 99999 are shown in units of 10000 with integer division, e.g. 123456 →
            // "12V".
            string douqiStr = PlayerGameInfo.GetInst().Data.CurrDouQi > 99999 ? (int)PlayerGameInfo.GetInst().Data.CurrDouQi / 10000 + "V" : PlayerGameInfo.GetInst().Data.CurrDouQi.ToString();
            string num1Color = PlayerGameInfo.GetInst().Data.CurrDouQi < xmlpro.consumeDouqi ? "[ff0000]" : "[ffffff]";
            winData.useDouQiNum.text = string.Format("{0}{1}/{2}", num1Color, douqiStr, xmlpro.consumeDouqi);

            string copperStr = PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount() > 99999 ? PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount() / 10000 + "V" : PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount().ToString();
            num1Color = PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount() < xmlpro.consumeMoney ? "[ff0000]" : "[ffffff]";
            winData.useCopperNum.text = string.Format("{0}{1}/{2}", num1Color, copperStr, xmlpro.consumeMoney);

            int haveCuiYiDanNum = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700100);
            num1Color = haveCuiYiDanNum < xmlpro.consumeItemNum ? "[ff0000]" : "[ffffff]";
            winData.useYaonNum.text = string.Format("{0}{1}[-]/{2}", num1Color, haveCuiYiDanNum, xmlpro.consumeItemNum);
            // For example, need 5, have 3, price 20 gives "40"; having exactly the required count
            // also works out to 0.
            if (haveCuiYiDanNum > xmlpro.consumeItemNum)
            {
                winData.useYaoJingZuan.text = "0";
            }
            else
            {
                ProductInfo cuiyidanpro = ResourcesManager.GetInst().GetProductInfoByProductId(700100);
                winData.useYaoJingZuan.text = cuiyidanpro == null ? StringUtil.GetText("物品没勾取不到价格") : (((xmlpro.consumeItemNum - haveCuiYiDanNum) * cuiyidanpro.productPrice)).ToString();
            }
        }
        else
        {
            // No row for the next level, so every cost label shows the full-level text.
            winData.useDouQiNum.text = StringUtil.GetText("已满级");
            winData.useCopperNum.text = StringUtil.GetText("已满级");
            winData.useYaoJingZuan.text = StringUtil.GetText("已满级");
            winData.useYaonNum.text = StringUtil.GetText("已满级");
            for (int i = 0; i < winData.xiuLianType.Length; i++)
            {
                winData.xiuLianType[i].SetActive(true);
            }
        }
        // On the first call the alignments are found and cached; later calls only re-run the
        // cached ones.
        if (uiaList == null)
        {
            uiaList = new List<UIAlignment>();
            for (int i = 0; i < winData.xiuLianTypeTrans.Length; i++)
            {
                UIAlignment tempUIAlignment = winData.xiuLianTypeTrans[i].GetComponent<UIAlignment>();
                if (tempUIAlignment != null)
                {
                    tempUIAlignment.Run();//初始对齐按钮布局
                }
                uiaList.Add(tempUIAlignment);
            }
        }
        else
        {
            for (int i = 0; i < uiaList.Count; i++)
            {
                UIAlignment tempUIAlignment = uiaList[i];
                if (tempUIAlignment != null)
                {
                    tempUIAlignment.Run();
                }
            }
        }
        //满级时隐藏相关控件和自动修炼
        if (winData.lvFullHideObj != null)
        {
            for (int i = 0; i < winData.lvFullHideObj.Length; i++)
            {
                if (winData.lvFullHideObj[i] != null)
                {
                    // An sNum of "over" marks the final state: these objects are hidden, and auto
                    // practice and the tip are turned off. This check runs only when lvFullHideObj
                    // is set.
                    winData.lvFullHideObj[i].SetActive(info.sNum != "over" ? true : false);
                }
            }
            if (info.sNum == "over")
            {
                winData.autoXiuLian.gameObject.SetActive(false);
                winData.guiZuTIShiXiuLian.SetActive(false);
                return;
            }
        }
        // Labels in the order of attribute keys 1 to 6.
        string[] pName = new string[] { StringUtil.GetText("能量"), StringUtil.GetText("骨骼"), StringUtil.GetText("脉络"), StringUtil.GetText("筋腱"), StringUtil.GetText("羽翼"), StringUtil.GetText("韧性") };
        Dictionary<int, int> nowDic = DouYiWindowManager.GetInstance().ToDictionary(info.sNum == "over" ? string.Empty : info.sNum);
        // Thresholds come from the level row's upCond in the same "key:value,…" format; all six
        // are zero when there is no row.
        Dictionary<int, int> liDic = DouYiWindowManager.GetInstance().ToDictionary(xmlpro == null ? "1:0,2:0,3:0,4:0,5:0,6:0" : xmlpro.upCond);
        // One animation value per attribute, parsed with int.Parse below, so it needs at least as
        // many entries as sixNum and moveEffect.
        String[] sLongs = info.sLong.Split(',');
        Dictionary<int, int> fullDic = new Dictionary<int, int>();
        // liDic must contain every key from 1 to sixNum.Length, or the indexer throws. An
        // attribute that exactly reaches its threshold is recorded in fullDic with the value 10.
        for (int i = 1; i <= winData.sixNum.Length; i++)
        {
            int index = 0;
            if (nowDic.ContainsKey(i)) index = nowDic[i];
            string prolor = index >= liDic[i] ? "[6cd950]" : "[ffffff]";
            winData.sixNum[i - 1].text = string.Format("{0}[{1}/{2}]", prolor + pName[i - 1], index, liDic[i]);

            if (index == liDic[i])
                fullDic[i] = 10;
        }
        if (!isShowEff)
        {
            // Without effects, the snapshot is taken from the manager's message (not tempInfo),
            // and the bars jump straight to the stored values.
            tempValue = DouYiWindowManager.GetInstance().xiuLianMsgInfo.sNum;
            for (int i = 1; i <= winData.moveEffect.Length; i++)
            {
                window.CartoonMoveEffectPlay(i - 1, int.Parse(sLongs[i - 1]), 10, false);//关闭界面需要及时显示改变的值
            }
            return;
        }
        if (isReplayYB)
        {
            for (int i = 1; i <= winData.moveEffect.Length; i++)
            {
                window.CartoonMoveEffectPlay(i - 1, 0, -1, true);//重置改变的属性值为拉到初始值
            }
        }
        int sixNum = 0;

        // Differences are taken against the snapshot from the previous call.
        Dictionary<int, int> oldDic = DouYiWindowManager.GetInstance().ToDictionary(tempValue);
        bool isEffFlag = false;

        // Ensures sound 1544 plays at most once in this loop.
        bool SoundFlag = false;
        for (int i = 1; i <= winData.sixNum.Length; i++)
        {
            // For example, now 4 and old 2 gives a rise of 2, which is shown on that attribute.
            int index = (nowDic.ContainsKey(i) ? nowDic[i] : 0) - (oldDic.ContainsKey(i) ? oldDic[i] : 0);
            if (index > 0)
            {
                window.CartoonShowUpNum(i - 1, index);//显示哪个属性加了值
                int nowIndex = 0;
                if (nowDic.ContainsKey(i))
                {
                    nowIndex = nowDic[i];
                }
                if (nowIndex == liDic[i])
                {
                    window.CartoonShowUpFull(i - 1);
                    if (!SoundFlag)
                    {
                        SoundManager.Play(1544, WindowSoundSource.DouYi, true);
                        SoundFlag = true;
                    }

                }
                // An attribute that rose while its value was "0" is forced to "10" and shown as
                // full.
                if (sLongs[i - 1] == "0")
                {
                    sLongs[i - 1] = "10";
                    window.CartoonMoveEffectPlay(i - 1, int.Parse(sLongs[i - 1]), 10, true);//修炼时值改变后属性龙纹到满
                    window.CartoonShowUpFull(i - 1);
                    isEffFlag = true;
                    if (!SoundFlag)
                    {
                        SoundManager.Play(1544, WindowSoundSource.DouYi, true);
                        SoundFlag = true;
                    }
                }
                // sixNum ends up as the number of attributes that rose.
                sixNum++;

            }
        }
        if (sixNum == 0)
        {
            bool flag = true;
            for (int i = 0; i < sLongs.Length; i++)
            {
                if (sLongs[i] != "0")
                    flag = false;
            }
            // Nothing rose and every animation value is "0": attributes already at their threshold
            // may get a random full effect instead.
            if (flag)
            {
                int fullCount = fullDic.Count;
                if (fullCount == 0)
                {
                    SoundManager.Play(1543, WindowSoundSource.DouYi, true);
                }
                for (int i = 1; i <= sLongs.Length; i++)
                {
                    if (fullDic.ContainsKey(i))
                    {

                        int num = 10;
                        if (fullCount != 1)
                        {
                            // Random.Range with int bounds excludes the maximum, so num is 1 to 9
                            // and a hit (above 5) means 6 to 9.
                            num = UnityEngine.Random.Range(1, 10);
                        }
                        if (num > 5)
                        {
                            sLongs[i - 1] = string.Empty + fullDic[i];
                            window.CartoonMoveEffectPlay(i - 1, int.Parse(sLongs[i - 1]), 10, true);
                            isEffFlag = true;
                            // After a hit, fullCount becomes 100 so the rest stay random. Each
                            // miss lowers it, and at 1 the next attribute is certain. For example,
                            // with 3 full attributes: miss → 2, miss → 1, then the third always
                            // fires.
                            fullCount = 100;
                        }
                        else
                        {
                            fullCount--;
                        }

                    }
                }

            }
        }
        tempValue = DouYiWindowManager.GetInstance().xiuLianMsgInfo.sNum;
        // When two or more attributes rose, a banner keyed by that count is shown.
        if (sixNum >= 2)
        {
            Table_Wind_wingsShow table_wings = TableManager.GetWingsShow(sixNum);
            window.CartoonShowUpText(table_wings.showName);
        }
        // If no reset was requested and nothing was forced, a sound plays and every bar is
        // animated to its value.
        if (!isReplayYB && !isEffFlag)
        {
            SoundManager.Play(1544, WindowSoundSource.DouYi, true);
            for (int i = 1; i <= sLongs.Length; i++)
            {
                window.CartoonMoveEffectPlay(i - 1, int.Parse(sLongs[i - 1]), 10, true);
            }
        }
    }
}
