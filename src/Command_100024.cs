using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;
using ZEngineLib.Net;
using ZEngineLib.Net.Package;

public class Command_100024 : CommandSys
{
    /// <summary>
    /// Created at construction, so code reading this command never meets a null record here.
    /// </summary>
    public BaiTanToChatInfo info = new BaiTanToChatInfo();

    public Command_100024()
    {
    }
}
