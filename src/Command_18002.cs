/*
 * Defines a CommandSys subclass whose DouYiXiuLianMsgInfo payload is created with each instance.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_18002 : CommandSys
{
    public DouYiXiuLianMsgInfo info = new DouYiXiuLianMsgInfo();

    public Command_18002()
    {
    }
}
