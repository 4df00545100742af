/*
 * Defines a CommandSys subclass whose DouYiHuanHuaInfo payload is created with each instance.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_18008 : CommandSys
{
    public DouYiHuanHuaInfo info = new DouYiHuanHuaInfo();

    public Command_18008()
    {
    }
}
