/*
 * Manages one shortcut arrow window, created on first request and stored on UIManager; GetInstance
 * builds it and runs VInit, which sets the resource path, depth and window type before any Open.
 * When the base class reports the resource loaded, LoadResObjOk builds a ShortCutArrowWindow,
 * links it to a new ShortCutArrowWindowData component and registers it. ShowOrOpen records the
 * requesting window and either shows the arrow button again or starts a load. CloseShortCutWindow
 * shows the arrow button and camera again and closes the ShortCutWindowManager panel.
 */
using System;
using MelroLix;


namespace MelroLix.ARpg.Game
{
    public class ShortCutArrowWindowManager : BaseUIWindowManager
    {
        private ShortCutArrowWindow m_aShortCutArrowWindow;
        /// <summary>
        /// Written by every ShowOrOpen call that passes the guide check, including calls made while
        /// the window is already open.
        /// </summary>
        public ShortCutArrowWindowManager.FromWindow SourceWindow;
        /// <summary>
        /// If true when loading completes, the new window is built and then closed at once; Close
        /// resets it to false, so it affects one load only.
        /// </summary>
        public bool isLookOther;
        public enum FromWindow
        {
            None,
            BeiBao,
            Chenghao,
            HaoYou,
            LianDan,
            NaJie,
            RenWu,
            JiaZu,
            ZhuanBei,
            JiNeng,
            DouYi,
            DouHun,
            JieHun,
            ZuoQi,
            YiHuo,
            HongYan,
            QiYuHongYa,
        }

        /// <summary>
        /// VInit runs only when the instance is created; later calls return the same UIManager-held
        /// object.
        /// </summary>
        public static ShortCutArrowWindowManager GetInstance()
        {
            if (UIManager.shortCutArrowWindowManager == null)
            {
                UIManager.shortCutArrowWindowManager = new ShortCutArrowWindowManager();
                UIManager.shortCutArrowWindowManager.VInit();
            }
            return UIManager.shortCutArrowWindowManager;
        }

        public override void VInit()
        {
            base.VInit();

            strWindowName = "UI/KuaijieArrowWindow";
            // Depth 20, one below the 21 that ShortCutWindowManager uses for its panel.
            nUIdepth = 20;
            CanShowFullScreen = true;
            WindowType = UIWindowType.SHORT_CUT_ARROW;

        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // m_aObj is filled by the base load handler; if it is null, no window is built and the
            // null checks in the later methods make those calls do nothing.
            if (m_aObj != null)
            {

                m_aShortCutArrowWindow = new ShortCutArrowWindow();
                UIObject uiObj = m_aObj.GetComponent<UIObject>();
                ShortCutArrowWindowData data = m_aObj.AddComponent<ShortCutArrowWindowData>();
                uiObj.CreateConnection(data);
                m_aShortCutArrowWindow.Init(data);
                AddWindowToList(m_aShortCutArrowWindow);
                // A load that finishes while isLookOther is set still builds and registers the
                // window, then Close removes it and clears the flag.
                if (isLookOther)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// 关闭快捷箭头窗口
        /// </summary>
        public override void Close()
        {
            // The window is unregistered before Clean and then dropped; the null check lets Close
            // run even if the resource never loaded.
            if (m_aShortCutArrowWindow != null)
            {
                RemoveWindowFromList(m_aShortCutArrowWindow);

                m_aShortCutArrowWindow.Clean();
                m_aShortCutArrowWindow = null;
            }
            base.Close();

            // Closing the arrow window also closes LockSceneWindowManager's window when that
            // window is open.
            if (LockSceneWindowManager.GetInstance().IsOpen)
            {
                LockSceneWindowManager.GetInstance().Close();
            }
            isLookOther = false;
        }


        //当空白处，或者切换按钮的时候关闭快切窗口
        public void CloseShortCutWindow()
        {
            // Before the resource has loaded there is no window object, so the call returns
            // without doing anything.
            if (LoadOver == false) return;
            m_aShortCutArrowWindow.ShowOrHideArrowBtn(true);
            m_aShortCutArrowWindow.ShowHideCamera(true);
            ShortCutWindowManager.GetInstance().Close();
        }

        public void ShowOrOpen(FromWindow fromWindow)
        {
            // Does nothing while the YinDaoWindowManager window is open, and SourceWindow then
            // keeps its old value.
            if (YinDaoWindowManager.GetInstance().IsOpen) return;
            SourceWindow = fromWindow;
            // Already open with a built window: show the arrow button again instead of reloading;
            // otherwise Open starts a load that ends in LoadResObjOk.
            if (this.IsOpen == true && m_aShortCutArrowWindow != null)
            {
                m_aShortCutArrowWindow.ShowOrHideArrowBtn(true);
            }
            else
            {
                this.Open();
            }
        }


        public void ShowOrHideArrowBtn(bool flag)
        {
            // Ignored before loading completes and after Close.
            if (m_aShortCutArrowWindow == null) return;
            m_aShortCutArrowWindow.ShowOrHideArrowBtn(flag);
        }
    }
}
