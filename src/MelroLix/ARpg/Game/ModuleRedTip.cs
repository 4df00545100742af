namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Module ids of the equipment red tips in MainWindowManager.moduleRedTipStates. The three are
    /// consecutive: the equipment window walks them from Strength.
    /// </summary>
    public enum ModuleRedTip
    {
        Strength = 1,   //强化
        Strengthen = 2, //精炼
        Juexing = 3,    //镶嵌
    }
}
