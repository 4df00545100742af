/// <summary>
/// Reasons a head bar name is coloured; HealthBarManager keeps one flag per reason.
/// </summary>
public enum NameColorTypeEnum
{
    NAME_COLOR_NORMAL = 0,  //普通
    NAME_COLOR_SELF = 1,    //自己
    NAME_COLOR_TEAM = 2,    //队友
    NAME_COLOR_FAMILY = 3,  //家族成员
    NAME_COLOR_RED = 4,     //红名
}
