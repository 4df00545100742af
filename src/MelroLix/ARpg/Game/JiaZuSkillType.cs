namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Group of a family skill (JiaZuSkillInfo.skillGroup); also the name of its tab button.
    /// </summary>
    public enum JiaZuSkillType
    {
        BaseSkill = 1,      //基础技能
        JinJieSkill = 2,    //进阶技能
        AdvancedSkill = 3,  //高级技能
    }
}
