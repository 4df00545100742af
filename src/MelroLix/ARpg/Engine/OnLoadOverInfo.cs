/*
 * Captures a finished load's four arguments together with its callback, so the call can be stored
 * and made at a chosen moment. The object may be null when the load failed.
 */
namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// One pending load callback with its arguments; OnLoadOver calls it.
    /// </summary>
    public class OnLoadOverInfo
    {
        public string path;
        public UnityEngine.Object obj;
        public object parameter;
        public bool isPoolRes;
        public AssetNode.OnLoadOver loadOver;

        public OnLoadOverInfo(string path, UnityEngine.Object obj, object parameter, bool isPoolRes, AssetNode.OnLoadOver loadOver)
        {
            this.path = path;
            this.obj = obj;
            this.parameter = parameter;
            this.isPoolRes = isPoolRes;
            this.loadOver = loadOver;
        }

        /// <summary>
        /// With no callback given this does nothing, so a load without a listener is dropped
        /// quietly.
        /// </summary>
        public void OnLoadOver()
        {
            if (loadOver != null)
            {
                loadOver(path, obj, parameter, isPoolRes);
            }
        }
    }
}
