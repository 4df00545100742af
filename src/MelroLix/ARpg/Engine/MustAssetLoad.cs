/*
 * Collects every caller that asked for the same path while one load was in progress. The
 * constructor and AddAssetInfo append to two lists in step, so callback i belongs with parameter
 * i. When the load ends, OnLoadOver calls each callback with its own parameter, and Clean empties
 * both lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 必须被加载
    /// 处理异步加载同步请求问题
    /// </summary>
    public class MustAssetLoad
    {
        public string path;
        public AssetNode.OnLoadOver onMustAssetLoadOver;
        /// <summary>
        /// Defaults to -1 when not given; this class only stores the value.
        /// </summary>
        public int type;
        public List<AssetNode.OnLoadOver> loadOverList = new List<AssetNode.OnLoadOver>();
        public List<object> objList = new List<object>();
        public MustAssetLoad(string path, AssetNode.OnLoadOver onMustAssetLoadOver, AssetNode.OnLoadOver onLoadOver, object parameter, int type = -1)
        {
            this.path = path;
            this.onMustAssetLoadOver = onMustAssetLoadOver;
            this.type = type;
            loadOverList.Add(onLoadOver);
            objList.Add(parameter);
        }

        public void AddAssetInfo(AssetNode.OnLoadOver onLoadOver, object parameter)
        {
            loadOverList.Add(onLoadOver);
            objList.Add(parameter);
        }
        /// <summary>
        /// 白名单资源回调，白名单资源不移动到主线程
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj"></param>
        /// <param name="parameter"></param>
        /// <param name="isPoolRes"></param>
        public void OnLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            for (int i = 0; i < loadOverList.Count; i++)
            {
                if (loadOverList[i] != null)
                {
                    // The incoming parameter is ignored; each callback gets the parameter saved
                    // with it, and null callbacks are skipped.
                    loadOverList[i](path, obj, objList[i], isPoolRes);
                }
            }
        }
        public void Clean()
        {
            // Clears both lists together so they stay the same length.
            onMustAssetLoadOver = null;
            loadOverList.Clear();
            objList.Clear();
        }
    }
}
