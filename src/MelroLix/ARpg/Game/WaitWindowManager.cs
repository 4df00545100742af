/*
 * Manages the shared wait window, which loads the "UI/WaitWindow" prefab, wraps it in a WaitWindow
 * and forwards show and hide requests to its spinning animation. WaitAnimCon works in one of two
 * modes. While IsNeedCountUIWin is set, it counts outstanding requests, shows the animation when
 * the count reaches one and hides it when the count reaches zero. Otherwise it acts only when the
 * requested state differs from the last one. Close resets the state flags, and a count still above
 * zero when loading finishes starts the animation straight away.
 */
using UnityEngine;
using MelroLix;

namespace MelroLix.ARpg.Game
{
    public class WaitWindowManager : BaseUIWindowManager
    {
        private WaitWindow m_aWaitWindow;

        private WaitWindowData data;

        protected bool waitCon = false;

        protected bool isRuninng = false;

        public bool IsNeedCountUIWin = false;

        public int windowNun = 0;

        public WaitWindowManager()
        { 
        }

        public static WaitWindowManager GetInstance()
        {
            // The instance lives on UIManager, so VInit runs once, when it is first created.
            if (UIManager.waitWindowmanager == null)
            {
                UIManager.waitWindowmanager = new WaitWindowManager();

                UIManager.waitWindowmanager.VInit();
            }

            return UIManager.waitWindowmanager;
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            // When LoadOver is already set, a repeated Open returns without calling the base open.
            if (this.LoadOver)
            {
                return;
            }

            base.Open(openCallBack, parameter, info);
        }

        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/WaitWindow";
            this.nUIdepth = 220;
            this.CanShowFullScreen = true;
            this.disPoseAllUI = false;
            WindowType = UIWindowType.WAIT;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if ((null != m_aObj))
            {
                m_aObj.transform.localPosition = new Vector3(-160000, -32000, -1600);

                m_aWaitWindow = new WaitWindow();

                data = UIObject.AddAndCreateConnection<WaitWindowData>(m_aObj);
                tm = data;
                m_aWaitWindow.Init(data);
                AddWindowToList(m_aWaitWindow);
                // isRuninng is cleared so the next WaitAnimCon(true) in toggle mode is not
                // swallowed by its equality check.
                waitCon = true;
                isRuninng = false;

                // Requests counted before the prefab finished loading are honoured here, because
                // WaitAnimCon could not reach a null window earlier.
                if (this.windowNun > 0)
                {
                    this.m_aWaitWindow.ShowWaitAnim(true);
                }

            }

        }

        public override void Close()
        {
            base.Close();
            if (m_aWaitWindow != null)
            {
                this.RemoveWindowFromList(m_aWaitWindow);
                m_aWaitWindow.Clean();
                m_aWaitWindow = null;
            }

            // These are reset so that a reopened window starts from the not-ready, not-running
            // state.
            waitCon = false;
            isRuninng = false;
            data = null;
        }

        public void WaitAnimCon(bool bFlag)
        {
            if (this.IsNeedCountUIWin)
            {
                // Counting mode, where each true adds one request and each false removes one.
                if (true == bFlag)
                {
                    this.windowNun++;
                }
                else
                {
                    this.windowNun--;

                    // The count is clamped, so an unmatched false leaves it at 0 instead of -1.
                    if (this.windowNun <= 0)
                    {
                        this.windowNun = 0;
                    }
                }

                if (null != this.m_aWaitWindow)
                {
                    // Only the step from 0 to 1 shows the animation; a second request that takes
                    // the count to 2 does not call ShowWaitAnim again.
                    if (this.windowNun == 1)
                    {
                        this.m_aWaitWindow.ShowWaitAnim(true);
                    }

                    if (this.windowNun <= 0)
                    {
                        this.m_aWaitWindow.ShowWaitAnim(false);
                        // Counting mode turns itself off once the window is present and the count
                        // is back to zero, so later calls use toggle mode. If the window is
                        // missing, the mode stays on.
                        this.IsNeedCountUIWin = false;
                    }
                }

                return;
            }

            // Toggle mode ignores a request that matches the current state.
            if (this.isRuninng == bFlag)
            {
                return;
            }

            this.isRuninng = bFlag;

            // Before the window loads, the flag is still updated, but LoadResObjOk later resets it
            // to false without showing anything.
            if (waitCon)
            {
                if (this.m_aWaitWindow != null)
                {
                    this.m_aWaitWindow.ShowWaitAnim(bFlag);
                }
            }       
        }

        private bool addAudioLogin = false;
        public void AddLoginAudio()
        {
            if (m_aWaitWindow == null)
            {
                return; 
            }

            m_aWaitWindow.AddAudio();
            addAudioLogin = true;
        }

        public void DestoryLoginAudio()
        {
            if (m_aWaitWindow == null)
            {
                return;
            }
            addAudioLogin = false;
            m_aWaitWindow.RemoveAudio();
        }
    }

}
