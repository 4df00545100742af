namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 精灵类型，与 SpiritInfo.Type 比较，编号同 ENUM_SPRITE_TYPE（怪物 2，NPC 4，可采集物 8）。
    /// </summary>
    public enum enSpriteType
    {
        EST_MONSTER = 0x02,      // 怪物
        EST_NPC = 0x04,          // NPC
        EST_PICKUP = 0x08,       // 采集物
        EST_ROBOT = 0x0B,        // 吐槽姬（镜像角色）
        EST_MINE = 0x0D,         // 矿
        EST_DECORATION = 0x14,   // 装饰物
    }
}
