/*
 * Manages the single big-skill splash window. The instance is created lazily on UIManager and
 * configured once. The window object and its data component are built when the UI resource
 * finishes loading. ShowBigSkillWindow either shows and replays a window that is already loaded,
 * or opens it so that the load path runs first. Close undoes the load step by unregistering and
 * cleaning the window and dropping both references.
 */
namespace MelroLix.ARpg.Game
{
    public class QBigSkillWindowManager : BaseUIWindowManager
    {
        QBigSkillWindow m_aQBigSkillWindow = null;
        private QBigSkillWindowData data;

        public static QBigSkillWindowManager GetInstance()
        {
            // The instance is stored on UIManager, so VInit runs only on the first call that finds
            // that slot empty.
            if (null == UIManager.qbigSkillWindowManager)
            {
                UIManager.qbigSkillWindowManager = new QBigSkillWindowManager();

                UIManager.qbigSkillWindowManager.VInit();
            }
            return UIManager.qbigSkillWindowManager;
        }
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/Q_SkillWindow";
            nUIdepth = 3;
            CanShowFullScreen = false;//能否在全屏UI的情况下打开
            disPoseAllUI = false;
            WindowType = UIWindowType.Q_BIG_SKILL;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (m_aObj != null)
            {
                m_aQBigSkillWindow = new QBigSkillWindow();

                data = UIObject.AddAndCreateConnection<QBigSkillWindowData>(m_aObj, null);
                tm = data;

                m_aQBigSkillWindow.Init(data);

                //添加到窗口操作，比如做类似关闭其他所有界面等操作时用
                AddWindowToList(m_aQBigSkillWindow);
            }
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        public override void Close()
        {
            // The window is unregistered before the null check, so it is dropped from the list
            // even when creation never happened.
            RemoveWindowFromList(m_aQBigSkillWindow);
            if (m_aQBigSkillWindow != null)
            {
                m_aQBigSkillWindow.Clean();
                m_aQBigSkillWindow = null;
            }
            base.Close();
            data = null;
        }

        //如果遮罩下，必须把该界面放在遮罩上层处理
        public void ShowBigSkillWindow()
        {
            // While a full-screen UI is open the splash is skipped, not queued for later.
            if (UIWindowContorl.GetInstance().IsFullScreenOpened)
                return;

            // A loaded window is reused: it is shown again and its animation restarts from the
            // reset positions.
            if (LoadOver)
            {
                ShowAndHide(true);

                //播放动画
                m_aQBigSkillWindow.showQBigSkillAnim();
            }
            else
            {
                Open();
            }
        }
    }
}
