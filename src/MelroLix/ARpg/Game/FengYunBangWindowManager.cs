using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class FengYunBangWindowManager : BaseUIWindowManager
    {
        public int currentRank = 0;
        /// <summary>
        /// Static fields outlive Close and a new window load, so the mode and the chosen defender
        /// carry across the window being closed and reopened.
        /// </summary>
        public static FENGYUNBANG_MODEL currentModel = FENGYUNBANG_MODEL.DEFAULT_INIT;
        public static List<PropInfo> currentPropInfoList = new List<PropInfo>();
        public static ChallengeUIInfo currentChallengeUIInfo;
        public static BeThChallenger currentDefencerRoleInfo = null;
        /// <summary>
        /// Backed by a static field, so every instance shares one value.
        /// </summary>
        public bool StartBattleFlag
        {
            get { return startBattleFlag; }
            set { startBattleFlag = value; }
        }
        public static bool battleFlag = false;
        static bool startBattleFlag = false;
        public Dictionary<int, string> effIndex = new Dictionary<int, string>();
        public FengYunBangWindowData GetWindowData()
        {
            // Returns null until a window has loaded and after Close.
            if (data == null) return null;
            return data;
        }
        private FengYunBangWindow window = null;
        private FengYunBangWindowData data;
        /// <summary>
        /// The manager is created once, stored on UIManager, and initialised by VInit only at
        /// creation.
        /// </summary>
        public static FengYunBangWindowManager GetInstance()
        {
            if (UIManager.fengYunBangWindowManager == null)
            {
                UIManager.fengYunBangWindowManager = new FengYunBangWindowManager();
                UIManager.fengYunBangWindowManager.VInit();
            }
            return UIManager.fengYunBangWindowManager;
        }
        bool _isModuleOpened = false;
        public bool IsModuleOpened
        {
            get { return _isModuleOpened; }
            set { _isModuleOpened = value; }
        }
        float reqPlayerTime = 0;
        FENGYUNBANG_MODEL _guideTempModel = FENGYUNBANG_MODEL.DEFAULT_INIT;
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/FengyunWindow";
            nUIdepth = 11;
            FullScreen = true;
            WindowType = UIWindowType.FENG_YUN_BANG;
        }
        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
            // The main window is hidden while this full-screen window is open.
            MainWindowManager.GetInstance().SetActiveWindow(false);
        }
        public override void Close()
        {
            RemoveWindowFromList(window);

            // Icons and effect bundles loaded for this window are released here; effIndex values
            // are asset bundle names.
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.FengYuBang);
            if (effIndex.Count > 0)
            {
                List<string> effids = new List<string>(effIndex.Values);
                for (int i = 0; i < effids.Count; i++)
                {   
                    ResourceLoad.UnLoadAssetBundle(effids[i], null, true);
                }
                effIndex.Clear();
            }
            // Runs before the window is dropped below, because DelActor needs window.windowData.
            DelActor(3);
            base.Close();
            // Restores the main window hidden in Open.
            MainWindowManager.GetInstance().SetActiveWindow(true);
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }

        int lastSelectRank = 0;

        private bool isCanGoOn = true;
        private void DelActor(int delType)
        {
            //delType: 1.只删除攻击方模型  2.只删除防守方模型  3.全删了
            bool isDelAttacker = false;
            bool isDelDefencer = false;
            switch (delType)
            {
                case 1:
                    isDelAttacker = true;
                    break;
                case 2:
                    isDelDefencer = true;
                    break;
                case 3:
                    isDelAttacker = true;
                    isDelDefencer = true;
                    break;
            }
            if (window == null || window.windowData == null) return;
            if (isDelAttacker)
            {
                ActorsManager.Instance.DelActor(19, 99999, true);
                window.windowData.attacker3DModelObj = null;
            }
            if (isDelDefencer)
            {
                // With the defender gone, the attacker turns back to face forward (180 degrees).
                if (window.windowData.attacker3DModelObj != null)
                {
                    TweenRotation.Begin(window.windowData.attacker3DModelObj, 0.3f, Quaternion.Euler(0, 180, 0));
                }
                ActorsManager.Instance.DelActor(19, 99998, true);
                // -1 lets ClickPlayer accept the same rank again.
                lastSelectRank = -1;
                window.windowData.defencer3DModelObj = null;
            }
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Listener ids must match the removal list below so handlers do not outlive the
            // window.
            CommandManager.GetIns().VAddListener(InitUIInfoCommond, 83);
            CommandManager.GetIns().VAddListener(PurchaseCountBack, 84);
            CommandManager.GetIns().VAddListener(UIPlayerModelBack, 85);
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(InitUIInfoCommond, 83);
            CommandManager.GetIns().VRemoveListener(PurchaseCountBack, 84);
            CommandManager.GetIns().VRemoveListener(UIPlayerModelBack, 85);
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                window = new FengYunBangWindow();
                data = UIObject.AddAndCreateConnection<FengYunBangWindowData>(m_aObj, null);
                UIObject.AddAndCreateConnection<FengYunBangComatLogData>(data.combatLogTemplateObj, null);
                tm = data;
                window.Init(data);
                AddWindowToList(window);
                GetInstance().CanShowFullScreen = true;
                // The window moves to layer 19, the layer the 3D models are put on.
                TTools.SetLayer(m_aObj.transform, 19);
                RequestChallengeUIInfo((byte)0);
                // The manager outlives the window, so input is reopened on every load in case a
                // closed window left it blocked.
                isCanGoOn = true;
            }
        }

        IEnumerator StartInitWinUIInfo()
        {
            // Blocks ClickPlayer and OnClickChallengePlayerEvent until the sequence ends with a
            // fresh info request.
            isCanGoOn = false;
            UIEventListener.Get(window.windowData.goBackBtnObj).onClick = OnClickGoBack;
            UIEventListener.Get(window.windowData.closeBtnObj).onClick = OnClickCloseEvent;

            Init3DModel(false);
            yield return new WaitForSeconds(0.3f);
            if (window == null)
            {
                yield return null;
            }
            if(window != null && window.windowData != null && window.windowData.defencer3DModelObj != null)
            {
                // Over 1 s, the defeated defender shrinks to nothing and drifts away.
                TweenScale.Begin(window.windowData.defencer3DModelObj, 1f, Vector3.zero);
                TweenPosition.Begin(window.windowData.defencer3DModelObj, 1f, new Vector3(0, 200f, -400f));
            }

            yield return new WaitForSeconds(1.1f);

            //播放失败特效
            int cnt = 0;
            if (currentChallengeUIInfo != null)
            {
                for (int i = 0; i < currentChallengeUIInfo.propertiesList.Count; i++)
                {
                    PropInfo propInfo = currentChallengeUIInfo.propertiesList[i];
                    switch (propInfo.nKey)
                    {
                        case 1:
                            if (propInfo.fMaxValue > 0)
                                cnt++;
                            break;
                        case 2:
                            if (propInfo.fMaxValue > 0)
                                cnt++;
                            break;
                        case 9:
                            cnt++;
                            break;
                        case 10:
                            cnt++;
                            break;
                    }
                }
            }
            if (window == null || window.windowData == null)
            {
                cnt = 0;
            }
            for (int i = 0; i < cnt; i++)
            {
                GameObject failedEffect = GameObject.Instantiate(window.windowData.templateFailedEffect) as GameObject;
                failedEffect.transform.parent = window.windowData.defencerMountParentObj.transform;
                Vector3 newPos = window.windowData.defencer3DModelObj.transform.localPosition;
                // The start point is set in the defender mount's space. Assigning transform.parent
                // below keeps the world position, so the effect starts at the defender and then
                // tweens in the stat labels' space.
                failedEffect.transform.localPosition = new Vector3(newPos.x, newPos.y, -350);
                failedEffect.transform.localScale = Vector3.one;
                failedEffect.transform.parent = window.windowData.hpLbl.gameObject.transform.parent;

                Vector3 pos = Vector3.zero;
                // Up to four stat rows exist, so there are four target points. Effects are
                // staggered by 0.2 s (0, 0.2, 0.4, 0.6 s) and destroyed after 1.5 s.
                switch (i)
                {
                    case 0:
                        pos = new Vector3(86.0f, 0, -350);
                        break;
                    case 1:
                        pos = new Vector3(233.0f, 0, -350);
                        break;
                    case 2:
                        pos = new Vector3(366.0f, 0, -350);
                        break;
                    case 3:
                        pos = new Vector3(478, 0, -350);
                        break;
                }
                TweenPosition.Begin(failedEffect, 0.6f, pos).delay = i * 0.2f;
                GameObject.Destroy(failedEffect, 1.5f);
            }
            yield return new WaitForSeconds(1.5f);
            // Runs after the effects have been destroyed; the fresh info redraws the list and
            // reopens input.
            RequestChallengeUIInfo((byte)0);
            isCanGoOn = true;
            yield return null;
        }

        private void InitUIInfo(ChallengeUIInfo info)
        {
            if (window == null || window.windowData == null) return;
            currentModel = FENGYUNBANG_MODEL.DEFAULT_INIT;
            currentRank = info.currentRank;
            startBattleFlag = false;
            InitPlayerList(info.beTheChallengerList, true);
            // The player's combat power is rounded to an int for display.
            window.windowData.attackerBattleCapacityUIMix.SetCombatPowerStr(Mathf.RoundToInt(PlayerGameInfo.GetInst().Data.ManZhanLi));
            window.windowData.fengYunDes.currentUI.SetActive(false);
            UIEventListener.Get(window.windowData.desBtn).onClick = delegate(GameObject a)
            {
                window.windowData.fengYunDes.currentUI.SetActive(true);
                // The collider spans the screen so clicks behind the dialog are blocked.
                window.windowData.fengYunDes.bgBC.size = new Vector3(Screen.width, Screen.height);
                UIEventListener.Get(window.windowData.fengYunDes.closeBtn).onClick = delegate(GameObject b)
                {
                    window.windowData.fengYunDes.currentUI.SetActive(false);
                };
                UIEventListener.Get(window.windowData.fengYunDes.okBtn).onClick = delegate(GameObject c)
                {
                    window.windowData.fengYunDes.currentUI.SetActive(false);
                };
            };

            UIEventListener.Get(window.windowData.refreshPlayersBtn).onClick = delegate(GameObject a)
            {
                // The first press always goes through. Later presses within 0.5 s of real time are
                // dropped without moving the timestamp: a press at 10.0 s is sent, one at 10.3 s
                // is dropped, one at 10.6 s is sent. realtimeSinceStartup ignores timeScale.
                if (reqPlayerTime <= 0)
                {
                    //先什么都不干
                }
                else if (Time.realtimeSinceStartup - reqPlayerTime < 0.5f)
                {
                    return;
                }
                reqPlayerTime = Time.realtimeSinceStartup;
                RequestChallengeUIInfo((byte)1);
            };
            if (currentDefencerRoleInfo != null)
            {
                window.windowData.defencerBattleCapacityUIMix.SetCombatPowerStr(currentDefencerRoleInfo.roleBattleCapacity);
            }
            else
            {
                window.windowData.defencerBattleCapacityUIMix.SetCombatPowerStr(0);
            }
            InitPurchaseCountUI();
            window.windowData.myRankLbl.text = StringUtil.GetText("[b0f5ff]我的排名：{0}", info.currentRank);
            Init3DModel(true);
            if (currentDefencerRoleInfo != null)
            {
                // The selected rank travels in the button name. "-1" marks that no opponent is
                // chosen.
                window.windowData.challengeBtnObj.name = currentDefencerRoleInfo.roleRank + "";
            }
            else
            {
                window.windowData.challengeBtnObj.name = "-1";
            }
            UIEventListener.Get(window.windowData.challengeBtnObj).onClick = OnClickChallengePlayerEvent;

            InitCountDownRewardUI(info.isCanGetReward);

            if (info.isHasNewCombatLog)
            {
                NGUITools.SetActive(window.windowData.attackedNoticeFlagObj, true);
            }
            else
            {
                NGUITools.SetActive(window.windowData.attackedNoticeFlagObj, false);
            }
            UIEventListener.Get(window.windowData.goBackBtnObj).onClick = OnClickGoBack;
            UIEventListener.Get(window.windowData.closeBtnObj).onClick = OnClickCloseEvent;
            UIEventListener.Get(window.windowData.fengYunBangBtnObj).onClick = OnClickFengYunBangEvent;
            window.windowData.myPrestigeDialogObj.SetActive(false);
            window.windowData.prestigeMedalLbl.text = StringUtil.GetText("[b0f5ff]威望勋章:{0}", TTools.GetPrestigeLevelName(info.prestigeLevel));
            window.windowData.upgradePrestigeLbl.text = string.Format("[b0f5ff]{0}/{1}", info.prestige, info.upgradePrestige);
            UIEventListener.Get(window.windowData.showPrestigeBtnObj).onPress = OnClickShowPrestigeEvent;
            ProcessPrestigeUI(window.windowData.showPrestigeBtnObj, info.prestige);
            ProcessPrestigeUI(window.windowData.myPrestigeBgObj, info.prestige);
            UpdateProperties(info.propertiesList);

            GameObject parent = window.windowData.rewardDialogObj.transform.parent.gameObject;
            UIPanel rewardDialogPanel = parent.GetComponent<UIPanel>();

            // Starting at queue 3110 draws the reward dialog after panels with lower queues.
            rewardDialogPanel.renderQueue = UIPanel.RenderQueue.StartAt;
            rewardDialogPanel.startingRenderQueue = 3110;
            UIEventListener.Get(window.windowData.getRewardBtnObj).onClick = OnClickGetRewardEvent;
            NGUITools.SetActive(window.windowData.combatLogDialogObj, false);
            UIEventListener.Get(window.windowData.combatLogBtnObj).onClick = OnClickCombatLogBtnEvent;
            UIEventListener.Get(window.windowData.fengYunShopEntrance).onClick = OnClickFengYunShopBtn;
            UIEventListener.Get(window.windowData.rewardDialogCloseBtnObj).onClick = OnClickCloseRewardDialogEvent;
            UIEventListener.Get(window.windowData.showRewardBtnObj).onClick = OnClickShowRewardEvent;
            UIEventListener.Get(window.windowData.combatLogCloseBtnObj).onClick = delegate(GameObject a)
            {
                NGUITools.SetActive(window.windowData.combatLogDialogObj, false);
            };
            // A refresh always hides the ranking-change dialog, which is also how its OK button
            // closes it.
            NGUITools.SetActive(window.windowData.rankingChgDialogObj, false);
        }
        public void ShowRankingChgDialog()
        {
            if (window == null || window.windowData == null) return;
            NGUITools.SetActive(window.windowData.rankingChgDialogObj, true);
            UIEventListener.Get(window.windowData.rankingChgCloseBtnObj).onClick = delegate(GameObject a)
            {
                NGUITools.SetActive(window.windowData.rankingChgDialogObj, false);
            };
            UIEventListener.Get(window.windowData.rankingChgOkBtnObj).onClick = delegate(GameObject a)
            {
                // No explicit hide: the refresh reaches InitUIInfo, which hides the dialog.
                RequestChallengeUIInfo((byte)0);
            };
        }
        private void OnClickCombatLogBtnEvent(GameObject btnObj)
        {
            NGUITools.SetActive(window.windowData.combatLogDialogObj, true);
            NGUITools.SetActive(window.windowData.attackedNoticeFlagObj, false);
            NGUITools.SetActive(window.windowData.rankingChgDialogObj, false);
            CleanComatLog();
            if (currentChallengeUIInfo != null && currentChallengeUIInfo.combatLogList.Count > 0)
            {
                NGUITools.SetActive(window.windowData.combatLogNotice, false);
                // Opening the log clears the new-log flag locally.
                currentChallengeUIInfo.isHasNewCombatLog = false;
                GameObject logObj = null;
                FengYunCombatLog combatLogInfo = null;
                FengYunBangComatLogData logData = null;
                for (int i = 0; i < currentChallengeUIInfo.combatLogList.Count; i++)
                {
                    logObj = GameObject.Instantiate(window.windowData.combatLogTemplateObj) as GameObject;
                    logObj.transform.parent = window.windowData.combatLogParentTblObj.transform;
                    logObj.transform.localPosition = Vector3.zero;
                    logObj.transform.localScale = Vector3.one;
                    logData = logObj.GetComponent<FengYunBangComatLogData>();
                    combatLogInfo = currentChallengeUIInfo.combatLogList[i];

                    // rt 0 and 3 show the failed flag; rt 1 and 2 show the success flag.
                    switch (combatLogInfo.rt)
                    {
                        case 0://防
                            logData.desLbl.text = StringUtil.GetText("[b0f5ff]{0} {1}击败了你", combatLogInfo.stTime, combatLogInfo.playerName);
                            NGUITools.SetActive(logData.failedFlagObj, true);
                            NGUITools.SetActive(logData.successFlagObj, false);
                            break;
                        case 1://攻
                            logData.desLbl.text = StringUtil.GetText("[b0f5ff]{0} {1}挑战了你，但是击败了", combatLogInfo.stTime, combatLogInfo.playerName);
                            NGUITools.SetActive(logData.failedFlagObj, false);
                            NGUITools.SetActive(logData.successFlagObj, true);
                            break;
                        case 2://攻
                            logData.desLbl.text = StringUtil.GetText("[b0f5ff]{0} 你击败了{1}", combatLogInfo.stTime, combatLogInfo.playerName);
                            NGUITools.SetActive(logData.failedFlagObj, false);
                            NGUITools.SetActive(logData.successFlagObj, true);
                            break;
                        case 3://防
                            logData.desLbl.text = StringUtil.GetText("[b0f5ff]{0} 你挑战了{1}，但是失败了", combatLogInfo.stTime, combatLogInfo.playerName);
                            NGUITools.SetActive(logData.failedFlagObj, true);
                            NGUITools.SetActive(logData.successFlagObj, false);
                            break;
                    }
                    logData.rankingLbl.text = string.Format("[b0f5ff]{0}", combatLogInfo.ranking);
                    // 0 shows an up arrow, 1 shows a down arrow, 2 hides both arrows and the
                    // ranking number. Each row is a fresh copy of the template.
                    switch (combatLogInfo.rankingIsCg)
                    {
                        case 0:
                            NGUITools.SetActive(logData.upArrowObj, true);
                            NGUITools.SetActive(logData.downArrowObj, false);
                            break;
                        case 1:
                            NGUITools.SetActive(logData.upArrowObj, false);
                            NGUITools.SetActive(logData.downArrowObj, true);
                            break;
                        case 2:
                            NGUITools.SetActive(logData.upArrowObj, false);
                            NGUITools.SetActive(logData.downArrowObj, false);
                            NGUITools.SetActive(logData.rankingLbl.gameObject, false);
                            break;
                    }
                }
                // Lays out the rows added above in the table.
                window.windowData.combatLogParentTblObj.Reposition();
            }
            else
            {
                NGUITools.SetActive(window.windowData.combatLogNotice, true);
            }
        }
        private void CleanComatLog()
        {
            int combatLogCount = window.windowData.combatLogParentTblObj.transform.childCount;
            if (combatLogCount > 0)
            {
                // Children are collected first and then detached, because detaching while indexing
                // would shift indices. Destroy is deferred to the end of the frame, so detaching
                // removes rows from childCount and from Reposition at once.
                List<GameObject> destoryObjList = new List<GameObject>(combatLogCount);
                for (int i = 0; i < combatLogCount; i++)
                {
                    destoryObjList.Add(window.windowData.combatLogParentTblObj.transform.GetChild(i).gameObject);
                }
                for (int i = 0; i < destoryObjList.Count; i++)
                {
                    destoryObjList[i].transform.parent = null;
                    GameObject.Destroy(destoryObjList[i]);
                }
            }
        }
        private void ShowFengYunGuide()
        {
            // The tutorial runs only during task 10168. The select-opponent step is skipped once
            // the claim-reward step is active, and finishing it leads to ShowStartCombatGuide.
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10168)
            {
                if (YinDaoWindowManager.GetInstance().IsOpen && YinDaoWindowManager.GetInstance().getCurrentGuideType() != YinDaoWindowManager.GUIDE_TYPE.FENG_YUN__CLAIM_RANKING_REWARD)
                {
                    if (window.windowData.playerListParentObj.transform.GetChild(0) != null)
                    {
                        YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FENG_YUN__SELECT_ENEMY_PLAYER, window.windowData.playerListParentObj.transform.GetChild(0).gameObject, null, ShowStartCombatGuide);
                    }
                }
            }
        }
        private void ShowStartCombatGuide()
        {
            if (window == null || window.windowData == null || window.windowData.challengeBtnObj == null) return;
            if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 10168)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FENG_YUN__START_COMBAT, window.windowData.challengeBtnObj);
            }
        }
        private void ProcessPrestigeUI(GameObject obj, int prestige)
        {
            if (obj == null) return;

            // Upper bounds are inclusive: 1200 gets 勋章3 and 1201 gets 勋章4. The ranges do not
            // overlap, so branch order does not matter. Prestige of 0 or less leaves the sprite as
            // it was.
            if (prestige > 450 && prestige <= 1200)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章3";
            }
            else if (prestige > 1200 && prestige <= 2500)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章4";
            }
            else if (prestige > 2500 && prestige <= 3600)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章5";
            }
            else if (prestige > 3600 && prestige <= 5600)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章6";
            }
            else if (prestige > 5600 && prestige <= 7200)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章7";
            }

            else if (prestige > 7200 && prestige <= 9900)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章15";
            }
            else if (prestige > 9900 && prestige <= 14500)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章16";
            }
            else if (prestige > 14500 && prestige <= 20000)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章17";
            }
            else if (prestige > 20000 && prestige <= 30000)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章18";
            }
            else if (prestige > 30000 && prestige <= 40000)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章19";
            }
            else if (prestige > 40000 && prestige <= 50000)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章20";
            }
            else if (prestige > 50000)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章21";
            }
            else if (prestige > 0 && prestige <= 100)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章1";
            }
            else if (prestige > 100 && prestige <= 450)
            {
                obj.GetComponent<UISprite>().spriteName = "风云榜-威望勋章2";
            }
        }

        private void UpdateProperties(List<PropInfo> propertiesList)
        {
            for (int i = 0; i < propertiesList.Count; i++)
            {
                PropInfo prop = propertiesList[i];
                switch (prop.nKey)
                {
                    case 1:
                        // Attack and defence rows are hidden when their max is 0 or less. HP and
                        // MP are always shown. The same rule sets how many effects
                        // StartInitWinUIInfo plays.
                        if (prop.fMaxValue > 0)
                        {
                            window.windowData.attackLbl.text = StringUtil.GetText("[b0f5ff]攻击 {0}/{1}", prop.fValue, prop.fMaxValue);
                        }
                        else
                        {
                            window.windowData.attackLbl.transform.parent.gameObject.SetActive(false);
                        }
                        break;
                    case 2:
                        if (prop.fMaxValue > 0)
                        {
                            window.windowData.defenceLbl.text = StringUtil.GetText("[b0f5ff]防御 {0}/{1}", prop.fValue, prop.fMaxValue);
                        }
                        else
                        {
                            window.windowData.defenceLbl.transform.parent.gameObject.SetActive(false);
                        }
                        break;
                    case 9:
                        window.windowData.hpLbl.text = StringUtil.GetText("[b0f5ff]生命 {0}/{1}", prop.fValue, prop.fMaxValue);
                        break;
                    case 10:
                        window.windowData.mpLbl.text = StringUtil.GetText("[b0f5ff]魔法 {0}/{1}", prop.fValue, prop.fMaxValue);
                        break;
                }
            }
            // Re-laying out the table closes the gaps left by hidden rows.
            window.windowData.attackLbl.transform.parent.parent.gameObject.GetComponent<UITable>().Reposition();
        }

        private void ClearPlayerList()
        {
            if (window != null && window.windowData != null && window.windowData.playerListParentObj != null)
            {
                int cnt = window.windowData.playerListParentObj.transform.childCount;
                if (cnt > 0)
                {
                    // Same collect-detach-destroy order as CleanComatLog, so a rebuild in the same
                    // frame starts from an empty parent.
                    List<GameObject> destoryObjList = new List<GameObject>();
                    for (int i = 0; i < cnt; i++)
                    {
                        destoryObjList.Add(window.windowData.playerListParentObj.transform.GetChild(i).gameObject);
                    }
                    for (int i = 0; i < destoryObjList.Count; i++)
                    {
                        destoryObjList[i].transform.parent = null;
                        GameObject.Destroy(destoryObjList[i]);
                    }
                    destoryObjList.Clear();
                }
            }
        }

        public void InitPlayerList(List<BeThChallenger> playerList, bool isAutoSelectPlayer)
        {
            if (window == null || window.windowData == null) return;
            ClearPlayerList();
            // Returns after clearing, so an empty list leaves no rows.
            if (playerList == null || playerList.Count <= 0 || window == null || window.windowData == null || window.windowData.playerTemplateObj == null) return;
            FengYunBangPlayerData cacheData = null;
            GameObject obj = null;
            for (int i = 0; i < playerList.Count; i++)
            {
                BeThChallenger challenger = playerList[i];
                obj = GameObject.Instantiate(window.windowData.playerTemplateObj) as GameObject;
                obj.transform.parent = window.windowData.playerListParentObj.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Prefixing 1000 keeps names the same length for ranks 0 to 8999, so sorting the
                // names as text matches rank order: "1005" comes before "1012", whereas "5" would
                // come after "12".
                obj.name = (1000 + challenger.roleRank) + "";
                FengYunBangPlayerData data = obj.GetComponent<FengYunBangPlayerData>();
                data.cachedRoleId = challenger.roleId;
                data.cachedRoleName = challenger.roleName;
                data.cachedOccupationId = challenger.occupationId;
                data.cachedRoleRank = challenger.roleRank;
                data.cachedRoleBattleCapacity = challenger.roleBattleCapacity;
                data.cachedShapeOfWeaponId = challenger.shapeOfWeaponId;
                data.cachedShapeOfHeadId = challenger.shapeOfHeadId;
                data.cachedShapeOfClothesId = challenger.shapeOfClothesId;
                data.cachedShapeOfTrousersId = challenger.shapeOfTrousersId;
                data.cachedMountModeId = challenger.mountModeId;
                data.cachedWingModeId = challenger.wingModeId;
                IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYuBang, data.playerPicSpt, ConstantConfig.GetRoleTotemIconId(challenger.occupationId, false), false);
                data.playerNameLbl.text = "[3cadd2]" + challenger.roleName;
                data.battleCapacityLbl.text = StringUtil.GetText("[b0f5ff]战力：{0}", challenger.roleBattleCapacity);
                data.rankingLbl.text = StringUtil.GetText("[3cadd2]排名：{0}", challenger.roleRank);
                UIEventListener.Get(obj).onClick = OnClickPlayerEvent;
                if (isAutoSelectPlayer)
                {
                    if (i == 0)
                    {
                        cacheData = data;
                    }
                }
            }
            window.windowData.playerListParentObj.GetComponent<UITable>().Reposition();
            if (isAutoSelectPlayer)
            {
                // SetDefencerData runs before ClickPlayer so the defender info and highlight are
                // set even if ClickPlayer returns early, for example on the same rank as last
                // time.
                SetDefencerData(cacheData);
                ClickPlayer(cacheData.gameObject, true);
            }

            UIEventListener.Get(window.windowData.leftScrollBtnObj).onClick = OnClickLeftScrollEvent;
            UIEventListener.Get(window.windowData.rightScrollBtnObj).onClick = OnClickRightScrollEvent;
        }

        private void OnClickLeftScrollEvent(GameObject obj)
        {
            // Left scrolling is ignored when the bar is already at the left edge (value 0.01 or
            // less), and right scrolling at 0.99 or more. The scroll goes through the first row's
            // UIDragScrollView, so at least one row must exist.
            if (window.windowData.playerListParentObj.GetComponent<UIScrollView>().horizontalScrollBar.value <= 0.01f)
            {
                return;
            }
            if (window.windowData.playerListParentObj.transform.childCount <= 0)
            {
                return;
            }
            window.windowData.playerListParentObj.transform.GetChild(0).gameObject.GetComponent<UIDragScrollView>().scrollView.Scroll(-3.5f);
        }

        private void OnClickRightScrollEvent(GameObject obj)
        {
            if (window == null || window.windowData == null) return;
            if (window.windowData.playerListParentObj.GetComponent<UIScrollView>().horizontalScrollBar.value >= 0.99f)
            {
                return;
            }
            if (window.windowData.playerListParentObj.transform.childCount <= 0)
            {
                return;
            }
            window.windowData.playerListParentObj.transform.GetChild(0).gameObject.GetComponent<UIDragScrollView>().scrollView.Scroll(3.5f);
        }

        private void InitPurchaseCountUI()
        {
            int canBuyCount = GetCanPurchaseCount();
            // Needs currentChallengeUIInfo to be set. The denominator is shown as a fixed 10.
            window.windowData.challengeNumLbl.text = StringUtil.GetText("[b0f5ff]挑战次数：{0}/{1} ", currentChallengeUIInfo.remainChallengeNum, 10);
            window.windowData.canPurchaseNumLbl.text = StringUtil.GetText("[b0f5ff]可购买[ffffff]{0}[b0f5ff]次", canBuyCount);
            UIEventListener.Get(window.windowData.purchaseBattleCountBtnObj).onClick = OnClickPurchaseBattleCountEvent;
        }

        private int GetCanPurchaseCount()
        {
            int alReadyPurchaseCount = PlayerGameInfo.GetInst().PurchaseCounter.GetPurchaseCount(PURCHASECOUNTER.COUNTER_FENGYUN);
            Table_VipModeContent vipModeInfo = TableManager.GetVipModeInfo(PlayerGameInfo.GetInst().VipInfo.vipLevel);
            if (vipModeInfo != null)
            {
                Table_PrivilegeModeContent privilegeInfo = null;
                int privilegeAllCount = 0;
                // The first privilege of the fengyun-count type in this VIP level gives the total
                // purchases allowed. With an allowance of 5 and 2 already bought, 3 remain.
                for (int i = 0; i < vipModeInfo.priviledgeIdsList.Count; i++)
                {
                    int privilegeId = vipModeInfo.priviledgeIdsList[i];
                    privilegeInfo = TableManager.GetVipPriviledge(privilegeId);
                    if (privilegeInfo != null && privilegeInfo.type == (int)PrivilegeType.PRIVILEGE_FENGYUN_COUNT)
                    {
                        privilegeAllCount = privilegeInfo.typeData;
                        break;
                    }
                }
                // No VIP row or no matching privilege means no purchases.
                if (privilegeAllCount == 0)
                {
                    return 0;
                }
                return privilegeAllCount - alReadyPurchaseCount;
            }
            return 0;

        }

        private void InitCountDownRewardUI(bool isCanGetReward)
        {
            if (currentChallengeUIInfo == null) return;
            window.windowData.rewardDialogObj.SetActive(false);
            if (isCanGetReward)
            {
                window.windowData.rewardNoticeFlagObj.SetActive(true);
            }
            else
            {
                window.windowData.rewardNoticeFlagObj.SetActive(false);
            }
            window.windowData.rewardExpCountLbl.text = currentChallengeUIInfo.reward_exp.ToString();
            window.windowData.rewardPrestigeCountLbl.text = currentChallengeUIInfo.reward_prestige.ToString();
            window.windowData.rewardHonorCountLbl.text = currentChallengeUIInfo.reward_honor.ToString();
            Table_ItemContent itemContent = TableManager.GetItemContent((int)currentChallengeUIInfo.reward_item_id);
            if (itemContent != null)
            {
                NGUITools.SetActive(window.windowData.rewardItemSpt.gameObject, true);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYuBang, window.windowData.rewardItemSpt, itemContent.icon_id, false);
            }
            else
            {
                NGUITools.SetActive(window.windowData.rewardItemSpt.gameObject, false);
            }
            window.windowData.rewardItemCountLbl.text = currentChallengeUIInfo.reward_item_count.ToString();
            window.windowData.rewardDouQiCountLbl.text = currentChallengeUIInfo.reward_douQi.ToString();//驭魔石
            UIEventListener.Get(window.windowData.getRewardBtnObj).onClick = OnClickGetRewardEvent;
            UIEventListener.Get(window.windowData.fengYunShopEntrance).onClick = OnClickFengYunShopBtn;
            UIEventListener.Get(window.windowData.rewardDialogCloseBtnObj).onClick = OnClickCloseRewardDialogEvent;
            UIEventListener.Get(window.windowData.showRewardBtnObj).onClick = OnClickShowRewardEvent;
            UIEventListener.Get(window.windowData.rewardGoldCoinsCountLbl.transform.parent.gameObject).onClick = OnClickRongXueShi;
        }
        /// <summary>
        /// 点击融血石
        /// </summary>
        /// <param name="obj"></param>
        private void OnClickRongXueShi(GameObject obj)
        {
            ItemTipsWindowManager.GetInstance.ShowItemTips(700023);
        }
        private void OnClickFengYunShopBtn(GameObject obj)
        {
            GetInstance().Close();
            FengYunShopWindowManager.GetInst().Open();
        }

        private void OnClickPurchaseBattleCountEvent(GameObject obj)
        {
            RequestPurchaseCountPrice();
        }

        private void PurchaseBattleCountCallBack(bool flag, object data)
        {
            if (flag)
            {
                RequestPurchaseCoun();
            }
        }
        private void RequestPurchaseCountPrice()
        {
            RequestCommand req = new RequestCommand();
            req.add(110007);
            // Mode 0 asks only for the price. Buying is mode 1 in RequestPurchaseCoun, sent after
            // the player confirms.
            req.add((byte)0);
            req.add((byte)PURCHASECOUNTER.COUNTER_FENGYUN);
            Net.VSendMessage(req);
        }

        private void RequestPurchaseCoun()
        {
            RequestCommand req = new RequestCommand();
            req.add(110007);
            req.add((byte)1);
            req.add((byte)PURCHASECOUNTER.COUNTER_FENGYUN);
            Net.VSendMessage(req);
        }

        private void OnClickGoBack(GameObject obj)
        {
            Close();
            if (!ActivityWindowManager.GetInstance().IsOpen)
            {
                ActivityWindowManager.GetInstance().Open(ActivityWindowManager.SourceWindow.otherWindow, ActivityWindowManager.ActivityKinds.haveNoKinds);
            }
        }

        private void OnClickFengYunBangEvent(GameObject obj)
        {
            Close();
            if (!RankingWindowManager.GetInstance().IsOpen)
            {
                RankingWindowManager.GetInstance().Open(RANKING_TAB.RANK_FENG_YUN, RANKING_CHILD_TAB.FENG_YUN_ZHENG_BA_RANKING, -1, FromWindow.FENGYUN_WINDOW);
            }
        }

        private void OnClickCloseEvent(GameObject obj)
        {
            Close();
            // During the tutorial, closing the window ends the guide and delivers task 10168.
            // Close runs first.
            if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 10168)
            {
                YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW);
                DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
            }
        }

        private void InitUIInfoCommond(IEngineCommandDataPtr cmd)
        {
            FengYunBangUIInfoBackCommand ptr = (FengYunBangUIInfoBackCommand)cmd;
            // The previous info's lists are cleared before it is replaced by the new reply.
            if (currentChallengeUIInfo != null)
            {
                currentChallengeUIInfo.beTheChallengerList.Clear();
                currentChallengeUIInfo.combatLogList.Clear();
                currentChallengeUIInfo.propertiesList.Clear();
                currentChallengeUIInfo = null;
            }
            currentChallengeUIInfo = ptr.info;
            // Saved for SearchAttackerMode, because currentModel is reset here or at the end of
            // the win sequence.
            _guideTempModel = currentModel;
            switch (currentModel)
            {
                // A fresh load or a lost fight rebuilds the whole screen and auto-selects the
                // first opponent.
                case FENGYUNBANG_MODEL.DEFAULT_INIT:
                case FENGYUNBANG_MODEL.FAILED:
                    InitUIInfo(currentChallengeUIInfo);
                    currentModel = FENGYUNBANG_MODEL.DEFAULT_INIT;
                    break;
                // After a win, the current defender stays selected: the list is rebuilt without
                // auto-select and the reward notice is off. currentModel stays SUCCESS so
                // SearchAttackerMode can start the win sequence.
                case FENGYUNBANG_MODEL.SUCCESS:
                    window.windowData.attackerBattleCapacityUIMix.SetCombatPowerStr(Mathf.RoundToInt(PlayerGameInfo.GetInst().Data.ManZhanLi));
                    if (currentDefencerRoleInfo == null)
                    {
                        // With no defender to keep, the screen falls back to a normal refresh, and
                        // input is reopened here because no win sequence will run.
                        RequestChallengeUIInfo((byte)0);
                        isCanGoOn = true;
                        return;
                    }
                    window.windowData.defencerBattleCapacityUIMix.SetCombatPowerStr(currentDefencerRoleInfo.roleBattleCapacity);
                    ClearPlayerList();
                    UpdateProperties(currentChallengeUIInfo.propertiesList);
                    InitPlayerList(currentChallengeUIInfo.beTheChallengerList, false);
                    InitCountDownRewardUI(false);
                    InitPurchaseCountUI();
                    Init3DModel(true);     
                    InitAttackerDefencerLabel();
                    break;
            }
        }

        private void ShowClaimRewardGuide()
        {
            // The claim-reward step follows only directly after the start-combat step.
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10168 && YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.FENG_YUN__START_COMBAT)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FENG_YUN__CLAIM_RANKING_REWARD, window.windowData.showRewardBtnObj);
            }
        }

        private void InitAttackerDefencerLabel()
        {
            window.windowData.myRankLbl.text = StringUtil.GetText("我的排名：{0}", currentDefencerRoleInfo.roleRank);
        }

        private void UIPlayerModelBack(IEngineCommandDataPtr cmd)
        {
            if (window == null || window.windowData == null) return;
            UIPlayerModelBackCommand ptr = (UIPlayerModelBackCommand)cmd;
            if (IsShow)
            {
                switch (ptr.identity)
                {
                    case 1:
                        window.windowData.StartCoroutine(SearchAttackerMode());
                        break;
                    case 2:
                        window.windowData.StartCoroutine(SearchDefencerMode());
                        break;
                }
            }
        }

        private IEnumerator SearchAttackerMode()
        {
            GameObject obj = null;
            string name = string.Format("SpriteRoot/Sprite_Player : {0}", 99999);
            int i = 0;
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                obj = GameObject.Find(name);
                if (obj != null)
                {
                    break;
                }
                i++;
                // 9,990,000 polls at 0.1 s each is 999,000 s, about 11.5 days, so in practice this
                // loop runs until the model is found.
                if (i == 9990000)
                {
                    break;
                }
            }
            // The window may have closed while polling, so the model is adopted only if the window
            // is still open.
            if (IsOpen && obj != null)
            {
                window.windowData.attacker3DModelObj = obj;
                if (window.windowData.playerContrl.GetComponent<DragPhotoContorl>() == null)
                {
                    window.windowData.playerContrl.AddComponent<DragPhotoContorl>().target = window.windowData.attacker3DModelObj.transform;
                }
                window.windowData.attacker3DModelObj.transform.parent = window.windowData.attackerMountParentObj.transform;
                // Layer 19 is the layer the whole window is moved to in LoadResObjOk, so the model
                // renders with the UI.
                NGUITools.SetLayer(window.windowData.attacker3DModelObj, 19);
                window.windowData.attacker3DModelObj.transform.localPosition = new Vector3(21f, 38f, -400f);
                window.windowData.attacker3DModelObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
                window.windowData.attacker3DModelObj.transform.localScale = new Vector3(150, 150, 150);
                Actor theActor = ActorsManager.Instance.GetActorById(99999);
                if (theActor != null)
                {
                    theActor.ActorModule.VShow();
                    (theActor as PlayerPawn).Stand(false);
                }
                LoopInvokePlayStand(window.windowData.attacker3DModelObj);
                // _guideTempModel holds the mode as it was when the info reply arrived, because
                // currentModel has been reset by now. A fresh load leads to the select-opponent
                // guide; a return after a result leads to the claim-reward guide.
                if (_guideTempModel == FENGYUNBANG_MODEL.DEFAULT_INIT)
                {
                    ShowFengYunGuide();
                }
                else
                {
                    ShowClaimRewardGuide();
                }
                // The win sequence starts only once the attacker model is in place, and the mode
                // is reset so it plays once.
                if (currentModel == FENGYUNBANG_MODEL.SUCCESS)
                {
                    window.windowData.StartCoroutine(StartInitWinUIInfo());
                    currentModel = FENGYUNBANG_MODEL.DEFAULT_INIT;
                }
            }
            yield return null;
        }

        private IEnumerator SearchDefencerMode()
        {
            GameObject obj = null;
            string name = string.Format("SpriteRoot/Sprite_Player : {0}", 99998);
            int i = 0;
            while (true)
            {
                yield return new WaitForSeconds(0.1f);
                obj = GameObject.Find(name);
                if (obj != null)
                {
                    break;
                }
                i++;
                if (i == 9990000)
                {
                    break;
                }
            }
            if (IsOpen && obj != null)
            {
                window.windowData.defencer3DModelObj = obj;
                DragPhotoContorl dpc = window.windowData.enemyContrl.GetComponent<DragPhotoContorl>();
                if (dpc == null)
                {
                    dpc = window.windowData.enemyContrl.AddComponent<DragPhotoContorl>();
                }
                // The defender model is replaced on every selection, so the drag target is set
                // each time, not only when the component is first added.
                dpc.target = window.windowData.defencer3DModelObj.transform;
                window.windowData.defencer3DModelObj.transform.parent = window.windowData.defencerMountParentObj.transform;
                NGUITools.SetLayer(window.windowData.defencer3DModelObj, 19);
                window.windowData.defencer3DModelObj.transform.localPosition = new Vector3(0f, 38f, -400f);
                window.windowData.defencer3DModelObj.transform.localRotation = Quaternion.Euler(0, -154, 0);
                window.windowData.defencer3DModelObj.transform.localScale = new Vector3(150, 150, 150);
                Actor theActor = ActorsManager.Instance.GetActorById(99998);
                if (theActor != null)
                {
                    theActor.ActorModule.VShow();
                    (theActor as PlayerPawn).Stand(false);
                }
                LoopInvokePlayStand(window.windowData.defencer3DModelObj);
                // Turns the attacker to 160 degrees to face the defender. DelActor turns it back
                // to 180 when the defender is removed.
                if (window.windowData.attacker3DModelObj != null)
                {
                    TweenRotation.Begin(window.windowData.attacker3DModelObj, 0.3f, Quaternion.Euler(0, 160, 0));
                }
            }

            if (window.windowData.defencer3DModelObj != null)
            {
                TweenColor.Begin(window.windowData.defencer3DModelObj, 3, new Color(1, 1, 1, 0));
            }

            yield return null;
        }

        private void LoopInvokePlayStand(GameObject obj)
        {
            // Child 0 is taken to be the wing mount. Each of its parts plays stand, and so does
            // the first child under each part.
            GameObject wingMountObj = obj.transform.GetChild(0).gameObject;
            int partCnt = wingMountObj.transform.childCount;
            Animation am = null;
            for (int i = 0; i < partCnt; i++)
            {
                if (i < wingMountObj.transform.childCount)
                {
                    am = wingMountObj.transform.GetChild(i).gameObject.GetComponent<Animation>();
                    PlayStand(am);
                    Transform effTr = wingMountObj.transform.GetChild(i).gameObject.transform;
                    if (effTr.childCount > 0)
                    {
                        am = effTr.GetChild(0).GetComponent<Animation>();
                        PlayStand(am);
                    }
                }
            }
        }

        private void PlayStand(Animation am)
        {
            if (am != null)
            {
                AnimationState state = am["stand"];
                if (state != null)
                {
                    // The clip is set to loop before the cross-fade so the idle pose keeps
                    // repeating. Models without a "stand" clip are left alone.
                    state.wrapMode = WrapMode.Loop;
                    am.CrossFade("stand");
                }
            }
        }

        private void PurchaseCountBack(IEngineCommandDataPtr cmd)
        {
            PurchaseCountBackCommand ptr = (PurchaseCountBackCommand)cmd;
            // Model 1 answers the price query (mode 0) with a price for confirmation. Model 2
            // answers the purchase (mode 1).
            switch (ptr.model)
            {
                //Req
                case 1:
                    ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("购买风云争霸次数"), StringUtil.GetText("是否花费") + ptr.price + StringUtil.GetText("钻石购买1次？"), PurchaseBattleCountCallBack);
                    break;
                //Back
                case 2:
                    RequestChallengeUIInfo((byte)0);
                    // Redrawn now from the local counters. Both branches of InitUIInfoCommond
                    // redraw it again when the refreshed info arrives.
                    InitPurchaseCountUI();
                    break;
            }

        }

        #region Player Item Logic

        private void OnClickPlayerEvent(GameObject obj)
        {
            ClickPlayer(obj, false);
        }

        private void ClickPlayer(GameObject obj, bool isAutoSelect)
        {
            if (window == null || window.windowData == null) return;

            //快速调用 前面发出的命令还没接收到新的指令 被屏蔽掉 就拿不到挑战次数啊
            if (isAutoSelect)
            {
            }
            else
            {
                if (currentChallengeUIInfo != null && currentChallengeUIInfo.remainChallengeNum <= 0)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("您今天的挑战次数已经用完，请购买次数"));
                    return;
                }
            }

            if (!isCanGoOn)
            {
                return;
            }

            FengYunBangPlayerData data = obj.GetComponent<FengYunBangPlayerData>();
            // Clicking the opponent already shown does nothing. DelActor(2) resets lastSelectRank
            // to -1 so the same rank can be chosen again after the model is removed.
            if (data == null || data.cachedRoleRank == lastSelectRank) return;

            if (data != null)
            {
                lastSelectRank = data.cachedRoleRank;
            }

            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.Data != null && ActorsManager.Instance.SelfPawn.Data.IndexID == data.cachedRoleId)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("你不可以自己挑战自己呀！"));
                return;
            }
            SetDefencerData(data);
            Init3DModel(false);
            if (window != null && window.windowData != null && window.windowData.defencerBattleCapacityUIMix != null && currentDefencerRoleInfo != null)
            {
                window.windowData.defencerBattleCapacityUIMix.SetCombatPowerStr(currentDefencerRoleInfo.roleBattleCapacity);
            }
            if (window != null && window.windowData != null && window.windowData.challengeBtnObj != null && data != null)
            {
                // The challenge button's name carries the selected rank;
                // OnClickChallengePlayerEvent parses it back.
                window.windowData.challengeBtnObj.name = data.cachedRoleRank + "";
            }
            if (window != null && window.windowData != null && window.windowData.challengeBtnObj != null)
            {
                UIEventListener.Get(window.windowData.challengeBtnObj).onClick = OnClickChallengePlayerEvent;
            }
        }

        private void SetDefencerData(FengYunBangPlayerData defencerData)
        {
            if (currentDefencerRoleInfo == null)
            {
                // One instance is reused and overwritten for each selection.
                currentDefencerRoleInfo = new BeThChallenger();
            }
            currentDefencerRoleInfo.roleId = defencerData.cachedRoleId;
            currentDefencerRoleInfo.roleName = defencerData.cachedRoleName;
            currentDefencerRoleInfo.occupationId = defencerData.cachedOccupationId;
            currentDefencerRoleInfo.roleRank = defencerData.cachedRoleRank;
            currentDefencerRoleInfo.roleBattleCapacity = defencerData.cachedRoleBattleCapacity;
            currentDefencerRoleInfo.shapeOfWeaponId = defencerData.cachedShapeOfWeaponId;
            currentDefencerRoleInfo.shapeOfHeadId = defencerData.cachedShapeOfHeadId;
            currentDefencerRoleInfo.shapeOfClothesId = defencerData.cachedShapeOfClothesId;
            currentDefencerRoleInfo.shapeOfTrousersId = defencerData.cachedShapeOfTrousersId;
            currentDefencerRoleInfo.mountModeId = defencerData.cachedMountModeId;
            currentDefencerRoleInfo.wingModeId = defencerData.cachedWingModeId;
            // Highlights the matching row.
            SelectedEnemyFlag(currentDefencerRoleInfo.roleId);
        }

        private void SelectedEnemyFlag(int roleId)
        {
            if (window == null || window.windowData == null) return;
            int cnt = window.windowData.playerListParentObj.transform.childCount;
            FengYunBangPlayerData data = null;
            for (int i = 0; i < cnt; i++)
            {
                data = window.windowData.playerListParentObj.transform.GetChild(i).gameObject.GetComponent<FengYunBangPlayerData>();
                if (data != null && data.cachedRoleId == roleId)
                {
                    // Only the row with this role id is highlighted, with the selected icon
                    // variant; every other row is reset.
                    data.bgSpt.spriteName = "n-列表通用按钮-展开";
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYuBang, data.playerPicSpt, ConstantConfig.GetRoleTotemIconId(data.cachedOccupationId, true), false);
                }
                else
                {
                    data.bgSpt.spriteName = "n-列表通用按钮-常态";
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYuBang, data.playerPicSpt, ConstantConfig.GetRoleTotemIconId(data.cachedOccupationId, false), false);
                }
            }
        }

        #endregion

        public void ShowPKUI()
        {
        }

        private void OnClickChallengePlayerEvent(GameObject obj)
        {
            if (!isCanGoOn || obj == null) return;
            int rankId = -1;
            // A name that does not parse is ignored. "-1" is the name InitUIInfo gives when no
            // defender is set.
            if (!int.TryParse(obj.name, out rankId))
            {
                return;
            }
            if (rankId == -1)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择敌方！"));
                return;
            }
            if (currentChallengeUIInfo != null && currentChallengeUIInfo.remainChallengeNum <= 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("您今天的挑战次数已经用完，请购买次数"));
                return;
            }
            RequestCommand req = new RequestCommand();
            // 11211 starts a challenge against the opponent at this rank.
            req.add(11211);
            req.add(rankId);
            Net.VSendMessage(req);
        }

        private void OnClickShowPrestigeEvent(GameObject obj, bool press)
        {
            if (press)
            {
                window.windowData.myPrestigeDialogObj.SetActive(true);
            }
            else
            {
                window.windowData.myPrestigeDialogObj.SetActive(false);
            }
        }

        private void RequestChallengeUIInfo(byte type = (byte)0)
        {
            RequestCommand req = new RequestCommand();
            // Type 0 is a normal refresh; type 1 is sent only by the refresh-players button.
            // Replies are handled in InitUIInfoCommond (listener 83).
            req.add(11212);
            req.add(type);
            Net.VSendMessage(req);
        }

        private void Init3DModel(bool isAttacker)
        {
            if (isAttacker)
            {
                // The attacker model is built only once per window, and only after challenge info
                // has arrived, because its mount and wing ids come from that info.
                if (window != null && window.windowData != null && PlayerGameInfo.GetInst().Data != null && window.windowData.attacker3DModelObj == null && currentChallengeUIInfo != null)
                {
                    CreateUIPlayerModel createModel = (CreateUIPlayerModel)TEngineFactory.CreateCommand(CommandType.eCmdType_CreateUIPlayerModel);
                    if (createModel != null && createModel.sptData != null)
                    {
                        createModel.sptData.ModelID = PlayerGameInfo.GetInst().Data.ModelID;
                        createModel.sptData.Occupation = PlayerGameInfo.GetInst().Data.Occupation;
                        createModel.sptData.OutfitAvatarId = PlayerGameInfo.GetInst().Data.OutfitAvatarId;
                        createModel.sptData.PantsId = PlayerGameInfo.GetInst().Data.PantsId;
                        createModel.sptData.AvatarId = PlayerGameInfo.GetInst().Data.AvatarId;
                        createModel.sptData.HeadWearId = PlayerGameInfo.GetInst().Data.HeadWearId;
                        createModel.sptData.DressId = PlayerGameInfo.GetInst().Data.DressId;
                        createModel.sptData.mountID = currentChallengeUIInfo.attackerMountModeId;
                        createModel.sptData.DouYiWingID = currentChallengeUIInfo.attackerWingId;
                        // The identity set here comes back in UIPlayerModelBack: 1 starts
                        // SearchAttackerMode, 2 starts SearchDefencerMode.
                        createModel.identity = 1;
                        CommandManager.GetIns().VQueueCommand(createModel);
                    }
                }
            }
            else
            {
                // Deleting the old defender first clears defencer3DModelObj, which the null check
                // below requires before a new defender model is queued.
                DelActor(2);
                if (window != null && tm != null && window.windowData.defencer3DModelObj == null && currentDefencerRoleInfo != null)
                {
                    BeThChallenger enemy = currentDefencerRoleInfo;
                    if (enemy != null)
                    {
                        CreateUIPlayerModel createModel = (CreateUIPlayerModel)TEngineFactory.CreateCommand(CommandType.eCmdType_CreateUIPlayerModel);
                        if (createModel != null && createModel.sptData != null)
                        {
                            createModel.identity = 2;
                            // Enemy model ids are taken as occupation minus one; occupation 3
                            // builds model 2.
                            createModel.sptData.ModelID = enemy.occupationId - 1;
                            createModel.sptData.Occupation = enemy.occupationId;
                            createModel.sptData.OutfitAvatarId = enemy.shapeOfWeaponId;
                            createModel.sptData.PantsId = enemy.shapeOfTrousersId;
                            createModel.sptData.HeadWearId = enemy.shapeOfHeadId;
                            createModel.sptData.DressId = enemy.shapeOfClothesId;
                            createModel.sptData.mountID = enemy.mountModeId;
                            createModel.sptData.DouYiWingID = enemy.wingModeId;
                            CommandManager.GetIns().VQueueCommand(createModel);
                        }
                    }
                }
            }
        }
        private void OnLoadOver(string path, UnityEngine.Object obj, System.Object parameter)
        {
            bool isAttacker = (bool)parameter;
            GameObject value = GameObject.Instantiate(obj) as GameObject;
            value.name = "3dModel";
            if (isAttacker)
            {
                value.transform.parent = window.windowData.attackerMountParentObj.transform;
                NGUITools.SetChildLayer(value.transform, window.windowData.attackerMountParentObj.layer);
                value.transform.localScale = new Vector3(260f, 260f, 260f);
                value.transform.localPosition = new Vector3(-320, -254f, -400f);
                window.windowData.attacker3DModelObj = value;
            }
            else
            {
                value.transform.parent = window.windowData.defencerMountParentObj.transform;
                NGUITools.SetChildLayer(value.transform, window.windowData.defencerMountParentObj.layer);
                value.transform.localScale = new Vector3(210f, 210f, 210f);
                value.transform.localPosition = new Vector3(94f, -204f, -400f);
                window.windowData.defencer3DModelObj = value;
            }
            value.transform.localRotation = Quaternion.Euler(0, -180f, 0);
            value.SetActive(true);
        }

        private void OnClickGetRewardEvent(GameObject obj)
        {
            // Rewards are zeroed locally before the claim is sent, so stale amounts are not shown
            // while 11214 and the refresh are processed.
            currentChallengeUIInfo.reward_exp = 0;
            currentChallengeUIInfo.reward_prestige = 0;
            currentChallengeUIInfo.reward_item_id = 0;
            currentChallengeUIInfo.reward_item_count = 0;
            currentChallengeUIInfo.reward_douQi = 0;
            NGUITools.SetActive(window.windowData.rewardNoticeFlagObj, false);
            RequestCommand req = new RequestCommand();
            req.add(11214);
            Net.VSendMessage(req);
            RequestChallengeUIInfo((byte)0);
        }

        private void OnClickCloseRewardDialogEvent(GameObject obj)
        {
            window.windowData.rewardDialogObj.SetActive(false);
        }
        private void OnClickShowRewardEvent(GameObject obj)
        {
            if (window == null || window.windowData == null) return;
            // With a reward pending, the dialog shows the amounts. Otherwise it is a preview:
            // amounts are cleared, the claim button is hidden, and item 700023, the same item
            // OnClickRongXueShi shows tips for, is displayed.
            if (window.windowData.rewardNoticeFlagObj.activeSelf)
            {

                NGUITools.SetActive(window.windowData.rewardDialogObj.transform.parent.gameObject, true);
                // The collider is 300 px larger than the screen so it covers the screen edges.
                window.windowData.rewardDialogObj.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().size = new Vector3(Screen.width + 300f, Screen.height + 300f, 0);
                NGUITools.SetActive(window.windowData.rewardDialogObj, true);
                NGUITools.SetActive(window.windowData.combatLogDialogObj, false);
                NGUITools.SetActive(window.windowData.rankingChgDialogObj, false);
                NGUITools.SetActive(window.windowData.rewardDesFlag.gameObject, false);
            }
            else
            {
                window.windowData.rewardDialogObj.transform.parent.gameObject.SetActive(true);
                window.windowData.rewardDialogObj.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().size = new Vector3(Screen.width + 300f, Screen.height + 300f, 0);
                NGUITools.SetActive(window.windowData.rewardDialogObj, true);
                NGUITools.SetActive(window.windowData.combatLogDialogObj, false);
                NGUITools.SetActive(window.windowData.rankingChgDialogObj, false);
                window.windowData.rewardDouQiCountLbl.text = string.Empty;
                window.windowData.rewardExpCountLbl.text = string.Empty;
                window.windowData.rewardHonorCountLbl.text = string.Empty;
                window.windowData.rewardItemCountLbl.text = string.Empty;
                window.windowData.rewardPrestigeCountLbl.text = string.Empty;

                NGUITools.SetActive(window.windowData.getRewardBtnObj, false);
                NGUITools.SetActive(window.windowData.rewardDesFlag.gameObject, true);
                Table_ItemContent itemContent = TableManager.GetItemContent(700023);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.FengYuBang, window.windowData.rewardItemSpt, itemContent.icon_id, false);
                NGUITools.SetActive(window.windowData.rewardItemSpt.gameObject, true);
            }
            // During the tutorial, the next guide step points at the close button.
            if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 10168)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, window.windowData.closeBtnObj);
            }
        }

    }
}
