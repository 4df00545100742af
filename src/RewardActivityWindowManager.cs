/*
 * Keeps one lazily created manager for the reward activity window; GetInst runs VInit only on
 * first access, so the prefab path and full-screen flag are set before any Open.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The reward activity window.
/// </summary>
public class RewardActivityWindowManager : BaseUIWindowManager
{
    private static RewardActivityWindowManager instance;

    public static RewardActivityWindowManager GetInst()
    {
        if (instance == null)
        {
            instance = new RewardActivityWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/RewardActivityWindow";
        FullScreen = true;
    }

    /// <summary>
    /// Opens the reward activity window.
    /// </summary>
    public void C2SActivityWindowOpen()
    {
        // Calls Open only; the window loads from the path VInit set.
        Open();
    }
}
