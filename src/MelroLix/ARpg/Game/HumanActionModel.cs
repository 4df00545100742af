namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 主角创建时的动作模式。
    /// </summary>
    public enum HumanActionModel
    {
        ACTION_IDLE = 0,
    }
}
