namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// Model table (npclist) ids of effects shown over the scene.
    /// </summary>
    public enum ModelShowType
    {
        TanHaoEffect = 20034,   //探索任务的叹号特效
    }
}
