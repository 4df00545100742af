using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;

/// <summary>
/// The adventure window: which page it opens on, the book's chapters and biographies, and the
/// requests of its pages.
/// </summary>
public class QiYuWindowManager : BaseUIWindowManager
{
    private static QiYuWindowManager instance;
    public QiYuWindow window;
    private QiYuWindowData data;
    private int openPage;

    public List<BookContent> chapterInfo = new List<BookContent>();
    public List<BookContent> biographyInfo = new List<BookContent>();
    /// <summary>
    /// Set while the treasure hunt page opens on the keys given back, so its main panel starts
    /// hidden.
    /// </summary>
    public bool isOpenQiYuTanBao;

    public static QiYuWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new QiYuWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/QiyuWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
    }

    /// <summary>
    /// Opens the window on the lamp page, the main window's entry.
    /// </summary>
    public void OpenPanel()
    {
        OpenToPage(QiYuWindow.PAGE_SHEN_DENG);
    }

    public void OpenToShenDeng()
    {
        OpenToPage(QiYuWindow.PAGE_SHEN_DENG);
    }

    public void OpenToTanBao()
    {
        OpenToPage(QiYuWindow.PAGE_TAN_BAO);
    }

    public void OpenToZhanBu()
    {
        OpenToPage(QiYuWindow.PAGE_TA_LUO);
    }

    /// <summary>
    /// Opens the book, where the beauties' biographies are.
    /// </summary>
    public void OpenToHongYan()
    {
        OpenToPage(QiYuWindow.PAGE_BOOK);
    }

    /// <summary>
    /// Opens the treasure hunt on the keys given back.
    /// </summary>
    public void OpenToQiYuTanBaoBackItem()
    {
        isOpenQiYuTanBao = true;
        OpenToPage(QiYuWindow.PAGE_TAN_BAO);
    }

    private void OpenToPage(int page)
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
    /// Lights the lamp once (0) or ten times (1).
    /// </summary>
    public void send69125(int times)
    {
        Send(69125, times);
    }

    /// <summary>
    /// Takes the lamp's bonus copper.
    /// </summary>
    public void send69127()
    {
        Send(69127);
    }

    /// <summary>
    /// Asks for the treasure hunt page.
    /// </summary>
    public void send69129()
    {
        Send(69129);
    }

    /// <summary>
    /// Opens a treasure box.
    /// </summary>
    public void send69131(int id)
    {
        Send(69131, id);
    }

    /// <summary>
    /// Asks for the friends a key can be given to.
    /// </summary>
    public void send69133()
    {
        Send(69133);
    }

    /// <summary>
    /// Asks for the keys given to the player.
    /// </summary>
    public void send69135()
    {
        Send(69135);
    }

    /// <summary>
    /// Gives keys to the listed players; state 1 pays diamonds, 0 uses the free keys.
    /// </summary>
    public void send69137(List<int> roleIds, int state)
    {
        RequestCommand command = new RequestCommand();
        command.add(69137);
        command.add((byte)state);
        command.add(roleIds.Count);
        for (int i = 0; i < roleIds.Count; i++)
        {
            command.add(roleIds[i]);
        }
        Net.VSendMessage(command);
    }

    /// <summary>
    /// Gives back a key given to the player.
    /// </summary>
    public void send69139(int id)
    {
        Send(69139, id);
    }

    /// <summary>
    /// Turns the tarot card at pos.
    /// </summary>
    public void send69143(int pos)
    {
        Send(69143, pos);
    }

    /// <summary>
    /// Asks for the rewards of a book chapter (answered by 120001).
    /// </summary>
    public void RequestBookAwardInfo(int chapterID)
    {
        Send(120000, chapterID);
    }

    /// <summary>
    /// Takes the rewards of a book chapter (answered by 120003).
    /// </summary>
    public void RequestAcceptAwards(int chapterID)
    {
        Send(120002, chapterID);
    }

    /// <summary>
    /// The book's chapters and biographies are those held here; the book shows them again.
    /// </summary>
    public void RequestBookBaseInfo()
    {
        if (window != null && openPage == QiYuWindow.PAGE_BOOK)
        {
            window.ShowPage(QiYuWindow.PAGE_BOOK);
        }
    }

    /// <summary>
    /// Reading a collected page: the page's text is in the item table, so nothing is asked.
    /// </summary>
    public void RequestReadBookPage(int pageID)
    {
    }

    private void Send(int cmd, params int[] values)
    {
        RequestCommand command = new RequestCommand();
        command.add(cmd);
        for (int i = 0; i < values.Length; i++)
        {
            command.add(values[i]);
        }
        Net.VSendMessage(command);
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<QiYuWindowData>(m_aObj);
            tm = data;
            window = new QiYuWindow();
            window.SetPageData(UIObject.AddAndCreateConnection<QiYuTanBaoWindowData>(m_aObj),
                UIObject.AddAndCreateConnection<QiYuTaLuoWindowData>(m_aObj),
                UIObject.AddAndCreateConnection<QiYuBookWindowData>(m_aObj));
            window.Init(data);
            AddWindowToList(window);
            window.ShowPage(openPage);
        }
        OnOpenCallBack();
    }

    public override void Close()
    {
        RemoveWindowFromList(window);
        if (window != null)
        {
            window.Close(true);
        }
        base.Close();
        if (window != null)
        {
            window.Clean();
            window = null;
        }
        data = null;
        isOpenQiYuTanBao = false;
    }
}
