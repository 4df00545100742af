namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Client request codes sent by number.
    /// </summary>
    public enum NetClientCMD
    {
        CS_CHG_LINE_REQ = RequestCommand.ReqType.ChangeLine,
    }
}
