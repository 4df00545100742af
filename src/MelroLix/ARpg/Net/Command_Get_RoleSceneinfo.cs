namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The request for the role's scene info, answered by 10010 (Command_RoleSceneInfoBack).
    /// </summary>
    public class Command_Get_RoleSceneinfo : CommandSys
    {
        public const int CommandID = 10009;
    }
}
