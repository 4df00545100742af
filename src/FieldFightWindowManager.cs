using System;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;

/// <summary>
/// The field battle window and the field battle state: IsStartFieldFight while the player is on
/// the way into a field battle, IsTimeToStartYW while the field battle activity is open. The window
/// asks for the field battle's state (91001) and shows its maps from the answer
/// (FieldFightCalcWindowManager.fightInfo); a map point opens its dialog, whose go and detail
/// buttons lead to the move dialog, whose transfer starts the field battle (IsStartFieldFight) and
/// goes to the map: entering it, CheckFieldFightIsTabLine moves the hero onto the field battle line.
/// </summary>
public class FieldFightWindowManager : BaseUIWindowManager
{
    private static FieldFightWindowManager instance;
    private FieldFightWindow window;
    private FieldFightWindowData data;

    public bool IsStartFieldFight;
    public bool IsTimeToStartYW;
    // The map point whose dialogs are open.
    private FieldFightMapPointData selectedPoint;

    public static FieldFightWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new FieldFightWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/FieldFightWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
    }

    /// <summary>
    /// Opens the window; fromMainWindow tells whether the main window's button opened it, and is
    /// passed on as the open parameter.
    /// </summary>
    public void Open(bool fromMainWindow)
    {
        Open(null, fromMainWindow);
    }

    /// <summary>
    /// Asks to move onto the field battle form of the current line.
    /// </summary>
    public void ChangeFieldFightServerLine()
    {
        MainWindowManager.GetInstance().TabServerLineRightNow(ServerLineManager.GetInstance().serverLine, 1);
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<FieldFightWindowData>(m_aObj);
            tm = data;
            window = new FieldFightWindow();
            window.Init(data);
            AddWindowToList(window);

            for (int i = 0; i < data.mapPointList.Count; i++)
            {
                FieldFightMapPointData point = data.mapPointList[i];
                UIEventListener.Get(point.gameObject).onClick = delegate { OpenGoToDialog(point); };
            }
            UIEventListener.Get(data.goToDialogUI.closeBtn).onClick = delegate { data.goToDialogUI.currentObj.SetActive(false); };
            UIEventListener.Get(data.goToDialogUI.goToBtn).onClick = delegate { OpenMoveDialog(); };
            UIEventListener.Get(data.goToDialogUI.detailBtn).onClick = delegate { OpenDetailDialog(); };
            UIEventListener.Get(data.detailDialogUI.closeBtn).onClick = delegate { data.detailDialogUI.current.SetActive(false); };
            UIEventListener.Get(data.detailDialogUI.rightNowJoinBattleBtn).onClick = delegate { OpenMoveDialog(); };
            UIEventListener.Get(data.moveDialogUI.closeBtn).onClick = delegate { data.moveDialogUI.current.SetActive(false); };
            UIEventListener.Get(data.moveDialogUI.transBtn).onClick = delegate { TransToFieldFight(); };
            InitFieldFightUI();

            UI_RequestFieldFightInfo request = (UI_RequestFieldFightInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_FieldFight);
            request.type = 1;
            CommandManager.GetIns().VQueueCommand(request);
        }
        OnOpenCallBack();
    }

    /// <summary>
    /// Shows the field battle's state and each map point's map name and state (0 none, 1 fighting,
    /// 2 over; a map the state doesn't hold shows none); does nothing while the window is not loaded.
    /// </summary>
    public void InitFieldFightUI()
    {
        if (data == null)
        {
            return;
        }
        FieldFightInfo info = FieldFightCalcWindowManager.GetInstance().fightInfo;
        data.fightTitleLbl.text = StateText(info.fightState);
        data.noticeFightTimeLbl.text = StringUtil.GetText("剩余时间：{0}", TimeSpan.FromMilliseconds(info.reaminTime).ToString(@"hh\:mm\:ss"));
        for (int i = 0; i < data.mapPointList.Count; i++)
        {
            FieldFightMapPointData point = data.mapPointList[i];
            FieldFightMapInfo mapInfo = null;
            info.mapInfoDir.TryGetValue(point.mapId, out mapInfo);
            point.nameLbl.text = string.Format("{0} {1}", MapName(point.mapId), StateText(mapInfo == null ? (byte)0 : mapInfo.state));
        }
    }

    private string StateText(byte state)
    {
        switch (state)
        {
            case 1:
                return StringUtil.GetText("争夺中");
            case 2:
                return StringUtil.GetText("已结束");
            default:
                return StringUtil.GetText("未开始");
        }
    }

    private string MapName(int mapId)
    {
        Table_MapInfo map = TableManager.GetMapInfo(mapId);
        return map == null ? string.Empty : map.mapname;
    }

    /// <summary>
    /// The map point's dialog: its map, the families ranked there (the rows beyond the ranking
    /// empty; none ranked shows noDataObj), the go and detail buttons.
    /// </summary>
    private void OpenGoToDialog(FieldFightMapPointData point)
    {
        selectedPoint = point;
        FieldFightMapInfo mapInfo = null;
        FieldFightCalcWindowManager.GetInstance().fightInfo.mapInfoDir.TryGetValue(point.mapId, out mapInfo);
        int count = mapInfo == null ? 0 : mapInfo.rankingList.Count;
        data.goToDialogUI.currentObj.SetActive(true);
        data.goToDialogUI.titleLbl.text = MapName(point.mapId);
        data.goToDialogUI.noDataObj.SetActive(count == 0);
        for (int i = 0; i < data.goToDialogUI.rankingLblList.Count; i++)
        {
            data.goToDialogUI.rankingLblList[i].text = i < count ? string.Format("{0}. {1}", mapInfo.rankingList[i].raningId, mapInfo.rankingList[i].jiaZuName) : string.Empty;
        }
    }

    /// <summary>
    /// The detail dialog: the field battle's start time, and the join button.
    /// </summary>
    private void OpenDetailDialog()
    {
        long startTimeMs = FieldFightCalcWindowManager.GetInstance().fightInfo.startTimeMs;
        data.detailDialogUI.current.SetActive(true);
        data.detailDialogUI.startTimeLbl.text = StringUtil.GetText("开始时间：{0}", new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(startTimeMs).ToLocalTime().ToString("HH:mm"));
    }

    /// <summary>
    /// The move dialog of the chosen map point, in place of the go and detail dialogs.
    /// </summary>
    private void OpenMoveDialog()
    {
        data.goToDialogUI.currentObj.SetActive(false);
        data.detailDialogUI.current.SetActive(false);
        data.moveDialogUI.current.SetActive(true);
        data.moveDialogUI.targetPointLbl.text = MapName(selectedPoint.mapId);
    }

    /// <summary>
    /// Transfers to the chosen map point with a transfer item (72), starting the field battle; with
    /// none, the purchase dialog offers the transfer, which starts it (Dialog, with 1).
    /// </summary>
    private void TransToFieldFight()
    {
        FieldFightMapPointData point = selectedPoint;
        Close();
        if (PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(72) <= 0)
        {
            Dialog.ShowPurchaseDiamondToTransDialog(point.mapId, point.x, point.y, null, WindowSoundSource.FieldFight, 1);
            return;
        }
        IsStartFieldFight = true;
        OnTransScene cmd = (OnTransScene)TEngineFactory.CreateCommand(CommandType.eCmdType_TransSence);
        cmd.m_sMapId = (short)point.mapId;
        cmd.m_sPosX = (short)point.x;
        cmd.m_sPosY = (short)point.y;
        cmd.useItem = true;
        CommandManager.GetIns().VQueueCommand(cmd);
        SoundManager.Play(205, WindowSoundSource.FieldFight, true);
    }

    public override void Close()
    {
        RemoveWindowFromList(window);
        base.Close();
        if (window != null)
        {
            window.Clean();
            window = null;
        }
        data = null;
    }
}
