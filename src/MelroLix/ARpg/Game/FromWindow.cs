namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The window another window was opened from, so it can return there.
    /// </summary>
    public enum FromWindow
    {
        DEFAULT,
        ROLE_WINDOW,
        ACTIVITY_WINDOW,
        FENGYUN_WINDOW,
        FUBEN_CALC,
        JIA_ZU_WINDOW,
        GOOD_FRIENDS_WINDOW,
        RANKING_WINDOW,
    }
}
