/// <summary>
/// Details of a friend asked for from the friend window: combat power, family, line and map.
/// </summary>
public class GoodFriendPlayerDataVo
{
    public int fighrNum;    //战斗力
    public string home;     //家族
    public string line;     //所在线
    public string mapDate;  //所在地图
}
