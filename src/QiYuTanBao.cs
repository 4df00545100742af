/*
 * Runs the treasure-hunt tab of the QiYu window. It switches between four panels (box grid, reward
 * popup, received-keys list and send-keys list), fills them from server replies, and sends
 * requests through QiYuWindowManager when the player clicks. Each TBSetData_ reply list uses entry
 * 0 as a header carrying the success flag, prices and counts; later entries are rows. Fixed
 * buttons all route through OnClick, which is registered once in the constructor, while list rows
 * get their own handlers each time a list is rebuilt. Opening a sub-panel points the bottom-frame
 * back button at GoBack, which restores the box grid and asks for fresh data with send69129.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
public class QiYuTanBao
{
    private QiYuTanBaoWindowData winData;
    private QiYuWindow mainWindow;
    /// <summary>
    /// True while a box may be opened. It is cleared when send69131 goes out and set again when the
    /// 69132 reply arrives, so only one open request is pending at a time.
    /// </summary>
    private bool isClick;//点击过快服务器会
    /// <summary>
    /// Crystal price for opening a box without enough keys, taken from the 69130 header and shown
    /// in the confirmation prompt.
    /// </summary>
    private int tempOpenBoxMoney;
    /// <summary>
    /// Per-recipient price from the 69134 header. The paid-send prompt multiplies it by the number
    /// of ticked players, e.g. 20 × 3 = 60.
    /// </summary>
    private int tempMoney;
    /// <summary>
    /// Ids of recipients ticked on the send panel, used to reject the same id being ticked twice.
    /// It is replaced with an empty list on every 69134 reply.
    /// </summary>
    private List<int> tempSelect = new List<int>();
    /// <summary>
    /// X positions for reward items. The row is the item count minus one and the column is the item
    /// index, so the table covers one to four items; e.g. two items sit at 130 and 331.
    /// </summary>
    private float[,] itemFlyTargetX = new float[,]{
        {227.4f,0,0,0},
        {130,    331,0,0},
        {60,    227.4f,394,0},
        {-1,152,305,458},
};

    public QiYuTanBao(QiYuTanBaoWindowData data, QiYuWindow win) {
        this.mainWindow = win;
        winData = data;
        isClick = true;
        // When the manager flag is set, all four panels start hidden; otherwise only the box grid
        // is shown.
        if (QiYuWindowManager.GetInstance().isOpenQiYuTanBao)
        {
            winData.mainPanel.SetActive(false);
            winData.getGiftPanel.SetActive(false);
            winData.giveMeKeyPanel.SetActive(false);
            winData.sendKeyPanel.SetActive(false);
        }
        else
        {
            //默认界面
            winData.mainPanel.SetActive(true);
            winData.getGiftPanel.SetActive(false);
            winData.giveMeKeyPanel.SetActive(false);
            winData.sendKeyPanel.SetActive(false);
        }
        //增加事件监听器
        this.InitListener();
        //右侧按钮  
        DiKuangWindowManager.GetInstance().ChangeBtn(true, mainWindow.GoBack);
    }
    //关闭界面
    public void Close()
    {
        // Hides only the help panel Sm; the other panels keep their state.
        if (winData != null)
        {
            if (winData.Sm)
                winData.Sm.SetActive(false);
        }
    }
    /// <summary>
    /// 69130返回
    /// </summary>
    public void TBSetData_69130(List<QiYuData> dataList)
    {
        // The list must hold at least the header entry. On a failed reply the method returns and
        // the boxes keep their previous state.
        if (dataList[0].isSucc == 0)
            return;
        if (winData == null || mainWindow == null || mainWindow.winData == null)
        {
            return;
        }
        //已打开宝箱需要的晶钻数量
        this.tempOpenBoxMoney = dataList[0].morey;
        winData.nextTime.text = StringUtil.GetText("下次刷新时间：{0}",dataList[0].timeString);
        winData.sendKeyNum.text = StringUtil.GetText("今日次数：{0}",dataList[0].count.ToString());
        //设置小红点
        if (dataList[0].canPresent == 1)
        {
            mainWindow.winData.tanBao_GiveKeyBtnTip.SetActive(true);
        }
        else
        {
            mainWindow.winData.tanBao_GiveKeyBtnTip.SetActive(false);
        }
        //我要收钥匙小红点
        if (dataList[0].canPresentBack == 1)
        {
            mainWindow.winData.tanBao_GiveKeyBackBtnTip.SetActive(true);
        }
        else
        {
            mainWindow.winData.tanBao_GiveKeyBackBtnTip.SetActive(false);
        }
        // Every box is hidden first so that slots with no matching row stay hidden. Row i fills
        // box i-1, so the number of rows must not exceed giftBoxs.Length.
        for (int i = 0; i < winData.giftBoxs.Length; i++)
        {
            winData.giftBoxs[i].SetActive(false);
        }
        for (int i = 1; i < dataList.Count; i++)
        {
            winData.giftBoxs[i - 1].SetActive(true);
            QiYuTanBaoBoxMod mod = winData.giftBoxs[i - 1].GetComponent<QiYuTanBaoBoxMod>();
            mod.id = dataList[i].id;
            mod.keyNum = dataList[i].keyNum;
            mod.useKeyNum = dataList[i].count;
            //设置小红点
            if (mod.keyNum >= mod.useKeyNum && dataList[i].isOpen == 1)
            {
                mainWindow.winData.tanBao_BoxRedTips[i - 1].SetActive(true);
            }
            else
            {
                mainWindow.winData.tanBao_BoxRedTips[i - 1].SetActive(false);
            }
            //宝箱的颜色
            for (int j = 0; j < mod.boxType.Length; j++)
            {
                mod.boxType[j].SetActive(false);
            }
            // color selects which box art is shown and must be a valid index into boxType.
            mod.boxType[dataList[i].color].SetActive(true);
            //钥匙的类型
            if (dataList[i].color != 2)
            {
                mod.keyType[0].SetActive(true);
                mod.keyType[1].SetActive(false);
            }
            else
            {
                mod.keyType[0].SetActive(false);
                mod.keyType[1].SetActive(true);
            }

            // Shows held/needed keys, red when short and white otherwise; e.g. 2/3 is red and 3/3
            // is white.
            string colornumber = dataList[i].keyNum < dataList[i].count == true ? "[ff0000]" : "[ffffff]";
            mod.num.text = string.Format("{0}{1}/{2}", colornumber, dataList[i].keyNum.ToString(), dataList[i].count);
            // isOpen 0 marks the box as spent. OnClick reads isOver.activeSelf to refuse a second
            // opening.
            mod.isOver.SetActive(dataList[i].isOpen == 0 ? true : false);
        }
    }
    /// <summary>
    /// 69132返回
    /// </summary>
    public void TBSetData_69132(List<QiYuData> dataList)
    {
        // The lock is released before the success check, so a failed open still lets the player
        // click boxes again.
        isClick = true;
        if (dataList[0].isSucc == 0)
            return;
        //销毁上次的
        for (int j = winData.giftTranPrent.transform.childCount - 1; j >= 0; j--)
        {
            UnityEngine.Object.Destroy(winData.giftTranPrent.transform.GetChild(j).gameObject);
        }
        //设置面板
        winData.getGiftPanel.SetActive(true);
        // count includes the header entry, so count-2 is the table row. For example, 3 entries
        // mean 2 items, which use row 1 and are placed at x 130 and 331.
        for (int i = 1, count = dataList.Count; i < count; i++)
        {
            QiYuData tempData = dataList[i];
            GameObject obj = (GameObject)GameObject.Instantiate(winData.giftModel.gameObject);
            obj.transform.parent = winData.giftTranPrent.transform;
            obj.transform.localRotation = winData.giftTranPrent.transform.localRotation;
            obj.transform.localScale = winData.giftTranPrent.transform.localScale;
            itemSprite item = obj.GetComponent<itemSprite>();

            ItemInfo info = new ItemInfo(tempData.id);
            info.ItemNum = tempData.count;
            item.SetItemInfo(info, true, false, false);

            // Every reward item sits at y -36; only x depends on the item count.
            obj.transform.localPosition = new Vector3(itemFlyTargetX[count - 2, i - 1], -36, obj.transform.localPosition.z);
        }
        // Asks for the box list again so the opened box shows as spent.
        QiYuWindowManager.GetInstance().send69129();
    }
    /// <summary>
    /// 69134返回
    /// </summary>
    public void TBSetData_69134(List<QiYuData> dataList)
    {
        // A fresh list stops ids ticked on an earlier visit from blocking new ticks.
        tempSelect = new List<int>();
        winData.mainPanel.SetActive(false);
        winData.getGiftPanel.SetActive(false);
        winData.giveMeKeyPanel.SetActive(false);
        winData.sendKeyPanel.SetActive(true);
        DiKuangWindowManager.GetInstance().ChangeBtn(true, GoBack);
        this.tempMoney = dataList[0].morey;
        winData.sendJiaGe.text = dataList[0].morey.ToString();
        winData.sendNum.text = StringUtil.GetText("今日赠送次数：{0}/{1}", dataList[0].count, dataList[0].countMax);
        winData.haoYouTable.DestroyChildren();
        string[] iconSpName = { "n-四职业小图腾-斗士-常态", "n-四职业小图腾-游侠-常态", "n-四职业小图腾-猎杀者-常态", "n-四职业小图腾-元素师-常态" };
        // Friend rows occupy entries 1..maxNumF. Family rows follow; e.g. with maxNumF 2 and
        // maxNum 3, friends are entries 1–2 and family are 3–5.
        for (int i = 1; i <= dataList[0].maxNumF; i++)
        {//好友
            GameObject obj = winData.haoYouTable.AddItemToTable("0");
            QiYuTanBaoListMod mod = obj.GetComponent<QiYuTanBaoListMod>();
            mod.nameLabel.text = dataList[i].name;
            // zhiYe runs from 1 to 4 and picks one of the four class icons.
            mod.zhiYeIco.spriteName = iconSpName[dataList[i].zhiYe - 1];
            mod.toggle.value = false;
            mod.id = dataList[i].id;
            //是否已赠送过
            mod.jinKey.SetActive(dataList[i].isSucc == 1 ? true : false);
            UIEventListener.Get(mod.toggle.gameObject).onClick = OnSelectSendPlayer;
        }
        winData.haoYouTable.Reposition();
        winData.haoYouScroll.value = 0;
        winData.noFriend.SetActive(winData.haoYouTable.children.Count == 0 ? true : false);
        //家族成员
        winData.jiaZuoTable.DestroyChildren();
        // start and maxnum bound the family rows that come right after the friend rows.
        int start = dataList[0].maxNumF + 1;
        int maxnum = dataList[0].maxNumF + 1 + dataList[0].maxNum;

        for (int i = start; i < maxnum; i++)
        {//家族
            GameObject obj = winData.jiaZuoTable.AddItemToTable("0");
            QiYuTanBaoListMod mod = obj.GetComponent<QiYuTanBaoListMod>();
            mod.nameLabel.text = dataList[i].name;
            mod.zhiYeIco.spriteName = iconSpName[dataList[i].zhiYe - 1];
            mod.toggle.value = false;
            mod.id = dataList[i].id;
            // 是否已赠送过 
            mod.jinKey.SetActive(dataList[i].isSucc == 1 ? true : false);
            UIEventListener.Get(mod.toggle.gameObject).onClick = OnSelectSendPlayer;
        }
        winData.jiaZuoTable.Reposition();
        winData.jiaZuScroll.value = 0;
        winData.noHome.SetActive(winData.jiaZuoTable.children.Count == 0 ? true : false);
    }
    /// <summary>
    /// 69136我的回赠返回
    /// </summary>
    public void TBSetData_69136(List<QiYuData> dataList)
    {
        winData.mainPanel.SetActive(false);
        winData.getGiftPanel.SetActive(false);
        winData.giveMeKeyPanel.SetActive(true);
        winData.sendKeyPanel.SetActive(false);
        DiKuangWindowManager.GetInstance().ChangeBtn(true, GoBack);
        // nowNum and maxNum come from the header and show today's received count against the daily
        // limit.
        winData.getKeyNum.text = StringUtil.GetText("今日已收：{0}/{1}", dataList[0].nowNum.ToString(), dataList[0].maxNum.ToString());
        string[] iconSpName = { "苍穹变手游-奇遇界面-银钥匙", "苍穹变手游-奇遇界面-金钥匙"};
        winData.huiZengLabel.DestroyChildren();
        for (int i = 1; i < dataList.Count; i++)
        {//回赠
            GameObject obj = winData.huiZengLabel.AddItemToTable("0");
            QiYuTanBaoListMod mod = obj.GetComponent<QiYuTanBaoListMod>();
            mod.nameLabel.text = dataList[i].name;
            mod.timeString.text = dataList[i].timeString;
            // color 0 or 1 selects the key icon for the row.
            mod.keyIco.spriteName = iconSpName[dataList[i].color];
            mod.id = dataList[i].id;
            // The row's back button goes to OnGoBack, which finds the row through the button's
            // parent.
            UIEventListener.Get(mod.backBtn).onClick = OnGoBack;
        }
        winData.huiZengLabel.Reposition();
        winData.huiZengScroller.value = 0;
    }
    //返回
    void GoBack()
    {
        winData.mainPanel.SetActive(true);
        winData.getGiftPanel.SetActive(false);
        winData.giveMeKeyPanel.SetActive(false);
        winData.sendKeyPanel.SetActive(false);

        DiKuangWindowManager.GetInstance().ChangeBtn(true, mainWindow.GoBack);
        QiYuWindowManager.GetInstance().send69129();
    }
    void OnGoBack(GameObject go)
    {
        // The button must be a direct child of the row object that carries QiYuTanBaoListMod.
        QiYuTanBaoListMod mod = go.transform.parent.GetComponent<QiYuTanBaoListMod>();
        QiYuWindowManager.GetInstance().send69139(mod.id);
    }
    //点击了赠送钥匙的对象
    void OnSelectSendPlayer(GameObject go)
    {
        for (int i = 0; i < winData.haoYouTable.children.Count; i++)
        {
            QiYuTanBaoListMod mod = winData.haoYouTable.children[i].GetComponent<QiYuTanBaoListMod>();
            if (mod.toggle.gameObject == go)
            {
                int index = tempSelect.IndexOf(mod.id);
                if (mod.toggle.value)
                {
                    if (index >= 0)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("该人物已选择"));
                        mod.toggle.value = false;
                    }
                    else
                    {
                        tempSelect.Add(mod.id);
                    }
                }
                else
                {
                    if (index >= 0)
                    {
                        tempSelect.RemoveAt(index);
                    }
                }
            }
        }
        for (int i = 0; i < winData.jiaZuoTable.children.Count; i++)
        {
            QiYuTanBaoListMod mod = winData.jiaZuoTable.children[i].GetComponent<QiYuTanBaoListMod>();
            if (mod.toggle.gameObject == go)
            {
                int index = tempSelect.IndexOf(mod.id);
                if (mod.toggle.value)
                {
                    if (index >= 0)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("该人物已选择"));
                        mod.toggle.value = false;
                    }
                    else
                    {
                        tempSelect.Add(mod.id);
                    }
                }
                else
                {
                    if (index >= 0)
                    {
                        tempSelect.RemoveAt(index);
                    }
                }
            }
        }
    }
    #region 事件监听
    /// <summary>
    /// 增加事件监听器
    /// </summary>
    private void InitListener()
    {
        // Fixed buttons all share OnClick, which tells them apart by comparing the clicked object.
        UIEventListener.Get(winData.goBackKeyBtn).onClick = this.OnClick;//我要收钥匙按钮
        UIEventListener.Get(winData.sendKeyBtn).onClick = this.OnClick;//赠送钥匙按钮
        UIEventListener.Get(winData.closeGiftPanelBtn).onClick = this.OnClick;//关闭获得奖励面板按钮
        UIEventListener.Get(winData.sendBtn).onClick = this.OnClick;
        UIEventListener.Get(winData.freeSendBtn).onClick = this.OnClick;
        for (int i = 0; i < winData.giftBoxs.Length; i++)
        {
            UIEventListener.Get(winData.giftBoxs[i]).onClick = this.OnClick;
        }
        for (int i = 0; i < winData.SmCloseBtn.Length; i++)
        {
            UIEventListener.Get(winData.SmCloseBtn[i]).onClick = this.OnClick;
        }
        //说明
        UIEventListener.Get(winData.SmBtn).onClick = this.OnClick;
        UIEventListener.Get(winData.TBYaping).onClick = this.OnClick;
    }
    /// <summary>
    /// OnClick
    /// </summary>
    /// <param name="go">点击的对象</param>
    private void OnClick(GameObject go)
    {
        // Clicks that arrive before winData is set are ignored.
        if (winData == null)
        {
            return;
        }
        //我要收钥匙
        if (go == winData.goBackKeyBtn)
        {

            QiYuWindowManager.GetInstance().send69135();
        }
        //赠送钥匙
        else if (go == winData.sendKeyBtn)
        {
            QiYuWindowManager.GetInstance().send69133();
        }
        //关闭获得奖励面板按钮
        else if (go == winData.closeGiftPanelBtn || go == winData.TBYaping)
        {
            winData.getGiftPanel.SetActive(false);
        }
        else if (go == winData.sendBtn || go == winData.freeSendBtn)
        {//赠送/免费赠送
            // The recipient list is read from the toggle states in both tables, not from
            // tempSelect.
            List<int> sendList = new List<int>();
            for (int i = 0; i < winData.haoYouTable.children.Count; i++)
            {
                QiYuTanBaoListMod mod = winData.haoYouTable.children[i].GetComponent<QiYuTanBaoListMod>();
                if (mod.toggle.value)
                {
                    sendList.Add(mod.id);
                }
            }
            for (int i = 0; i < winData.jiaZuoTable.children.Count; i++)
            {
                QiYuTanBaoListMod mod = winData.jiaZuoTable.children[i].GetComponent<QiYuTanBaoListMod>();
                if (mod.toggle.value)
                {
                    sendList.Add(mod.id);
                }
            }
            if (sendList.Count == 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择赠送对象"));
            }
            else
            {
                // sendBtn is the paid send (state 1) and goes through a confirmation; freeSendBtn
                // sends state 0 at once.
                int state = go == winData.sendBtn ? 1 : 0;
                if (state == 1)
                {
                    // sendList is passed as the confirmation's data object and comes back to
                    // OnClickPanelEvent.
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("赠送钥匙"), StringUtil.GetText("是否花费") + tempMoney * sendList.Count + StringUtil.GetText("晶钻，赠送") + sendList.Count + StringUtil.GetText("把金钥匙"), -1, false, false, null, OnClickPanelEvent, null, sendList, false);
                }
                else
                {
                    QiYuWindowManager.GetInstance().send69137(sendList, state);
                }
            }
        }
        //说明
        else if (winData.SmBtn == go)
        {
            winData.Sm.SetActive(true);
        }
        else if (winData.SmCloseBtn.IndexOf(go) >= 0)
        {
            winData.Sm.SetActive(false);
        }
        //宝箱
        else if (isClick && winData.giftBoxs.IndexOf(go) >= 0)
        {
            int index = winData.giftBoxs.IndexOf(go);
            QiYuTanBaoBoxMod mod = winData.giftBoxs[index].GetComponent<QiYuTanBaoBoxMod>();
            if (!mod.isOver.activeSelf)
            {
                if (mod.keyNum < mod.useKeyNum)
                {
                    // Only a box showing boxType[2] offers opening for crystals, and only when the
                    // VIP level check passes; any other box without enough keys just shows a
                    // message.
                    if(PlayerGameInfo.GetInst().VipInfo.vipLevel >=0 && mod.boxType[2].activeSelf)
                    {
                        //钥匙不足时弹出二次确认面板
                        ConfirmWindowManager.GetInstance.Show("", StringUtil.GetText("钥匙不足{0}把，是否花费{1}晶钻开启宝箱？", mod.useKeyNum, tempOpenBoxMoney), OnClaimMultiplesReward, null, mod.id, false);
                    }
                    else
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("钥匙不足{0}把", mod.useKeyNum));
                        return;
                    }
                }
                else
                {
                    // The lock is set before sending so that a fast second click cannot send a
                    // second request.
                    isClick = false;
                    QiYuWindowManager.GetInstance().send69131(mod.id);//宝箱

                }
            }
            else
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("该宝箱已开启"));
            }
        }
    }
    /// <summary>
    /// 弹出面板的回调事件
    /// </summary>
    void OnClickPanelEvent(bool state, object data)
    {
        // Only a confirmed paid send goes out; cancelling sends nothing.
        if (state)
        {
            List<int> tempList = data as List<int>;
            QiYuWindowManager.GetInstance().send69137(tempList, 1);
        }
    }
    /// <summary>
    /// data is the box id passed through the confirmation. The lock is set only when the player
    /// confirms, so cancelling leaves boxes clickable.
    /// </summary>
    void OnClaimMultiplesReward(bool state, object data)
    {
        if(state)
        {
            isClick = false;
            QiYuWindowManager.GetInstance().send69131((int)data);//宝箱
        }
    }
    #endregion

    /// <summary>
    /// The body is empty, so calls do nothing.
    /// </summary>
    public void FixedUpdateMethod()
    {

    }
}
