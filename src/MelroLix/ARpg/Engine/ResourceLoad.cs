/*
 * Static front end for asset loading that decides per path whether to load from the built-in
 * Resources set (checked with TableManager.LocalExistsPath) or from asset bundles through
 * LoadRESManager. Paths listed in the pool table are loaded once and turned into an
 * ObjectPoolManager prefab pool, and each waiting caller gets its own spawned instance; concurrent
 * requests for one path are merged in m_dPool. Requests at level 0 or below are tracked in
 * m_mustAssetDic until their callback fires. Higher levels go into a queue that UpdateLoad drains
 * a few items per frame through ZLib.Tick. Scene-flagged loads are recorded so UnLoadSceneAsset
 * can release them together.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZLib;
using MelroLix.ARpg.Config;

namespace MelroLix.ARpg.Engine
{
    public class ResourceLoad
    {
        public enum LoadResEnum
        {
            /// <summary>
            /// STORY keeps a request out of pool mode even when the pool table lists its path.
            /// </summary>
            ASSETBUNDLE =0,
            POOL,
            STORY // 剧情里面加载的资源，不清空，加载过多爆内存
        }

        //优先级
        public const int PRIORITY_UI = 0;
        /// <summary>
        /// Measured against the level threshold of 0 in Load(path, onLoadOver, level): PRIORITY_UI
        /// (0) and PRIORITY_UI_DIKUANG (-1) take the must-load path, while PRIORITY_MAP_MUST (1)
        /// and PRIORITY_ROLE (2) are queued.
        /// </summary>
        public const int PRIORITY_ROLE = 2;
        public const int PRIORITY_MAP_MUST = 1;
        public const int PRIORITY_UI_DIKUANG = -1;

        
        /// <summary>
        /// The instance holds no state of its own; its methods work on the static collections.
        /// </summary>
        static ResourceLoad instance = null;

        /** 必须加载的资源列表 */
        static Dictionary<string, MustAssetLoad> m_mustAssetDic = new Dictionary<string, MustAssetLoad>();

        /** 基础资源包储存信息 */
        static Dictionary<string, MustAssetLoad> m_dPool = new Dictionary<string, MustAssetLoad>();
        /// <summary>
        /// Filled by Load whenever isSceneAsset is true, which covers every must-load and queued
        /// request; emptied by UnLoadSceneAsset.
        /// </summary>
        static List<SceneAsset> m_sceneAssetList = new List<SceneAsset>();//场景资源包

        public const int maxDownCount = 1; // 最大下载数量

        static int MaxCollectCount = 1;
        static int CurrCollectCount = 0;
        /// <summary>
        /// 需要加载的队列
        /// </summary>
        public static Queue<LoadItemInfo> queueue = new Queue<LoadItemInfo>();

        /// <summary>
        /// 是否在加载中
        /// </summary>
        public static bool updateStart = false;
        /// <summary>
        /// Upper bound on queued loads started per UpdateLoad call; 0 pauses the queue without
        /// unregistering the tick.
        /// </summary>
        public static int NumRunAtSameTime = 1;


        public static ResourceLoad GetIns()
        {
            if (instance == null)
            {
                instance = new ResourceLoad();
            }
            return instance;
        }

        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="name"></param>
        /// <param name="onLoadOver"></param>
        /// <param name="onLoadProgress"></param>
        public static void LoadScene(string name, AssetNode.OnLoadOver onLoadOver, AssetNode.OnLoadProgress onLoadProgress, object parameter = null)
        {
            // Scenes live under "Scene/" plus name. A scene in the local Resources set is reported
            // finished at once, with a null object and full progress, and nothing is loaded here.
            string path = GetIns().GetScenePath(name);

            if (CheckPathIsLocal(path))
            {
                if (onLoadOver != null)
                {
                    onLoadOver(name, null, parameter, false);
                }

                if (onLoadProgress != null)
                {
                    onLoadProgress(1.0f);
                }
                return;
            }

            LoadRESManager.GetIns().LoadScene(name, onLoadOver, onLoadProgress, parameter);
        }

        /// <summary>
        /// 加载资源模型
        /// </summary>
        /// <param name="path"></param>
        /// <param name="onLoadOver"></param>
        /// <param name="onLoadProgress"></param>
        public static void Load(string path, AssetNode.OnLoadOver onLoadOver, AssetNode.OnLoadProgress onLoadProgress = null, object parameter = null, LoadResEnum loadResEnum = LoadResEnum.ASSETBUNDLE, bool isSceneAsset = false, int priority = int.MaxValue, bool isOut = true)
        {
            // Empty paths return without calling onLoadOver.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            // Paths under Assets/InsideRes/Resources/Res/ are cut down to the part below Res/
            // before any lookup.
            if (path.Contains("Assets/InsideRes/Resources/Res/"))
            {
                path = path.Replace("Assets/InsideRes/Resources/Res/", string.Empty);
            }

            // Local assets go to Resources loading with the extension still on the path; the pool
            // and scene bookkeeping below applies only to bundle loads.
            if (CheckPathIsLocal(path))
            {
                LoadRESManager.GetIns().ResourcesLoad(path, onLoadOver, onLoadProgress, parameter, priority, isOut);
                return;
            }

            // Recorded before normalization, so UnLoadSceneAsset later works with the path as
            // given.
            if (isSceneAsset)
            {
                SceneAsset sceneInfo = new SceneAsset(path, onLoadOver);
                m_sceneAssetList.Add(sceneInfo);
            }

            //加载文件才要
            path = path.Replace(" ", string.Empty).Replace('\\', '/');
            // Bundle keys drop spaces, use forward slashes and lose everything from the last dot,
            // so "UI\My Bag.prefab" becomes "UI/MyBag".
            if (path.LastIndexOf(".") != -1)
            {
                path = path.Remove(path.LastIndexOf("."));
            }

            MelroLix.ARpg.GameInfo.Table.Table_PoolManager tableInfo = MelroLix.ARpg.GameInfo.Table.TableManager.GetPoolManager(path);

            // A pool-table entry switches the request to pool mode unless it is STORY; a caller
            // can also pass POOL directly without any table entry.
            if (tableInfo != null && loadResEnum != LoadResEnum.STORY)
            {
                loadResEnum = LoadResEnum.POOL;
            }

            if (loadResEnum == LoadResEnum.POOL)
            {
                // An already pooled prefab is answered synchronously with a fresh spawn and
                // isPoolRes true; with a null onLoadOver nothing happens.
                if (ObjectPoolManager.GetInst().IsHavePrefab(path))
                {
                    if (onLoadOver != null)
                    {
                        Transform prefObj = ObjectPoolManager.GetInst().GetSpawn(path);
                        onLoadOver(path, prefObj, parameter, true);
                        return;
                    }
                }
                else
                {
                    // A load for this key is already in flight, so the callback and its parameter
                    // join the waiter list instead of starting a second download.
                    if (m_dPool.ContainsKey(path))
                    {
                        m_dPool[path].AddAssetInfo(onLoadOver, parameter);
                    }
                    else
                    {
                        // Without a table entry the pool type falls back to the value 2.
                        MustAssetLoad asset = new MustAssetLoad(path, new AssetNode.OnLoadOver(OnPoolResLoadOver), onLoadOver, parameter, tableInfo != null ? tableInfo.type : 2);
                        m_dPool.Add(path, asset);
                        LoadRESManager.GetIns().LoadAssetBundle(path, parameter, asset.onMustAssetLoadOver, onLoadProgress, priority, isOut, false);
                    }
                }
            }
            else
            {
                // Non-pool requests go straight to the bundle loader with the caller's own
                // callback.
                LoadRESManager.GetIns().LoadAssetBundle(path, parameter, onLoadOver, onLoadProgress, priority, isOut, false);
            }
        }

        /// <summary>
        /// Returns true when the normalized path exists in the local Resources set, and also for
        /// null or empty input. It strips the extension, switches to forward slashes and removes a
        /// leading "Res/", "Resources/Res/" or "Assets/Resources/Res/", so "Res/UI/Bag.prefab" is
        /// checked as "UI/Bag".
        /// </summary>
        public static bool CheckPathIsLocal(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return true;
            }

            string ext = Path.GetExtension(str);
            if (!string.IsNullOrEmpty(ext))
            {
                // Replace removes every occurrence of the extension text, not only the trailing
                // one.
                str = str.Replace(ext, string.Empty);
            }

            str = str.Replace('\\', '/');
            string[] vs = str.Split(new char[] { '/' });
            if (vs[0].Equals("Res"))
            {
                str = str.Remove(0, "Res/".Length);
            }
            else if (vs[0].Equals("Resources"))
            {
                str = str.Replace("Resources/Res/", string.Empty);
            }
            else if (vs[0].Equals("Assets"))
            {
                str = str.Replace("Assets/Resources/Res/", string.Empty);
            }

            return MelroLix.ARpg.GameInfo.Table.TableManager.LocalExistsPath(str);
        }

        /// <summary>
        /// 按优先级加载资源
        /// </summary>
        /// <param name="path"></param>
        /// <param name="onLoadOver"></param>
        /// <param name="level">优先级</param>
        /// <param name="parameter"></param>
        public static void Load(string path, AssetNode.OnLoadOver onLoadOver, int level, object parameter = null)
        {
            // At level 0 or below the request is tracked as must-load, and IsMustAssetLoadOver
            // stays false until every such key has called back.
            if (level <= 0)
            {
                MustAssetLoad info;
                // Normalized like Load's bundle path; it must match the key OnMustAssetLoadOver
                // derives from the reported path, or the entry stays until ClearMustAssetDic.
                string key = path.Replace("Assets/InsideRes/Resources/Res/", string.Empty);
                if (!CheckPathIsLocal(key))
                {
                    key = key.Replace(" ", string.Empty).Replace('\\', '/');
                }
                if (key.LastIndexOf(".") != -1)
                {
                    key = key.Remove(key.LastIndexOf("."));
                }
                // A repeat request for the same key adds its callback to the existing entry but
                // still issues another Load call below.
                if (!m_mustAssetDic.ContainsKey(key))
                {
                    info = new MustAssetLoad(path, new AssetNode.OnLoadOver(OnMustAssetLoadOver), onLoadOver, parameter);
                    m_mustAssetDic.Add(key, info);
                }
                else
                {
                    info = m_mustAssetDic[key];
                    info.AddAssetInfo(onLoadOver, parameter);
                }
                // Must-load requests go through the normal Load path with priority 1, flagged as
                // scene assets.
                Load(path, info.onMustAssetLoadOver, null, loadResEnum: LoadResEnum.ASSETBUNDLE, isSceneAsset: true, priority: 1);
            }
            else
            {
                // The tick is registered only once; UpdateLoad clears updateStart again when the
                // queue runs dry.
                if (!updateStart)
                {
                    ZLib.Tick.AddUpdate(UpdateLoad);//每帧update
                    updateStart = true;
                }

                queueue.Enqueue(new LoadItemInfo().SetInfo(path, onLoadOver, parameter));
            }

        }

        /// <summary>
        /// true sets how many queued loads start per frame, while false sets the count to 0 and
        /// holds the queue until it is switched back on.
        /// </summary>
        public static void OnOffSceneOtherLoad(bool state, int loadCountAtSameTime = 1)
        {
            if (state)
            {
                NumRunAtSameTime = loadCountAtSameTime;
            }
            else
            {
                NumRunAtSameTime = 0;
            }
        }

        /// <summary>
        /// Starts up to NumRunAtSameTime queued loads per call, in FIFO order. With
        /// NumRunAtSameTime 2 and five items, three calls start 2, 2 and then 1, after which the
        /// tick unregisters itself.
        /// </summary>
        public static void UpdateLoad()
        {
            int num = 0;
            while (queueue.Count > 0)
            {
                num++;
                if (num > NumRunAtSameTime)
                {
                    break;
                }
                LoadItemInfo itemInfo = queueue.Dequeue();
                itemInfo.DoLoad();
            }

            if (queueue.Count <= 0)
            {
                updateStart = false;
                ZLib.Tick.RemoveUpdate(UpdateLoad);//每帧update
            }
        }


        /// <summary>
        /// Deferred request holder; SetInfo returns this so creating and filling fit in one
        /// expression.
        /// </summary>
        public class LoadItemInfo
        {
            private string path;
            private AssetNode.OnLoadOver onLoadOver;
            private object parameter = null;

            public LoadItemInfo SetInfo(string p, AssetNode.OnLoadOver over, object parm)
            {
                this.path = p;
                this.onLoadOver = over;
                this.parameter = parm;
                return this;
            }
            public void DoLoad()
            {
                // Queued requests load as scene-flagged bundles at the default priority of
                // int.MaxValue.
                Load(path, onLoadOver, null, parameter, loadResEnum: LoadResEnum.ASSETBUNDLE, isSceneAsset: true);
            }
        }

        /// <summary>
        /// 取消资源加载
        /// </summary>
        /// <param name="path"></param>
        public static void CancelLoad(string path)
        {
        }
        /// <summary>
        /// 已有资源加载完成
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj"></param>
        /// <param name="parameter"></param>
        private static void OnMustAssetLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            // The key is the reported path cut at its last dot. The matching entry is dispatched
            // to all its waiters, cleaned and removed, so a second completion for the same key is
            // ignored.
            string key;
            if (path.LastIndexOf(".") != -1)
            {
                key = path.Remove(path.LastIndexOf("."));
            }
            else
            {
                key = path;
            }

            if (m_mustAssetDic.ContainsKey(key))
            {
                MustAssetLoad info = m_mustAssetDic[key];
                info.OnLoadOver(path, obj, parameter, isPoolRes);
                info.Clean();
                info = null;
                m_mustAssetDic.Remove(key);
            }
        }

        /// <summary>
        /// 缓存池资源下载
        /// </summary>
        private static void OnPoolResLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            string key;//隐藏后缀
            if (path.LastIndexOf(".") != -1)
            {
                key = path.Remove(path.LastIndexOf("."));
            }
            else
            {
                key = path;
            }

            // For a GameObject result the pool is created once, then each waiting callback gets
            // its own spawn together with the parameter stored at the same index in objList. Any
            // other object type is passed to the waiters unchanged.
            if (m_dPool.ContainsKey(key))
            {
                MustAssetLoad info = m_dPool[key];
                GameObject preObj = obj as GameObject;
                if (preObj != null)
                {
                    Transform tran = preObj.transform;
                    ObjectPoolManager.GetInst().CreatePrefabPool(tran, key, info.type);
                    int count = info.loadOverList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (info.loadOverList[i] != null)
                        {
                            tran = ObjectPoolManager.GetInst().GetSpawn(key);
                            info.loadOverList[i](path, tran, info.objList[i], true);
                        }
                    }
                }
                else
                {
                    info.OnLoadOver(path, obj, parameter, isPoolRes);
                }

                info.Clean();
                info = null;
                m_dPool.Remove(key);
            }
            else
            {
                // A completion with no waiting entry, such as one dropped through
                // RemoveDownLoadPool, is unloaded immediately.
                UnLoadAssetBundle(path, null, true);
            }
        }

        /**
         * 判断资源信息是否加载完成
         * */
        public bool AssetInfoLoadOver()
        {

            // Reads the WWWObjectManager singleton, which is set only once that component's Awake
            // has run.
            return WWWObjectManager.GetInst().AssetInfoLoadOver;
        }

        /// <summary>
        /// 获取场景资源路径
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string GetScenePath(string name)
        {
            return string.Format("{0}{1}", "Scene/", name);
        }

        public Dictionary<string, MustAssetLoad> MustAssetDic
        {
            get { return m_mustAssetDic; }
        }

        /// <summary>
        /// Pending must-load entries are dropped without calling their callbacks, then all recorded
        /// scene assets are unloaded.
        /// </summary>
        public void ClearMustAssetDic()
        {
            m_mustAssetDic.Clear();
            UnLoadSceneAsset();
        }

        /// <summary>
        /// 必须加载的资源是否全部加载完成
        /// </summary>
        /// <returns></returns>
        public bool IsMustAssetLoadOver()
        {
            // Also true when nothing was ever requested.
            return m_mustAssetDic.Count == 0;
        }

        /// <summary>
        /// 检测缓存池是否正在下载
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsDownLoadPool(string name)
        {
            return m_dPool.ContainsKey(name);
        }

        /// <summary>
        /// Removing a key makes its later completion unload the bundle in OnPoolResLoadOver instead
        /// of spawning.
        /// </summary>
        public void RemoveDownLoadPool(string name)
        {
            if (m_dPool.ContainsKey(name))
            {
                m_dPool.Remove(name);
            }
        }

        /// <summary>
        /// 卸载场景资源
        /// </summary>
        /// 
        public static void UnLoadSceneAsset()
        {
            // Null entries are skipped, and the list is emptied afterwards either way.
            for (int i = 0; i < m_sceneAssetList.Count; i++)
            {
                if (m_sceneAssetList[i] != null)
                {
                    m_sceneAssetList[i].UnLoadAsset();
                }
            }
            m_sceneAssetList.Clear();
        }

        /// <summary>
        /// 卸载场景资源
        /// </summary>
        /// <param name="name"></param>
        /// <param name="onLoadOver"></param>
        public static void UnLoadScene(string name, AssetNode.OnLoadOver onLoadOver)
        {

            string path = GetIns().GetScenePath(name);

            // Local scenes never went through LoadRESManager in LoadScene, so there is nothing to
            // unload.
            if (CheckPathIsLocal(path))
            {
                return;
            }
            LoadRESManager.GetIns().UnLoadScene(name, onLoadOver);
        }

        /// <summary>
        /// 卸载资源文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="onLoadOver"></param>
        public static void UnLoadAssetBundle(string path, AssetNode.OnLoadOver onLoadOver = null,bool deleteImmediately = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // Local paths are released as Resources. Other paths are first dropped from the pool's
            // download tracking, then unloaded as a bundle or as Resources, depending on what
            // LoadRESManager reports.
            if (CheckPathIsLocal(path))
            {
                LoadRESManager.GetIns().UnLoadResources(path, deleteImmediately);
                return;
            }

            ObjectPoolManager.GetInst().RemoveDownLoadPool(path);
            if (LoadRESManager.GetIns().IsAssetBundle(path))
            {
                LoadRESManager.GetIns().UnLoadAssetBundle(path, onLoadOver, deleteImmediately);
            }
            else
            {
                LoadRESManager.GetIns().UnLoadResources(path, deleteImmediately);
            }
        }

        /// <summary>
        /// 设置回收
        /// </summary>
        public static void SetCollect()
        {
            // Releases unreferenced Unity assets and then requests a full managed collection.
            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();

        }

        /// <summary>
        /// Does nothing unless disposeUI is true; in that case everything held by LoadRESManager is
        /// disposed and the collect counter is reset.
        /// </summary>
        public static void UnloadUnusedAssets(bool disposeUI = false)
        {
            if (disposeUI)
            {
                LoadRESManager.GetIns().DisposAll(false);
                CurrCollectCount = 0;
            }
        }

        /// <summary>
        /// 获取要资源路径
        /// </summary>
        /// <returns></returns>
        public static string GetResourcePath(string strPath)
        {
            // Cuts at the first dot, unlike Load, which cuts at the last: "UI/a.b.prefab" becomes
            // "UI/a".
            string path = strPath.Replace('\\', '/');
            int index = path.IndexOf('.');
            if (index == -1)
            {
                return path;
            }
            return path.Substring(0, index);
        }

        /// <summary>
        /// 加载Table文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="onLoadOver"></param>
        public void LoadTable(string strPath, TableNode.OnLoadOver onLoadOver, object obj = null)
        {
            // Tables missing from the local set are fetched through WWWObjectManager; local ones
            // are read synchronously, and onLoadOver runs before this method returns.
            string strExtension = Path.GetExtension(strPath);
            string path = strPath;
            if (!string.IsNullOrEmpty(strExtension))
            {
                path = strPath.Replace(strExtension, string.Empty);
            }

            if (!MelroLix.ARpg.GameInfo.Table.TableManager.LocalExistsPath(path))
            {
                WWWObjectManager.GetInst().LoadTable(strPath, onLoadOver, obj);
                return;
            }

            // The download folder prefix is swapped for "ResourcesXML/", with "Script/" in front
            // when PathSuff is non-empty. The last four characters are then cut, which removes a
            // three-letter extension together with its dot.
            string strScriptXML = ConstantConfig.PathSuff == string.Empty ? string.Empty : "Script/";
            strPath = strPath.Replace(ConstantConfig.DOWNLOAD_XML_PATH, strScriptXML + "ResourcesXML/");
            string path2 = strPath.Substring(0, strPath.Length - 4);
            string text = ResourceLoadTable(path2);
            onLoadOver(text, obj);
        }

        /// <summary>
        /// 从Resources加载表格
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public string ResourceLoadTable(string strPath)
        {
            // Returns null when no TextAsset exists at strPath.
            TextAsset txt = Resources.Load(strPath, typeof(TextAsset)) as TextAsset;
            if (txt != null)
            {
                string strTxt = txt.text;
                return strTxt;
            }
            return null;
        }
    }
}
