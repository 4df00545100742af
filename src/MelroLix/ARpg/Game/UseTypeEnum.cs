namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// How a skill is used (Table_SkillContent.useType).
    /// </summary>
    public enum UseTypeEnum
    {
        ZHUDONG = 1,    //主动
    }
}
