namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 场景实体类型，与 SpiritInfo.Type 比较，编号同 ENUM_SPRITE_TYPE。
    /// </summary>
    public enum ENTITY_TYPE
    {
        TYPE_NPC = 0x04,      // NPC
        TYPE_ITEM = 0x08,     // 可采集物品
        TYPE_BARRIER = 0x0D,  // 机关障碍
    }
}
