namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色类型，与 SpiritInfo.Type 比较：怪物 2，掉落物（SimpleActor）5。
    /// </summary>
    public enum ACTOR_TYPE
    {
        TYPE_MONSTER = 0x02,
        TYPE_SIMPLE = 0x05,
    }
}
