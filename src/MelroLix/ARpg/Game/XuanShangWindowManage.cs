using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The bounty system: the players whose stars can be raised (starInfo, by id), the saved
    /// thanks (saveInfo, by rid), the bounty tasks and the window showing them.
    /// </summary>
    public class XuanShangWindowManage : BaseUIWindowManager
    {
        private static XuanShangWindowManage instance;
        private XuanShangWindow window;
        private XuanShangWindowData data;
        private int openPage;

        public Dictionary<int, XuanShangStarInfo> starInfo = new Dictionary<int, XuanShangStarInfo>();
        public Dictionary<int, XuanShangSaveInfo> saveInfo = new Dictionary<int, XuanShangSaveInfo>();
        public List<XuanShangTaskList> xuanShangTaskList = new List<XuanShangTaskList>();
        /// <summary>
        /// How many thanks are left to give.
        /// </summary>
        public int lostThankNum;

        public static XuanShangWindowManage GetInstance()
        {
            if (instance == null)
            {
                instance = new XuanShangWindowManage();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/XuanshangWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
        }

        /// <summary>
        /// Opens the window on page 0 (stars) or 1 (saved), or turns an open window to it.
        /// </summary>
        public void OpenToPage(int page)
        {
            openPage = page;
            if (LoadOver && window != null)
            {
                window.ShowPage(page);
                return;
            }
            Open();
        }

        /// <summary>
        /// The bounty task counts changed: the star page is filled again.
        /// </summary>
        public void rev65041()
        {
            if (window != null)
            {
                window.SetStarData(3, -1);
            }
        }

        /// <summary>
        /// The server opens the window; it shows the star page. The values sent with it are not
        /// shown.
        /// </summary>
        public void rev65045(byte type, byte state, int value1, int value2)
        {
            OpenToPage(0);
        }

        /// <summary>
        /// A star entry was removed (0), updated (1) or added (2).
        /// </summary>
        public void rev65050(int type, int id)
        {
            if (window != null)
            {
                window.SetStarData(type, id);
            }
        }

        /// <summary>
        /// A saved entry was removed (0), updated (1) or added (2).
        /// </summary>
        public void rev65051(int type, int rid)
        {
            if (window != null)
            {
                window.SetSaveData(type, rid);
            }
        }

        /// <summary>
        /// Thanks the player of a saved entry.
        /// </summary>
        public void send65039(int id, int id2)
        {
            RequestCommand command = new RequestCommand();
            command.add(65039);
            command.add(id);
            command.add(id2);
            Net.VSendMessage(command);
        }

        /// <summary>
        /// Raises a player's star; autoBuy 1 buys the item it needs.
        /// </summary>
        public void send65040(byte autoBuy, int id)
        {
            RequestCommand command = new RequestCommand();
            command.add(65040);
            command.add(autoBuy);
            command.add(id);
            Net.VSendMessage(command);
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<XuanShangWindowData>(m_aObj);
                tm = data;
                window = new XuanShangWindow();
                window.Init(data);
                AddWindowToList(window);
                window.ShowPage(openPage);
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            RemoveWindowFromList(window);
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
        }
    }
}
