/*
 * Defines a CommandSys subclass whose BaiTanTanWeiBaseInfo payload is created with each instance.
 */
using System.Net.Sockets;
using MelroLix.ARpg.Net;
using UnityEngine;

public class Command_100004 : CommandSys
{
    public BaiTanTanWeiBaseInfo info = new BaiTanTanWeiBaseInfo();

    public Command_100004()
    {
    }
}
