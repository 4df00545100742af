/// <summary>
/// Occupation of a role (SpiritInfo.Occupation); the model folders are named after it.
/// </summary>
public enum EOCCUPATION
{
    DS = 1,     //斗师
    YX = 2,     //游侠
    LR = 3,     //猎杀者
    FS = 4,     //元素师
}
