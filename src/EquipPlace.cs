/// <summary>
/// Worn slots whose item changes the player's avatar (item positions, as eEquip).
/// </summary>
public enum EquipPlace
{
    MIAN_SHA = 0,   //武器外观
    MAO_ZI = 1,     //帽子
    YI_FU = 2,      //衣服
    KU_ZI = 3,      //裤子
}
