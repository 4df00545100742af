namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Index of a main window function button as OnClickMainUIFunctionBtnEvent.indexId carries it;
    /// the skill window opens for JiNeng (the main window numbers its buttons as MainWindowBtnType).
    /// </summary>
    public enum MainUIButtonIndex
    {
        JiNeng = 21,    //技能
    }
}
