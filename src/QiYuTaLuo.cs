/*
 * Drives a panel of tarot cards: it fills the cards from incoming data lists, sends a flip request
 * when a face-down card is clicked, fills the revealed card from the reply, and plays flip, fade
 * and shuffle animations. TBSetData_69142 loads the whole layout, TBSetData_69144 handles a single
 * flip reply, and OnClick turns clicks into diamond checks, confirmation dialogs, requests or
 * panel toggles. FixedUpdateMethod has to be called every fixed step. It ticks the card countdowns
 * and advances the fade and shuffle state machines, which share xiPaiCount, xiPaiNum, paiPos,
 * pointList, alpha and tempData with the click and animation callbacks. isFanPai gates flipping:
 * it is cleared when a request is sent and set again by the reply or when a shuffle ends.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using System.Collections.Generic;

/// <summary>
/// Plain class rather than a MonoBehaviour, so its timers and animations advance only when the
/// owner calls FixedUpdateMethod.
/// </summary>
public class QiYuTaLuo
{
    /// <summary>
    /// Scene references for the cards, message objects, shuffle button, tips panel and help panel;
    /// every method reads through it.
    /// </summary>
    private QiYuTaLuoWindowData winData;
    /// <summary>
    /// Owning window; only its GoBack is used here, as the back-button callback.
    /// </summary>
    private QiYuWindow mainWindow;

    /// <summary>
    /// True while a click on a face-down card may request a flip; cleared when a request is sent,
    /// when the layout offers no flips, or for a refresh, and set again by a flip reply or at the
    /// end of a shuffle.
    /// </summary>
    private bool isFanPai = true;
    /// <summary>
    /// Diamond cost of the next flip, taken from the header entry (morey) of each incoming list; a
    /// cost of zero flips without a confirmation dialog.
    /// </summary>
    private int useJingZuan;
    /// <summary>
    /// Key (mod.pos) of the card shown in the tips panel, so the countdown can mirror that card's
    /// time there.
    /// </summary>
    private int tipsItemPos;
    /// <summary>
    /// Second set of eight entries from a long list; while it is non-null, FixedUpdateMethod fades
    /// the cards out, swaps these values in and fades back in.
    /// </summary>
    private List<QiYuData> tempData;
    /// <summary>
    /// Index of the card being moved back home in the last shuffle stage; cards return one after
    /// another, not together.
    /// </summary>
    private int paiPos;
    //洗牌阶段：0为翻回背面，1为下落阶段，2为回弹阶段，3为复位阶段，-1为结束
    private int xiPaiCount = -1;
    //洗牌次数
    private int xiPaiNum = 0;
    //存放最初的卡牌位置
    private List<Vector3> pointList = new List<Vector3>();
    //这是卡牌应该到达的位置
    private Vector3[] points = new[]{
        new Vector3(-128,0,1), new Vector3(123,0,1), new Vector3(0,-140,1), new Vector3(0,161,1),
        new Vector3(-82,106,1), new Vector3(-80,-90,1), new Vector3(75,110,1), new Vector3(73,-90,1)
    };

    //刷新淡出淡入效果
    private float alpha = 1;
    private float speed = 0.003f; //渐隐渐显速度
    /// <summary>
    /// Fade direction: false while alpha falls, true after the data swap while it rises.
    /// </summary>
    private bool isUAlpha;

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="data"></param>
    public QiYuTaLuo(QiYuTaLuoWindowData data, QiYuWindow win)
    {
        mainWindow = win;
        winData = data;

        // Needs winData assigned first, because InitListener reads its card and button arrays.
        InitListener();

        // 改变返回按钮回掉
        DiKuangWindowManager.GetInstance().ChangeBtn(true, mainWindow.GoBack);

        for (int i = 0; i < winData.msg.Length; i++)
        {
            winData.msg[i].SetActive(false);
        }

        //存初始的位置，方便洗牌之后复原
        for (int i = 0; i < winData.cards.Length; i++)
        {
            // The count guard keeps exactly one position per card; the last shuffle stage reads
            // pointList[i] as card i's home position.
            if (pointList.Count < winData.cards.Length)
                pointList.Add(winData.cards[i].transform.localPosition);
        }

        winData.tipsPanel.SetActive(false);
    }

    /// <summary>
    /// 设置item品质宝石图标
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="itemQuality"></param>
    private void SetQuality(UISprite spr, int itemQuality)
    {
        // Picks the gem sprite from the item grade; a grade matching none of the four colours
        // leaves the sprite unchanged, so the card keeps whatever gem it showed before.
        switch (itemQuality)
        {
            case (int)qualityColor.green:
                spr.spriteName = "牌-品质宝石-绿v02";
                break;
            case (int)qualityColor.blue:
                spr.spriteName = "牌-品质宝石-蓝v02";
                break;
            case (int)qualityColor.purple:
                spr.spriteName = "牌-品质宝石-紫v02";
                break;
            case (int)qualityColor.orange:
                spr.spriteName = "牌-品质宝石-橙v02";
                break;
        }
    }

    /// <summary>
    /// 初始化塔罗牌的显示数据
    /// </summary>
    /// <param name="dataList"></param>
    public void TBSetData_69142(List<QiYuData> dataList)
    {
        if (winData == null || winData.cards == null || dataList == null)
        {
            return;
        }

        // Entry 0 is a header (its count and morey fields are read); the rest must be one card set
        // or two, e.g. with 8 cards a list of 9 or 17 entries. Any other length is ignored.
        if (dataList.Count - 1 != winData.cards.Length && dataList.Count - 1 != winData.cards.Length * 2)
        {
            return;
        }

        // More than ten entries means the two-set form: the last eight are shown now, entries 1 to
        // 8 wait in tempData for the fade swap, and isFanPai stays false until a flip reply or the
        // end of a shuffle.
        if (dataList.Count > 10)
        {
            isFanPai = false;
            tempData = new List<QiYuData>();
            tempData = dataList.GetRange(1, 8);

            winData.msg[0].SetActive(true);
        }

        else if (dataList[0].count == 0)
        {
            // A header count of zero offers no flips; the shuffle button is shown instead.
            isFanPai = false;
            tempData = null;

            winData.xinPaiBtn.SetActive(true);
            winData.msg[0].SetActive(true);
        }
        else
        {
            isFanPai = true;
            tempData = null;

            winData.xinPaiBtn.SetActive(false);
            winData.msg[0].SetActive(false);
        }

        // A count of eight shows msg[2] in place of msg[1]; TBSetData_69144 makes the same switch
        // once eight cards are face up.
        if(dataList[0].count == 8)
        {
            winData.msg[2].SetActive(true);
            winData.msg[1].SetActive(false);
        }
        else
        {
            winData.msg[2].SetActive(false);
            winData.msg[1].SetActive(true);
        }

        useJingZuan = dataList[0].morey;

        // Cards are filled from the end and the loop stops after eight entries, e.g. with 8 cards
        // and 17 entries, indexes 16 down to 9 fill cards 7 down to 0.
        int pos = winData.cards.Length - 1;
        for (int i = dataList.Count - 1; i >= dataList.Count - 8; i--)
        {
            QiYuData data = dataList[i];
            // A null entry or a missing card component ends the whole fill; cards already visited
            // keep their new values and the rest keep their old ones.
            if (data == null)
            {
                return;
            }

            QiYuTaLuoMod mod = winData.cards[pos].GetComponent<QiYuTaLuoMod>();
            if (mod == null)
            {
                return;
            }

            //为边框设置颜色
            Table_ItemContent table = TableManager.GetItemContent(data.id);
            if (table != null)
            {
                SetQuality(mod.quality, table.grade);
            }
            mod.nameLabel.text = table == null ? string.Empty : table.name;
            // pos is the key that flip requests (send69143) and replies use for this card, not its
            // array index.
            mod.pos = data.keyNum;
            mod.buffId = data.id;
            // While the shuffle button is visible the countdown is held at zero, so
            // FixedUpdateMethod does not tick it.
            mod.lastTime = winData.xinPaiBtn.activeSelf ? 0 : data.time;

            // maxNum encodes remaining uses: positive is a count, zero is unlimited and -1 is used
            // up; other negative values leave the label unchanged.
            if (data.maxNum > 0)
            {
                mod.lostNum.text = StringUtil.GetText("剩余次数{0}", data.maxNum);
            }
            else if (data.maxNum == 0)
            {
                mod.lostNum.text = StringUtil.GetText("剩余次数无限");
            }
            else if (data.maxNum == -1)
            {
                mod.lostNum.text = StringUtil.GetText("次数已用完");
            }

            if (mod.buffId > 0 && table != null)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, mod.ico, table.icon_id, false);
            }
            //时间
            mod.time.text = data.time < 0 ? StringUtil.GetText("已过期") : string.Format("{0}", TTools.GetHMS(data.time, 1));

            // Shows the face without animation when the card holds an item id, the back otherwise.
            OpenCloseCord(pos, mod.buffId > 0);

            pos--;
        }
    }

    /// <summary>
    /// 翻牌之后设置数据
    /// </summary>
    /// <param name="dataList"></param>
    public void TBSetData_69144(List<QiYuData> dataList)
    {
        if (winData == null || winData.cards == null || dataList == null)
        {
            return;
        }

        int jishu = 0;
        // Flipping is re-enabled by any non-null reply, successful or not, lifting the block set
        // when the request was sent.
        isFanPai = true;

        // Only a successful reply changes a card; the header entry itself carries the revealed
        // item.
        if (dataList[0].isSucc == 1)
        {
            useJingZuan = dataList[0].morey;

            for (int pos = 0; pos < winData.cards.Length; pos++)
            {
                QiYuTaLuoMod mod = winData.cards[pos].GetComponent<QiYuTaLuoMod>();
                // Matches by key rather than index, because keys are reassigned to slot indexes
                // after a shuffle.
                if (mod.pos == dataList[0].keyNum)
                {
                    QiYuData data = dataList[0];
                    // An entry without a positive time leaves the card's text and icon as they
                    // were, but the card is still turned face up below.
                    if (data != null && data.time > 0)
                    {
                        Table_ItemContent item = TableManager.GetItemContent(data.id);
                        if (item != null)
                        {
                            SetQuality(mod.quality, item.grade);
                        }
                        mod.nameLabel.text = item == null ? string.Empty : item.name;
                        mod.buffId = data.id;
                        mod.lastTime = data.time;
                        mod.time.text = string.Format("{0}", TTools.GetHMS(mod.lastTime, 1));
                        if (data.maxNum > 0)
                        {
                            mod.lostNum.text = StringUtil.GetText("剩余次数{0}", data.maxNum); ;
                        }
                        else if (data.maxNum == 0)
                        {
                            mod.lostNum.text = StringUtil.GetText("剩余次数无限");
                        }
                        else if (data.maxNum == -1)
                        {
                            mod.lostNum.text = StringUtil.GetText("次数已用完");
                        }

						if(item != null)
							IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, mod.ico, item.icon_id, false);
                    }

                    // Animated flip; it only runs if the face is currently edge-on at 90 degrees.
                    OpenCloseCord(pos, true, true);
                }

                if (mod.buffId > 0)
                {
                    jishu += 1;
                }
            }

            // jishu counts face-up cards across the whole row after this update; at eight, the
            // all-flipped message replaces msg[1].
            if(jishu >= 8)
            {
                winData.msg[2].SetActive(true);
                winData.msg[1].SetActive(false);
            }

            winData.msg[0].SetActive(false);
        }
    }

    public void Close()
    {
        if (winData == null || winData.cards == null)
        {
            return;
        }

        // Only a shuffle in progress with every home position recorded is undone: the stage is
        // reset and each card is put back where it started.
        if (xiPaiCount >= 0 && pointList.Count == winData.cards.Length)
        {
            xiPaiCount = -1;

            for (int i = 0; i < winData.cards.Length; i++)
            {
                if (winData.cards[i])
                {
                    winData.cards[i].transform.localPosition = pointList[i];
                    UIEventListener.Get(winData.cards[i]).onClick -= OnClick;
                }
            }
        }
        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.QiYu);

        winData.Sm.SetActive(false);
    }

    private void InitListener()
    {
        // Cards and help-close buttons add OnClick to any handlers already present; the four
        // buttons below replace their handler outright.
        for (int i = 0; i < winData.cards.Length; i++)
        {
            UIEventListener.Get(winData.cards[i]).onClick += OnClick;
        }

        for (int i = 0; i < winData.SmCloseBtn.Length; i++)
        {
            UIEventListener.Get(winData.SmCloseBtn[i]).onClick += OnClick;
        }
        
        UIEventListener.Get(winData.SmBtn).onClick = OnClick;
        UIEventListener.Get(winData.xinPaiBtn).onClick = OnClick;
        UIEventListener.Get(winData.tipsCloseBtn).onClick = OnClick;
        UIEventListener.Get(winData.tipsLockScene).onClick = OnClick;
    }

    void OnClick(GameObject go)
    {
        // Every button shares this handler; the clicked object is matched against the card list
        // first, then against each button in turn.
        int index = winData.cards.IndexOf(go);
        if (index >= 0)
        {
            QiYuTaLuoMod mod = go.GetComponent<QiYuTaLuoMod>();
            // A face-down card (item id 0) can be flipped only while isFanPai allows; a face-up
            // card opens its tips unless a shuffle is running.
            if (mod.buffId == 0 && isFanPai)
            {
                int useDiamond = useJingZuan;
                // The cost is checked against the player's total diamonds; e.g. a cost of 20 with
                // 15 owned opens the shortage prompt, whose confirmation leads to the diamond
                // purchase page.
                if (useDiamond <= PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond())
                {
                    // A paid flip goes through the confirmation dialog, which hands mod.pos back
                    // to OnClickPanelEvent as its data.
                    if (useDiamond > 0)
                        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("翻牌"), StringUtil.GetText("是否花费{0}晶钻翻牌", useDiamond), -1, false, false, null, OnClickPanelEvent, null, mod.pos, false);
                    else
                    {
                        // Clearing isFanPai before sending blocks further flips until
                        // TBSetData_69144 handles the reply.
                        isFanPai = false;
                        QiYuWindowManager.GetInstance().send69143(mod.pos);
                    }
                }
                else
                {
                    ConfirmWindowManager.GetInstance.JingZuanBuzu(GotoVipWindow);
                }
            }
            else if (mod.buffId > 0 && xiPaiCount == -1)
            {
                SetTips(mod);
            }
        }
        else if (winData.xinPaiBtn == go)
        {
            // Stage 0 waits for the flip-back animations; their Callback moves the shuffle to
            // stage 1.
            xiPaiCount = 0;

            for (int i = 0; i < winData.cards.Length; i++)
            {
                // Cards already face down do not animate and so fire no Callback.
                OpenCloseCord(i, false, true);

                winData.xinPaiBtn.SetActive(false);
            }
        }
        else if (winData.tipsCloseBtn == go || winData.tipsLockScene == go)
        {
            winData.tipsPanel.SetActive(false);
        }
        else if (go == winData.SmBtn)
        {
            winData.Sm.SetActive(true);
        }
        else if (winData.SmCloseBtn.IndexOf(go) >= 0)
        {
            winData.Sm.SetActive(false);
        }
    }

    /// <summary>
    /// 跳转VIP的界面
    /// </summary>
    /// <param name="state"></param>
    /// <param name="data"></param>
    private void GotoVipWindow(bool state,object data)
    {
        if(state)
        {
            // On confirmation the QiYu window is closed before the diamond purchase panel opens.
            QiYuWindowManager.GetInstance().Close();
            VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
        }
    }

    /// <summary>
    /// 确认花费晶钻后翻开对应的牌
    /// </summary>
    /// <param name="state">是否确认</param>
    /// <param name="data">牌的位置</param>
    void OnClickPanelEvent(bool state, object data)
    {
        if(state)
        {
            isFanPai = false;
            // data is the card key passed from OnClick, unboxed as an int.
            QiYuWindowManager.GetInstance().send69143((int)data);
        }
    }

    /// <summary>
    /// 修改卡牌的显示与隐藏  false为显示背面  true为显示正面
    /// </summary>
    /// <param name="cordID"></param>
    /// <param name="isOpen">是否开牌</param>
    /// <param name="isAnimation">是否是动画显示</param>
    void OpenCloseCord(int cordID, bool isOpen, bool isAnimation = false)
    {
        // Two overlapping faces fake a flip: the visible one sits at 0 degrees on Y and the hidden
        // one at 90, edge-on to the camera.
        QiYuTaLuoMod mod = winData.cards[cordID].GetComponent<QiYuTaLuoMod>();
        if (isAnimation)
        {
            // The front angle is rounded (89.7 becomes 90) and must be in the opposite state; a
            // card already showing the requested side is left alone and fires no callback.
            if ((int)(mod.zhnegMian.transform.localEulerAngles.y + 0.5f) == 90 && isOpen)
            {
                TweenRotation tween = TweenRotation.Begin(mod.zhnegMian.gameObject, 0.5f, Quaternion.Euler(0, 0, 0));
                TweenRotation tween1 = TweenRotation.Begin(mod.beiMian.gameObject, 0.5f, Quaternion.Euler(0, 90, 0));

                // The back turns edge-on in the first half second and the front turns in during
                // the next, so a flip takes one second; the callback sits on the tween that ends
                // last.
                tween.duration = 0.5f;
                tween.delay = 0.5f;
                tween1.duration = 0.5f;
                tween1.delay = 0f;

                tween.callback = Callback;
            }
            else if ((int)(mod.zhnegMian.transform.localEulerAngles.y + 0.5f) == 0 && !isOpen)
            {
                // Closing runs in reverse order: the front turns away first, then the back turns
                // in, so the back's tween carries the callback.
                TweenRotation tween = TweenRotation.Begin(mod.zhnegMian.gameObject, 0.5f, Quaternion.Euler(0, 90, 0));
                TweenRotation tween1 = TweenRotation.Begin(mod.beiMian.gameObject, 0.5f, Quaternion.Euler(0, 0, 0));

                tween.duration = 0.5f;
                tween.delay = 0;
                tween1.duration = 0.5f;
                tween1.delay = 0.5f;

                tween1.callback = Callback;
            }
        }
        else
        {
            // Without animation, the tween components are pinned with equal from and to values and
            // zero duration, so replaying them holds the angle that is also set directly.
            TweenRotation tweenF = mod.zhnegMian.GetComponent<TweenRotation>();
            TweenRotation tweenB = mod.beiMian.GetComponent<TweenRotation>();
            tweenB.duration = 0;
            tweenB.delay = 0;
            tweenB.from = new Vector3(0, isOpen ? 90 : 0, 0);
            tweenB.to = tweenB.from;

            mod.beiMian.localEulerAngles = new Vector3(0, isOpen ? 90 : 0, 0);

            tweenF.duration = 0;
            tweenF.delay = 0;
            tweenF.from = new Vector3(0, isOpen ? 0 : 90, 0);
            tweenF.to = tweenF.from;
            mod.zhnegMian.localEulerAngles = new Vector3(0, isOpen ? 0 : 90, 0);
        }
    }

    //这是动画的回调
    void Callback()
    {
        // Runs when a flip tween ends; during a shuffle it moves stage 0 to stage 1, and while
        // xiPaiCount is -1 it does nothing.
        if (xiPaiCount >= 0)
        {
            xiPaiCount = 1;
        }
    }

    /// <summary>
    /// 展示Tips窗口
    /// </summary>
    void SetTips(QiYuTaLuoMod mod)
    {
        if (mod == null || winData == null || winData.cards == null)
        {
            return;
        }

        winData.tipsPanel.SetActive(true);
        // Stored so FixedUpdateMethod keeps the tips time in step with this card's countdown.
        tipsItemPos = mod.pos;

        Table_ItemContent item = TableManager.GetItemContent(mod.buffId);
        if (item != null)
        {
            SetQuality(mod.quality, item.grade);

            winData.tipsName.text = item.name;
            winData.tipsDesc.text = item.description;
            winData.tipsTime.text = string.Format("{0}", TTools.GetHMS(mod.lastTime, 1));

            // GSLevelID maps the grade to a quality icon id; zero hides the tips quality sprite
            // instead of loading an icon.
            winData.tipsQuality.alpha = itemSprite.GSLevelID[item.grade] == 0 ? 0 : 1;
            if (itemSprite.GSLevelID[item.grade] > 0)
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, winData.tipsQuality, itemSprite.GSLevelID[item.grade], false);

            IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, winData.tipsIcon, item.icon_id, false);
        }

    }

    /// <summary>
    /// 定时器
    /// </summary>
    public void FixedUpdateMethod()
    {
        //显示倒计时
        for (int i = 0; i < winData.cards.Length; i++)
        {
            // Each card ticks at most once per second of game time, e.g. downTime 10.0 and
            // Time.time 11.02 tick once: lastTime drops by one, the label is redrawn and downTime
            // becomes 11.02.
            QiYuTaLuoMod mod = winData.cards[i].GetComponent<QiYuTaLuoMod>();
            if (mod.lastTime > 0 && Time.time > mod.downTime + 1)
            {
                mod.downTime = Time.time;
                mod.time.text = string.Format("{0}", TTools.GetHMS(--mod.lastTime, 1));

                // At zero the label switches to the expired text, and ticking stops because the
                // guard needs lastTime above zero.
                if (mod.lastTime <= 0)
                {
                    mod.lastTime = 0;
                    mod.time.text = StringUtil.GetText("已过期");
                }

                //如果Tips显示的是正在变化的那张卡牌
                if (mod.pos == tipsItemPos)
                {
                    winData.tipsTime.text = mod.time.text;
                }
            }
        }

        //刷新淡入淡出效果
        if (tempData != null)
        {
            // Fade cycle: alpha falls from 1 to 0, the data swap happens at 0, and alpha rises
            // back to 1; then this branch clears tempData and shows the shuffle button.
            if (alpha >= 1 && isUAlpha)
            {
                tempData = null;
                isUAlpha = false;
                alpha = 1;

                winData.xinPaiBtn.SetActive(true);
                // Leaves the shuffle at stage 0, where Callback from the next flip tween moves it
                // to stage 1.
                xiPaiCount = 0;
                speed = 0.003f;

                return;
            }

            // On the first step alpha is 1 and isUAlpha is false, which only starts the fade-out.
            if (alpha >= 1)
            {
                isUAlpha = false;
                alpha = 1;
            }
            else if (alpha <= 0)
            {
                // At the bottom of the fade, each card holding an item takes the key, id and time
                // of the tempData entry at the same index; cards with id 0 keep their values.
                for (int i = 0; i < winData.cards.Length; i++)
                {
                    QiYuTaLuoMod mod = winData.cards[i].GetComponent<QiYuTaLuoMod>();
                    if (mod.buffId > 0)
                    {
                        //为边框设置颜色
                        Table_ItemContent table = TableManager.GetItemContent(mod.buffId);
                        if (table != null)
                        {
                            SetQuality(mod.quality, table.grade);
                        }
                        mod.nameLabel.text = table == null ? string.Empty : table.name;

                        mod.pos = tempData[i].keyNum;
                        mod.buffId = tempData[i].id;
                        mod.lastTime = tempData[i].time;
                        if (mod.buffId > 0 && table != null)
                        {
                            IconManager.SetIcon(ResourcesReferenceTypeEnum.Item, mod.ico, table.icon_id, false);
                        }
                    }
                }

                isUAlpha = true;
                alpha = 0;
            }

            // Fade-out speeds up from 0.003 to 0.01 per step once alpha drops below 0.5, and
            // fade-in slows back to 0.003 above 0.5, roughly 167 slow and 50 fast steps each way.
            if (!isUAlpha)
            {
                alpha -= speed;
                speed = alpha < .5f ? .01f : speed;
            }
            else
            {
                alpha += speed;
                speed = alpha > .5f ? .003f : speed;
            }

            for (int i = 0; i < winData.cards.Length; i++)
            {
                // Every card gets the same alpha through its UIWidget.
                winData.cards[i].GetComponent<UIWidget>().alpha = alpha;
            }
        }

        //洗牌第二阶段  使牌掉落
        if (xiPaiCount == 1)
        {
            // Stage 1 pulls every card toward the centre by a fraction of the remaining distance
            // each step (deltaTime times 15).
            for (int i = 0; i < winData.cards.Length; i++)
            {
                // pointList is emptied at the end of each shuffle, so the first stage-1 step
                // records each card's position before moving it.
                if (pointList.Count < winData.cards.Length)
                    pointList.Add(winData.cards[i].transform.localPosition);

                winData.cards[i].transform.localPosition = Vector3.Lerp(winData.cards[i].transform.localPosition, Vector3.zero, Time.deltaTime * 15);

                // The int cast truncates, so a card counts as centred once both coordinates are
                // within 1 unit of zero; the first card to get there ends the stage.
                if ((int)winData.cards[i].transform.localPosition.x == Vector3.zero.x)
                {
                    if ((int)winData.cards[i].transform.localPosition.y == Vector3.zero.y && pointList.Count == winData.cards.Length)
                    {
                        // After three rebounds the cards go home (stage 3) instead of bouncing
                        // again (stage 2), which gives four drops and three bounces per shuffle.
                        xiPaiCount = xiPaiNum >= 3 ? 3 : 2;
                    }
                }
            }
        }

        //洗牌第三阶段  卡牌回弹动作
        if (xiPaiCount == 2)
        {
            bool isFanHui = false;

            for (int i = 0; i < winData.cards.Length; i++)
            {
                // Stage 2 pushes card i toward its fixed scatter point points[i]; points holds
                // eight targets, one per card index.
                winData.cards[i].transform.localPosition = Vector3.Lerp(winData.cards[i].transform.localPosition, points[i],
                    Time.deltaTime * 15);

                if (Mathf.Abs(winData.cards[i].transform.localPosition.x - points[i].x) < 1)
                {
                    if (Mathf.Abs(winData.cards[i].transform.localPosition.y - points[i].y) < 1)
                    {
                        isFanHui = true;
                    }
                }
            }

            // Once any card is within 1 unit of its target on both axes, the rebound is counted
            // and the cards fall again.
            if (isFanHui)
            {
                xiPaiNum++;
                xiPaiCount = 1;
            }
        }

        //洗牌第四阶段  重新排列卡牌
        if (xiPaiCount == 3)
        {
            // Stage 3 moves one card at a time back to its recorded home with a faster factor
            // (deltaTime times 20) and snaps it into place once it is within 2 units on both axes.
            winData.cards[paiPos].transform.localPosition = Vector3.Lerp(winData.cards[paiPos].transform.localPosition, pointList[paiPos],
                        Time.deltaTime * 20);

            if (Mathf.Abs(winData.cards[paiPos].transform.localPosition.x - pointList[paiPos].x) < 2)
            {
                if (Mathf.Abs(winData.cards[paiPos].transform.localPosition.y - pointList[paiPos].y) < 2)
                {
                    winData.cards[paiPos].transform.localPosition = pointList[paiPos];
                    paiPos++;
                    if (paiPos == winData.cards.Length)
                    {
                        // After the last card, every card is reset to empty face-down data with
                        // its key equal to its slot index, flipping is re-enabled and all shuffle
                        // state is cleared.
                        for (int i = 0; i < winData.cards.Length; i++)
                        {
                            QiYuTaLuoMod mod = winData.cards[i].GetComponent<QiYuTaLuoMod>();
                            mod.buffId = 0;
                            mod.nameLabel.text = string.Empty;
                            mod.pos = i;
                        }

                        isFanPai = true;
                        xiPaiNum = 0;
                        pointList.Clear();
                        xiPaiCount = -1;
                        paiPos = 0;
                        Callback();
                    }
                }
            }
        }
    }
}
