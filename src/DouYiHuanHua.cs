using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// The transform (幻化) panel of the wing window: it shows the wing the player wears now.
/// </summary>
public class DouYiHuanHua
{
    private DouYiWindowData winData;

    public DouYiHuanHua(DouYiWindowData data)
    {
        winData = data;
    }

    /// <summary>
    /// Shows the worn wing: wid is its model and mid its wing make id (18006). On opening the
    /// panel (isChange false, no wing given) the name stays as it is.
    /// </summary>
    public void SetData(int wid, int mid, bool isChange)
    {
        if (!isChange || mid == 0)
        {
            return;
        }
        Table_WindMakeContent content = TableManager.GetWindMakeContent(mid);
        if (content != null)
        {
            winData.dyName.text = content.name;
        }
    }
}
