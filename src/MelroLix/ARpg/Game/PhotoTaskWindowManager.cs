/*
 * Manages the photo-task window as a singleton stored on UIManager, wrapping a PhotoTaskWindow
 * that holds three sets of effect objects. OpenPhoto records the task id and opens the window.
 * After the asset loads, ShowPhotoTing runs with a delay of 1: it shows the ting set and reports
 * the task through DiaNpcWindowManager.AcceptQuestResp. ClosePhotoWindow schedules a sequence: the
 * ru set at once, the chu set after a delay of 1, then unloading and Close after a delay of 3.
 * Each delayed step returns early if the window is not loaded or has already been cleared.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Engine;
using ZLib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 拍照界面管理器
    /// </summary>
    public class PhotoTaskWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// 拍照界面
        /// </summary>
        private PhotoTaskWindow m_aPhotoWindow = null;

        /// <summary>
        /// Data component attached to the loaded object and also stored in tm; Close clears it.
        /// </summary>
        private PhotoTaskWindowData data = null;

        /// <summary>
        /// 任务ID
        /// </summary>
        private int TaskId = 0;

        /// <summary>
        /// Final close step scheduled by ClosePhotoWindow; each call replaces it with a new
        /// closure.
        /// </summary>
        private Action ShowOrClosePhoto;


        public PhotoTaskWindowManager()
            : base()
        {

        }

        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        static public PhotoTaskWindowManager GetInstance()
        {
            // VInit runs only when the instance is created here, so every caller shares one
            // configured manager.
            if (UIManager.photoTaskWindowManager == null)
            {
                UIManager.photoTaskWindowManager = new PhotoTaskWindowManager();
                UIManager.photoTaskWindowManager.VInit();
            }
            return UIManager.photoTaskWindowManager;
        }

        public override void VInit()
        {
            base.VInit();

            // Asset path, depth 3 and window type read by the base loader.
            strWindowName = "UI/JingxiangWindow";
            nUIdepth = 3;
            WindowType = UIWindowType.PHOTO_TASK;
        }

        public override void ShowAndHide(bool bFlag)
        {     
            // Calls made before the asset has loaded are dropped instead of being queued.
            if (LoadOver)
            {
                m_aPhotoWindow.ShowAndHidePhoto(bFlag);
            }
        }

        protected override void LoadResObjOk(String path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (m_aObj != null)
            {
                m_aPhotoWindow = new PhotoTaskWindow();
                data = UIObject.AddAndCreateConnection<PhotoTaskWindowData>(m_aObj, null);
                tm = data;
                m_aPhotoWindow.Init(data);
                AddWindowToList(m_aPhotoWindow);
                // ShowPhotoTing runs later and checks again that the view exists, because Close
                // may run in between.
                Tick.AddDelayCallback(1, ShowPhotoTing);
            }
        }
        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="taskID">任务ID</param>
        public void OpenPhoto(int taskID)
        {
            // ShowPhotoTing reads this id after loading, so it must be set before Open.
            TaskId = taskID;
            Open();
        }

        public void ShowPhotoTing()
        {
            if (!LoadOver || m_aPhotoWindow == null)
            {
                return;
            }

            m_aPhotoWindow.ShowPhotoTingWindow();
            // The task is reported only after the ting set is shown, and only if the view still
            // exists.
            DiaNpcWindowManager.GetInstance().AcceptQuestResp(TaskId);
        }

        public void ShowPhotoChuWindow()
        {
            if (!LoadOver || m_aPhotoWindow == null)
            {
                return;
            }

            m_aPhotoWindow.ShowPhotoChuWindow();
        }

        public void ClosePhotoWindow()
        {
            if (!LoadOver || m_aPhotoWindow == null)
            {
                return;
            }
            if (m_aPhotoWindow != null)
            {
                m_aPhotoWindow.ShowPhotoRuWindow();
            }
            // Delays of 1 and 3 stage the chu set and then the unload and Close; the closure
            // checks state again because the window may have closed in the meantime.
            Tick.AddDelayCallback(1, ShowPhotoChuWindow);
            ShowOrClosePhoto = () =>
            {
                if (!LoadOver || m_aPhotoWindow == null)
                {
                    return;
                }
                m_aPhotoWindow.UnLoadPhotoEff();
                Close();
            };
            Tick.AddDelayCallback(3, ShowOrClosePhoto);    
        }

        public override void Close()
        {
            // Unloads the effects and cleans the view; setting m_aPhotoWindow to null makes
            // pending delayed steps return early.
            base.Close();
            if (m_aPhotoWindow != null)
            {
                m_aPhotoWindow.UnLoadPhotoEff();
                RemoveWindowFromList(m_aPhotoWindow);
                m_aPhotoWindow.Clean();
                m_aPhotoWindow = null;
                data = null;
            }
            m_aPhotoWindow = null;
        }
    }
}
