/*
 * Keeps one shared mail window and switches between its list, read, write and contact pages over
 * the mails in the player's mail dictionary. Open stores the wanted page, mail id and receiver
 * first, then either redraws the loaded window at once or starts loading it; LoadResObjOk builds
 * the window and draws that stored page. Update calls from outside redraw only while the window's
 * data exists, and Close drops it.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The mail window and its pages (MAIL): the mail list, reading, writing and contacts. The
    /// mails are PlayerGameInfo.emailDic.
    /// </summary>
    public class MailWindowManager : BaseUIWindowManager
    {
        private static MailWindowManager instance;
        private MailWindow window;
        private MailWindowData data;
        private MAIL openPage;
        /// <summary>
        /// Kept between opens, so AddGoodsToAccessoryUI reopens the write page with the last
        /// receiver; Open turns null into empty.
        /// </summary>
        private string receiverName = string.Empty;
        private int mailId;

        public static MailWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new MailWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/MailWindow";
            FullScreen = true;
            LoadDiKuangWindow = true;
        }

        /// <summary>
        /// Opens the window on page; for Write, receiverName fills the receiver; for Read, mailId
        /// is the mail shown.
        /// </summary>
        public void Open(MAIL page, string receiverName = "", int mailId = 0)
        {
            // Stored before loading because LoadResObjOk reads these fields when the asset
            // arrives, not the call's arguments.
            openPage = page;
            this.mailId = mailId;
            this.receiverName = receiverName == null ? string.Empty : receiverName;
            // With the window already loaded only the page switches; otherwise Open() loads it and
            // ShowPage runs from LoadResObjOk.
            if (LoadOver && data != null)
            {
                ShowPage();
                return;
            }
            Open();
        }

        /// <summary>
        /// The goods chosen in a tip are to go with a mail: the write page shows.
        /// </summary>
        public void AddGoodsToAccessoryUI()
        {
            Open(MAIL.Write, receiverName);
        }

        /// <summary>
        /// A mail was read or its goods taken.
        /// </summary>
        public void UpdateReadState(int mailId, bool isRead, bool isExtract)
        {
            MailInfo mail;
            // An id missing from emailDic changes nothing, yet the page still redraws.
            if (PlayerGameInfo.GetInst().emailDic.TryGetValue(mailId, out mail))
            {
                mail.isRead = isRead;
                mail.isExtract = isExtract;
            }
            // data is null before loading ends and after Close, so no page is drawn then.
            if (data != null)
            {
                ShowPage();
            }
        }

        /// <summary>
        /// Mails were deleted: the list shows again.
        /// </summary>
        public void UpdateUIOfDelMail()
        {
            if (data != null)
            {
                openPage = MAIL.MailList;
                ShowPage();
                // The empty-mail tip is shown only when no mail is left, for example after the
                // last one is deleted.
                data.mailListUI.noMailTipObj.SetActive(PlayerGameInfo.GetInst().emailDic.Count == 0);
            }
        }

        private void ShowPage()
        {
            // Exactly one page object stays active; openPage Read, for example, leaves only
            // readMailUI shown. Contact only switches its object on.
            data.mailListUI.currentUIObj.SetActive(openPage == MAIL.MailList);
            data.readMailUI.currentUIObj.SetActive(openPage == MAIL.Read);
            data.writeListUI.currentUIObj.SetActive(openPage == MAIL.Write);
            data.contactUI.currentUIObj.SetActive(openPage == MAIL.Contact);
            if (openPage == MAIL.Write)
            {
                data.writeListUI.receiverNameInput.value = receiverName;
            }
            if (openPage == MAIL.MailList)
            {
                window.ShowMailList();
            }
            if (openPage == MAIL.Read)
            {
                window.ShowReadMail(mailId);
            }
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // If loading gave no object, data stays null and later updates skip ShowPage, but the
            // open callback still runs.
            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<MailWindowData>(m_aObj);
                tm = data;
                window = new MailWindow();
                window.Init(data);
                AddWindowToList(window);
                ShowPage();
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
            // With data cleared, the next Open loads the window again instead of redrawing.
            data = null;
        }
    }
}
