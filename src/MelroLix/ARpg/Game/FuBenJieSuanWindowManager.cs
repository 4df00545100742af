/*
 * Manages the full-screen instance settlement window. GetInstance creates the manager once and
 * keeps it on UIManager. When the window prefab finishes loading, LoadResObjOk binds its data and
 * builds the window, then starts asynchronous loads of a title effect, three sounds and a score
 * effect. It also closes other windows and schedules a timed reveal of the results. Effect bundle
 * names go into effIndex so that Close can unload them; Close also restores the main window,
 * disposes of the window object, shuts the discussion window and opens the exit-instance window.
 * Delayed and load callbacks check window or data for null, so they do nothing once Close has run.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;
using ZLib;


namespace MelroLix.ARpg.Game
{
    public class FuBenJieSuanWindowManager : BaseUIWindowManager
    {


        static private FuBenJieSuanWindowManager instance = null;

        FuBenJieSuanWindow window = null;
        FuBenJieSuanWindowData data = null;

        //用于保存加载的特效
        public Dictionary<int, string> effIndex = new Dictionary<int, string>();

        public System.Text.StringBuilder titleEffPath;

        //UI特效摄像机
        public Camera cam;

        /// <summary>
        /// Creates the manager and runs VInit on it only on first access; later calls return the
        /// same object stored in UIManager.fuBenJieSuanWindowManager.
        /// </summary>
        static public FuBenJieSuanWindowManager GetInstance()
        {
            if (UIManager.fuBenJieSuanWindowManager == null)
            {
                UIManager.fuBenJieSuanWindowManager = new FuBenJieSuanWindowManager();
                UIManager.fuBenJieSuanWindowManager.VInit();
            }
            return UIManager.fuBenJieSuanWindowManager;
        }
        public override void VInit()
        {
            base.VInit();
            this.FullScreen = true;
            this.strWindowName = "UI/FbJiesuanWindow";
            this.nUIdepth = 11;
            this.WindowType = UIWindowType.FU_BEN_JIE_SUAN;
        }


        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
            // Hides the main window's root object while settlement is shown; Close makes it active
            // again.
            MainWindowManager.GetInstance().AObj.SetActive(false);
        }

        public void OnClickCloseBtn(GameObject obj)
        {
            this.Close();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public override void Close()
        {
            MainWindowManager.GetInstance().AObj.SetActive(true);
            // The window is unregistered before it is cleaned and nulled, and the null window
            // makes pending delayed reveals and sound callbacks skip their work.
            RemoveWindowFromList(window);
            if (null != window)
            {
                window.Clean();
                window = null;
            }
            // Clearing data stops OnLoadScoreEffOver from attaching effects that finish loading
            // after closing.
            this.data = null;

            //如果副本讨论窗口开着，关闭
            if (FuBenTaoLunWindowManager.GetInstance().IsOpen == true)
                FuBenTaoLunWindowManager.GetInstance().Close();

            // Unloads each effect bundle recorded by LoadTitleEffect and LoadScoreEffs.
            ClearEffs();

            //打开离开副本窗口
            ExitInstanceWindowManager.GetInstance().Open();

            // Base close runs last, after the exit-instance window has been opened.
            base.Close();
        }


        private void ClearEffs()
        {
            if (effIndex.Count > 0)
            {
                // Values are copied to a list before unloading, and the dictionary is then emptied
                // so the next open can add the same ids again, since Dictionary.Add throws on a
                // repeated key.
                List<string> list = new List<string>(effIndex.Values);
                for (int i = 0; i < list.Count; i++)
                {
                    ResourceLoad.UnLoadAssetBundle(list[i], null, true);
                }
                effIndex.Clear();
            }
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }
        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // m_aObj is set by the base loader; if it is missing, none of the setup below runs.
            if (null != m_aObj)
            {              
                // 配置页面信息
                    this.data = UIObject.AddAndCreateConnection<FuBenJieSuanWindowData>(m_aObj, null);
                    this.tm = (FuBenJieSuanWindowData)this.data;
                    // EquipItemData is connected to the reward template object, in the same way
                    // the window data is connected to the root object.
                    UIObject.AddAndCreateConnection<EquipItemData>(this.data.rewardTemplateObj, null);
                    // The window object is created and registered only if none exists, but its
                    // display is initialised on every load.
                    if (null == window)
                    {
                        window = new FuBenJieSuanWindow();
                        window.Init((Window)this.tm);
                        this.AddWindowToList(window);
                    }
                    window.InitUIShow();

                    // These loads are asynchronous; their callbacks attach effects and assign
                    // clips to the window as each finishes, which may be after the timed reveal
                    // has begun.
                    LoadTitleEffect();
                    LoadSoundAudio(1503);
                    LoadSoundAudio(503);
                    LoadSoundAudio(1561);
                    LoadSEffects(PlayerGameInfo.GetInst().FuBenJieSuanInfo);
                    // GetInstance returns this same object, so this turns off CanShowFullScreen on
                    // this manager.
                    FuBenJieSuanWindowManager.GetInstance().CanShowFullScreen = false;

                // 主界面UI变成19层
                m_aObj.transform.SetLayer(19);

                // An open relive window is closed with near set first, as OnClickLeaveFuBenEvent
                // also does.
                if (ReliveWindowManager.GetInstance.IsOpen == true)
                {
                    ReliveWindowManager.GetInstance.near = true;
                    ReliveWindowManager.GetInstance.onClose();
                }

                CloseUnnecessaryWindow();

                    // isDingTouFuben picks which reveal sequence runs; both read the same
                    // FuBenJieSuanInfo.
                    if (PlayerGameInfo.GetInst().FuBenJieSuanInfo.isDingTouFuben == false)
                    {
                        OpenFuBenJieSuan(PlayerGameInfo.GetInst().FuBenJieSuanInfo); //副本结算窗口
                    }
                    else
                    {
                        OpenDingTouFuBenJieSuan(PlayerGameInfo.GetInst().FuBenJieSuanInfo);//顶头副本结算窗口
                    }

                // Background audio is stopped only when the music setting is 0, while sound 10017
                // plays in either case.
                if (SetWindowManager.GetInstance().Info.music == 0)
                {
                    ActorsManager.Instance.PlayOrStopBackGround(false);
                }
                SoundManager.Play(10017, WindowSoundSource.MainWindow, true);
            }
        }



        /// <summary>
        /// 顶头副本结算窗口回调
        /// </summary>
        private void OpenDingTouFuBenJieSuan(FuBenCalcInfo calcInfo)
        {
            //0秒时显示的信息
            window.ShowScore_1(calcInfo);

            //0.6秒显示的信息
            Tick.AddDelayCallback(0.6f, () =>
            {
                // Stages: score part one at once, pass level at 0.6 s, score part two at 2 s,
                // awards at 2.3 s. Each delayed step checks window because Close may have nulled
                // it before the delay elapses.
                if (null != window)
                {
                    window.ShowPassLevel();
                }
            });
            //加载2秒时显示的信息
            Tick.AddDelayCallback(2f, () =>
            {
                if (null != window)
                {
                    window.ShowScore_2(calcInfo);
                }
            });
            Tick.AddDelayCallback(2.3f, () =>
            {
                if (null != window)
                {
                    window.ShowAwardList(calcInfo);
                }
            });

            int recNum = calcInfo.rewardList.Count;
            // The last step waits half a second per reward on top of 2.5 s: 3 rewards give
            // 3*0.5+2.5 = 4 s. This sequence ends with ShowUseGB, where OpenFuBenJieSuan ends with
            // SetBtns.
            float delayTime = recNum * 0.5f + 2.5f;
            Tick.AddDelayCallback(delayTime, () =>
            {
                if (null != window)
                {
                    window.ShowUseGB(calcInfo.passLevelTime);
                }
            });
        }




        //关闭不需要显示的窗口
        private void CloseUnnecessaryWindow()
        {
            // This manager is added and the backpack, FengYunBang and map managers are removed
            // from the special-window list before it is passed to CloseAllWindow.
            List<BaseUIWindowManager> specialWindows = UIWindowContorl.GetInstance().GetSpecialWindowList();
            specialWindows.Add(FuBenJieSuanWindowManager.GetInstance());
            specialWindows.Remove(BackPackManager.GetInstance());
            specialWindows.Remove(FengYunBangWindowManager.GetInstance());
            specialWindows.Remove(MapWindowManager.GetInstance());
            UIWindowContorl.GetInstance().CloseAllWindow(specialWindows);
        }

        //读取和播放特效
        public void LoadSEffects(FuBenCalcInfo calcInfo)
        {
            //播放评分特效
            int scoreId = 0;
            // Levels 3 to 5 share one effect id, while 2 and 1 each have their own. Any other
            // level leaves scoreId at 0, which LoadScoreEffs then looks up like any other id.
            switch (calcInfo.scoreLevel)
            {
                case 3:
                case 4:
                case 5:
                    scoreId = 23595;
                    break;
                case 2:
                    scoreId = 23596;
                    break;
                case 1:
                    scoreId = 23597;
                    break;
            }
            LoadScoreEffs(scoreId);
        }

        public void LoadScoreEffs(int effID)
        {
            // A missing table entry returns before anything is recorded or loaded.
            Table_ModelInfo EffModelInfo = TableManager.GetModelInfo(effID);
            if (EffModelInfo == null)
            {
                return;
            }

            effIndex.Add(effID, EffModelInfo.strFileName);

            // The score level travels as the load parameter so that OnLoadScoreEffOver can choose
            // anchor slots.
            ResourceLoad.Load(EffModelInfo._filename, OnLoadScoreEffOver, null, PlayerGameInfo.GetInst().FuBenJieSuanInfo.scoreLevel, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
        private void OnLoadScoreEffOver(string path, Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || data == null)
            {
                return;
            }

            // Level 5 places three copies in anchor slots 0-2 and level 4 two in slots 3-4, while
            // levels 3, 2 and 1 put one each in slots 5, 6 and 7; other values attach nothing.
            switch ( (byte)parameter )
            {
                case 5:
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[0]);
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[1]);
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[2]);
                    break;
                case 4:
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[3]);
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[4]);
                    break;
                case 3:
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[5]);
                    break;
                case 2:
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[6]);
                    break;
                case 1:
                    (GameObject.Instantiate(obj) as GameObject).SetParent(data.effParObjList[7]);
                    break;
            }
        }

        public void LoadSoundAudio(int audioID)
        {
            Table_SoundListInfo audioInfo = TableManager.GetSoundInfo(audioID);
            // The table row itself is passed as the load parameter, and OnLoadOver reads it back
            // to learn which sound loaded.
            ResourceLoad.Load(audioInfo.filename, OnLoadOver, null, audioInfo, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
        private void OnLoadOver(string path, Object obj, object parameter, bool isPoolRes)
        {
            if (window == null || obj == null)
                return;

            Table_SoundListInfo audioInfo = (Table_SoundListInfo)parameter;
            // Clips are matched by id to the window's three clip fields; ids other than 1503, 503
            // and 1561 are ignored.
            if (audioInfo.id == 1503)
            {
                window.clip_1503 = (obj as AudioClip);
            }
            else if (audioInfo.id == 503)
            {
                window.clip_503 = (obj as AudioClip);
            }
            else if (audioInfo.id == 1561)
            {
                window.clip_1561 = (obj as AudioClip);
            }
        }

        //加载标题特效
        private void LoadTitleEffect()
        {
            Table_ModelInfo EffModelInfo = TableManager.GetModelInfo(23517);

            if (EffModelInfo == null)
            {
                return;
            }

            // Recorded before the load starts, so Close unloads it through ClearEffs.
            effIndex.Add(23517, EffModelInfo.strFileName);

            ResourceLoad.Load(EffModelInfo.strFileName, OnLoadTitleEffOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
        private void OnLoadTitleEffOver(string path, Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || window == null)
            {
                return;
            }
            // The window and its title anchor must both exist; the effect is then parented there
            // at local origin with a fixed scale.
            if (window.windowData.titleEffParObj == null)
            {
                return;
            }
            GameObject eff = GameObject.Instantiate(obj) as GameObject;
            eff.SetParent(window.windowData.titleEffParObj);
            eff.transform.localPosition = Vector3.zero;
            eff.transform.localScale = new Vector3(320f, 320f, 0f);
        }





        /// <summary>
        /// 开启和刷新窗口
        /// </summary>
        private void OpenFuBenJieSuan(FuBenCalcInfo calcInfo)
        {
            // Without settlement info the window closes itself instead of showing results.
            // Otherwise the stages are: score part one at once, pass level at 0.6 s, score part
            // two at 2 s, awards at 2.3 s, and buttons after the reward-dependent delay below.
            if (null == calcInfo)
            {
                FuBenJieSuanWindowManager.GetInstance().Close();
                return;
            }

            //0秒时显示的信息
            if (null != window)
                window.ShowScore_1(calcInfo);

            //0.6秒显示的信息
            Tick.AddDelayCallback(0.6f, () =>
            {
                if (null != window)
                {
                    window.ShowPassLevel();
                }
            });
            //加载2秒时显示的信息
            Tick.AddDelayCallback(2f, () =>
            {
                if (null != window)
                {
                    window.ShowScore_2(calcInfo);
                }
            });
            Tick.AddDelayCallback(2.3f, () =>
            {
                if (null != window)
                {
                    window.ShowAwardList(calcInfo);
                }
            });

            int recNum = calcInfo.rewardList.Count;
            // With 4 rewards, SetBtns runs at 4*0.5+2.5 = 4.5 s.
            float delayTime = recNum * 0.5f + 2.5f;
            Tick.AddDelayCallback(delayTime, () =>
            {
                if (null != window)
                { 
                    window.SetBtns(calcInfo);
                }
            });
        }

        /// <summary>
        /// 添加全部好友回调 
        /// </summary>
        public void OnClickAddAllFriends(GameObject obj)
        {
            // unfriendNum bounds the loop, so it must not exceed the number of entries in
            // unfriendID; each id is sent through Send_21024 with 0 as the first argument.
            int recNum = PlayerGameInfo.GetInst().FuBenJieSuanInfo.unfriendNum;
            List<int> unfirendID = PlayerGameInfo.GetInst().FuBenJieSuanInfo.unfriendID;
            for (int i = 0; i < recNum; i++)
            {
                GoodfreindWindowManager.GetInst().Send_21024(0, unfirendID[i]);
            }
        }



        /// <summary>
        /// 奖励物品点击显示回调 
        /// </summary>
        public void OnClickRewardItem(GameObject obj)
        {
            // The clicked object's name must be the numeric item id, since int.Parse throws
            // otherwise.
            ItemTipsWindowManager.GetInstance.ShowItemTips(int.Parse(obj.name));
        }

        /// <summary>
        /// 排名点击回调 
        /// </summary>
        private void OnClickPressTheTopThreeRanking(GameObject obj, bool isPress)
        {
        }


        //重绘准备的排名图片
        private string GetScoreLevelSptName(int scoreLevel)
        {
            // Maps levels 0 to 5 to the C, B, A, S, SS and SSS sprite names; other values give the
            // base name.
            switch (scoreLevel)
            {
                case 0:
                    return "副本评分C";
                case 1:
                    return "副本评分B";
                case 2:
                    return "副本评分A";
                case 3:
                    return "副本评分S";
                case 4:
                    return "副本评分SS";
                case 5:
                    return "副本评分SSS";
                default:
                    return "副本评分";
            }
        }


        private void OnClickCloseWindow(GameObject obj)
        {
            // Icon resources for this window are released before closing.
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.FuBenJieSuan);
            Close();
        }

        /// <summary>
        /// 查看全部排行的回调
        /// </summary>
        public void OnClickAllRankingEvent(GameObject obj)
        {
            if (!RankingWindowManager.GetInstance().IsOpen)
            {
                // This window is hidden rather than closed. The ranking window opens on the
                // instance tab with this instance id and FUBEN_CALC as its source.
                ShowAndHide(false);
                int FuBenId = PlayerGameInfo.GetInst().FuBenJieSuanInfo.fuBenId;
                RankingWindowManager.GetInstance().Open(RANKING_TAB.RANK_FUBEN, RANKING_CHILD_TAB.FUBEN, FuBenId, FromWindow.FUBEN_CALC);
            }
        }

        /// <summary>
        /// 副本离开候选
        /// </summary>
        public void OnClickLeaveFuBenEvent(GameObject obj)
        {
            if (ReliveWindowManager.GetInstance.IsOpen == true)
            {
                ReliveWindowManager.GetInstance.near = true;
                ReliveWindowManager.GetInstance.onClose();
            }

                // Sends the leave request only; the window is not closed here.
                RequestLeaveFuBen();
        }

        public void RequestLeaveFuBen()
        {
            RequestCommand cmd = new RequestCommand();
            // The command carries only this one code.
            cmd.add(24003);
            this.Net.VSendMessage(cmd);
        }

        /// <summary>
        /// 副本讨论候选
        /// </summary>
        public void OnClickFuBenDiscussEvent(GameObject obj)
        {
            if (!FuBenTaoLunWindowManager.GetInstance().IsOpen)
            {
                int FuBenId = PlayerGameInfo.GetInst().FuBenJieSuanInfo.fuBenId;
                // The instance id is set before Open so that the discussion window opens for this
                // instance.
                FuBenTaoLunWindowManager.GetInstance().currentFuBenId = FuBenId;
                FuBenTaoLunWindowManager.GetInstance().Open();
            }

        }
    }
}
