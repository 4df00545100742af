/*
 * Builds the YunBiao my-cargo popup from YunBiaoWindowManager's yunBiaoInfo and wires up its
 * buttons. GetInstance creates a single manager on first use and stores it in UIManager. Open
 * hands off to the base class; once the prefab loads, LoadResObjOk creates the window and its data
 * component. InitMyCargoUI then fills in the remaining time, the cargo list, the insurance state,
 * the HuiEn tip and the expected rewards. Every handler shares the data field, which is set only
 * after the load. Opening disables the main window's joystick, and Close turns it back on after
 * unloading this popup's icons.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    // 运镖我的货物 窗口
	public class YunBiaoMyCargoWindowManager : BaseUIWindowManager
	{
		/// <summary>
		/// Created in LoadResObjOk, and cleaned and set to null in Close, so each load gets a fresh
		/// instance.
		/// </summary>
		private YunBiaoMyCargoWindow window;
		/// <summary>
		/// Data component attached to the loaded prefab. Every widget in this class is reached
		/// through it, so it is null and unusable until LoadResObjOk has run with a non-null
		/// m_aObj.
		/// </summary>
		private YunBiaoMyCargoWindowData data;


        public YunBiaoMyCargoWindowManager()
        {
        }

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <returns>The instance.</returns>
		public static YunBiaoMyCargoWindowManager GetInstance()
		{
			// The instance lives in a UIManager field, not in a static here, so if that field is
			// cleared the next call builds and initialises a new manager.
			if (null == UIManager.yunBiaoMyCargoWindowManager)
			{
				UIManager.yunBiaoMyCargoWindowManager = new YunBiaoMyCargoWindowManager();
				// VInit runs once for each created instance, before any caller receives it.
				UIManager.yunBiaoMyCargoWindowManager.VInit();
			}

			return UIManager.yunBiaoMyCargoWindowManager;
		}

		// 初始化数据
		public override void VInit()
		{
			base.VInit();

			strWindowName = "UI/YunbiaoMyCargoWindow";
			// These flags only configure the base class; nothing in this file reads them again.
			FullScreen = false;
			disPoseAllUI = false;
			LoadDiKuangWindow = false;
			nUIdepth = UIWindowDepth._3;
            WindowType = UIWindowType.YUN_BIAO_CARGO;
		}

		public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
		{
			// Nothing extra happens here; the UI is built later, in LoadResObjOk, once the prefab
			// has loaded.
			base.Open(openCallBack, parameter, info);
		}

		/// <summary>
		/// Loads the res object.
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="obj">Object.</param>
		/// <param name="parameter">Parameter.</param>
		protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)      // 资源加载成功
		{
			// The base handler runs first. If m_aObj is still null afterwards, no window is built,
			// but the open callback below still fires.
			base.LoadResObjOk(path, obj, parameter, isPoolRes);

			if (null != m_aObj)
			{
				window = new YunBiaoMyCargoWindow();
				// Attaches the data component to the loaded object and connects it; the same
				// instance is handed to tm and to window.Init.
				data = UIObject.AddAndCreateConnection<YunBiaoMyCargoWindowData>(m_aObj);
				tm = data;
				window.Init(data);
				AddWindowToList(window);

                // Must come after data is assigned, because InitMyCargoUI reads every widget
                // through data.
                InitMyCargoUI();


                // Turned back on in Close.
                MainWindowManager.GetInstance().JoystickActive = false;
			}

			// 完成 正式打开窗口
			OnOpenCallBack();
		}

        public void BuyInsureSuccess()
        {
            // Before the prefab has loaded, data is null, so the widgets are touched only while
            // the window is open and loaded; otherwise the call is ignored.
            if (IsOpen && LoadOver)
            {
                data.myCargoUI.insureFlagObj.gameObject.SetActive(true);
                data.myCargoUI.buyInsureBtn.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Fills every panel of the popup from YunBiaoWindowManager's yunBiaoInfo. It is called
        /// once per load from LoadResObjOk and rebuilds both item tables from scratch, destroying
        /// their existing children first.
        /// </summary>
        void InitMyCargoUI()
        {
            // Sized 300 units larger than the screen in each dimension, so the background collider
            // spans the view at any resolution; for example, 1280×720 gives 1580×1020.
            data.myCargoUI.bgCollider.size = new Vector3(Screen.width + 300, Screen.height + 300, 0);

            YunBiaoInfo info = YunBiaoWindowManager.GetInstance().yunBiaoInfo;


            // 设置运镖剩余时间
            if (YunBiaoWindowManager.GetInstance().currentYunBiaoSt == YUN_BIAO_STATE.NOT_START)
            {
                data.myCargoUI.remainTimeLbl.text = StringUtil.GetText("剩余时间 尚未运镖");
            }
            else
            {
                // The remaining time comes from the player's buff 4199. If the player has no such
                // buff, the label keeps whatever text it already had.
                Buff buff = PlayerGameInfo.GetInst().Data.buffsInfo.GetBuff(4199);
                if (buff != null)
                {
                    // Seconds elapsed since buff.startTime, measured on the realtimeSinceStartup
                    // clock.
                    float space = Time.realtimeSinceStartup - buff.startTime;
                    CountDown countDown = data.myCargoUI.remainTimeLbl.gameObject.AddComponent<CountDown>();
                    // Elapsed time is truncated to whole seconds before the subtraction, and the
                    // result is scaled by 1000. For example, durationTime 1800 with 600.7 s
                    // elapsed gives (1800 − 600) × 1000 = 1,200,000.
                    countDown.StartRun(StringUtil.GetText("剩余时间"), (buff.durationTime - (long)space) * 1000, 1);
                }
            }

            // Closing goes through Close, which also unloads the icons and restores the joystick.
            UIEventListener.Get(data.myCargoUI.closeBtn).onClick = OnClickCloseMyCargoUI;

            // 显示窗口
            data.myCargoUI.currentUIObj.SetActive(true);



            // 双倍奖励显示
            if (ActivityWindowManager.GetInstance().dayInWeek == 1 || ActivityWindowManager.GetInstance().dayInWeek == 7)
            {
                // dayInWeek values 1 and 7 are the only ones that show the icon; any other value
                // hides it.
                data.myCargoUI.doubleRewardIcon.SetActive(true);
            }
            else
            {
                data.myCargoUI.doubleRewardIcon.SetActive(false);
            }


            // 显示文章
            Table_ItemContent wenZhangContent = TableManager.GetItemContent(info.wenZhangItemId);
            // The count and binding marks are hidden for this slot whether or not the item is
            // found.
            data.myCargoUI.wenZhangEquip.countLbl.gameObject.SetActive(false);
            data.myCargoUI.wenZhangEquip.bindingSpt.gameObject.SetActive(false);
            if (wenZhangContent != null)
            {
                // OnClickCargoEvent sends cachedItemId to the tips window, so it must be set
                // before a click is useful.
                data.myCargoUI.wenZhangEquip.cachedItemId = info.wenZhangItemId;
                UIEventListener.Get(data.myCargoUI.wenZhangEquip.gameObject).onClick = OnClickCargoEvent;

                data.myCargoUI.wenZhangEquip.iconSpt.gameObject.SetActive(true);
                // Turned on here, but the quality check just below may turn it off again.
                data.myCargoUI.wenZhangEquip.qualitySpt.gameObject.SetActive(true);

                IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, data.myCargoUI.wenZhangEquip.iconSpt, wenZhangContent.icon_id);
                if (wenZhangContent.GetEquipQualityIconId() > 0)
                {
                    data.myCargoUI.wenZhangEquip.qualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, data.myCargoUI.wenZhangEquip.qualitySpt, wenZhangContent.GetEquipQualityIconId());
                }
                else
                {
                    data.myCargoUI.wenZhangEquip.qualitySpt.gameObject.SetActive(false);
                }


                data.myCargoUI.wenZhangEquip.nameLbl.text = string.Format("{0}{1}", wenZhangContent.GetItemColorBBCode(), wenZhangContent.name);
            }
            else
            {
                data.myCargoUI.wenZhangEquip.iconSpt.gameObject.SetActive(false);
                data.myCargoUI.wenZhangEquip.qualitySpt.gameObject.SetActive(false);
                data.myCargoUI.wenZhangEquip.nameLbl.text = StringUtil.GetText("[b0f5ff]尚未获取");
            }

            // 设置是否已保险
            data.myCargoUI.insureFlagObj.SetActive(info.isBuyInsure);

            // 我的货物奖励列表
            int childCount = data.myCargoUI.myCargoTable.gameObject.transform.childCount;
            // Children are copied into a list first, because detaching a child while indexing with
            // GetChild would shift the remaining indices.
            List<GameObject> childList = new List<GameObject>();
            for (int idx = 0; idx < childCount; ++idx)
            {
                childList.Add(data.myCargoUI.myCargoTable.gameObject.transform.GetChild(idx).gameObject);
            }

            for (int idx = 0; idx < childList.Count; ++idx)
            {
                // Destroy takes effect only at the end of the frame, so each child is detached
                // first; otherwise the Reposition below would still lay out the old rows.
                childList[idx].transform.parent = null;
                GameObject.Destroy(childList[idx]);
            }
            childList.Clear();
            childList = null;


            GameObject newItemObj = null;
            YunBiaoItemData yunBiaoItemData = null;
            YunBiaoCargoInfo myCargoInfo = null;
            for (int idx = 0; idx < info.myCargoInfoList.Count; ++idx)
            {
                myCargoInfo = info.myCargoInfoList[idx];

                newItemObj = GameObject.Instantiate(data.myCargoUI.myCargoTemplateObj) as GameObject;
                // Rows are named 1000 plus their index; for example, the third cargo row is named
                // 1002.
                newItemObj.name = (1000 + idx).ToString();
                newItemObj.transform.parent = data.myCargoUI.myCargoTable.gameObject.transform;
                // Position and scale are reset after parenting, so the copy does not carry the
                // template's offsets into the table.
                newItemObj.transform.localPosition = Vector3.zero;
                newItemObj.transform.localScale = Vector3.one;

                yunBiaoItemData = newItemObj.GetComponent<YunBiaoItemData>();

                wenZhangContent = TableManager.GetItemContent(myCargoInfo.itemId);
                yunBiaoItemData.countLbl.gameObject.SetActive(false);
                // The id and price are cached even when the item is missing from the table, so
                // clicking such a row still requests tips with that id and price.
                yunBiaoItemData.cachedItemId = myCargoInfo.itemId;
                yunBiaoItemData.cachedPrice = myCargoInfo.price;
                if (wenZhangContent != null)
                {
                    // Only rows whose item is found get their icon's parent collider disabled and
                    // their icon, quality, type sprite and name set.
                    yunBiaoItemData.iconSpt.transform.parent.GetComponent<BoxCollider>().enabled = false;

                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.iconSpt, wenZhangContent.icon_id);
                    if (wenZhangContent.GetEquipQualityIconId() > 0)
                    {
                        yunBiaoItemData.qualitySpt.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.qualitySpt, wenZhangContent.GetEquipQualityIconId());
                    }
                    else
                    {
                        yunBiaoItemData.qualitySpt.gameObject.SetActive(false);
                    }

                    // The type sprite is chosen from the cargo type rather than the item, and is
                    // fixed at 27×27.
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.desSpt, TTools.GetItemTypeSptIconId(myCargoInfo.cargoType));
                    yunBiaoItemData.desSpt.SetDimensions(27, 27);

                    yunBiaoItemData.nameLbl.text = string.Format("{0}{1}", wenZhangContent.GetItemColorBBCode(), wenZhangContent.name);
                }

                UIEventListener.Get(newItemObj).onClick = OnClickCargoEvent;
            }
            // Reposition and ResetPosition run once, after every row has been added, so the table
            // lays out the full list and the scroll view starts from its reset position.
            data.myCargoUI.myCargoTable.Reposition();

            data.myCargoUI.myCargoTable.GetComponent<UIScrollView>().ResetPosition();

            // 运镖事件
            UIEventListener.Get(data.myCargoUI.yunBiaoEventBtn).onClick = OnClickYunBiaoEventBtn;

            // 购买保险
            if (info.isBuyInsure)
            {
                data.myCargoUI.buyInsureBtn.gameObject.SetActive(false);
            }
            else
            {
                data.myCargoUI.buyInsureBtn.gameObject.SetActive(true);
                // The click handler is bound only while insurance has not been bought;
                // BuyInsureSuccess hides the button afterwards.
                UIEventListener.Get(data.myCargoUI.buyInsureBtn).onClick = OnClickBuyInsureBtn;
            }

            // 设置辉恩显示
            IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, data.myCargoUI.huiEnSpt, info.yunBiaoHuiEnIconId);
            // The name and description labels are set only when the buff id is found in the table;
            // otherwise they keep their previous text.
            Table_BuffEffectContent buffEffectContent = TableManager.GetBuffInfo(info.yunBiaoHuiEnBuffId);
            if (buffEffectContent != null)
            {
                data.myCargoUI.huiEnNameLbl.text = string.Format("[6cd950]{0}", buffEffectContent.name);
                data.myCargoUI.huiEnDesLbl.text = string.Format("[6cd950]{0}", buffEffectContent.desc);
            }
            // 设置是否隐藏 辉恩显示
            if (info.myCargoTotalValue > 0)
            {
                data.myCargoUI.huiEnObj.SetActive(true);
                // Pressing the icon shows the tip and releasing it hides it, through
                // OnPressHuiEnSpt; the tip starts hidden.
                UIEventListener.Get(data.myCargoUI.huiEnSpt.gameObject).onPress = OnPressHuiEnSpt;

                data.myCargoUI.huiEnTipObj.SetActive(false);
                data.myCargoUI.huiEnTipMyCargoValueLbl.text = StringUtil.GetText("[3cadd2]货物价值：[ffdc73]{0}", info.myCargoTotalValue);
                if (buffEffectContent != null)
                {
                    data.myCargoUI.huiEnTipDesLbl.text = StringUtil.GetText("[b0f5ff]完成运镖可获得{0}\\n辉恩可在短时间内提升您的战斗力。", buffEffectContent.name);
                }
                // Each tier runs from its own value to one below the next tier's value; for
                // example, HuiEn1Value 100 and HuiEn2Value 300 give 100~299. The fifth tier has no
                // next value and ends at 9999.
                data.myCargoUI.huiEnTipValue1Lbl.text = StringUtil.GetText("[b0f5ff]货物价值:{0}~{1}", info.yunBiaoHuiEn1Value , info.yunBiaoHuiEn2Value - 1);
                data.myCargoUI.huiEnTipValue2Lbl.text = StringUtil.GetText("[b0f5ff]货物价值:{0}~{1}", info.yunBiaoHuiEn2Value, info.yunBiaoHuiEn3Value - 1);
                data.myCargoUI.huiEnTipValue3Lbl.text = StringUtil.GetText("[b0f5ff]货物价值:{0}~{1}", info.yunBiaoHuiEn3Value, info.yunBiaoHuiEn4Value - 1);
                data.myCargoUI.huiEnTipValue4Lbl.text = StringUtil.GetText("[b0f5ff]货物价值:{0}~{1}", info.yunBiaoHuiEn4Value, info.yunBiaoHuiEn5Value - 1);
                data.myCargoUI.huiEnTipValue5Lbl.text = StringUtil.GetText("[b0f5ff]货物价值:{0}~{1}", info.yunBiaoHuiEn5Value, 9999);
            }
            else
            {
                // A total cargo value of zero or less hides the whole HuiEn block.
                data.myCargoUI.huiEnObj.SetActive(false);
            }


            // 可获得奖励列表
            childCount = data.myCargoUI.expectRewardTable.transform.childCount;
            // Uses the same copy, detach and destroy clearing as the cargo table, skipped when the
            // table has no children.
            if (childCount > 0)
            {
                childList = new List<GameObject>(childCount);
                for (int idx = 0; idx < childCount; ++idx)
                {
                    childList.Add(data.myCargoUI.expectRewardTable.transform.GetChild(idx).gameObject);
                }

                for (int idx = 0; idx < childList.Count; ++idx)
                {
                    childList[idx].transform.parent = null;
                    GameObject.Destroy(childList[idx]);
                }
            }

            ItemInfo itemInfo = null;
            // The currency rows are considered only when at least one amount is positive, and each
            // row is then added only if its own amount is positive.
            if (info.expectRewardInfo.exp > 0 || info.expectRewardInfo.diamondCount > 0 || info.expectRewardInfo.douQi > 0 || info.expectRewardInfo.goldCoins > 0)
            {
                // 设置经验
                if (info.expectRewardInfo.exp > 0)
                {
                    // Currency rows pass negative indices so their names differ from the item
                    // rows: -1 gives 10999, -3 gives 10997, -4 gives 10996 and -5 gives 10995,
                    // while item rows start at 11000.
                    yunBiaoItemData = CreateGameObjct(-1);

                    // The icon is looked up through item id 39, and the click handler sends this
                    // same id to the tips window.
                    yunBiaoItemData.cachedItemId = 39;
                    wenZhangContent = TableManager.GetItemContent(yunBiaoItemData.cachedItemId);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.iconSpt, wenZhangContent.icon_id, true);

                    yunBiaoItemData.qualitySpt.gameObject.SetActive(false);
                    yunBiaoItemData.bindingSpt.gameObject.SetActive(false);


                    yunBiaoItemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(info.expectRewardInfo.exp));
                    // Reposition runs after each currency row and once more at the end of the
                    // method.
                    data.myCargoUI.expectRewardTable.Reposition();
                }

                // 设置斗气
                if (info.expectRewardInfo.douQi > 0)
                {
                    yunBiaoItemData = CreateGameObjct(-3);

                    yunBiaoItemData.cachedItemId = 41;
                    wenZhangContent = TableManager.GetItemContent(yunBiaoItemData.cachedItemId);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.iconSpt, wenZhangContent.icon_id, true);

                    yunBiaoItemData.qualitySpt.gameObject.SetActive(false);
                    yunBiaoItemData.bindingSpt.gameObject.SetActive(false);


                    yunBiaoItemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(info.expectRewardInfo.douQi));
                    data.myCargoUI.expectRewardTable.Reposition();
                }

                // 设置金币
                if (info.expectRewardInfo.goldCoins > 0)
                {
                    yunBiaoItemData = CreateGameObjct(-4);

                    yunBiaoItemData.cachedItemId = 46;
                    wenZhangContent = TableManager.GetItemContent(yunBiaoItemData.cachedItemId);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.iconSpt, wenZhangContent.icon_id, true);

                    yunBiaoItemData.qualitySpt.gameObject.SetActive(false);
                    yunBiaoItemData.bindingSpt.gameObject.SetActive(false);


                    yunBiaoItemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(info.expectRewardInfo.goldCoins));
                    data.myCargoUI.expectRewardTable.Reposition();
                }


                // 设置钻石
                if (info.expectRewardInfo.diamondCount > 0)
                {
                    yunBiaoItemData = CreateGameObjct(-5);

                    yunBiaoItemData.cachedItemId = 43;
                    wenZhangContent = TableManager.GetItemContent(yunBiaoItemData.cachedItemId);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.iconSpt, wenZhangContent.icon_id, true);

                    yunBiaoItemData.qualitySpt.gameObject.SetActive(false);
                    yunBiaoItemData.bindingSpt.gameObject.SetActive(false);

                    yunBiaoItemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(info.expectRewardInfo.diamondCount));
                    data.myCargoUI.expectRewardTable.Reposition();
                }
            }

            // Item rows pass isItem = true, so a click opens ShowItemTips without a price instead
            // of the cargo tips.
            for (int idx = 0; idx < info.expectRewardInfo.itemList.Count; ++idx)
            {
                itemInfo = info.expectRewardInfo.itemList[idx];

                yunBiaoItemData = CreateGameObjct(idx, true);

                // ModelID is cast to int for the cache and cast back to uint when the tips are
                // shown.
                yunBiaoItemData.cachedItemId = (int)itemInfo.ModelID;
                wenZhangContent = TableManager.GetItemContent(itemInfo.ModelID);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.iconSpt, wenZhangContent.icon_id);


                if (wenZhangContent.GetEquipQualityIconId() > 0)
                {
                    yunBiaoItemData.qualitySpt.gameObject.SetActive(true);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, yunBiaoItemData.qualitySpt, wenZhangContent.GetEquipQualityIconId());
                }
                else
                {
                    yunBiaoItemData.qualitySpt.gameObject.SetActive(false);
                }

                // 个数不大于1，不显示
                if (itemInfo.ItemNum > 1)
                    yunBiaoItemData.countLbl.text = itemInfo.ItemNum.ToString();
                else
                    yunBiaoItemData.countLbl.gameObject.SetActive(false);

                // 绑定情况
                if (itemInfo.ItemIsBinding)
                {
                    yunBiaoItemData.bindingSpt.gameObject.SetActive(true);
                }
                else
                {
                    yunBiaoItemData.bindingSpt.gameObject.SetActive(false);
                }
            }
            data.myCargoUI.expectRewardTable.Reposition();
        }

        /// <summary>
        /// Shared click handler for the cargo rows, the wenZhang slot and the currency rows. It
        /// reads the YunBiaoItemData on the clicked object and shows the cargo tips with the cached
        /// id and price; if the component is missing, it shows an error message instead.
        /// </summary>
        void OnClickCargoEvent(GameObject obj)
        {
            YunBiaoItemData itemData = obj.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("UI错误，请联系客服！"));
                return;
            }

            ItemTipsWindowManager.GetInstance.ShowYunBiaoItemTips((uint)itemData.cachedItemId, itemData.cachedPrice);
        }


        /// <summary>
        /// Works like OnClickCargoEvent but shows the plain item tips, with no price. It is bound
        /// only to expected-reward item rows.
        /// </summary>
        void OnClickItemCargoEvent(GameObject obj)
        {
            YunBiaoItemData itemData = obj.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("UI错误，请联系客服！"));
                return;
            }

            ItemTipsWindowManager.GetInstance.ShowItemTips((uint)itemData.cachedItemId);
        }

        /// <summary>
        /// Instantiates one expected-reward row from the template under expectRewardTable, names it
        /// 11000 plus i, and binds the item or cargo click handler according to isItem. The caller
        /// fills in the returned component.
        /// </summary>
        YunBiaoItemData CreateGameObjct(int i, bool isItem = false)
        {
            GameObject newItemObj = GameObject.Instantiate(data.myCargoUI.expectRewardTemplateObj) as GameObject;
            newItemObj.name = (11000 + i).ToString();
            newItemObj.transform.parent = data.myCargoUI.expectRewardTable.transform;
            newItemObj.transform.localPosition = Vector3.zero;
            newItemObj.transform.localScale = Vector3.one;

            if (isItem)
            {
                UIEventListener.Get(newItemObj).onClick = OnClickItemCargoEvent;
            }
            else
            {
                UIEventListener.Get(newItemObj).onClick = OnClickCargoEvent;
            }

            return newItemObj.GetComponent<YunBiaoItemData>();
        }


        // 点击运镖事件按钮
        void OnClickYunBiaoEventBtn(GameObject obj)
        {
            // Queues a YunBiao info request of type 3; nothing in this window changes here.
            UI_RequestYunBiao cmdRequestYunBiao = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
            cmdRequestYunBiao.type = 3;
            CommandManager.GetIns().VQueueCommand(cmdRequestYunBiao); //添加到指令队列
        }

        // 按压辉恩图标
        void OnPressHuiEnSpt(GameObject obj, bool isPress)
        {
            if (isPress)
            {
                data.myCargoUI.huiEnTipObj.SetActive(true);
            }
            else
            {
                data.myCargoUI.huiEnTipObj.SetActive(false);
            }
        }

        // 点击关闭
        void OnClickCloseMyCargoUI(GameObject obj)
        {
            this.Close();
        }

        // 点击购买保险按钮
        void OnClickBuyInsureBtn(GameObject obj)
        {
            ShowBuyInsureDialog();
        }

        void ShowBuyInsureDialog()
        {
            // Guards against calls made before the prefab has loaded, while data is still null.
            if (data == null)
            {
                return;
            }

            data.dialogBuyInsureUI.currentUIObj.SetActive(true);
            data.dialogBuyInsureUI.bgSptObj.SetActive(true);

            // The handlers are assigned with =, so reopening the dialog replaces them rather than
            // adding more.
            UIEventListener.Get(data.dialogBuyInsureUI.leftBtn).onClick = (GameObject tempObj) =>
            {
                // Confirming queues a request of type 4 and hides the dialog. The insured flag and
                // the button are not changed here; BuyInsureSuccess changes them.
                UI_RequestYunBiao cmdRequestYunBiao = (UI_RequestYunBiao)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo);
                cmdRequestYunBiao.type = 4;
                CommandManager.GetIns().VQueueCommand(cmdRequestYunBiao); //添加到指令队列

                data.dialogBuyInsureUI.currentUIObj.SetActive(false);
            };

            UIEventListener.Get(data.dialogBuyInsureUI.rightBtn).onClick = (GameObject tempObj) =>
            {
                // The right button and the close button only hide the dialog and send nothing.
                data.dialogBuyInsureUI.currentUIObj.SetActive(false);
            };

            UIEventListener.Get(data.dialogBuyInsureUI.closeBtn).onClick = (GameObject tempObj) =>
            {
                data.dialogBuyInsureUI.currentUIObj.SetActive(false);
            };
        }


        public override void Close()
        {
            // Removes the window from the list before the base close. The icons set under the
            // YunBiaoMyCargo reference type throughout InitMyCargoUI are released here as well.
            RemoveWindowFromList(window);

            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.YunBiaoMyCargo);

            base.Close();

            if (window != null)
            {
                window.Clean();
                // Cleared after base.Close, so the next load builds a new window.
                window = null;
            }

            // Restores the joystick that LoadResObjOk disabled.
            MainWindowManager.GetInstance().JoystickActive = true;
        }
    }
}
