namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Client request codes sent by number.
    /// </summary>
    public enum NetClientCMD
    {
        CS_CHG_LINE_REQ = RequestCommand.ReqType.ChangeLine,
        /// <summary>Server shutdown countdown (NetLoginBack.Recevie11); the client echoes its time.</summary>
        CMD_SERVER_DOWN = 11,
        REQ_SERVER_DOWN_TIME = 12,
        /// <summary>The hero and its controller exist in the entered scene.</summary>
        REQ_SCENE_ENTER_SUCCESS = 11010,
    }
}
