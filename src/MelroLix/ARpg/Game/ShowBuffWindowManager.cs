/*
 * Shows one buff's name, icon and description in a popup, using the buffId field. Open(int) stores
 * the id and returns when TableManager has no row for it; otherwise it refreshes the open window
 * or starts a load. LoadResObjOk then builds the window and data component and calls InitShowBuff,
 * which fills the labels and stretches a collider so that a click on it closes the popup. Close
 * removes the window and unloads the ShowBuff sound and icon resources.
 */
using MelroLix;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class ShowBuffWindowManager : BaseUIWindowManager
    {
        private ShowBuffWindow window;
        private ShowBuffWindowData data;
        
        /// <summary>
        /// InitShowBuff reads this on each fill; in this class only Open(int) sets it.
        /// </summary>
        public int buffId;

        public static ShowBuffWindowManager GetInstance()
        {
            if (UIManager.showBuffWindowManager == null)
            {
                UIManager.showBuffWindowManager = new ShowBuffWindowManager();
                UIManager.showBuffWindowManager.VInit();
            }
            return UIManager.showBuffWindowManager;
        }

        public override void VInit()
        {
            base.VInit();

            strWindowName = "UI/ShowBuffWindow";
            LoadDiKuangWindow = false;
            nUIdepth = 8;
            WindowType = UIWindowType.SHOW_BUFF;
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter,info);
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter,isPoolRes);

            if (null != m_aObj)
            {
                window = new ShowBuffWindow();
                data = UIObject.AddAndCreateConnection<ShowBuffWindowData>(m_aObj);
                tm = data;

                window.Init(data);
                AddWindowToList(window);

                InitShowBuff();
            }
            // The open callback runs even when m_aObj is null and nothing was built.
            OnOpenCallBack();
        }

        /// <summary>
        /// Example: Open(12) with no table row for 12 leaves buffId set to 12 but opens and
        /// refreshes nothing.
        /// </summary>
        public void Open(int buff_id)
        {
            buffId = buff_id;

            Table_BuffEffectContent buff_table = TableManager.GetBuffInfo(buffId);
            if (buff_table == null)
            {
                return;
            }

            // Already open: refill in place with the new id; otherwise the load ends in
            // LoadResObjOk, which calls InitShowBuff.
            if (GetInstance().IsOpen)
            {
                InitShowBuff();
            }
            else
            {
                GetInstance().Open();
            }
        }

        private void InitShowBuff()
        {
            // Before loading completes and after Close, data is null, so the call does nothing and
            // the load path fills the window later.
            if (data == null || data.bCollider == null)
            {
                return;
            }

            // The collider is 300 units larger than the screen in each direction; for example,
            // 1920x1080 gives 2220x1380, so it covers the whole view. Assigning onClick replaces
            // the earlier handler, so repeated refreshes do not add more close handlers.
            data.bCollider.size = new Vector3(Screen.width + 300, Screen.height + 300);
            UIEventListener.Get(data.bCollider.gameObject).onClick = delegate(GameObject go)
            {
                Close();
            };

            Table_BuffEffectContent table = TableManager.GetBuffInfo(buffId);
            if (table != null)
            {
                data.currentObj.SetActive(true);
                // The bracketed hex prefix is an NGUI color tag applied to the label text.
                data.buffNameLbl.text = string.Format("{0}{1}", "[b0f5ff]", table.name);
                IconManager.SetIcon(ResourcesReferenceTypeEnum.ShowBuff, data.buffIconSpt, table.buffIcon, false);
                data.buffDesLbl.text = string.Format("{0}{1}", "[3cadd2]", table.desc);
            }
        }

        public override void Close()
        {
            // The window is unregistered and the sound is unloaded before base.Close; the window
            // is cleaned afterwards, and the icon resources are released last.
            RemoveWindowFromList(window);
            SoundManager.UnLoadSoundRes(WindowSoundSource.ShowBuff);
            base.Close();
            if (window != null)
            {
                window.Clean();
                window = null;
            }
            data = null;
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.ShowBuff);
        }


    }

}
