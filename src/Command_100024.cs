/*
 * Defines a CommandSys subclass whose BaiTanToChatInfo payload is created with each instance.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_100024 : CommandSys
{
    public BaiTanToChatInfo info = new BaiTanToChatInfo();

    public Command_100024()
    {
    }
}
