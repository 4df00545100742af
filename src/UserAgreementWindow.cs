/*
 * Displays the text held by the UserAgreementManager singleton, with controls that depend on its
 * currTextId: id 1 is a paged text with agree, disagree and arrow buttons, while ids 2 and 3 are
 * single-screen notices closed by an acknowledge button. The window keeps no page state of its
 * own. The current page index and page list live on the manager, so ShowTxtOnScreen must run to
 * reset the page and bind the buttons before the arrows are used. Agreeing closes through the
 * manager and records HasAgree in PlayerPrefs, while disagreeing or closing during id 1 quits the
 * application.
 */
using System;
using ZLib;
using UnityEngine;
using System.Linq;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Game;

public class UserAgreementWindow : UIWindow
{
    /// <summary>
    /// Typed view of the Window passed to Init; every label and button is reached through it, so
    /// Init must run before ShowTxtOnScreen.
    /// </summary>
    private UserAgreementWindowData data;

    public UserAgreementWindow()
        : base()
    {

    }

    public override void Init(Window dat)
    {
        // A direct cast, so passing any other Window type throws InvalidCastException here.
        data = (UserAgreementWindowData)dat;
        base.Init(data);
    }

    public void ShowTxtOnScreen()
    {
        // Restarts at the first page each time the text is shown, so arrows never continue from a
        // page left over from an earlier display.
        UserAgreementManager.GetInst().currPageOnShow = 0;
        // Ids 1 and 2 read page 0 of the manager's page list and id 3 reads the single actUpdates
        // string; any other id leaves the label, buttons and title as they were.
        if ((UserAgreementManager.GetInst().currTextId == 1) || (UserAgreementManager.GetInst().currTextId == 2))
        {
            data.currTextOnPageLbl.text = UserAgreementManager.GetInst().text[UserAgreementManager.GetInst().currPageOnShow];
        }
        else if ((UserAgreementManager.GetInst().currTextId == 3))
        {
            data.currTextOnPageLbl.text = UserAgreementManager.GetInst().actUpdates;
        }


        ShowAndHideBtns();
        SetTitleLbl();
    }

    private void SetTitleLbl()
    {
        // An id outside 1 to 3 keeps whatever title the label already had.
        switch (UserAgreementManager.GetInst().currTextId)
        {
            case 1:
                data.titleLbl.text = StringUtil.GetText("Điều khoản người dùng");
                break;

            case 2:
                data.titleLbl.text = StringUtil.GetText("Cập nhật thông báo");
                break;

            case 3:
                data.titleLbl.text = StringUtil.GetText("Hoạt động");
                break;
        }
    }

    private void ShowAndHideBtns()
    {
        // Id 1 is the paged agreement: the arrows, page counter and agree/disagree pair are shown
        // and the acknowledge button hidden.
        if (UserAgreementManager.GetInst().currTextId == 1)
        {
            if (data.closeBtn != null)
            {
                // Close and disagree both go to OnClickCloseBtn, which quits the application, so
                // with id 1 agreeing is the only way to continue.
                UIEventListener.Get(data.closeBtn).onClick = this.OnClickCloseBtn;
            }
            if (data.disagreeBtn != null)
            {
                data.disagreeBtn.SetActive(true);
                UIEventListener.Get(data.disagreeBtn).onClick = this.OnClickCloseBtn;
            }

            if (data.agreeBtn != null)
            {
                data.agreeBtn.SetActive(true);
                UIEventListener.Get(data.agreeBtn).onClick = this.OnClickAgreeBtn;
            }


            if (data.leftArrowBtn != null)
            {
                data.leftArrowBtn.SetActive(true);
                UIEventListener.Get(data.leftArrowBtn).onClick = this.OnClickLeftArrowBtn;
            }

            if (data.rightArrowBtn != null)
            {
                data.rightArrowBtn.SetActive(true);
                UIEventListener.Get(data.rightArrowBtn).onClick = this.OnClickRightArrowBtn;
            }

            if (data.currPageLbl != null)
            {
                data.currPageLbl.gameObject.SetActive(true);
                // Shown one-based, e.g. page index 2 of a five-page list reads "3/5".
                data.currPageLbl.text = string.Format("{0}/{1}", UserAgreementManager.GetInst().currPageOnShow + 1,
                    UserAgreementManager.GetInst().text.Count);
            }

            if (data.knownBtn != null)
            {
                data.knownBtn.SetActive(false);
            }
        }
        else if (UserAgreementManager.GetInst().currTextId == 2 || UserAgreementManager.GetInst().currTextId == 3)
        {
            if (data.disagreeBtn != null)
            {
                data.disagreeBtn.SetActive(false);
            }
            if (data.agreeBtn != null)
            {
                data.agreeBtn.SetActive(false);
            }
            if (data.leftArrowBtn != null)
            {
                data.leftArrowBtn.SetActive(false);
            }
            if (data.rightArrowBtn != null)
            {
                data.rightArrowBtn.SetActive(false);
            }
            if (data.currPageLbl != null)
            {
                data.currPageLbl.gameObject.SetActive(false);
            }

            if (data.knownBtn != null)
            {
                data.knownBtn.SetActive(true);
                UIEventListener.Get(data.knownBtn).onClick = this.OnClickAgreeBtn;
            }


            if (data.closeBtn != null)
            {
                // Here close acts like acknowledge, so dismissing a notice also stores the
                // HasAgree flag.
                UIEventListener.Get(data.closeBtn).onClick = OnClickAgreeBtn;
            }
        }


    }

    private void OnClickCloseBtn(GameObject obj)
    {
        Application.Quit();
    }

    /// <summary>
    /// Closes through the manager, closes the lock screen if one is open, then persists HasAgree=1
    /// so the choice survives restarts.
    /// </summary>
    private void OnClickAgreeBtn(GameObject obj)
    {
        UserAgreementManager.GetInst().Close();
        if (LockSceneWindowManager.GetInstance().IsOpen)
        {
            LockSceneWindowManager.GetInstance().CloseLockScreen();
        }
        PlayerPrefs.SetInt("HasAgree", 1);
    }

    private void OnClickLeftArrowBtn(GameObject obj)
    {
        // At the first page, a system message is shown and the index is left unchanged, so it
        // never goes below 0.
        if (UserAgreementManager.GetInst().currPageOnShow == 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("已经是第一页"), false, false);
            return;
        }
        // Index is moved first, then both the page text and the counter are redrawn from it.
        UserAgreementManager.GetInst().currPageOnShow--;
        data.currTextOnPageLbl.text = UserAgreementManager.GetInst().text[UserAgreementManager.GetInst().currPageOnShow];

        data.currPageLbl.text = string.Format("{0}/{1}", UserAgreementManager.GetInst().currPageOnShow + 1,
                    UserAgreementManager.GetInst().text.Count);
    }

    private void OnClickRightArrowBtn(GameObject obj)
    {
        if (data == null)
        {
            return;
        }
        // At the last index (Count - 1), a message is shown instead of advancing, so the index
        // stays inside the list.
        if (UserAgreementManager.GetInst().currPageOnShow == UserAgreementManager.GetInst().text.Count - 1)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("已经是最后一页"), false, false);
            return;
        }
        UserAgreementManager.GetInst().currPageOnShow++;
        data.currTextOnPageLbl.text = UserAgreementManager.GetInst().text[UserAgreementManager.GetInst().currPageOnShow];
        data.currPageLbl.text = string.Format("{0}/{1}", UserAgreementManager.GetInst().currPageOnShow + 1,
                    UserAgreementManager.GetInst().text.Count);
    }
}
