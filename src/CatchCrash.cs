using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Crash log. Main adds it at start and gives it the Android plugin. onCatchLog records a caught
/// exception: it goes to the error log and is appended, with the build version and time, to
/// crash.txt under persistentDataPath, and handed to the plugin.
/// </summary>
public class CatchCrash : MonoBehaviour
{
    private static CatchCrash instance = null;
    private static readonly object fileLock = new object();

    /// <summary>
    /// Build version of the package (second line of the resource config).
    /// </summary>
    public static string buildver = string.Empty;

    public TSAndroidPlugin TsPlugin;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Safe to call from worker threads (decompression, table reading).
    /// </summary>
    public static void onCatchLog(string log)
    {
        Debug.LogError(log);
        string line = string.Format("[{0}] {1} {2}", buildver, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), log);
        lock (fileLock)
        {
            try
            {
                File.AppendAllText(Path.Combine(Application.persistentDataPath, "crash.txt"), line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
        }
        if (instance != null && instance.TsPlugin != null)
        {
            instance.TsPlugin.Call("onCatchLog", line);
        }
    }
}
