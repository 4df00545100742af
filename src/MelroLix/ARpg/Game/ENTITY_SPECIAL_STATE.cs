namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// SpiritInfo.SPRITE_SPECIAL_STATE 的下标（同 PLAYER_STATE）：1 禁止使用技能，变猴时设置。
    /// </summary>
    public enum ENTITY_SPECIAL_STATE
    {
        isMonkey = 1,
    }
}
