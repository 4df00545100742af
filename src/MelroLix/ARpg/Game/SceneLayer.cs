namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 场景层号，ACT_GROUND 是角色站立的地面层（与 ECOL_LAYER.ECOL_HUMAN_GROUND 同为 12）。
    /// </summary>
    public static class SceneLayer
    {
        public const int ACT_GROUND = 12;
    }
}
