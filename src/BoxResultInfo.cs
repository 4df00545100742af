/// <summary>
/// What one opened box gave: the item and how many.
/// </summary>
public class BoxResultInfo
{
    public int item_id;
    public int item_count;
}
