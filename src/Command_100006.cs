/*
 * Defines a CommandSys subclass whose BaiTanOneTanWeiInfo payload is created with each instance.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_100006 : CommandSys
{
    public BaiTanOneTanWeiInfo info = new BaiTanOneTanWeiInfo();

    public Command_100006()
    {
    }
}
