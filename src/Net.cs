using MelroLix.ARpg.Net;

/// <summary>
/// The game connection for classes outside the TBaseClass tree (windows and the like): the same
/// CTcpSocket that TBaseClass.Net returns.
/// </summary>
public static class Net
{
    public static bool ConnectStatus
    {
        get { return CTcpSocket.GetInst().ConnectStatus; }
    }

    public static bool VConnect(string ip, int port)
    {
        return CTcpSocket.GetInst().VConnect(ip, port);
    }

    public static bool VDisconnect()
    {
        return CTcpSocket.GetInst().VDisconnect();
    }

    public static bool VSendMessage(RequestCommand iSendMessage)
    {
        return CTcpSocket.GetInst().VSendMessage(iSendMessage);
    }
}
