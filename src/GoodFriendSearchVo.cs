/// <summary>
/// A player found by the friend search.
/// </summary>
public class GoodFriendSearchVo
{
    public int id;
    public string name;
    public byte job;    //职业
    public short lv;
    public int line;    //所在线，0以下为不在线
}
