/*
 * Manages the full-screen world map window: it loads the window prefab, then loads the current
 * map's image as an asset bundle and fills it with clickable markers for monsters, NPCs, transfer
 * points, bosses, gather objects, team members and the travel path, plus the hero icon. Positions
 * are converted between pathfinding grid coordinates and map texture pixels by
 * CalculateSlgMapPointPosition and GetMouseWorldPos, so both depend on the current texture size,
 * which the zoom buttons step between 512 and 1310. Clicking the map or a marker sends the hero
 * there through AutoGoToPos, and the line buttons queue a change-line command. Markers are
 * children of mapPointParentObj and are later found, toggled or removed only by name prefix or
 * suffix, so the names set in CreateMapPoint and UpdateTrackPath must stay in step with the clear
 * and toggle methods. Most public refresh methods return early unless the window is open, loaded
 * and mapWindow exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MelroLix.ARpg.Engine;

using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using ZLib;
using Object = UnityEngine.Object;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

/// <summary>
/// Single window manager stored in UIManager.mapWindowManager; mapWindow and data exist only
/// between LoadResObjOk and Close, so nearly every method checks them before touching any widget.
/// </summary>
public class MapWindowManager : BaseUIWindowManager
{
    private static MapWindowManager instance;
    
    /// <summary>
    /// Map texture size in pixels, kept static so the zoom level survives closing and reopening.
    /// The zoom buttons move it in steps of 266, clamped to 512..1310, so from 778 the reachable
    /// sizes are 512, 778, 1044 and 1310; 512 is the view that cannot be dragged and is centered on
    /// the map instead of on the hero.
    /// </summary>
    private static int currentMapWidth=778;
    private static int currentMapHeight=778;
    /// <summary>
    /// Wrapper for the built window's widgets; created in LoadResObjOk, cleaned and set to null in
    /// Close, so a null here means the window is not built and delayed or async callbacks return
    /// early.
    /// </summary>
    private MapWindow mapWindow = null;
    /// <summary>
    /// Shown state of the return-to-town button; LoadResObjOk sets it to true each time the window
    /// is built.
    /// </summary>
    public bool backToTownBtnFlag = true;

    /// <summary>
    /// Component bundle taken from the loaded prefab; also assigned to the base field tm and set to
    /// null on Close.
    /// </summary>
    private MapWindowData data = null;
    /// <summary>
    /// Scratch vector reused by CalculateSlgMapPointPosition; Vector3 is a struct, so each caller
    /// receives its own copy of the result.
    /// </summary>
    Vector3 v3 = Vector3.zero;
    /// <summary>
    /// Marker visibility toggles, static across opens but overwritten in LoadResObjOk: both become
    /// false on a field-fight line and true on any other line.
    /// </summary>
    private static bool showNPCFlag = true;
    private static bool showMonsterFlag = true;
    /// <summary>
    /// Set to true when a line-change command is sent; cleared only through the IsChangingLine
    /// setter.
    /// </summary>
    private bool _isChangingLine = false;

    /// <summary>
    /// Throttle for line-change clicks, created on the first click.
    /// </summary>
    SafeTimer m_stTime;
    /// <summary>
    /// Buffer reused by RefreshMyHeroPositionInSlgMap so the team dictionary's values can be copied
    /// on each refresh without allocating a new list.
    /// </summary>
    List<PlayerInfo> list = new List<PlayerInfo>();
    /// <summary>
    /// Holds the last snapshot built for a teammate in RefreshMyHeroPositionInSlgMap; a new object
    /// is assigned for each teammate.
    /// </summary>
    PlayerInfo teamInfo;
    static Action adc = null;

    /// <summary>
    /// Creates the manager on first use and stores it on UIManager, so VInit runs once for the
    /// stored instance and later calls return the same object.
    /// </summary>
    public static MapWindowManager GetInstance()
    {
        if (UIManager.mapWindowManager == null)
        {
            UIManager.mapWindowManager = new MapWindowManager();
            UIManager.mapWindowManager.VInit();
        }

        return UIManager.mapWindowManager;
    }

    /// <summary>
    /// Calls base.VInit first, then sets the prefab path, full-screen mode, depth and window type
    /// for this window.
    /// </summary>
    public override void VInit()
    {
        base.VInit();

        strWindowName = "UI/BigmapWindow";
        FullScreen = true;
        LoadDiKuangWindow = false;
        nUIdepth = 2;       
        WindowType = UIWindowType.MAP;
    }

    /// <summary>
    /// Queues a field-fight request with type 4 and intParam 1 on every close, while LoadResObjOk
    /// sends the intParam 0 request only on a field-fight line. The window is removed from the list
    /// and closed by the base before mapWindow is cleaned and set to null; after that, pending load
    /// or delay callbacks see a null mapWindow and return.
    /// </summary>
    public override void Close()
    {
        //成功离开野外战场
        UI_RequestFieldFightInfo fieldFightInfo = TEngineFactory.CreateCommand(CommandType.eCmdType_Request_FieldFight) as UI_RequestFieldFightInfo;
        fieldFightInfo.type = 4;
        fieldFightInfo.intParam = 1;
        CommandManager.GetIns().VQueueCommand(fieldFightInfo);

        RemoveWindowFromList(mapWindow);

        base.Close();  
         
        if (mapWindow != null)
        {
            mapWindow.Clean();
            mapWindow = null;
        }

        data = null;
    }

    /// <summary>
    /// Releases the map bundle for whichever map TableManager reports as current at the time of the
    /// call, passing the same load callback used when it was loaded.
    /// </summary>
    public override void Clean()
    {
        ResourceLoad.UnLoadAssetBundle(TableManager.GetCurrentSlgMapResourcePath(), SlgMapInfoLoadOver, false);
        base.Clean();
    }

    /// <summary>
    /// Opens through the base manager, then asks the DiKuang window manager to close.
    /// </summary>
    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);

        DiKuangWindowManager.GetInstance().OnClickClose(true, null);
    }

    /// <summary>
    /// Runs when the window prefab has loaded. It wires the data components, resets the marker
    /// toggles by line type, and builds mapWindow with its event handlers only if none exists yet;
    /// OnOpenCallBack is called even when the prefab object is null.
    /// </summary>
    protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            // Both marker templates go through AddAndCreateConnection<MapPointItemData>;
            // CreateMapPoint and UpdateTrackPath read that component from every clone without a
            // null check.
            data = AddAndCreateConnection<MapWindowData>(m_aObj);
            tm = data;
            AddAndCreateConnection<MapPointItemData>(data.mapPathPointTemplate);
            AddAndCreateConnection<MapPointItemData>(data.mapPointTemplate);
   
            // On a field-fight line, monster and NPC markers start hidden and a field-fight
            // request with type 4 and intParam 0 is queued; on other lines both toggles start
            // visible, replacing any choice made during an earlier open.
            if(ServerLineManager.GetInstance().IsFieldFightLine())
            {
                //野外战场不显示怪物和npc
                showMonsterFlag = false;
                showNPCFlag = false;
                UI_RequestFieldFightInfo fieldFightInfo = TEngineFactory.CreateCommand(CommandType.eCmdType_Request_FieldFight) as UI_RequestFieldFightInfo;
                fieldFightInfo.type = 4;
                fieldFightInfo.intParam = 0;
                CommandManager.GetIns().VQueueCommand(fieldFightInfo);
            }
            else
            {
                showMonsterFlag = true;
                showNPCFlag = true;
            }
            
            

            // Builds the window wrapper and hooks the buttons once per open; Close sets mapWindow
            // to null, so the next load rebuilds it.
            if (mapWindow == null)
            {
                mapWindow = new MapWindow();
                mapWindow.Init(data);

                this.backToTownBtnFlag = true;
                mapWindow.windowData.returnTownBtn.SetActive(backToTownBtnFlag);

                // Guide completion handler: if the current task is still 11003 when it fires, it
                // closes the map when open and dismisses the current guide type.
                Action callBackEvent = () => {
                    if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 11003)
                    {
                        if (GetInstance().IsOpen)
                        {
                            GetInstance().Close();
                        }
                        YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GetInstance().getCurrentGuideType());
                    }
                }; 
                
                //这里处理引导流程
                if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 11003)
                {
                    // Only while task 11003 is active and the guide window is already open,
                    // OpenYinDao receives the return-town button, its click handler and
                    // callBackEvent.
                    if (YinDaoWindowManager.GetInstance().IsOpen)
                    {
                        YinDaoWindowManager.GetInstance().OpenYinDao(
                            YinDaoWindowManager.GUIDE_TYPE.Map_BackToTownBtn,
                            mapWindow.windowData.returnTownBtn,
                            mapWindow.OnClickReturnTownBtn,
                            callBackEvent,
                            true);
                    }
                }
                // Registers the window in the base list that Close removes it from, then puts the
                // whole prefab on layer 19.
                AddWindowToList(mapWindow);
                NGUITools.SetLayer(m_aObj, 19);

                // Hooks input and the line buttons; it must follow mapWindow.Init because it reads
                // mapWindow.windowData.
                InitBtnUIAndEvent();
            }
        }

        OnOpenCallBack();
    }

    /// <summary>
    /// Attaches click and drag handlers to the map and the zoom and toggle buttons, fills the
    /// server-line buttons by index from ServerLineManager's list, and finally replays the monster
    /// and NPC toggles so the switches and markers match the flags just set.
    /// </summary>
    private void InitBtnUIAndEvent()
    {
        UIEventListener.Get(mapWindow.windowData.mapObj).onClick = OnClickMapEvent;
        UIEventListener.Get(mapWindow.windowData.mapObj).onDrag = OnDragMapEvent;
        UIEventListener.Get(mapWindow.windowData.expansionBtnObj).onClick = OnClickExpansionBtnEvent;
        UIEventListener.Get(mapWindow.windowData.reduceBtnObj).onClick = OnClickReduceBtnEvent;
        UIEventListener.Get(mapWindow.windowData.showNPCBtnObj).onClick = OnClickShowNPCBtnEvent;
        UIEventListener.Get(mapWindow.windowData.showMonsterBtnObj).onClick = OnClickShowMonstderEvent;

        //切换线路
        List<ServerLine> list = ServerLineManager.GetInstance().serverLineList;
        // Button slots match lines by index, and a slot past the end of the line list is hidden.
        // Example: five slots and three lines show slots 0 to 2 and hide 3 and 4.
        for(int i = 0;i<mapWindow.windowData.serverLineBtnList.Count;i++)
        {
            if(i<list.Count)
            {
				// The Checkground child is lit only on the slot whose lineId equals the line the
				// client is on.
				if(list[i].lineId == ServerLineManager.GetInstance().serverLine)
				{
					mapWindow.windowData.serverLineBtnList[i].transform.FindChild("Checkground").gameObject.SetActive(true);
				}
				else
				{
					mapWindow.windowData.serverLineBtnList[i].transform.FindChild("Checkground").gameObject.SetActive(false);
				}	
             
                mapWindow.windowData.serverLineBtnList[i].SetActive(true);
                // The button's name becomes the line id, so OnClickTabServerLineEvent can parse it
                // back with int.Parse.
                mapWindow.windowData.serverLineBtnList[i].gameObject.name = list[i].lineId.ToString();
                UIEventListener.Get(mapWindow.windowData.serverLineBtnList[i]).onClick = OnClickTabServerLineEvent;
                // States 1, 2 and 3 each turn on exactly one of the three status children and turn
                // off the other two; any other state leaves their previous active flags as they
                // were.
                switch (list[i].State)
                {
                    case 1:
                        {
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/畅通").gameObject.SetActive(true);
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/拥挤").gameObject.SetActive(false);
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/繁忙").gameObject.SetActive(false);
                        }
                        break;
                     case 2:
                        {
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/畅通").gameObject.SetActive(false);
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/拥挤").gameObject.SetActive(true);
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/繁忙").gameObject.SetActive(false);
                        }
                        break;
                     case 3:
                        {
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/畅通").gameObject.SetActive(false);
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/拥挤").gameObject.SetActive(false);
                            mapWindow.windowData.serverLineBtnList[i].transform.FindChild("线路情况/繁忙").gameObject.SetActive(true);
                        }
                        break;
                }
            }
            else
            {
                mapWindow.windowData.serverLineBtnList[i].SetActive(false);
            }
        }

        // Monster first, then NPC; each starts a 0.2 second tween and schedules its marker pass to
        // run after it.
        DisplayMonster();
        DisplayNPC();
    }
    /// <summary>
    /// Lighter refresh of the line buttons: it moves the Checkground highlight to the current line
    /// and hides slots past the list end, but does not reactivate, rename or update the status
    /// icons of any slot, so those keep what the last InitBtnUIAndEvent set.
    /// </summary>
    public void InitMapServerLineUIState()
    {
        if (mapWindow == null || mapWindow.windowData == null)
            return;

        List<ServerLine> list = ServerLineManager.GetInstance().serverLineList;
        for (int i = 0; i < mapWindow.windowData.serverLineBtnList.Count; i++)
        {
            if (i < list.Count)
            {
                if (list[i].lineId == ServerLineManager.GetInstance().serverLine)
                {
                    mapWindow.windowData.serverLineBtnList[i].transform.FindChild("Checkground").gameObject.SetActive(true);
                }
                else
                {
                    mapWindow.windowData.serverLineBtnList[i].transform.FindChild("Checkground").gameObject.SetActive(false);
                }

            }
            else
            {
                mapWindow.windowData.serverLineBtnList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The only way to read or clear the flag that OnClickTabServerLineEvent sets.
    /// </summary>
    public bool IsChangingLine
    {
        get {
            return _isChangingLine;
        }
        set {
            _isChangingLine = value;
        }
    }

    /// <summary>
    /// Requests a move to the server line named by the clicked button. It refuses while the hero is
    /// missing, flying or dead, and spaces requests with a 2 second SafeTimer: the first click
    /// creates the timer and proceeds, and later clicks proceed only when IsOK reports true, then
    /// reset it.
    /// </summary>
    private void OnClickTabServerLineEvent(GameObject obj)
    {
        HumanPawn pawn = ActorsManager.Instance.SelfPawn;
        if (pawn == null || pawn.IsFly || pawn.IsDie)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前不能进行此操作！"));
            return;
        }
        if (m_stTime != null)
        {
            if (m_stTime.IsOK() == false)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前操作频繁，请稍后再试！"));
                return;
            }
            else
            {
                m_stTime.Reset();
            }
        }
        else
        {
            m_stTime = new SafeTimer(2.0f, true);
        }
        _isChangingLine = true;
        // The name was set from lineId in InitBtnUIAndEvent; the value is then narrowed to byte,
        // so an id above 255 wraps around in the unchecked cast.
        int lineId = int.Parse(obj.name);
        OnChangeLine changeLine = TEngineFactory.CreateCommand(CommandType.eCmdType_ChangeLine) as OnChangeLine;
        changeLine.lineId = (byte)lineId;
        // The requested line is stored on ServerLineManager as cachedServerLine before the command
        // is queued.
        ServerLineManager.GetInstance().cachedServerLine = changeLine.lineId;
        changeLine.fieldWarInfo = 1;
        CommandManager.GetIns().VQueueCommand(changeLine);

    }
         

    /// <summary>
    /// Animates the NPC switch to match showNPCFlag, then, after the same 0.2 seconds the tweens
    /// take, applies the flag to existing NPC markers through ProcessNPCObjDisplay. On: knob slides
    /// to x 92, label to x 8 with the bright tint; off: knob to 0, label to 38 with the dim tint.
    /// Each widget is null-checked on its own, and the delayed pass is scheduled in both branches.
    /// </summary>
    private void DisplayNPC()
    {
        Action callBackEvent = () => {
            ProcessNPCObjDisplay();
        };
        
        if (mapWindow != null && mapWindow.windowData != null)
        {
            if (mapWindow.windowData != null && mapWindow.windowData.showNPCDriftLbl != null)
            {
                mapWindow.windowData.showNPCDriftLbl.text = StringUtil.GetText("显示NPC");
            }
            if (showNPCFlag)
            {
                if (mapWindow.windowData != null)
                {
                    if (mapWindow.windowData.showNPCDriftPointObj != null)
                    {
                        TweenPosition.Begin(mapWindow.windowData.showNPCDriftPointObj, 0.2f, new Vector3(92, 0, 0));
                    }
                    if (mapWindow.windowData.showNPCDriftLbl != null)
                    {
                        TweenPosition.Begin(mapWindow.windowData.showNPCDriftLbl.gameObject, 0.2f, new Vector3(8, 0, 0));
                        TweenColor.Begin(mapWindow.windowData.showNPCDriftLbl.gameObject, 0.2f, new Color(127f/255f, 1f, 178f/255f, 1));
                    }
                }

                Tick.AddDelayCallback(0.2f, callBackEvent);
            }
            else
            {
                if (mapWindow.windowData != null && mapWindow.windowData.showNPCDriftPointObj != null)
                {
                    TweenPosition.Begin(mapWindow.windowData.showNPCDriftPointObj, 0.2f, new Vector3(0, 0, 0));
                }
                if (mapWindow.windowData != null && mapWindow.windowData.showNPCDriftLbl != null)
                {
                    TweenPosition.Begin(mapWindow.windowData.showNPCDriftLbl.gameObject, 0.2f, new Vector3(38, 0, 0));
                    TweenColor.Begin(mapWindow.windowData.showNPCDriftLbl.gameObject, 0.2f, new Color(134f/255f, 157f/255f, 191f/255f, 1));
                }
                Tick.AddDelayCallback(0.2f, callBackEvent);
            }
        }
    }

    /// <summary>
    /// Same animation and delayed marker pass as DisplayNPC but for monsters; it checks only
    /// mapWindow and windowData, so the monster switch widgets must exist in the prefab.
    /// </summary>
    private void DisplayMonster()
    {
        if (mapWindow == null || mapWindow.windowData == null)
            return;

        Action callBackEvent = () =>
        {
            ProcessMonsterObjDisplay();
        };
        mapWindow.windowData.showMonsterDriftLbl.text = StringUtil.GetText("显示怪物");
        if (showMonsterFlag)
        {
            TweenPosition.Begin(mapWindow.windowData.showMonsterDriftPointObj, 0.2f, new Vector3(92, 0, 0));
            TweenPosition.Begin(mapWindow.windowData.showMonsterDriftLbl.gameObject, 0.2f, new Vector3(8, 0, 0));
            TweenColor.Begin(mapWindow.windowData.showMonsterDriftLbl.gameObject, 0.2f, new Color(127f / 255f, 1f, 178f / 255f, 1));
            Tick.AddDelayCallback(0.2f, callBackEvent);
        }
        else
        {
            TweenPosition.Begin(mapWindow.windowData.showMonsterDriftPointObj, 0.2f, new Vector3(0, 0, 0));
            TweenPosition.Begin(mapWindow.windowData.showMonsterDriftLbl.gameObject, 0.2f, new Vector3(38, 0, 0));
            TweenColor.Begin(mapWindow.windowData.showMonsterDriftLbl.gameObject, 0.2f, new Color(134f / 255f, 157f / 255f, 191f / 255f, 1));
            Tick.AddDelayCallback(0.2f, callBackEvent);
        }
    }

    /// <summary>
    /// Flips the static flag, which carries to the next open unless LoadResObjOk resets it.
    /// </summary>
    private void OnClickShowNPCBtnEvent(GameObject obj)
    {
        showNPCFlag = !showNPCFlag;
        DisplayNPC();
    }

    /// <summary>
    /// Flips the monster toggle and replays its switch animation and marker pass.
    /// </summary>
    private void OnClickShowMonstderEvent(GameObject obj)
    {
        showMonsterFlag = !showMonsterFlag;
        DisplayMonster();
    }

    /// <summary>
    /// Redraws the markers: true reuses the already loaded map image and resizes it to the current
    /// zoom, false reloads the current map's bundle first. Does nothing until the window is built.
    /// </summary>
    public void InitMapPoint(bool isRefresh)
    {
        if (mapWindow == null || mapWindow.windowData == null)
            return;

        InitMapPoint(mapWindow.windowData.mapPointParentObj, isRefresh);
    }

    private void InitMapPoint(GameObject pointParentObj, bool isRefresh)
    {
        InitSlgMapInfo(isRefresh);
    }

    /// <summary>
    /// Any zoom above 512 centers the view on the hero; the 512 size centers the map itself.
    /// </summary>
    private void InitSlgMapPosition()
    {
        if (currentMapWidth > 512)
        {
            SetHeroToCenter();
        }
        else
        {
            SetCenterPointToMapCenter();
        }
    }

    /// <summary>
    /// Removes old markers and the path, then either resizes the current map texture and rebuilds
    /// everything at once, or starts an async load whose callback SlgMapInfoLoadOver does the same
    /// after swapping the map object.
    /// </summary>
    private void InitSlgMapInfo(bool isRefresh)
    {
        int childCount = mapWindow.windowData.mapPointParentObj.transform.childCount;

        
        // Only children whose name ends in an underscore are removed; that is the suffix
        // CreateMapPoint gives every marker except team members, so team markers survive and are
        // found again by name. DestroyObject is deferred to the end of the frame, so indexing up
        // to the initial childCount stays valid.
        if (childCount > 1)
        {
            GameObject childObj = null;
            for (int i = 0; i < childCount; i++)
            {
                childObj = mapWindow.windowData.mapPointParentObj.transform.GetChild(i).gameObject;
                if (childObj.name.EndsWith("_"))
                {
                    GameObject.DestroyObject(childObj);
                }
            }
        }

        //清除之前的路径
        ClearPath();

        if (isRefresh)
        {
            // The texture is made pixel perfect, set to unit scale and resized to the zoom size;
            // centerPos goes to half of it by integer division, for example 389, 389 at 778 or
            // 522, 522 at 1044.
            mapWindow.windowData.slgMapTexture.MakePixelPerfect();
            mapWindow.windowData.slgMapTexture.gameObject.transform.localScale = Vector3.one;
            mapWindow.windowData.slgMapTexture.SetDimensions(currentMapWidth, currentMapHeight);

            mapWindow.windowData.centerPos.localPosition = new Vector3(
                mapWindow.windowData.slgMapTexture.width / 2,
                mapWindow.windowData.slgMapTexture.height / 2,
                0);

            // Same rebuild order as at the end of SlgMapInfoLoadOver.
            InitMonsterMapPoint();
            InitNPCMapPoint();
            InitTransPointMapPoint();
            InitSlgMapPosition();
            InitBossMonsterMapPoint();
            InitTeamMember();
        }
        else
        {
            string path = TableManager.GetCurrentSlgMapResourcePath();
            // Async load of the current map's bundle; SlgMapInfoLoadOver receives the result.
            ResourceLoad.Load(path, SlgMapInfoLoadOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        }
    }

    /// <summary>
    /// Applies showNPCFlag to every marker whose name begins with the NPC enum name and an
    /// underscore. It runs 0.2 seconds after the switch tween, so it returns if the window was
    /// closed in the meantime.
    /// </summary>
    private void ProcessNPCObjDisplay()
    {
        if (mapWindow == null)
            return;
        int childCount = mapWindow.windowData.mapPointParentObj.transform.childCount;
        if (childCount > 1)
        {
            GameObject childObj = null;
            for (int i = 0; i < childCount; i++)
            {
                childObj = mapWindow.windowData.mapPointParentObj.transform.GetChild(i).gameObject;
                if (childObj.name.StartsWith(ENUM_MAP_POINT_TYPE.NPC + "_"))
                {
                    childObj.SetActive(showNPCFlag);
                }
            }
        }
    }

    /// <summary>
    /// Monster counterpart of ProcessNPCObjDisplay, matching names that begin with the MONSTER enum
    /// name and an underscore.
    /// </summary>
    private void ProcessMonsterObjDisplay()
    {
        if (mapWindow == null)
            return;

        int childCount = mapWindow.windowData.mapPointParentObj.transform.childCount;
        if (childCount > 1)
        {
            GameObject childObj = null;
            for (int i = 0; i < childCount; i++)
            {
                childObj = mapWindow.windowData.mapPointParentObj.transform.GetChild(i).gameObject;
                if (childObj.name.StartsWith(ENUM_MAP_POINT_TYPE.MONSTER + "_"))
                {
                    childObj.SetActive(showMonsterFlag);
                }
            }
        }
    }

    /// <summary>
    /// Completion of the async map load. It swaps the old map object, the first child of
    /// mapContainer whose name contains map_, for a new instance and repoints the texture, marker
    /// parent, hero sprite, mouse probe and center at the new instance and its children, so every
    /// marker created afterwards lives under the new map image.
    /// </summary>
    private void SlgMapInfoLoadOver(string path, Object obj,object parameter,bool isPoolRes)
    {
        if (obj == null || mapWindow == null)
            return;

        GameObject mapObj = null;
        for (int i = 0; i < mapWindow.windowData.mapContainer.childCount; i++)
        {
            mapObj = mapWindow.windowData.mapContainer.GetChild(i).gameObject;
            if(mapObj!= null && mapObj.name.IndexOf("map_")!=-1)
            {
                // Detaching first removes the old map from mapContainer at once, since Destroy
                // itself is deferred until the end of the frame.
                mapObj.transform.parent = null;
                GameObject.Destroy(mapObj);
                break;
            }
        }

        GameObject mapEle = GameObject.Instantiate(obj) as GameObject;
        mapEle.transform.parent = mapWindow.windowData.mapContainer;
        mapEle.transform.localScale = Vector3.one;
        // The new map sits at a fixed local offset of 4, 375 inside mapContainer.
        mapEle.transform.localPosition = new Vector3(4, 375, 0);

        mapWindow.windowData.slgMapTexture = mapEle.GetComponent<UITexture>();
        mapWindow.windowData.slgMapTexture.mainTexture = mapEle.GetComponent<UITexture>().mainTexture;
        // The map instance itself becomes the marker parent, so markers move and scale with the
        // map image and are destroyed along with it on the next swap.
        mapWindow.windowData.mapPointParentObj = mapEle;
        mapWindow.windowData.myHeroSprite = mapEle.transform.FindChild("hero").GetComponent<UISprite>();
        mapWindow.windowData.mousePos = mapEle.transform.FindChild("MousePos");

        mapWindow.windowData.centerPos = mapEle.transform.FindChild("A_Center");

        // Sized to the current zoom the same way as the refresh branch of InitSlgMapInfo.
        mapWindow.windowData.slgMapTexture.MakePixelPerfect();
        mapWindow.windowData.slgMapTexture.gameObject.transform.localScale = Vector3.one;
        mapWindow.windowData.slgMapTexture.SetDimensions(currentMapWidth, currentMapHeight);

        mapWindow.windowData.centerPos.localPosition = new Vector3(
              mapWindow.windowData.slgMapTexture.width / 2,
              mapWindow.windowData.slgMapTexture.height / 2,
              0);

        // The new map is sized and wired only while mapWindow exists. Markers are
        // built only while it is open.
        if (!IsOpen)
            return;

        InitMonsterMapPoint();
        InitNPCMapPoint();
        InitTransPointMapPoint();
        InitSlgMapPosition();
        InitBossMonsterMapPoint();
        InitTeamMember();
    }

    /// <summary>
    /// Grows the map by 266 pixels per side, capped at 1310: 778 gives 1044, 1044 gives 1310, and
    /// 1310 stays. Markers are then rebuilt on the already loaded texture.
    /// </summary>
    private void OnClickExpansionBtnEvent(GameObject obj)
    {
        currentMapWidth = Mathf.Min(currentMapWidth + Mathf.RoundToInt(266f), 1310);
        currentMapHeight = Mathf.Min(currentMapHeight + Mathf.RoundToInt(266f), 1310);
        InitMapPoint(true);
    }

    /// <summary>
    /// Shrinks by 266 with a floor of 512: 1044 gives 778, 778 gives 512, and 512 stays.
    /// </summary>
    private void OnClickReduceBtnEvent(GameObject obj)
    {
        currentMapWidth = Mathf.Max(currentMapWidth - Mathf.RoundToInt(266f), 512);
        currentMapHeight = Mathf.Max(currentMapHeight - Mathf.RoundToInt(266f), 512);
        InitMapPoint(true);
    }

    /// <summary>
    /// Converts the cursor to pathfinding grid coordinates. The MousePos probe is moved to the
    /// cursor's world point at its own depth, and its local position inside the map is scaled by
    /// grid size over texture size. Example: with a 400 wide grid and a 778 texture, local x 389
    /// gives 200. Returns zero when any needed widget is missing.
    /// </summary>
    private Vector2 GetMouseWorldPos()
    {
        if (mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.mousePos == null || mapWindow.windowData.slgMapTexture == null)
            return Vector2.zero;

        //Get the Screen position of the mouse
        Vector3 mousePos = Input.mousePosition;
        //The Z (depth) should just be the distance from the camera to this object.
        mousePos.z = mapWindow.windowData.mousePos.position.z - UICamera.mainCamera.transform.position.z;
        mapWindow.windowData.mousePos.position = UICamera.mainCamera.ScreenToWorldPoint(mousePos);

        int width = PathFindingHelp.GetInst().MapWidth;
        int height = PathFindingHelp.GetInst().MapHeight;

        int nowWidth = mapWindow.windowData.slgMapTexture.width;
        int nowHeight = mapWindow.windowData.slgMapTexture.height;

        return new Vector2(Mathf.RoundToInt(mapWindow.windowData.mousePos.localPosition.x * width / nowWidth),
            Mathf.RoundToInt(mapWindow.windowData.mousePos.localPosition.y * height / nowHeight));
    }

    /// <summary>
    /// Walks the hero to the clicked grid cell. A cell that GetBlock reports as blocked is looked
    /// up in LandBattleSceneManager for a related map; -1 shows message 10019001 and stops. An
    /// unblocked cell means travel within the current map.
    /// </summary>
    private void OnClickMapEvent(GameObject obj)
    {
        //通过位置查找当前点击的地图是世界地图还是野外地图
        int mapId = 0;
        Vector2 v2 = GetMouseWorldPos();
        int x = Mathf.RoundToInt(v2.x);
        int y = Mathf.RoundToInt(v2.y);


        if (PathFindingHelp.GetInst().GetBlock(x, y))
        {

            mapId = LandBattleSceneManager.GetInstance().CkeckRelationMapBlock(x, y);

            if (mapId == -1)
            {
                SystemMessageManager.GetInst().Msg(10019001, 2);
                return;
            }
        }
        else
        {
            mapId = TableManager.curMap.mID;
        }


        Pawn myhero = ActorsManager.Instance.SelfPawn;
        if (myhero != null)
        {
            // v2 already holds whole numbers from GetMouseWorldPos, so the target is the same
            // rounded cell that was checked above.
            ActorsManager.Instance.SelfPawn.AutoGoToPos(myhero.ActorId, v2.x, v2.y, mapId, -1,string.Empty);
        }
    }

    /// <summary>
    /// Pans the map by the raw drag delta, except at the 512 size. The center marker's screen
    /// position stops a drag that would push it farther past an edge: on a 1920 by 1080 screen,
    /// left of x 10 blocks leftward drags, beyond 1930 blocks rightward, below -540 blocks downward
    /// and above 1620 blocks upward. Only the first edge that matches, in that order, is checked.
    /// </summary>
    private void OnDragMapEvent(GameObject obj, Vector2 delta)
    {
        if (mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.slgMapTexture == null || mapWindow.windowData.centerPos == null)
        {
            return;
        }

        //小地图不可拖动
        if (mapWindow.windowData.slgMapTexture.width == 512)
        {
            return;
        }

        Vector3 centerScreenPos = UICamera.mainCamera.WorldToScreenPoint(mapWindow.windowData.centerPos.transform.position);
        if (centerScreenPos.x < 10)
        {
            if (delta.x < 0)
            {
                return;
            }
        }
        else if (centerScreenPos.x > (UnityEngine.Screen.width + 10))
        {
            if (delta.x > 0)
            {
                return;
            }
        }
        else if (centerScreenPos.y < -(UnityEngine.Screen.height / 2))
        {
            if (delta.y < 0)
            {
                return;
            }
        }
        else if (centerScreenPos.y > (UnityEngine.Screen.height + UnityEngine.Screen.height/2))
        {
            if (delta.y > 0)
            {
                return;
            }
        }

        // A zero delta leaves the position as it is.
        if (delta.x == 0 && delta.y == 0)
        {
            return;
        }

        Vector3 mapPointP = mapWindow.windowData.mapPointParentObj.transform.localPosition;

        float posX = mapPointP.x + delta.x;
        float posY = mapPointP.y + delta.y;

        // Moves mapPointParentObj, the map instance from SlgMapInfoLoadOver, while mapContainer
        // keeps the centering offset set by SetHeroToCenter or SetCenterPointToMapCenter.
        mapWindow.windowData.mapPointParentObj.transform.localPosition = new Vector3(posX, posY, mapPointP.z);
    }

    /// <summary>
    /// Places and rotates the hero icon, then shifts mapContainer so the icon lands on
    /// trueMapCenter. World x and z become map x and y, and the icon turns about the screen axis by
    /// 360 minus the model's yaw, turning Unity's clockwise-from-above yaw into the UI's
    /// counter-clockwise angle. Returns until LoadOver is set.
    /// </summary>
    private void SetHeroToCenter()
    {
        Pawn myhero = ActorsManager.Instance.SelfPawn;

        if (myhero == null || mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.myHeroSprite == null)
            return;
        if (!LoadOver)
            return;
        mapWindow.windowData.myHeroSprite.transform.localPosition = CalculateSlgMapPointPosition(myhero.Postion.x, myhero.Postion.z);

        float localAngle = myhero.ActorModule.GetGameObject().transform.localRotation.eulerAngles.y;
        mapWindow.windowData.myHeroSprite.transform.localRotation = Quaternion.Euler(Vector3.forward * (360 - localAngle));


        // trueHeroPos takes the icon's world position; the container offset is trueMapCenter minus
        // trueHeroPos in local terms, rounded by NGUITools.Round.
        mapWindow.windowData.trueHeroPos.position = mapWindow.windowData.myHeroSprite.transform.position;
        Vector3 mapCenter = mapWindow.windowData.trueMapCenter.localPosition - mapWindow.windowData.trueHeroPos.localPosition;
        mapWindow.windowData.mapContainer.localPosition = NGUITools.Round(mapCenter);
    }

    /// <summary>
    /// Same container shift as SetHeroToCenter but lines up the map's centerPos instead of the
    /// hero; used at the 512 size.
    /// </summary>
    private void SetCenterPointToMapCenter()
    {
        if (mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.trueHeroPos == null)
            return;

        mapWindow.windowData.trueHeroPos.position = mapWindow.windowData.centerPos.transform.position;

        Vector3 mapCenter = mapWindow.windowData.trueMapCenter.localPosition - mapWindow.windowData.trueHeroPos.localPosition;
        mapWindow.windowData.mapContainer.localPosition = NGUITools.Round(mapCenter);
    }

    /// <summary>
    /// Draws markers for teammates recorded on the current map, skipping the local player;
    /// positions come from the stored PlayerInfo, not from live actors.
    /// </summary>
    private void InitTeamMember()
    {
        if (TeamManager.isInteam)
        {
            List<PlayerInfo> list = new List<PlayerInfo>(TeamManager.teamMemberList.Values);
            for (int i = 0; i < list.Count; i++)
            {
                if (TableManager.curMap.mID == list[i].m_playerAtMapID && list[i].m_playerID != PlayerGameInfo.GetInst().Data.IndexID)
                {
                    InitTeamMember(list[i]);
                }
            }
        }
    }

    /// <summary>
    /// Collects the current map and its related maps, then draws a marker for each table monster
    /// whose monster_sign_small_map is 1 and whose monster config exists, labeled as name and
    /// level, e.g. Wolf(12). The travel target is the same point on the map the entry came from.
    /// </summary>
    private void InitMonsterMapPoint()
    {
        List<int> mapIdList = new List<int>();

        Table_MapConfigInfo currentMapInfo = TableManager.GetMapConfigInfo(TableManager.curMap.mID);

        // The current map is always first; when its config is missing, the list holds only it.
        mapIdList.Add(TableManager.curMap.mID);
        if (currentMapInfo != null)
        {
            List<int> mapIdList2 = currentMapInfo.RelatedMapsList;
            for (int i = 0; i < mapIdList2.Count; i++)
            {
                mapIdList.Add(mapIdList2[i]);
            }
        }

        for (int j = 0; j < mapIdList.Count; j++)
        {
            List<Table_MapMonster> monsterList = TableManager.GetMapMonsterListByMapId(mapIdList[j]);
            if (monsterList == null)
                continue;
            Table_MapMonster monster = null;
            string monsterName = string.Empty;
            Table_MonsterInfo monterInfo = null;
            for (int i = 0; i < monsterList.Count; i++)
            {
                monster = monsterList[i];
                if (monster.monster_sign_small_map ==1)
                {
                    monterInfo = TableManager.GetMonsterConfig(monster.monster_id);
                    if (monterInfo != null)
                    {
                        monsterName = string.Format("{0}({1})", monterInfo.name,monster.monsterLevel);
                        CreateMapPoint(ENUM_MAP_POINT_TYPE.MONSTER, monster.x, monster.y,monster.x,monster.y, mapIdList[j], monsterName, false);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Reads bosses only from the current map's config, not related maps. Entries with showFlag 1
    /// and a monster config become big boss, small boss or box markers for types 0, 1 and 2; other
    /// types get no marker. Names are always shown, and clicks travel to the boss's own mapId.
    /// </summary>
    private void InitBossMonsterMapPoint()
    {
        Table_MapConfigInfo currentMapInfo = TableManager.GetMapConfigInfo(TableManager.curMap.mID);

        if (currentMapInfo != null)
        {
            BossMonsterInfo bossInfo = null;
            Table_MonsterInfo monterInfo = null;
            for (int i = 0; i < currentMapInfo.bossList.Count; i++)
            {
                bossInfo = currentMapInfo.bossList[i];
                if (bossInfo.showFlag == 1)
                {
                    monterInfo = TableManager.GetMonsterConfig(bossInfo.monsterId);
                    if (monterInfo != null)
                    {
                        switch (bossInfo.type)
                        {
                            case 0://大BOSS
                                {
                                    CreateMapPoint(ENUM_MAP_POINT_TYPE.BOSS_BIG, bossInfo.x, bossInfo.y, bossInfo.x, bossInfo.y, bossInfo.mapId, monterInfo.name, true);
                                }
                                break;
                            case 1://小BOSS
                                {
                                    CreateMapPoint(ENUM_MAP_POINT_TYPE.BOSS_SMALL, bossInfo.x, bossInfo.y, bossInfo.x, bossInfo.y, bossInfo.mapId, monterInfo.name, true);
                                }
                                break;
                            case 2://宝箱怪
                                {
                                    CreateMapPoint(ENUM_MAP_POINT_TYPE.MONSTER_BOX, bossInfo.x, bossInfo.y, bossInfo.x, bossInfo.y, bossInfo.mapId, monterInfo.name, true);
                                }
                                break;
                        }

                    }

                } 
            }
        }
    }

      
     
    /// <summary>
    /// Builds one clickable marker under mapPointParentObj. posX and posY place it, while
    /// targetPosX, targetPosY and mapId are stored for OnClickMapPointEvent, so a transfer point
    /// can sit at its entrance yet send the hero to its destination. Team markers are named
    /// TEAM_MEMBER_ plus the id and reused if present; every other kind is a new clone named
    /// type_x_y_, with the trailing underscore InitSlgMapInfo matches.
    /// </summary>
    private void CreateMapPoint(ENUM_MAP_POINT_TYPE type, int posX, int posY, int targetPosX , int targetPosY ,  int mapId, string pointName,bool isShowName,int playerId=-1)
    {
        GameObject spriteObj = null;
        //团队成员特殊处理
        if (type == ENUM_MAP_POINT_TYPE.TEAM_MEMBER)
        {
         
            Transform teamPoint = mapWindow.windowData.mapPointParentObj.transform.FindChild(string.Format("{0}_{1}", type,playerId));
            if (teamPoint == null)
            {
                spriteObj = GameObject.Instantiate(mapWindow.windowData.mapPointTemplate) as GameObject;
            }
            else
            {
                spriteObj = teamPoint.gameObject;
            }
        }
        else
        {
            spriteObj = GameObject.Instantiate(mapWindow.windowData.mapPointTemplate) as GameObject;
        }

        

        spriteObj.transform.parent = mapWindow.windowData.mapPointParentObj.transform;
        spriteObj.transform.localPosition = Vector3.zero;
        spriteObj.transform.localScale = Vector3.one;
        if (type == ENUM_MAP_POINT_TYPE.TEAM_MEMBER)
        {
            spriteObj.name = string.Format("{0}_{1}", type, playerId); 
        }
        else
        {
            spriteObj.name = string.Format("{0}_{1}_{2}_", type, posX, posY);
        }
        
        // Grid to texture conversion, so the texture must already be resized to the current zoom.
        spriteObj.transform.localPosition = CalculateSlgMapPointPosition(posX, posY);

        MapPointItemData pointItemData = spriteObj.GetComponent<MapPointItemData>();
        UISpriteObject spt = pointItemData.pointPosSpt.GetComponent<UISpriteObject>();
        pointItemData.pos_x = targetPosX;
        pointItemData.pos_y = targetPosY;
        pointItemData.mapId = mapId;
        pointItemData.nameLbl.text = pointName;
        UIEventListener.Get(spriteObj).onClick = OnClickMapPointEvent;
        UIEventListener.Get(spriteObj).onDrag = OnDragMapEvent;
        Vector3 nameLblSize = Vector3.zero;
        Vector3 boxSize = Vector3.zero;

        // Background and collider follow the label: the background is label size plus 8 each way
        // and the collider width is label width plus 8, keeping its height and depth. Example: a
        // 60 by 20 label gives a 68 by 28 background.
        nameLblSize = NGUIMath.CalculateRelativeWidgetBounds(pointItemData.nameLbl.transform).size;
        pointItemData.bgSprite.SetDimensions(Mathf.RoundToInt(nameLblSize.x) + 8, Mathf.RoundToInt(nameLblSize.y) + 8);
        boxSize = spriteObj.GetComponent<BoxCollider>().size;
        spriteObj.GetComponent<BoxCollider>().size = new Vector3(nameLblSize.x + 8, boxSize.y, boxSize.z);

        // Per type icon and layout. Monster and NPC markers take their visibility from the toggles
        // at creation; NPCs without a shown name hide label and background and get a 13 by 13
        // collider at the origin; gather icons are 20 or 14 pixels by isShowName; boss and box
        // labels sit 31 below the icon; team icons are 20 by 20, with the leader icon only for a
        // leader other than the local player.
        switch (type)
        {
            case ENUM_MAP_POINT_TYPE.MONSTER :
                pointItemData.pointPosSpt.spriteName = "地图-功能图标-怪物点";
                pointItemData.pointPosSpt.MakePixelPerfect();
                spriteObj.SetActive(showMonsterFlag);             
                    break;
            case ENUM_MAP_POINT_TYPE.NPC:
                pointItemData.pointPosSpt.spriteName = "地图-功能图标-NPC点";
                if (isShowName)
                {
                    spriteObj.GetComponent<BoxCollider>().center = new Vector3(0, -13, -1);
                }
                else
                {
                    pointItemData.nameLbl.gameObject.SetActive(false);
                    pointItemData.bgSprite.gameObject.SetActive(false);
                    spriteObj.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
                    spriteObj.GetComponent<BoxCollider>().size = new Vector3(13, 13, 0);
                }
               
                pointItemData.pointPosSpt.MakePixelPerfect();
                spriteObj.SetActive(showNPCFlag);                
                    break;
            case ENUM_MAP_POINT_TYPE.TRANS_POINT:
                pointItemData.pointPosSpt.spriteName = "地图-功能图标-传送点";
                pointItemData.pointPosSpt.MakePixelPerfect();                
                    break;
            case ENUM_MAP_POINT_TYPE.GATHER :
                pointItemData.pointPosSpt.spriteName = "地图-功能图标-跳点";
                pointItemData.pointPosSpt.MakePixelPerfect();
                if (isShowName)
                {
                    pointItemData.pointPosSpt.SetDimensions(20, 20);
                }
                else
                {
                    pointItemData.pointPosSpt.SetDimensions(14, 14);
                }               
                    break;
              case ENUM_MAP_POINT_TYPE.BOSS_BIG:
                pointItemData.pointPosSpt.spriteName = "苍穹变手游-最终BOSS";
                pointItemData.pointPosSpt.MakePixelPerfect();
                pointItemData.nameLbl.transform.localPosition = new Vector3(0,-31,0);
                  break;
              case ENUM_MAP_POINT_TYPE.BOSS_SMALL:
                  pointItemData.pointPosSpt.spriteName = "苍穹变手游-小BOSS";
                pointItemData.pointPosSpt.MakePixelPerfect();
                pointItemData.nameLbl.transform.localPosition = new Vector3(0, -31, 0);
                  break;
              case ENUM_MAP_POINT_TYPE.MONSTER_BOX:
                  pointItemData.pointPosSpt.spriteName = "苍穹变手游-小地图-功能图标-宝箱怪提示";
                pointItemData.pointPosSpt.MakePixelPerfect();
                pointItemData.nameLbl.transform.localPosition = new Vector3(0, -31, 0);
                  break;
              case ENUM_MAP_POINT_TYPE.TEAM_MEMBER:
                    if (playerId != PlayerGameInfo.GetInst().Data.IndexID && TeamManager.GetInstance().isTeamLeader(playerId))
                    {
                        pointItemData.pointPosSpt.spriteName = "苍穹变手游-小地图-功能图标-队长";
                        pointItemData.pointPosSpt.MakePixelPerfect();
                        pointItemData.pointPosSpt.SetDimensions(20, 20);
                    }
                    else
                    {
                        pointItemData.pointPosSpt.spriteName = "苍穹变手游-小地图-功能图标-队员";
                        pointItemData.pointPosSpt.MakePixelPerfect();
                        pointItemData.pointPosSpt.SetDimensions(20, 20);
                    } 
                        break;
        }

        // Measures the label again and repeats the background and collider sizing later through
        // the sprite object's AddCallBack when one exists, otherwise at once. Gather markers stop
        // before MakePixelPerfect so their fixed 20 or 14 size is kept.
        Action callBackEvent = () =>
        {
            nameLblSize = NGUIMath.CalculateRelativeWidgetBounds(pointItemData.nameLbl.transform).size;
            pointItemData.bgSprite.SetDimensions(Mathf.RoundToInt(nameLblSize.x) + 8, Mathf.RoundToInt(nameLblSize.y) + 8);
            boxSize = spriteObj.GetComponent<BoxCollider>().size;
            spriteObj.GetComponent<BoxCollider>().size = new Vector3(nameLblSize.x + 8, boxSize.y, boxSize.z);
            if (spriteObj.name.StartsWith("GATHER"))
	        {
                    return;
	        }
            pointItemData.pointPosSpt.MakePixelPerfect();
        };
        if (spt != null)
        {
            spt.AddCallBack(callBackEvent);
        }
        else
        {
            callBackEvent();
        }
    }

    /// <summary>
    /// Scales grid coordinates to texture pixels: x times texture width over grid width, likewise
    /// for y, with z zero. Example: grid width 400, texture 778, grid x 200 gives 389. It reverses
    /// the scaling in GetMouseWorldPos and needs mapWindow and its texture to exist.
    /// </summary>
    private Vector3 CalculateSlgMapPointPosition(float posx, float posy)
    {
        float width = PathFindingHelp.GetInst().MapWidth;
        float height = PathFindingHelp.GetInst().MapHeight;

        float nowWidth = mapWindow.windowData.slgMapTexture.width;
        float nowHeight = mapWindow.windowData.slgMapTexture.height;

        v3.x = posx * nowWidth / width;
        v3.y = posy * nowHeight / height;
        v3.z = 0;

        return v3;
    }


    /// <summary>
    /// For the current and related maps, each transfer point is drawn at its posx and posz and
    /// labeled with its target map's name; clicking travels to tarx and tarz on tarMapID. Points
    /// whose target map has no config get no marker.
    /// </summary>
    private void InitTransPointMapPoint()
    {
        List<int> mapIdList = new List<int>();

        Table_MapConfigInfo currentMapInfo = TableManager.GetMapConfigInfo(TableManager.curMap.mID);

        mapIdList.Add(TableManager.curMap.mID);
        if (currentMapInfo != null)
        {
            List<int> mapIdList2 = currentMapInfo.RelatedMapsList;
            for (int i = 0; i < mapIdList2.Count; i++)
            {
                mapIdList.Add(mapIdList2[i]);
            }
        }

        for (int j = 0; j < mapIdList.Count; j++)
        {
            var infoListNew = TableManager.GetTransPointByMapId(mapIdList[j]);
            if (infoListNew == null || infoListNew.Count <= 0)
                continue;

            Table_TransPointContent transPoint = null;
            Table_MapConfigInfo mapConfig = null;
            for (int i = 0; i < infoListNew.Count; i++)
            {
                transPoint = infoListNew[i];
                mapConfig = TableManager.GetMapConfigInfo(transPoint.tarMapID);
                if (mapConfig != null)
                {
                    CreateMapPoint(ENUM_MAP_POINT_TYPE.TRANS_POINT, transPoint.posx, transPoint.posz,transPoint.tarx,transPoint.tarz, transPoint.tarMapID, mapConfig.mapNameI18n,true);
                }
            }
        }

    }


    //初始化NPC点
    private void InitNPCMapPoint()
    {
        // Same current plus related map list as the other builders; every NPC from GetNpcList gets
        // a marker, and isShowInMap only decides whether its name is shown.
        List<int> mapIdList = new List<int>();

        Table_MapConfigInfo currentMapInfo = TableManager.GetMapConfigInfo(TableManager.curMap.mID);

        mapIdList.Add(TableManager.curMap.mID);
        if (currentMapInfo != null)
        {
            List<int> mapIdList2 = currentMapInfo.RelatedMapsList;
            for (int i = 0; i < mapIdList2.Count; i++)
            {
                mapIdList.Add(mapIdList2[i]);
            }
        }

        for (int j = 0; j < mapIdList.Count; j++)
        {
            Table_NpcContent[] _infoList = TableManager.GetNpcList(mapIdList[j]);
            if (_infoList == null || _infoList.Length <= 0)
                continue;

            for (int i = 0; i < _infoList.Length; i++)
            {
                Table_NpcContent npcInfo = _infoList[i];
                CreateMapPoint(ENUM_MAP_POINT_TYPE.NPC, npcInfo.x, npcInfo.y,npcInfo.x,npcInfo.y, mapIdList[j], npcInfo.name,npcInfo.isShowInMap);
            }
        }
    }


    /// <summary>
    /// 初始化云威采集物
    /// </summary>
    /// <param name="list"></param>
    public void InitYWGather(List<YWGatherInfo> list)
    {
        // A null or empty list returns before ClearGather, so earlier gather markers stay; a
        // closed window also returns. Otherwise every GATHER marker is replaced from the new list,
        // each on the current map with a fixed label and isBig choosing the 20 or 14 pixel icon.
        if (list == null || list.Count <= 0)
        {
            return;
        }
        if (!GetInstance().IsOpen)
            return;



        ClearGather();

        YWGatherInfo monster = null;

        for (int i = 0; i < list.Count; i++)
        {
            monster = list[i];

            CreateMapPoint(ENUM_MAP_POINT_TYPE.GATHER, monster.x, monster.y, monster.x, monster.y, TableManager.curMap.mID, StringUtil.GetText("采集物"), monster.isBig);

        }
    }

    /// <summary>
    /// 初始化队员
    /// </summary>
    /// <param name="player"></param>
    public void InitTeamMember(PlayerInfo player)
    {
        // Needs the window loaded and built; CreateMapPoint reuses this player's marker by name,
        // so repeated calls move it rather than duplicate it.
        if (!LoadOver)
            return;
        if (player == null || mapWindow == null || mapWindow.windowData == null)
            return;

        CreateMapPoint(ENUM_MAP_POINT_TYPE.TEAM_MEMBER, player.m_playerPosX, player.m_playerPosY, player.m_playerPosX,player.m_playerPosY,  TableManager.curMap.mID, player.m_playerName,true, player.m_playerID);
    }

    /// <summary>
    /// Live update of the hero icon and teammates. It moves and rotates the hero icon as
    /// SetHeroToCenter does but leaves the container in place, then moves the marker of every
    /// teammate with a live actor other than the local player to that actor's position; teammates
    /// with no actor lose their marker.
    /// </summary>
    public void RefreshMyHeroPositionInSlgMap()
    {
        if (!IsOpen)
            return;

        if (!LoadOver)
            return;

        if (mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.myHeroSprite == null)
            return;

        Pawn myhero = ActorsManager.Instance.SelfPawn;
        if (myhero != null)
        {
            mapWindow.windowData.myHeroSprite.transform.localPosition = CalculateSlgMapPointPosition(myhero.Postion.x, myhero.Postion.z);

            float localAngle = myhero.ActorModule.GetGameObject().transform.localRotation.eulerAngles.y;
            mapWindow.windowData.myHeroSprite.transform.localRotation = Quaternion.Euler(Vector3.forward * (360 - localAngle));
        }
        //刷新队员位置
        if (TeamManager.isInteam && PlayerGameInfo.GetInst().Data != null)
        {

            //需要显示的成员列表 
            //做这个list是为了不改变TeamManager.teamList 的值
            list.Clear();
            list.AddRange(TeamManager.teamMemberList.Values);

            //刷新成员列表 
            for (int i = 0; i < list.Count; i++)
            {

                // Lookup by the team entry's id cast to int; the local player's own entry is
                // skipped below.
                Actor actor = ActorsManager.Instance.GetActorById((int)list[i].m_playerID);
                if (actor != null)
                {

                    if (list[i].m_playerID != PlayerGameInfo.GetInst().Data.IndexID)
                    {
                        Pawn pawn = actor  as Pawn;

                        teamInfo = new PlayerInfo();
                        teamInfo.m_playerID = list[i].m_playerID;
                        teamInfo.m_playerName = list[i].m_playerName;
                        teamInfo.m_playerAtMapID = list[i].m_playerAtMapID;
                        // The float world position is truncated toward zero, and world z becomes
                        // the map's y.
                        teamInfo.m_playerPosX = (int)pawn.ActorModule.Position.x;
                        teamInfo.m_playerPosY = (int)pawn.ActorModule.Position.z;
                        InitTeamMember(teamInfo);
                    }

                }
                else
                {
                    //队员信息仍然存在于小地图的时候，但是获取不到这个队友
                    //这个时候需要手动移除界面上的队友
                    ClearTeamMember(false,list[i].m_playerID);
                }
            }

        }
    }

    /// <summary>
    /// Travels to the marker's stored target rather than its drawn position; an object without
    /// MapPointItemData shows message 10019001 instead.
    /// </summary>
    private void OnClickMapPointEvent(GameObject obj)
    {
        MapPointItemData pointItem =obj.GetComponent<MapPointItemData>();


        if (pointItem == null)
        {
            SystemMessageManager.GetInst().Msg(10019001, 2);
            return;
        }

        Pawn myhero = ActorsManager.Instance.SelfPawn;
        if (myhero != null)
        {
            ActorsManager.Instance.SelfPawn.AutoGoToPos(myhero.ActorId, pointItem.pos_x, pointItem.pos_y, pointItem.mapId, -1,string.Empty);
        }
    }

    /// <summary>
    /// Redraws the travel path as arrow markers. Old path markers are removed first, and a null or
    /// empty path leaves none. The path is thinned to every fourth node plus the final node; each
    /// marker after the first sits at the midpoint of its segment and is rotated along it.
    /// </summary>
    public void UpdateTrackPath(List<Node> pathList)
    {
        if (mapWindow == null || mapWindow.windowData == null)
            return;
        ClearPath();

        if (pathList == null || pathList.Count <= 0)
            return;
        string strTag = string.Empty;

        MapPointItemData pointItem = null;

        List<Node> mergerPathList = new List<Node>();
        int tag = 0;
        bool isLastNode = false;
        // Sampling example: 10 nodes give indices 0, 4 and 8, and since 8 is not the last index
        // node 9 is appended, giving 4 markers; 9 nodes give 0, 4 and 8 with 8 last, so nothing is
        // appended.
        for (int i = 0; i < pathList.Count; i++)
        {

            if (tag <= pathList.Count - 1)
            {
                mergerPathList.Add(pathList[tag]);
                if (tag == pathList.Count - 1)
                {
                    isLastNode = true;
                }
            }
            else
            {
                break;
            }

            tag += 4;
        }

        if (!isLastNode)
            mergerPathList.Add(pathList[pathList.Count - 1]);



        // Node.Init stands for no previous node, so the first sampled node is placed on its own
        // position with no rotation.
        Node preNode = Node.Init;
        for (int i = 0; i < mergerPathList.Count; i++)
        {
            Node node = mergerPathList[i];
            strTag = string.Format("TAG_PATH_{0}_{1}", node.x, node.y);
            GameObject spriteObj = GameObject.Instantiate(mapWindow.windowData.mapPathPointTemplate) as GameObject;
            spriteObj.transform.parent = mapWindow.windowData.mapPointParentObj.transform;
            spriteObj.transform.localPosition = Vector3.zero;
            spriteObj.transform.localScale = Vector3.one;
            // The TAG_PATH_ prefix is what ClearPath matches.
            spriteObj.name = strTag;

            pointItem = spriteObj.GetComponent<MapPointItemData>();

            pointItem.pos_x = node.x;
            pointItem.pos_y = node.y;
            pointItem.mapId = TableManager.curMap.mID;

            UIEventListener.Get(spriteObj).onClick = OnClickMapPointEvent;



            spriteObj.transform.localScale = new Vector3(1.7f, 1.7f, 0);

            if (preNode != Node.Init)
            {
                // Node coordinates are multiplied by 0.1 before the grid to texture conversion.
                // The angle is Atan2 of the segment direction in degrees, so a segment pointing
                // straight up gives 90.
                Vector2 fromV2 = new Vector2(preNode.x * 0.1f, preNode.y * 0.1f);
                Vector2 toV2 = new Vector2(node.x * 0.1f, node.y * 0.1f);

                Vector2 p = toV2 - fromV2;
                p.Normalize();
                float angle = Mathf.Atan2(p.y, p.x) * 180 / 3.1415927F;
                Vector2 p2 = (fromV2 + toV2)*0.5f;
                
                spriteObj.transform.localPosition = CalculateSlgMapPointPosition(p2.x, p2.y);
                spriteObj.transform.localRotation = Quaternion.Euler(Vector3.forward * angle);
            }
            else
            {
                spriteObj.transform.localPosition = CalculateSlgMapPointPosition(node.x * 0.1f, node.y * 0.1f);
            }

            preNode = node;
        }

        mergerPathList.Clear();
        mergerPathList = null;
    }

    /// <summary>
    /// Destroys every child of the marker parent whose name starts with TAG_PATH_; destruction is
    /// deferred to the end of the frame, so walking up to the initial childCount stays valid.
    /// </summary>
    public void ClearPath()
    {

        if (mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.mapPointParentObj == null)
            return;
        int childCount = mapWindow.windowData.mapPointParentObj.transform.childCount;


        Transform trans = null;
        for (int i = 0; i < childCount; i++)
        {
            trans = mapWindow.windowData.mapPointParentObj.transform.GetChild(i);
            if (trans != null)
            {
                if (trans.name.StartsWith("TAG_PATH_"))
                {
                    GameObject.DestroyObject(trans.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 清除采集物
    /// </summary>
    public void ClearGather()
    {
        // Destroys every GATHER_ marker; when the window is not built, childCount stays 0 and
        // nothing happens.
        Transform trans = null;
        if (mapWindow != null && mapWindow.windowData != null && mapWindow.windowData.mapPointParentObj != null)
        {
            trans = mapWindow.windowData.mapPointParentObj.transform;
        }
        int childCount=0;

        if (trans != null)
        {
            childCount = trans.childCount;
        }

        Transform trans2 = null;
        for (int i = 0; i < childCount; i++)
        {
            if (trans != null)
            {
                trans2 = trans.GetChild(i); 
            }
            if (trans2 != null)
            {
                if (trans2.name.StartsWith("GATHER_"))
                {
                    GameObject.DestroyObject(trans2.gameObject);
                }
            }
        }
    }


    /// <summary>
    /// 清除一个或所有队友的地图点
    /// </summary>
    /// <param name="delAll"> </param>
    /// <param name="playerId"></param>
    public void ClearTeamMember(bool delAll, int playerId)
    {
        // Removes team markers: all of them when delAll is true, otherwise those whose name starts
        // with TEAM_MEMBER_ followed by playerId. Requires LoadOver and a built window, and any
        // exception inside the loop is caught and ignored.
        if (!LoadOver)
            return;

        //只有窗口创建了，才能调用这个方法

        if (mapWindow == null || mapWindow.windowData == null || mapWindow.windowData.mapPointParentObj == null)
            return;

        try
        {

            int childCount = mapWindow.windowData.mapPointParentObj.transform.childCount;
            Transform trans = null;

            if (mapWindow == null || mapWindow.windowData == null)
                return;

            for (int i = 0; i < childCount; i++)
            {
                trans = mapWindow.windowData.mapPointParentObj.transform.GetChild(i);
                if (trans != null)
                {
                    if (delAll)
                    {
                        if (trans.name.StartsWith("TEAM_MEMBER_"))
                        {
                            GameObject.DestroyObject(trans.gameObject);
                        }
                    }
                    else
                    {
                        if (trans.name.StartsWith("TEAM_MEMBER_" + playerId))
                        {
                            GameObject.DestroyObject(trans.gameObject);
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends a RequestCommand holding only the value 15017 through Net.
    /// </summary>
    public void Send_15017()
    {
        RequestCommand req = new RequestCommand();
        req.add(15017);
        Net.VSendMessage(req);
    }

    /// <summary>
    /// Sends a RequestCommand holding only the value 15019 through Net.
    /// </summary>
    public void Send_15019()
    {
        RequestCommand req = new RequestCommand();
        req.add(15019);
        Net.VSendMessage(req);
    }
}
