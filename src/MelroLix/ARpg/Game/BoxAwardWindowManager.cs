/*
 * Owns the treasure-box draw window. GetInstance lazily creates one shared manager on UIManager,
 * and LoadResObjOk builds a BoxAwardWindow around the loaded prefab's data. The price set by
 * SetBoxPrice is read by the window to decide whether a draw is allowed, with -1 blocking draws.
 * SendRequesBox queues the request command, SetBoxRewardInfo passes the server's results to the
 * window's animation, and the exit button closes everything and signals the next stage.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;
using ZLib;

namespace MelroLix.ARpg.Game
{
    public class BoxAwardWindowManager : BaseUIWindowManager
    {
        private BoxAwardData data;
        private BoxAwardWindow window;

        /// <summary>
        /// Diamond price of the next draw; -1 means no draw is available.
        /// </summary>
        public int currprice = 100;
        public List<BoxResultInfo> currResultList = new List<BoxResultInfo>();
        public bool is_choose_award = false;
        /// <summary>
        /// Set to true by the window each time the box opens.
        /// </summary>
        public bool box_type = false;

        /// <summary>
        /// Kept in a field so the delayed callback scheduled by OnClickExit has a stable reference.
        /// </summary>
        private System.Action DelayGuajiPositin_Box;

        public static BoxAwardWindowManager GetInstance()
        {
            if (UIManager.box_award_manager == null)
            {
                UIManager.box_award_manager = new BoxAwardWindowManager();
                UIManager.box_award_manager.VInit();
            }
            return UIManager.box_award_manager;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/YansuBaoxiangWindow";
            nUIdepth = 1;
            WindowType = UIWindowType.BOX_AWARD;
        }

        /// <summary>
        /// Hooks the exit button only once a window exists; LoadResObjOk calls this right after
        /// building it.
        /// </summary>
        public void RegisterExit()
        {
            if (window != null)
            {
                UIEventListener.Get(data.exit_next).onClick += OnClickExit;
            }
        }
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (m_aObj != null)
            {
                data = UIObject.AddAndCreateConnection<BoxAwardData>(m_aObj);
                window = new BoxAwardWindow();
                window.data = data;
                window.VInit();
                RegisterExit();
            }
            // Called whether or not the prefab produced an object, so the open callback runs
            // either way.
            OnOpenCallBack();
        }
        public override void Close()
        {
            base.Close();
            data = null;
            if (window != null)
            {
                window.Clean();
                window = null;
            }
        }

        public void SetBoxPrice(int price)
        {
            currprice = price;
        }

        public void SetBoxRewardInfo(List<BoxResultInfo> list)
        {
            currResultList = list;
            // The window must already be loaded here; results are stored in currResultList but not
            // buffered for a later window.
            window.PlayBoxMovieInfo(list);
        }
        public override void ShowAndHide(bool bFlag)
        {
            base.ShowAndHide(bFlag);
            if (bFlag)
            {
                // Every show resets the box view through Resfult.
                window.Resfult();
            }
        }

        public void OnClickExit(GameObject go)
        {
            QiumoxujingManager.GetInstance().SendNextPassEvent();
            // Unhooked before Close so a later window does not start with a stale handler.
            UIEventListener.Get(data.exit_next).onClick -= OnClickExit;
            GetInstance().Close();
            if (MainWindowManager.GetInstance().IsShow)
            {
                MainWindowManager.GetInstance().JoystickActive = true;
            }
            // Two seconds after leaving, resets the auto-fight position, but only if auto-fight is
            // on.
            DelayGuajiPositin_Box = () =>
                {
                    if (AutoFightManager.Instance.IsAutoFight)
                    {
                        AutoFightManager.Instance.SetGuaJiPos();
                    }
                };
            Tick.AddDelayCallback(2.0f, DelayGuajiPositin_Box);
        }

        public void SendRequesBox()
        {
            // The request carries no fields of its own; it is built by the command factory and
            // queued on the command manager.
            send_request_box cmd = (send_request_box)TEngineFactory.CreateCommand(CommandType.eCmdType_RequestBox);
            CommandManager.GetIns().VQueueCommand(cmd);
        }
    }
}
