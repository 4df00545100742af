/// <summary>
/// Instance ids whose lucky wheel shows a drop table of its own.
/// </summary>
public enum MrpgMapId
{
    PAOHUO = 51,        //炮火
    PAOHUO2 = 53,       //炮火(二)
    REXUEJITANG = 54,   //热血祭坛
    LINGLONG = 55,      //玲珑
}
