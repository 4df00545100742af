namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Skills bound to the fast keys: the hero's skill slots and the mount's skills for keys 1 to
    /// 5 and 113 (Q); key 115 has a hero skill only.
    /// </summary>
    public enum SkillEnum
    {
        FAST_SKILL_ID_NUM1 = 1,
        FAST_SKILL_ID_NUM2 = 2,
        FAST_SKILL_ID_NUM3 = 3,
        FAST_SKILL_ID_NUM4 = 4,
        FAST_SKILL_ID_NUM5 = 5,
        FAST_SKILL_ID_NUM113 = 113,
        FAST_SKILL_ID_NUM115 = 115,
        MOUNT_SKILL_1 = 1001,
        MOUNT_SKILL_2 = 1002,
        MOUNT_SKILL_3 = 1003,
        MOUNT_SKILL_4 = 1004,
        MOUNT_SKILL_5 = 1005,
        MOUNT_SKILL_113 = 1113,
    }
}
