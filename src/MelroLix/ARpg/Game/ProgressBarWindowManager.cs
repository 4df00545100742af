/*
 * Drives a single timed progress-bar window. Callers pass a duration to Open(float), which either
 * restarts the bar on the already-open window or opens it and lets LoadResObjOk start the bar with
 * the stored fTime. ProgressBarWindow measures elapsed time and, once the bar is full, calls
 * TimeOverEvent, which clears the state and closes the window.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public class ProgressBarWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Stored before opening because LoadResObjOk reads it when the resource arrives to start
        /// the bar.
        /// </summary>
        public float fTime;
        public bool progressing;
        public bool isZuoqi;
        private ProgressBarWindow window;
        private ProgressBarWindowData data;

        public ProgressBarWindowManager()
        {
        }

        public static ProgressBarWindowManager GetInstance()
        {
            if (UIManager.progressBarWindowManager == null)
            {
                UIManager.progressBarWindowManager = new ProgressBarWindowManager();
                UIManager.progressBarWindowManager.VInit();
            }

            return UIManager.progressBarWindowManager;
        }

        /// <summary>
        /// Hands ChangeDesc and the text to the base SetOpenCallBack instead of writing the label
        /// directly.
        /// </summary>
        public void SetLabel(string parameter)
        {
            SetOpenCallBack(ChangeDesc, parameter);
        }

        void ChangeDesc(object parameter)
        {
            // Skipped until the window, its data and its label all exist. The label text is
            // assigned inside the condition. Text that begins with the string StringUtil.GetText
            // returns for that key moves the label's parent to (0, 34, 0); any other text moves it
            // to the origin.
            if (null!= window && null != window.progressBarData && null != window.progressBarData.m_aLabel)
            {
                if ((window.progressBarData.m_aLabel.text = parameter as string).IndexOf(StringUtil.GetText("骑乘中")) == 0)
                {
                    window.progressBarData.m_aLabel.transform.parent.localPosition = new Vector3(0, 34, 0);
                }
                else
                {
                    window.progressBarData.m_aLabel.transform.parent.localPosition = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// If already open, progressing is set and the existing window restarts from zero with the
        /// new duration; if its window object is not built yet, nothing restarts here.
        /// </summary>
        public void Open(float _fTime)
        {
            fTime = _fTime;
            if (GetInstance().IsOpen)
            {
                progressing = true;
                if (window != null)
                {
                    window.StartProgress(fTime);
                }
            }
            else
            {
                GetInstance().Open();
            }
        }


        public override void Open(CallBackDelegate openCallBack, object parameter = null, LoadWindowInfo info = null)
        {
            base.Open(openCallBack, parameter, info);
        }

        /// <summary>
        /// Window cleanup runs after base.Close, and the references are then dropped so the next
        /// load builds a new window; fTime and progressing keep their values.
        /// </summary>
        public override void Close()
        {
            RemoveWindowFromList(window);

            base.Close();

            if (window != null)
            {
                window.Clean();
            }

            window = null;
            data = null;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/ProgressBarWindow";
            nUIdepth = 4;
            disPoseAllUI = false;
            CanShowFullScreen = true;
            WindowType = UIWindowType.PROGRESS_BAR;
        }

        /// <summary>
        /// A new window is created on every load, and the bar starts at once using fTime.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                window = new ProgressBarWindow();
                data = UIObject.AddAndCreateConnection<ProgressBarWindowData>(m_aObj, null);
                tm = data;
                window.Init(data);
                AddWindowToList(window);
                progressing = true;
                window.StartProgress(fTime);
            }

            OnOpenCallBack();
        }

        /// <summary>
        /// Called by ProgressBarWindow when the bar fills; it zeroes the duration and the flag
        /// before closing.
        /// </summary>
        public void TimeOverEvent()
        {
            fTime = 0;
            progressing = false;
            Close();
        }

        public void BreakProgress()
        {

        }
    }
}
