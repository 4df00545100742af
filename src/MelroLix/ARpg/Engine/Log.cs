using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Engine log: a category and message parts, written through TDebug.
    /// </summary>
    public static class Log
    {
        public static void LogOut(CommonLogType type, params object[] messages)
        {
            TDebug.Log(string.Format("[{0}] {1}", type, string.Join(" ", messages)));
        }
    }
}
