/// <summary>
/// Finish-condition kinds (OptType) of tasks whose tracker click opens a window instead of
/// pathing: the DouHun window, or the reinforcement and weapon pages.
/// </summary>
public enum NpcShopDialogType
{
    BY_DOUHUN = 11,             //斗魂练习
    BY_ITEMMAKE_SKILL = 12,     //请求增援
    BY_ITEMMAKE_PRE = 13,       //武器
}
