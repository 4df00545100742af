using UnityEngine;

/// <summary>
/// Bridge to a launcher that loads the game code as a DLL and hands over the config server, the
/// platform key, the font and its updated client version. A standalone client has no launcher:
/// useDll stays false and Main reads config.txt instead.
/// </summary>
public class GlobeBriage
{
    private static GlobeBriage inst = null;

    public bool useDll = false;
    public string configUrl = string.Empty;
    public string platformStr = string.Empty;
    public Font userFont = null;
    private string clientVersionUpdate = string.Empty;

    public static GlobeBriage GetInst()
    {
        if (inst == null)
        {
            inst = new GlobeBriage();
        }
        return inst;
    }

    /// <summary>
    /// The client version the launcher updated to.
    /// </summary>
    public string GetClientVersion_Update()
    {
        return clientVersionUpdate;
    }
}
