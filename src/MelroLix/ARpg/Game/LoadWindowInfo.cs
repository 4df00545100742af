/*
 * Coordinates one deferred window load. The resource callback and the caller's request to proceed
 * can arrive in either order, and the stored callback runs only once both have happened.
 * RoleInfoWindowManager creates one per requested sub-window type, keeps it in a list, and later
 * fires or unloads it.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    public class LoadWindowInfo
    {
        private string path;
        private UnityEngine.Object obj;
        private System.Object parameter;
        private bool isPoolRes;
        private int type;
        /// <summary>
        /// Set when the resource arrives. Together with m_bWaitRes it decides whether OnResLoadOver
        /// or CallBack delivers the result.
        /// </summary>
        private bool m_bLoadOver = false;
        private bool m_bWaitRes = true;
        private AssetNode.OnLoadOver callback;
        private bool m_bColseDiKuWindow = false;
        private OnCloseEvent close;

        public LoadWindowInfo(int type)
        {
            m_bWaitRes = true;
            this.type = type;
        }
        
        /// <summary>
        /// If CallBack already ran and found nothing loaded, m_bWaitRes is false and delivery
        /// happens here. Otherwise the result waits until CallBack is called.
        /// </summary>
        public void OnResLoadOver(string path, Object obj, System.Object parameter, bool isPoolRes)
        {
            this.path = path;
            this.obj = obj;
            this.parameter = parameter;
            this.isPoolRes = isPoolRes;
            m_bLoadOver = true;
            if (!m_bWaitRes)
            {
                CallBack();
            }
        }

        public void SetCallBack(AssetNode.OnLoadOver callBack)
        {
            this.callback = callBack;
        }

        /// <summary>
        /// m_bWaitRes is cleared first so that a load finishing later calls back in through
        /// OnResLoadOver. The callback always receives false for isPoolRes. Clear resets the object
        /// for reuse even when no callback was set.
        /// </summary>
        public void CallBack()
        {
            m_bWaitRes = false;
            if(m_bLoadOver)
            {
                if (this.callback != null)
                {
                    CloseDiKuWindow();
                    this.callback(path, obj, parameter, false);
                }
                Clear();
            }
            else
            {
                RoleInfoWindowManager.GetInst().OpenWaitWindow();
            }
        }

        public void SetCloseDiKuWindow(bool close = true,OnCloseEvent closeWindow = null)
        {
            this.m_bColseDiKuWindow = close;
            this.close = closeWindow;
        }

        /// <summary>
        /// When the frame window is kept open, the stored close handler is added to its close event
        /// list so it runs when that window does close.
        /// </summary>
        private void CloseDiKuWindow()
        {
            DiKuangWindowManager.GetInstance().OnClickClose(m_bColseDiKuWindow,close);
            if(!m_bColseDiKuWindow)
            {
                DiKuangWindowManager.GetInstance().OnCloseEventList += close;
            }
        }

        public void Clear()
        {
            this.callback = null;
            path = null;
            this.obj = null;
            this.parameter = null;
            this.isPoolRes = false;
            m_bWaitRes = true;
            m_bLoadOver = false;
            m_bColseDiKuWindow = false;
            this.close = null;
        }

        /// <summary>
        /// Does nothing until a resource has arrived, because path is empty before that and again
        /// after Clear.
        /// </summary>
        public void UnLoadWindow()
        {
            if (!string.IsNullOrEmpty(path))
            {
                ResourceLoad.UnLoadAssetBundle(path);
                Clear();
            }
        }

        public int GetCurrType
        {
            get
            {
                return this.type;
            }
        }
    }
}
