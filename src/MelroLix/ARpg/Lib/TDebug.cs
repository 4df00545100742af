/*
 * Logging switch over ZLog: every method forwards to ZLog only when ENABLE_TDebug_LOG is true,
 * which it is not by default, and otherwise does nothing. The overloads taking a
 * UnityEngine.Object context drop it, and exceptions are written through ZLog.LogError.
 */
using System;
using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    public static class TDebug
    {
        /// <summary>
        /// Public, static and writable, so any code can turn all logging on or off at run time.
        /// </summary>
        public static bool ENABLE_TDebug_LOG = false;

        /// <summary>
        /// Joins the arguments with no separator, so Log("hp=", 5) writes "hp=5". A call with a
        /// single string or other non-array argument binds to Log(object) instead.
        /// </summary>
        public static void Log(params object[] logs)
        {
            string str = String.Empty;
            // The text is concatenated before the switch is checked; a null element adds nothing
            // to it.
            for (int i = 0; i < logs.Length; i++)
            {
                str += logs[i];
            }

            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.Log(str);
        }

        public static void Log(object message)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.Log(message);
        }

        public static void Log(object message, UnityEngine.Object context)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.Log(message);
        }

        public static void LogError(object message)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.LogError(message);
        }

        public static void LogError(object message, UnityEngine.Object context)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.LogError(message);
        }

        public static void LogException(Exception exception)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.LogError(exception);
        }

        public static void LogException(Exception exception, UnityEngine.Object context)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.LogError(exception);
        }

        /// <summary>
        /// Warnings go through ZLog.LogWarning and are silenced by the same switch as every other
        /// level.
        /// </summary>
        public static void LogWarning(object message)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.LogWarning(message);
        }

        public static void LogWarning(object message, UnityEngine.Object context)
        {
            if (ENABLE_TDebug_LOG == false)
            {
                return;
            }

            ZLog.LogWarning(message);
        }
    }
}
