namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Kind of a VIP privilege (Table_PrivilegeModeContent.type).
    /// </summary>
    public enum PrivilegeType
    {
        PRIVILEGE_FENGYUN_COUNT = 5,    //风云榜挑战次数
    }
}
