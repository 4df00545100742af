namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Module ids of the main window red tips (MainWindowManager.moduleRedTipStates) used by the
    /// family window.
    /// </summary>
    public enum FunctionKeyBtnType
    {
        DIVINE_FAVOUR = 20, //家族捐献
    }
}
