namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Callback types of the resource loaders.
    /// </summary>
    public class AssetNode
    {
        /// <summary>
        /// A load finished: the path asked for, the loaded object (null on failure), the caller's
        /// parameter, and whether the object is a pooled instance.
        /// </summary>
        public delegate void OnLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes);

        /// <summary>
        /// Load progress from 0 to 1.
        /// </summary>
        public delegate void OnLoadProgress(float progress);
    }
}
