using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The ring (纳戒) window: its lottery state, the effects it loaded and the first-open guide.
    /// najieYinDaoIsOpen makes the next open play the charge effect and the intro;
    /// ShowNajieYinDao makes the role window lead the player to the ring.
    /// </summary>
    public class NaJieWindowManager : BaseUIWindowManager
    {
        private static NaJieWindowManager instance;
        private NaJieWindow window;
        private NaJieWindowData data;
        private FromWindow fromWindow;

        public bool IsInTheLottery;
        /// <summary>
        /// Index in rewardList of the reward the lottery stops on.
        /// </summary>
        public int LotteryRewardItemIdIndex;
        public bool najieYinDaoIsOpen;
        public bool ShowNajieYinDao;
        /// <summary>
        /// The effects the window loaded, by model id, unloaded on close.
        /// </summary>
        public Dictionary<int, string> effInfo = new Dictionary<int, string>();

        public static NaJieWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new NaJieWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/NajieWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
        }

        /// <summary>
        /// Opens the window; fromWindow is where the player came from.
        /// </summary>
        public void Open(FromWindow fromWindow, LoadWindowInfo info = null)
        {
            this.fromWindow = fromWindow;
            Open(info);
        }

        /// <summary>
        /// The ring was just unlocked: its first open plays the intro and the role window guides
        /// the player there.
        /// </summary>
        public void AddPlayDouQiEffectFlag()
        {
            najieYinDaoIsOpen = true;
            ShowNajieYinDao = true;
        }

        /// <summary>
        /// The ring's data, the lottery, its reward and the countdown reward are asked of the
        /// server by messages whose ids the client code does not give; nothing is sent.
        /// </summary>
        public void RequestFirstOpenData()
        {
        }

        public void RequestLottery()
        {
        }

        public void RequestGetReward()
        {
        }

        public void RequestGetCountDownReward()
        {
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<NaJieWindowData>(m_aObj);
                tm = data;
                window = new NaJieWindow();
                window.Init(data);
                AddWindowToList(window);
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            RemoveWindowFromList(window);
            base.Close();
            if (window != null)
            {
                window.Close(true);
                window.Clean();
                window = null;
            }
            data = null;
            foreach (string effPath in effInfo.Values)
            {
                ResourceLoad.UnLoadAssetBundle(effPath, null, true);
            }
            effInfo.Clear();
            IsInTheLottery = false;
            if (fromWindow == FromWindow.ROLE_WINDOW && !RoleInfoWindowManager.GetInst().IsOpen)
            {
                RoleInfoWindowManager.GetInst().Open();
            }
        }
    }
}
