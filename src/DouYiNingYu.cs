using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// The condense (凝羽) panel of the wing window, beside DouYiXiuLian: it shows the state of
/// DouYiWindowManager.ningYuMsgInfo. isClick lets the next condense request go out.
/// </summary>
public class DouYiNingYu
{
    private DouYiWindowData winData;
    private DouYiWindow window;

    public bool isClick = true;

    public DouYiNingYu(DouYiWindowData data, DouYiWindow win)
    {
        winData = data;
        window = win;
    }

    /// <summary>
    /// Shows the condensed wing's name; after a condense (isOpen false) a critical condense also
    /// shows the critical mark, which the window scales up and hides again.
    /// </summary>
    public void SetNingYuData(bool isOpen)
    {
        DouYiNingYuMsgInfo info = DouYiWindowManager.GetInstance().ningYuMsgInfo;
        if (info == null || window == null)
        {
            return;
        }
        Table_WindMakeContent content = TableManager.GetWindMakeContent(info.douYiID);
        if (content != null)
        {
            winData.dyName.text = content.name;
        }
        if (!isOpen && info.baoJi > 0)
        {
            winData.baoJi.transform.parent.gameObject.SetActive(true);
        }
    }
}
