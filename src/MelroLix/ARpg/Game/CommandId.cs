namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Scene messages of the view logic: 15111 changes a role's state.
    /// </summary>
    public enum CommandId
    {
        SceneUpdate = 15111,    //角色状态改变
    }
}
