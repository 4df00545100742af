/// <summary>
/// Module ids of the main window red tips (MainWindowManager.moduleRedTipStates).
/// </summary>
public enum EModuleType
{
    FRIENDS = 6,    //好友
}
