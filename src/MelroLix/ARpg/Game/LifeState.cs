namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色生命状态（SpiritInfo.LifeState）：0 活着，1 死亡，2 自动复活后。
    /// </summary>
    public static class LifeState
    {
        public const int ALIVE = 0;
        public const int ALIVEAUTORELIVE = 2;
    }
}
