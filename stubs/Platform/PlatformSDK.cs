// Stands in for the platform sign-in and billing SDK behind PlatformManager (channel account
// sign-in such as QQ or WeChat, the channel forum, client update downloads and payment). No
// channel service exists here: this is the default platform, whose player signs in with the
// game's own account; a channel sign-in request never completes. (Nothing in the game asks it
// for a payment; one would answer unpaid.)
using System;

public class PlatformSDK
{
    /// <summary>
    /// Index of the default platform, the one that signs in with the game's own accounts.
    /// </summary>
    public const string DEFAULT_PLATFORM_INDEX = "0";

    /// <summary>
    /// Raised when a channel sign-in completes (1 when it was automatic).
    /// </summary>
    public event Action<byte> OnLogin;

    public string PlatformIndex
    {
        get { return DEFAULT_PLATFORM_INDEX; }
    }

    /// <summary>
    /// Name of the game object that receives the SDK's messages.
    /// </summary>
    private string callBackObject;

    public void Init()
    {
    }

    public void SetCallBackObject(string objectName)
    {
        callBackObject = objectName;
    }

    /// <summary>
    /// The default platform signs in with the game's own account (the login window's), so its
    /// player counts as signed in.
    /// </summary>
    public bool IsLogin()
    {
        return true;
    }

    /// <summary>
    /// Would open the channel's sign-in page; there is none, so OnLogin is never raised.
    /// </summary>
    public void ShowLogin()
    {
    }

    public void SetLogOutState()
    {
    }

    public void ShowForum()
    {
    }

    /// <summary>
    /// Would download and install a new client package; nothing is installed here.
    /// </summary>
    public bool UpdateVersion(string url)
    {
        return false;
    }

    /// <summary>
    /// 1 for wifi or a wired network, 2 for a mobile network.
    /// </summary>
    public int GetNetWorkType()
    {
        return 1;
    }

    public string GetMobileType()
    {
        return string.Empty;
    }

    public string GetCarrierType()
    {
        return string.Empty;
    }
}
