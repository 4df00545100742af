/*
 * Keeps one lazily created manager for a skill tip window; Open(skillId) stores the id in the
 * public field before opening, so the loaded window can read which skill to describe.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The tip of one skill (skillId).
/// </summary>
public class SkillTipsWindowManager : BaseUIWindowManager
{
    private static SkillTipsWindowManager instance;

    public int skillId;

    public static SkillTipsWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SkillTipsWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/SkilltipsWindow";
        CanShowFullScreen = true;
        ShowWaitAnim = false;
    }

    public void Open(int skillId)
    {
        this.skillId = skillId;
        Open();
    }
}
