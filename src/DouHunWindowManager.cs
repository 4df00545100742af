using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

/// <summary>
/// The fighting-soul (斗魂) window and the player's practice state. The server sends the node
/// reached (69002), the outcome of a practice step (69004) or realm breach (69007) and the
/// attribute values (69029); UIDouHunNetLogic hands them here.
///
/// A realm (Table_SoulFightContent) has nodes (its nodeslist, shown as stars), each node has
/// levels (levellist, with levelId 1 upward). Level 0 at a node means none of its levels is done.
/// Practice raises the next level; once the last level of the realm's last node is done, the realm
/// must be broken through (a breach), which leads to level 0 of the first node of the next realm.
/// </summary>
public class DouHunWindowManager : BaseUIWindowManager
{
    /// <summary>
    /// Where the player stands: realm, node and level reached. orderNum is the node's star number
    /// and props the attributes of that level ("type:value" pairs), both filled where the tables
    /// give them.
    /// </summary>
    public class NodeLevelInfo
    {
        public int realmId;
        public int nodeId;
        public int nodeLevel;
        public int orderNum;
        public string props = string.Empty;
    }

    public class DouHunInfo
    {
        public NodeLevelInfo nodeLevelInfo;
        /// <summary>
        /// The last level of the last realm is done.
        /// </summary>
        public bool allCompleted;
        /// <summary>
        /// Every level of the realm is done and the next realm waits for a breach.
        /// </summary>
        public bool canBreach;
    }

    /// <summary>
    /// One attribute the fighting soul gives: its property type and value.
    /// </summary>
    public class DouHunPropInfo
    {
        public int key;
        public int propValue;
    }

    /// <summary>
    /// What the window shows: the overview, the practice or breach panel, the realm pages, or a
    /// success panel.
    /// </summary>
    public enum ShowViewType
    {
        Init,
        Practice,
        Breach,
        QueryRealm,
        Success,
    }

    /// <summary>
    /// Effect resources LoadEffect puts on a node: the dimmed connection lines between level balls,
    /// and the twisting effect on the ball being practised.
    /// </summary>
    public const string GREY_CONNECTION = "UI/Effect/DouHun_GreyConnection";
    public const string NIUDONG_EFFECT = "UI/Effect/DouHun_NiuDong";

    // The open window sets these (DouHunWindow.AddListenerEvent); they are called only while the
    // window is open and are cleared when it closes.
    public static Action<bool> PracticeSuccess;
    public static Action BreachSuccess;
    public static Action SetCurrRealmInfo;
    public static Action UpdateDouQi;
    public static Action UpdateCombat;
    public static Action OnStopPlayNiuDongEffect;
    public static Action<GameObject, RealmNodePath.RealmNode, bool> OnLoadWindowEffectOver;
    public static Action AutoPracticeOrBreach;
    public static Action RefreshProp;

    private static DouHunWindowManager instance;
    private DouHunWindow window;
    private DouHunWindowData data;

    private DouHunInfo info;
    private List<DouHunPropInfo> propInfoList = new List<DouHunPropInfo>();
    private ShowViewType currShowViewType = ShowViewType.Init;
    private bool isAutoPracticeOrBreach;

    public static DouHunWindowManager GetInst()
    {
        if (instance == null)
        {
            instance = new DouHunWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/DouhunWindow";
        WindowType = UIWindowType.DOU_HUN;
        FullScreen = true;
        AddNodeSuccessRate = 0;
        AddBigNodeSuccessRate = 0;
        AddBreachSuccessRate = 0;
        BreachCountDown = 5;
        BtnResetStateTime = 1f;
    }

    /// <summary>
    /// The player's state; null until the server's first reply (69002).
    /// </summary>
    public DouHunInfo Info
    {
        get { return info; }
    }

    /// <summary>
    /// The realm, node and level reached, which the 3D scene walks to.
    /// </summary>
    public NodeLevelInfo CurrNodeLevelInfo
    {
        get { return info != null ? info.nodeLevelInfo : null; }
    }

    /// <summary>
    /// Whether the module is open for the player (login data, 69010, or the role window's guide).
    /// </summary>
    public bool IsModuleOpened { get; set; }

    public ShowViewType CurrShowViewType
    {
        get { return currShowViewType; }
        set { currShowViewType = value; }
    }

    /// <summary>
    /// The player chose automatic practice and breach (the window's toggle).
    /// </summary>
    public bool IsAutoPracticeOrBreach
    {
        get { return isAutoPracticeOrBreach; }
        set { isAutoPracticeOrBreach = value; }
    }

    /// <summary>
    /// The player pressed the practice button himself at least once.
    /// </summary>
    public bool IsClickPractice { get; set; }

    /// <summary>
    /// Bonuses on the success rate of a practice step, of the last (big) level of a node and of a
    /// breach, in hundredths of a percent like the table's succRate.
    /// </summary>
    public int AddNodeSuccessRate { get; set; }
    public int AddBigNodeSuccessRate { get; set; }
    public int AddBreachSuccessRate { get; set; }

    /// <summary>
    /// Seconds the success panel waits before it confirms itself.
    /// </summary>
    public int BreachCountDown { get; set; }

    /// <summary>
    /// Seconds after the douqi has landed before the buttons are refreshed.
    /// </summary>
    public float BtnResetStateTime { get; set; }

    /// <summary>
    /// Whether the last practice step gave a skill, and which.
    /// </summary>
    public bool LastIsSkillUp { get; private set; }
    public int LastLevelUpSkillID { get; private set; }

    /// <summary>
    /// The attribute values the server last sent (69029).
    /// </summary>
    public List<DouHunPropInfo> PropInfoList
    {
        get { return propInfoList; }
        set { propInfoList = value ?? new List<DouHunPropInfo>(); }
    }

    /// <summary>
    /// The skill the next practice step gives the player's occupation, 0 when it gives attributes.
    /// </summary>
    public int NextNodeLevelSkillId
    {
        get
        {
            NodeLevelInfo next = GetNextNodeLevelInfo();
            if (next == null)
            {
                return 0;
            }
            return GetLevelSkillId(next);
        }
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            if (info == null)
            {
                // The window needs a position before the server's reply; realm 10000 starts at
                // level 0 of node 10001.
                DouHunInfo start = new DouHunInfo();
                start.nodeLevelInfo = new NodeLevelInfo();
                start.nodeLevelInfo.realmId = 10000;
                start.nodeLevelInfo.nodeId = 10001;
                start.nodeLevelInfo.nodeLevel = 0;
                SetInfo(start);
            }
            // The window shows the server's latest state.
            CommandManager.GetIns().VQueueCommand(new UI_DouHunInit());

            data = UIObject.AddAndCreateConnection<DouHunWindowData>(m_aObj);
            tm = data;
            window = new DouHunWindow();
            window.Init(data);
            AddWindowToList(window);
        }
        OnOpenCallBack();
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
        currShowViewType = ShowViewType.Init;
        PracticeSuccess = null;
        BreachSuccess = null;
        SetCurrRealmInfo = null;
        UpdateDouQi = null;
        UpdateCombat = null;
        OnStopPlayNiuDongEffect = null;
        OnLoadWindowEffectOver = null;
        AutoPracticeOrBreach = null;
        RefreshProp = null;
    }

    /// <summary>
    /// The server's state (69002).
    /// </summary>
    public void Init(DouHunInfo douHunInfo)
    {
        if (douHunInfo == null || douHunInfo.nodeLevelInfo == null)
        {
            return;
        }
        SetInfo(douHunInfo);
        if (IsOpen && SetCurrRealmInfo != null)
        {
            SetCurrRealmInfo();
        }
    }

    private void SetInfo(DouHunInfo douHunInfo)
    {
        info = douHunInfo;
        FillNodeLevelInfo(info.nodeLevelInfo);
        // At the end of a realm the next step is its breach, if there is a next realm.
        info.canBreach = !info.allCompleted && IsRealmCompleted(info.nodeLevelInfo)
            && TableManager.GetNextSoulfightContent(info.nodeLevelInfo.realmId) != null;
        if (!info.canBreach && GetNextNodeLevelInfo() == null && TableManager.GetSoulfightContent(info.nodeLevelInfo.realmId) != null)
        {
            info.allCompleted = true;
        }
    }

    public bool CanBreach()
    {
        return info != null && info.canBreach;
    }

    /// <summary>
    /// Nothing is left to practice or break through.
    /// </summary>
    public bool IsMaxLevel()
    {
        if (info == null || info.nodeLevelInfo == null)
        {
            return false;
        }
        return info.allCompleted || (!info.canBreach && GetNextNodeLevelInfo() == null);
    }

    /// <summary>
    /// Whether star and realm names should show the step after the current node: true when the
    /// realm is done and no breach is pending (broken through already) while the state still names
    /// the realm's last node.
    /// </summary>
    public bool ShowNextInfo()
    {
        if (info == null || info.nodeLevelInfo == null || info.canBreach || info.allCompleted)
        {
            return false;
        }
        return IsRealmCompleted(info.nodeLevelInfo) && GetNextNodeLevelInfo() != null;
    }

    /// <summary>
    /// The step after the player's current one.
    /// </summary>
    public NodeLevelInfo GetNextNodeLevelInfo()
    {
        if (info == null || info.nodeLevelInfo == null)
        {
            return null;
        }
        NodeLevelInfo current = info.nodeLevelInfo;
        return GetNextNodeLevelInfo(current.realmId, current.nodeId, current.nodeLevel);
    }

    /// <summary>
    /// The step after the given level: the next level of the node, else the first level of the
    /// next node, else the first level of the next realm's first node; null after the last.
    /// </summary>
    public NodeLevelInfo GetNextNodeLevelInfo(int realmId, int nodeId, int nodeLevel)
    {
        Table_SoulFightContent content = TableManager.GetSoulfightContent(realmId);
        if (content == null)
        {
            return null;
        }
        int nodeIndex = content.GetIndexByNodeId(nodeId);
        if (nodeIndex < 0)
        {
            return null;
        }
        Table_SoulFightNode node = content.nodeslist[nodeIndex];
        int levelIndex = node.GetIndexByLevelId(nodeLevel);
        if (levelIndex + 1 < node.levellist.Count)
        {
            return NewNodeLevelInfo(content, node, node.levellist[levelIndex + 1]);
        }
        for (int i = nodeIndex + 1; i < content.nodeslist.Count; i++)
        {
            Table_SoulFightNode nextNode = content.nodeslist[i];
            if (nextNode.levellist.Count > 0)
            {
                return NewNodeLevelInfo(content, nextNode, nextNode.levellist[0]);
            }
        }
        Table_SoulFightContent nextContent = TableManager.GetNextSoulfightContent(realmId);
        while (nextContent != null)
        {
            for (int i = 0; i < nextContent.nodeslist.Count; i++)
            {
                Table_SoulFightNode nextNode = nextContent.nodeslist[i];
                if (nextNode.levellist.Count > 0)
                {
                    return NewNodeLevelInfo(nextContent, nextNode, nextNode.levellist[0]);
                }
            }
            nextContent = TableManager.GetNextSoulfightContent(nextContent.id);
        }
        return null;
    }

    private static NodeLevelInfo NewNodeLevelInfo(Table_SoulFightContent content, Table_SoulFightNode node, Table_SoulFightNodeLevels level)
    {
        NodeLevelInfo next = new NodeLevelInfo();
        next.realmId = content.id;
        next.nodeId = node.nodeId;
        next.nodeLevel = level.levelId;
        next.orderNum = node.orderNum;
        next.props = level.props ?? string.Empty;
        return next;
    }

    /// <summary>
    /// Fills orderNum and props of a state from the tables.
    /// </summary>
    private static void FillNodeLevelInfo(NodeLevelInfo nodeLevelInfo)
    {
        Table_SoulFightContent content = TableManager.GetSoulfightContent(nodeLevelInfo.realmId);
        if (content == null)
        {
            return;
        }
        Table_SoulFightNode node = content.GetRealmNodeByNodeId(nodeLevelInfo.nodeId);
        if (node == null)
        {
            return;
        }
        nodeLevelInfo.orderNum = node.orderNum;
        Table_SoulFightNodeLevels level = node.GetNodeLevelByLevelId(nodeLevelInfo.nodeLevel);
        nodeLevelInfo.props = level != null && level.props != null ? level.props : string.Empty;
    }

    /// <summary>
    /// Every level of the state's node is done and the node is the realm's last.
    /// </summary>
    private static bool IsRealmCompleted(NodeLevelInfo nodeLevelInfo)
    {
        Table_SoulFightContent content = TableManager.GetSoulfightContent(nodeLevelInfo.realmId);
        if (content == null || content.nodeslist.Count == 0)
        {
            return false;
        }
        int nodeIndex = content.GetIndexByNodeId(nodeLevelInfo.nodeId);
        if (nodeIndex != content.nodeslist.Count - 1)
        {
            return false;
        }
        return IsNodeCompleted(content.nodeslist[nodeIndex], nodeLevelInfo.nodeLevel);
    }

    private static bool IsNodeCompleted(Table_SoulFightNode node, int nodeLevel)
    {
        return node.levellist.Count > 0 && node.GetIndexByLevelId(nodeLevel) == node.levellist.Count - 1;
    }

    private static int GetLevelSkillId(NodeLevelInfo nodeLevelInfo)
    {
        if (PlayerGameInfo.GetInst().Data == null)
        {
            return 0;
        }
        Table_SoulFightContent content = TableManager.GetSoulfightContent(nodeLevelInfo.realmId);
        if (content == null)
        {
            return 0;
        }
        Table_SoulFightNode node = content.GetRealmNodeByNodeId(nodeLevelInfo.nodeId);
        if (node == null)
        {
            return 0;
        }
        Table_SoulFightNodeLevels level = node.GetNodeLevelByLevelId(nodeLevelInfo.nodeLevel);
        if (level == null || string.IsNullOrEmpty(level.skillId))
        {
            return 0;
        }
        int skillId;
        string[] ids = level.skillId.Split(',');
        int index = PlayerGameInfo.GetInst().Data.Occupation - 1;
        if (index < 0 || index >= ids.Length || !int.TryParse(ids[index], out skillId))
        {
            return 0;
        }
        return skillId;
    }

    /// <summary>
    /// The attribute value of the given property type, or null when the server sent none.
    /// </summary>
    public DouHunPropInfo GetPropInfo(int key)
    {
        for (int i = 0; i < propInfoList.Count; i++)
        {
            if (propInfoList[i].key == key)
            {
                return propInfoList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A practice step succeeded (69004): the player stands on the next level.
    /// </summary>
    public void NodeLevelUpSuccess()
    {
        NodeLevelInfo next = GetNextNodeLevelInfo();
        bool isNodeUp = false;
        LastIsSkillUp = false;
        LastLevelUpSkillID = 0;
        if (next != null && info != null)
        {
            info.nodeLevelInfo = next;
            int skillId = GetLevelSkillId(next);
            LastIsSkillUp = skillId != 0;
            LastLevelUpSkillID = skillId;
            Table_SoulFightContent content = TableManager.GetSoulfightContent(next.realmId);
            Table_SoulFightNode node = content != null ? content.GetRealmNodeByNodeId(next.nodeId) : null;
            isNodeUp = node != null && IsNodeCompleted(node, next.nodeLevel);
            SetInfo(info);
            if (PlayerGameInfo.GetInst().Data != null)
            {
                PlayerGameInfo.GetInst().Data.DouHun = next.nodeId;
            }
        }
        if (IsOpen && PracticeSuccess != null)
        {
            PracticeSuccess(isNodeUp);
        }
    }

    /// <summary>
    /// A practice step failed: the buttons come back.
    /// </summary>
    public void NodeLevelUpFailed()
    {
        if (IsOpen && window != null)
        {
            window.UpdatePracticeOrBreachButtonAndTips();
        }
    }

    /// <summary>
    /// A breach succeeded (69007): the player stands at level 0 of the next realm's first node.
    /// </summary>
    public void RealmBreachSuccess()
    {
        if (info != null && info.nodeLevelInfo != null)
        {
            Table_SoulFightContent nextContent = TableManager.GetNextSoulfightContent(info.nodeLevelInfo.realmId);
            if (nextContent != null && nextContent.nodeslist.Count > 0)
            {
                NodeLevelInfo start = new NodeLevelInfo();
                start.realmId = nextContent.id;
                start.nodeId = nextContent.nodeslist[0].nodeId;
                start.nodeLevel = 0;
                info.nodeLevelInfo = start;
                info.canBreach = false;
                SetInfo(info);
                if (PlayerGameInfo.GetInst().Data != null)
                {
                    PlayerGameInfo.GetInst().Data.DouHun = start.nodeId;
                }
            }
            else
            {
                info.canBreach = false;
                info.allCompleted = true;
            }
        }
        if (IsOpen && BreachSuccess != null)
        {
            BreachSuccess();
        }
    }

    public void RealmBreachFailed()
    {
        NodeLevelUpFailed();
    }

    /// <summary>
    /// Sends the practice step, or the breach when one is due. UIDouHunNetLogic sends the step
    /// (69003); the breach request goes out as 69006, the opcode before its reply 69007.
    /// </summary>
    public void NetSendPracticeOrBreach()
    {
        if (CanBreach())
        {
            RequestCommand request = new RequestCommand();
            request.add(69006);
            Net.VSendMessage(request);
        }
        else
        {
            CommandManager.GetIns().VQueueCommand(new UI_DouHunLevelUp());
        }
    }

    /// <summary>
    /// Automatic practice is offered while something is left to practice.
    /// </summary>
    public bool CanAutoPractice()
    {
        return info != null && !IsMaxLevel();
    }

    public bool CanAutoPracticeOrBreach()
    {
        return IsOpen && isAutoPracticeOrBreach && CanAutoPractice();
    }

    public void StartAutoPracticeOrBreach()
    {
        if (IsOpen && AutoPracticeOrBreach != null)
        {
            AutoPracticeOrBreach();
        }
    }

    public void EndAutoPracticeOrBreach()
    {
        isAutoPracticeOrBreach = false;
        if (data != null && data.autoPractice != null)
        {
            data.autoPractice.value = false;
        }
    }

    public void StopPlayNiuDongEffect()
    {
        if (IsOpen && OnStopPlayNiuDongEffect != null)
        {
            OnStopPlayNiuDongEffect();
        }
    }

    public void OnUpdateDouQi()
    {
        if (IsOpen && UpdateDouQi != null)
        {
            UpdateDouQi();
        }
    }

    public void OnUpdateCombat()
    {
        if (IsOpen && UpdateCombat != null)
        {
            UpdateCombat();
        }
    }

    public void OnRefreshProp()
    {
        if (IsOpen && RefreshProp != null)
        {
            RefreshProp();
        }
    }

    /// <summary>
    /// Makes the realm's nodes ready and then calls loadOver. The nodes are part of the window's
    /// prefab, so this calls back at once while the window is open.
    /// </summary>
    public void LoadDouHunNode(Action loadOver)
    {
        if (!IsOpen || data == null || info == null)
        {
            return;
        }
        if (loadOver != null)
        {
            loadOver();
        }
    }

    /// <summary>
    /// Loads the effect resource (GREY_CONNECTION or NIUDONG_EFFECT), puts a copy under parent and
    /// hands it to the window with the node it belongs to.
    /// </summary>
    public void LoadEffect(string effect, GameObject parent, RealmNodePath.RealmNode node, bool opened)
    {
        if (string.IsNullOrEmpty(effect) || parent == null)
        {
            return;
        }
        EffectRequest request = new EffectRequest();
        request.parent = parent;
        request.node = node;
        request.opened = opened;
        ResourceLoad.Load(effect, OnEffectLoaded, null, request, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private class EffectRequest
    {
        public GameObject parent;
        public RealmNodePath.RealmNode node;
        public bool opened;
    }

    private void OnEffectLoaded(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        EffectRequest request = parameter as EffectRequest;
        if (obj == null || request == null || request.parent == null || !IsOpen)
        {
            return;
        }
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
        if (go == null)
        {
            return;
        }
        go.transform.parent = request.parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        if (OnLoadWindowEffectOver != null)
        {
            OnLoadWindowEffectOver(go, request.node, request.opened);
        }
    }
}
