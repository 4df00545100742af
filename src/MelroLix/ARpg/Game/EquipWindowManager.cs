/*
 * Drives the equipment window: it opens and closes it with the DiKuang frame, fills each tab panel
 * from the player's goods and the item tables, and sends the matching network requests. Control
 * runs from a selected item through SetPanelData, which picks one Init method by the static
 * currentTabTitle. Button handlers check item, gold and diamond counts before they send a request.
 * Server updates come back through UpdateEquipInfo, which calls SetPanelData again with a refresh.
 * The window object and its data exist only between LoadResObjOk and Close, so many methods return
 * early when they are null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Window manager for the equipment screen, kept as one shared instance through GetInstance; it
    /// owns the loaded EquipWindow and the panel state that the tab Init methods and click handlers
    /// read and write.
    /// </summary>
    public class EquipWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Created in LoadResObjOk and cleaned and set to null in Close; a null value means the
        /// window prefab is not loaded, and most handlers bail out in that case.
        /// </summary>
        public EquipWindow m_equipWindow;
        /// <summary>
        /// Component attached to the loaded window object in LoadResObjOk and also assigned to tm;
        /// Close sets it back to null, which makes ResetRedPointTipState and SelectValidItem return
        /// without touching the UI.
        /// </summary>
        private EquipWindowData data;
        /// <summary>
        /// Static, so it outlives Close and is shared by every caller; the MoHe handlers and
        /// UpdateEquipInfo read it, and UpdateInstPanel swaps it for a fresh copy looked up by its
        /// IndexID.
        /// </summary>
        public static GameInfo.ItemInfo currentSelectedEquip;
        public List<bool> equipOpenPartStatus = new List<bool>();
        /// <summary>
        /// Stays -1 until a button sets it; the JingLian click and press handlers set 0 or 1,
        /// OnClickCommonIntensifyEvent copies the button's intensifyType, and ShowSuccessEffect
        /// plays only the effect matching 0 or 1.
        /// </summary>
        private int btnType = -1;
        /// <summary>
        /// Hidden at the start of SelectValidItem's ChuanCheng filtering and shown again once the
        /// equipment bar has been laid out, either at once or after the delayed reposition.
        /// </summary>
        public GameObject selectedFlagObj;

        /// <summary>
        /// Values are asset bundle names; clearEffects unloads every one of them and empties the
        /// dictionary when the window closes, so an entry must be added here for a bundle to be
        /// released on Close.
        /// </summary>
        public Dictionary<int, string> effInfo = new Dictionary<int, string>();

        /// <summary>
        /// Static selected tab; besides picking the branch in SetPanelData and the other switches,
        /// its int value is used as an index into windowData.titleBtns, so the button array order
        /// has to follow the TAB_TITLE order.
        /// </summary>
        public static TAB_TITLE currentTabTitle = TAB_TITLE.DEFAULT;

        /// <summary>
        /// Set by UpdateEquipInfo on the ChuanCheng tab; the next SetPanelData call on that tab
        /// clears the panel instead of filling it and sets this back to false, so the reset happens
        /// once per server update.
        /// </summary>
        private bool chuanChengRest = false;//true是刚把左／右原装备都还原

        /// <summary>
        /// Item position of the equipment shown in the intensify center panel, set by
        /// InitIntensifyData; -1 means none, and OnClickCenterEquipInfoEvent ignores clicks while
        /// it is -1.
        /// </summary>
        private int equipPos = -1;

        /// <summary>
        /// Button info components last filled by InitIntensifyData for the common and soul rows;
        /// LongPressOperationEquip reuses them for operation types 0 and 1 so a held button repeats
        /// the request with the same parameters.
        /// </summary>
        private EquipIntensifyBtnInfo intensifyBtnInfo = null;
        private EquipIntensifyBtnInfo soulIntensifyBtnInfo = null;
        /// <summary>
        /// Set by the press handlers in InitIntensifyData and InitJingLianData and reset to -1 by a
        /// single intensify click; LongPressOperationEquip branches on it to choose what to repeat.
        /// </summary>
        public int longPressOperationType = -1; //0：装备强化  1：元魂系统强化  2：一键精炼  3：一键精炼（扣钻石）

        /// <summary>
        /// Positions remembered by SmeltInsetConfirm and UpgradeInset between showing the confirm
        /// dialog and its callback; only one pending confirm is tracked, so a second call before
        /// the answer overwrites the first.
        /// </summary>
        private short _tempInsetPosition;
        private short _tempEquipPosition;

        /// <summary>
        /// 获取界面控制器
        /// </summary>
        /// <returns></returns>
        public EquipWindow GetWindow()
        {
            // Returns the window controller as it is; it is null before the prefab finishes
            // loading and after Close, so callers must check the result.
            if (m_equipWindow == null)
            {
                return null;
            }

            return (m_equipWindow);
        }

        // <summary>
        /// 获取单例
        /// </summary>
        public static EquipWindowManager GetInstance()
        {
            // Creates the manager on first use and stores it in UIManager.equipWindowManager, so
            // every later call returns that same object; VInit therefore runs only once, at
            // creation.
            if (UIManager.equipWindowManager == null)
            {
                UIManager.equipWindowManager = new EquipWindowManager();
                UIManager.equipWindowManager.VInit();
                UIManager.equipWindowManager.FullScreen = true;
            }
            return UIManager.equipWindowManager;
        }

        /// <summary>
        /// 初始化。只会调用一次
        /// </summary>
        public override void VInit()
        {
            // Base setup first, then the prefab path, depth 7 and window type used when the window
            // is loaded; FullScreen is set here and again by GetInstance right after this call.
            base.VInit();
            this.strWindowName = "UI/ZhuangbeiWindow";
            this.FullScreen = true;
            this.LoadDiKuangWindow = true;
            this.nUIdepth = 7;
            this.WindowType = UIWindowType.EQUIP;
        }

        /// <summary>
        /// 打开脚本。外部调用
        /// </summary>
        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, System.Object parameter, LoadWindowInfo info)
        {
            // openPanelType is switched to EQUIP before base.Open so the backpack already reports
            // the equipment panel while the window loads; the DiKuang frame is opened alongside,
            // and its close event is replaced with Close so closing the frame also closes this
            // window.
            BackPackManager.GetInstance().openPanelType = (int)BackPackType.EQUIP;
            base.Open(openCallBack, parameter, info);
            DiKuangWindowManager.GetInstance().Open();
            DiKuangWindowManager.GetInstance().OnCloseEventList = new OnCloseEvent(Close);
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            // Effects and equipment icons are unloaded and the window is removed from the list
            // before base.Close runs; afterwards the backpack panel type is reset, the controller
            // is cleaned and dropped, and data is cleared so later red tip updates become no-ops.
            this.clearEffects();
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Equip);
            RemoveWindowFromList(this.m_equipWindow);
            base.Close();
            BackPackManager.GetInstance().openPanelType = (int)BackPackType.NONE;

            if (m_equipWindow != null)
            {
                m_equipWindow.Clean();
                m_equipWindow = null;
            }

            data = null;
        }

        /// <summary>
        /// Copies the bundle names into a list before unloading them, then clears the dictionary;
        /// with no entries it does nothing.
        /// </summary>
        private void clearEffects()
        {
            if (effInfo.Count > 0)
            {
                // The list copy means the unload calls never iterate the dictionary's live value
                // collection.
                List<string> tempNameList = new List<string>(effInfo.Values);
                for (int i = 0, size = tempNameList.Count; i < size; i++)
                {
                    MelroLix.ARpg.Engine.ResourceLoad.UnLoadAssetBundle(tempNameList[i], null, true);
                }
                effInfo.Clear();
            }
        }

        /// <summary>
        /// Walks the three consecutive module ids starting at ModuleRedTip.Strength and, for each
        /// id that MainWindowManager has a stored state for, shows or hides the matching red tip;
        /// ids with no stored state leave their tip unchanged.
        /// </summary>
        public void InitRedPointTipState()
        {
            for (int moduleId = (int)ModuleRedTip.Strength; moduleId < (int)(ModuleRedTip.Strength + 3); moduleId++)
            {
                if (MainWindowManager.GetInstance().moduleRedTipStates.ContainsKey(moduleId))
                {
                    this.ResetRedPointTipState(moduleId, MainWindowManager.GetInstance().moduleRedTipStates[moduleId]);
                }
            }
        }

        /// <summary>
        /// Maps a module id to one of the three red tip objects in the window data and sets its
        /// active state; an id outside the three cases, a missing tip object, or a closed window
        /// (data null) changes nothing.
        /// </summary>
        public void ResetRedPointTipState(int moduleID, bool moduleState)
        {
            if (data == null) { return; }

            GameObject moduleRedObj = null;
            switch (moduleID)
            {
                case ((int)ModuleRedTip.Strength):
                    moduleRedObj = data.intensifyRedTip;
                    break;
                case ((int)ModuleRedTip.Strengthen):
                    moduleRedObj = data.refineRedTip;
                    break;
                case ((int)ModuleRedTip.Juexing):
                    moduleRedObj = data.xiangQianRedTip;
                    break;
                default:
                    break;
            }

            if (moduleRedObj != null)
            {
                moduleRedObj.SetActive(moduleState);
            }
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            // Registers the intensify command handler and the equipment update handler; the
            // removal method below drops exactly the same pairs, so a handler added here must be
            // removed there too or it keeps firing after the window closes.
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(this.SendIntensifyEquip, (UInt16)CommandType.eCmdType_IntensifyEquip);
            CommandManager.GetIns().VAddListener(this.UpdateEquipInfo, (UInt16)CommandType.eCmdType_UpdateEquipInfo);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(this.SendIntensifyEquip, (UInt16)CommandType.eCmdType_IntensifyEquip);
            CommandManager.GetIns().VRemoveListener(this.UpdateEquipInfo, (UInt16)CommandType.eCmdType_UpdateEquipInfo);
        }

        /// <summary>
        /// 资源加载完成时，加载的回调方法【重构】
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
        {
            // Runs when the window prefab has loaded. The data component has to exist before
            // EquipWindow.Init gets it, AddWindowToList pairs with RemoveWindowFromList in Close,
            // and red tips are applied last because ResetRedPointTipState needs data.
            // OnOpenCallBack runs even when no object was loaded.
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                this.data = UIObject.AddAndCreateConnection<EquipWindowData>(m_aObj);
                this.tm = data;
                this.m_equipWindow = new EquipWindow();
                this.m_equipWindow.Init(this.data);
                AddWindowToList(this.m_equipWindow);
                // Moves the whole window hierarchy to layer 19, the same call used for the
                // window's transform tree.
                TTools.SetLayer(m_aObj.transform, 19);
                ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.ZhuanBei);
                this.InitRedPointTipState();
            }
            this.OnOpenCallBack();
        }

        /// <summary>
        /// 显示强化／精炼／传承 成功特效
        /// </summary>
        public void ShowSuccessEffect()
        {
            // Restarts the success effect for the current tab. An object that is already active is
            // switched off first, so that switching it on again takes it through a fresh
            // activation and the effect plays from the start rather than staying in its current
            // state.
            if (GetInstance().m_equipWindow == null) { return; }
            EquipWindowData equipWinData = GetInstance().m_equipWindow.windowData;
            if (equipWinData == null)
            {
                return;
            }
            if (currentTabTitle == TAB_TITLE.INTENSIFY)
            {
                // On the intensify tab btnType picks one of the two side effects: 0 plays
                // intfyBothSideEffParObj[0] and 1 plays entry [1]; any other value plays nothing.
                if (this.btnType == 0)
                {
                    if (equipWinData.intfyBothSideEffParObj[0].activeSelf)
                    {
                        equipWinData.intfyBothSideEffParObj[0].SetActive(false);
                    }
                    equipWinData.intfyBothSideEffParObj[0].SetActive(true);
                }
                if (this.btnType == 1)
                {
                    if (equipWinData.intfyBothSideEffParObj[1].activeSelf)
                    {
                        equipWinData.intfyBothSideEffParObj[1].SetActive(false);
                    }
                    equipWinData.intfyBothSideEffParObj[1].SetActive(true);
                }
            }
            if (currentTabTitle == TAB_TITLE.JING_LIAN)
            {
                // On the JingLian tab both buttons also replay the shared success effect; btnType
                // 0 adds the up effect and 1 the down effect.
                if (btnType == 0)
                {
                    if (equipWinData.refineUpEffParObj.activeSelf)
                    {
                        equipWinData.refineUpEffParObj.SetActive(false);
                    }

                    if (equipWinData.refineSuccessEffParObj.activeSelf)
                    {
                        equipWinData.refineSuccessEffParObj.SetActive(false);
                    }
                    equipWinData.refineUpEffParObj.SetActive(true);
                    equipWinData.refineSuccessEffParObj.SetActive(true);
                }

                if (btnType == 1)
                {
                    if (equipWinData.refineDownEffparObj.activeSelf)
                    {
                        equipWinData.refineDownEffparObj.SetActive(false);
                    }

                    if (equipWinData.refineSuccessEffParObj.activeSelf)
                    {
                        equipWinData.refineSuccessEffParObj.SetActive(false);
                    }
                    equipWinData.refineDownEffparObj.SetActive(true);
                    equipWinData.refineSuccessEffParObj.SetActive(true);
                }
            }
            // The ChuanCheng tab ignores btnType and restarts all three of its effects together.
            if (currentTabTitle == TAB_TITLE.CHUANG_CHENG)
            {
                if (equipWinData.chuanChengMiddleEffparObj.activeSelf)
                {
                    equipWinData.chuanChengMiddleEffparObj.SetActive(false);
                }
                if (equipWinData.chuanChengStartEffParObj.activeSelf)
                {
                    equipWinData.chuanChengStartEffParObj.SetActive(false);
                }
                if (equipWinData.chuanChengSuccEffParObj.activeSelf)
                {
                    equipWinData.chuanChengSuccEffParObj.SetActive(false);
                }
                equipWinData.chuanChengMiddleEffparObj.SetActive(true);
                equipWinData.chuanChengStartEffParObj.SetActive(true);
                equipWinData.chuanChengSuccEffParObj.SetActive(true);
            }
        }

        /// <summary>
        /// Returns how many diamonds would cover the shortfall of a goods item. Example: the player
        /// has 3, needs 5, and the product price is 20, so the shortfall is 2 and the result is 40.
        /// Owning enough, having no goods info, or having no product entry all give 0.
        /// </summary>
        public int getCommonIntensifyConsumeDiamondCount(int goodsId, int consumeNum)
        {
            if (GameInfo.PlayerGameInfo.GetInst().GoodsInfo == null) { return 0; }
            int myItemCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(goodsId);
            if (myItemCount >= consumeNum) { return 0; }

            // Only reached when the owned count is below consumeNum, so the difference is negative
            // and Abs turns it into the missing amount.
            int deltaConsumeCount = Mathf.Abs(myItemCount - consumeNum);
            GameInfo.ProductInfo commonStrengthInfo = GameInfo.ResourcesManager.GetInst().GetProductInfoByProductId(goodsId);
            if (commonStrengthInfo != null)
            {
                int diamondUnitPrice = commonStrengthInfo.productPrice;
                return deltaConsumeCount * diamondUnitPrice;
            }
            return 0;
        }

        /// <summary>
        /// 强化装备请求服务器强化
        /// </summary>
        public void RequestIntensifyEquip(EquipIntensifyBtnInfo intensifyInfo)
        {
            // Does not send anything itself: it copies the button info into an intensify command
            // and queues it with CommandManager, where SendIntensifyEquip is the listener
            // registered for that command type.
            IntensifyEquipLogicCommand intensifyCommand = (IntensifyEquipLogicCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_IntensifyEquip);
            intensifyCommand.equipPosition = intensifyInfo.equipPosition;
            intensifyCommand.equipUUID = intensifyInfo.equipUUID;
            intensifyCommand.confirm = intensifyInfo.confirm;
            intensifyCommand.intensifyType = intensifyInfo.intensifyType;
            intensifyCommand.autoPurchaseFlag = intensifyInfo.autoPurchaseFlag;
            CommandManager.GetIns().VQueueCommand(intensifyCommand);
        }

        /// <summary>
        /// Builds the intensify message from the queued command: the leading value 16016, then
        /// position, UUID, intensify type and auto purchase flag. The fields go out in this order,
        /// so reordering the add calls changes the message.
        /// </summary>
        private void SendIntensifyEquip(IEngineCommandDataPtr cmd)
        {
            IntensifyEquipLogicCommand intensify = (IntensifyEquipLogicCommand)cmd;
            RequestCommand cmdData = new RequestCommand();
            cmdData.add(16016);
            cmdData.add(intensify.equipPosition);
            cmdData.add(intensify.equipUUID);
            cmdData.add(intensify.intensifyType);
            cmdData.add(intensify.autoPurchaseFlag);
            this.Net.VSendMessage(cmdData);
        }

        /// <summary>
        /// 请求精炼
        /// </summary>
        public void RequestJingLianEquip(Int16 equipPos, string itemUUID, byte type, byte isAutoPurchase)
        {
            // Sends the JingLian request: leading value 16059, then position, UUID, type and auto
            // purchase flag. The callers in this class pass type 0 for the normal button and 2 for
            // the diamond button.
            RequestCommand cmdData = new RequestCommand();
            cmdData.add(16059);
            cmdData.add(equipPos);
            cmdData.add(itemUUID);
            cmdData.add(type);
            cmdData.add(isAutoPurchase);
            this.Net.VSendMessage(cmdData);
        }

        /// <summary>
        /// 请求传承
        /// </summary>
        public void RequestChuanChengEquip(Int16 equipPos, string equipUUID, Int16 targetEquipPos, string targetEquipUUID)
        {
            // Sends the ChuanCheng request with the source equipment first and the target second,
            // under the leading value 16073; OnClickChuanChengEvent validates the pair before
            // calling it.
            RequestCommand cmdData = new RequestCommand();
            cmdData.add(16073);
            cmdData.add(equipPos);
            cmdData.add(equipUUID);
            cmdData.add(targetEquipPos);
            cmdData.add(targetEquipUUID);
            this.Net.VSendMessage(cmdData);
        }

        /// <summary>
        /// Server update for an equipment item; ignored while the window is closed. Depending on
        /// the tab it adjusts press state or rewrites which item position to refresh, then looks
        /// the item up by that position and refreshes the panel through SetPanelData with isRefresh
        /// set.
        /// </summary>
        private void UpdateEquipInfo(IEngineCommandDataPtr cmd)
        {
            if (!this.IsOpen)
            {
                return;
            }
            UpdateEquipInfoBack back = (UpdateEquipInfoBack)cmd;
            switch (currentTabTitle)
            {
                case TAB_TITLE.INTENSIFY:
                case TAB_TITLE.JING_LIAN:
                    // On the intensify and JingLian tabs, if the button is still held
                    // (isPressOperation), isPressingOperation is set true again so the hold keeps
                    // counting as active; release handlers and failure paths clear both flags.
                    if (GetInstance().IsOpen)
                    {
                        EquipWindow ew = GetInstance().m_equipWindow;
                        if (ew != null && ew.isPressOperation)
                        {
                            ew.isPressingOperation = true;
                        }
                    }
                    break;
                case TAB_TITLE.CHUANG_CHENG:
                    // On ChuanCheng the refresh targets the last clicked slot item instead of the
                    // updated one, and chuanChengRest makes the following SetPanelData clear the
                    // panel once.
                    back.info.equipPositon = this.GetCurrentPanelObj().GetComponent<EquipChuangChengData>().lastClickEquipPos;
                    this.chuanChengRest = true;
                    break;
                case TAB_TITLE.MOHE_XIANG_QIAN:
                    // With no selected equipment on the inset tab the update is dropped; otherwise
                    // the refresh is redirected to the selected equipment's position.
                    if (currentSelectedEquip == null)
                    {
                        return;
                    }
                    back.info.equipPositon = currentSelectedEquip.ItemPos;
                    break;
                case TAB_TITLE.MOHE_LIAN_HUA:
                    break;
            }
            GameInfo.ItemInfo equip = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(back.info.equipPositon);
            this.SetPanelData(equip, true);
        }

        /// <summary>
        /// 返回当前标签的panel
        /// </summary>
        /// <returns></returns>
        public GameObject GetCurrentPanelObj()
        {
            // Returns the panel object linked to the current tab's title button, found by using
            // currentTabTitle as an index into titleBtns; null when the window or its data is not
            // loaded.
            if (m_equipWindow == null || m_equipWindow.windowData == null)
            {
                return (null);
            }
            return (m_equipWindow.windowData.titleBtns[(int)currentTabTitle].GetComponent<EquipWindowTitleData>().controlPanelObj);
        }

        /// <summary>
        /// 根据服务器数据初始化窗口数据
        /// </summary>
        public void SetPanelData(GameInfo.ItemInfo equip, bool isRefresh = false)
        {
            // Fills the current tab's panel for one equipment item, or clears it when equip is
            // null. With isRefresh the equipment bar is rebuilt first, focused on the item's
            // position or -1 when there is none.
            if (m_equipWindow == null)
            {
                return;
            }
            if (isRefresh)
            {
                if (equip != null)
                {
                    m_equipWindow.InitEquipInfoToScroolBar(equip.ItemPos);
                }
                else
                {
                    m_equipWindow.InitEquipInfoToScroolBar(-1);
                }
            }
            GameObject tabPanel = GetCurrentPanelObj();
            // A panel and an item are both needed to fill; if the item has no table entry the
            // method returns and leaves the panel as it was.
            if (tabPanel != null && equip != null)
            {
                GameInfo.Table.Table_ItemContent itemContent = GameInfo.Table.TableManager.GetItemContent(equip.ModelID);
                if (itemContent == null)
                {
                    return;
                }
                switch (currentTabTitle)
                {
                    case TAB_TITLE.INTENSIFY:
                        // Items that fail isCanStrengthen or isCanReFine are shown as empty
                        // panels, so buttons stay disabled or unwired for them.
                        if (equip.isCanStrengthen)
                        {
                            this.InitIntensifyData(equip, tabPanel, itemContent);
                        }
                        else
                        {
                            this.InitIntensifyData(null, tabPanel, itemContent);
                        }
                        break;
                    case TAB_TITLE.JING_LIAN:
                        if (equip.isCanReFine)
                        {
                            this.InitJingLianData(equip, tabPanel, itemContent);
                        }
                        else
                        {
                            this.InitJingLianData(null, tabPanel, itemContent);
                        }
                        break;
                    case TAB_TITLE.CHUANG_CHENG:
                        // chuanChengRest turns this one call into a clear of both slots, then
                        // resets so the next item click fills a slot again.
                        if (this.chuanChengRest)
                        {
                            this.InitChuanChengData(null, tabPanel, null);
                            this.chuanChengRest = false;
                        }
                        else
                        {
                            this.InitChuanChengData(equip, tabPanel, itemContent);
                        }
                        break;
                    case TAB_TITLE.RONG_LU:
                        break;
                    case TAB_TITLE.MOHE_XIANG_QIAN:
                        m_equipWindow.InitMoHePanel(equip);
                        break;
                    case TAB_TITLE.MOHE_LIAN_HUA:
                        this.InitMoHeLianHua(equip, tabPanel, itemContent);
                        break;
                    case TAB_TITLE.IDENTIFY:
                        break;
                }
            }
            else
            {
                // Runs when the panel or the item is missing; every tab that has an Init method
                // gets its cleared state, while RONG_LU and IDENTIFY are left untouched.
                switch (currentTabTitle)
                {
                    case TAB_TITLE.INTENSIFY:
                        this.InitIntensifyData(null, tabPanel, null);
                        break;
                    case TAB_TITLE.JING_LIAN:
                        this.InitJingLianData(null, tabPanel, null);
                        break;
                    case TAB_TITLE.CHUANG_CHENG:
                        this.InitChuanChengData(null, tabPanel, null);
                        break;
                    case TAB_TITLE.RONG_LU:
                        break;
                    case TAB_TITLE.MOHE_XIANG_QIAN:
                        m_equipWindow.InitMoHePanel(null);
                        break;
                    case TAB_TITLE.MOHE_LIAN_HUA:
                        this.InitMoHeLianHua(null, tabPanel, null);
                        break;
                    case TAB_TITLE.IDENTIFY:
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the JingLian panel for one item, or clears it for null. It writes the item header,
        /// one row per property in fFourValue, then the normal and diamond rows with their stone,
        /// diamond and gold costs, and wires the buttons whose handlers later read the cached
        /// values set here.
        /// </summary>
        private void InitJingLianData(GameInfo.ItemInfo equip, GameObject tabPanel, GameInfo.Table.Table_ItemContent itemContent)
        {
            if (equip != null)
            {
                EquipJingLianData ejpd = tabPanel.GetComponent<EquipJingLianData>();
                if (ejpd == null) { return; }

                // The panel asks for the player's totals through these delegates, which read the
                // currency each time they are called.
                ejpd.GetPlayerAllDiamond = delegate()
                {
                    return this.GetAllDiamondCount();
                };
                ejpd.GetPlayerAllGold = delegate()
                {
                    return this.GetAllGoldCount();
                };

                ejpd.equipNameLbl.text = string.Format("{0}{1}", itemContent.GetItemColorBBCode(), itemContent.name);
                // Position and UUID are stored on the panel because the click and long press
                // handlers build the request from them.
                ejpd.equipPos = equip.ItemPos;
                ejpd.equipUUID = equip.IndexID;

                ejpd.cacheCommonJLConsume = 1;
                ejpd.cacheDiamondJLConsume = 1;

                ejpd.equipIconSpt.gameObject.SetActive(true);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, ejpd.equipIconSpt, itemContent.big_icon_id);

                int equipQualityIcon = itemContent.GetEquipQualityIconId(false);
                if (equipQualityIcon > 0)
                {
                    ejpd.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, ejpd.equipQualitySpt, equipQualityIcon);
                }
                else
                {
                    ejpd.equipQualitySpt.gameObject.SetActive(false);
                }

                ejpd.equipAdditionLbl.gameObject.SetActive(false);

                int index = 0;
                // Row i shows the property at fFourValue[i]; propertyId is the matching key found
                // in the static fFourTempValue list, or -1 when that list has no entry with the
                // same key, and is only used to look up the JingLian addition.
                for (int i = 0; i < equip.fFourValue.Count; i++)
                {
                    int propertyId = -1;
                    for (int k = 0; k < GameInfo.ItemInfo.fFourTempValue.Count; k++)
                    {
                        GameInfo.PropInfo pi = GameInfo.ItemInfo.fFourTempValue[k];
                        if (pi.nKey == equip.fFourValue[i].nKey)
                        {
                            propertyId = pi.nKey;
                            break;
                        }
                    }

                    // Missing row objects are skipped, so a property beyond the prepared rows is
                    // simply not shown.
                    if (ejpd.additionProObjList[i] == null)
                    {
                        continue;
                    }
                    ejpd.additionProObjList[i].SetActive(true);
                    ejpd.additionProObjList[i].transform.FindChild("1Label").GetComponent<UILabel>().text = string.Format("[b0f5ff]{0}", GameInfo.ResourcesManager.GetInst().GetPropertyName(equip.fFourValue[i].nKey));
                    ejpd.additionProObjList[i].transform.FindChild("2数值").GetComponent<UILabel>().text = string.Format("[b0f5ff]{0}", equip.GetAllRefineValue((GameInfo.ENUM_ITEM_PROP)equip.fFourValue[i].nKey));
                    // The upper limit shown is fMaxValue plus the current fValue, e.g. 40 and 10
                    // display as the limit plus 50.
                    ejpd.additionProObjList[i].transform.FindChild("3最大上限").GetComponent<UILabel>().text = StringUtil.GetText("[869dbf][上限+{0}]", (equip.fFourValue[i].fMaxValue + equip.fFourValue[i].fValue).ToString());

                    float addition = equip.getJinglianAddition(propertyId);
                    if (addition > 0)
                    {
                        ejpd.additionProObjList[i].transform.FindChild("4加成").GetComponent<UILabel>().text = string.Format("[6cd950]+{0}", addition);
                    }
                    else
                    {
                        // With no positive addition the fourth child label is blanked, reached by
                        // child index instead of by name.
                        ejpd.additionProObjList[i].transform.GetChild(3).GetComponent<UILabel>().text = string.Empty;
                    }
                    index = i;
                }
                // The UITable lays out the rows again after their content and visibility changed.
                ejpd.propertyParentObj.GetComponent<UITable>().Reposition();

                // index holds the last row filled, so every row after it is hidden; with three
                // properties, rows 3 and up are hidden.
                for (int i = 0, size = ejpd.additionProObjList.Count; i < size; i++)
                {
                    if (i > index)
                    {
                        ejpd.additionProObjList[i].SetActive(false);
                    }
                }

                // The required count comes from the item; the diamond price of the missing normal
                // goods is cached on the panel, where the long press path reads
                // normalCatchDiamondCount.
                int normalConsumeCount = equip.GetJingLianConsumeItemCount();
                ejpd.consumeCount = normalConsumeCount;
                int diamondCount = GetInstance().getCommonIntensifyConsumeDiamondCount(700017, normalConsumeCount);
                ejpd.cacheAutoCommonJLDiamondConsume = diamondCount;
                ejpd.normalCatchDiamondCount = diamondCount;

                ejpd.MyNormalJLStoneCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700017);
                // Without auto purchase the diamond cost shown is 0 and the owned/required label
                // uses the shortfall color [ff4242] when the player owns fewer goods than
                // required; with auto purchase the diamond figure takes that color when it exceeds
                // bound plus current diamonds.
                if (!ejpd.autoCommonPurchaseFlag)
                {
                    if (ejpd.MyNormalJLStoneCount >= normalConsumeCount)
                    {
                        ejpd.normalCountLbl.text = string.Format("[b0f5ff]{0}[-]/{1}", ejpd.MyNormalJLStoneCount, normalConsumeCount);
                    }
                    else
                    {
                        ejpd.normalCountLbl.text = string.Format("[ff4242]{0}[-]/{1}", ejpd.MyNormalJLStoneCount, normalConsumeCount);
                    }
                    diamondCount = 0;
                    ejpd.normalJingLianDiamondLbl.text = string.Format("[b0f5ff]{0}", diamondCount);
                }
                else
                {
                    if (diamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount)
                    {
                        ejpd.normalJingLianDiamondLbl.text = string.Format("[ff4242]{0}", diamondCount);
                    }
                    else
                    {
                        ejpd.normalJingLianDiamondLbl.text = string.Format("[b0f5ff]{0}", diamondCount);
                    }

                    if (ejpd.MyNormalJLStoneCount >= normalConsumeCount)
                    {
                        ejpd.normalCountLbl.text = string.Format("[b0f5ff]{0}[-]/{1}", ejpd.MyNormalJLStoneCount, normalConsumeCount);
                    }
                    else
                    {
                        ejpd.normalCountLbl.text = string.Format("[ff4242]{0}[-]/{1}", ejpd.MyNormalJLStoneCount, normalConsumeCount);
                    }
                }

                // The gold cost is grade_limit times 500, e.g. grade_limit 40 costs 20000; the
                // label takes the shortfall color when that exceeds bound plus current gold.
                ejpd.cacheAutoCommonJLMoneyConsume = itemContent.grade_limit * 500;
                if (itemContent.grade_limit * 500 <= GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount)
                {
                    ejpd.normalJingLianGoldCoinLbl.text = string.Format("[b0f5ff]{0}", itemContent.grade_limit * 500);
                }
                else
                {
                    ejpd.normalJingLianGoldCoinLbl.text = string.Format("[ff4242]{0}", itemContent.grade_limit * 500);
                }

                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, ejpd.normalStoneIconSpt, 700017);
                ejpd.normalStoneQuality.spriteName = string.Empty;

                // A press starts a hold as operation type 2 with btnType 0 and records the press
                // time; releasing clears both flags and stamps the release time.
                UIEventListener.Get(ejpd.normalJingLianBtnObj).onClick = this.OnClickNormalJingLianBtnEvent;
                UIEventListener.Get(ejpd.normalJingLianBtnObj).onPress = delegate(GameObject obj, bool isPress)
                {
                    if (isPress)
                    {
                        btnType = 0;
                        this.longPressOperationType = 2;
                        m_equipWindow.pressOperationBtnTime = Time.realtimeSinceStartup;
                        m_equipWindow.isPressingOperation = true;
                        m_equipWindow.isPressOperation = true;
                    }
                    else
                    {
                        m_equipWindow.pressOperationBtnTime = Time.realtimeSinceStartup;
                        m_equipWindow.isPressingOperation = false;
                        m_equipWindow.isPressOperation = false;
                    }
                };
                UIEventListener.Get(ejpd.normalRefineStoneObj).onClick = this.OnClickNormalJLConsumeIcon;


                // Diamond prices are cached for goods 700018 and 700019 using the same required
                // count; the second result is the one this row displays and uses.
                diamondCount = GetInstance().getCommonIntensifyConsumeDiamondCount(700018, normalConsumeCount);
                ejpd.platinaCatchDiamondCount = diamondCount;
                diamondCount = GetInstance().getCommonIntensifyConsumeDiamondCount(700019, normalConsumeCount);
                ejpd.diamondCatchDiamondCount = diamondCount;

                ejpd.myDiamondJLStoneCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700019);
                // Without auto purchase the diamond row shows a cost of 0 and the owned/required
                // label; with auto purchase the diamond cost is colored against the player's total
                // and the owned count is colored only by whether it is zero.
                if (!ejpd.autoDiamondPurchaseFlag)
                {
                    diamondCount = 0;
                    if (ejpd.myDiamondJLStoneCount > normalConsumeCount)
                    {
                        ejpd.diamondCountLbl.text = string.Format("[b0f5ff]{0}[-]/{1}", ejpd.myDiamondJLStoneCount, normalConsumeCount);
                    }
                    else
                    {
                        ejpd.diamondCountLbl.text = string.Format("[ff4242]{0}[-]/{1}", ejpd.myDiamondJLStoneCount, normalConsumeCount);
                    }
                    ejpd.diamondJingLianDiamondLbl.text = string.Format("[b0f5ff]{0}", diamondCount);
                }
                else
                {
                    if (diamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount)
                    {
                        ejpd.diamondJingLianDiamondLbl.text = string.Format("[ff4242]{0}", diamondCount);
                    }
                    else
                    {
                        ejpd.diamondJingLianDiamondLbl.text = string.Format("[b0f5ff]{0}", diamondCount);
                    }

                    if (ejpd.myDiamondJLStoneCount > 0)
                    {
                        ejpd.diamondCountLbl.text = string.Format("[b0f5ff]{0}[-]/{1}", ejpd.myDiamondJLStoneCount, normalConsumeCount);
                    }
                    else
                    {
                        ejpd.diamondCountLbl.text = string.Format("[ff4242]{0}[-]/{1}", ejpd.myDiamondJLStoneCount, normalConsumeCount);
                    }
                }

                // The diamond row's gold cost uses the same grade_limit times 500 formula as the
                // normal row.
                ejpd.cacheAutoDiamondJlDiamondConsume = itemContent.grade_limit * 500;
                if (itemContent.grade_limit * 500 > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount)
                {
                    ejpd.diamondJingLianGoldCoinLbl.text = string.Format("[ff4242]{0}", itemContent.grade_limit * 500);
                }
                else
                {
                    ejpd.diamondJingLianGoldCoinLbl.text = string.Format("[b0f5ff]{0}", itemContent.grade_limit * 500);
                }

                // Runs in both modes and rewrites the diamond label; in the non auto mode
                // diamondCount was reset to 0 above, so it shows 0 again.
                if (diamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount)
                {
                    ejpd.diamondJingLianDiamondLbl.text = string.Format("[ff4242]{0}", diamondCount);
                }
                else
                {
                    ejpd.diamondJingLianDiamondLbl.text = string.Format("[b0f5ff]{0}", diamondCount);
                }

                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, ejpd.diamondStoneIconSpt, 700019);
                ejpd.diamondStoneQuality.spriteName = string.Empty;
                UIEventListener.Get(ejpd.diamondJingLianBtnObj).onClick = this.OnClickDiamondJingLianBtnEvent;
                // Same hold logic as the normal button, but operation type 3 with btnType 1, and a
                // release sets the press time to 0.
                UIEventListener.Get(ejpd.diamondJingLianBtnObj).onPress = delegate(GameObject obj, bool isPress)
                {
                    if (isPress)
                    {
                        btnType = 1;
                        this.longPressOperationType = 3;
                        m_equipWindow.pressOperationBtnTime = Time.realtimeSinceStartup;
                        m_equipWindow.isPressingOperation = true;
                        m_equipWindow.isPressOperation = true;
                    }
                    else
                    {
                        m_equipWindow.pressOperationBtnTime = 0f;
                        m_equipWindow.isPressingOperation = false;
                        m_equipWindow.isPressOperation = false;
                    }
                };
                UIEventListener.Get(ejpd.bigEquipIconBtnObj).onClick = this.OnClickBigEquipIconBtnEvent;
                UIEventListener.Get(ejpd.diamondRefineStoneObj).onClick = this.OnClickDiamondJLConsumeIcon;
            }
            else
            {
                // Cleared state: header hidden, cached costs zeroed, every property row hidden,
                // cost labels set to 0 and owned counts shown against 0; the action buttons lose
                // their click handlers while the stone icons still open item tips.
                EquipJingLianData ejpd = tabPanel.GetComponent<EquipJingLianData>();
                ejpd.GetPlayerAllDiamond = delegate()
                {
                    return this.GetAllDiamondCount();
                };
                ejpd.GetPlayerAllGold = delegate()
                {
                    return this.GetAllGoldCount();
                };

                ejpd.equipNameLbl.text = string.Empty;
                ejpd.equipIconSpt.gameObject.SetActive(false);
                ejpd.equipQualitySpt.gameObject.SetActive(false);
                ejpd.equipAdditionLbl.gameObject.SetActive(false);

                ejpd.normalCatchDiamondCount = 0;
                ejpd.diamondCatchDiamondCount = 0;
                ejpd.cacheCommonJLConsume = 0;
                ejpd.cacheDiamondJLConsume = 0;

                for (int i = 0; i < ejpd.additionProObjList.Count; i++)
                {
                    ejpd.additionProObjList[i].SetActive(false);
                }

                ejpd.normalJingLianDiamondLbl.text = "0";
                ejpd.normalJingLianGoldCoinLbl.text = "0";
                ejpd.MyNormalJLStoneCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700017);
                // Both purchase modes produce the same label here.
                if (!ejpd.autoCommonPurchaseFlag)
                {
                    ejpd.normalCountLbl.text = string.Format("[b0f5ff]{0}/0", ejpd.MyNormalJLStoneCount);
                }
                else
                {
                    ejpd.normalCountLbl.text = string.Format("[b0f5ff]{0}/0", ejpd.MyNormalJLStoneCount);
                }

                ejpd.diamondJingLianDiamondLbl.text = "0";
                ejpd.diamondJingLianGoldCoinLbl.text = "0";
                ejpd.myDiamondJLStoneCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700019);
                if (!ejpd.autoDiamondPurchaseFlag)
                {
                    ejpd.diamondCountLbl.text = string.Format("[b0f5ff]{0}/0", ejpd.myDiamondJLStoneCount);
                }
                else
                {
                    ejpd.diamondCountLbl.text = string.Format("[b0f5ff]{0}/0", ejpd.myDiamondJLStoneCount);
                }

                UIEventListener.Get(ejpd.normalJingLianBtnObj).onClick = null;
                UIEventListener.Get(ejpd.diamondJingLianBtnObj).onClick = null;

                UIEventListener.Get(ejpd.normalRefineStoneObj).onClick = this.OnClickNormalJLConsumeIcon;
                UIEventListener.Get(ejpd.diamondRefineStoneObj).onClick = this.OnClickDiamondJLConsumeIcon;
            }
        }

        /// <summary>
        /// Fills the MoHe LianHua panel from the item table: the amounts received by the LianHua
        /// action, the amounts consumed by the ShengJi action, and the gold for each, plus the
        /// target item's icon. A null item zeroes all figures and unwires both buttons; the
        /// player's crystalPoint is refreshed in both cases.
        /// </summary>
        private void InitMoHeLianHua(GameInfo.ItemInfo equip, GameObject tabPanel, GameInfo.Table.Table_ItemContent itemContent)
        {
            MoHeLianHuaData mhldata = tabPanel.GetComponent<MoHeLianHuaData>();
            EquipItemData eid = mhldata.targetMoHeObj.GetComponent<EquipItemData>();

            if (equip != null)
            {
                // Adding string.Empty turns the numeric table value into label text.
                mhldata.lianHua_will_receive_moNengLbl.text = itemContent.smeltMagic + string.Empty;
                mhldata.lianHua_will_receive_haoJingLbl.text = itemContent.smeltCrystal + string.Empty;
                mhldata.lianHuaConsumeGoldCoinsLbl.text = itemContent.smeltCopper + string.Empty;
                UIEventListener.Get(mhldata.lianHuaBtnObj).onClick = this.OnClickMoHeLianHua;

                mhldata.shengJiConsumeMoNengLbl.text = itemContent.upgradeMagic + string.Empty;
                mhldata.shengJiConsumeHaoJingLbl.text = itemContent.upgradeCrystal + string.Empty;
                mhldata.shengjiConsumeGoldCoinsLbl.text = itemContent.upgradeCopper + string.Empty;
                UIEventListener.Get(mhldata.shengJiBtnObj).onClick = this.OnClickMoHeShengJi;

                eid.equipIconSpt.gameObject.SetActive(true);
                eid.equipQualitySpt.gameObject.SetActive(true);
                eid.equipNameLbl.text = string.Format("{0}{1}", itemContent.GetItemColorBBCode(), itemContent.name);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, eid.equipIconSpt, itemContent.big_icon_id);

                // A quality icon id of 0 or less means there is no quality frame, so the sprite is
                // hidden.
                int quality = itemContent.GetEquipQualityIconId(false);
                if (quality <= 0)
                {
                    eid.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    eid.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, eid.equipQualitySpt, quality);
                }
            }
            else
            {
                mhldata.lianHua_will_receive_moNengLbl.text = "0";
                mhldata.lianHua_will_receive_haoJingLbl.text = "0";
                mhldata.lianHuaConsumeGoldCoinsLbl.text = "0";
                UIEventListener.Get(mhldata.lianHuaBtnObj).onClick = null;

                mhldata.shengJiConsumeMoNengLbl.text = "0";
                mhldata.shengJiConsumeHaoJingLbl.text = "0";
                mhldata.shengjiConsumeGoldCoinsLbl.text = "0";
                UIEventListener.Get(mhldata.shengJiBtnObj).onClick = null;

                eid.equipNameLbl.text = string.Empty;
                eid.equipIconSpt.gameObject.SetActive(false);
                eid.equipQualitySpt.gameObject.SetActive(false);
            }

            mhldata.currentHaoJingLbl.text = GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.crystalPoint + string.Empty;
        }

        /// <summary>
        /// Click handler for the LianHua button: needs a selected item and at least smeltCopper
        /// gold counting bound and current coins, showing a message when gold is short; it then
        /// looks up the panel data and returns.
        /// </summary>
        private void OnClickMoHeLianHua(GameObject obj)
        {
            if (currentSelectedEquip == null) { return; }

            GameInfo.Table.Table_ItemContent itemInfo = GameInfo.Table.TableManager.GetItemContent(currentSelectedEquip.ModelID);
            int allGoldCoin = GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount;
            if (allGoldCoin < itemInfo.smeltCopper)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("金币不足！"));
                return;
            }

            MoHeLianHuaData mhlh_data = GetCurrentPanelObj().GetComponent<MoHeLianHuaData>();
            if (mhlh_data == null)
            {
                return;
            }
        }

        /// <summary>
        /// Click handler for the ShengJi button: an item whose nextGemId is 0 or less cannot be
        /// upgraded and gets a message naming it; otherwise it checks upgradeCopper against total
        /// gold like the LianHua handler.
        /// </summary>
        private void OnClickMoHeShengJi(GameObject obj)
        {
            if (currentSelectedEquip == null) { return; }

            GameInfo.Table.Table_ItemContent itemInfo = GameInfo.Table.TableManager.GetItemContent(currentSelectedEquip.ModelID);
            if (itemInfo.nextGemId <= 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("《{0}》不能升级了！", itemInfo.name));
                return;
            }

            int allGoldCoin = GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount;
            if (allGoldCoin < itemInfo.upgradeCopper)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("金币不足！"));
                return;
            }

            MoHeLianHuaData mhlh_data = GetCurrentPanelObj().GetComponent<MoHeLianHuaData>();
            if (mhlh_data == null)
            {
                return;
            }


        }

        /// <summary>
        /// Fills the inset panel: rebuilds the list of inset items from the backpack, shows the
        /// target equipment, and sets each slot to filled or empty. A null item hides the target
        /// and every slot and removes the slot click handlers.
        /// </summary>
        private void InitMoHeXiangQian(GameInfo.ItemInfo equip, GameObject tabPanel, GameInfo.Table.Table_ItemContent itemContent)
        {
            MoHeXiangQianData moheData = tabPanel.GetComponent<MoHeXiangQianData>();
            EquipItemData eid = moheData.targetEquipObj.GetComponent<EquipItemData>();
            // The old list is removed before the new one is created so the same entries are never
            // listed twice.
            ClearMoHeList(moheData);
            CreateMoHeList(moheData);
            if (equip != null)
            {
                moheData.targetEquipObj.SetActive(true);

                eid.equipIconSpt.gameObject.SetActive(true);
                eid.equipQualitySpt.gameObject.SetActive(true);

                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, eid.equipIconSpt, itemContent.big_icon_id);
                int quality = itemContent.GetEquipQualityIconId(false);
                if (quality <= 0)
                {
                    eid.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, eid.equipQualitySpt, quality);
                }
                eid.equipNameLbl.text = string.Format("{0}{1}", itemContent.GetItemColorBBCode(), itemContent.name);

                for (int i = 0; i < moheData.xiangQianKongList.Count; i++)
                {
                    EquipItemData islotI_Eqid = moheData.xiangQianKongList[i].GetComponent<EquipItemData>();

                    // A slot counts as filled only when the equipment has insert info at that
                    // index and its id is above 0; slots past the insert list show as empty.
                    if (i < equip.mItemInsertInfo.Count && equip.mItemInsertInfo[i].id > 0)
                    {
                        //有魔核
                        GameInfo.Table.Table_ItemContent mhItC = GameInfo.Table.TableManager.GetItemContent(equip.mItemInsertInfo[i].id);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, islotI_Eqid.equipIconSpt, mhItC.big_icon_id);
                        int itemQuality = mhItC.GetEquipQualityIconId(false);
                        if (itemQuality <= 0)
                        {
                            islotI_Eqid.equipQualitySpt.gameObject.SetActive(false);
                        }
                        else
                        {
                            islotI_Eqid.equipQualitySpt.gameObject.SetActive(true);
                            IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, islotI_Eqid.equipQualitySpt, itemQuality);
                        }

                        islotI_Eqid.equipIconSpt.gameObject.SetActive(true);
                        islotI_Eqid.equipQualitySpt.gameObject.SetActive(true);
                        islotI_Eqid.stateObj.SetActive(false);
                        // The slot index is cached on the slot so a click can ask the server to
                        // detach the item from that slot.
                        islotI_Eqid.cacheMoHeIndex = (byte)i;

                        UIEventListener.Get(moheData.xiangQianKongList[i]).onClick = this.OnClickDetachEquipMoHe;
                    }
                    else
                    {
                        // Empty slots show their state object and get no click handler.
                        islotI_Eqid.equipIconSpt.gameObject.SetActive(false);
                        islotI_Eqid.equipQualitySpt.gameObject.SetActive(false);
                        islotI_Eqid.stateObj.SetActive(true);
                        UIEventListener.Get(moheData.xiangQianKongList[i]).onClick = null;
                    }
                }
            }
            else
            {
                for (int i = 0; i < moheData.xiangQianKongList.Count; i++)
                {
                    GameObject go = moheData.xiangQianKongList[i];
                    EquipItemData islotI_Eqid = go.GetComponent<EquipItemData>();
                    islotI_Eqid.equipIconSpt.gameObject.SetActive(false);
                    islotI_Eqid.equipQualitySpt.gameObject.SetActive(false);
                    islotI_Eqid.stateObj.gameObject.SetActive(false);

                    UIEventListener.Get(go).onClick = null;
                }

                eid.equipIconSpt.gameObject.SetActive(false);
                eid.equipQualitySpt.gameObject.SetActive(false);
                eid.equipNameLbl.text = string.Empty;
            }
        }

        /// <summary>
        /// Sends a detach request for the clicked slot, using the index cached in InitMoHeXiangQian
        /// and the selected equipment's position; does nothing without a selected item or slot
        /// data.
        /// </summary>
        private void OnClickDetachEquipMoHe(GameObject obj)
        {
            EquipItemData islotI_Eqid = obj.GetComponent<EquipItemData>();
            if (islotI_Eqid == null || currentSelectedEquip == null) { return; }

            this.RequestDetachEquipMoHe(currentSelectedEquip.ItemPos, islotI_Eqid.cacheMoHeIndex);
        }

        /// <summary>
        /// Creates one list entry per backpack item of type BESET_GEM, using the panel's template,
        /// with its icon, quality frame, item position and stack count, then asks the UITable to
        /// lay them out.
        /// </summary>
        private void CreateMoHeList(MoHeXiangQianData mhData)
        {
            GameObject obj = null;
            EquipItemData eId = null;
            GameInfo.Table.Table_ItemContent itemCont = null;
            List<GameInfo.ItemInfo> moHeList = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(MelroLix.ARpg.Net.ItemType.BESET_GEM);
            for (int i = 0; i < moHeList.Count; i++)
            {
                GameInfo.ItemInfo mhInfo = moHeList[i];
                obj = GameObject.Instantiate(mhData.moheTemplate) as GameObject;
                // Reparenting keeps the world transform, so local position and scale are reset
                // afterwards; the UITable reposition at the end places the entries.
                obj.transform.parent = mhData.moheListParentObj.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                eId = obj.GetComponent<EquipItemData>();
                itemCont = GameInfo.Table.TableManager.GetItemContent(mhInfo.ModelID);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, eId.equipIconSpt, itemCont.icon_id);
                int quality = itemCont.GetEquipQualityIconId(false);
                if (quality <= 0)
                {
                    eId.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    eId.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, eId.equipQualitySpt, quality);
                }

                // The item's backpack position is stored on the entry for later inset requests.
                eId.cacheMoHePos = mhInfo.ItemPos;

                // A count label is shown only for a positive ItemNum; otherwise the label object
                // is hidden.
                if (mhInfo.ItemNum > 0)
                {
                    eId.countLbl.text = mhInfo.ItemNum + string.Empty;
                }
                else
                {
                    eId.countLbl.gameObject.SetActive(false);
                }

                UIEventListener.Get(obj).onClick = this.OnClickXiangQian;
            }

            mhData.moheListParentObj.GetComponent<UITable>().Reposition();
        }

        /// <summary>
        /// Click handler for a listed inset item: requires a selected equipment and at least one
        /// slot whose id is 0, showing a message when either is missing.
        /// </summary>
        private void OnClickXiangQian(GameObject obj)
        {
            if (currentSelectedEquip == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有选中目标装备！"));
                return;
            }
            bool isHaveKong = false;
            for (int i = 0; i < currentSelectedEquip.mItemInsertInfo.Count; i++)
            {
                if (currentSelectedEquip.mItemInsertInfo[i].id == 0)
                {
                    isHaveKong = true;
                    break;
                }
            }

            if (!isHaveKong)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("该装备没有可以镶嵌的孔了！"));
                return;
            }
        }

        
        /// <summary>
        /// 清理魔核集供镶嵌列表
        /// </summary>
        private void ClearMoHeList(MoHeXiangQianData mhData)
        {
            // Removes every entry under the list parent. Children are collected first because
            // detaching them changes the child indices, and each one is unparented before Destroy;
            // Destroy only takes effect later in the frame, so unparenting keeps a following
            // CreateMoHeList and UITable reposition from seeing the old entries.
            int childSum = mhData.moheListParentObj.transform.childCount;
            List<GameObject> listObjs = new List<GameObject>();
            for (int i = 0; i < childSum; i++)
            {
                GameObject obj = mhData.moheListParentObj.transform.GetChild(i).gameObject;
                listObjs.Add(obj);
            }

            for (int i = 0; i < listObjs.Count; i++)
            {
                listObjs[i].transform.parent = null;
                GameObject.Destroy(listObjs[i]);
            }

            listObjs.Clear();
        }

        /// <summary>
        /// Only the ChuanCheng tab does anything: with item as the chosen source equipment, it
        /// hides every bar entry that could not be its target and shows the rest. The other tabs
        /// are ignored.
        /// </summary>
        public void SelectValidItem(GameInfo.ItemInfo item)
        {
            switch (currentTabTitle)
            {
                case TAB_TITLE.INTENSIFY:

                    break;
                case TAB_TITLE.JING_LIAN:

                    break;
                case TAB_TITLE.CHUANG_CHENG:
                    GameObject cpObj = this.GetCurrentPanelObj();
                    if (cpObj == null) { return; }
                    EquipChuangChengData chuangChengData = cpObj.GetComponent<EquipChuangChengData>();

                    if (this.data == null) { return; }
                    int equipBarChildCount = this.data.equipBarParentObj.transform.childCount;
                    EquipItemData eid;
                    GameInfo.ItemInfo tempEquip;
                    GameObject tempObj = null;
                    bool showSelectedFlag = false;
                    // The selected marker is hidden while entries change and shown again at the
                    // end, after any layout pass.
                    if (this.selectedFlagObj != null)
                    {
                        selectedFlagObj.SetActive(false);
                    }
                    for (int i = 0; i < equipBarChildCount; i++)
                    {
                        tempObj = this.data.equipBarParentObj.transform.GetChild(i).gameObject;
                        eid = tempObj.GetComponent<EquipItemData>();
                        if (eid == null)
                        {
                            continue;
                        }
                        // Entries whose position no longer holds an item are hidden.
                        tempEquip = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(eid.equipPos);
                        if (tempEquip == null)
                        {
                            showSelectedFlag = true;
                            NGUITools.SetActive(tempObj, false);
                            continue;
                        }
                        // Checks run with isNotice false, so no messages are shown and the gold
                        // check inside JudgeIsCanChuanCheng is skipped; the source item itself is
                        // always hidden.
                        if (this.JudgeIsCanChuanCheng(item.ItemPos, tempEquip.ItemPos, item.ModelID, tempEquip.ModelID, false) && item.ItemPos != tempEquip.ItemPos)
                        {
                            NGUITools.SetActive(tempObj, true);
                        }
                        else
                        {
                            showSelectedFlag = true;
                            NGUITools.SetActive(tempObj, false);
                        }
                    }
                    if (showSelectedFlag)
                    {
                        // After hiding entries the bar is laid out again 0.17 seconds later, the
                        // scroll view reset and its scroll bar moved to 0, and the marker shown
                        // 0.1 seconds after that; the null checks cover the window closing in
                        // between.
                        ZLib.Tick.AddDelayCallback(delegate()
                        {
                            if (this.data != null)
                            {
                                this.data.equipBarParentObj.Reposition();

                                UIScrollView sv = this.data.equipBarParentObj.GetComponent<UIScrollView>();
                                if (sv == null)
                                {
                                    return;
                                }
                                sv.ResetPosition();
                                sv.horizontalScrollBar.value = 0;

                                ZLib.Tick.AddDelayCallback(delegate()
                                {
                                    if (this.selectedFlagObj != null)
                                    {
                                        this.selectedFlagObj.SetActive(true);
                                    }
                                }, 0.1f);
                            }
                        }, 0.17f);
                    }
                    else
                    {
                        // When nothing was hidden the layout is unchanged and the marker is shown
                        // at once.
                        if (this.selectedFlagObj != null)
                        {
                            this.selectedFlagObj.SetActive(true);
                        }
                    }
                    break;
                case TAB_TITLE.RONG_LU:

                    break;
                case TAB_TITLE.MOHE_XIANG_QIAN:

                    break;
                case TAB_TITLE.MOHE_LIAN_HUA:

                    break;
                case TAB_TITLE.IDENTIFY:

                    break;
            }
        }

        /// <summary>
        /// Puts an equipment item into the source (first) or target (second) ChuanCheng slot, or
        /// clears both for null. IsShowChuangChengFirstPos picks the slot, an item already in the
        /// other slot is refused with a message, and the slot fields stored here are what the
        /// ChuanCheng request and cost calculation later read.
        /// </summary>
        private void InitChuanChengData(GameInfo.ItemInfo equip, GameObject tabPanel, GameInfo.Table.Table_ItemContent itemContent)
        {
            EquipChuangChengData chuangChengData = tabPanel.GetComponent<EquipChuangChengData>();
            if (equip != null)
            {
                //选择后的类型不相同
                if (chuangChengData.rightArrowObj.activeSelf && equip.ItemPos != chuangChengData.secondEquipPos)
                {
                    chuangChengData.leftArrowObj.SetActive(true);
                    chuangChengData.rightArrowObj.SetActive(false);
                }

                // Example: on a fresh panel all flags are false, so the item fills the first slot;
                // once isFillFirst is set, the next item fills the second slot.
                bool isShowFirstPos = IsShowChuangChengFirstPos(chuangChengData);
                if (isShowFirstPos)
                {
                    if (chuangChengData.isFillSecond && equip.ItemPos == chuangChengData.secondEquipPos)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("已经选择成为目标装备,原装备不能选择此物品,不能传承"));
                        return;
                    }

                    chuangChengData.isFillFirst = true;

                    chuangChengData.firstEquipPos = equip.ItemPos;
                    chuangChengData.firstEquipModeId = equip.ModelID;
                    chuangChengData.firstEquipUUID = equip.IndexID;

                    chuangChengData.firstEquipNameLbl.text = string.Format("{0}{1}", itemContent.GetItemColorBBCode(), itemContent.name);
                    chuangChengData.firstEquipIconSp.gameObject.SetActive(true);
                    // The button is named after the item position so ShowEquipTips can parse it
                    // back into a position.
                    chuangChengData.firstEquipBtnObj.name = equip.ItemPos.ToString();
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, chuangChengData.firstEquipIconSp, itemContent.big_icon_id);
                    int qualityIcon = itemContent.GetEquipQualityIconId(false);
                    if (qualityIcon <= 0)
                    {
                        chuangChengData.firstEquipQualitySp.gameObject.SetActive(false);
                    }
                    else
                    {
                        chuangChengData.firstEquipQualitySp.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, chuangChengData.firstEquipQualitySp, qualityIcon);
                    }

                    // The cost depends only on the source, but is shown only once a target is also
                    // present.
                    if (chuangChengData.isFillSecond)
                    {
                        this.ShowConsumeCoins(chuangChengData);
                    }

                    // With only the source filled, the highlight effect moves from the first slot
                    // to the second to prompt for the target.
                    if (chuangChengData.isFillFirst && chuangChengData.isFillFirst && !chuangChengData.isFillSecond)
                    {
                        chuangChengData.firstEffectObj.SetActive(false);
                        chuangChengData.secondEffectObj.SetActive(true);
                        chuangChengData.firstEquipNameLbl.gameObject.SetActive(true);
                        chuangChengData.secondEquipNameLbl.gameObject.SetActive(true);
                    }


                    this.isShowChuangChengPanelElement(true, chuangChengData);
                    this.ShowChuangChengProperty(equip, chuangChengData);

                    // After a new source the equipment bar is filtered to valid targets for it.
                    SelectValidItem(equip);
                }
                else
                {
                    if (chuangChengData.isFillFirst && equip.ItemPos == chuangChengData.firstEquipPos)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("已经选择为原装备,目标装备不能选择此物品,不能传承"));
                        return;
                    }

                    chuangChengData.isFillSecond = true;

                    chuangChengData.secondEquipPos = equip.ItemPos;
                    chuangChengData.secondEquipModeId = equip.ModelID;
                    chuangChengData.secondEquipUUID = equip.IndexID;

                    // Choosing a target marks the second slot as selected and shows the ChuanCheng
                    // cost for the current source.
                    chuangChengData.isSelectSecond = true;
                    chuangChengData.secondEquipNameLbl.text = string.Format("{0}{1}", itemContent.GetItemColorBBCode(), itemContent.name);
                    chuangChengData.secondEquipIconSp.gameObject.SetActive(true);
                    chuangChengData.secondEquipBtnObj.name = equip.ItemPos.ToString();
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, chuangChengData.secondEquipIconSp, itemContent.big_icon_id);
                    int secondQualityIcon = itemContent.GetEquipQualityIconId(false);
                    if (secondQualityIcon <= 0)
                    {
                        chuangChengData.secondEquipQualitySp.gameObject.SetActive(false);
                    }
                    else
                    {
                        chuangChengData.secondEquipQualitySp.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, chuangChengData.secondEquipQualitySp, secondQualityIcon);
                    }

                    chuangChengData.firstEffectObj.SetActive(false);
                    chuangChengData.secondEffectObj.SetActive(false);

                    ShowConsumeCoins(chuangChengData);

                    // If the right arrow is showing, the panel elements and the target's
                    // properties are shown; otherwise the cost row and ChuanCheng button are shown
                    // and wired directly.
                    if (chuangChengData.rightArrowObj.activeSelf)
                    {
                        this.isShowChuangChengPanelElement(true, chuangChengData);
                        this.ShowChuangChengProperty(equip, chuangChengData);
                    }
                    else
                    {
                        chuangChengData.consumeGoldCoinsLbl.transform.parent.gameObject.SetActive(true);
                        chuangChengData.chuangChengBtnObj.SetActive(true);

                        UIEventListener.Get(chuangChengData.secondEquipBtnObj).onClick = this.OnClickSecondEquip;
                        UIEventListener.Get(chuangChengData.chuangChengBtnObj).onClick = this.OnClickChuanChengEvent;
                    }
                }
                // UpdateEquipInfo reads this position to refresh the panel after a ChuanCheng
                // result.
                chuangChengData.lastClickEquipPos = equip.ItemPos;

                // Added on top of the slot buttons' existing click handlers, so a slot click both
                // runs the selection handler and opens the item tips.
                UIEventListener.Get(chuangChengData.firstEquipBtnObj).onClick += this.ShowEquipTips;
                UIEventListener.Get(chuangChengData.secondEquipBtnObj).onClick += this.ShowEquipTips;
            }
            else
            {
                // Cleared state: all selection flags and slot data reset, placeholder texts shown,
                // highlight on the first slot, arrows back to the left, cost row and ChuanCheng
                // button hidden, and the bar scrolled back to its start.
                chuangChengData.isSelectFirst = false;
                chuangChengData.isSelectSecond = false;

                this.isShowChuangChengPanelElement(false, chuangChengData);
                chuangChengData.firstEquipIconSp.gameObject.SetActive(false);
                chuangChengData.firstEquipQualitySp.gameObject.SetActive(false);
                chuangChengData.firstEquipNameLbl.gameObject.SetActive(true);
                chuangChengData.secondEquipNameLbl.gameObject.SetActive(false);
                chuangChengData.firstEquipNameLbl.text = StringUtil.GetText("选择原装备");
                chuangChengData.secondEquipNameLbl.text = StringUtil.GetText("选择目标装备");

                chuangChengData.firstEffectObj.SetActive(true);
                chuangChengData.secondEffectObj.SetActive(false);

                chuangChengData.leftArrowObj.SetActive(true);
                chuangChengData.rightArrowObj.SetActive(false);

                chuangChengData.consumeGoldCoinsLbl.transform.parent.gameObject.SetActive(false);
                chuangChengData.chuangChengBtnObj.SetActive(false);

                if (this.data != null)
                {
                    UIScrollView sv = this.data.equipBarParentObj.GetComponent<UIScrollView>();
                    sv.ResetPosition();
                }
            }
        }

        /// <summary>
        /// Slot buttons whose name is still the literal "装备icon" hold no item; any other name is
        /// parsed as a short item position, so only names written from ItemPos should reach here.
        /// </summary>
        public void ShowEquipTips(GameObject obj)
        {
            if (obj.name != "装备icon")
            {
                ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(short.Parse(obj.name));
            }
        }

        /// <summary>
        /// [GameInfo.Table.Table_ItemContent.position一样][GameInfo.Table.Table_ItemContent.grade_limit>=][GameInfo.Table.Table_ItemContent 魔核个数>=][Check职业Id一样和当中一个为零] GameInfo.Table.Table_ItemContent.occupation_id
        /// </summary>
        public bool JudgeIsCanChuanCheng(Int16 firstEquipPos, Int16 secondEquipPos, Int32 firstEquipModeId, Int32 secondEquipModeId, bool isNotice = true)
        {
            // Checks a source and target pair in order: both items exist, enough gold (only when
            // isNotice), both table entries exist, same position, compatible occupation, source
            // grade_limit not above the target's, and source property count not above the
            // target's. The first failure returns false, with a message only when isNotice is
            // true.
            GameInfo.ItemInfo firDPack = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(firstEquipPos);
            GameInfo.ItemInfo secDPack = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(secondEquipPos);

            if (firDPack == null)
            {
                if (isNotice)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择一个原装备！"));
                }
                return false;
            }
            if (secDPack == null)
            {
                if (isNotice)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择一个目标装备！"));
                }
                return false;
            }

            // The gold check uses the same CalcChuanChengConsume formula shown on the panel, so
            // the two stay consistent.
            int allGoldCoin = GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount();
            int consumeCoin = this.CalcChuanChengConsume(firstEquipPos, firstEquipModeId);
            if (isNotice && allGoldCoin < consumeCoin)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("金币不足！"));
                return false;
            }

            GameInfo.Table.Table_ItemContent firItconts = GameInfo.Table.TableManager.GetItemContent(firstEquipModeId);
            GameInfo.Table.Table_ItemContent secItconts = GameInfo.Table.TableManager.GetItemContent(secondEquipModeId);
            if (firItconts == null || secItconts == null)
            {
                return false;
            }
            if (firItconts.position != secItconts.position)
            {
                if (isNotice)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("原装备的部位与目标装备的部位不同，不能传承"));
                }
                return false;
            }
            // An occupation_id of 0 on either item matches any occupation; e.g. 0 and 3 pass, 2
            // and 3 fail.
            if (firItconts.occupation_id != secItconts.occupation_id && firItconts.occupation_id != 0 && secItconts.occupation_id != 0)
            {
                if (isNotice)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("原装备的职业与目标装备的职业不同，不能传承"));
                }
                return false;
            }

            // Example: a source with grade_limit 50 cannot go to a target with grade_limit 40,
            // while 40 to 50 passes.
            if (firItconts.grade_limit > secItconts.grade_limit)
            {
                if (isNotice)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("原装备等级大于目标装备等级，不能传承"));
                }
                return false;
            }

            if (firItconts.GetPropNum() > secItconts.GetPropNum())
            {
                if (isNotice)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("目标装备鉴定属性数量不足，不能传承"));
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the ChuanCheng cost for the current source onto the panel and caches it in
        /// consumeCoinsCount; the label takes the shortfall color when the cost exceeds bound plus
        /// current gold.
        /// </summary>
        private void ShowConsumeCoins(EquipChuangChengData ccData)
        {
            int consumeCoinsCount = this.CalcChuanChengConsume(ccData.firstEquipPos, ccData.firstEquipModeId);
            ccData.consumeCoinsCount = consumeCoinsCount;
            if (consumeCoinsCount > GetAllGoldCount())
            {
                ccData.consumeGoldCoinsLbl.text = string.Format("[ff4242]{0}", consumeCoinsCount);
            }
            else
            {
                ccData.consumeGoldCoinsLbl.text = string.Format("{0}", consumeCoinsCount);
            }
        }

        /// <summary>
        /// 计算传承该消耗的金币公式
        /// </summary>
        /// <returns></returns>
        public int CalcChuanChengConsume(Int16 firstEquipPos, Int32 firstEquipModeId)
        {
            // Gold cost of passing on the source item's upgrades; 0 when no item is at that
            // position. It sums table grade times grade_limit times 100, 1500 per strength grade,
            // 200 per whole point of refine value, 10000 per insert entry, 5000 times 2 to the
            // power of identified property count, and each inserted item's initGemHole plus
            // exciseCopper.
            GameInfo.ItemInfo firDPack = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(firstEquipPos);
            if (firDPack == null)
            {
                return 0;
            }

            GameInfo.Table.Table_ItemContent firItconts = GameInfo.Table.TableManager.GetItemContent(firstEquipModeId);

            int grade = firItconts.grade_limit;//需求的阶数
            int ConsumeSum1 = firItconts.grade;//装备阶数

            int ConsumeSum2 = firDPack.StrengthGrade;
            float ConsumeSum3 = 0;//装备精炼属性和
            for (int i = 0; i < firDPack.fRefineValue.Count; i++)
            {
                ConsumeSum3 += firDPack.fRefineValue[i].fValue;
            }
            // Every insert entry counts here, filled or not; only the per item term below skips
            // empty ones.
            int ConsumeSum4 = firDPack.mItemInsertInfo.Count;//魔核的数量
            int ConsumeSum5 = firDPack.IdentifyInfo.Count;//已识别属性的数量

            int consumeSum7 = 0;
            // Insert entries with id 0 or without a table entry add nothing to this term.
            for (int k = 0; k < firDPack.mItemInsertInfo.Count; k++)
            {
                MelroLix.ARpg.GameInfo.ItemInsetInfo insetInfo = firDPack.mItemInsertInfo[k];
                if (insetInfo.id > 0)
                {
                    GameInfo.Table.Table_ItemContent insetContent = GameInfo.Table.TableManager.GetItemContent(insetInfo.id);
                    if (insetContent != null)
                    {
                        consumeSum7 += insetContent.initGemHole + insetContent.exciseCopper;
                    }
                }
            }

            // Example: grade 3, grade_limit 10, strength 5, refine values summing 12.5, two empty
            // insert entries and one identified property give 3000 + 7500 + 2400 + 20000 + 10000 +
            // 0 = 42900; the cast truncates 12.5 to 12 before the multiply.
            return ConsumeSum1 * grade * 100
                + ConsumeSum2 * 1500
                + (int)ConsumeSum3 * 200
                + ConsumeSum4 * 10000
                + 5000 * (int)(Mathf.Pow(2, ConsumeSum5))
                + consumeSum7;
        }

        /// <summary>
        /// Shows an item's properties, strength level and inserted items on the ChuanCheng panel;
        /// rows beyond the item's property count are hidden.
        /// </summary>
        private void ShowChuangChengProperty(GameInfo.ItemInfo equip, EquipChuangChengData ccData)
        {
            GameInfo.Table.Table_ItemContent itemCont = GameInfo.Table.TableManager.GetItemContent(equip.ModelID);

            for (int i = 0; i < ccData.jingLianPropertyList.Count; i++)
            {
                if (i < equip.fFourValue.Count)
                {
                    string propertyName = GameInfo.ResourcesManager.GetInst().GetPropertyName(equip.fFourValue[i].nKey);
                    string propertyValue = equip.GetAllRefineValue((GameInfo.ENUM_ITEM_PROP)equip.fFourValue[i].nKey) + string.Empty;
                    // Each row shows the property name and its total refine value, in the item's
                    // color code.
                    ccData.jingLianPropertyList[i].text = string.Format("{0}{1}+{2}", itemCont.GetItemColorBBCode(), propertyName, propertyValue);
                }
                else
                {
                    ccData.jingLianPropertyList[i].gameObject.SetActive(false);
                }
            }
            ccData.listParentObj.GetComponent<UITable>().Reposition();

            ccData.equipAdditionLbl.text = new StringBuilder(StringUtil.GetText("[6cd950][强化+") + equip.StrengthGrade + "]").ToString();

            // Each insert row's icon child is named "Icon" and its quality child is looked up by
            // name; a row is filled only when the item has an insert entry there with id above 0.
            for (int i = 0; i < ccData.moheList.Count; i++)
            {
                UISprite mheIconSpt = ccData.moheList[i].transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
                UISprite mheQualitySpt = ccData.moheList[i].transform.FindChild("品质").gameObject.GetComponent<UISprite>();
                if (i < equip.mItemInsertInfo.Count && equip.mItemInsertInfo[i].id > 0)
                {
                    //有魔核
                    itemCont = GameInfo.Table.TableManager.GetItemContent(equip.mItemInsertInfo[i].id);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, mheIconSpt, itemCont.icon_id);
                    int mheQualityIcon = itemCont.GetEquipQualityIconId(false);
                    if (mheQualityIcon <= 0)
                    {
                        mheQualitySpt.gameObject.SetActive(false);
                    }
                    else
                    {
                        mheQualitySpt.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, mheQualitySpt, mheQualityIcon);
                    }
                }
                else
                {
                    mheIconSpt.gameObject.SetActive(false);
                    mheQualitySpt.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Decides which slot the next item click fills: an explicit first slot selection wins,
        /// then an explicit second slot selection, then a filled first slot sends the item to the
        /// second; with no flags set the first slot is filled.
        /// </summary>
        private bool IsShowChuangChengFirstPos(EquipChuangChengData ccData)
        {
            if (ccData.isSelectFirst)
            {
                return true;
            }
            else if (ccData.isSelectSecond)
            {
                return false;
            }
            else if (ccData.isFillFirst)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows or hides the ChuanCheng panel details. Showing wires the slot, ChuanCheng and
        /// chongzhi buttons and shows the target icons only when a target is filled; hiding also
        /// resets every slot flag and position to false or -1 and removes those click handlers.
        /// </summary>
        private void isShowChuangChengPanelElement(bool isShow, EquipChuangChengData ccData)
        {
            if (isShow)
            {
                if (ccData.isFillSecond)
                {
                    ccData.secondEquipIconSp.gameObject.SetActive(isShow);
                    ccData.secondEquipQualitySp.gameObject.SetActive(isShow);
                }
                else
                {
                    ccData.secondEquipIconSp.gameObject.SetActive(false);
                    ccData.secondEquipQualitySp.gameObject.SetActive(false);
                }
                UIEventListener.Get(ccData.firstEquipBtnObj).onClick = this.OnClickFirstEquip;
                UIEventListener.Get(ccData.secondEquipBtnObj).onClick = this.OnClickSecondEquip;
                UIEventListener.Get(ccData.chuangChengBtnObj).onClick = this.OnClickChuanChengEvent;
                UIEventListener.Get(ccData.chongzhiBtn).onClick = this.OnClickChongzhiEvent;
            }
            else
            {
                // -1 marks an empty slot position and model id.
                ccData.isFillFirst = false;
                ccData.isFillSecond = false;
                ccData.firstEquipPos = -1;
                ccData.firstEquipModeId = -1;
                ccData.isSelectFirst = false;
                ccData.isSelectSecond = false;
                ccData.secondEquipPos = -1;
                ccData.secondEquipModeId = -1;

                ccData.secondEquipIconSp.gameObject.SetActive(isShow);
                ccData.secondEquipQualitySp.gameObject.SetActive(isShow);
                UIEventListener.Get(ccData.firstEquipBtnObj).onClick = null;
                UIEventListener.Get(ccData.secondEquipBtnObj).onClick = null;
                ccData.consumeGoldCoinsLbl.text = "0";
                UIEventListener.Get(ccData.chuangChengBtnObj).onClick = null;
                UIEventListener.Get(ccData.chongzhiBtn).onClick = null;
            }

            // The property rows, strength label and insert icons follow isShow in both cases.
            for (int i = 0; i < ccData.jingLianPropertyList.Count; i++)
            {
                ccData.jingLianPropertyList[i].gameObject.SetActive(isShow);
            }

            ccData.equipAdditionLbl.gameObject.SetActive(isShow);

            for (int i = 0; i < ccData.moheList.Count; i++)
            {
                GameObject tempObj = ccData.moheList[i];
                tempObj.transform.FindChild("Icon").gameObject.SetActive(isShow);
                tempObj.transform.FindChild("品质").gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// Clicking the source slot only matters when both slots are filled: it makes the first
        /// slot the one the next item click replaces and shows the source's properties.
        /// </summary>
        private void OnClickFirstEquip(GameObject obj)
        {
            GameObject cpObj = this.GetCurrentPanelObj();
            if (cpObj == null) { return; }
            EquipChuangChengData chuangChengData = cpObj.GetComponent<EquipChuangChengData>();

            if (!chuangChengData.isFillFirst || !chuangChengData.isFillSecond)
            {
                return;
            }

            if (chuangChengData.isSelectSecond)
            {
                chuangChengData.isSelectSecond = false;
            }
            chuangChengData.isSelectFirst = true;

            GameInfo.ItemInfo firstEquip = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(chuangChengData.firstEquipPos);
            this.ShowChuangChengProperty(firstEquip, chuangChengData);
        }

        /// <summary>
        /// Resets the panel by refreshing with no item, which rebuilds the equipment bar without a
        /// focus and, on the ChuanCheng tab, clears both slots; the window UI is then reset as
        /// well.
        /// </summary>
        private void OnClickChongzhiEvent(GameObject obj)
        {
            GetInstance().SetPanelData(null, true);

            if (m_equipWindow != null)
            {
                m_equipWindow.ResetUI();
            }
        }

        /// <summary>
        /// Validates the slot pair with messages enabled and sends the ChuanCheng request only when
        /// every check passes.
        /// </summary>
        private void OnClickChuanChengEvent(GameObject obj)
        {
            GameObject cpObj = this.GetCurrentPanelObj();
            if (cpObj == null) { return; }
            EquipChuangChengData chuangChengData = cpObj.GetComponent<EquipChuangChengData>();
            if (JudgeIsCanChuanCheng(chuangChengData.firstEquipPos, chuangChengData.secondEquipPos, chuangChengData.firstEquipModeId, chuangChengData.secondEquipModeId))
            {
                this.RequestChuanChengEquip(chuangChengData.firstEquipPos, chuangChengData.firstEquipUUID, chuangChengData.secondEquipPos, chuangChengData.secondEquipUUID);
            }
        }

        /// <summary>
        /// Counterpart of OnClickFirstEquip: with both slots filled, the next item click replaces
        /// the target instead of the source.
        /// </summary>
        private void OnClickSecondEquip(GameObject obj)
        {
            GameObject cpObj = this.GetCurrentPanelObj();
            if (cpObj == null) { return; }
            EquipChuangChengData chuangChengData = cpObj.GetComponent<EquipChuangChengData>();

            if (!chuangChengData.isFillFirst || !chuangChengData.isFillSecond)
            {
                return;
            }

            if (chuangChengData.isSelectFirst)
            {
                chuangChengData.isSelectFirst = false;
            }
            chuangChengData.isSelectSecond = true;
        }

        public void ClickNormalJinglian(GameObject obj)
        {
        }

        /// <summary>
        /// Normal JingLian click: records btnType 0 for the success effect, finds the current tab
        /// panel with null checks at each step, and sends a type 0 request when isCanJingLian
        /// allows it.
        /// </summary>
        private void OnClickNormalJingLianBtnEvent(GameObject obj)
        {
            if (m_equipWindow != null && m_equipWindow.windowData != null)
            {
                this.btnType = 0;
                GameObject tabPanel = null;
                if (m_equipWindow.windowData.titleBtns != null && m_equipWindow.windowData.titleBtns[(int)currentTabTitle] != null && m_equipWindow.windowData.titleBtns[(int)currentTabTitle].GetComponent<EquipWindowTitleData>() != null)
                {
                    tabPanel = m_equipWindow.windowData.titleBtns[(int)currentTabTitle].GetComponent<EquipWindowTitleData>().controlPanelObj;
                }
                if (tabPanel == null) { return; }
                EquipJingLianData ejpd = tabPanel.GetComponent<EquipJingLianData>();
                if (ejpd != null)
                {
                    if (isCanJingLian(ejpd.autoCommonPurchaseFlag, 700017, ejpd.consumeCount))
                    {
                        this.RequestJingLianEquip(ejpd.equipPos, ejpd.equipUUID, (byte)0, (byte)(ejpd.autoCommonPurchaseFlag ? 1 : 0));
                    }
                }
            }
        }

        /// <summary>
        /// Auto purchase always passes, since missing goods are paid for with diamonds. Otherwise
        /// the player needs at least the required count, e.g. owning 2 against 3 required shows a
        /// message and returns false.
        /// </summary>
        private bool isCanJingLian(bool autoPurchaseFlag, int goodsId, int consumeItemCount)
        {
            if (autoPurchaseFlag) { return true; }
            int goodsCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(goodsId);
            if (goodsCount - consumeItemCount < 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("物品不足！"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Diamond JingLian click: records btnType 1 and sends a type 2 request with the diamond
        /// row's auto purchase flag, checked against goods 700019.
        /// </summary>
        private void OnClickDiamondJingLianBtnEvent(GameObject obj)
        {
            this.btnType = 1;
            GameObject tabPanel = m_equipWindow.windowData.titleBtns[(int)currentTabTitle].GetComponent<EquipWindowTitleData>().controlPanelObj;
            if (tabPanel == null) { return; }
            EquipJingLianData ejpd = tabPanel.GetComponent<EquipJingLianData>();
            if (isCanJingLian(ejpd.autoDiamondPurchaseFlag, 700019, ejpd.consumeCount))
            {
                this.RequestJingLianEquip(ejpd.equipPos, ejpd.equipUUID, (byte)2, (byte)(ejpd.autoDiamondPurchaseFlag ? 1 : 0));
            }
        }

        /// <summary>
        /// Opens the tips for the item whose position was stored on the JingLian panel.
        /// </summary>
        private void OnClickBigEquipIconBtnEvent(GameObject obj)
        {
            GameObject tabPanel = m_equipWindow.windowData.titleBtns[(int)currentTabTitle].GetComponent<EquipWindowTitleData>().controlPanelObj;
            if (tabPanel == null) { return; }
            EquipJingLianData ejpd = tabPanel.GetComponent<EquipJingLianData>();
            ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips(ejpd.equipPos);
        }

        /// <summary>
        /// Fills the intensify tab for one item, or clears it for null. Two rows, common and soul,
        /// each get a consumption goods id, required count, diamond price and gold cost, stored
        /// both on the row data and on a button info component that the click and long press
        /// handlers later send.
        /// </summary>
        private void InitIntensifyData(GameInfo.ItemInfo equip, GameObject tabPanel, GameInfo.Table.Table_ItemContent itemContent)
        {
            if (equip != null)
            {
                // Costs come from the consume table entry for the item's current strength grade.
                Table_StrengthConsumeContent consumeInfo = GameInfo.Table.TableManager.GetIntensifyConsumeInfo(equip.StrengthGrade);
                EquipIntensifyItemData commonIntensifyObjData = tabPanel.GetComponent<EquipIntensifyData>().commonIntensifyObj.GetComponent<EquipIntensifyItemData>();
                commonIntensifyObjData.GetPlayerAllGold = delegate()
                {
                    return this.GetAllGoldCount();
                };
                commonIntensifyObjData.GetPlayerAllDiamond = delegate()
                {
                    return this.GetAllDiamondCount();
                };

                // The stone icon is cleared first so it stays empty when the goods has no table
                // entry.
                commonIntensifyObjData.equipIconSpt.spriteName = string.Empty;
                GameInfo.Table.Table_ItemContent normalStoneItemContent = GameInfo.Table.TableManager.GetItemContent(700015);
                if (normalStoneItemContent != null)
                {
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, commonIntensifyObjData.equipIconSpt, normalStoneItemContent.icon_id);
                }

                // Diamond price of the missing common goods, as computed by
                // getCommonIntensifyConsumeDiamondCount.
                int diamondCount = GetInstance().getCommonIntensifyConsumeDiamondCount(700015, consumeInfo.needMaterialNum);
                commonIntensifyObjData.CacheDiamondCount = diamondCount;

                int myCount1 = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700015);
                commonIntensifyObjData.CacheMyCount = myCount1;
                commonIntensifyObjData.CacheConsumeCount = consumeInfo.needMaterialNum;

                // Gold cost is the table radix times the item's strengthen radix, e.g. 120 times
                // 1.5 gives 180; the label takes the shortfall color [FF4242] when it exceeds
                // bound plus current gold.
                float consumeCoin = consumeInfo.consumeCopperRadix * itemContent.strengthen_copper_radix;
                float allCoin = GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount;
                if (consumeCoin > allCoin)
                {
                    commonIntensifyObjData.consumeGoldCountLbl.text = string.Format("[FF4242]{0}[-]", consumeCoin);
                }
                else
                {
                    commonIntensifyObjData.consumeGoldCountLbl.text = consumeCoin.ToString();
                }


                // The button's collider is turned on so it takes clicks; the cleared state turns
                // it off.
                commonIntensifyObjData.intensifyBtnObj.collider.enabled = true;
                // The info component is reused if already on the button, or added once, and its
                // fields are overwritten on each fill.
                EquipIntensifyBtnInfo ibInfo_common = commonIntensifyObjData.intensifyBtnObj.GetComponent<EquipIntensifyBtnInfo>();
                if (ibInfo_common == null)
                {
                    ibInfo_common = commonIntensifyObjData.intensifyBtnObj.AddComponent<EquipIntensifyBtnInfo>();
                }
                // The float gold cost is truncated when stored as an int.
                ibInfo_common.consumeGoldCoins = (int)consumeCoin;
                ibInfo_common.consumeDiamondCount = diamondCount;
                ibInfo_common.consumeGoodsId = 700015;
                ibInfo_common.consumeGoodsNum = consumeInfo.needMaterialNum;
                ibInfo_common.equipPosition = equip.ItemPos;
                ibInfo_common.equipUUID = equip.IndexID;
                ibInfo_common.confirm = 1;
                ibInfo_common.intensifyType = (byte)IntensifyType.eEiGeneral;

                // With auto purchase the diamond cost is shown against the player's total and the
                // owned/required label is colored when owned is not above the requirement; without
                // it the diamond cost shows 0 and only the owned count is colored when below the
                // requirement.
                if (commonIntensifyObjData.IsOpenAutoPurchase)
                {
                    if (diamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount)
                    {
                        commonIntensifyObjData.diamondCountLbl.text = string.Format("[FF4242]{0}[-]", diamondCount);
                    }
                    else
                    {
                        commonIntensifyObjData.diamondCountLbl.text = diamondCount.ToString();
                    }

                    ibInfo_common.autoPurchaseFlag = 1;

                    if (myCount1 > consumeInfo.needMaterialNum)
                    {
                        commonIntensifyObjData.remainAndConsumeStoneCountLbl.text = string.Format("{0}/{1}", myCount1, consumeInfo.needMaterialNum);
                    }
                    else
                    {
                        commonIntensifyObjData.remainAndConsumeStoneCountLbl.text = string.Format("[FF4242]{0}[-]/{1}", myCount1, consumeInfo.needMaterialNum);
                    }
                }
                else
                {
                    commonIntensifyObjData.diamondCountLbl.text = "0";
                    ibInfo_common.autoPurchaseFlag = 0;

                    string remailCount1 = myCount1.ToString();
                    if (myCount1 < consumeInfo.needMaterialNum)
                    {
                        remailCount1 = string.Format("[FF4242]{0}[-]", myCount1);
                    }
                    commonIntensifyObjData.remainAndConsumeStoneCountLbl.text = string.Format("{0}/{1}", remailCount1, consumeInfo.needMaterialNum);
                }
                // Kept for LongPressOperationEquip, which repeats the common intensify with this
                // info.
                this.intensifyBtnInfo = ibInfo_common;

                UIEventListener.Get(commonIntensifyObjData.intensifyBtnObj).onClick = this.OnClickCommonIntensifyEvent;
                // A press starts a hold as operation type 0 with the press time recorded; release
                // clears the flags and the time. Both branches check that the window still exists.
                UIEventListener.Get(commonIntensifyObjData.intensifyBtnObj).onPress = delegate(GameObject obj, bool isPress)
                {
                    if (isPress)
                    {
                        if (m_equipWindow != null)
                        {
                            this.longPressOperationType = 0;
                            m_equipWindow.pressOperationBtnTime = Time.realtimeSinceStartup;
                            m_equipWindow.isPressOperation = true;
                            m_equipWindow.isPressingOperation = true;
                        }

                    }
                    else
                    {
                        if (m_equipWindow != null)
                        {
                            m_equipWindow.pressOperationBtnTime = 0;
                            m_equipWindow.isPressOperation = false;
                            m_equipWindow.isPressingOperation = false;
                        }
                    }
                };
                UIEventListener.Get(commonIntensifyObjData.ConsumeStoneObj).onClick = this.OnClickNormalIntensifyStoneObj;

                // The soul row repeats the common row's steps with goods 700016 and
                // needSoulMaterialNum, and uses the same gold formula.
                EquipIntensifyItemData soulIntensifyObjData = tabPanel.GetComponent<EquipIntensifyData>().soulIntensifyObj.GetComponent<EquipIntensifyItemData>();
                soulIntensifyObjData.GetPlayerAllDiamond = delegate()
                {
                    return this.GetAllDiamondCount();
                };
                soulIntensifyObjData.GetPlayerAllGold = delegate()
                {
                    return this.GetAllGoldCount();
                };

                soulIntensifyObjData.equipIconSpt.spriteName = string.Empty;
                GameInfo.Table.Table_ItemContent soulStone = GameInfo.Table.TableManager.GetItemContent(700016);
                if (soulStone != null)
                {
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, soulIntensifyObjData.equipIconSpt, soulStone.icon_id);
                }

                int soulDiamondCount = GetInstance().getCommonIntensifyConsumeDiamondCount(700016, consumeInfo.needSoulMaterialNum);
                soulIntensifyObjData.CacheDiamondCount = soulDiamondCount;
                int myConsumeCount2 = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700016);
                soulIntensifyObjData.CacheMyCount = myConsumeCount2;
                soulIntensifyObjData.CacheConsumeCount = consumeInfo.needSoulMaterialNum;
                float consumeCoin2 = consumeInfo.consumeCopperRadix * itemContent.strengthen_copper_radix;

                if (consumeCoin2 > allCoin)
                {
                    soulIntensifyObjData.consumeGoldCountLbl.text = string.Format("[FF4242]{0}[-]", consumeCoin2);
                }
                else
                {
                    soulIntensifyObjData.consumeGoldCountLbl.text = consumeCoin2.ToString();
                }

                soulIntensifyObjData.intensifyBtnObj.collider.enabled = true;
                EquipIntensifyBtnInfo ibInfo_soul = soulIntensifyObjData.intensifyBtnObj.GetComponent<EquipIntensifyBtnInfo>();
                if (ibInfo_soul == null)
                {
                    ibInfo_soul = soulIntensifyObjData.intensifyBtnObj.AddComponent<EquipIntensifyBtnInfo>();
                }
                ibInfo_soul.equipPosition = equip.ItemPos;
                ibInfo_soul.equipUUID = equip.IndexID;
                ibInfo_soul.confirm = 1;
                ibInfo_soul.intensifyType = (byte)IntensifyType.eEiSoul;
                ibInfo_soul.consumeGoodsId = 700016;
                ibInfo_soul.consumeGoodsNum = consumeInfo.needSoulMaterialNum;
                ibInfo_soul.consumeDiamondCount = soulDiamondCount;
                ibInfo_soul.consumeGoldCoins = (int)consumeCoin2;

                if (soulIntensifyObjData.IsOpenAutoPurchase)
                {
                    if (soulDiamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount)
                    {
                        soulIntensifyObjData.diamondCountLbl.text = string.Format("[FF4242]{0}[-]", soulDiamondCount);
                    }
                    else
                    {
                        soulIntensifyObjData.diamondCountLbl.text = soulDiamondCount.ToString();
                    }

                    ibInfo_soul.autoPurchaseFlag = 1;

                    if (myConsumeCount2 > consumeInfo.needSoulMaterialNum)
                    {
                        soulIntensifyObjData.remainAndConsumeStoneCountLbl.text = string.Format("{0}/{1}", myConsumeCount2, consumeInfo.needSoulMaterialNum);
                    }
                    else
                    {
                        soulIntensifyObjData.remainAndConsumeStoneCountLbl.text = string.Format("[FF4242]{0}[-]/{1}", myConsumeCount2, consumeInfo.needSoulMaterialNum);
                    }
                }
                else
                {
                    soulIntensifyObjData.diamondCountLbl.text = "0";

                    ibInfo_soul.autoPurchaseFlag = 0;

                    string countStr = myConsumeCount2.ToString();
                    if (myConsumeCount2 < consumeInfo.needSoulMaterialNum)
                    {
                        countStr = string.Format("[FF4242]{0}[-]", myConsumeCount2);
                    }
                    soulIntensifyObjData.remainAndConsumeStoneCountLbl.text = string.Format("{0}/{1}", countStr, consumeInfo.needSoulMaterialNum);
                }
                // Kept for LongPressOperationEquip, which repeats the soul intensify with this
                // info; the soul button's press sets operation type 1.
                this.soulIntensifyBtnInfo = ibInfo_soul;

                UIEventListener.Get(soulIntensifyObjData.intensifyBtnObj).onClick = this.OnClickCommonIntensifyEvent;
                UIEventListener.Get(soulIntensifyObjData.intensifyBtnObj).onPress = delegate(GameObject obj, bool isPress)
                {
                    if (isPress)
                    {
                        this.longPressOperationType = 1;
                        m_equipWindow.pressOperationBtnTime = Time.realtimeSinceStartup;
                        m_equipWindow.isPressOperation = true;
                        m_equipWindow.isPressingOperation = true;
                    }
                    else
                    {
                        m_equipWindow.pressOperationBtnTime = 0;
                        m_equipWindow.isPressOperation = false;
                        m_equipWindow.isPressingOperation = false;
                    }
                };
                UIEventListener.Get(soulIntensifyObjData.ConsumeStoneObj).onClick = this.OnClickSoulIntensifyStoneObj;

                // The center panel shows the item's name, icon, quality frame and strength grade;
                // clicking it opens the item tips through equipPos.
                EquipIntensifyCenterInfoData ecInfoData = tabPanel.GetComponent<EquipIntensifyData>().centerInfoObj.GetComponent<EquipIntensifyCenterInfoData>();
                ecInfoData.equipNameLbl.text = string.Format("{0}{1}", itemContent.GetItemColorBBCode(), itemContent.name);
                ecInfoData.equipIconSpt.gameObject.SetActive(true);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, ecInfoData.equipIconSpt, itemContent.big_icon_id);

                int qualityIcon = itemContent.GetEquipQualityIconId(false);
                if (qualityIcon <= 0)
                {
                    ecInfoData.equipQualitySpt.gameObject.SetActive(false);
                }
                else
                {
                    ecInfoData.equipQualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, ecInfoData.equipQualitySpt, qualityIcon);
                }

                ecInfoData.equipIntensifyLevelLbl.text = StringUtil.GetText("强化等级+") + equip.StrengthGrade;

                ecInfoData.propertyParentObj.SetActive(true);
                equipPos = equip.ItemPos;
                UIEventListener.Get(ecInfoData.centerBtnObj).onClick = this.OnClickCenterEquipInfoEvent;

                // One row per base property: name, base value, and the strength bonus from the
                // StrengthInfo entry with the same key, or an empty text when there is none.
                int index = 0;
                for (int i = 0; i < equip.BasePropList.Count; i++)
                {
                    StringBuilder addtionStrBuilder = new StringBuilder();
                    for (int k = 0; k < equip.StrengthInfo.Count; k++)
                    {
                        GameInfo.PropInfo pi = equip.StrengthInfo[k];
                        if (pi.nKey == equip.BasePropList[i].nKey)
                        {
                            addtionStrBuilder = new StringBuilder(StringUtil.GetText("[6cd950][强化+") + pi.fValue + "]");
                            break;
                        }
                    }

                    string propertyName = GameInfo.ResourcesManager.GetInst().GetPropertyName(equip.BasePropList[i].nKey);
                    ecInfoData.propertyParentObj.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = string.Format("[b0f5ff]{0}", propertyName);
                    string propertyValue = string.Format("+{0}", equip.BasePropList[i].fValue.ToString());
                    ecInfoData.propertyParentObj.transform.GetChild(i).FindChild("1数值").GetComponent<UILabel>().text = propertyValue;
                    ecInfoData.propertyParentObj.transform.GetChild(i).FindChild("2强化后数值").GetComponent<UILabel>().text = addtionStrBuilder.ToString();

                    index = i;
                }
                // Rows after the last filled one are hidden, the same index rule as the JingLian
                // property rows.
                for (int i = 0; i < ecInfoData.propertyParentObj.transform.childCount; i++)
                {
                    if (i > index)
                    {
                        ecInfoData.propertyParentObj.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Cleared state for both rows: costs set to 0, buttons made unclickable through
                // their colliders, owned counts shown against 0, and the purchase flag kept in
                // step with each row's auto purchase toggle.
                EquipIntensifyItemData commonObj_EID = tabPanel.GetComponent<EquipIntensifyData>().commonIntensifyObj.GetComponent<EquipIntensifyItemData>();

                commonObj_EID.diamondCountLbl.text = "0";
                commonObj_EID.CacheDiamondCount = 0;
                commonObj_EID.consumeGoldCountLbl.text = "0";
                commonObj_EID.intensifyBtnObj.collider.enabled = false;
                int commonObj_myCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700015);
                commonObj_EID.CacheMyCount = commonObj_myCount;
                commonObj_EID.CacheConsumeCount = 0;
                EquipIntensifyBtnInfo commonObj_ibInfo = commonObj_EID.intensifyBtnObj.GetComponent<EquipIntensifyBtnInfo>();
                if (commonObj_ibInfo == null)
                {
                    commonObj_ibInfo = commonObj_EID.intensifyBtnObj.AddComponent<EquipIntensifyBtnInfo>();
                }
                if (commonObj_EID.IsOpenAutoPurchase)
                {
                    commonObj_ibInfo.autoPurchaseFlag = 1;
                    commonObj_EID.remainAndConsumeStoneCountLbl.text = commonObj_myCount + "/0";
                }
                else
                {
                    commonObj_ibInfo.autoPurchaseFlag = 0;
                    commonObj_EID.remainAndConsumeStoneCountLbl.text = commonObj_myCount + "/0";
                }

                EquipIntensifyItemData soulObj_EID = tabPanel.GetComponent<EquipIntensifyData>().soulIntensifyObj.GetComponent<EquipIntensifyItemData>();

                soulObj_EID.diamondCountLbl.text = "0";
                soulObj_EID.CacheDiamondCount = 0;
                soulObj_EID.consumeGoldCountLbl.text = "0";
                soulObj_EID.intensifyBtnObj.collider.enabled = false;
                int soulObj_myCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(700016);
                EquipIntensifyBtnInfo soulObj_ibInfo = soulObj_EID.intensifyBtnObj.GetComponent<EquipIntensifyBtnInfo>();
                if (soulObj_ibInfo == null)
                {
                    soulObj_ibInfo = soulObj_EID.intensifyBtnObj.AddComponent<EquipIntensifyBtnInfo>();
                }
                if (soulObj_EID.IsOpenAutoPurchase)
                {
                    soulObj_ibInfo.autoPurchaseFlag = 1;
                    soulObj_EID.remainAndConsumeStoneCountLbl.text = soulObj_myCount + "/0";
                }
                else
                {
                    soulObj_ibInfo.autoPurchaseFlag = 0;
                    soulObj_EID.remainAndConsumeStoneCountLbl.text = soulObj_myCount + "/0";
                }
                soulObj_EID.CacheMyCount = soulObj_myCount;
                soulObj_EID.CacheConsumeCount = 0;

                EquipIntensifyCenterInfoData ecInfoData = tabPanel.GetComponent<EquipIntensifyData>().centerInfoObj.GetComponent<EquipIntensifyCenterInfoData>();
                ecInfoData.equipNameLbl.text = string.Empty;
                ecInfoData.equipIconSpt.gameObject.SetActive(false);
                ecInfoData.equipQualitySpt.gameObject.SetActive(false);
                ecInfoData.equipIntensifyLevelLbl.text = string.Empty;
                // The center panel is emptied and its click handler removed, while the stone icons
                // keep opening tips.
                ecInfoData.propertyParentObj.SetActive(false);

                UIEventListener.Get(ecInfoData.centerBtnObj).onClick = null;

                UIEventListener.Get(commonObj_EID.ConsumeStoneObj).onClick = this.OnClickNormalIntensifyStoneObj;
                UIEventListener.Get(soulObj_EID.ConsumeStoneObj).onClick = this.OnClickSoulIntensifyStoneObj;
            }
        }

        /// <summary>
        /// 获取玩家总钻石量
        /// </summary>
        /// <returns></returns>
        public int GetAllDiamondCount()
        {
            // Total diamonds, bound plus current; the panel delegates call this to read a live
            // value.
            return GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount;
        }

        /// <summary>
        /// 获取玩家总金币量
        /// </summary>
        /// <returns></returns>
        public int GetAllGoldCount()
        {
            // Total gold, bound plus current, used by the panel delegates and ShowConsumeCoins.
            return GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount + GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount;
        }

        /// <summary>
        /// Each stone icon handler opens the tips for its fixed goods id.
        /// </summary>
        private void OnClickNormalIntensifyStoneObj(GameObject obj)
        {
            ItemTipsWindowManager.GetInstance.ShowItemTips(700015);
        }

        private void OnClickSoulIntensifyStoneObj(GameObject obj)
        {
            ItemTipsWindowManager.GetInstance.ShowItemTips(700016);
        }

        private void OnClickNormalJLConsumeIcon(GameObject obj)
        {
            ItemTipsWindowManager.GetInstance.ShowItemTips(700017);
        }

        private void OnClickDiamondJLConsumeIcon(GameObject obj)
        {
            ItemTipsWindowManager.GetInstance.ShowItemTips(700019);
        }

        /// <summary>
        /// Runs the common intensify click without a real tap: it looks up the first title button's
        /// panel regardless of the current tab, finds the common row's button, and passes it to
        /// OnClickCommonIntensifyEvent. Any missing piece along the way makes it return quietly.
        /// </summary>
        public void ClickCommonIntensify(GameObject obj)
        {
            if (m_aObj == null)
            {
                return;
            }
            GameObject tabPanel = null;
            EquipWindowData ewData = m_aObj.GetComponent<EquipWindowData>();
            if (ewData != null && ewData.titleBtns != null && ewData.titleBtns.Length > 0)
            {
                tabPanel = ewData.titleBtns[0];
            }
            EquipIntensifyData intensifyObjData = null;
            if (tabPanel != null && tabPanel.GetComponent<EquipWindowTitleData>() != null && tabPanel.GetComponent<EquipWindowTitleData>().controlPanelObj != null)
            {
                intensifyObjData = tabPanel.GetComponent<EquipWindowTitleData>().controlPanelObj.GetComponent<EquipIntensifyData>();
            }
            EquipIntensifyItemData eiiData = null;
            if (intensifyObjData != null && intensifyObjData.commonIntensifyObj != null && intensifyObjData.commonIntensifyObj.GetComponent<EquipIntensifyItemData>() != null)
            {
                eiiData = intensifyObjData.commonIntensifyObj.GetComponent<EquipIntensifyItemData>();
            }

            if (eiiData != null)
            {
                GameObject centerBtnObj = eiiData.intensifyBtnObj;
                OnClickCommonIntensifyEvent(centerBtnObj);
            }
        }

        /// <summary>
        /// When the DiKuang frame has a close button, the current task id is 10116 or 12005, and
        /// the YinDao window is open, opens a close-window guide pointing at that button with
        /// OnClickClose as its action.
        /// </summary>
        public void YinDaoDelay()
        {
            if (DiKuangWindowManager.GetInstance().GetDiKuangData() == null || DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose == null)
            {
                return;
            }
            GameObject closeBtnObj = null;
            if (DiKuangWindowManager.GetInstance().GetDiKuangData() != null)
            {
                closeBtnObj = DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose;
            }
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10116 && YinDaoWindowManager.GetInstance().IsOpen)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, closeBtnObj, this.OnClickClose, null, true);
            }
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12005 && YinDaoWindowManager.GetInstance().IsOpen)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, closeBtnObj, this.OnClickClose, null, true);
            }
        }

        /// <summary>
        /// Closes the window through the DiKuang frame, closes the active guide, and reports the
        /// current task as delivered.
        /// </summary>
        public void OnClickClose(GameObject obj)
        {
            DiKuangWindowManager.GetInstance().OnClickClose(true, null);
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GetInstance().getCurrentGuideType());
            DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
        }

        /// <summary>
        /// Called repeatedly while a button is held; it repeats the operation chosen by
        /// longPressOperationType. Types 0 and 1 reuse the cached intensify button info, anything
        /// else uses the JingLian panel data. Failing checks show a message and clear the press
        /// flags so the repetition stops.
        /// </summary>
        public void LongPressOperationEquip()
        {
            if (longPressOperationType == 0 || longPressOperationType == 1)
            {
                EquipIntensifyBtnInfo ibInfo = null;
                switch (longPressOperationType)
                {
                    case 0:
                        ibInfo = intensifyBtnInfo;
                        break;
                    case 1:
                        ibInfo = soulIntensifyBtnInfo;
                        break;
                }
                if (ibInfo == null) { return; }
                // Without auto purchase the owned goods must cover the requirement; with it, the
                // cached diamond cost must not exceed the player's total, or the diamond shortfall
                // dialog offers the VIP window.
                if (ibInfo.autoPurchaseFlag == 0)
                {
                    int goodsCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(ibInfo.consumeGoodsId);
                    if (goodsCount - ibInfo.consumeGoodsNum < 0)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("物品不足！"));
                        m_equipWindow.isPressOperation = false;
                        m_equipWindow.isPressingOperation = false;
                        return;
                    }
                }
                else if (ibInfo.consumeDiamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond())
                {
                    ConfirmWindowManager.GetInstance.JingZuanBuzu(this.GotoVipWindow);
                    m_equipWindow.isPressOperation = false;
                    m_equipWindow.isPressingOperation = false;
                    return;
                }

                // Gold is checked last for both intensify types before the request is queued.
                if (ibInfo.consumeGoldCoins > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount())
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("金币不足！"));
                    m_equipWindow.isPressOperation = false;
                    m_equipWindow.isPressingOperation = false;
                    return;
                }
                GetInstance().RequestIntensifyEquip(ibInfo);
            }
            else
            {
                // The current tab's title button has to carry the JingLian panel; a missing link
                // at any step ends the call without a request.
                EquipWindowTitleData ewtData = m_equipWindow.windowData.titleBtns[(int)currentTabTitle].GetComponent<EquipWindowTitleData>();
                if (ewtData == null) { return; }
                GameObject tabPanel = ewtData.controlPanelObj;
                if (tabPanel == null) { return; }
                EquipJingLianData ejpd = tabPanel.GetComponent<EquipJingLianData>();
                if (ejpd == null) { return; }

                int jlType = 0;
                bool isAutoPurchaseFlag = false;
                int goodsId = 0;
                int diamondCount = 0;
                int moneyCount = 0;
                // Type 2 repeats the normal JingLian with goods 700017 and request type 0; type 3
                // repeats the diamond one with goods 700019 and request type 2, matching the
                // single click handlers.
                switch (longPressOperationType)
                {
                    case 2:
                        jlType = 0;
                        isAutoPurchaseFlag = ejpd.autoCommonPurchaseFlag;
                        goodsId = 700017;
                        diamondCount = ejpd.normalCatchDiamondCount;
                        moneyCount = ejpd.cacheAutoCommonJLMoneyConsume;
                        break;
                    case 3:
                        jlType = 2;
                        isAutoPurchaseFlag = ejpd.autoDiamondPurchaseFlag;
                        goodsId = 700019;
                        diamondCount = ejpd.diamondCatchDiamondCount;
                        moneyCount = ejpd.cacheAutoDiamindJLMoneyConsume;
                        break;
                }

                // Same order as the intensify branch: diamonds under auto purchase, owned goods
                // otherwise, then gold.
                if (isAutoPurchaseFlag)
                {
                    if (diamondCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond())
                    {
                        ConfirmWindowManager.GetInstance.JingZuanBuzu(this.GotoVipWindow);
                        m_equipWindow.isPressOperation = false;
                        m_equipWindow.isPressingOperation = false;
                        return;
                    }
                }
                else
                {
                    int goodsCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(goodsId);
                    if (goodsCount - ejpd.consumeCount < 0)
                    {
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("物品不足！"));
                        return;
                    }
                }

                if (moneyCount > GameInfo.PlayerGameInfo.GetInst().CurrencyInfo.GetAllGoldCoinsCount())
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("金币不足！"));
                    m_equipWindow.isPressOperation = false;
                    m_equipWindow.isPressingOperation = false;
                    return;
                }
                this.RequestJingLianEquip(ejpd.equipPos, ejpd.equipUUID, (byte)jlType, (byte)(isAutoPurchaseFlag ? 1 : 0));
            }
        }

        /// <summary>
        /// Confirm callback from the diamond shortfall dialog: only a confirmed answer opens the
        /// VIP window on its diamond purchase panel.
        /// </summary>
        private void GotoVipWindow(bool state, System.Object data)
        {
            if (state)
            {
                //VIP充值窗口
                VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
            }
        }

        /// <summary>
        /// Single click on either intensify button: reads the request parameters from the button's
        /// info component and, when auto purchase is off, requires enough owned goods before
        /// queuing the request.
        /// </summary>
        public void OnClickCommonIntensifyEvent(GameObject obj)
        {
            EquipIntensifyBtnInfo ibInfo = obj.GetComponent<EquipIntensifyBtnInfo>();
            // The intensify type becomes btnType, which decides the side effect ShowSuccessEffect
            // plays for the result.
            this.btnType = ibInfo.intensifyType;

            if (ibInfo == null) { return; }
            if (ibInfo.autoPurchaseFlag == 0)
            {
                //	每次强化前判断道具是否足够
                int goodsCount = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(ibInfo.consumeGoodsId);
                if (goodsCount - ibInfo.consumeGoodsNum < 0)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("物品不足！"));
                    return;
                }
            }
            // A plain click clears the long press type, so a later repeat call does not reuse an
            // older held operation.
            this.longPressOperationType = -1;
            GetInstance().RequestIntensifyEquip(ibInfo);
        }

        /// <summary>
        /// Opens the item tips for the equipment shown in the intensify center panel; nothing
        /// happens while equipPos is -1.
        /// </summary>
        private void OnClickCenterEquipInfoEvent(GameObject obj)
        {
            if (equipPos != -1)
            {
                ItemTipsWindowManager.GetInstance.ShowPlayerSelfItemTips((Int16)equipPos);
            }
        }

        #region 圣魂
        /// <summary>
        /// Maps an inset type to a short text: with isSpriteName the literal is returned as a
        /// sprite name, otherwise it is passed through StringUtil.GetText; unknown types give an
        /// empty string.
        /// </summary>
        public string GetInsetTypeTextBy(int insetType, bool isSpriteName = true)
        {
            switch (insetType)
            {
                case (int)ENUM_SHENGHUNSHU_TYPE.EST_FIRE:
                    return isSpriteName ? "火" : StringUtil.GetText("火");
                case (int)ENUM_SHENGHUNSHU_TYPE.EST_GROUND:
                    return isSpriteName ? "土" : StringUtil.GetText("土");
                case (int)ENUM_SHENGHUNSHU_TYPE.EST_LIGHT:
                    return isSpriteName ? "雷" : StringUtil.GetText("雷");
                case (int)ENUM_SHENGHUNSHU_TYPE.EST_WATER:
                    return isSpriteName ? "水" : StringUtil.GetText("水");
                case (int)ENUM_SHENGHUNSHU_TYPE.EST_WIND:
                    return isSpriteName ? "风" : StringUtil.GetText("风");
                case (int)ENUM_SHENGHUNSHU_TYPE.EST_WOOD:
                    return isSpriteName ? "木" : StringUtil.GetText("木");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only on the inset tab with a selected equipment and a loaded window: refreshes the
        /// selection from the goods data and redraws the inset view and list.
        /// </summary>
        internal void UpdateInstPanel()
        {
            if (currentTabTitle != TAB_TITLE.MOHE_XIANG_QIAN)
            {
                return;
            }

            if (currentSelectedEquip == null || m_equipWindow == null)
            {
                return;
            }
            // The item is looked up again by IndexID so the window works on the current data
            // rather than the copy held before the update.
            currentSelectedEquip = GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByUuid(currentSelectedEquip.IndexID);
            m_equipWindow.SelectedEquipForInset(currentSelectedEquip);
            m_equipWindow.UpdateMoNengList();
        }

        /// <summary>
        /// 镶嵌弹确认框－直接传确认框数据
        /// </summary>
        /// <param name="insetId"></param>
        /// <param name="insetPos"></param>
        /// <param name="equipPos"></param>
        internal void SmeltInsetConfirm(int insetItemId, short insetPosition, short equipPos = 0)
        {
            // Stores the positions for OnConfirmSmeltInset, then shows a confirm dialog with the
            // amount from smeltMagic and the inset type text.
            this._tempInsetPosition = insetPosition;
            this._tempEquipPosition = equipPos;

            GameInfo.Table.Table_ItemContent itemContent = GameInfo.Table.TableManager.GetItemContent(insetItemId);
            int magicNumber = itemContent.smeltMagic;
            string magicTypeStr = this.GetInsetTypeTextBy((int)itemContent.magicType, false);

            string content = StringUtil.GetText("熔炼后将获得{0}点{1}系精华，[ffdc73]但该魔核会永久消失[ffffff]，您确定要熔炼吗？", magicNumber, magicTypeStr);
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("提示"), content,
                OnConfirmSmeltInset, null, null, false);
        }

        /// <summary>
        /// Only a confirmed answer sends the smelt request, using the positions stored by
        /// SmeltInsetConfirm.
        /// </summary>
        private void OnConfirmSmeltInset(bool state, System.Object data)
        {
            if (!state)
            {
                return;
            }
            this.RequestSmeltInset(this._tempInsetPosition, this._tempEquipPosition);
        }

        /// <summary>
        /// 镶嵌升级－直接传确认框数据
        /// </summary>
        /// <param name="insetId"></param>
        /// <param name="insetPos"></param>
        /// <param name="equipPos"></param>
        internal void UpgradeInset(int insetItemId, short insetPosition, short equipPos = 0)
        {
            // Same pattern as SmeltInsetConfirm, with the upgradeCopper gold and upgradeMagic
            // amounts in the message and an empty title.
            this._tempInsetPosition = insetPosition;
            this._tempEquipPosition = equipPos;

            GameInfo.Table.Table_ItemContent itemContent = GameInfo.Table.TableManager.GetItemContent(insetItemId);
            int moneyNumber = itemContent.upgradeCopper;
            int magicNumber = itemContent.upgradeMagic;
            string magicTypeStr = this.GetInsetTypeTextBy((int)itemContent.magicType, false);

            string content = StringUtil.GetText("升级需要消耗{0}金币和{1}点{2}系精华，您确定要升级吗？", moneyNumber, magicNumber, magicTypeStr);
            ConfirmWindowManager.GetInstance.Show(string.Empty, content,
                OnConfirmUpgradeInset, null, null, false);
        }

        /// <summary>
        /// Only a confirmed answer sends the upgrade request with the stored positions.
        /// </summary>
        private void OnConfirmUpgradeInset(bool state, System.Object data)
        {
            if (!state)
            {
                return;
            }
            this.RequestUpgradeInset(this._tempInsetPosition, this._tempEquipPosition);
        }

        /// <summary>
        /// 镶嵌魔核
        /// </summary>
        /// <param name="equipPosition"></param>
        /// <param name="insetPosition"></param>
        /// <param name="insetSlotIndex"></param>
        public void RequestXiangQianEquip(Int16 equipPosition, Int16 insetPosition, Int32 insetSlotIndex)
        {
            // Sends the inset request under the leading value 16019; the slot index is narrowed to
            // a byte, so values above 255 wrap.
            RequestCommand cmdData = new RequestCommand();
            cmdData.add(16019);
            cmdData.add(equipPosition);
            cmdData.add(insetPosition);
            cmdData.add((byte)insetSlotIndex);
            this.Net.VSendMessage(cmdData);
        }

        /// <summary>
        /// 熔炼
        /// </summary>
        /// <param name="insetSlotIndex"></param>
        public void RequestSmeltInset(Int16 insetSlotIndex, Int16 itemPos = 0)
        {
            // Smelt uses the shared request with operation type 1.
            this.RequestLianHuaOrShengJiMoHe(itemPos, insetSlotIndex, 1);
        }

        /// <summary>
        /// 升级魔核
        /// </summary>
        /// <param name="insetSlotIndex"></param>
        public void RequestUpgradeInset(Int16 insetSlotIndex, Int16 itemPos = 0)
        {
            // Upgrade uses the shared request with operation type 2.
            this.RequestLianHuaOrShengJiMoHe(itemPos, insetSlotIndex, 2);
        }

        /// <summary>
        /// Shared request for both operations under the leading value 16065: item position, slot
        /// index, then the operation type passed by the callers.
        /// </summary>
        public void RequestLianHuaOrShengJiMoHe(Int16 itemPos, Int16 insetSlotIndex, byte operationType)
        {
            RequestCommand cmdData = new RequestCommand();
            cmdData.add(16065);
            cmdData.add(itemPos);
            cmdData.add(insetSlotIndex);
            cmdData.add(operationType);
            this.Net.VSendMessage(cmdData);
        }

        /// <summary>
        /// 卸下装备上的魔核
        /// </summary>
        /// <param name="equipPos">装备位置</param>
        /// <param name="index">魔核位置</param>
        public void RequestDetachEquipMoHe(Int16 equipPos, byte index)
        {
            // Sends the detach request under the leading value 16020 with the equipment position
            // and slot index.
            RequestCommand cmdData = new RequestCommand();
            cmdData.add(16020);
            cmdData.add(equipPos);
            cmdData.add(index);
            this.Net.VSendMessage(cmdData);
        }

        /// <summary>
        /// Plays the result sound for an operation type: a result of 1 plays that type's sound, and
        /// only type 0 also has a sound for a result of 0. Types 9 and 10 share one sound, and any
        /// other type or result plays nothing.
        /// </summary>
        public void PlayEquipResultSound(byte optionType, byte rt)
        {
            switch (optionType)
            {
                case 0://强化
                    //强化成功
                    if (rt == 1)
                    {
                        SoundManager.Play(1520, WindowSoundSource.Equip, true);
                    }
                    //强化失败
                    if (rt == 0)
                    {
                        SoundManager.Play(1530, WindowSoundSource.Equip, true);
                    }
                    break;
                case 2://一键灵化
                    //灵化（精炼）
                    if (rt == 1)
                    {
                        SoundManager.Play(1514, WindowSoundSource.Equip, true);
                    }
                    break;
                case 3://鉴定
                    if (rt == 1)
                    {
                        SoundManager.Play(1534, WindowSoundSource.Equip, true);
                    }
                    break;
                case 4://镶嵌
                    if (rt == 1)
                    {
                        SoundManager.Play(1510, WindowSoundSource.Equip, true);
                    }
                    break;
                case 5://熔炼
                    if (rt == 1)
                    {
                        SoundManager.Play(1508, WindowSoundSource.Equip, true);
                    }
                    break;
                case 9://魔核升级、符咒升级
                case 10:
                    if (rt == 1)
                    {
                        SoundManager.Play(1528, WindowSoundSource.Equip, true);
                    }
                    break;
                case 12://传承
                    if (rt == 1)
                    {
                        SoundManager.Play(1550, WindowSoundSource.Equip, true);
                    }
                    break;
            }
        }

        #endregion
    }
}
