using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    /// <summary>
    /// The log sink behind TDebug: writes to the Unity log at the matching level.
    /// </summary>
    public static class ZLog
    {
        /// <summary>
        /// On-screen log switch, toggled with F1 in Main.
        /// </summary>
        public static bool enableGUI = false;

        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }
    }
}
