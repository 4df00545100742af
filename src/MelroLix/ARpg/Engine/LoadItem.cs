/*
 * Holds one loaded resource: its path, data, asset bundle, reference count, priority and
 * callbacks, and decides how long it stays in memory. Setting Path checks the path without its
 * extension against a built-in table; a match keeps the item in memory and makes its callbacks run
 * at once. ReSet stores the loaded object, and UnLoad, SetItemFree and ItsTime2Unload lower the
 * reference count and then dispose at once, later, or never. ResUse clears every field so a pooled
 * instance can serve another path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 该类抽象了资源加载以为信息
    /// </summary>
    public class LoadItem
    {
        /// <summary>
        /// Built the first time any Path is set and shared by all items; only the keys and the
        /// value 5 are read.
        /// </summary>
        private static Dictionary<string, int> stayInMemoryPaths;
        public string script;
        //DownControl的key
        public string key = string.Empty;
        //LoadData的参数
        public object parameter;
       //LoadData的回调函数
        public AssetNode.OnLoadOver onLoadOver;
        //加载进度回调
        public AssetNode.OnLoadProgress onLoadProgress;
        //资源引用计数
        protected int refCount;
        //加载后的资源实体
        protected Object data;
        //主要用于AssetItem
        protected AssetBundle asset;
        //资源路径
        protected string path;
        //是否驻留内存
        protected bool stayInMemory;
        //如果加载的是字体就为true
        bool isFont = false;
        //如果为UI资源为true
        public bool IsUI = false;
        //是否回调
        public bool callBackNotInQueue = false;
        //释放的时候记录当前的时间
        protected float unLoadtime = 0f;

        /// <summary>
        /// 当前加载进度值
        /// </summary>
        private int loadProgress;

        /// <summary>
        /// Starts at int.MaxValue, the lowest priority in LoadAssetManager, where smaller numbers
        /// load first.
        /// </summary>
        private int priority = int.MaxValue;

        //是否是配表资源
        public bool isPerData = false;
        public bool StayInMemory
        {
            get { return stayInMemory; }
        }
        public virtual string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
                // When a key is assigned twice, the later value replaces the earlier one; only
                // whether a key is present and whether its value is 5 change behavior.
                if (stayInMemoryPaths == null)
                {
                    stayInMemoryPaths = new Dictionary<string, int>();
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/Atlas/N_CommonAtlas"] = 1234;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Material/UI/5bb22d621474ca542b4cf12116e2145b"] = 2;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/Atlas/ChenghaoAtlas"] = 2;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Material/UI/4f32b1ec1dcd4ef45a0c690c5d89e157"] = 2;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/Atlas/Icon/BuffAtlas"] = 3;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Material/Icon/0668054b0d1e4304dbbb0167c6386d44"] = 3;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Textures/Font/tahoma"] = 5;

                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/LoadingWindow"] = 6;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/WaitWindow"] = 7;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/N_MainWindow1"] = 8;
                    stayInMemoryPaths["ArtRes\\Other\\Joystick\\Joystick"] = 9;
                    stayInMemoryPaths["ArtRes/Other/Joystick/Joystick"] = 9;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/Atlas/Icon/TitleAtlas"] = 9;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Material/Icon/1814375e99a163843b4537be0ffd957f"] = 9;
                    //血条界面
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/HealthWinow"] = 9;
                    //玩家效果界面
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/PlayeffectWindow"] = 9;
                    //系统信息界面
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/SystemMessageWindow"] = 9;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/2DbgcommonWindow"] = 9;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Material/UI/1df8e06a920ae3f418f65af6543b958d"] = 9;
               
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/CommonyapingWindow"] = 9;
                    
                    stayInMemoryPaths["ArtRes/SkeletonMesh/Public/Material/Shadow/71e01a1e270cb8b45b4eccbf59ae40f6"] = 0;
                    stayInMemoryPaths["ArtRes/SkeletonMesh/Public/Prefab/DS/DS_Body"] = 0;
                    stayInMemoryPaths["ArtRes/SkeletonMesh/Public/Prefab/YX/YX_Body"] = 0;
                    stayInMemoryPaths["ArtRes/SkeletonMesh/Public/Prefab/LR/LR_Body"] = 0;
                    stayInMemoryPaths["ArtRes/SkeletonMesh/Public/Prefab/FS/FS_Body"] = 0;

                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/TipsWindow"] = 9;

                    stayInMemoryPaths["ArtRes/UIRes/Public/Textures/UI/Loading_f11"] = 0;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Textures/UI/Loading_f21"] = 0;
                    //聊天界面
                    stayInMemoryPaths["ArtRes/UIRes/Public/Prefab/UI/N_ChatWindow1"] = 99;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Textures/UI/Loading_f11"] = 99;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Textures/UI/Loading_f21"] = 99;
                    stayInMemoryPaths["ArtRes/UIRes/Public/Textures/UI/Loading_f31"] = 99;
                    
                    stayInMemoryPaths["ArtRes/SkeletonMesh/Public/Prefab/npc/chongwu/chongwu"] = 99;
                }

                // Any path containing "UIRes" counts as UI unless it also contains "tahoma".
                if (path.Contains("UIRes") && !path.Contains("tahoma"))
                {
                    IsUI = true;
                }

                // Once an item is set to stay in memory, later path changes skip the table lookup
                // and keep that setting.
                if (!stayInMemory)
                {
                    //去掉文件后缀
                    string extension = System.IO.Path.GetExtension(path);
                    string p = path;
                    if (!string.IsNullOrEmpty(extension))
                    {
                        // Replace removes every occurrence of the extension text, so "A/B.prefab"
                        // becomes "A/B" before the lookup.
                        p = p.Replace(extension, string.Empty);
                    }

                    if (stayInMemoryPaths.ContainsKey(p))
                    {
                        stayInMemory = true;
                        //立刻回调
                        callBackNotInQueue = true;
                        // Value 5 marks the font entry; ReSet then keeps the font's bundle loaded.
                        if (stayInMemoryPaths[p] == 5)
                        {
                            isFont = true;
                        }
                    }
                }
            }
        }
        public int Priority
        {
            get { return priority; }
            // The setter only lowers the value: after 10, setting 20 leaves 10 and setting 3 gives
            // 3, so several requests keep the most urgent one.
            set
            {
                if (value < priority)
                {
                    priority = value;
                }
            }
        }
        public void SetStayMemoryByDeps(bool b)
        {
            // These flags can only be turned on from dependencies; passing false leaves them as
            // they are.
            if (b)
            {
                stayInMemory = b;
            }
        }
        public void SetPerDataByDeps(bool b)
        {
            if (b)
            {
                isPerData = b;
            }
        }
        public void setPerData(bool b)
        {
            isPerData = b;
            // Turning data off also clears stayInMemory, unlike SetPerDataByDeps.
            if (!isPerData)
            {
                stayInMemory = false;
            }
        }

        #region Manager 管理 获取 实体 检测
        /// <summary>
        /// 获取资源对象
        /// </summary>
        /// <returns></returns>
        public Object GetData()
        {
            if (data != null)
            {
                return data;
            }
            return data;
        }
        #endregion
        #region 内部方法 
        public virtual void ReSet(Object value, AssetBundle a, bool isScene = false)
        {
            ReSet(value);
            asset = a;
            // Unload(false) frees the bundle's own data but keeps the loaded object; fonts and
            // scenes keep their bundle.
            if (asset != null && !isFont && !isScene)
            {
                asset.Unload(false);
            }
        }
        public void ReSet(Object value)
        {
            if (value == null)
            {
                Log.LogOut(CommonLogType.Other, "加载后的Data为null", path);
            }
            // A second ReSet on the same item is logged but still replaces data.
            if (data != null)
            {
                Log.LogOut(CommonLogType.Other, "当前加载路径有同步任务" + path);
            }
            // loadProgress is an int, so GetCurrProgress reports only 0 or 1.
            loadProgress = 1;
            data = value;
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        protected virtual void DisPose()
        {
            // Stay-in-memory items are never released here, and their fields are not reset either.
            if (stayInMemory)
            {
                return;
            }
            if (data is Material)
            {
                Resources.UnloadAsset(data);
            }
            if (data != null && this is AssetItem)
            {
                // Only AssetItems destroy their object; the second argument true allows destroying
                // assets as well.
                Object.DestroyImmediate(data, true);
            }
            if (asset != null)
            {
                // Unload(true) also destroys every object loaded from the bundle.
                asset.Unload(true);
            }
            asset = null;
            data = null;
            onLoadOver = null;
            onLoadProgress = null;
            refCount = 0;
            unLoadtime = 0f;
            parameter = null;
            script = null;
            loadProgress = 0;
            key = string.Empty;
        }
        public void AddRef()
        {
            refCount++;
        }
        private void SubRef()
        {
            refCount--;
        }
        /// <summary>
        /// 是否可以卸载
        /// </summary>
        /// <returns></returns>
        public bool CanUnLoad()
        {
            return refCount <= 0;
        }
        /// <summary>
        /// 回收 计数器-1
        /// </summary>
        /// <param name="rightNow">是否立即销毁</param>
        /// <returns>销毁成功</returns>
        public UnLoadState UnLoad(bool rightNow, int subRef = 1)
        {

            // Stay-in-memory items report UNLOAD_HAS_REF without lowering their count.
            if (stayInMemory)
            {
                return UnLoadState.UNLOAD_HAS_REF;
            }

            SubRef();

            // refCount can drop below zero, and CanUnLoad is true from 0 downward.
            if (CanUnLoad())
            {
                AssetItem it = null;
                if (this is AssetItem)
                {
                    it = this as AssetItem;
                    // An item still loading is not disposed: its listeners are dropped and the
                    // time is stamped, so ItsTime2Unload can release it later.
                    if (it.State == DownEnumType.DOWNING)
                    {
                        unLoadtime = Time.time;
                        //延时卸载（异步加载中）
                        it.InfoList.Clear();
                        return UnLoadState.UNLOAD_LATE;
                    }
                }
                // With rightNow false, disposal waits for ItsTime2Unload, at least 60 seconds
                // after this stamp.
                if (rightNow)
                {
                    DisPose();
                    return UnLoadState.UNLOAD_SUCESS;
                }
                else
                {
                    if (it != null)
                        it.InfoList.Clear();
                    unLoadtime = Time.time;
                    return UnLoadState.UNLOAD_LATE;
                }
            }
            else
                return UnLoadState.UNLOAD_HAS_REF;
        }
        /// <summary>
        /// Disposes without checking references and returns false only when the item stays in
        /// memory or is still loading.
        /// </summary>
        public bool SetItemFree()
        {
            if (!stayInMemory)
            {
                if (this is AssetItem)
                {
                    AssetItem it = this as AssetItem;
                    if (it.State == DownEnumType.DOWNING)
                    {
                        return false;
                    }
                }
                DisPose();

                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 定时器检测
        /// </summary>
        /// <returns></returns>
        public string ItsTime2Unload()
        {
            // Releases the item once it has been unreferenced for more than 60 seconds since
            // unLoadtime; a load still in progress pushes the timer back another 60 seconds.
            if (Time.time - unLoadtime > 60f && CanUnLoad())
            {
                if (this is AssetItem)
                {
                    AssetItem it = this as AssetItem;
                    if (it.State == DownEnumType.DOWNING)
                    {
                        unLoadtime = Time.time;
                        return null;
                    }
                }

                // The path is saved first because DisPose does not clear path, and the caller uses
                // the returned path to remove the item from its table.
                string p = path;
                DisPose();
                return p;
            }
            else
                return null;
        }
        #endregion
        // 下载进度监听
        public void OnLoadProgressCallBack(float progress)
        {
            if (onLoadProgress != null)
            {
                onLoadProgress(progress);
            }
        }
        // 获取当前下载进度
        public float GetCurrProgress()
        {
            
            return loadProgress;
        }

        public virtual void ResUse()
        {
            // script is set to an empty string here, while DisPose sets it to null.
            script = string.Empty;
            parameter = null;
            onLoadOver = null;
            onLoadProgress = null;
            refCount = 0;
            data = null;
            asset = null;
            // path is cleared directly and not through the Path setter, so no table lookup runs.
            path = string.Empty; ;
            stayInMemory = false;
            isFont = false;
            IsUI = false;
            unLoadtime = 0;
            loadProgress = 0;
            priority = int.MaxValue;
            isPerData = false;
            callBackNotInQueue = false;
            key = string.Empty;
        }
    }
}
