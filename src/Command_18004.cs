/*
 * Defines a CommandSys subclass whose DouYiNingYuMsgInfo payload is created with each instance.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_18004 : CommandSys
{
    public DouYiNingYuMsgInfo info = new DouYiNingYuMsgInfo();

    public Command_18004()
    {
    }
}
