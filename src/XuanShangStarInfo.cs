/// <summary>
/// One bounty star (65048, 65050): id, name, level and how many of its stars are lit.
/// </summary>
public class XuanShangStarInfo
{
    public int id;
    public string name;
    public int lv;
    public byte starLV;
}
