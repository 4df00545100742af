using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The tip that explains combat power and where it comes from.
/// </summary>
public class ZhanLiTipsWindowManager : BaseUIWindowManager
{
    private static ZhanLiTipsWindowManager instance;

    public static ZhanLiTipsWindowManager GetInst()
    {
        if (instance == null)
        {
            instance = new ZhanLiTipsWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/ZhanlitipsWindow";
        CanShowFullScreen = true;
        ShowWaitAnim = false;
    }
}
