namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Messages of mechanisms, chests and skill sprites in the view (NetViewBack reads them).
    /// </summary>
    public enum ActionCommand
    {
        MechainmEnterView = 27000,  //机关进入视野
        ChestUpdate = 27001,        //宝箱状态修改
        MechainmAttack = 27003,     //机关被攻击
        MechainmAddBlock = 27004,   //机关添加障碍
        SkillEnterView = 11206,     //技能进入视野
    }
}
