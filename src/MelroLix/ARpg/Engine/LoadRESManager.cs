/*
 * Keeps one registry of loaded resources and runs bundle and Resources loads through lm, a
 * recurring update and item pools. Public load calls normalize the path and look the item up in
 * ui_resMap, local_resMap or unLoadList. If none is found they create or recycle an item, then
 * hand it to lm, which GetIns wires back to LoadAssetBundle(AssetItem) and
 * ResourcesLoad(LoadItem). Fetched bundles wait in LoadMainAssetQueue and completions in
 * onLoadOverQueue; OnUpdate drains both, reports progress, and recycles items whose delayed unload
 * is due. Unload and dispose calls take items out of the maps, either into the reuse queues at
 * once or into unLoadList. Only an instance made by GetIns has the update and the lm handlers
 * wired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 加载资源管理
    /// </summary>
    public class LoadRESManager
    {
        /// <summary>
        /// Carries one fetched bundle, its item and its path from the bundle callback in
        /// LoadAssetBundle(AssetItem) to OnUpdate. OnUpdate takes it from LoadMainAssetQueue and
        /// calls SimpleLoad.
        /// </summary>
        public class LoadInfo
        {
            AssetBundle ab;
            AssetItem nd;
            string path;

            /// <summary>
            /// SimpleLoad reads all three values, so they must be set before it runs; the only
            /// shown caller sets them right after creating the LoadInfo.
            /// </summary>
            public void SetInfo(AssetBundle ab, AssetItem nd, string path)
            {
                this.ab = ab;
                this.nd = nd;
                this.path = path;
            }

            /// <summary>
            /// 这里加载是小尺寸加载
            /// </summary>
            public void SimpleLoad()
            {
                // An empty path or an item already in DISPOSE state means the result is not
                // wanted. The bundle is unloaded together with any objects loaded from it
                // (Unload(true)), the item is freed, and no completion is sent.
                if (string.IsNullOrEmpty(path) || nd.State == DownEnumType.DISPOSE)
                {
                    if (ab != null) ab.Unload(true);


                    nd.SetItemFree();
                    return;
                }

                // The object name is the last path segment without its extension, plus ".prefab";
                // a path "ArtRes/Other/Joystick/Joystick.ext" gives "Joystick.prefab".
                string name = string.Format("{0}{1}", LoadRESManager.GetIns().GetFileName(path), ".prefab");

                UnityEngine.Object op = ab.Load(name, typeof(UnityEngine.Object));

                // When the bundle has no object of that name, the item gets no object, but the
                // completion below is still sent in both cases.
                if (op != null)
                {
                    nd.ReSet(op, ab);
                }
                else
                {
                    ;
                }

                // The nested class reaches the outer class's private onLoadOverQueue through the
                // singleton, so the completion joins the same queue that OnUpdate drains.
                nd.AssetLoadOver(LoadRESManager.GetIns().onLoadOverQueue);
            }
        }



        /// <summary>
        /// Created lazily by GetIns; every other member is reached through that one instance.
        /// </summary>
        static LoadRESManager instance = null;

        /// <summary>
        /// Scratch value for OnUpdate: Time.time read before each draining loop and compared with
        /// Time.time after each item.
        /// </summary>
        float time;

        /// <summary>
        /// Hold the entry OnUpdate is currently processing; they are cleared again after each call.
        /// </summary>
        OnLoadOverInfo info;
        LoadInfo info1;

        /// <summary>
        /// Keys come from HandlerPath (no extension, no Res prefix), so every lookup or removal
        /// must pass its path through HandlerPath first. Bundle items go to ui_resMap when IsUI is
        /// set; scenes, Resources loads and items revived from unLoadList go to local_resMap.
        /// </summary>
        Dictionary<string, LoadItem> local_resMap = new Dictionary<string, LoadItem>();
        Dictionary<string, LoadItem> ui_resMap = new Dictionary<string, LoadItem>();

        /// <summary>
        /// GetShader loads from this bundle; while it is null, GetShader only returns shaders
        /// already cached.
        /// </summary>
        public AssetBundle AllShader;

        /// <summary>
        /// Separate pools, so GetFreeLoadItem and GetFreeAssetLoadItem each hand back an object of
        /// their own type.
        /// </summary>
        Queue<LoadItem> reUseItemQ = new Queue<LoadItem>();                             //可重用的node
        Queue<AssetItem> reUseAssetItemQ = new Queue<AssetItem>();                      //可重用的node
        /// <summary>
        /// Holds items whose UnLoad returned UNLOAD_LATE. Each carries its map key, so GetLoadItem
        /// can revive it on a new request, and OnUpdate recycles it once ItsTime2Unload returns a
        /// non-empty string.
        /// </summary>
        SimpleList<LoadItem> unLoadList = new SimpleList<LoadItem>();                   //待释放队列

        private SafeQueue<OnLoadOverInfo> onLoadOverQueue = new SafeQueue<OnLoadOverInfo>();               //待执行回调的队列(回调避免在多个地方回调而设置的统一回调队列)
        private SafeQueue<LoadInfo> LoadMainAssetQueue = new SafeQueue<LoadInfo>();   //待加载队列

        /// <summary>
        /// Only the callback overload of LoadAssetBundle adds to this list, when it first creates
        /// an item and a progress callback is given.
        /// </summary>
        List<LoadItem> nodeList = new List<LoadItem>();                                 //进度回调队列


        LoadAssetManager lm = new LoadAssetManager();

        public Font gameFont;

        /// <summary>
        /// Filled by GetShader, including null results for names the bundle lacks.
        /// </summary>
        Dictionary<string, Shader> cacheShaderDic = new Dictionary<string, Shader>();


        string[] handlerArr;
        //记录模型表中prfebot相对路径路径
        int[] perPath = null;
        /// <summary>
        /// Set once every entry of perPath has reported back, or at once when perPath is empty.
        /// While true, PerloadResAlwaysInMemory returns immediately; UnloadPerPaths sets it false
        /// again.
        /// </summary>
        public bool hasPerData = false;
        /// <summary>
        /// Preload progress scaled to the range 0 to 0.15: 3 of 6 entries done gives 3/6*0.15 =
        /// 0.075.
        /// </summary>
        public float perProgress = 0f;

        /// <summary>
        /// Ids 4 to 7 are the same range perYanwu draws from with Random.Range(4, 8), so
        /// deleteYanwu covers whichever id was picked on a first run.
        /// </summary>
        private int[] yanwuArr_first = new int[] {
            4,
	        5,
	        6,
	        7,
        };


        /// <summary>
        /// Empty: on later runs perYanwu reports 1 at once and deleteYanwu does nothing.
        /// </summary>
        private int[] yanwuArr_more = new int[] { };

        /// <summary>
        /// Stays -1 until perYanwu, on a first run, stores the drawn id minus 4, a value from 0 to
        /// 3.
        /// </summary>
        public int selectIndex = -1;

        /// <summary>
        /// The first call builds the instance and wires it: OnUpdate goes to ZLib.Tick, lm.handler
        /// and lm.handler1 point back to this class's loaders, and AssetObject.defaultMat is loaded
        /// once from Resources.
        /// </summary>
        public static LoadRESManager GetIns()
        {
            if (instance == null)
            {
                instance = new LoadRESManager();
                instance.AddUpdate();
                // These are the two private loaders that lm calls back: bundle items go through
                // LoadAssetBundle(AssetItem), and plain items go through ResourcesLoad(LoadItem).
                instance.lm.handler = instance.LoadAssetBundle;
                instance.lm.handler1 = instance.ResourcesLoad;
                AssetObject.defaultMat = Resources.Load<Material>("uiAlpha");
            }

            return instance;
        }


        private void AddUpdate()
        {
            ZLib.Tick.AddUpdate(OnUpdate);
        }


        /// <summary>
        /// Runs four steps in order: progress callbacks, queued completions, queued prefab loads,
        /// and recycling of delayed unloads that are due.
        /// </summary>
        public void OnUpdate()
        {
            // The index only moves when an entry stays, because RemoveAt shifts the later entries
            // down one place.
            int i = 0;
            while (i < nodeList.Count)
            {
                if (nodeList[i] != null && nodeList[i].onLoadProgress != null)
                {
                    // The item's own progress. An entry is dropped once this reaches 1, and at
                    // once if it is null or has no progress callback.
                    float progress = GetCurrAssetProgress(nodeList[i], 1, 0);

                    nodeList[i].OnLoadProgressCallBack(progress);

                    if (progress >= 1)
                    {
                        nodeList[i] = null;
                        nodeList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    nodeList.RemoveAt(i);
                }
            }

            // Each draining loop compares Time.time with the value taken just before it, and
            // breaks once the difference exceeds 0.003 seconds.
            time = Time.time;
            while (onLoadOverQueue.Count > 0)
            {
                info = onLoadOverQueue.Dequeue();
                info.OnLoadOver();
                info = null;
                if (Time.time - time > 0.003f)
                    break;
            }

            time = Time.time;
            // Runs after the completion loop, so anything SimpleLoad adds to onLoadOverQueue here
            // is handled on a later OnUpdate call.
            while (LoadMainAssetQueue.Count > 0)
            {
                info1 = LoadMainAssetQueue.Dequeue();
                info1.SimpleLoad();
                info1 = null;
                if (Time.time - time > 0.003f)
                    break;
            }

            int count = unLoadList.Count;
            if (count <= 0)
                return;

            // Walks backwards so RemoveAt(j) does not shift entries that have not been visited
            // yet.
            for (int j = count - 1; j >= 0; j--)
            {
                LoadItem item = unLoadList[j];
                // A non-empty string means the item's delayed unload has come due; an empty or
                // null one keeps it in the list.
                string m = item.ItsTime2Unload();
                if (!string.IsNullOrEmpty(m))
                {
                    if (item is AssetItem)
                    {
                        ReUseItem((AssetItem)item);
                    }
                    else
                    {
                        ReUseItem(item);
                    }

                    unLoadList.RemoveAt(j);   //先放进回收池，因为下次reset会需要数据

                }
            }
        }


        /// <summary>
        /// Contains scans the whole queue; it keeps an item from being queued twice and then handed
        /// out to two different paths.
        /// </summary>
        void ReUseItem(AssetItem item)
        {
            if (!reUseAssetItemQ.Contains(item))
            {
                reUseAssetItemQ.Enqueue(item);
            }
        }


        /// <summary>
        /// The overload is picked from the static type. Call sites that hold an AssetItem in a
        /// LoadItem variable cast it first so it reaches reUseAssetItemQ, while UnLoadResources
        /// passes a LoadItem variable and so fills reUseItemQ.
        /// </summary>
        void ReUseItem(LoadItem item)
        {
            if (!reUseItemQ.Contains(item))
            {
                reUseItemQ.Enqueue(item);
            }
        }

        /// <summary>
        /// Adds the node's share to a running total: with nodeCount 1 and progress 0, as OnUpdate
        /// calls it, 0.4 from GetCurrProgress gives 0.4; with nodeCount 2 and a start of 0.5, it
        /// gives 0.7.
        /// </summary>
        float GetCurrAssetProgress(LoadItem node, int nodeCount, float progress)
        {
            float cps = node.GetCurrProgress();
            progress = progress + (cps / nodeCount);
            return progress;
        }


        #region  UnLoadAssetBundle  debug isScene refCount
        /// <summary>
        /// path : 文件路径 带后缀
        /// </summary>
        public void UnLoadAssetBundle(string path, AssetNode.OnLoadOver callback, bool deleteImmediately = false, bool isScene = false)
        {
            // Only the empty string returns here; a null path goes on to HandlePath.
            if (path == string.Empty)
            {
                return;
            }
            // Both steps are applied: "UI/Bag.prefab" becomes "UI/Bag" plus ResourceExtension in
            // HandlePath, then "UI/Bag" in HandlerPath, the form used as a map key.
            path = HandlePath(path);
            string handlePath = HandlerPath(path);
            if (local_resMap.ContainsKey(handlePath) || ui_resMap.ContainsKey(handlePath))
            {
                // Dependencies are released only when the main asset was registered in one of the
                // maps. Each dependency is released with the count that getDepRefCount gives for
                // it.
                DisposeAssets(path, deleteImmediately, 1);
                //处理依赖
                Table_AssetInfo tInfo = TableManager.GetAssetInfo(path);

                if (tInfo != null)
                {
                    for (int i = 0; i < tInfo.DependenciesList.Count; i++)
                    {
                        DisposeAssets(tInfo.DependenciesList[i], deleteImmediately, tInfo.getDepRefCount(tInfo.DependenciesList[i]));
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing when the path has no asset table entry, is in neither map, or maps to null.
        /// </summary>
        void DisposeAssets(string path, bool deleteImmediately, int subCount)
        {
            Table_AssetInfo assetInfo = TableManager.GetAssetInfo(path);

            if (assetInfo != null)
            {
                Dictionary<string, LoadItem> resMap = null;
                string handlePath = HandlerPath(path);
                if (local_resMap.ContainsKey(handlePath))
                {
                    resMap = local_resMap;
                }
                else if (ui_resMap.ContainsKey(handlePath))
                {
                    resMap = ui_resMap;
                }

                if (resMap == null)
                    return;

                LoadItem item = resMap[handlePath];

                if (item == null)
                {
                    return;
                }

                // UNLOAD_SUCESS removes and recycles the item at once, UNLOAD_LATE parks it in
                // unLoadList for OnUpdate, and any other state leaves the map as it is.
                UnLoadState state = item.UnLoad(deleteImmediately, 1);

                if (state == UnLoadState.UNLOAD_SUCESS)
                {
                    resMap.Remove(handlePath);

                    ReUseItem((AssetItem)item);
                }
                else if (state == UnLoadState.UNLOAD_LATE)
                {
                    // The item is taken out of the map but kept in unLoadList with its key, so
                    // GetLoadItem can revive it on a new request before OnUpdate recycles it.
                    resMap.Remove(handlePath);
                    item.key = handlePath;//设置字典的key值
                    unLoadList.Add(item);
                }
            }
        }
        #endregion




        #region LoadAssetBundle debug memory addRefNotLoad
        /// <summary>
        /// 加载资源(call back)
        /// </summary>
        public void LoadAssetBundle(string path, object parameter, AssetNode.OnLoadOver onLoadOver, AssetNode.OnLoadProgress onLoadProgress, int priority = int.MaxValue, bool root = true, bool addRefNotLoad = false)
        {

            // Only the empty string returns here; null goes on to HandlePath.
            if (path == string.Empty)
            {
                return;
            }

            string handlePath = HandlePath(path);             //统一path格式

            //首次加载创建字典并添加优先级队列
            Table_AssetInfo assetInfo = TableManager.GetAssetInfo(handlePath);
            // A path with no asset table entry is answered at once with a null object and the path
            // as passed in; onLoadOver must not be null in that case.
            if (assetInfo != null)
            {
                // GetLoadItem may also revive an item from unLoadList, moving it back into
                // local_resMap.
                AssetItem item = GetLoadItem(handlePath) as AssetItem;

                if (item == null)
                {
                    item = GetFreeAssetLoadItem(handlePath);

                    string hp = HandlerPath(handlePath);

                    if (item.IsUI)
                    {
                        ui_resMap[hp] = item;
                    }
                    else
                    {
                        local_resMap[hp] = item;
                    }

                    // Progress tracking is only set up when the item is first created; a later
                    // request with a progress callback for an existing item is not added to
                    // nodeList.
                    if (onLoadProgress != null)
                        nodeList.Add(item);
                }
                else
                {
                    ;
                }
                // The most recent caller's priority overwrites any earlier one.
                item.Priority = priority;


                if (root)
                {
                    item.SetNodeRefCallBack(false, addRefNotLoad);
                }

                // After the node info is set, StartLoadAssetBundle either completes the request at
                // once, starts a fetch, or leaves a running fetch alone.
                item.SetNodeInfo(parameter, onLoadOver, onLoadProgress, false, priority);

                StartLoadAssetBundle(item);
            }
            else
            {
                onLoadOver(path, null, parameter, false);
            }
        }

        void refLoadOver(AssetItem item, int refCount = 1)
        {
        }
        #endregion








        #region LoadAssetBundle debug memory addRefNotLoad
        /// <summary>
        /// 加载资源 预加载资源0
        /// refCount :  引用次数   (加载方调用 进入待加载字典 AddRef     加载结束后（加载失败）清除一次 ClearRef
        ///                        资源释放时 调用方 UnLoadAssetBundle一次）
        /// priority :  优先级
        /// memoryState :  内存状态
        /// </summary>
        public void LoadAssetBundle(string path, int refCount, int priority = int.MaxValue, bool memoryState = false, AssetNode.OnLoadOver loadOver = null, bool isPerData = false, bool addRefNotLoad = false)
        {

            // Only the empty string returns here; null goes on to HandlePath.
            if (path == string.Empty)
            {
                return;
            }

            string handlePath = HandlePath(path);             //统一path格式

            Table_AssetInfo assetInfo = TableManager.GetAssetInfo(handlePath);
            //首次加载创建字典并添加优先级队列
            if (assetInfo != null)
            {
                AssetItem item = GetLoadItem(handlePath) as AssetItem;

                if (item == null)
                {
                    item = GetFreeAssetLoadItem(handlePath);

                    string hp = HandlerPath(handlePath);

                    if (item.IsUI)
                    {
                        ui_resMap[hp] = item;
                    }
                    else
                    {
                        local_resMap[hp] = item;
                    }
                }
                else
                {
                    ;
                }

                item.Priority = priority;
                // Each call adds one reference, so every call needs a matching UnLoadAssetBundle.
                item.AddRef();

                // Uses +=, so repeated calls with the same delegate stack it up; a null loadOver
                // adds nothing.
                item.onLoadOver += loadOver;


                item.SetStayMemoryByDeps(memoryState);        //设置常驻
                item.SetPerDataByDeps(isPerData);

                // With addRefNotLoad set, only the reference and the flags are recorded, and no
                // load starts.
                if (!addRefNotLoad)
                {
                    StartLoadAssetBundle(item);
                }
            }
            else
            {
                // Unlike the callback overload, a path with no asset table entry returns without
                // calling loadOver.
                return;
            }
        }


        #endregion






        /// <summary>
        /// A DONE item is completed right away through onLoadOverQueue. A DOWNING item is left
        /// alone because its fetch is already running. Any other state is passed to lm.addTask.
        /// lm.LoadOver is called in every case.
        /// </summary>
        void StartLoadAssetBundle(AssetItem node)
        {
            if (node.State == DownEnumType.DONE)
            {
                node.AssetLoadOver(onLoadOverQueue);
            }
            else if (node.State != DownEnumType.DOWNING)
            {
                lm.addTask(node);
            }

            lm.LoadOver();
        }



        /// <summary>
        /// Reached through lm.handler. It marks the item as started and asks ResVerMagager for the
        /// bundle at the PathSuff-prefixed path; the lambda runs with the result.
        /// </summary>
        void LoadAssetBundle(AssetItem node)
        {
            node.StartLoad();
            string fp = GetPath(node.Path);
            Action<AssetBundle, string> _FuncHandler = (ab, tag) =>
            {

                if (ab != null)
                {
                    // Scene items keep only the bundle, with a null object. Other bundles are
                    // queued so the prefab object is loaded later from OnUpdate through
                    // LoadInfo.SimpleLoad.
                    if (node.isScene)
                    {

                        node.ReSet(null, ab);
                        node.AssetLoadOver(onLoadOverQueue);                      //防止多个地方调用

                    }
                    else
                    {
                        LoadInfo info = new LoadInfo();
                        info.SetInfo(ab, node, node.Path);
                        LoadMainAssetQueue.Enqueue(info);
                    }
                }
                else
                {
                    // A null bundle still sends the completion, so the caller hears back with no
                    // object.
                    node.AssetLoadOver(onLoadOverQueue);
                }

                // lm.LoadOver follows every fetch result, whatever the branch.
                lm.LoadOver();
            };

            ResVerMagager.instance.loadAssetBundle(fp, _FuncHandler, node.callBackNotInQueue);       //这个系统默认是否在队列中
        }



        /// <summary>
        /// A synchronous variant of LoadInfo.SimpleLoad that also calls lm.LoadOver at the end.
        /// </summary>
        void loadAsync(AssetBundle ab, AssetItem nd, string path)
        {
            if (string.IsNullOrEmpty(path) || nd.State == DownEnumType.DISPOSE)
            {
                if (ab != null) ab.Unload(true);

                nd.SetItemFree();
                return;
            }

            string name = string.Format("{0}{1}", GetFileName(path), ".prefab");

            UnityEngine.Object op = ab.Load(name, typeof(UnityEngine.Object));

            if (op != null)
            {
                nd.ReSet(op, ab);
            }
            else
            {
                ;
            }
            nd.AssetLoadOver(onLoadOverQueue);

            lm.LoadOver();
        }
        /// <summary>
        /// A coroutine variant using AssetBundle.LoadAsync; like any iterator method, its body only
        /// runs when the enumerator is driven, for example by StartCoroutine.
        /// </summary>
        IEnumerator loadAsync1(AssetBundle ab, AssetItem nd, string path)
        {

            if (string.IsNullOrEmpty(path) || nd.State == DownEnumType.DISPOSE)
            {
                if (ab != null) ab.Unload(true);

                nd.SetItemFree();
                // After the dispose branch yields once, execution resumes at lm.LoadOver below.
                yield return 0;
            }
            else
            {
                string name = string.Format("{0}{1}", GetFileName(path), ".prefab");


                AssetBundleRequest op = ab.LoadAsync(name, typeof(UnityEngine.Object));

                yield return op;



                if (ab != null)
                {
                    UnityEngine.Object resultObj = null;
                    if (op != null && op.asset != null)
                    {
                        resultObj = op.asset;
                    }

                    // When the named object is missing, the bundle's mainAsset is used instead.
                    // ReSet is called even when both are null, and the completion is still sent.
                    if (resultObj == null && ab.mainAsset != null)
                    {
                        resultObj = ab.mainAsset;
                    }

                    nd.ReSet(resultObj, ab);

                    nd.AssetLoadOver(onLoadOverQueue);
                }
                else
                {
                    nd.AssetLoadOver(onLoadOverQueue);
                }
            }

            lm.LoadOver();
        }



        /// <summary>
        /// Returns the last segment without its extension: "ArtRes/UI/Bag.ext" gives "Bag". A name
        /// with no '.' makes Substring(0, -1) throw ArgumentOutOfRangeException.
        /// </summary>
        string GetFileName(string path)
        {
            int n = path.LastIndexOf('/');
            System.Text.StringBuilder sb = new System.Text.StringBuilder(path.Substring(n + 1));
            n = sb.ToString().LastIndexOf('.');

            string content = sb.ToString().Substring(0, n);


            return content;
        }

        /// <summary>
        /// Builds the fetch path: PathSuff is put in front and backslashes become forward slashes.
        /// </summary>
        string GetPath(string path)
        {

            path = ConstantConfig.PathSuff + path;
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// 统一资源格式
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string HandlePath(string path)
        {
            // The prefix and slashes are handled first, then the extension, so the result always
            // ends in ResourceExtension.
            path = ReplaceString(path);

            path = HandleExtension(path);

            return path;
        }


        /// <summary>
        /// 统一为/    如果包含PathSuff前缀则清除
        /// </summary>
        /// <param name="str"></param>
        string ReplaceString(string path)
        {
            // The PathSuff prefix is stripped only when the path begins with it exactly.
            if (path.StartsWith(ConstantConfig.PathSuff))
            {
                path = path.Remove(0, ConstantConfig.PathSuff.Length);
            }

            return path.Replace('\\', '/');
        }

        /// <summary>
        /// 处理资源名称后缀
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        string HandleExtension(string path)
        {
            // Path.GetExtension returns the text from the last '.' of the last segment, for
            // example ".prefab" for "UI/Bag.prefab", or an empty string for "UI/Bag".
            string suck = Path.GetExtension(path);

            if (string.IsNullOrEmpty(suck))                         //如果后缀为空添加
            {
                path = string.Format("{0}{1}", path, GameResource.GetInst().ResourceExtension);
            }
            else                                                    //替换为配置中的后缀
            {
                // Replace swaps every occurrence of the extension text, not only the trailing one.
                path = path.Replace(suck, GameResource.GetInst().ResourceExtension);
            }

            return path;
        }





        #region Scene

        /// <summary>
        /// Scenes are stored in local_resMap under "Scene/" plus the name, and are marked isScene
        /// so the bundle callback stores the bundle without loading a prefab.
        /// </summary>
        public void LoadScene(string name, AssetNode.OnLoadOver onLoadOver, AssetNode.OnLoadProgress onLoadProgress, object parameter)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // "Town" becomes "Scene/Town" plus ResourceExtension after HandlePath; HandlerPath
            // then turns it into the key "Scene/Town".
            string path = HandlePath(GetScenePath(name));

            AssetItem item = GetLoadItem(path) as AssetItem;

            if (item == null)
            {
                item = GetFreeAssetLoadItem(path);

                path = HandlerPath(path);
                local_resMap[path] = item;
            }
            else
            {
                ;
            }

            item.isScene = true;
            // The first flag is true only when the scene name equals the literal given here.
            item.SetNodeRefCallBack(name.Equals("tianfenlianqita"), false);
            item.SetNodeInfo(parameter, onLoadOver, onLoadProgress, false, int.MaxValue);

            // Goes straight to lm.addTask, with no DONE or DOWNING check and no lm.LoadOver call,
            // unlike StartLoadAssetBundle.
            lm.addTask(item);
        }


        /// <summary>
        /// Releases the scene with deleteImmediately set to true.
        /// </summary>
        public void UnLoadScene(string name, AssetNode.OnLoadOver onLoadOver)
        {
            UnLoadAssetBundle(GetScenePath(name), onLoadOver, true, true);
        }


        public string GetScenePath(string name)
        {
            return string.Format("{0}{1}", "Scene/", name);
        }

        #endregion

        #region ResourcesLoad

        /// <summary>
        /// fbx 等
        /// </summary>
        /// <param name="path"></param>
        /// <param name="onLoadOver"></param>
        /// <param name="parameter"></param>
        public void ResourcesLoad(string path, AssetNode.OnLoadOver onLoadOver, AssetNode.OnLoadProgress onLOadProgress, object parameter, int priority = int.MaxValue, bool root = true)
        {
            // The path is used as given, without HandlePath. An existing item answers at once with
            // GetData; otherwise a new LoadItem is passed to lm and reaches
            // ResourcesLoad(LoadItem) through lm.handler1.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            LoadItem node = GetLoadItem(path);
            if (node != null)
            {
                node.Priority = priority;

                if (onLoadOver != null) onLoadOver(path, node.GetData(), parameter, false);
            }
            else
            {
                // The new item enters no map until ResourcesLoad(LoadItem) succeeds.
                node = GetFreeLoadItem(path);
                node.Priority = priority;
                node.parameter = parameter;
                node.onLoadOver = onLoadOver;
                node.onLoadProgress = onLOadProgress;


                lm.addTask(node);
            }

            lm.LoadOver();
        }

        /// <summary>
        /// Loads through Resources.Load. On success the item is stored in local_resMap; on failure
        /// the callback gets null and the item is unloaded at once.
        /// </summary>
        void ResourcesLoad(LoadItem item)
        {
            string path = ResourceLoad.GetResourcePath(item.Path);

            string tPath = path;

            // Makes sure the Resources path begins with PathSuff exactly once.
            if (!path.StartsWith(ConstantConfig.PathSuff))
            {
                tPath = string.Format("{0}{1}", ConstantConfig.PathSuff, path);
            }

            UnityEngine.Object op = Resources.Load(tPath, typeof(UnityEngine.Object));



            if (op != null)
            {
                item.ReSet(op);
                string handlePath = HandlerPath(item.Path);
                // Dictionary.Add throws ArgumentException if the key is already present.
                local_resMap.Add(handlePath, item);
                if (item.onLoadOver != null)
                    item.onLoadOver(item.Path, op, item.parameter, false);
            }
            else
            {
                if (item.onLoadOver != null)
                    item.onLoadOver(item.Path, op, item.parameter, false);

                item.UnLoad(true, 1);
            }

            lm.LoadOver();
        }


        /// <summary>
        /// Only looks in local_resMap, where ResourcesLoad stores its items. The status handling
        /// mirrors DisposeAssets.
        /// </summary>
        public void UnLoadResources(string path, bool deleteImmediately)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            path = HandlerPath(path);
            if (local_resMap.ContainsKey(path))
            {
                LoadItem item = local_resMap[path];
                UnLoadState status = item.UnLoad(deleteImmediately, 1);

                if (status == UnLoadState.UNLOAD_SUCESS)
                {
                    local_resMap.Remove(path);
                    ReUseItem(item);
                }
                else if (status == UnLoadState.UNLOAD_LATE)
                {
                    local_resMap.Remove(path);
                    unLoadList.Add(item);
                    item.key = path;
                }
            }


        }
        #endregion


        /// <summary>
        /// The path goes through HandlerPath here, so callers may pass any of the accepted forms.
        /// </summary>
        LoadItem GetLoadItem(string path)
        {
            path = HandlerPath(path);

            if (local_resMap.ContainsKey(path))
            {
                LoadItem ret = local_resMap[path];

                return ret;
            }
            else if (ui_resMap.ContainsKey(path))
            {
                LoadItem ret = ui_resMap[path];

                return ret;
            }
            else
            {
                // Scans unLoadList in order. A match is moved back into local_resMap under its
                // key, even if it came from ui_resMap, and taken off the list so it is not
                // recycled.
                for (int i = 0; i < unLoadList.Count; i++)
                {
                    if (unLoadList[i].key.Equals(path))
                    {
                        LoadItem ret = unLoadList[i];
                        local_resMap.Add(path, ret);

                        unLoadList.RemoveAt(i);
                        return ret;
                    }
                }

            }
            return null;
        }



        /// <summary>
        /// 处理各种格式的名称到全名统一规则
        /// </summary>
        public string HandlerPath(string str)
        {
            // Turns any accepted form into a map key: "Assets/Resources/Res/UI/Bag.prefab",
            // "Resources/Res/UI/Bag" and "Res/UI/Bag" all give "UI/Bag". Null or empty input
            // returns null.
            if (string.IsNullOrEmpty(str))
                return null;

            //首先去掉后缀
            string suck = Path.GetExtension(str);

            if (!string.IsNullOrEmpty(suck))
            {
                // Replace removes every occurrence of the extension text: "a.abc/x.ab" has
                // extension ".ab" and becomes "ac/x".
                str = str.Replace(suck, string.Empty);
            }

            str = str.Replace('\\', '/');
            string[] arr = str.Split('/');

            // The first segment decides how many characters are cut. For "Resources" that is the
            // length of "Resources/Res/" (14 characters), whatever the second segment is.
            if (arr[0].Equals("Res"))
            {
                str = str.Remove(0, "Res/".Length);


            }
            else if (arr[0].Equals("Resources"))
            {
                str = str.Remove(0, "Resources/Res/".Length);
            }
            else if (arr[0].Equals("Assets"))
            {
                str = str.Remove(0, "Assets/Resources/Res/".Length);
            }

            return str;
        }


        #region Free Contorl

        /// <summary>
        /// A recycled item is reset by ResUse before its new path is set; if the pool is empty a
        /// new item is made.
        /// </summary>
        LoadItem GetFreeLoadItem(string path)
        {
            LoadItem free;
            if (reUseItemQ.Count > 0)
            {
                free = reUseItemQ.Dequeue();
                free.ResUse();                                      //计数归0
            }
            else
            {
                free = new LoadItem();
            }
            free.Path = path;
            return free;
        }

        AssetItem GetFreeAssetLoadItem(string path)
        {
            AssetItem free = null;
            if (reUseAssetItemQ.Count > 0)
            {
                free = reUseAssetItemQ.Dequeue();
                free.ResUse();                                      //计数归0
            }
            else
            {
                free = new AssetItem();
            }
            free.Path = path;

            return free;
        }



        #endregion



        /// <summary>
        /// Results are cached by name. A name the bundle lacks is cached as null, so later calls
        /// return null from the cache. While AllShader is null nothing is cached.
        /// </summary>
        public Shader GetShader(string name)
        {
            if (cacheShaderDic.ContainsKey(name))
            {
                return cacheShaderDic[name];
            }
            else if (AllShader != null)
            {
                Shader shader = AllShader.Load(name) as Shader;

                cacheShaderDic.Add(name, shader);
                return shader;
            }

            return null;
        }


        #region is AssetBundle DisposAll() MemoryWarning()

        /// <summary>
        /// True only when the normalized, trimmed path has an entry in the asset table; null or
        /// empty input gives false.
        /// </summary>
        public bool IsAssetBundle(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            if (path.StartsWith(ConstantConfig.PathSuff))
            {
                path = path.Remove(0, ConstantConfig.PathSuff.Length);
            }

            path = HandlePath(path).Trim();

            Table_AssetInfo assetInfo = TableManager.GetAssetInfo(path);

            if (assetInfo != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// onlyUI 只清除UI资源
        /// </summary>
        /// <param name="onlyUI"></param>
        public void DisposAll(bool onlyUI)
        {
            // Copies the values, because removing from ui_resMap while looping over its Values
            // would throw.
            List<LoadItem> values = new List<LoadItem>(ui_resMap.Values);
            for (int i = 0; i < values.Count; i++)
            {
                // Only items whose SetItemFree returns true leave the map; the others stay
                // registered.
                if (values[i].SetItemFree())
                {
                    string path = HandlerPath(values[i].Path);
                    ui_resMap.Remove(path);

                    if (values[i] is AssetItem)
                    {
                        ReUseItem((AssetItem)values[i]);
                    }
                    else
                    {
                        ReUseItem(values[i]);
                    }
                }
            }

            values.Clear();

            if (!onlyUI)
            {
                DisposAll();
            }

            // Runs after either branch, so the engine can release assets that are no longer
            // referenced.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

        }

        /// <summary>
        /// First releases the entries in lm.dict, then the local_resMap entries; ui_resMap is left
        /// as it is.
        /// </summary>
        public void DisposAll()
        {
            for (int i = 0; i < lm.dict.Count; i++)
            {
                if (lm.dict[i] is AssetItem)
                {
                    AssetItem item = lm.dict[i] as AssetItem;
                    // Only AssetItems in WAITDOWN state are recycled. Other AssetItems lose their
                    // lm.dict entry at the Clear below but stay in the maps.
                    if (item.State == DownEnumType.WAITDOWN)
                    {
                        string path1 = HandlerPath(item.Path);
                        if (local_resMap.ContainsKey(path1))
                        {
                            local_resMap.Remove(path1);
                            ReUseItem(item);
                        }
                        else if (ui_resMap.ContainsKey(path1))
                        {
                            ui_resMap.Remove(path1);
                            ReUseItem(item);
                        }
                        else
                        {
                            ReUseItem(item);
                        }
                    }

                }
                else
                {
                    LoadItem item = lm.dict[i];

                    string path1 = HandlerPath(item.Path);
                    if (local_resMap.ContainsKey(path1))
                    {
                        local_resMap.Remove(path1);
                        ReUseItem(item);
                    }
                    else if (ui_resMap.ContainsKey(path1))
                    {
                        ui_resMap.Remove(path1);
                        ReUseItem(item);
                    }
                    else
                    {
                        ReUseItem(item);
                    }
                }

            }
            lm.dict.Clear();

            List<LoadItem> values = new List<LoadItem>(local_resMap.Values);
            List<string> loList = new List<string>();
            for (int i = 0; i < values.Count; i++)
            {
                LoadItem item = values[i];

                string path = HandlerPath(item.Path);

                // Paths with a prefab pool keep their item, and only the pool is removed after the
                // loop.
                if (ObjectPoolManager.GetInst().IsHavePrefab(path))
                {
                    loList.Add(path);
                }
                else if (item.SetItemFree())
                {
                    local_resMap.Remove(path);
                    if (item is AssetItem)
                    {
                        ReUseItem((AssetItem)item);
                    }
                    else
                    {
                        ReUseItem(item);
                    }
                }
            }

            values.Clear();

            for (int i = 0; i < loList.Count; i++)
            {
                ObjectPoolManager.GetInst().RemovePrefabPool(loList[i]);
            }

            loList.Clear();
        }

        /// <summary>
        /// 清空所有空间并释放 ！！！
        /// </summary>
        public void MemoryWarning()
        {

            // Clears the prefab pools, frees the pending unloads, and empties both reuse pools
            // before asking the engine to drop unused assets.
            ObjectPoolManager.GetInst().RemovePrefabPoolAll(false);
            string str = string.Empty;

            for (int i = unLoadList.Count - 1; i >= 0; i--)
            {
                if (unLoadList[i].SetItemFree())
                {
                    unLoadList.RemoveAt(i);
                }
            }

            // Clear also drops any entries whose SetItemFree returned false, without recycling
            // them.
            unLoadList.Clear();
            // The dequeued items are discarded, so later requests build new items.
            while (reUseAssetItemQ.Count > 0)
            {
                LoadItem m = reUseAssetItemQ.Dequeue();
                m = null;
            }
            while (reUseItemQ.Count > 0)
            {
                LoadItem m = reUseItemQ.Dequeue();
                m = null;
            }


            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        #endregion


        #region 预加载数据


        /// <summary>
        /// 初始化预加载的资源
        /// </summary>
        public void InitRolePerPaths( int occ)
        {
            // perPath is set empty whatever occ is, so the next PerloadResAlwaysInMemory marks
            // hasPerData at once.
            perPath = new int[0];
        }

        /// <summary>
        /// 预加载资源，并常驻内存
        /// </summary>
        public void PerloadResAlwaysInMemory()
        {

            if (hasPerData)
            {
                return;
            }


            int loadOverCount = 0;
            // perPath starts null, so InitRolePerPaths must run before this or reading Length
            // throws NullReferenceException.
            float totalCount = (float)perPath.Length;
            if (totalCount <= 0)
            {
                hasPerData = true;
                return;
            }

            AssetNode.OnLoadOver loadOverBack = ((string p, UnityEngine.Object obj, object parameter, bool script) =>
            {
                // Each entry reports once, whether loaded or skipped, so loadOverCount reaches
                // totalCount only when all have answered.
                loadOverCount++;
                perProgress = (float)loadOverCount / totalCount * 0.15f;
                if (loadOverCount >= totalCount)
                {
                    hasPerData = true;
                }
            });
            for (int i = 0; i < totalCount; i++)
            {

                Table_ModelInfo resInfo = TableManager.GetModelInfo(perPath[i]);
                // Local files count as done without any load.
                if (ResourceLoad.CheckPathIsLocal(resInfo.strFileName))
                {
                    loadOverBack(null, null, perPath[i], false);
                    continue;
                }

                string path = HandlePath(resInfo.strFileName);             //统一path格式

                Table_AssetInfo assetInfo = TableManager.GetAssetInfo(path);

                if (assetInfo != null)
                {
                    AssetItem item = GetLoadItem(path) as AssetItem;

                    if (item == null)
                    {
                        item = GetFreeAssetLoadItem(path);
                        string hp = HandlerPath(path);

                        if (item.IsUI)
                        {
                            ui_resMap[hp] = item;
                        }
                        else
                        {
                            local_resMap[hp] = item;
                        }
                    }


                    item.SetNodeRefCallBack(false, false);

                    item.SetStayMemoryByDeps(true);        //设置常驻
                    item.setPerData(true);
                    // The model id is passed as the callback parameter; the item is marked to stay
                    // in memory and as preload data.
                    item.SetNodeInfo(perPath[i], loadOverBack, null, false, int.MaxValue);
                    StartLoadAssetBundle(item);
                }
                else
                {
                    loadOverBack(null, null, perPath[i], false);
                }


            }
        }


        /// <summary>
        /// Releases items flagged isPerData in local_resMap, then clears hasPerData and perProgress
        /// so preloading can run again.
        /// </summary>
        public void UnloadPerPaths()
        {
            List<LoadItem> resValues = new List<LoadItem>(local_resMap.Values);
            List<string> loRes = new List<string>();
            LoadItem item;


            for (int i = 0; i < resValues.Count; i++)
            {
                if (resValues[i].isPerData)
                {
                    // Items with callBackNotInQueue set are skipped and keep their flag.
                    if (resValues[i].callBackNotInQueue)
                        continue;
                    item = resValues[i];
                    resValues[i].setPerData(false);
                    string path = HandlerPath(item.Path);
                    // A path with a prefab pool keeps its item, and the pool is removed after the
                    // loop.
                    if (ObjectPoolManager.GetInst().IsHavePrefab(path))
                    {
                        loRes.Add(path);
                    }
                    else
                    {
                        item.SetItemFree();
                        path = HandlerPath(resValues[i].Path);
                        local_resMap.Remove(path);
                        if (item is AssetItem)
                        {
                            ReUseItem((AssetItem)item);
                        }
                        else
                        {
                            ReUseItem(item);
                        }
                    }


                }
            }
            hasPerData = false;
            perProgress = 0f;
            item = null;
            resValues.Clear();

            for (int i = 0; i < loRes.Count; i++)
            {
                ObjectPoolManager.GetInst().RemovePrefabPool(loRes[i]);
            }
            loRes.Clear();

        }



        public void perYanwu(Action<float> callback)
        {

            int[] yanwu;
            if (ConstantConfig.GAME_FIRST_RUN == 1)
            {
                // Random.Range with ints excludes the maximum, so random is 4, 5, 6 or 7, and
                // selectIndex is 0 to 3.
                int random = UnityEngine.Random.Range(4, 8);
                selectIndex = random - 4;
                yanwu = new int[] { random };
            }
            else
            {
                yanwu = yanwuArr_more;
            }

            int loadOverCount = 0;
            float totalCount = (float)yanwu.Length;
            // Only reached with the empty later-run list; the loop below then does nothing.
            if (totalCount <= 0)
            {

                callback(1);
            }


            AssetNode.OnLoadOver loadOverBack = ((string p, UnityEngine.Object obj, object parameter, bool script) =>
            {
                loadOverCount++;
                // With the single first-run entry, the one callback reports 1/1 = 1.
                float progress = (float)loadOverCount / totalCount;
                callback(progress);
            });



            for (int i = 0; i < yanwu.Length; i++)
            {
                Table_ModelInfo resInfo = TableManager.GetModelInfo(yanwu[i]);

                // A missing model entry or a local file counts as finished, so the callback still
                // reaches 1.
                if (resInfo == null)
                {
                    loadOverBack(null, null, yanwu[i], false);
                    continue;
                }

                if (ResourceLoad.CheckPathIsLocal(resInfo.strFileName))
                {
                    loadOverBack(null, null, yanwu[i], false);
                    continue;
                }

                // addRefNotLoad is true here, but in this overload it only goes to
                // SetNodeRefCallBack; the load still starts.
                LoadAssetBundle(resInfo.strFileName, null, loadOverBack, null, int.MaxValue, true, true);

            }



            //加载城镇 背景，摇杆 技能栏


            string[] rpUIArr =  {
 "ArtRes/Other/Joystick/Joystick", "ArtRes/UIRes/Public/Prefab/UI/2DbgcommonWindow", "ArtRes/UIRes/Public/Prefab/UI/N_MainWindow1"
};
            // Does nothing; these three loads are not counted in the progress given to callback.
            AssetNode.OnLoadOver rpUILoadOver = ((string p, UnityEngine.Object obj, object parameter, bool script) =>
            {

            });
            // Loaded on every run, first or not; local files are skipped.
            for (int i = 0; i < rpUIArr.Length; i++)
            {
                if (ResourceLoad.CheckPathIsLocal(rpUIArr[i]))
                {
                    rpUILoadOver(rpUIArr[i], null, rpUIArr[i], false);
                    continue;
                }

                LoadAssetBundle(rpUIArr[i], null, rpUILoadOver, null, int.MaxValue, true, false);

            }



        }

        /// <summary>
        /// On a first run it covers every id from 4 to 7, so the one perYanwu picked is always
        /// included.
        /// </summary>
        public void deleteYanwu()
        {
            int[] yanwu;
            if (ConstantConfig.GAME_FIRST_RUN == 1)
            {

                yanwu = yanwuArr_first;
            }
            else
            {
                yanwu = yanwuArr_more;
            }
            for (int i = 0; i < yanwu.Length; i++)
            {

                Table_ModelInfo resInfo = TableManager.GetModelInfo(yanwu[i]);

                if (resInfo == null)
                    continue;

                string file = HandlerPath(resInfo.strFileName);
                // When RemovePrefabPool returns false, the asset is disposed directly, with the
                // path normalized by HandlePath and deleteImmediately set to true.
                if (!ObjectPoolManager.GetInst().RemovePrefabPool(file))
                {
                    DisposeAssets(HandlePath(resInfo.strFileName), true, 0);
                }

            }
        }







        #endregion
    }
}
