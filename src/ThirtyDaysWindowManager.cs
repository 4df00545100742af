using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The thirty-day sign-in window. isSignReward tells whether today's sign-in reward is taken.
/// </summary>
public class ThirtyDaysWindowManager : BaseUIWindowManager
{
    private static ThirtyDaysWindowManager instance;

    public bool isSignReward;

    public static ThirtyDaysWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ThirtyDaysWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/QiandaoWindow";
        FullScreen = true;
    }

    /// <summary>
    /// Forgets the sign-in state of the previous role.
    /// </summary>
    public void ClearCache()
    {
        isSignReward = false;
    }
}
