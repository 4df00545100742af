/*
 * Runs the full-screen world map. When the window resource loads, it attaches the data component,
 * hooks the frame window's back button, and gives every map point its name, level text and a click
 * handler. Clicking a map point highlights it, slides the NPC list in and fills it from that map's
 * NPC table. Clicking an NPC checks the map's minimum level, then opens a dialog whose buttons
 * queue a scene transfer, start an automatic walk, or close the dialog. The manager is a lazily
 * created singleton held by UIManager, and Close drops the window, data and selection so the next
 * load starts fresh.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using UnityEngine;
using ZLib;

namespace MelroLix.ARpg.Game
{
    public class WorldMapWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// View object created on each resource load; Close removes it from the manager's list.
        /// </summary>
        private WorldMapWindow window;
        /// <summary>
        /// Data component attached to the loaded root. It is null before the load and after Close,
        /// and several methods here return early when it is null.
        /// </summary>
        private WorldMapWindowData data;
        /// <summary>
        /// Chooses what the back button does. LoadResObjOk sets it to -1, which takes the default
        /// branch in OnClickBackEvent.
        /// </summary>
        private int currentBackFlag;
        /// <summary>
        /// The map point currently highlighted, kept so the next map point click can switch off its
        /// tipSelect marker.
        /// </summary>
        private WorldMapPointItemData tempPointData;

        public WorldMapWindowManager()
        {
        }

        /// <summary>
        /// Creates the instance and runs VInit on the first call only, storing it in UIManager so
        /// later calls return the same object.
        /// </summary>
        public static WorldMapWindowManager GetInstance()
        {
            if (UIManager.worldMapWindowManager == null)
            {
                UIManager.worldMapWindowManager = new WorldMapWindowManager();
                UIManager.worldMapWindowManager.VInit();
            }
            return UIManager.worldMapWindowManager as WorldMapWindowManager;
        }

        /// <summary>
        /// Configures the window before any load: resource path, full screen, the frame window
        /// loaded alongside it, and UI depth 3.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/WorldmapWindow";
            this.FullScreen = true;
            LoadDiKuangWindow = true;
            this.nUIdepth = 3;
            WindowType = UIWindowType.WORLD_MAP;
        }


        public override void Open(CallBackDelegate openCallBack, System.Object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        #region Action event

        /// <summary>
        /// With the flag at -1, the default branch closes the frame window and reopens the regular
        /// map window. A flag of 1 makes the back button do nothing.
        /// </summary>
        private void OnClickBackEvent()
        {
            switch (currentBackFlag)
            {
                case 1:
                    break;
                default:
                    DiKuangWindowManager.GetInstance().OnClickClose(true);
                    MapWindowManager.GetInstance().Open();
                    break;
            }
        }
        #endregion

        #region Open Method

        /// <summary>
        /// After the base class loads the resource, this builds the view only if the root object
        /// exists; OnOpenCallBack runs either way.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                window = new WorldMapWindow();

                // Attaches the data component to the loaded root. It must exist before window.Init
                // and InitMapUI, which both read it.
                data = UIObject.AddAndCreateConnection<WorldMapWindowData>(m_aObj);
                tm = data;
                window.Init(data);
                AddWindowToList(window);

                // The back flag and the frame window's back handler are reset on every load, so
                // the back button routes to OnClickBackEvent from this load on.
                currentBackFlag = -1;
                DiKuangWindowManager.GetInstance().backOnClick = OnClickBackEvent;
                InitMapUI();
            }
            OnOpenCallBack();
        }

        /// <summary>
        /// Hides the NPC dialog. InitMapUI calls this first, so a fresh load never starts with a
        /// dialog left open.
        /// </summary>
        public void CloseNPCDialog()
        {
            data.dialogObj.SetActive(false);
        }

        /// <summary>
        /// Shows the dialog for one NPC and rebinds its three buttons. The handlers are assigned
        /// with = rather than +=, so each open replaces the previous handlers and they act on this
        /// npcData only.
        /// </summary>
        private void OpenNPCDialog(WorldMapNPCData npcData)
        {
            if (data == null || data.dialogObj == null)
                return;

            data.dialogObj.SetActive(true);
            // The collider is made 200 wider and 300 taller than the screen; for example, a 1280
            // by 720 screen gives 1480 by 1020.
            data.dialogBC.size = new Vector3(Screen.width + 200, Screen.height + 300);
            data.dialogTargetDeslbl.text = StringUtil.GetText("[b0f5ff]寻找[-]{0}", npcData.npcName);

            UIEventListener.Get(data.transBtn).onClick = delegate(GameObject a)
            {
                // Counts item 72 in the player's goods. With none, the dialog closes and the
                // purchase dialog opens with this NPC's map and position instead of moving.
                int transNum = PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(72);
                if (transNum <= 0)
                {
                    CloseNPCDialog();
                    Dialog.ShowPurchaseDiamondToTransDialog(npcData.mapId, npcData.x, npcData.y, null, WindowSoundSource.WorldMap, 0);
                }
                else
                {
                    DiKuangWindowManager.GetInstance().OnClickClose(true);

                    // The command fields are 16-bit, so the map id and coordinates are narrowed
                    // with an unchecked Int16 cast. useItem is set true only on this path, where
                    // the item count is positive.
                    OnTransScene cmd = (OnTransScene)TEngineFactory.CreateCommand(CommandType.eCmdType_TransSence);
                    cmd.m_sMapId = (Int16)(npcData.mapId);
                    cmd.m_sPosX = (Int16)(npcData.x);
                    cmd.m_sPosY = (Int16)(npcData.y);
                    cmd.useItem = true;

                    CommandManager.GetIns().VQueueCommand(cmd);

                    SoundManager.Play(205, WindowSoundSource.WorldMap, true);
                }
            };

            UIEventListener.Get(data.moveBtn).onClick = delegate(GameObject a)
            {
                // Auto-move needs the player's pawn. Without one, the click does nothing and the
                // frame window stays open.
                Pawn selfPawn = ActorsManager.Instance.SelfPawn;
                if (selfPawn != null)
                {
                    DiKuangWindowManager.GetInstance().OnClickClose(true);
                    ActorsManager.Instance.SelfPawn.AutoGoToPos(selfPawn.ActorId, npcData.x, npcData.y, npcData.mapId, -1, string.Empty);
                }
            };

            UIEventListener.Get(data.closeDialogBtn).onClick = delegate(GameObject a)
            {
                CloseNPCDialog();
            };
        }

        #endregion

        /// <summary>
        /// Resets the screen to its starting layout: dialog hidden, and the NPC list emptied,
        /// hidden and parked at x 190. OnClickMapPointEvent later treats that position as closed.
        /// </summary>
        public void InitMapUI()
        {
            CloseNPCDialog();
            ClearNPCList();
            data.npcListObj.SetActive(false);
            data.npcListObj.transform.localPosition = new Vector3(190, 0, 0);


            var mapPointListData = data.mapPointList;
            WorldMapPointItemData item = null;
            for (int i = 0; i < mapPointListData.Count; i++)
            {
                item = mapPointListData[i];
                // Only the point whose mapId matches the current map shows the self marker. A
                // point with no map config keeps whatever name and level text it already had.
                if (TableManager.curMap.mID == item.mapId)
                {
                    item.mySelfPoint.SetActive(true);
                }
                else
                {
                    item.mySelfPoint.SetActive(false);
                }

                Table_MapConfigInfo mapConfig = TableManager.GetMapConfigInfo(item.mapId);
                if (mapConfig != null)
                {
                    item.mapName.text = mapConfig.mapNameI18n;
                    item.mapLevel.text = mapConfig.desI18n;
                }
                // The handler is assigned with =, so calling InitMapUI again does not stack
                // handlers.
                UIEventListener.Get(item.gameObject).onClick = OnClickMapPointEvent;
            }
        }

        /// <summary>
        /// Handles a map point click. A map with no NPC rows shows a system message and leaves the
        /// current highlight and list untouched.
        /// </summary>
        private void OnClickMapPointEvent(GameObject obj)
        {
            WorldMapPointItemData pointData = obj.GetComponent<WorldMapPointItemData>();

            Table_NpcContent[] npcTable = TableManager.GetNpcList(pointData.mapId);
            if (npcTable == null || npcTable.Length <= 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开放！"));
                return;
            }

            // Moves the highlight from the previous point to this one before the list is refilled.
            if (tempPointData != null)
            {
                tempPointData.tipSelect.SetActive(false);
            }
            tempPointData = pointData;
            pointData.tipSelect.SetActive(true);

            if (data != null)
            {
                // An x above 20 means the list is still parked, as at 190 after InitMapUI. In that
                // case it tweens to the origin over 0.2 s and is filled after the same 0.2 s
                // delay. Once it sits at 0, later clicks refill it at once.
                if (data.npcListObj.transform.localPosition.x > 20)
                {
                    TweenPosition.Begin(data.npcListObj, 0.2f, Vector3.zero);
                    Tick.AddDelayCallback(0.2f, delegate()
                    {
                        InitNPCList(pointData.mapId);
                    });
                }
                else
                {
                    InitNPCList(pointData.mapId);
                }
            }
        }

        /// <summary>
        /// Rebuilds the NPC list for one map. It activates and empties the list, then checks the
        /// NPC table again as OnClickMapPointEvent does; rows with isShowInMap false are skipped.
        /// </summary>
        private void InitNPCList(int mapId)
        {
            if (data == null)
                return;

            data.npcListObj.SetActive(true);
            ClearNPCList();

            Table_NpcContent[] npcTable = TableManager.GetNpcList(mapId);
            if (npcTable == null || npcTable.Length <= 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开放！"));
                return;
            }

            GameObject obj = null;
            WorldMapNPCData mapData = null;
            for (int i = 0; i < npcTable.Length; i++)
            {
                Table_NpcContent npcData = npcTable[i];
                if (!npcData.isShowInMap)
                {
                    continue;
                }
                // Item names come from the row's index in the full table, so skipped rows leave
                // gaps; index 3 gives "1003". Each item copies the position, map id and name that
                // OpenNPCDialog later uses.
                obj = data.npcListTable.AddItemToTable("" + (1000 + i), -1);
                mapData = obj.GetComponent<WorldMapNPCData>();
                mapData.npcNameLbl.text = string.Format("[3cadd2]{0}", npcData.name);
                mapData.x = npcData.x;
                mapData.y = npcData.y;
                mapData.mapId = mapId;
                mapData.npcName = npcData.name;

                UIEventListener.Get(obj).onClick = OnClickNPCEvent;
            }

            // After refilling, the scroll bar value is set to 0 and the view position is reset.
            UIScrollView scollView = data.npcListTable.GetComponent<UIScrollView>();
            if (scollView != null)
            {
                scollView.verticalScrollBar.value = 0;
                scollView.ResetPosition();
            }
        }

        /// <summary>
        /// Opens the dialog only when the map has config and its mapLevelMin is at most the
        /// player's level. For example, a minimum of 30 with the player at level 29 shows a
        /// message, and a missing config shows the same message.
        /// </summary>
        private void OnClickNPCEvent(GameObject obj)
        {
            WorldMapNPCData npcData = obj.GetComponent<WorldMapNPCData>();
            if (npcData == null)
            {
                return;
            }
            Table_MapConfigInfo mapConfig = TableManager.GetMapConfigInfo(npcData.mapId);
            if (mapConfig != null && mapConfig.mapLevelMin <= PlayerGameInfo.GetInst().Data.Level)
            {
                OpenNPCDialog(npcData);
            }
            else
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("您的等级不允许进入此地图"));
            }
        }

        /// <summary>
        /// Destroys every child of the NPC table. Children are copied to a list first because
        /// detaching changes the child indices. Each one is detached before Destroy because Unity
        /// destroys objects only at the end of the frame; without detaching, the table would still
        /// hold them when refilled.
        /// </summary>
        private void ClearNPCList()
        {
            if (data == null || data.npcListTable == null)
                return;

            int childCount = data.npcListTable.transform.childCount;
            if (childCount <= 0)
                return;

            List<GameObject> tmpChildren = new List<GameObject>();
            for (int i = 0; i < childCount; ++i)
            {
                tmpChildren.Add(data.npcListTable.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < tmpChildren.Count; i++)
            {
                tmpChildren[i].transform.parent = null;
                UnityEngine.Object.Destroy(tmpChildren[i]);
            }
            tmpChildren.Clear();
        }

        /// <summary>
        /// Tears down in order: the window is removed from the list, the sound is unloaded, and
        /// base Close runs. Then the window is cleaned, data and selection are cleared, and the
        /// WorldMap icons are unloaded.
        /// </summary>
        public override void Close()
        {
            RemoveWindowFromList(window);
            SoundManager.UnLoadSoundRes(WindowSoundSource.WorldMap);
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
            tempPointData = null;
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.WorldMap);
        }
    }
}
