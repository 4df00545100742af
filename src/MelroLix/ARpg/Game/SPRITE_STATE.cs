namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// SpiritInfo.SPRITE_SPECIAL_STATE 的下标（同 PLAYER_STATE）：1 禁止使用技能，轻功中设置，不能发起攻击。
    /// </summary>
    public enum SPRITE_STATE
    {
        QINGONG = 1,
    }
}
