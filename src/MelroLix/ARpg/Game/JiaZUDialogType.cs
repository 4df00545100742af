namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Dialogs the family window opens over its main view (JiaZuWindowManager.OpenInternalUI).
    /// </summary>
    public enum JiaZUDialogType
    {
        CREATE_JIAZU_DIALOG = 1,            //创建家族
        JIAZU_MEMBER_DIALOG = 2,            //成员列表
        JIAZU_APPLY_MEMBER_LIST_DIALOG = 3, //申请列表
        JIAZU_INFO_DIALOG = 4,              //家族信息
    }
}
