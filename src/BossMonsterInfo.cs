/// <summary>
/// A boss of a map as the map config lists it: the map, the monster, its kind (0 big boss,
/// 1 small boss, otherwise a box monster), its tile and whether the map window shows it (1).
/// </summary>
public class BossMonsterInfo
{
    public int mapId;
    public int monsterId;
    public int type;
    public int x;
    public int y;
    public int showFlag;
}
