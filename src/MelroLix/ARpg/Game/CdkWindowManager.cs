/*
 * Owns the redeem-code window and its submission cooldown. GetInst lazily creates one shared
 * manager, LoadResObjOk builds a CdkWindow around the prefab's CdkWindowData, and SendGet sends
 * the entered code to the server. CdkWindow sets isOpenTime after each send, and VTick then counts
 * time and clears the flag after 10 seconds, which allows a new submission.
 */
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    public class CdkWindowManager : BaseUIWindowManager
    {
        public CdkWindowData data;
        public CdkWindow window;

        /// <summary>
        /// Seconds since the last submission; it advances only while isOpenTime is set.
        /// </summary>
        public float time;
        public bool isOpenTime;

        public static CdkWindowManager GetInst()
        {
            if (UIManager.cdkWindowManager == null)
            {
                UIManager.cdkWindowManager = new CdkWindowManager();
                UIManager.cdkWindowManager.VInit();
            }

            return UIManager.cdkWindowManager;
        }
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);

            if(isOpenTime)
            {
                time += Time.deltaTime;
                // Example: at 60 frames per second, about 600 ticks reach 10, and both fields
                // reset.
                if(time>= 10f)
                {
                    isOpenTime = false;
                    time = 0;
                }
            }
        }
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/CdkeyWindow";
            nUIdepth = 33;

            WindowType = UIWindowType.CDK;
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (m_aObj != null)
            {
                UIObject uiObj = m_aObj.GetComponent<UIObject>();
                window = new CdkWindow();

                // The data component is added at runtime and linked to the prefab's UIObject
                // before SetData reads its buttons and text field.
                data = m_aObj.AddComponent<CdkWindowData>();
                uiObj.CreateConnection(data);

                AddWindowToList(window);

                window.SetData(data);
            }
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void Close()
        {
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }

        public void SendGet(string s)
        {
            RequestCommand req = new RequestCommand();
            // The payload is the fixed value 90005 followed by the code string, in that order.
            req.add(90005);
            req.add(s);
            Net.VSendMessage(req);
        }
    }
}
