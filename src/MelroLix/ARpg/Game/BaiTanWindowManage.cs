using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player market stall (摆摊): the stall the server reports, the stall being looked at,
    /// shell prices and chat links, and the window showing them.
    /// </summary>
    public class BaiTanWindowManage : BaseUIWindowManager
    {
        private static BaiTanWindowManage instance;
        private BaiTanWindowData data;

        /// <summary>
        /// The player's own stall (100004).
        /// </summary>
        public BaiTanTanWeiBaseInfo tanWeiInfo;
        /// <summary>
        /// The stall being looked at (100006).
        /// </summary>
        public BaiTanOneTanWeiInfo oneTanWeiInfo;
        /// <summary>
        /// The goods list last sent (100018).
        /// </summary>
        public object goodsInfo;
        /// <summary>
        /// A stall shared in chat (100024).
        /// </summary>
        public BaiTanToChatInfo chatInfo;
        /// <summary>
        /// The shells on sale (100027, 100029).
        /// </summary>
        public BaiTanShellBaseInfo shellInfo;
        /// <summary>
        /// Ids of the stall entries taken off (100038).
        /// </summary>
        public List<int> removedIds = new List<int>();
        /// <summary>
        /// Which button of an item tip opened the stall: 0 or 1.
        /// </summary>
        public int tipsType;

        public static BaiTanWindowManage GetInstance()
        {
            if (instance == null)
            {
                instance = new BaiTanWindowManage();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/BaitanWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
        }

        /// <summary>
        /// A stall button of an item tip: the stall opens, or stays open, for the item.
        /// </summary>
        public void TipsBtnClick(int type)
        {
            tipsType = type;
            if (!IsOpen)
            {
                Open();
            }
        }

        public void rev100004(BaiTanTanWeiBaseInfo info)
        {
            tanWeiInfo = info;
        }

        public void rev100006(BaiTanOneTanWeiInfo info)
        {
            oneTanWeiInfo = info;
        }

        /// <summary>
        /// The stall was reset: what was known of it is dropped.
        /// </summary>
        public void rev100010()
        {
            tanWeiInfo = null;
            removedIds.Clear();
        }

        public void rev100018(object info)
        {
            goodsInfo = info;
        }

        public void rev100024(BaiTanToChatInfo info)
        {
            chatInfo = info;
        }

        public void rev100027(BaiTanShellBaseInfo info)
        {
            shellInfo = info;
        }

        public void rev100029(BaiTanShellBaseInfo info)
        {
            shellInfo = info;
        }

        public void rev100038(int removeID)
        {
            removedIds.Add(removeID);
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<BaiTanWindowData>(m_aObj);
                tm = data;
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            base.Close();
            data = null;
        }
    }
}
