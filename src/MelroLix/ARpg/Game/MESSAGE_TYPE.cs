namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 系统提示的显示位置（SystemMessageManager.Msg 的 pos），1 是默认的玩家提示。
    /// </summary>
    public enum MESSAGE_TYPE
    {
        MT_USER = 1,
    }
}
