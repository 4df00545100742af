/*
 * Runs the lamp-wish panel as one round-based state machine. SDShowPanel_69124 shows server counts
 * and prices. The play button (send69125(0)) or the ten-times button (send69125(1)) requests a
 * round. SDSetData_69126 or SDSetData_69163 receives the reply, starts an animated counter and
 * sets mixStatus to 2. FixedUpdateMethod must be called every fixed step: it runs the free-attempt
 * countdown, turns pointer movement while pressed into a single send69127 request, and plays the
 * scale animations of states 3 to 6 before playEnd returns to idle. Close releases loaded effect
 * instances and stops the looping sound.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// 神灯祈愿
/// </summary>
public class QiYuShenDeng
{
    /// <summary>
    /// Holds every UI reference used here; most handlers return early when it is null.
    /// </summary>
    private QiYuWindowData winData;
    private QiYuWindow mainWindow;
    /// <summary>
    /// 引用
    /// </summary>
    List<GameObject> modelList = new List<GameObject>();
    /// <summary>
    /// Parallel to modelList: entry i is the asset path that instance i was loaded from, because
    /// LoadEffResObjOk appends to both lists together.
    /// </summary>
    List<string> modelFile = new List<string>();
    /// <summary>
    ///神灯祈愿 当前基础数据
    /// </summary>
    private QiYuData tempPlayData = null;
    bool isPressd = false;
    /// <summary>
    /// Absolute Time.time second at which a free attempt becomes available; a positive value means
    /// the countdown is running, and 0 means the attempt is free.
    /// </summary>
    long lastTime = 0;
    /// <summary>
    /// Time.time of the last countdown label refresh, so the label is rewritten at most once per
    /// second.
    /// </summary>
    float downTime = 0;
    /// <summary>
    /// Last sampled pointer position; a change between fixed steps while pressed counts as a rub.
    /// </summary>
    Vector3 inputStartPoint;
    /// <summary>
    /// False once today's attempts are used up; with mixStatus 0 this makes OnPlay show a message
    /// instead of starting.
    /// </summary>
    bool isPlay = false;
    /// <summary>
    /// Ensures send69127 is sent at most once per round, until playEnd clears it.
    /// </summary>
    bool isSendAdd = false;
    /// <summary>
    /// Round state: 0 idle, 1 pressed and requested, 2 counter running, 3 and 4 result number grows
    /// and shrinks, 5 and 6 multiplier grows and shrinks, then back to 0.
    /// </summary>
    int mixStatus = 0;
    /// <summary>
    /// Number of fixed steps with pointer movement before the extra request; compared against
    /// touchCount.
    /// </summary>
    int touchTime = 0;
    /// <summary>
    /// Gates new requests: cleared when a request is sent, set again by the delayed callback or by
    /// a failed reply.
    /// </summary>
    bool readyBegin = true;
    /// <summary>
    /// Name of the looping sound while it plays, so Close or UIMixPlayEnd stop it only once.
    /// </summary>
    string MixZhuanFileName = null;

    #region 公共方法
    public QiYuShenDeng(QiYuWindowData data, QiYuWindow win)
    {
        mainWindow = win;
        winData = data;
        InitListener();
        winData.SDaddNum.SetZhanLi("0");
        winData.SDplayBtn.SetActive(false);
        // Registers GoBack with the frame window's back button.
        DiKuangWindowManager.GetInstance().ChangeBtn(true, mainWindow.GoBack);
        winData.lotteryEffparObj.gameObject.SetActive(false);
        winData.moCaEffParObj.gameObject.SetActive(false);
        winData.explodeEffParObj.gameObject.SetActive(false);
        winData.SDaddNum.gameObject.SetActive(false);
        winData.SDts.SetActive(true);
        winData.DSbjNum.transform.parent.gameObject.SetActive(false);
    }
    public void Close()
    {
        if (modelList != null)
        {
            for (int i = 0; i < modelList.Count; i++)
            {
                if (modelList[i] != null)
                {
                    Object.DestroyObject(modelList[i]);
                    // Indexes modelFile with the same i, relying on both lists growing together.
                    if (modelFile[i] != null)
                    {
                        ResourceLoad.UnLoadAssetBundle(modelFile[i], LoadEffResObjOk, true);
                    }
                }
            }
        }

        // Restores the scale the pop animation may have left and stops the counter.
        if (winData != null && winData.SDaddNum && winData.SDaddNum.transform)
        {
            winData.SDaddNum.transform.localScale = new Vector3(1f, 1f, 1f);
            winData.SDaddNum.CloseMixStrByTime();
        }
        if (MixZhuanFileName != null && ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.PawnModule != null)
        {
            ActorsManager.Instance.SelfPawn.PawnModule.VStopSound(MixZhuanFileName, true);
            MixZhuanFileName = null;
        }
        if (winData != null && winData.SDSm)
        {
            winData.SDSm.SetActive(false);
        }
    }
    #endregion
    #region 界面逻辑

    /// <summary>
    /// The play button uses onPress, so both press and release reach OnPlay; the other buttons use
    /// onClick.
    /// </summary>
    void InitListener()
    {
        UIEventListener.Get(winData.SDplayBtn).onPress = OnPlay;
        UIEventListener.Get(winData.SDSmBtn).onClick = OnClick;
        UIEventListener.Get(winData.tenTimesKnownBtn).onClick = OnClickKnownBtn;
        UIEventListener.Get(winData.tenTimesBtn).onClick = OnClickTenTimesBtn;
        for (int i = 0; i < winData.SDCloseSmBtn.Length; i++)
        {
            UIEventListener.Get(winData.SDCloseSmBtn[i]).onClick = OnClick;
        }
    }

    /// <summary>
    /// 显示神灯数据
    /// </summary>
    public void SDShowPanel_69124(List<QiYuData> dataList)
    {
        // Only the first entry of dataList is read, so the list must hold at least one item.
        if (winData == null)
        {
            return;
        }
        if (!winData.SDplayBtn.activeSelf)
        {
            winData.SDplayBtn.SetActive(true);
        }
        // Totals add two count pairs, e.g. nowNum 2 and nowNumF 1 against maxNum 5 and maxNumF 1
        // display 3/6.
        int nowNum = dataList[0].nowNum + dataList[0].nowNumF;
        int totalNum = dataList[0].maxNum + dataList[0].maxNumF;
        //显示
        winData.SDdayNum.text = StringUtil.GetText("今日招财：{0}/{1}", nowNum, totalNum);
        winData.SDhasJingZuan.text = dataList[0].oneMorey.ToString();
        // Three cases: all attempts used, no free attempts left, or a free attempt pending behind
        // a countdown.
        if (nowNum == totalNum)
        {
            winData.SDtime.text = StringUtil.GetText("今日次数用尽，提升VIP等级可继续点金");
            isPlay = false;
        }
        else if (dataList[0].nowNumF == dataList[0].maxNumF)
        {
            winData.SDtime.text = StringUtil.GetText("今日已无免费次数");
            isPlay = true;
        }
        else
        {
            // Converts the millisecond wait to seconds and adds the current Time.time, e.g. time
            // 60000 at Time.time 100 gives a deadline of 160.
            lastTime = dataList[0].time / 1000 + (int)Time.time;
            if (lastTime <= 0)
            {
                winData.SDtime.text = StringUtil.GetText("免费");
            }
            isPlay = true;
        }

        if (!winData.tenTimesBtnParObj.activeSelf)
        {
            winData.tenTimesBtnParObj.SetActive(true);
        }
        // Stores the ten-times cost in the button's name so OnClickTenTimesBtn can test it against
        // "-1".
        winData.tenTimesBtn.name = dataList[0].tenTimesConsume.ToString();
        if (dataList[0].tenTimesConsume != -1)
        {
            winData.tenTimesConsumeLbl.text = dataList[0].tenTimesConsume.ToString();
        }
        else
        {
            // A cost of -1 still shows 200 on the label, while the click handler refuses the
            // request.
            winData.tenTimesConsumeLbl.text = "200";
        }
    }

    public void SDSetData_69126(List<QiYuData> dataList)
    {
        if (winData == null)
        {
            return;
        }
        // isSucc 0 means the round failed: state is reset and a new request is allowed at once.
        if (dataList[0].isSucc == 0)
        {
            playEnd();
            readyBegin = true;
            return;
        }
        winData.SDaddNum.CloseMixStrByTime();
        // State 2 enables rub detection and the 2-second window in FixedUpdateMethod.
        mixStatus = 2;

        winData.DSbjNum.transform.parent.gameObject.SetActive(false);
        winData.SDaddNum.gameObject.SetActive(true);
        winData.lotteryEffparObj.gameObject.SetActive(true);

        winData.SDts.SetActive(false);

        tempPlayData = dataList[0];
        // showTime is in milliseconds; the counter runs for showTime/1000 and then calls
        // UIMixPlayEnd, which moves to state 3.
        winData.SDaddNum.SetMixStrByTime(tempPlayData.copper, tempPlayData.showTime / 1000, UIMixPlayEnd);
        // New requests reopen one unit after the counter ends, e.g. showTime 3000 gives a counter
        // of 3 and a reopen at 4.
        ZLib.Tick.AddDelayCallback(() =>
        {
            readyBegin = true;
        }, tempPlayData.showTime / 1000 + 1);

        Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(1560);
        if (soundInfo != null && ActorsManager.Instance.SelfPawn != null)
        {
            // The name is kept so the loop can be stopped later.
            MixZhuanFileName = soundInfo.filename;
            ActorsManager.Instance.SelfPawn.PawnModule.VPlaySound(soundInfo.filename, true, -1);
        }
    }
    /// <summary>
    /// 10连抽
    /// </summary>
    /// <param name="dataList"></param>
    public void SDSetData_69163(List<QiYuData> dataList)
    {
        if (winData == null)
        {
            return;
        }
        // Only the first entry is read; tenResultsNum needs at least as many labels as there are
        // results.
        QiYuData data=dataList[0];
        tempPlayData = data;
        int sum = 0;
        // The counter shows the sum, e.g. ten results of 100 each animate to 1000.
        for(int i=0;i<data.tenTimesResult.Count;i++)
        {
            sum += data.tenTimesResult[i].result;
        }
        for (int i = 0; i < data.tenTimesResult.Count; i++)
        {
            if (data.tenTimesResult[i].isBaoji)
            {
                // Critical results get a colored label with a suffix; the others show the plain
                // number.
                winData.tenResultsNum[i].text = StringUtil.GetText("[ffdc73]{0}  暴击", data.tenTimesResult[i].result);
            }
            else
            {
                winData.tenResultsNum[i].text = data.tenTimesResult[i].result.ToString();
            }
        }
        
        winData.SDaddNum.CloseMixStrByTime();
        mixStatus = 2;

        winData.DSbjNum.transform.parent.gameObject.SetActive(false);
        winData.SDaddNum.gameObject.SetActive(true);
        winData.lotteryEffparObj.gameObject.SetActive(true);

        winData.SDts.SetActive(false);
        // Overwrites copper with the sum so the shared counter path uses the total.
        tempPlayData.copper = sum;
        // The result panel slides in one unit before the counter ends, e.g. showTime 5000 slides
        // at 4, ends at 5, reopens at 6; integer division makes 1500 slide at 0.
        ZLib.Tick.AddDelayCallback(() =>
        {
            if(winData!=null)
               winData.tenTimesMovePanel.GetComponent<TweenPosition>().PlayForward();
        }, tempPlayData.showTime / 1000 - 1);
        ZLib.Tick.AddDelayCallback(() =>
        {
            readyBegin = true;
        }, tempPlayData.showTime / 1000 + 1);
        winData.SDaddNum.SetMixStrByTime(sum, data.showTime / 1000, UIMixPlayEnd);
        Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(1560);
        if (soundInfo != null && ActorsManager.Instance.SelfPawn != null)
        {
            MixZhuanFileName = soundInfo.filename;
            ActorsManager.Instance.SelfPawn.PawnModule.VPlaySound(soundInfo.filename, true, -1);
        }
    }
    void OnClickKnownBtn(GameObject obj)
    {
        if (winData != null)
        {
            // Slides the ten-results panel back out.
            winData.tenTimesMovePanel.GetComponent<TweenPosition>().PlayReverse();
        }
    }
    /// <summary>
    /// 10连抽
    /// </summary>
    /// <param name="obj"></param>
    void OnClickTenTimesBtn(GameObject obj)
    {
        // "-1" is the cost stored in the button name by SDShowPanel_69124.
        if (winData != null && winData.tenTimesBtn.name == "-1")
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("剩余次数不足，请提升vip等级"), false);
            return;
        }
        if (readyBegin)
        {
            // Resets the panel position before requesting, so the next slide starts from its
            // beginning.
            if (winData != null)
                winData.tenTimesMovePanel.GetComponent<TweenPosition>().ResetToBeginning();
            QiYuWindowManager.GetInstance().send69125(1);
            readyBegin = false;
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("本次招财还未结束"), false);
        }
    }
    /// <summary>
    /// 点击显示说明按钮，或关闭操作
    /// </summary>
    /// <param name="go"></param>
    void OnClick(GameObject go)
    {
        if (winData == null)
        {
            return;
        }
        if (go == winData.SDSmBtn)
        {
            winData.SDSm.SetActive(true);
        }
        else if (System.Array.IndexOf(winData.SDCloseSmBtn, go) >= 0)
        {
            winData.SDSm.SetActive(false);
        }
    }
    void OnPlay(GameObject go, bool isPressed)
    {
        // Blocks only from idle; during a running round, presses still update isPressd.
        if (mixStatus == 0 && !isPlay)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("今日次数用尽，提升VIP等级可继续点金"), false);
            return;
        }

        // Read by FixedUpdateMethod to detect rubbing while held.
        isPressd = isPressed;
        if (isPressed && mixStatus == 0)
        {
            // While the countdown runs the attempt costs the price shown in SDhasJingZuan, parsed
            // from that label's text.
            if (PlayerGameInfo.GetInst().CurrencyInfo != null &&
                lastTime > 0 && PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond() < int.Parse(winData.SDhasJingZuan.text))
            {
                // The confirm dialog calls GotoVipWindow with the user's choice.
                ConfirmWindowManager.GetInstance.JingZuanBuzu(GotoVipWindow);
            }
            else
            {
                // The request is sent only when readyBegin allows, but the state still moves to 1
                // and the start point is recorded.
                if (readyBegin)
                {
                    if (winData != null)
                        winData.tenTimesMovePanel.GetComponent<TweenPosition>().ResetToBeginning();
                    QiYuWindowManager.GetInstance().send69125(0);
                    readyBegin = false;
                }
                inputStartPoint = Input.mousePosition;
                mixStatus = 1;
            }
        }
        else if (!isPressed && winData != null && winData.moCaEffParObj != null && winData.moCaEffParObj.activeSelf)
        {
            winData.moCaEffParObj.gameObject.SetActive(false);
        }
    }

    //跳转VIP界面
    void GotoVipWindow(bool state, object data)
    {
        // Acts only when the dialog was confirmed: this window closes and the diamond purchase
        // page opens.
        if (state)
        {
            QiYuWindowManager.GetInstance().Close();
            VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
        }
    }
    /// <summary>
    /// 结束播放
    /// </summary>
    void playEnd()
    {
        // Clearing touchDownTime to 0 makes the next state-2 entry start a new 2-second window.
        touchTime = 0;
        tempPlayData = null;
        touchDownTime = 0;
        mixStatus = 0;
        isSendAdd = false;
        if (winData == null || winData.explodeEffParObj == null)
        {
            return;
        }
        winData.explodeEffParObj.gameObject.SetActive(false);
    }

    void UIMixPlayEnd()
    {
        if (!winData)
        {
            return;
        }
        // State 3 starts the pop animation in FixedUpdateMethod.
        mixStatus = 3;
        winData.lotteryEffparObj.gameObject.SetActive(false);
        winData.moCaEffParObj.gameObject.SetActive(false);

        // Plays the finishing sound through the main window source.
        SoundManager.Play(1561, WindowSoundSource.MainWindow, true);

        if (MixZhuanFileName != null && ActorsManager.Instance.SelfPawn != null)
        {
            ActorsManager.Instance.SelfPawn.PawnModule.VStopSound(MixZhuanFileName, true);
            MixZhuanFileName = null;
        }
    }

    /// <summary>
    /// 添加特效
    /// </summary>
    /// <param name="effID"></param>
    void AddEff(int effID, Transform parent)
    {

        Table_ModelInfo table = TableManager.GetModelInfo(effID);
        if (table != null)
        {
            // Reuses an instance already loaded from the same file instead of loading it again.
            int index = modelFile.IndexOf(table.strFileName);
            if (index >= 0)
            {
                if (modelList[index] != null)
                {
                    modelList[index].SetActive(true);
                }
            }
            else
            {
                // Loads asynchronously; the parent travels as the parameter to LoadEffResObjOk.
                ResourceLoad.Load(table.strFileName, LoadEffResObjOk, null, parent, ResourceLoad.LoadResEnum.ASSETBUNDLE);
            }
        }
    }
    void LoadEffResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes = true)
    {
        if (obj == null)
        {
            return;
        }
        // The parameter must be the Transform passed by AddEff.
        Transform parent = (Transform)parameter;
        // 实例化
        GameObject tempObj = UnityEngine.Object.Instantiate(obj) as GameObject;
        TTools.SetLayerModel(tempObj.transform, 19);
        tempObj.transform.parent = parent;
        tempObj.transform.localPosition = new Vector3(0f, 0f, -300f);
        tempObj.transform.localScale = new Vector3(320f, 320f, 320f);
        tempObj.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Both lists are appended together so their indices stay aligned for AddEff and Close.
        modelList.Add(tempObj);
        modelFile.Add(path);
        tempObj.SetActive(true);
    }
    /// <summary>
    /// 触摸开始后2秒种内只能有一次触摸
    /// </summary>
    float touchDownTime = 0;
    /// <summary>
    /// Fixed steps counted during the first 2 seconds of state 2; the rub must outlast this count.
    /// </summary>
    float touchCount=0;
    /// <summary>
    /// 刷新函数
    /// </summary>
    public void FixedUpdateMethod()
    {

        if (mixStatus == 2)
        {
            // 0 means the window has not started, so the current time becomes its start.
            if (touchDownTime == 0)
            {
                touchDownTime = Time.time;
                touchCount = 0;
            }
            // After 2 seconds -1 marks the window as closed, which stops touchCount from growing.
            if (touchDownTime >= 0 && Time.time > touchDownTime + 2 && mixStatus == 2)
            {
                touchDownTime = -1;
            }
            if (touchDownTime > 0)
            {
                // At 50 calls per second, this would count up to about 100 during the window.
                touchCount++;
            }
        }

        if (lastTime > 0 && Time.time > downTime + 1 && isPlay)
        {
            downTime = Time.time;
            // Remaining seconds, e.g. a deadline of 160 at Time.time 130 shows 30.
            long nameTime = lastTime - (int)Time.time;

            winData.SDtime.text = StringUtil.GetText("{0}后免费", TTools.GetHMS(nameTime, 1));
            if (nameTime <= 0)
            {
                // When the countdown ends, the attempt becomes free and the shown price drops to
                // 0.
                lastTime = 0;
                winData.SDtime.text = StringUtil.GetText("免费");
                winData.SDhasJingZuan.text = "0";
                isPlay = true;
            }
        }
        if (isPressd && mixStatus == 2 && tempPlayData != null)
        {
            Vector3 pos = Input.mousePosition;
            if (inputStartPoint.x != pos.x || inputStartPoint.y != pos.y)
            {
                inputStartPoint = pos;
                winData.moCaEffParObj.gameObject.SetActive(true);
                // The extra request fires on the first moving step after touchTime exceeds
                // touchCount, e.g. the 101st moving step against a count of 100; it animates
                // addCopper over 1.
                if (!isSendAdd && touchTime > touchCount)
                {
                    QiYuWindowManager.GetInstance().send69127();
                    winData.SDaddNum.SetMixStrByTime(tempPlayData.addCopper, 1, UIMixPlayEnd);
                    isSendAdd = true;
                }
                else if (!isSendAdd)
                {
                    touchTime++;
                }
            }
        }

        if (mixStatus == 3)
        {
            if (!winData.explodeEffParObj.gameObject.activeSelf)
            {
                winData.explodeEffParObj.gameObject.SetActive(true);
                // The multiplier label appears only for cbNum above 1.
                if (tempPlayData.cbNum > 1)
                {
                    winData.DSbjNum.transform.parent.gameObject.SetActive(true);
                    winData.DSbjNum.SetZhanLi(tempPlayData.cbNum.ToString());
                }
            }
            // Grows x and y by 0.1 per call, so scale goes from 1 to 3 in about 20 calls.
            winData.SDaddNum.transform.localScale = new Vector3(winData.SDaddNum.transform.localScale.x + 0.1f, winData.SDaddNum.transform.localScale.y + 0.1f, winData.SDaddNum.transform.localScale.z);
            if (winData.SDaddNum.transform.localScale.x >= 3f)
            {
                mixStatus = 4;
            }
        }
        else if (mixStatus == 4)
        {
            // Shrinks by 0.2 per call, about 10 calls back to 1, then the scale is snapped to
            // exactly 1.
            winData.SDaddNum.transform.localScale = new Vector3(winData.SDaddNum.transform.localScale.x - 0.2f, winData.SDaddNum.transform.localScale.y - 0.2f, winData.SDaddNum.transform.localScale.z);
            if (winData.SDaddNum.transform.localScale.x <= 1f)
            {
                mixStatus = 5;
                winData.SDaddNum.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else if (mixStatus == 5)
        {
            // The multiplier's parent grows even when it was left hidden for cbNum of 1 or less.
            winData.DSbjNum.transform.parent.localScale = new Vector3(winData.DSbjNum.transform.parent.localScale.x + 0.1f, winData.DSbjNum.transform.parent.localScale.y + 0.1f, winData.DSbjNum.transform.parent.localScale.z);
            if (winData.DSbjNum.transform.parent.localScale.x >= 3f)
            {
                mixStatus = 6;
            }
        }
        else if (mixStatus == 6)
        {
            winData.DSbjNum.transform.parent.localScale = new Vector3(winData.DSbjNum.transform.parent.localScale.x - 0.2f, winData.DSbjNum.transform.parent.localScale.y - 0.2f, winData.DSbjNum.transform.parent.localScale.z);
            // When the multiplier has shrunk back, it snaps to scale 1 and playEnd returns the
            // round to idle.
            if (winData.DSbjNum.transform.parent.localScale.x <= 1f)
            {
                winData.DSbjNum.transform.parent.localScale = new Vector3(1f, 1f, 1f);
                playEnd();
            }
        }

    }
    #endregion
}
