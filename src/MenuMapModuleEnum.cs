/// <summary>
/// Module ids of the main window red tips (MainWindowManager.moduleRedTipStates) that the
/// activity list reads.
/// </summary>
public class MenuMapModuleEnum
{
    public const int RICHANGLIANDAN = 1;    //日常炼丹
    public const int KUAFU = 3;             //跨服
    public const int FENGYUNBANG = 5;       //风云榜
    public const int NAJIE = 6;             //纳戒
}
