/*
 * Declares callbacks for connect, disconnect and a received CommandSys message.
 */
using UnityEngine;

namespace MelroLix.ARpg.Net
{
    public delegate void HandleConnected();

    public delegate void HandleDisconnect();

    public delegate void HandleMessage(CommandSys msgCommandSys);
}
