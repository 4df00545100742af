/// <summary>
/// One published bounty (65049): its id, its state (2 taken), the star, the role that took it,
/// the description and whether it was thanked for (0 not yet, 1 thanked).
/// </summary>
public class XuanShangSaveInfo
{
    public int rid;
    public byte type;
    public byte upStar;
    public int roleID;
    public string name;
    public int lv;
    public string desc;
    public byte isThank;
}
