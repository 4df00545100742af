/*
 * Tracks one asset bundle load: its state, the callers waiting for it and the loads of its
 * dependencies. Callers register through SetNodeInfo, and SetNodeRefCallBack adds a reference and
 * starts the dependency loads. StartLoad marks the item DOWNING, ReSet stores the loaded object
 * and marks it DONE, and AssetLoadOver then hands that object to every waiting callback. DisPose
 * and ResUse empty the waiting list and clear the scene flag, so a pooled item starts clean.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Engine
{
    public class AssetItem : LoadItem
    {
        //如果为true加载的是场景
        public bool isScene = false;
        //预制为true
        private bool isPrefab = false;
        //一共依赖 用于显示进度条
        private float depsCount = 0f;
        //下载了几个资源
        private float loadCount = 0f;
        //当前的加载状态
        private DownEnumType IsDownLoading = DownEnumType.WAITDOWN;
        //收集下载完了之后要调用的内容
        private List<OnLoadOverInfo> infoList = new List<OnLoadOverInfo>();
        public List<OnLoadOverInfo> InfoList
        {
            get
            {
                return infoList;
            }
        }
        /// <summary>
        /// LoadItem.UnLoad, SetItemFree and ItsTime2Unload read this state, and while it is DOWNING
        /// they delay or refuse disposal instead of destroying data that is still loading.
        /// </summary>
        public DownEnumType State { get { return IsDownLoading; } }
        public void ReSet(Object value, AssetBundle a)
        {
            // isScene is passed down so the base ReSet does not call Unload(false) on a scene's
            // bundle.
            base.ReSet(value, a, isScene);
            IsDownLoading = DownEnumType.DONE;
        }
        public void AssetLoadOver(SafeQueue<OnLoadOverInfo> queue)
        {
            // The loaded object is copied into each waiting entry before it is called, so every
            // listener gets the same object.
            if (infoList != null && infoList.Count > 0)
            {
                OnLoadOverInfo onLoad;
                for (int i = 0; i < infoList.Count; i++)
                {
                    onLoad = infoList[i];
                    onLoad.obj = GetData();
                    // Items whose path is in the stay-in-memory table have callBackNotInQueue set,
                    // so their callbacks run now on this thread; all others are queued for the
                    // consumer of the SafeQueue.
                    if (callBackNotInQueue)
                    {
                        onLoad.OnLoadOver();
                    }
                    else
                    {
                        queue.Enqueue(onLoad);
                    }
                }
                // The list is emptied so a second AssetLoadOver does not call the same listeners
                // again.
                infoList.Clear();
            }
            if (onLoadOver != null)
            {
                // The single onLoadOver delegate is called once with only the path (object and
                // parameter are null) and then cleared, so it cannot fire twice.
                onLoadOver(path, null, null, false);
                onLoadOver = null;
            }
        }
        /// <summary>
        /// 设置 预制或者场景是否带有回调  true带  忘记带false
        /// </summary>
        /// <param name="specailScene"></param>
        /// <param name="addRefNotLoad"></param>
        public void SetNodeRefCallBack(bool specailScene = false, bool addRefNotLoad = false)
        {
            // Marks the item as a prefab and takes one reference before its dependencies are
            // requested.
            isPrefab = true;
            AddRef();
            LoadDeps(specailScene, addRefNotLoad);

        }
        public void LoadDeps(bool specailScene, bool addRefNotLoad)
        {
            bool lcoal = false;
            // An asset with no entry in the asset table starts no dependency loads at all.
            Table_AssetInfo assetInfo = TableManager.GetAssetInfo(path);
            if (assetInfo != null)
            {
                // The counters restart on every call, so progress is always measured against the
                // current dependency list.
                loadCount = 0;
                //先加载依赖项
                depsCount = assetInfo.DependenciesList.Count;
                for (int i = 0; i < depsCount; i++)
                {
                    // A dependency with a local path is loaded through ResourcesLoad with the
                    // lowest priority (int.MaxValue) instead of as a bundle.
                    lcoal = ResourceLoad.CheckPathIsLocal(assetInfo.DependenciesList[i]);
                    if (lcoal)
                    {
                        string s = LoadRESManager.GetIns().HandlerPath(assetInfo.DependenciesList[i]);
                        LoadRESManager.GetIns().ResourcesLoad(s, null, null, null, int.MaxValue, true);
                    }
                    else
                    {
                        if (isScene)
                        {
                            // For a scene without specailScene the method returns at the first
                            // non-local dependency, so none of the later dependencies are
                            // requested either.
                            if (!specailScene)//场景是先加载 该场景没有用的材质
                            {
                                return;
                            }
                            // Only scene dependencies pass DepsLoadOver, so only scenes report
                            // progress; each dependency is loaded with its own reference count
                            // from the table and with this item's priority and memory flags.
                            LoadRESManager.GetIns().LoadAssetBundle(assetInfo.DependenciesList[i], assetInfo.getDepRefCount(assetInfo.DependenciesList[i]), Priority,
                                StayInMemory, DepsLoadOver, isPerData, false);
                        }
                        else
                        {
                            // Non-scene dependencies get no completion callback; addRefNotLoad is
                            // passed through to the loader.
                            LoadRESManager.GetIns().LoadAssetBundle(assetInfo.DependenciesList[i], assetInfo.getDepRefCount(assetInfo.DependenciesList[i]), Priority,
                                StayInMemory, null, isPerData,addRefNotLoad);
                        }

                    }

                }
            }

        }
        void DepsLoadOver(string path, Object obj, object parameter, bool isPoolRes)
        {
            // Progress is the fraction of dependencies done: with 4 dependencies, the second
            // callback reports 2 / 4 = 0.5.
            loadCount += 1;
            float shell = loadCount / depsCount;
            if (onLoadProgress != null) onLoadProgress(shell);
        }
        /// <summary>
        ///  设置其他信息
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="onLoadOver"></param>
        /// <param name="onLoadProgress"></param>
        public void SetNodeInfo(object parameter, AssetNode.OnLoadOver onLoadOver, AssetNode.OnLoadProgress onLoadProgress, bool isPoolRes, int priority = int.MaxValue)
        {
            OnLoadOverInfo info;
            // A null callback throws at once, so a registered entry never holds a null loadOver.
            if (onLoadOver == null)
            {
                throw new System.Exception("加载不允许为空，当前回调为空！！！");
            }

            if (infoList == null)
            {
                return;
            }
            for (int i = 0; i < infoList.Count; i++)
            {
                info = infoList[i];
                // A request counts as a duplicate only when both the callback and a non-null
                // parameter match, so requests with a null parameter are never merged.
                if (info != null && info.loadOver.Equals(onLoadOver) && info.parameter != null && info.parameter.Equals(parameter))
                {
                    return;
                }
            }

            // The entry starts with a null object; AssetLoadOver fills it in when loading ends.
            info = new OnLoadOverInfo(path, null, parameter, isPoolRes, onLoadOver);
            infoList.Add(info);
            // Progress listeners are combined into one multicast delegate, and the duplicate check
            // above does not cover them.
            this.onLoadProgress += onLoadProgress;//显示进度条
        }
        /// <summary>
        /// 反加载用  所以要移除
        /// </summary>
        /// <param name="onLoadOver"></param>
        public void SubNodeInfo(AssetNode.OnLoadOver onLoadOver)
        {
            // The loop runs backward so RemoveAt does not skip the entry that moves into the freed
            // slot; every entry with this callback is removed.
            for (int i = infoList.Count - 1; i >= 0; i--)
            {
                if (infoList[i].loadOver.Equals(onLoadOver))
                {
                    infoList.RemoveAt(i);
                }
            }
        }
        public void StartLoad()
        {
            // Once DOWNING, unload requests only mark the item for later, because the async load
            // still owns the bundle.
            IsDownLoading = DownEnumType.DOWNING;
        }

        protected override void DisPose()
        {
            base.DisPose();
            // The DISPOSE state is set after the base has released data and bundle, even when the
            // base returned early for a stay-in-memory item.
            IsDownLoading = DownEnumType.DISPOSE;
            isScene = false;
            infoList.Clear();
        }
        public override void ResUse()
        {
            base.ResUse();
            isScene = false;
            if (infoList != null)
            {
                infoList.Clear();
            }
            isPrefab = false;
            // Back to WAITDOWN with no listeners, so a reused item behaves like a new one.
            IsDownLoading = DownEnumType.WAITDOWN;
        }
    }
}
