namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 碰撞检测用的层：地面层用来把坐标贴到地表，HITCEIL 是选中光圈所在层。
    /// </summary>
    public enum ECOL_LAYER
    {
        ECOL_HUMAN_HITCEIL = 11,
        ECOL_HUMAN_GROUND = 12,
    }
}
