/*
 * Drives the escort activity's cargo-hall screen. A singleton stored on UIManager opens a
 * full-screen window, and once its resource loads it binds a data component and fills the
 * specialty and cargo slots from yunBiaoInfo. Player actions such as refresh, unseal, transport
 * and insurance become UI_RequestYunBiao commands, each with a request type, queued on
 * CommandManager. Each slot keeps its lock state in cachedIsLock, which sets both the refresh
 * price shown and the per-slot flags sent with a refresh. Close drops window and data, so handlers
 * that read data only work while the window is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    #region 定义
    public class YunBiaoWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Both are created in LoadResObjOk and set to null in Close; a null data means the screen
        /// is not loaded, which GetRefreshConsumeDiamondCount answers with a very large price.
        /// </summary>
        private YunBiaoWindow window = null;
        private YunBiaoWindowData data = null;

        public YunBiaoInfo yunBiaoInfo = new YunBiaoInfo();
        public bool REQ_START_YUNBIAO_FLAG = false;//是否为点击Npc开始运镖
        public List<int> clickNpcFlagList = new List<int>();//点击龙飞船Npc的标记，0：可解封货物侧解封，1：点击贸易城货栈Npc，2：贸易城点击活动，3：默认直接请求运镖消息（运镖已开始），4：贸易城运镖（运镖未开始）
        public bool yunBiaoActivityIsOpen = false;
        /// <summary>
        /// Chooses the branch taken in ShowDifferenceWindow.
        /// </summary>
        public YUN_BIAO_STATE currentYunBiaoSt = YUN_BIAO_STATE.NOT_START;
        public float startYunBiaoTime = 0f;
        public int openType;
        /// <summary>
        /// Only read by OnClickBackEvent; the value 1 makes the back button do nothing here.
        /// </summary>
        private int currentBackFlag;//返回上级

        /// <summary>
        /// Lazily creates the single instance, keeps it on UIManager and runs VInit exactly once,
        /// at creation.
        /// </summary>
        public static YunBiaoWindowManager GetInstance()
        {
            if (UIManager.yunBiaoWindowManager == null)
            {
                UIManager.yunBiaoWindowManager = new YunBiaoWindowManager();
                UIManager.yunBiaoWindowManager.VInit();
            }

            return UIManager.yunBiaoWindowManager;
        }

        /// <summary>
        /// Sets the prefab path, full-screen mode, the surrounding frame window, depth 3 and the
        /// window type that the base class uses when opening.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/YunbiaoWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
            nUIdepth = 3;
            WindowType = UIWindowType.YUN_BIAO;
        }
        #endregion 

        #region 打开与关闭
        public override void Open(CallBackDelegate openCallBack,object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack,parameter,info);
        }

        /// <summary>
        /// Registered as the frame window's back handler in LoadResObjOk; unless currentBackFlag is
        /// 1 it closes the frame and reopens the activity window with default arguments.
        /// </summary>
        private void OnClickBackEvent()
        {
            if (currentBackFlag != 1)
            {
                DiKuangWindowManager.GetInstance().OnClickClose();
                ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.defaultWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
            }
        }
        /// <summary>
        /// The base call runs first so m_aObj is available; the data component is then linked,
        /// assigned to tm, handed to the view and registered before the slots are filled.
        /// OnOpenCallBack runs even when no object was loaded.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj,object parameter,bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter,isPoolRes);
            if (null != m_aObj)
            {
                window = new YunBiaoWindow();
                data = m_aObj.AddAndCreateConnection<YunBiaoWindowData>();
                this.tm = this.data;
                window.Init(this.data);
                this.AddWindowToList(window);

                DiKuangWindowManager.GetInstance().backOnClick = OnClickBackEvent;

                InitStoreCargoUI();
            }
            this.OnOpenCallBack();
        }

        public void ShowDifferenceWindow()
        {
            // The level gate reads activity entry 18; a player below its levelMin gets a message
            // and nothing else happens.
            var yunBiaoActivity = TableManager.getXMLActivityVoByID(18);
            if (PlayerGameInfo.GetInst().Data.Level < yunBiaoActivity.levelMin)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("未达到参与活动的等级{0}", yunBiaoActivity.levelMin));
                return;
            }

            switch (currentYunBiaoSt)
            {
                case YUN_BIAO_STATE.NOT_START:
                    if (GetInstance().yunBiaoInfo.huoZhanNPCId == 713)//极北苦寒地，这里的运镖NPCId是hardcode的
                    {
                        GetInstance().StartYunBiaoFindPath(GetInstance().yunBiaoInfo.huoZhanNPCId);
                    }
                    else
                    {
                        GetInstance().StartYunBiaoFindPath(GetInstance().yunBiaoInfo.huoZhanNPCNextId);
                    }
                    break;
                case YUN_BIAO_STATE.CAN_GET_REWARD:
                    YunBiaoRewardWindowManager.GetInstance().Open();
                    break;
                // A paused or running escort asks the server for the player's own escort info
                // instead of starting pathfinding.
                case YUN_BIAO_STATE.PAUSE://暂停中，消耗晶钻继续
                case YUN_BIAO_STATE.RUNING:
                    UI_RequestYunBiao uiReq3 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
                    uiReq3.type = (int)YUN_BIAO_REQUEST_TYPE.MY_YUN_BIAO;
                    CommandManager.GetIns().VQueueCommand(uiReq3);
                    break;
                case YUN_BIAO_STATE.REACH_LIMIT:
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("运镖次数已达到上限！"));
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the whole hall view from yunBiaoInfo and can be called again after new data
        /// arrives; it does nothing until loading has finished and data exists.
        /// </summary>
        public void InitStoreCargoUI()
        {
            if (!LoadOver)
                return;
            if (data == null)
            {
                return;
            }

            // The detail panel starts hidden; the description button shows it and both the confirm
            // and close buttons hide it.
            NGUITools.SetActive(data.yunBiaoDetailUI, false);
            UIEventListener.Get(data.desBtn).onClick = delegate(GameObject a)
            {
                NGUITools.SetActive(data.yunBiaoDetailUI, true);
            };
            UIEventListener.Get(data.makeSureBtn).onClick = delegate(GameObject a)
            {
                NGUITools.SetActive(data.yunBiaoDetailUI, false);
            };
            UIEventListener.Get(data.detailCloseBtn).onClick = delegate(GameObject a)
            {
                NGUITools.SetActive(data.yunBiaoDetailUI, false);
            };

            data.jieFengDialog.currentUIObj.SetActive(false);
            data.huoZhanUI.currentUIObj.SetActive(true);

            data.huoZhanUI.huoZhanTitleLbl.text = yunBiaoInfo.huoZhanName;

            // Arrows are reset to ±450 and tweened to ±57 over 0.3 s each time the view is filled,
            // so every refresh replays the slide-in.
            data.huoZhanUI.leftArrow.localPosition = new Vector3(-450f, 0f, 0f);
            data.huoZhanUI.rightArrow.localPosition = new Vector3(450f, 0f, 0f);
            TweenPosition.Begin(data.huoZhanUI.leftArrow.gameObject, 0.3f, new Vector3(-57f, 0f, 0f));
            TweenPosition.Begin(data.huoZhanUI.rightArrow.gameObject, 0.3f, new Vector3(57f, 0f, 0f));

            YunBiaoItemData itemData = null;
            YunBiaoCargoInfo serverCargoInfo = null;
            Table_ItemContent clientItemData = null;
            //特产
            for (int i = 0; i < data.huoZhanUI.teChanList.Count; i++)
            {
                itemData = data.huoZhanUI.teChanList[i];
                itemData.bindingSpt.gameObject.SetActive(false);
                itemData.countLbl.gameObject.SetActive(false);
                // Slots match server entries by index: with 3 server specialties and 5 UI slots,
                // slots 3 and 4 are hidden.
                if (i < yunBiaoInfo.teChanInfoList.Count)
                {
                    serverCargoInfo = yunBiaoInfo.teChanInfoList[i];
                    itemData.cachedPrice = serverCargoInfo.price;
                    itemData.gameObject.SetActive(true);
                    clientItemData = TableManager.GetItemContent(serverCargoInfo.itemId);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiao, itemData.iconSpt, clientItemData.icon_id);
                    // The quality frame is shown only when the item has a quality icon id greater
                    // than 0.
                    if (clientItemData.GetEquipQualityIconId() > 0)
                    {
                        itemData.qualitySpt.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiao, itemData.qualitySpt, clientItemData.GetEquipQualityIconId());
                    }
                    else
                    {
                        itemData.qualitySpt.gameObject.SetActive(false);
                    }

                    itemData.cachedItemId = serverCargoInfo.itemId;
                    UIEventListener.Get(itemData.gameObject).onClick = OnClickTeChanCargoEvent;
                }
                else
                {
                    itemData.gameObject.SetActive(false);
                }
            }
            data.huoZhanUI.storeCargoValueLbl.text = StringUtil.GetText("[3cadd2]货栈货物价值：{0}", yunBiaoInfo.storeCargoValue);
            //解封货物
            for (int i = 0; i < data.huoZhanUI.cargoList.Count; i++)
            {
                itemData = data.huoZhanUI.cargoList[i];
                if (i < yunBiaoInfo.storeCargoInfoList.Count)
                {
                    serverCargoInfo = yunBiaoInfo.storeCargoInfoList[i];
                    itemData.gameObject.SetActive(true);
                    clientItemData = TableManager.GetItemContent(serverCargoInfo.itemId);
                    itemData.countLbl.gameObject.SetActive(false);
                    itemData.bindingSpt.gameObject.SetActive(false);
                    itemData.cachedItemId = serverCargoInfo.itemId;
                    itemData.cachedIndex = i;
                    itemData.cachedUnlockConsume = serverCargoInfo.diamondCount;
                    itemData.cachedVipLevel = serverCargoInfo.vipLevel;
                    itemData.cachedPrice = serverCargoInfo.price;
                    // cachedIsLock is not reset here, so a lock the player set survives a refill
                    // and its visuals are restored from it.
                    itemData.lockObj.SetActive(itemData.cachedIsLock);
                    itemData.clickLock.SetActive(!itemData.cachedIsLock);
                    // Unsealed slot: the outer collider is turned off so clicks reach the icon's
                    // parent, which opens tips, and the Background child, which toggles the lock.
                    if (serverCargoInfo.itemId > 0)//已解封
                    {
                        itemData.gameObject.GetComponent<BoxCollider>().enabled = false;//解封的装备Collider失效
                        itemData.yiJieFengObj.SetActive(true);
                        itemData.weiJieFengObj.SetActive(false);
                        itemData.nameLbl.gameObject.SetActive(true);
                        itemData.nameLbl.text = string.Format("{0}{1}", clientItemData.GetItemColorBBCode(), clientItemData.name);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiao, itemData.iconSpt, clientItemData.icon_id);
                        if (clientItemData.GetEquipQualityIconId() > 0)
                        {
                            itemData.qualitySpt.gameObject.SetActive(true);
                            IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiao, itemData.qualitySpt, clientItemData.GetEquipQualityIconId());
                        }
                        else
                        {
                            itemData.qualitySpt.gameObject.SetActive(false);
                        }
                        if (itemData.desSpt != null)
                        {
                            itemData.desSpt.gameObject.SetActive(true);
                            IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiao, itemData.desSpt, TTools.GetItemTypeSptIconId(serverCargoInfo.cargoType));
                            itemData.desSpt.SetDimensions(27, 27);
                        }
                        UIEventListener.Get(itemData.iconSpt.transform.parent.gameObject).onClick = OnClickCargoEvent;//货物点击事件
                        UIEventListener.Get(itemData.gameObject.transform.FindChild("Background").gameObject).onClick = OnClickLockCargoEvent;//上锁点击事件
                        itemData.gameObject.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = true;
                    }
                    else//未解封
                    {
                        // Sealed slot: the outer collider takes the unseal click, and Background's
                        // collider is turned off so a sealed slot cannot be locked.
                        itemData.gameObject.GetComponent<BoxCollider>().enabled = true;
                        itemData.gameObject.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = false;//使得上锁失效
                        itemData.yiJieFengObj.SetActive(false);
                        itemData.weiJieFengObj.SetActive(true);
                        // Example: cargo needs VIP 3 and the player is VIP 2, so the VIP badge
                        // shows sprite "VIP等级-大-3"; at VIP 3 or above the plain unseal text is
                        // shown instead.
                        if (serverCargoInfo.vipLevel > 0)//VIP等级限制
                        {
                            //如果VIP等级达到解封条件
                            if (PlayerGameInfo.GetInst().VipInfo.vipLevel >= serverCargoInfo.vipLevel)
                            {
                                itemData.weiJieFengVipObj.SetActive(false);
                                itemData.weiJieFengLblObj.SetActive(true);
                                itemData.JieFengVipLevel.gameObject.SetActive(false);
                            }
                            else
                            {
                                itemData.weiJieFengVipObj.SetActive(true);
                                itemData.weiJieFengVipObj.transform.localScale = Vector3.one;
                                itemData.weiJieFengLblObj.SetActive(false);
                                itemData.JieFengVipLevel.gameObject.SetActive(true);
                                itemData.JieFengVipLevel.spriteName = string.Format("VIP等级-大-{0}", serverCargoInfo.vipLevel);
                            }
                        }
                        else
                        {
                            itemData.weiJieFengVipObj.SetActive(false);
                            itemData.weiJieFengLblObj.SetActive(true);
                        }
                        UIEventListener.Get(itemData.gameObject).onClick = OnClickJieFengEvent;
                    }
                }
                else
                {
                    itemData.gameObject.SetActive(false);
                }
            }
            RefreshCargoConsumeDiamond();//累计冻结的货物，刷新的消耗会增加
            // Shows used over total, e.g. refreshCount 2 with 3 remaining reads 2/5.
            data.huoZhanUI.refreshCargoLbl.text = StringUtil.GetText("刷新({0}/{1})", yunBiaoInfo.refreshCount, yunBiaoInfo.refreshCount + yunBiaoInfo.refreshRemainCount);
            UIEventListener.Get(data.huoZhanUI.refreshCargoBtn).onClick = OnClickRefreshStoreCargoEvent;//货物刷新点击事件
            // Negative totals are clamped to 0 so the label and the fill bar never show a negative
            // value.
            if (yunBiaoInfo.myCargoTotalValue < 0)
            {
                yunBiaoInfo.myCargoTotalValue = 0;
            }
            if (yunBiaoInfo.tuoShowQualityValue < 0)
            {
                yunBiaoInfo.tuoShowQualityValue = 0;
            }
            IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiao, data.huoZhanUI.tuoShowIconSpt, yunBiaoInfo.yunBiaoHuiEnIconId);
            data.huoZhanUI.cargoValueLimitLbl.text = string.Format("{0}/{1}", yunBiaoInfo.myCargoTotalValue, yunBiaoInfo.myCargoTotalLimit);
            float fillAmount = 0f;
            // Example: a value of 300 against a limit of 1000 fills the bar to 0.3; the division
            // only happens when the value is above 0.
            if (yunBiaoInfo.myCargoTotalValue > 0)
            {
                fillAmount = (float)yunBiaoInfo.myCargoTotalValue / (float)yunBiaoInfo.myCargoTotalLimit;
            }
            else
            {
                fillAmount = 0f;
            }
            data.huoZhanUI.cargoValueLimitSpt.fillAmount = fillAmount;

            UIEventListener.Get(data.huoZhanUI.myCargoBtn).onClick = OnClickMyCargoEvent;
            UIEventListener.Get(data.huoZhanUI.transCargoBtn).onClick = OnClickTransCargoEvent;
        }

        void OnClickTeChanCargoEvent(GameObject obj)
        {
            // Specialty slots carry the item component on the clicked object itself.
            YunBiaoItemData itemData = obj.gameObject.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("UI错误，请联系客服！"));
                return;
            }

            ItemTipsWindowManager.GetInstance.ShowYunBiaoItemTips(itemData.cachedItemId, itemData.cachedPrice);
        }

        //再次点击小图标弹Tips
        void OnClickCargoEvent(GameObject obj)
        {
            // The click lands on the icon's parent, and the item component sits two levels above
            // that object.
            YunBiaoItemData itemData = obj.gameObject.transform.parent.parent.gameObject.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("UI错误，请联系客服！"));
                return;
            }

            ItemTipsWindowManager.GetInstance.ShowYunBiaoItemTips(itemData.cachedItemId, itemData.cachedPrice);
        }

        /// <summary>
        /// Example: at a price of 40 with 100 diamonds the label shows 40 in blue; with exactly 40
        /// diamonds it shows red, because the comparison is strict. A price of 0 shows the free
        /// text.
        /// </summary>
        void RefreshCargoConsumeDiamond()
        {
            int diamondConsume = GetRefreshConsumeDiamondCount();
            string text = string.Empty;
            if (diamondConsume > 0)
            {
                if (PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond() > diamondConsume)
                {
                    text = string.Format("[b0f5ff]{0}",diamondConsume);
                }
                else
                {
                    text = string.Format("[ff4242]{0}",diamondConsume);
                }
            }
            else
            {
                text = StringUtil.GetText("[b0f5ff]免费");
            }
            data.huoZhanUI.diamondCountLbl.text = text;
        }
        ///解封货物
        void OnClickJieFengEvent(GameObject obj)
        {
            if (obj == null)
                return;

            YunBiaoItemData itemData = obj.gameObject.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("解封失败，UI错误，请联系客服！"));
                return;
            }

            // The VIP check uses the slot that was clicked.
            if (itemData.cachedVipLevel > PlayerGameInfo.GetInst().VipInfo.vipLevel)//VIP等级不够
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("VIP等级不够，不能解封！"));
                return;
            }

            //检查当前解封货物的晶钻
            int count = 0;
            // The loop reuses itemData and stops at the first slot whose cachedItemId is 0 or
            // below, so the dialog shows that slot's unlock price, in list order.
            if (data != null)//本窗口的解封货物
            {
                for (int i = 0; i < data.huoZhanUI.cargoList.Count; i++)
                {
                    itemData = data.huoZhanUI.cargoList[i];
                    if (itemData.cachedItemId <= 0)
                    {
                        count = itemData.cachedUnlockConsume;
                        break;
                    }
                }
            }

            ShowJieFengDialog(itemData.cachedIndex, itemData.cachedItemId, count);
        }
        /// <summary>
        /// The button handlers are rebound on every call. Confirm queues a MY_HUAN_CARGO_CONFIRM
        /// request and hides the dialog; the close and right buttons only hide it.
        /// </summary>
        void ShowJieFengDialog(int index, int itemId, int consumeDiamondCount)
        {
            data.jieFengDialog.currentUIObj.SetActive(true);
            data.jieFengDialog.dialogObj.SetActive(true);
            data.jieFengDialog.consumeCountLbl.text = consumeDiamondCount.ToString();
            UIEventListener.Get(data.jieFengDialog.closeBtn).onClick = delegate(GameObject a)
            {
                data.jieFengDialog.currentUIObj.SetActive(false);
            };
            UIEventListener.Get(data.jieFengDialog.leftBtn).onClick = delegate(GameObject a)
            {
                UI_RequestYunBiao uiReq3 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
                uiReq3.type = (int)YUN_BIAO_REQUEST_TYPE.MY_HUAN_CARGO_CONFIRM;
                CommandManager.GetIns().VQueueCommand(uiReq3);

                data.jieFengDialog.currentUIObj.SetActive(false);
                data.jieFengDialog.dialogObj.SetActive(false);
            };
            UIEventListener.Get(data.jieFengDialog.rightBtn).onClick = delegate(GameObject a)
            {
                data.jieFengDialog.currentUIObj.SetActive(false);
                data.jieFengDialog.dialogObj.SetActive(false);
            };
        }
        //上锁按钮点击事件
        void OnClickLockCargoEvent(GameObject obj)
        {
            // The clicked Background's parent normally holds the item component; the grandparent
            // is tried when it does not. Toggling the lock then recomputes the refresh price
            // shown.
            YunBiaoItemData itemData = obj.gameObject.transform.parent.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                itemData = obj.gameObject.transform.parent.parent.gameObject.GetComponent<YunBiaoItemData>();
            }
            if (itemData.cachedIsLock)//解锁
            {
                itemData.lockObj.SetActive(false);
                itemData.clickLock.SetActive(true);
                itemData.cachedIsLock = false;
            }
            else//上锁
            {
                itemData.lockObj.SetActive(true);
                itemData.clickLock.SetActive(false);
                itemData.cachedIsLock = true;
            }
            RefreshCargoConsumeDiamond();
        }

        private void OnClickTransCargoEvent(GameObject obj)
        {
            UI_RequestYunBiao uiReq3 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
            uiReq3.type = (int)YUN_BIAO_REQUEST_TYPE.MY_TRANS_CARGO;
            CommandManager.GetIns().VQueueCommand(uiReq3);
        }
        #endregion

        #region 请求运镖消息
        /// <summary>
        /// Asks the server to refresh the whole interface.
        /// </summary>
        public void ReqYunBiaoInfo()
        {
            UI_RequestYunBiao uiReq1 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
            uiReq1.type = (int)YUN_BIAO_REQUEST_TYPE.REFRESH_INTERFACE;
            CommandManager.GetIns().VQueueCommand(uiReq1);
        }
        #endregion

        #region 寻路
        /// <summary>
        /// Walks to one tile past the NPC's configured x and y on its map; nothing happens when the
        /// NPC config or the player's pawn is missing.
        /// </summary>
        public void StartYunBiaoFindPath(int targetNpcID)
        {
            Table_NpcContent npcConfig = TableManager.GetNpcConfig(targetNpcID);

            if (npcConfig != null && ActorsManager.Instance.SelfPawn != null)
            {
                ActorsManager.Instance.SelfPawn.AutoGoToPos(targetNpcID, npcConfig.x + 1, npcConfig.y + 1, npcConfig.mapID);
            }
        }
        #endregion

        #region 点击我的货物按钮
        /// <summary>
        /// Sends the current hall id so the server returns cargo for that hall.
        /// </summary>
        public void ReqStoreInfo()
        {
            UI_RequestYunBiao uiReq1 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
            uiReq1.type = (int)YUN_BIAO_REQUEST_TYPE.MY_CARGO_INFO;
            uiReq1.huoZhanId = yunBiaoInfo.huoZhanId;
            CommandManager.GetIns().VQueueCommand(uiReq1);
        }

        void OnClickMyCargoEvent(GameObject obj)
        {
            YunBiaoMyCargoWindowManager.GetInstance().Open();
        }
        #endregion

        #region 点击刷新货物按钮
        /// <summary>
        /// The balance check comes first: a balance strictly below the price opens the
        /// insufficient-diamonds dialog, which leads to the VIP window.
        /// </summary>
        void OnClickRefreshStoreCargoEvent(GameObject obj)
        {
            int diamondConsume = GetRefreshConsumeDiamondCount();
            if (PlayerGameInfo.GetInst().CurrencyInfo.GetAllDiamond() < diamondConsume)
            {
                ConfirmWindowManager.GetInstance.JingZuanBuzu(ConfirmWindowManager.GetInstance.GoToVipWindow);
                return;
            }
            YunBiaoItemData cargoData = null;
            int lockCount = 0;
            for (int i = 0; i < data.huoZhanUI.cargoList.Count; i++)
            {
                cargoData = data.huoZhanUI.cargoList[i];
                // Locked and still-sealed slots both count as non-refreshable: with 5 locked and 3
                // sealed, the count is 8 and the refresh is refused.
                if (cargoData.cachedIsLock || cargoData.cachedItemId <= 0)
                {
                    lockCount++;
                }
            }
            if (lockCount >= 8)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("货物都被锁住了，无法刷新。"));
                return;//货物都被锁住了，不能刷新
            }
            UI_RequestYunBiao uiReq1 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
            uiReq1.type = (int)YUN_BIAO_REQUEST_TYPE.MY_CARGO_REFRESH;
            uiReq1.cargoInfoList.Clear();
            uiReq1.huoZhanId = yunBiaoInfo.huoZhanId;
            // Sends one flag per slot index, 1 for locked and 0 for unlocked, so the server knows
            // which slots to keep.
            for (int i = 0; i < data.huoZhanUI.cargoList.Count; i++)
            {
                cargoData = data.huoZhanUI.cargoList[i];
                uiReq1.AddToCargoList(i, (byte)((!cargoData.cachedIsLock) ? 0 : 1));
            }
            CommandManager.GetIns().VQueueCommand(uiReq1);
        }
        #endregion 

        #region 投保逻辑
        public void TouBaoConfirm()
        {
            ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("购买保险"), StringUtil.GetText("[3cadd2]购买[b0f5ff][保险][3cadd2]后，本次运镖死亡不掉落货物。是否消耗[b0f5ff]40[3cadd2]晶钻购买[b0f5ff][保险][3cadd2]？"), TouBaoCallBack);
        }

        /// <summary>
        /// A request is queued only when the player confirms the dialog.
        /// </summary>
        void TouBaoCallBack(bool state, object data)
        {
            if (state)
            {
                UI_RequestYunBiao uiReq1 = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
                uiReq1.type = (int)YUN_BIAO_REQUEST_TYPE.TOU_BAO;
                CommandManager.GetIns().VQueueCommand(uiReq1);
            }
        }
        #endregion

        #region 刷新消费钻石
        /// <summary>
        /// The price grows with the number of locked slots: 0 locked costs 5, 2 locked cost 40, 7
        /// cost 200 and 8 or more cost 1280.
        /// </summary>
        private int GetRefreshConsumeDiamondCount()
        {
            int lockCount = 0;
            YunBiaoItemData cargoData = null;
            if (null == data || data.huoZhanUI == null || null == data.huoZhanUI.cargoList)//返回大的钻石消耗
            {
                // When the view is not loaded, a very large price makes a refresh look
                // unaffordable.
                return 9999999;
            }
            for (int i = 0; i < data.huoZhanUI.cargoList.Count; i++)
            {
                cargoData = data.huoZhanUI.cargoList[i];
                if (cargoData != null && cargoData.cachedIsLock)
                {
                    lockCount++;
                }
            }
            // Free only when nothing is locked and refreshCount is 0 or less; with no locks but
            // one refresh already used, the price is 5.
            if (lockCount <= 0 && yunBiaoInfo.refreshCount <= 0)
            {
                return 0;
            }
            switch (lockCount)
            {
                case 0:
                    return 5;
                case 1:
                    return 20;
                case 2:
                    return 40;
                case 3:
                    return 60;
                case 4:
                    return 80;
                case 5:
                    return 100;
                case 6:
                    return 150;
                case 7:
                    return 200;
                default:
                    return 1280;
            }
        }
        #endregion
        /// <summary>
        /// The window is unregistered and the YunBiao icons are unloaded before the base close; the
        /// view is cleaned and the references dropped afterwards.
        /// </summary>
        public override void Close()
        {
            this.RemoveWindowFromList(window);
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.YunBiao);
            base.Close();//必须放这里，不能carry android back key
           
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }

    }
}
