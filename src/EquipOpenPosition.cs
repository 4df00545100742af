/// <summary>
/// Index in EquipWindowManager.equipOpenPartStatus of each equipment function.
/// </summary>
public enum EquipOpenPosition
{
    WuQi = 0,   //神兵(强化)
}
