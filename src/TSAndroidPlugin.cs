using UnityEngine;

/// <summary>
/// Handle to an object on the Java side of the Android player: the game's plugin, or the current
/// activity, called by method name. The player this client runs in has no Java side, so a call
/// reaches nothing; it is logged. The activity's exitGame (the back key, Main.Update) hands the
/// back key back to the game's own dialog, AndroidBackWindow, as a player without a platform exit
/// dialog does.
/// </summary>
public class TSAndroidPlugin
{
    private static TSAndroidPlugin plugin = null;
    private static TSAndroidPlugin activity = null;

    private readonly string javaObject;

    private TSAndroidPlugin(string javaObject)
    {
        this.javaObject = javaObject;
    }

    public static TSAndroidPlugin GetTSAndroidPlugin()
    {
        if (plugin == null)
        {
            plugin = new TSAndroidPlugin("TSAndroidPlugin");
        }
        return plugin;
    }

    public static TSAndroidPlugin GetCurrentActivity()
    {
        if (activity == null)
        {
            activity = new TSAndroidPlugin("currentActivity");
        }
        return activity;
    }

    public void Call(string methodName, params object[] args)
    {
        Debug.Log(string.Format("{0}.{1}: no Java side in this player", javaObject, methodName));
        if (this == activity && methodName == "exitGame")
        {
            AndroidBackWindowManager.GetInstance().Open();
        }
    }
}
