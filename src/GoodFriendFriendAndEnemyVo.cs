/// <summary>
/// A friend or an enemy (仇人) in the friend list, as the server sends it.
/// </summary>
public class GoodFriendFriendAndEnemyVo
{
    public int id;
    public string name;
    public byte jobType;            //职业
    public short lv;
    public bool isFriend;           //好友，否则为仇人
    public bool isLine;             //在线
    public int lineId;              //所在线，100为跨服
    public string mapName;          //所在地图
    public byte douqiGiveStatus;    //今天已赠送斗气(1)
    public byte douqiAcceptStatus;  //有可领取的斗气(1)
}
