/*
 * Manages a popup window that lists the rewards in a YunBiaoRewardInfo and lets the player request
 * them. Open(info) stores the reward info, then either rebuilds the list at once or opens the
 * window. Opening loads the prefab, and the load callback LoadResObjOk wires up the view and
 * builds the list. InitRewardUI reads both the shared rewardInfo and YunBiaoWindowManager's
 * yunBiaoInfo. While the window is loaded the main joystick is disabled; Close re-enables it and
 * drops the view references. Clicking a reward cell shows item tips for its cached item id, and
 * the get-reward button queues a request command.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class YunBiaoRewardWindowManager : BaseUIWindowManager
    {
        private YunBiaoRewardWindow window;
        /// <summary>
        /// Component on the loaded prefab that holds the widgets; it is null until LoadResObjOk
        /// runs and again after Close, which is what InitRewardUI checks before rebuilding.
        /// </summary>
        private YunBiaoRewardWindowData data;
        /// <summary>
        /// Reward to display; Open(info) replaces it before the window is shown, so the load
        /// callback builds from the new value.
        /// </summary>
        public YunBiaoRewardInfo rewardInfo = new YunBiaoRewardInfo();
        public bool isCanGetReward;//是否可获得奖励
        public int openType;

        /// <summary>
        /// Lazily creates the singleton and stores it in UIManager, running VInit only on first
        /// creation so the window settings are applied once.
        /// </summary>
        public static YunBiaoRewardWindowManager GetInstance()
        {
            if (UIManager.yunBiaoRewardWindowManager == null)
            {
                UIManager.yunBiaoRewardWindowManager = new YunBiaoRewardWindowManager();
                UIManager.yunBiaoRewardWindowManager.VInit();
            }
            return UIManager.yunBiaoRewardWindowManager;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/YunbiaoRewardWindow";
            FullScreen = false;
            disPoseAllUI = false;
            LoadDiKuangWindow = false;
            nUIdepth = 3;
            WindowType = UIWindowType.YUN_BIAO_REWARD;
        }

        public void Open(YunBiaoRewardInfo info)
        {
            // Must be assigned first, because both branches below end in InitRewardUI, which reads
            // rewardInfo.
            rewardInfo = info;
            // If the prefab is already loaded, the list is rebuilt in place; otherwise opening
            // loads it and LoadResObjOk builds the list when loading finishes.
            if (GetInstance().IsOpen && GetInstance().LoadOver)
            {
                InitRewardUI();
            }
            else
            {
                GetInstance().Open();
            }
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // When m_aObj is null nothing is built, but OnOpenCallBack below still runs.
            if (null != m_aObj)
            {
                window = new YunBiaoRewardWindow();
                data = m_aObj.AddAndCreateConnection<YunBiaoRewardWindowData>(null);
                data.moban.AddAndCreateConnection<YunBiaoItemData>(null);
                tm = data;
                window.Init(data);
                AddWindowToList(window);
                InitRewardUI();
                // Disabled while the popup is up; Close turns it back on.
                MainWindowManager.GetInstance().JoystickActive = false;
            }
            OnOpenCallBack();
        }

        private void InitRewardUI()
        {
            if (data == null)
                return;

            // The double-reward marker shows only when ActivityWindowManager's dayInWeek is 1 or
            // 7; it is set both ways because the same view persists between rebuilds.
            if (ActivityWindowManager.GetInstance().dayInWeek == 1 || ActivityWindowManager.GetInstance().dayInWeek == 7)
            {
                data.doubleRewardIcon.SetActive(true);
            }
            else
            {
                data.doubleRewardIcon.SetActive(false);
            }

            // An id of 0 or less leaves the sprite as it was.
            if (YunBiaoWindowManager.GetInstance().yunBiaoInfo.yunBiaoHuiEnIconId > 0)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoMyCargo, data.huiEnSpt, YunBiaoWindowManager.GetInstance().yunBiaoInfo.yunBiaoHuiEnIconId, false);
            }

            Table_BuffEffectContent content = TableManager.GetBuffInfo(YunBiaoWindowManager.GetInstance().yunBiaoInfo.yunBiaoHuiEnBuffId);
            // If the buff id has no table row, the name and description labels keep their previous
            // text.
            if (content != null)
            {
                data.huiEnNameLbl.text = string.Format("[6cd950]{0}", content.name);
                data.huiEnDesLbl.text = string.Format("[6cd950]{0}", content.desc);
            }



            if (data.rewardTable == null)
                return;

            int rawCount = data.rewardTable.transform.childCount;
            if (rawCount > 0)
            {
                //清空Item
                List<GameObject> rewardChildObjs = new List<GameObject>(rawCount);
                for (int i = 0; i < rawCount; i++)
                {
                    rewardChildObjs.Add(data.rewardTable.transform.GetChild(i).gameObject);
                }
                for (int i = 0; i < rewardChildObjs.Count; i++)
                {
                    // Detaching before Destroy matters because Unity destroys objects at the end
                    // of the frame; without it, the old cells would still be laid out by
                    // Reposition.
                    rewardChildObjs[i].transform.parent = null;
                    GameObject.Destroy(rewardChildObjs[i]);
                }
                rewardChildObjs.Clear();



                //填充数据
                ItemInfo equipInfo = null;
                YunBiaoItemData itemData = null;
                Table_ItemContent itemContent = null;


                // Currency rewards come first, each mapped to a fixed item id used for its icon
                // and tips; a zero or negative amount adds no cell.
                if (rewardInfo.exp > 0 || rewardInfo.diamondCount > 0 || rewardInfo.douQi > 0 || rewardInfo.goldCoins > 0)
                {

                    if (rewardInfo.exp > 0)
                    {
                        // Negative indices keep these names apart from item cells: 11000 + -1
                        // gives 10999 for exp, then 10998 for diamonds, 10997 for douQi and 10996
                        // for gold.
                        itemData = CreateRewardGameObject(-1);
                        itemData.cachedItemId = 39;
                        itemContent = TableManager.GetItemContent(itemData.cachedItemId);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoReward, itemData.iconSpt, itemContent.icon_id, true);
                        itemData.qualitySpt.gameObject.SetActive(false);
                        itemData.bindingSpt.gameObject.SetActive(false);
                        // Amounts go through TTools.FormatCount_W; the quality frame is hidden,
                        // and only the diamond cell shows the binding sprite.
                        itemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(rewardInfo.exp));

                        data.rewardTable.Reposition();
                        UIEventListener.Get(itemData.gameObject).onClick = OnClickCargoEvent;
                    }
                    if (rewardInfo.diamondCount > 0)
                    {
                        itemData = CreateRewardGameObject(-2);
                        itemData.cachedItemId = 43;
                        itemContent = TableManager.GetItemContent(itemData.cachedItemId);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoReward, itemData.iconSpt, itemContent.icon_id, true);
                        itemData.qualitySpt.gameObject.SetActive(false);
                        itemData.bindingSpt.gameObject.SetActive(true);
                        itemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(rewardInfo.diamondCount));

                        data.rewardTable.Reposition();
                        UIEventListener.Get(itemData.gameObject).onClick = OnClickCargoEvent;
                    }
                    if (rewardInfo.douQi > 0)
                    {
                        itemData = CreateRewardGameObject(-3);
                        itemData.cachedItemId = 41;
                        itemContent = TableManager.GetItemContent(itemData.cachedItemId);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoReward, itemData.iconSpt, itemContent.icon_id, true);
                        itemData.qualitySpt.gameObject.SetActive(false);
                        itemData.bindingSpt.gameObject.SetActive(false);
                        itemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(rewardInfo.douQi));

                        data.rewardTable.Reposition();
                        UIEventListener.Get(itemData.gameObject).onClick = OnClickCargoEvent;
                    }
                    if (rewardInfo.goldCoins > 0)
                    {
                        itemData = CreateRewardGameObject(-4);
                        itemData.cachedItemId = 46;
                        itemContent = TableManager.GetItemContent(itemData.cachedItemId);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoReward, itemData.iconSpt, itemContent.icon_id, true);
                        itemData.qualitySpt.gameObject.SetActive(false);
                        itemData.bindingSpt.gameObject.SetActive(false);
                        itemData.countLbl.text = string.Format("{0}", TTools.FormatCount_W(rewardInfo.goldCoins));

                        data.rewardTable.Reposition();
                        UIEventListener.Get(itemData.gameObject).onClick = OnClickCargoEvent;
                    }
                }


                // Each ItemInfo gets a cell named 11000 plus its index (index 2 gives 11002), with
                // its ModelID cached so OnClickCargoEvent can show tips.
                for (int i = 0; i < rewardInfo.itemList.Count; i++)
                {
                    itemData = CreateRewardGameObject(i);
                    equipInfo = rewardInfo.itemList[i];
                    itemData.cachedItemId = equipInfo.ModelID;
                    itemContent = TableManager.GetItemContent(equipInfo.ModelID);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoReward, itemData.iconSpt, itemContent.icon_id, false);
                    // A quality icon id of 0 or less hides the quality frame.
                    if (itemContent.GetEquipQualityIconId(false) > 0)
                    {
                        itemData.qualitySpt.gameObject.SetActive(true);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.YunBiaoReward, itemData.qualitySpt, itemContent.GetEquipQualityIconId(false), false);
                    }
                    else
                    {
                        itemData.qualitySpt.gameObject.SetActive(false);
                    }
                    // The quantity shows as, for example, X3 only when it is above 1; a single
                    // item hides the label.
                    if (equipInfo.ItemNum > 1)
                    {
                        itemData.countLbl.text = string.Format("X{0}", equipInfo.ItemNum);
                    }
                    else
                    {
                        itemData.countLbl.gameObject.SetActive(false);
                    }
                    if (equipInfo.ItemIsBinding)
                    {
                        itemData.bindingSpt.gameObject.SetActive(true);
                    }
                    else
                    {
                        itemData.bindingSpt.gameObject.SetActive(false);
                    }
                    UIEventListener.Get(itemData.gameObject).onClick = OnClickCargoEvent;
                }



                // Final layout pass once every cell, including item cells, is parented under the
                // table.
                data.rewardTable.Reposition();

                // Assigning onClick replaces any earlier handler, so repeated rebuilds do not
                // stack calls.
                UIEventListener.Get(data.getRewardBtn).onClick = OnClickGetRewardBtnEvent;
            }
        }


        /// <summary>
        /// Shared click handler for every reward cell; it falls back to a system message when the
        /// clicked object lacks YunBiaoItemData.
        /// </summary>
        private void OnClickCargoEvent(GameObject obj)
        {
            YunBiaoItemData itemData = obj.GetComponent<YunBiaoItemData>();
            if (itemData == null)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("UI错误，请联系客服！"), false, false);
                return;
            }
            ItemTipsWindowManager.GetInstance.ShowItemTips(itemData.cachedItemId);
        }




        /// <summary>
        /// Clones the reward template under the table, names it 11000 plus nameIndex, and resets
        /// local position and scale so the table's Reposition can lay it out.
        /// </summary>
        private YunBiaoItemData CreateRewardGameObject(int nameIndex)
        {
            GameObject itemObjTemp = Object.Instantiate(data.rewardTemplateOjb) as GameObject;
            itemObjTemp.name = (11000 + nameIndex).ToString();
            itemObjTemp.transform.parent = data.rewardTable.transform;
            itemObjTemp.transform.localPosition = Vector3.zero;
            itemObjTemp.transform.localScale = Vector3.one;
            return itemObjTemp.GetComponent<YunBiaoItemData>();
        }




        /// <summary>
        /// Queues a YunBiaoInfo request command with type 8; this handler does not close the
        /// window.
        /// </summary>
        private void OnClickGetRewardBtnEvent(GameObject obj)
        {
            UI_RequestYunBiao request = TEngineFactory.CreateCommand(CommandType.eCmdType_Request_YunBiaoInfo) as UI_RequestYunBiao;
            request.type = 8;
            CommandManager.GetIns().VQueueCommand(request);
        }


        public override void Close()
        {
            // Releases the icons that InitRewardUI loaded under the YunBiaoReward type.
            RemoveWindowFromList(window);
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.YunBiaoReward);
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            // Clearing data makes any later InitRewardUI call, such as one from Open(info), return
            // early until the prefab loads again.
            data = null;
            MainWindowManager.GetInstance().JoystickActive = true;
        }
    }
}
