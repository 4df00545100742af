/*
 * Collects system tip notifications into per-category lists of SystemTipMessage and shows them in
 * one picture-system window. Each Add method first drops a message whose index is already in its
 * list. It then either opens the window, passing the tip as the open parameter, or, if the window
 * is already open, raises the static OnRefreshViewData event with that tip. After the window
 * resource loads, SetOpenCallBack turns the parameter back into a SystemTipEnum and raises the
 * same event, so listeners get one refresh path for both cases. Close tears down the window and
 * resets the red-and-blue flag, but queued lists remain until their Clear methods run.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public class PictureSystemWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Raised by RefreshView with the tip that caused the update; when nothing is subscribed,
        /// the call does nothing, but the Add methods still queue their messages.
        /// </summary>
        public static RefreshViewData OnRefreshViewData;
        private PictureSystemWindow window;
        private PictureSystemWindowData data;

        /// <summary>
        /// Set by AddBlueAndRedSystemTip and cleared only by HideBlueOrRedIcon or Close.
        /// </summary>
        public bool blueAndRedIconShow = false;

        /// <summary>
        /// Per-category queues keyed by SystemTipMessage.index; when filled through the Add methods
        /// each list holds at most one message per index.
        /// </summary>
        private List<SystemTipMessage> friendList = new List<SystemTipMessage>();
        private List<SystemTipMessage> emailList = new List<SystemTipMessage>();
        private List<SystemTipMessage> pvpList = new List<SystemTipMessage>();
        private List<SystemTipMessage> xuanShang = new List<SystemTipMessage>();
        private List<SystemTipMessage> qiYuTanBao = new List<SystemTipMessage>();
        private List<SystemTipMessage> backpackFull = new List<SystemTipMessage>();

        public delegate void RefreshViewData(SystemTipEnum tip);
        /// <summary>
        /// 调用方式: 通过 PictureSystemWindowManager.GetInst()....[直接引用对静态 ] 引用,
        /// </summary>
        public PictureSystemWindowManager()
        {
        }

        /// <summary>
        /// Lazily creates the single instance, stores it on UIManager and runs VInit once before
        /// returning it; later calls return the stored instance unchanged.
        /// </summary>
        public static PictureSystemWindowManager GetInst()
        {
            if (UIManager.pictureSystemWindowManager == null)
            {
                UIManager.pictureSystemWindowManager = new PictureSystemWindowManager();
                UIManager.pictureSystemWindowManager.VInit();
            }

            return UIManager.pictureSystemWindowManager;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/PictureSystemWindow";
            nUIdepth = 5;
            WindowType = UIWindowType.PICTURE_SYSTEM;
        }
        public override void Open(CallBackDelegate openCallBack, object parameter = null, LoadWindowInfo info = null)
        {
            base.Open(openCallBack, parameter, info);
        }

        /// <summary>
        /// OnOpenCallBack runs even when the loaded object is null, so the open sequence always
        /// completes.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != obj)
            {
                data = UIObject.AddAndCreateConnection<PictureSystemWindowData>(m_aObj, null);
                tm = data;
                // Close sets window to null, so a fresh PictureSystemWindow is built and
                // registered on each load after a close.
                if (window == null)
                {
                    window = new PictureSystemWindow();
                    window.Init(data);
                    NGUITools.SetLayer(m_aObj, 19); //把新手引导层下移,因为场景特效不受摄像机影响,层次比较高,
                    AddWindowToList(window);
                }
                // While a full-screen window is open, the freshly loaded tip window is
                // deactivated.
                if (UIWindowContorl.GetInstance().IsFullScreenOpened)
                {
                    data.gameObject.SetActive(false);
                }
            }
            OnOpenCallBack();
        }
        public override void Close()
        {
            // System icon resources are unloaded and the window is removed and cleaned before
            // base.Close; the references are then dropped so the next load builds a new window.
            // Queued lists are not touched.
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.System);
            RemoveWindowFromList(window);

            if (null != window)
            {
                window.Clean();
            }
            base.Close();
            window = null;
            data = null;
            blueAndRedIconShow = false;
        }
        /// <summary>
        /// Setters replace the backing list outright, so later Add, Clear and RemoveFromList calls
        /// work on whatever list was last assigned.
        /// </summary>
        public List<SystemTipMessage> FriendList
        {
            set
            {
                friendList = value;
            }
            get
            {
                return friendList;
            }
        }
        public List<SystemTipMessage> EmailList
        {
            set
            {
                emailList = value;
            }
            get
            {
                return emailList;
            }
        }
        public List<SystemTipMessage> PvPList
        {
            set
            {
                pvpList = value;
            }
            get
            {
                return pvpList;
            }
        }
        public List<SystemTipMessage> XuanShangList
        {
            set { xuanShang = value; }
            get { return xuanShang; }
        }
        public List<SystemTipMessage> QiYuTanBaoList
        {
            set { qiYuTanBao = value; }
            get { return qiYuTanBao; }
        }
        public List<SystemTipMessage> BackpackFullList
        {
            set { backpackFull = value; }
            get { return backpackFull; }
        }
        /// <summary>
        /// Removes only the first message whose index matches; an index that is not present leaves
        /// the list unchanged.
        /// </summary>
        public void RemoveFromList(List<SystemTipMessage> list, int index)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].index == index)
                {
                    list.RemoveAt(i);
                    break;
                }
            }
        }
        //处理完系统小贴士后清除对列中的数据
        public void ClearFriendData()
        {
            FriendList.Clear();
        }
        public void ClearEmailData()
        {
            EmailList.Clear();
        }
        public void ClearPvPData()
        {
            PvPList.Clear();
        }
        public void ClearBackpackFullData()
        {
            backpackFull.Clear();
        }
        public void ClearQiYuTanBaoData()
        {
            qiYuTanBao.Clear();
        }
        /// <summary>
        /// A repeated index is ignored entirely: no message is added and the view is neither opened
        /// nor refreshed. Operation and level are stored as 0 and name as an empty string.
        /// </summary>
        public void AddQiYuTanBaoSystemTip(SystemTipEnum tip, int index)
        {
            if (IsHaveMsg(qiYuTanBao, index))
            {
                return;
            }
            SystemTipMessage msg = new SystemTipMessage(tip, index, 0, 0, string.Empty);
            qiYuTanBao.Add(msg);
            if (!IsOpen)
            {
                // The tip travels as the open parameter and comes back to SetOpenCallBack once the
                // resource has loaded.
                Open(SetOpenCallBack, tip);
            }
            else
            {
                RefreshView(tip);
            }
        }
        public void ClearXuanShangData()
        {
            xuanShang.Clear();
        }
        /// <summary>
        /// Same flow as AddQiYuTanBaoSystemTip, against the xuanShang list.
        /// </summary>
        public void AddXuanShangSystemTip(SystemTipEnum tip, int index)
        {
            if (IsHaveMsg(xuanShang, index))
            {
                return;
            }
            SystemTipMessage msg = new SystemTipMessage(tip, index, 0, 0, string.Empty);
            xuanShang.Add(msg);
            if (!IsOpen)
            {
                Open(SetOpenCallBack, tip);
            }
            else
            {
                RefreshView(tip);
            }
        }
        /// <summary>
        /// The only adder that stores operation, level and name; a duplicate index is dropped
        /// before any open or refresh.
        /// </summary>
        public void AddFriendSystemTip(SystemTipEnum tip, int index, int operation, int level, string name)
        {
            if (IsHaveMsg(friendList, index))
            {
                return;
            }
            SystemTipMessage msg = new SystemTipMessage(tip, index, operation, level, name);
            friendList.Add(msg);
            if (!IsOpen)
            {
                Open(SetOpenCallBack, tip);
            }
            else
            {
                RefreshView(tip);
            }
        }
        /// <summary>
        /// Nothing is queued here; the window is only opened or refreshed with the BackPackFull
        /// tip.
        /// </summary>
        public void AddBackpackFullSystemTip()
        {
            SystemTipEnum tip = SystemTipEnum.BackPackFull;
            if (!IsOpen)
            {
                Open(SetOpenCallBack, tip);
            }
            else
            {
                RefreshView(tip);
            }
        }
        /// <summary>
        /// Like the backpack adder, this queues nothing and passes the caller's tip straight
        /// through.
        /// </summary>
        public void AddMailSystemTip(SystemTipEnum tip)
        {
            if (!IsOpen)
            {
                Open(SetOpenCallBack, tip);
            }
            else
            {
                RefreshView(tip);
            }
        }


        /// <summary>
        /// The flag is set first. If the window is open but its resource has not finished loading,
        /// the refresh is skipped.
        /// </summary>
        public void AddBlueAndRedSystemTip(SystemTipEnum tip)
        {
            blueAndRedIconShow = true;
            if (!IsOpen)
            {
                Open(SetOpenCallBack, tip);
            }
            else
            {
                if (LoadOver)
                {
                    RefreshView(tip);
                }
            }
        }

        /// <summary>
        /// Acts only after loading, because data is assigned in LoadResObjOk; before that the flag
        /// stays as it was. The icon hidden is entry 6 of tipIconList.
        /// </summary>
        public void HideBlueOrRedIcon()
        {
            if (LoadOver)
            {
                blueAndRedIconShow = false;
                data.tipIconList.list[6].panel.SetActive(false);
            }
        }

        /// <summary>
        /// The parameter is the boxed SystemTipEnum passed to Open. Unboxing through int works
        /// because the enum's underlying type is int; for example, a boxed BackPackFull becomes 6.
        /// </summary>
        private void SetOpenCallBack(object parameter)
        {
            SystemTipEnum tip = (SystemTipEnum)(int)parameter;
            RefreshView(tip);
        }

        private void RefreshView(SystemTipEnum tip)
        {
            if (null != OnRefreshViewData)
                OnRefreshViewData(tip);
        }

        /// <summary>
        /// Linear scan for a message with the given index; an empty list returns false.
        /// </summary>
        private bool IsHaveMsg(List<SystemTipMessage> list, int indexId)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].index == indexId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Values run from 0 for Friend to 6 for BackPackFull in declaration order, and these are
        /// the ints SetOpenCallBack casts back from.
        /// </summary>
        public enum SystemTipEnum
        {
            Friend,
            Email,
            PvP,
            XuanShangTask,
            QiYuTanBao,
            RedAndBlue,  //红赢蓝输
            BackPackFull,
        }
    }

    /// <summary>
    /// One queued tip. Its index is the key the manager uses to drop duplicates and to remove
    /// entries. The QiYuTanBao and XuanShang adders store operation and level as 0 and name as
    /// empty.
    /// </summary>
    public class SystemTipMessage
    {
        public PictureSystemWindowManager.SystemTipEnum tip;
        public int index;
        public int operation;
        public int level;
        public string name;

        public SystemTipMessage(PictureSystemWindowManager.SystemTipEnum _tip, int _index, int _operation, int _level, string _name)
        {
            tip = _tip;
            index = _index;
            operation = _operation;
            level = _level;
            name = _name;
        }
    }
}
