/*
 * Defines a CommandSys subclass with a BaiTanShellBaseInfo payload, the same payload type
 * Command_100027 uses.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_100029 : CommandSys
{
    public BaiTanShellBaseInfo info = new BaiTanShellBaseInfo();

    public Command_100029()
    {
    }
}
