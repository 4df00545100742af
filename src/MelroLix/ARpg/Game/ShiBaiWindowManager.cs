/*
 * Creates one ShiBaiWindowManager on first request, keeps it in UIManager.shiBaiWindowManager, and
 * sets up the prefab path, depth and window type once through VInit. When the prefab load
 * succeeds, LoadResObjOk wraps the loaded object in a ShiBaiWindowData, builds a ShiBaiWindow on
 * it and starts it; it then calls the open callback whether or not the load gave an object. Close
 * cleans that window and drops both references, so the next successful load builds fresh ones.
 * ShiBaiWindow calls back into this manager to send the leave request and to close.
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    public class ShiBaiWindowManager : BaseUIWindowManager
    {
        public ShiBaiWindow window;
        public ShiBaiWindowData data;
        /// <summary>
        /// Set to true by ShiBaiWindow before it closes through the to_bianqiang button; Close does
        /// not reset it, so it keeps its value across later opens.
        /// </summary>
        public bool is_open_bianqiang;

        public static ShiBaiWindowManager GetInstance()
        {
            // VInit runs only when the slot is first filled. The `as` cast returns null if the
            // slot holds a manager of another type.
            if (UIManager.shiBaiWindowManager == null)
            {
                UIManager.shiBaiWindowManager = new ShiBaiWindowManager();
                UIManager.shiBaiWindowManager.VInit();
            }
            return (UIManager.shiBaiWindowManager as ShiBaiWindowManager);
        }

        #region override
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }

        public override void VInit()
        {
            base.VInit();

            strWindowName = "UI/ShibaiWindow";
            nUIdepth = 1;
            WindowType = UIWindowType.SHI_BAI;
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void Close()
        {
            // The base close runs first, then the window's own Clean. Clearing window and data
            // lets a later load rebuild them without reusing stale objects.
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }

        #endregion

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                // The order below matters: ShiBaiWindow.Init stores data, and ShiBaiWindow.VInit
                // then reads data.sb to hook the buttons, so VInit must come after Init.
                data = UIObject.AddAndCreateConnection<ShiBaiWindowData>(m_aObj, null);
                tm = data;
                window = new ShiBaiWindow();
                window.Init(data);
                window.data = data;
                window.VInit();
            }
            OnOpenCallBack();
        }

        public void SendLeftFengYunBang()
        {
            RequestCommand request = new RequestCommand();
            // The request carries only the value 11217.
            request.add(11217);
            Net.VSendMessage(request);
            Debug.Log("你已经发送请求离开风云榜");
        }


    }


}
