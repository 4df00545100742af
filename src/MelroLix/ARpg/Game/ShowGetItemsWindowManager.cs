using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The popup listing newly obtained items. The window registers OnShowItems to be given the
    /// items; OK runs CallBack with parameter1, unless the popup came from the reward window.
    /// </summary>
    public class ShowGetItemsWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// The window the popup was opened from.
        /// </summary>
        public enum SourceWindow
        {
            Default,
            JiangLiWindow,
        }

        public delegate void ShowItemsDelegate(List<ShowItemsInfo> list, int count, string title, string btnName);

        /// <summary>
        /// Set by the window: shows the given items.
        /// </summary>
        public static ShowItemsDelegate OnShowItems;

        private static ShowGetItemsWindowManager instance;
        private ShowGetItemsWindow window;
        private ShowGetItemsWindowData data;

        public CallBackDelegate CallBack;
        public object parameter1;
        public SourceWindow sourceWindow;

        /// <summary>
        /// The effects the window loaded, by model id, unloaded on close.
        /// </summary>
        public Dictionary<int, string> effIndex = new Dictionary<int, string>();

        public static ShowGetItemsWindowManager GetInst()
        {
            if (instance == null)
            {
                instance = new ShowGetItemsWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/ShowGetItemsWindow";
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<ShowGetItemsWindowData>(m_aObj);
                tm = data;
                window = new ShowGetItemsWindow();
                window.Init(data);
                AddWindowToList(window);
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            RemoveWindowFromList(window);
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
            foreach (string effPath in effIndex.Values)
            {
                ResourceLoad.UnLoadAssetBundle(effPath, null, true);
            }
            effIndex.Clear();
            CallBack = null;
            parameter1 = null;
            sourceWindow = SourceWindow.Default;
        }
    }
}
