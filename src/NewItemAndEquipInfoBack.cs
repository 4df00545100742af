/// <summary>
/// A new item (type 0) or better equipment (type 1) the left notice offers to use: its item,
/// backpack position, unique id and the battle power it adds.
/// </summary>
public class NewItemAndEquipInfoBack
{
    public int type;
    public int modelID;
    public int position;
    public string uniqueID;
    public int zhanLiChange;
}
