/*
 * Drives a two-ring wheel screen inside an instance. It shows the screen and its possible drops,
 * and sends a spin request when the start button is pressed. SetRandomDataFromServer then turns
 * the outer and inner rings to angles computed from the server's results. Each ring reports its
 * end through turnEndRing, and once both have, the result is announced and stored in the manager's
 * log list; after a delay, showLunpan swaps the wheel for the field view with kill counters. State
 * is shared through windowData, wheelInfo (set through the turnWheelInfo property and needed
 * before a spin finishes) and the lists and flags on TurnTableWindowManager.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;

/// <summary>
/// 转盘窗口.
/// </summary>
public class TurnTabelWindow : UIWindow
{
    /// <summary>
    /// Resource id of the ring effect. It is both the key in the manager's effIndex cache and the
    /// parameter passed to ResourceLoad, so OnLoadEffOver's switch matches on this same constant.
    /// </summary>
    private const int TurnTableEffectId = 23524;

    /// <summary>
    /// Set in Init and nulled in Clean. Delayed callbacks check it for null because they can fire
    /// after the window is cleaned.
    /// </summary>
    public TurnTableWindowData windowData;

    /// <summary>
    /// Final target angle for the outer ring, computed in SetRandomDataFromServer and consumed by
    /// startRoate.
    /// </summary>
    private float monsterAngle;
    /// <summary>
    /// Final target angle for the inner ring, mirrored so that a higher event index lands at a
    /// smaller angle.
    /// </summary>
    private float turntableEventAngle;
    private int roleId;
    private int maxTurntableCount = 0;
    /// <summary>
    /// Result of the current spin. turnEndRing, showLunPanInter(false, …) and the kill counters
    /// read it, and the false branch of showLunPanInter dereferences it without a null check.
    /// </summary>
    private TurnWheelInfo wheelInfo;
    /// <summary>
    /// Sector count of the outer ring. Zero means unset, and SetRandomDataFromServer replaces it
    /// with 16.
    /// </summary>
    private int maxNumCount = 0;
    /// <summary>
    /// Sector count of the inner ring. Zero means unset, and SetRandomDataFromServer replaces it
    /// with 10.
    /// </summary>
    private int maxEventCount = 0;
    /// <summary>
    /// Blocks repeat spin requests: turnWheel sets it, and only showLunPanInter clears it.
    /// </summary>
    private bool startBtnGray;
    public bool showStartBtn;
    /// <summary>
    /// Counts ring completions for the current spin. startRoate resets it to 0, and turnEndRing
    /// acts when it reaches 2, one completion per ring.
    /// </summary>
    private int count = -1;
    /// <summary>
    /// Open/closed state of the log panel, flipped on every click of the log button.
    /// </summary>
    private bool controlLogWindow = true;
    /// <summary>
    /// Gate for showLog. turnEndRing sets it after adding a new result, and showLog clears it after
    /// building the first (newest) entry, so later showLog calls rebuild nothing until the next
    /// spin ends.
    /// </summary>
    private bool isfirst = true;
    /// <summary>
    /// Spins left. showLunPanInter(true, …) loads it from the server value, and each startRoate
    /// decrements it and refreshes remainNum.
    /// </summary>
    public int surplusTurntableCount = -1;


    /// <summary>
    /// Log row of the newest spin, kept so updateMonsterNumInfo can rewrite its progress text once
    /// the kill target is met.
    /// </summary>
    private TipsInfo tipsInfodata;
   
    /// <summary>
    /// 初始化.
    /// </summary>
    /// <param name="data"></param>
    public override void Init(Window data)
    {
        // The cast requires the caller to pass a TurnTableWindowData; any other Window type throws
        // InvalidCastException.
        windowData = (TurnTableWindowData)data;

        base.Init();
        // Both rings get their own TurnSmoothDamp here, and startRoate later fetches them with
        // TurnSmoothDamp.Get, so Init must run before any spin.
        windowData.innerRingObject.AddComponent<TurnSmoothDamp>();
        windowData.outRingObject.AddComponent<TurnSmoothDamp>();

        //特效
        if (!TurnTableWindowManager.GetInst().effIndex.ContainsKey(TurnTableEffectId))
        {   
            Table_ModelInfo effData = TableManager.GetModelInfo(TurnTableEffectId);
            TurnTableWindowManager.GetInst().effIndex.Add(TurnTableEffectId, effData.strFileName);
            // Passes the effect id as the callback parameter, which OnLoadEffOver switches on.
            ResourceLoad.Load(effData.strFileName, OnLoadEffOver, null, TurnTableEffectId, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        }

    }
    
    /// <summary>
    /// Resets the screen to the field state: the wheel view, background and log are hidden, scene
    /// buff tips are shown, and all kill labels are blank.
    /// </summary>
    public void initInterFace(int lastTime)
    {
        windowData.bossNum.text = string.Empty;
        windowData.bossName.text = string.Empty;
        windowData.monsterName.text = string.Empty;
        windowData.monsterNum.text = string.Empty;
        windowData.backPic.SetActive(false);
        windowData.showHideInterface.SetActive(false);
        windowData.turnLogsObject.SetActive(false);
        windowData.sceneBuffTips.SetActive(true);
        windowData.timesNumObj.SetActive(false);

       
    }

    /// <summary>
    /// 播放伦盘时间限制倒数声音.
    /// </summary>
    /// <param name="soundID"></param>
    private void PlayCountSound(int soundID)
    {
        SoundManager.Play(soundID, WindowSoundSource.LunPan);
    }
    /// <summary>
    /// 显示可能掉落的道具.
    /// </summary>
    private void showLeaderDrop()
    {
        // Clears old cells first, so calling this again does not duplicate items. Instances not
        // matched below leave the table empty.
        windowData.leaderFallsTable.DestroyChildren();
        // The two instance ids in this condition share the same pair of drop items.
        if (PlayerGameInfo.GetInst().CurrInstaceId == (int)MrpgMapId.PAOHUO||PlayerGameInfo.GetInst().CurrInstaceId == (int)MrpgMapId.PAOHUO2)
        {
            // Each cell is created from the table's "0" template and filled with a one-count item,
            // with ModelID equal to the constructor id.
            GameObject taskClearItem = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite = taskClearItem.GetComponent<itemSprite>();
            ItemInfo Refreshitem = new ItemInfo(760000);
            Refreshitem.ModelID = 760000;
            Refreshitem.ItemNum = 1;
            clearItemSprite.SetItemInfo(Refreshitem, true);


            GameObject taskClearItem2 = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite2 = taskClearItem2.GetComponent<itemSprite>();
            ItemInfo LockMosteritem = new ItemInfo(760001);
            LockMosteritem.ModelID = 760001;
            LockMosteritem.ItemNum = 1;
            clearItemSprite2.SetItemInfo(LockMosteritem, true);
        
        }

        if (PlayerGameInfo.GetInst().CurrInstaceId == (int)MrpgMapId.REXUEJITANG)
        {
            GameObject taskClearItem = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite = taskClearItem.GetComponent<itemSprite>();
            ItemInfo Refreshitem = new ItemInfo(760002);
            Refreshitem.ModelID = 760002;
            Refreshitem.ItemNum = 1;
            clearItemSprite.SetItemInfo(Refreshitem, true);

            GameObject taskClearItem2 = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite2 = taskClearItem2.GetComponent<itemSprite>();
            ItemInfo LockMosteritem = new ItemInfo(760003);
            LockMosteritem.ModelID = 760003;
            LockMosteritem.ItemNum = 1;
            clearItemSprite2.SetItemInfo(LockMosteritem, true);

            GameObject taskClearItem3 = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite3 = taskClearItem3.GetComponent<itemSprite>();
            ItemInfo LockPassitem = new ItemInfo(760004);
            LockPassitem.ModelID = 760004;
            LockPassitem.ItemNum = 1;
            clearItemSprite3.SetItemInfo(LockPassitem, true);
        }

        if (PlayerGameInfo.GetInst().CurrInstaceId == (int)MrpgMapId.LINGLONG )
        {
            GameObject taskClearItem = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite = taskClearItem.GetComponent<itemSprite>();
            ItemInfo Refreshitem = new ItemInfo(760005);
            Refreshitem.ModelID = 760005;
            Refreshitem.ItemNum = 1;
            clearItemSprite.SetItemInfo(Refreshitem, true);

            GameObject taskClearItem2 = windowData.leaderFallsTable.AddItemToTable("0", -1);
            itemSprite clearItemSprite2 = taskClearItem2.GetComponent<itemSprite>();
            ItemInfo LockMosteritem = new ItemInfo(760006);
            LockMosteritem.ModelID = 760006;
            LockMosteritem.ItemNum = 1;
            clearItemSprite2.SetItemInfo(LockMosteritem, true);
           
        }


        // Lays out the cells once, after all branches have added theirs.
        windowData.leaderFallsTable.Reposition();
    }
    
    /// <summary>
    /// 按下开始按钮,转动转盘.
    /// </summary>
    /// <param name="go"></param>
    private void turnWheel(GameObject go)
    {
        // While the button is grey, clicks are ignored, so only one request is sent per showing of
        // the wheel.
        if (startBtnGray)
        {
            return;
        }
        startBtnGray = true;
        // Only sends the request. The rotation starts when SetRandomDataFromServer is called with
        // the results.
        TurnTableWindowManager.GetInst().sendMsgTurnWheel_24033();
        windowData.startTurnBtn.GetComponentInChildren<UISprite>().color = Color.grey;

    }
    /// <summary>
    /// 服务器传递数据设置转盘.
    /// </summary>
    /// <param name="monsterCount"></param>
    /// <param name="turntableEvent"></param>
    public void SetRandomDataFromServer(int monsterCount, int turntableEvent)
    {
        //随机值 值越大越快，大致转动中最快
        maxNumCount = maxNumCount == 0 ? 16 : maxNumCount;
        maxEventCount = maxEventCount == 0 ? 10 : maxEventCount;
        // 360 / maxNumCount is integer division, so with 16 sectors each step is 22. For example,
        // monsterCount 3 with no jitter gives 22 × 3.5 = 77 degrees.
        monsterAngle = 360 / maxNumCount * (monsterCount + 0.5f + UnityEngine.Random.Range(-0.15f, 0.15f));
        // The inner index is mirrored. With 10 sectors (step 36) and turntableEvent 2, the sector
        // is 10 − 3 = 7, so the angle is 36 × 7.5 = 270 degrees with no jitter.
        turntableEventAngle = 360 / maxEventCount * (maxEventCount - (turntableEvent + 1) + 0.5f + UnityEngine.Random.Range(-0.15f, 0.15f));

        startRoate();
    }
    /// <summary>
    /// 转盘转动.
    /// </summary>
    public void startRoate()
    {
        // If the wheel view is not showing, neither the spin nor the spin-count decrement happens.
        if (!windowData.showHideInterface.activeInHierarchy)
        {
            return;
        }
        windowData.startTurnBtn.GetComponentInChildren<UISprite>().color = Color.grey;
        surplusTurntableCount--;
        windowData.remainNum.SetCombatPowerStr(surplusTurntableCount);
        // The inner ring reports its progress to smallEffects and the outer ring to bigEffets.
        TurnSmoothDamp.Get(windowData.innerRingObject).bigEffect = smallEffects;
        TurnSmoothDamp.Get(windowData.outRingObject).bigEffect = bigEffets;
        // The rings turn in opposite directions (−1 inner, 1 outer) towards their computed angles.
        TurnSmoothDamp.Get(windowData.innerRingObject).TurntableRevolutions(windowData.innerRingObject, -1, turntableEventAngle);
        TurnSmoothDamp.Get(windowData.outRingObject).TurntableRevolutions(windowData.outRingObject, 1, monsterAngle);
        // Resets the completion counter so that turnEndRing counts the two ends of this spin only.
        count = 0;
        // Both rings share one end callback, and count tells the two calls apart.
        TurnSmoothDamp.Get(windowData.innerRingObject).endRing = turnEndRing;
        TurnSmoothDamp.Get(windowData.outRingObject).endRing = turnEndRing;
        SoundManager.Play(1562, WindowSoundSource.MainWindow);
        
    }

    /// <summary>
    /// 加载完成.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="obj"></param>
    /// <param name="parameter"></param>
    /// <param name="isPoolRes"></param>
	private void OnLoadEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
	{
        if (obj == null)
        {
            return;
        }

        // The parameter is the id passed to ResourceLoad.Load in Init.
        int effid = (int)parameter;
        GameObject go = null;

        switch (effid)
        {
            case TurnTableEffectId:
                // If the effect holder is gone, the loaded asset is dropped without being
                // instantiated.
                if (windowData.bigEff != null)
                {
                    // The holder stays hidden until bigEffets activates it during a spin.
                    windowData.bigEff.SetActive(false);
                    go = UnityEngine.Object.Instantiate(obj) as GameObject;
                    EngineExpand.SetParent(go, windowData.bigEff);
                    windowData.bigEffect = go;
                    go.transform.localPosition = Vector3.zero;
                    // Scales the instance up to the UI's size; the zero z keeps it flat.
                    go.transform.localScale = new Vector3(320, 320, 0);
                }
                break;		
		}
	}
    /// <summary>
    /// 根据方向找启动对应特效.
    /// </summary>
    /// <param name="num"></param>
    private void bigEffets(int num)
    {
        // Acts only while the rings are shown. The childCount check skips everything until
        // OnLoadEffOver has put the effect under bigEff.
        if (!windowData.innerRingObject.activeSelf) return;
        if (windowData.bigEff.transform.childCount > 0)
        {
            // The sign of num is ignored. Values 0 and 3 show children 1–3, value 1 shows all six,
            // value 4 hides all of them and the holder, and any other value changes nothing.
            switch (Mathf.Abs(num))
            {
                case 0:
                    windowData.bigEff.SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "1", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "2", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "3", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "4", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "5", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "6", true).SetActive(false);
                    break;
                case 1:
                    windowData.bigEff.SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "1", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "2", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "3", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "4", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "5", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "6", true).SetActive(true);
                    break;
                case 3:
                    windowData.bigEff.SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "1", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "2", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "3", true).SetActive(true);
                    EngineExpand.GetChildByName(windowData.bigEff, "4", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "5", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "6", true).SetActive(false);
                    break;
                case 4:
                    EngineExpand.GetChildByName(windowData.bigEff, "1", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "2", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "3", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "4", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "5", true).SetActive(false);
                    EngineExpand.GetChildByName(windowData.bigEff, "6", true).SetActive(false);
                    windowData.bigEff.SetActive(false);
                    break;

                default: break;
            }
        }
    }
    /// <summary>
    /// 根据方向找启动对应特效.
    /// </summary>
    /// <param name="num"></param>
    private void smallEffects(int num)
    {
        // Hooked to the inner ring's progress; beyond the visibility check it does nothing.
        if (!windowData.innerRingObject.activeSelf) return;
        
    }

    /// <summary>
    /// 结束转盘.
    /// </summary>
    private void turnEndRing()
    {
        // Runs once per ring. Only the second call, when both rings have stopped, does the work
        // below.
        count++;
        if (count == 2)
        {
            windowData.bigEff.SetActive(false);
            // The announcement uses wheelInfo, so it must hold this spin's result by now. A zero
            // eventIndex gives an empty event text.
            string strResult = StringUtil.GetText("{0}转动了罗盘，刷新了{1}个{2}{3}", wheelInfo.actionName, wheelInfo.normalNum.ToString(), TableManager.GetMonsterConfig(wheelInfo.normalId).name, GetEventDesc(wheelInfo.eventIndex));
            SystemMessageManager.GetInst().Msg(strResult, false, false);
            // The named delay allows Clean and showLunpan to cancel it by the same name.
            TDelayInvok.Instance.Invoke("showLunPan",showLunpan, 2);
            // Adds the result to the shared log. Setting isfirst before showLog makes it rebuild
            // with this result as the newest, in-progress row.
            TurnTableWindowManager.GetInst().tempTurnWheelInfoList.Add(wheelInfo);
            isfirst = true;
            showLog();
            
        }



    }

    public override void Clean()
    {
        base.Clean();
        // Nulling windowData makes any pending showLunpan or delayed countdown return early.
        windowData = null;
        // Cancels pending callbacks so they do not touch a window that has been cleaned.
        TDelayInvok.Instance.CancelInvoke("showLunPan");
        ZLib.Tick.RemoveCallback(CloseLunPan);
    }

    /// <summary>
    /// 转动盘片结束后显示盘片.
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="cancelCallBack"></param>
    private void showLunpan(object obj, ref bool cancelCallBack) 
    { 
        // Cancels its own named entry so it runs only once.
        TDelayInvok.Instance.CancelInvoke("showLunPan");
        if (windowData == null)
        {
            return;
        }
        // Switches back to the field view with kill counters and stops the 30-second auto close.
        showLunPanInter(false, surplusTurntableCount);
        windowData.timeCountDown.descriptionLabel.text = string.Empty;
        // The countdown begins 2.5 after the swap and checks windowData again, since the window
        // may be cleaned in between.
        ZLib.Tick.AddDelayCallback(2.5f, () =>
        {
            if (windowData != null)
            {
                windowData.timeCountDown.startCountLabelNum(7);
            }
        });
        windowData.timeCountDown.uimix.transform.localPosition = new Vector3(-106, 1, 0);
        
        
    }

    /// <summary>
    /// 显示日志.
    /// </summary>
    /// <param name="go"></param>
    public void showLogWindow(GameObject go)
    {
        // The null check on go rejects calls that do not come from the button.
        if (go==null || windowData == null)
        {
            return;
        }
        // Rebuilds the rows only if a new result arrived since the last build, because showLog
        // returns early otherwise.
        showLog();
        windowData.turnLogTable.Reposition();
        //窗口出来滑出效果
        float i = 0;
        // Each click flips the state, so clicks alternate between the two branches.
        controlLogWindow = !controlLogWindow;
        if (controlLogWindow)
        {
            
            // i always starts at 0 here, so this moves the panel one Lerp step of deltaTime × 2
            // towards zero from (250,0,0).
            if (i < 1)
            {
                i = i + Time.deltaTime * 2;
                windowData.turnLogTable.transform.parent.gameObject.transform.position = Vector3.Lerp(new Vector3(250, 0, 0), Vector3.zero, i);
            }
            else
            {
                i = 0;
                windowData.turnLogTable.transform.parent.gameObject.transform.position = new Vector3(250, 0, 0);
            }
            // The arrow children are looked up by name and must exist under the log button.
            windowData.showTurnLogBtn.transform.Find("未展开箭头").gameObject.SetActive(true);
            windowData.showTurnLogBtn.transform.Find("展开箭头").gameObject.SetActive(false);

         }
        else
        {

            // The opposite slide: one step from zero towards (250,0,0), with the arrows swapped.
            if (i < 1)
            {
                i = i + Time.deltaTime * 2;
                windowData.turnLogTable.transform.parent.gameObject.transform.position = Vector3.Lerp(Vector3.zero, new Vector3(250, 0, 0), i);
            }
            else
            {
                i = 0;
                windowData.turnLogTable.transform.parent.gameObject.transform.position = Vector3.zero;
            }
            windowData.showTurnLogBtn.transform.Find("未展开箭头").gameObject.SetActive(false);
            windowData.showTurnLogBtn.transform.Find("展开箭头").gameObject.SetActive(true);
         }
    }

    /// <summary>
    /// 日志信息.
    /// </summary>
    private void showLog()
    {
        if (!isfirst) return;
        // Clears the table before refilling it from the manager's list, so entries are never
        // duplicated.
        windowData.turnLogTable.DestroyChildren(true);
        if (TurnTableWindowManager.GetInst().tempTurnWheelInfoList!=null)
        {
            // Walks the list backwards, so the newest result is built first and ends up at the
            // top.
            for (int i = TurnTableWindowManager.GetInst().tempTurnWheelInfoList.Count - 1; i >= 0; --i)
            {
                TurnWheelInfo turnWheelInfo = TurnTableWindowManager.GetInst().tempTurnWheelInfoList[i];
                GameObject go = windowData.turnLogTable.AddItemToTable("转动记录模板", -1);
                TipsInfo script = go.GetComponent<TipsInfo>();
               
                // The colour from GetEventColor chooses the star sprite. White, for an unknown
                // index, leaves the template's sprite.
                if (GetEventColor(turnWheelInfo.eventIndex) == "[66ff33]")
                {
                    script.eventSprite.spriteName = "幻境罗盘-品质星-绿";
                }
                else if (GetEventColor(turnWheelInfo.eventIndex) == "[0099ff]")
                {
                    script.eventSprite.spriteName = "幻境罗盘-品质星-蓝";
                }
                else if (GetEventColor(turnWheelInfo.eventIndex) == "[ff66ff]")
                {
                    script.eventSprite.spriteName = "幻境罗盘-品质星-紫";
                }

                script.turnActorName.text = string.Format("{0}{1}", GetEventColor(turnWheelInfo.eventIndex), turnWheelInfo.actionName);
                // Only the first row built, the newest spin, shows 0 kills and is kept in
                // tipsInfodata. Older rows show the full count as done.
                if (isfirst)
                {
                    tipsInfodata = script;
                    script.monsterName.text = string.Format("{0}{1} {2}/{3}", GetEventColor(turnWheelInfo.eventIndex), TableManager.GetMonsterConfig(turnWheelInfo.normalId).name, 0, turnWheelInfo.normalNum);
                }
                else
                {
                    script.monsterName.text = string.Format("{0}{1} {2}/{3}", GetEventColor(turnWheelInfo.eventIndex), TableManager.GetMonsterConfig(turnWheelInfo.normalId).name, turnWheelInfo.normalNum, turnWheelInfo.normalNum);
                }
                // When the spin also rolled a second monster group, a two-line text replaces the
                // one set above.
                if (turnWheelInfo.otherNum > 0)
                {
                    if (isfirst)
                    {
                        tipsInfodata = script;
                        script.monsterName.text = string.Format("{0}{1} {2}/{3}\n{4} {5}/{6}", GetEventColor(turnWheelInfo.eventIndex), TableManager.GetMonsterConfig(turnWheelInfo.normalId).name, 0, turnWheelInfo.normalNum, TableManager.GetMonsterConfig(turnWheelInfo.otherId).name, 0, turnWheelInfo.otherNum);
                    }
                    else
                    {
                        script.monsterName.text = string.Format("{0}{1} {2}/{3}\n{4} {5}/{6}", GetEventColor(turnWheelInfo.eventIndex), TableManager.GetMonsterConfig(turnWheelInfo.normalId).name, turnWheelInfo.normalNum, turnWheelInfo.normalNum, TableManager.GetMonsterConfig(turnWheelInfo.otherId).name, turnWheelInfo.otherNum, turnWheelInfo.otherNum);
                    }
                }
                // Cleared after the first row, so every later row in this loop counts as finished,
                // and later showLog calls return early.
                isfirst = false;
                script.eventName.text = string.Format("{0}{1}", GetEventColor(turnWheelInfo.eventIndex), GetEventDesc(turnWheelInfo.eventIndex));
                script.eventtable.Reposition();
            }
        }
        windowData.turnLogTable.Reposition();
    }
    /// <summary>
    /// Write-only entry point for this spin's result, which must be set before turnEndRing and
    /// showLunPanInter(false, …) read it.
    /// </summary>
    public TurnWheelInfo turnWheelInfo
    {
        set { wheelInfo = value; }
    }

    /// <summary>
    /// 获得转动结果颜色.
    /// </summary>
    /// <param name="eventType"></param>
    /// <returns></returns>
    public string GetEventColor(int eventType)
    {
        // White is the fallback for any index outside 0–9.
        string color = "[ffffff]";
        switch (eventType)
        {
            // Indices 3, 5, 7 and 9 map to blue, 0, 2, 4, 6 and 8 to green, and 1 to purple.
            // showLog matches these exact strings to pick sprites.
            case 3:
            case 5:
            case 7:
            case 9: color = "[0099ff]"; break;
            case 0:
            case 2:
            case 4:
            case 6:
            case 8: color = "[66ff33]"; break;
            case 1: color = "[ff66ff]"; break;
        }
        return color;
    }
    /// <summary>
    /// 得到转动结果.
    /// </summary>
    /// <param name="eventType"></param>
    /// <returns></returns>
    public string GetEventDesc(int eventType)
    {
        // Indices 0, 4 and 8, and any unknown index, give an empty description.
        string str = string.Empty;
        switch (eventType)
        {
            case 0:
                break;
            case 1:
                str = "Boss";
                break;
            case 2:
                str = StringUtil.GetText("经验翻1.5倍");
                break;
            case 3:
                str = StringUtil.GetText("精英怪物3只");
                break;
            case 4:
                break;
            case 5:
                str = StringUtil.GetText("大量金币");
                break;
            case 6:
                str = StringUtil.GetText("经验翻3倍");
                break;
            case 7:
                str = StringUtil.GetText("斗气翻5倍");
                break;
            case 8:
                break;
            case 9:
                str = StringUtil.GetText("经验翻5倍");
                break;

        }
        return str;
    }

   
   
    /// <summary>
    /// 显示转盘窗口和界面.
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="surplusTime"></param>
    public void showLunPanInter(bool flag, int surplusTime)
    {
        // Opening the wheel schedules CloseLunPan after 30. Closing it removes that callback, so a
        // finished spin keeps the window alive.
        if (flag)
        {
			ZLib.Tick.AddDelayCallback(30, CloseLunPan);//30后转盘窗口关闭，转入下一张场景
        }
        else
        {
            ZLib.Tick.RemoveCallback(CloseLunPan);
        }
        if (flag)
        {
            // Opening the wheel also closes that other window if it is open.
            if (DiKuangWindowManager.GetInstance().IsOpen)
            {
                DiKuangWindowManager.GetInstance().OnClickClose(true);
            }
        }

        // Close branch: restores the main window and shows the kill counters at zero for the new
        // targets.
        if (!flag)
        {//自己也就是因为之前有控件在动，然后啪一下还原回去
            MainWindowManager.GetInstance().ShowAndHide(true);
            if (ExitInstanceWindowManager.GetInstance().IsOpen)
            {
                ExitInstanceWindowManager.GetInstance().ShowAndHide(true);
            }
            windowData.showHideInterface.SetActive(false);
            windowData.backPic.SetActive(false);
            windowData.bigEff.SetActive(false);
            windowData.sceneBuffTips.SetActive(true);
            windowData.turnLogsObject.SetActive(false);
            // Shows the timesNum value for the rolled event before the counters are filled in.
            updateTimeInfo();
            //刚进去，怪物认为一只也没杀
            windowData.monsterName.text = TableManager.GetMonsterConfig(wheelInfo.normalId).name;
            windowData.monsterNum.text = string.Format("0/{0}", wheelInfo.normalNum);
            // An otherId of 0 means no second monster group, so the boss labels are blanked.
            if (wheelInfo.otherId != 0)
            {
                windowData.bossName.text = TableManager.GetMonsterConfig(wheelInfo.otherId).name;
                windowData.bossNum.text = string.Format("0/{0}", wheelInfo.otherNum);

            }
            else if (wheelInfo.otherId == 0)
            {
                windowData.bossName.text = string.Empty;
                windowData.bossNum.text = string.Empty;
            }
        }
        else
        {
            // Open branch: stops player movement and hides the main window before showing the
            // wheel.
            MainWindowManager.GetInstance().PlayerMoveToDirStop();
            MainWindowManager.GetInstance().ShowAndHide(!flag);
            if (ExitInstanceWindowManager.GetInstance().IsOpen)
            {
                ExitInstanceWindowManager.GetInstance().ShowAndHide(true);
            }
            windowData.showHideInterface.SetActive(flag);
            windowData.backPic.SetActive(flag);
            windowData.turnLogsObject.SetActive(flag);
            windowData.sceneBuffTips.SetActive(!flag);
            windowData.startTurnBtn.SetActive(flag);
            // Resets both rings to zero so the next spin's target angles count from the same
            // start.
            windowData.outRingObject.transform.eulerAngles=Vector3.zero;
            windowData.innerRingObject.transform.eulerAngles=Vector3.zero;
         
            // The button is wired and white only when the manager allows a spin; otherwise it
            // stays grey and has no click handler here.
            if (TurnTableWindowManager.GetInst().ShowStartBtn)
            {
                windowData.startTurnBtn.SetActive(true);
                windowData.startTurnBtn.GetComponentInChildren<UISprite>().color = Color.white;
                UIEventListener.Get(windowData.startTurnBtn).onClick = turnWheel;
            }
            else
            {
                windowData.startTurnBtn.GetComponentInChildren<UISprite>().color = Color.grey;
            }
            // Spin count comes from the caller, and startRoate decrements it.
            surplusTurntableCount = surplusTime;
            windowData.remainNum.SetCombatPowerStr(surplusTurntableCount);
            showLeaderDrop();
            UIEventListener.Get(windowData.showTurnLogBtn).onClick = showLogWindow;
        }

        // Both branches clear this, which enables the next click on the start button.
        startBtnGray = false;
        TDelayInvok.Instance.CancelInvoke("showLunpan");
    }

    /// <summary>
    /// 转盘界面结束关闭返回.
    /// </summary>
    private void CloseLunPan()
    {
        // Closes through the manager, which is reached when the 30-second timer from
        // showLunPanInter(true, …) fires.
        TurnTableWindowManager.GetInst().Close();
    }

    /// <summary>
    /// 转盘副本杀死怪物数量的信息.
    /// </summary>
    /// <param name="normalKilledMonsterNum"></param>
    /// <param name="otherKilledMonsterNum"></param>
    public void updateMonsterNumInfo(int normalKilledMonsterNum,int otherKilledMonsterNum)
    {
        // Kill updates that arrive before any result is set are ignored.
        if (wheelInfo == null)
        {
            return;
        }
        updateTimeInfo();
       
       
        // Normal kills are shown against wheelInfo.normalNum, e.g. 4 kills with a target of 10
        // gives "4/10".
        windowData.monsterNum.text = string.Format("{0}/{1}", normalKilledMonsterNum, wheelInfo.normalNum);
        windowData.monsterName.text = TableManager.GetMonsterConfig(wheelInfo.normalId).name;

        // Boss labels update only while they are active and a second group exists. The log row is
        // rewritten when the normal count reaches its target.
        if (windowData.bossName.gameObject.activeSelf && wheelInfo.otherId != 0)
        {
            windowData.bossName.text = TableManager.GetMonsterConfig(wheelInfo.otherId).name;
            windowData.bossNum.text = string.Format("{0}/{1}", otherKilledMonsterNum, wheelInfo.otherNum);
            if (tipsInfodata!=null&& normalKilledMonsterNum==wheelInfo.normalNum)
            {
                tipsInfodata.monsterName.text = string.Format("{0}{1} {2}/{3}\n{4} {5}/{6}", GetEventColor(wheelInfo.eventIndex), TableManager.GetMonsterConfig(wheelInfo.normalId).name, normalKilledMonsterNum, wheelInfo.normalNum, TableManager.GetMonsterConfig(wheelInfo.otherId).name, otherKilledMonsterNum, wheelInfo.otherNum);
            }
        }
        else if (wheelInfo.otherId == 0)
        {
            windowData.bossName.text = string.Empty;
            windowData.bossNum.text = string.Empty;
            if (tipsInfodata != null && normalKilledMonsterNum == wheelInfo.normalNum)
            {
                tipsInfodata.monsterName.text = string.Format("{0}{1} {2}/{3}", GetEventColor(wheelInfo.eventIndex), TableManager.GetMonsterConfig(wheelInfo.normalId).name, normalKilledMonsterNum, wheelInfo.normalNum);
            }
        }
        // Both counts must equal their targets exactly, with otherNum expected to be 0 when there
        // is no second group, before the manager's haveMonster flag is cleared.
        if (normalKilledMonsterNum == wheelInfo.normalNum && otherKilledMonsterNum == wheelInfo.otherNum)
        {
            TurnTableWindowManager.GetInst().haveMonster = false;
        }
    }
    public void updateTimeInfo()
    {
        // The object is activated before the null check, so it shows even when there is no result
        // yet.
        if (!windowData.timesNumObj.activeInHierarchy)
        {
            windowData.timesNumObj.SetActive(true);
        }
        if (wheelInfo==null)
        {
            return;
        }
        // Event indices 2, 6 and 9 each give their own value; every other index, including 0,
        // gives 18.
        switch (wheelInfo.eventIndex)
        {
            case 2:
                windowData.timesNum.SetCombatPowerStr(27);
                break;
            case 6:
                windowData.timesNum.SetCombatPowerStr(54);
                break;
            case 9:
                windowData.timesNum.SetCombatPowerStr(90);
                break;
            default:
                windowData.timesNum.SetCombatPowerStr(18);
                break;

        }
    }
    /// <summary>
    /// Signature matches the TDelayInvok callback form used by showLunpan. It cancels its own named
    /// entry, closes the window and restores the small map.
    /// </summary>
    private void closeLunpan(object obj, ref bool cancelCallBack)
    {
        TDelayInvok.Instance.CancelInvoke("closeLunpan");
        TurnTableWindowManager.GetInst().Close();
        MainWindowManager.GetInstance().showSmallMap(true);
        // Resets the current instance id to −1 and empties the log list, so the next wheel starts
        // without records.
        PlayerGameInfo.GetInst().CurrInstaceId = -1;
        //将数据恢复到初始化
        TurnTableWindowManager.GetInst().tempTurnWheelInfoList.Clear();
    }
}
