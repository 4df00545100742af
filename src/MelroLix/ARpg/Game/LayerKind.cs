namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色模型所在的渲染层（主摄像机对这些层做 30 米剔除）。
    /// </summary>
    public enum LayerKind
    {
        NpcUnit = 27,
        MonsterUnit = 28,
    }
}
