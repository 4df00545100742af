/*
 * Owns the hurt window as a lazily created singleton on UIManager. Once the prefab loads, it
 * builds a BeHurtWindow and schedules its own Close for 1.5s later. Close unloads the effect,
 * cleans up the window and records the real time. IsSafeTime compares against that time to report
 * whether a hurt window closed within the last 20 seconds.
 */
using UnityEngine;
using ZLib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// purpose 受击特效 窗口管理类
    /// </summary>

    public class BeHurtWindowManager : BaseUIWindowManager
    {
        private BeHurtWindow m_aBeHurtWindow;
        private BeHurtWindowData data;
        /// <summary>
        /// Real time of the last Close. Starting at -20 makes IsSafeTime false from start-up until
        /// the first close, except on a field fight line.
        /// </summary>
        private float closeTime = -20f;

        public BeHurtWindowManager() { }

        public static BeHurtWindowManager GetInstance()
        {
            if (UIManager.beHurtWindowManager == null)
            {
                UIManager.beHurtWindowManager = new BeHurtWindowManager();
                UIManager.beHurtWindowManager.VInit();
            }
            return UIManager.beHurtWindowManager;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/PvpHurtWindow";
            nUIdepth = 3;
            WindowType = UIWindowType.HURT;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (m_aObj != null)
            {
                m_aBeHurtWindow = new BeHurtWindow();
                data = UIObject.AddAndCreateConnection<BeHurtWindowData>(m_aObj);
                tm = data;
                m_aBeHurtWindow.Init(data);
                AddWindowToList(m_aBeHurtWindow);
                // Closes itself 1.5s after loading, independent of the window's own 54-call limit.
                Tick.AddDelayCallback(1.5f,Close);
            }
        }

        public override void Close()
        {
            base.Close();
            if (m_aBeHurtWindow != null)
            {
                m_aBeHurtWindow.UnLoadPhotoEff();
                RemoveWindowFromList(m_aBeHurtWindow);
                m_aBeHurtWindow.Clean();
                m_aBeHurtWindow = null;
                data = null;
            }
            // Recorded even when no window was open.
            closeTime = UnityEngine.Time.realtimeSinceStartup;
        }

        /// <summary>
        /// True on a field fight line; otherwise true only within 20s of the last close. For
        /// example, if the window closed at 100s, this is true at 115s and false at 121s.
        /// </summary>
        public bool IsSafeTime
        {
            get 
            {
                if (ServerLineManager.GetInstance().IsFieldFightLine())
                {
                    return true;
                }
                
                if (UnityEngine.Time.realtimeSinceStartup - closeTime > 20f)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
