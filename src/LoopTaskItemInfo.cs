/// <summary>
/// Carries one reward entry's item id, count and bind flag.
/// </summary>
public class LoopTaskItemInfo
{
    public int itemId;
    public int itemNum;
    public bool isbind;
}
