/*
 * Holds one request's path and parameter with the loaded object, as GameObject and as Object.
 */
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 加载过程中的所用信息
    /// </summary>
    public class ResObj
    {
        public string strPath;
        public object parameter;

        public GameObject aObj;
        public Object uObj;
    }
}
