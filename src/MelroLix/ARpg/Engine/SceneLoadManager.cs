/*
 * Runs a scene change and its loading screen. LoadLevelAsync sets progress to 5%, registers
 * updateLoading on Tick and asks ResourceLoad for the scene; the callback OnSceneLoadOver frees
 * memory, calls Application.LoadLevel and sets m_iAsyncOperation. While that flag is set, VTick
 * starts any movie named in the current map's config and, once per load, registers a Tick closure
 * that waits for required assets before running SceneLoadOver, which sets levelHasLoad.
 * updateLoading closes the window when config, preload data and levelHasLoad are all ready, or
 * earlier once a movie is playing. State lives on one lazily created instance plus the static
 * isPlayMovie flag.
 */
using System;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using UnityEngine;
using ZLib;

/// <summary>
/// 场景加载Manager
/// </summary>
namespace MelroLix.ARpg.Engine
{
    public class SceneLoadManager
    {

        //当场景加载完成后呼叫的Event
        public delegate void OnFinishLoadScene();
        /// <summary>
        /// SetCallBackFininshLoadEvent assigns this event, which replaces any handlers added with
        /// +=. SceneLoadOver raises it once per load.
        /// </summary>
        public event OnFinishLoadScene OnFinishLoadSceneEvent;

        public bool useUnity3dFile;

        /// <summary>
        /// True from Application.LoadLevel until SceneLoadOver, and all work in VTick depends on
        /// it.
        /// </summary>
        bool m_iAsyncOperation;
        /// <summary>
        /// Static flag set from ShowMovie's result in VTick and cleared in SceneLoadOver or
        /// runNext. While it is true, updateLoading holds progress below 1 and closes the window
        /// only once the movie is playing.
        /// </summary>
        public static bool isPlayMovie = false;

        #region Property


        private static SceneLoadManager m_iSceneLoadManager = null;
        private string m_sSceneName;

        public string SceneName
        {
            get { return this.m_sSceneName; }
            set { this.m_sSceneName = value; }
        }
        public static SceneLoadManager SceneLoadMgr
        {
            get
            {
                // Created on first access, so every caller shares this one instance and its load
                // state.
                if (m_iSceneLoadManager == null)
                {
                    m_iSceneLoadManager = new SceneLoadManager();
                }

                return m_iSceneLoadManager;
            }
        }
        #endregion

        public void VTick(float deltaTime)
        {
            if (m_iAsyncOperation == true)
            {
                if (TableManager.curMap != null)
                {
                    try
                    {
                        Table_MapConfigInfo mapCmd = TableManager.GetMapConfigInfo(TableManager.curMap.mID);
                        if (mapCmd != null)
                        {
                            if (mapCmd.mapId == 41)
                            {
                                MainWindowManager.GetInstance().ShowHideRange(0, true);
                            }
                        }
                        if (mapCmd != null && mapCmd.fanim != string.Empty)
                        {
                            // A name containing "xsc09_" for which isShowMovieClip returns false
                            // is started now and remembered in tempMovieClipPrefabName, so
                            // updateLoading can show it again when loading ends. For other names,
                            // isPlayMovie keeps repeated VTick calls from starting the movie more
                            // than once.
                            if (mapCmd.fanim.IndexOf("xsc09_") >= 0 && !StoryMovieClipManage.GetInstance().isShowMovieClip(mapCmd.fanim, false))
                            {
                                StoryMovieClipManage.GetInstance().ShowMovie(mapCmd.fanim, false, false);
                                tempMovieClipPrefabName = mapCmd.fanim;
                            }
                            else if (StoryMovieClipManage.GetInstance().isShowMovieClip(mapCmd.fanim, false))
                            {
                                if (!isPlayMovie)
                                {
                                    isPlayMovie = StoryMovieClipManage.GetInstance().ShowMovie(mapCmd.fanim, true, true);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Failures are only logged, and the check below still runs, so loading can
                        // still complete.
                        CatchCrash.onCatchLog(e.ToString() + " : " + "SceneLoadManager");
                    }
                }
                // isAction makes sure the closure is registered only once per load. SceneLoadOver
                // clears it for the next load.
                if (TableManager.curMap != null && !isAction)
                {
                    isAction = true;
                    OnLoadOver = () =>
                    {
                        // Polled on every Tick update until the required assets are loaded. It
                        // removes itself after SceneLoadOver, so it fires once.
                        if(ResourceLoad.GetIns().IsMustAssetLoadOver()==true)
                        {
                            SceneLoadOver();
                            Tick.RemoveUpdate(OnLoadOver);
                        }
                    };
                    Tick.AddUpdate(OnLoadOver);
                }
            }
        }

        bool isAction = false;
        Action OnLoadOver;
        /// <summary>
        /// Progress fraction shown in the loading window, running from 0.05 up to 1.
        /// </summary>
        float tem = 0;
        /// <summary>
        /// Set by SceneLoadOver and needed by updateLoading before it can finish. It is reset when
        /// the window closes.
        /// </summary>
        bool levelHasLoad = false;
        /// <summary>
        /// 如果有加载完成后要去做的事情，可写在这里
        /// </summary>
        private void SceneLoadOver()
        {
            // Clearing both flags stops VTick from registering another closure until the next
            // LoadLevelAsync.
            isAction = false;
            m_iAsyncOperation = false;

            // GameObject.Find returns null if no active object has this name, so SceneObj may be
            // null.
            GameObject obj = GameObject.Find("sceneobject");//sceneobject
            LandBattleSceneLogic.GetInst().SceneObj = obj;//设置场景物体

            //加载完场景本身因素对画质的影响
            TQualitySetting.GetInst().RefreshQuality();
            //加载完场景表后的回调处理
            if (OnFinishLoadSceneEvent != null)
            {
                OnFinishLoadSceneEvent();
            }

            if (StoryMovieClipManage.GetInstance().isPlay && isPlayMovie)
            {
                //AI状态设置为开启播放动画状态
                if (ActorsManager.Instance.SelfPawn == null && PlayerGameInfo.GetInst().Data != null)
                {
                    PlayerGameInfo.GetInst().Data.SPRITE_SPECIAL_STATE[6] = true;
                }
                else if (ActorsManager.Instance.SelfPawn != null)
                {
                    ActorsManager.Instance.SelfPawn.Data.SPRITE_SPECIAL_STATE[6] = true;
                }
                // When the movie calls back, runNext clears isPlayMovie.
                StoryMovieClipManage.GetInstance().callBackFun3 = runNext;
                isPlayMovie = false;
            }
            levelHasLoad = true;
        }

        private string tempMovieClipPrefabName = string.Empty;
        /// <summary>
        /// 异步加载地图场景
        /// </summary>
        /// <param name="strLevelName"></param>
        public void LoadLevelAsync(string strLevelName)
        {          
            // Other loading is switched off during the scene load and switched back on when the
            // window closes.
            ResourceLoad.OnOffSceneOtherLoad(false,1);
            tem = 0.05f;
            LoadingWindowManager.GetInst().SetProgress(tem);//设置为load进度为5%
            Tick.AddUpdate(updateLoading);

            WWWObjectManager.GetInst().updateLoading("1", "");
            LandBattleSceneManager.GetInstance().InitLandScene();//初始化加载配置数据
            // The level name is also passed as the parameter that OnSceneLoadOver reads back as
            // SceneName.
            ResourceLoad.LoadScene(strLevelName, OnSceneLoadOver, null, strLevelName);//强制加载地图，防止只加载了一部分地图数据导致的后面的问题
        }

        private void updateLoading()
        {
            // All three conditions must hold, and levelHasLoad only becomes true after
            // SceneLoadOver.
            bool configIsOver = LandBattleSceneManager.GetInstance().MapConfigLoadState >= 1 && LoadRESManager.GetIns().hasPerData && levelHasLoad;

            if (configIsOver == false)
            {
                // While waiting, progress creeps up and stops at 0.99, so it can't finish early.
                // Starting from 0.05, it reaches the cap after 940 ticks.
                tem += 0.001f;
                if (tem >= 0.99f)
                {
                    tem = 0.99f;
                }
            }
            else
            {
                // With a movie pending, progress is held at 0.99, so the finishing block below is
                // skipped. The window instead closes as soon as movieIsPlaying is true.
                if (isPlayMovie)
                {
                    ResourceLoad.OnOffSceneOtherLoad(true, 100);
                    tem += 0.001f;
                    if (tem >= 0.99f)
                    {
                        tem = 0.99f;
                    }
                    if (StoryMovieClipManage.GetInstance().movieIsPlaying)
                    {
                        LoadingWindowManager.GetInst().Close();
                        Tick.RemoveUpdate(updateLoading);
                        PlayerGameInfo.GetInst().CurrEnterScene = true;
                        LandBattleSceneManager.GetInstance().MapConfigLoadState = 0;
                        levelHasLoad = false;
                        ResourceLoad.OnOffSceneOtherLoad(true, 1);
                    }
                }
                else
                {
                    // Once everything is ready, progress rises 0.01 per tick, so from the 0.99 cap
                    // it reaches 1 in about one tick.
                    tem += 0.01f;
                }                
            }
            // Resets MapConfigLoadState and levelHasLoad so the next load must wait for them
            // again.
            if (tem >= 1 && configIsOver)
            {
                LoadingWindowManager.GetInst().Close();
                Tick.RemoveUpdate(updateLoading);
                PlayerGameInfo.GetInst().CurrEnterScene = true;
                LandBattleSceneManager.GetInstance().MapConfigLoadState = 0;
                levelHasLoad = false;
                // Other loading resumes 2 seconds after the window closes.
                Tick.AddDelayCallback(2f, SetSceneOtherLoad);


                // Shows the movie that VTick remembered, this time with true flags, and clears the
                // name so it is shown only once.
                if (tempMovieClipPrefabName.IndexOf("xsc09_") >= 0 && !StoryMovieClipManage.GetInstance().isShowMovieClip(tempMovieClipPrefabName, true))
                {
                    StoryMovieClipManage.GetInstance().ShowMovie(tempMovieClipPrefabName, true, true);
                    tempMovieClipPrefabName = string.Empty;
                }
            }
            LoadingWindowManager.GetInst().SetProgress(tem);
        }

        public void SetSceneOtherLoad()
        {
            ResourceLoad.OnOffSceneOtherLoad(true,1);
        }
        private void runNext()
        {
            isPlayMovie = false;
        }

        void OnSceneLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {            
            // parameter is the level name passed by LoadLevelAsync. It becomes SceneName and is
            // the level that gets loaded.
            string mystr = parameter.ToString();
            this.SceneName = mystr;

            //释放一下没有用到的内存
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            Application.LoadLevel(mystr);
            // Set after LoadLevel so that VTick starts watching for the new map's config.
            m_iAsyncOperation = true;
        }

        public void SetCallBackFininshLoadEvent(OnFinishLoadScene _OnFinishLoadScene)
        {
            // Assignment drops any handlers already attached.
            OnFinishLoadSceneEvent = _OnFinishLoadScene;
        }
    }
}
