namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 一种类型（SpiritInfo.Type）的全部角色，ActorsManager 按类型各保存一个。
    /// </summary>
    public class ActorList<T> : SimpleList<T> where T : Actor
    {
    }
}
