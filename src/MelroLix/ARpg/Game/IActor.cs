namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 场景角色：Actor 与它的各种子类。
    /// </summary>
    public interface IActor
    {
    }
}
