/*
 * Keeps a scene's path with its load callback so UnLoadAsset can release that bundle with the same
 * callback.
 */
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 加载场景附加的工具
    /// </summary>
    public class SceneAsset
    {
        public string path;
        public AssetNode.OnLoadOver onLoadOver;
        public SceneAsset(string path, AssetNode.OnLoadOver onLoadOver)
        {
            this.path = path;
            this.onLoadOver = onLoadOver;
        }
        public void UnLoadAsset()
        {
            // The same callback and true are passed as when other bundles are released, so only
            // this request's hold on the path is released.
            ResourceLoad.UnLoadAssetBundle(path, onLoadOver, true);
        }
    }
}
