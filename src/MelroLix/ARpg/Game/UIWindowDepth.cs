namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Depth levels a window manager gives its panels (nUIdepth).
    /// </summary>
    public static class UIWindowDepth
    {
        public const int _3 = 3;
    }
}
