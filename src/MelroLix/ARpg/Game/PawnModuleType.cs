namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 资源加载完成回调里的模块类型，1 是角色本体模型。
    /// </summary>
    public enum PawnModuleType
    {
        PMT_BASE = 1,
    }
}
