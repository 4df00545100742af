using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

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
        private bool firstOpenDataAsked;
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
        /// Asks the ring's data (72001) once an open (InitUI runs again after the intro and the
        /// refresh clip). The ids are chosen (see NetNaJieBack).
        /// </summary>
        public void RequestFirstOpenData()
        {
            if (firstOpenDataAsked)
            {
                return;
            }
            firstOpenDataAsked = true;
            RequestCommand request = new RequestCommand();
            request.add(72001);
            Net.VSendMessage(request);
        }

        public void RequestLottery()
        {
            RequestCommand request = new RequestCommand();
            request.add(72003);
            Net.VSendMessage(request);
        }

        public void RequestGetReward()
        {
            RequestCommand request = new RequestCommand();
            request.add(72005);
            Net.VSendMessage(request);
        }

        public void RequestGetCountDownReward()
        {
            RequestCommand request = new RequestCommand();
            request.add(72007);
            Net.VSendMessage(request);
        }

        /// <summary>
        /// The ring's data came (72002): the open window shows it.
        /// </summary>
        public void RefreshFirstOpenData()
        {
            if (window != null)
            {
                window.InitUI();
                window.RefreshCountDownRewardUI();
            }
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(OnLotteryBack, (int)CommandType.eCmdType_NAJIE_LOTTERY_BACK);
            CommandManager.GetIns().VAddListener(OnTimeRewardBack, (int)CommandType.eCmdType_NAJIE_GET_TIME_REWARD_BACK);
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(OnLotteryBack, (int)CommandType.eCmdType_NAJIE_LOTTERY_BACK);
            CommandManager.GetIns().VRemoveListener(OnTimeRewardBack, (int)CommandType.eCmdType_NAJIE_GET_TIME_REWARD_BACK);
        }

        //抽奖结果: the lottery turns and stops on LotteryRewardItemIdIndex
        private void OnLotteryBack(IEngineCommandDataPtr cmd)
        {
            if (window != null)
            {
                window.StartScrollLotteryUI();
            }
        }

        //限时奖励领取返回
        private void OnTimeRewardBack(IEngineCommandDataPtr cmd)
        {
            if (window != null)
            {
                window.RefreshCountDownRewardUI();
            }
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
            firstOpenDataAsked = false;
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
