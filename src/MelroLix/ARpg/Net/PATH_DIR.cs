namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The 4-bit direction code of one path step, as LandBattleNetLogic.GetDir writes it and
    /// NetViewBack.GetPathPosition reads it (y grows downward).
    /// </summary>
    public enum PATH_DIR
    {
        DOWNLEFT = 0,
        DOWN = 1,
        DOWNRIGHT = 2,
        RIGHT = 3,
        UPRIGHT = 4,
        UP = 5,
        UPLEFT = 6,
        LEFT = 7,
    }
}
