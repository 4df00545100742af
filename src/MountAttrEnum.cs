/// <summary>
/// Attribute keys of a mount (property ids, as ResourcesManager.GetPropertyName names them).
/// </summary>
public enum MountAttrEnum
{
    MOUNT_ALL_ATT = 1,      //攻击
    MOUNT_ALL_DEFENCE = 2,  //防御
    MOUNT_ALL_HP = 9,       //生命上限
    MOUNT_ALL_MP = 10,      //法力上限
    MOUNT_MOVE_SPEED = 13,  //移动速度
    MOUNT_ALL_FORCE = 300,  //战斗力
}
