namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 技能按键位：25、26、27 是剑印三连击的三段，按 25→26→27→25 轮换。
    /// </summary>
    public enum HeroSkillKey
    {
        Key_25 = 25,
        Key_26 = 26,
        Key_27 = 27,
    }
}
