using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The adventure window and its four pages: the lamp (QiYuShenDeng), the treasure hunt
/// (QiYuTanBao), the tarot (QiYuTaLuo) and the collection book (QiYuBook). One page shows at a
/// time; the frame's back button closes the window.
/// </summary>
public class QiYuWindow : UIWindow
{
    public const int PAGE_SHEN_DENG = 0;
    public const int PAGE_TAN_BAO = 1;
    public const int PAGE_TA_LUO = 2;
    public const int PAGE_BOOK = 3;

    public QiYuWindowData winData;
    private QiYuTanBaoWindowData tanBaoData;
    private QiYuTaLuoWindowData taLuoData;
    private QiYuBookWindowData bookData;
    public QiYuShenDeng shenDeng;
    private QiYuTanBao tanBao;
    private QiYuTaLuo taLuo;
    private QiYuBook book;

    public override void Init(Window data)
    {
        winData = (QiYuWindowData)data;
        base.Init();
    }

    /// <summary>
    /// The data of the other pages, which the prefab carries beside winData.
    /// </summary>
    public void SetPageData(QiYuTanBaoWindowData tanBaoData, QiYuTaLuoWindowData taLuoData, QiYuBookWindowData bookData)
    {
        this.tanBaoData = tanBaoData;
        this.taLuoData = taLuoData;
        this.bookData = bookData;
    }

    /// <summary>
    /// Closes the page shown and shows page (PAGE_*).
    /// </summary>
    public void ShowPage(int page)
    {
        ClosePage();
        for (int i = 0; i < winData.pages.Count; i++)
        {
            winData.pages[i].SetActive(i == page);
        }
        switch (page)
        {
            case PAGE_TAN_BAO:
                tanBao = new QiYuTanBao(tanBaoData, this);
                break;
            case PAGE_TA_LUO:
                taLuo = new QiYuTaLuo(taLuoData, this);
                break;
            case PAGE_BOOK:
                book = new QiYuBook(bookData, this);
                book.InitLeftColumn();
                break;
            default:
                shenDeng = new QiYuShenDeng(winData, this);
                break;
        }
    }

    private void ClosePage()
    {
        if (shenDeng != null)
        {
            shenDeng.Close();
            shenDeng = null;
        }
        if (tanBao != null)
        {
            tanBao.Close();
            tanBao = null;
        }
        if (taLuo != null)
        {
            taLuo.Close();
            taLuo = null;
        }
        if (book != null)
        {
            book.Close();
            book = null;
        }
    }

    /// <summary>
    /// The frame's back button: closes the frame, and with it the adventure window.
    /// </summary>
    public void GoBack()
    {
        DiKuangWindowManager.GetInstance().OnClickClose(true);
    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        if (shenDeng != null)
        {
            shenDeng.FixedUpdateMethod();
        }
        if (tanBao != null)
        {
            tanBao.FixedUpdateMethod();
        }
        if (taLuo != null)
        {
            taLuo.FixedUpdateMethod();
        }
    }

    public override void Close(bool byuser)
    {
        ClosePage();
        base.Close(byuser);
    }

    public override void Clean()
    {
        base.Clean();
        winData = null;
        tanBaoData = null;
        taLuoData = null;
        bookData = null;
    }
}
