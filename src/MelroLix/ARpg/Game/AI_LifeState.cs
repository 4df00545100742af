namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色生命状态（SpiritInfo.LifeState），0 是正常存活。
    /// </summary>
    public enum AI_LifeState
    {
        LIFESTATE_ROOTSURVIVAL = 0,
    }
}
