using UnityEngine;

/// <summary>
/// The client's platform (sales channel) and its sign-in SDK. The default platform signs in with
/// the game's own accounts; any other platform signs in through the SDK (CurrPlatform).
/// </summary>
public class PlatformManager
{
    private static PlatformManager _instance = null;

    private readonly PlatformSDK sdk = new PlatformSDK();

    /// <summary>
    /// Sign-in button the player used on a channel platform: "1" QQ, "2" WeChat.
    /// </summary>
    public string login_Type = string.Empty;

    public static PlatformManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PlatformManager();
            }
            return _instance;
        }
    }

    public PlatformSDK CurrPlatform
    {
        get { return sdk; }
    }

    public void InitJavaActivity()
    {
        sdk.Init();
    }

    /// <summary>
    /// The SDK answers through messages to this game object.
    /// </summary>
    public void AddSDKCallBackToGameObject(GameObject go)
    {
        sdk.SetCallBackObject(go.name);
    }

    /// <summary>
    /// Platform index sent to the servers (pfid) and used in the update info keys.
    /// </summary>
    public string GetPlatformIndex()
    {
        return sdk.PlatformIndex;
    }

    public bool IsDefaultPlatform()
    {
        return GetPlatformIndex() == PlatformSDK.DEFAULT_PLATFORM_INDEX;
    }

    public bool IslogIn()
    {
        return sdk.IsLogin();
    }

    public void ShowPlatformLogin()
    {
        sdk.ShowLogin();
    }

    /// <summary>
    /// Hands the download of a new client package to the platform.
    /// </summary>
    public void UpdateVersion(string downPath)
    {
        if (!sdk.UpdateVersion(downPath))
        {
            Debug.LogError("client update not possible: " + downPath);
        }
    }

    /// <summary>
    /// 1 on wifi.
    /// </summary>
    public int GetNetWorkType()
    {
        return sdk.GetNetWorkType();
    }

    public string GetMobileType()
    {
        return sdk.GetMobileType();
    }

    public string GetCarrierType()
    {
        return sdk.GetCarrierType();
    }
}
