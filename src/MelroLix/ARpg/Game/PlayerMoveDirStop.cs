using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The joystick was let go: the stop request carries the start tile and the direction.
    /// </summary>
    public class PlayerMoveDirStop : BaseComandData
    {
        public byte dir;
        public Vector2 vStart;

        public PlayerMoveDirStop()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_PlayerDirMove; }
    }
}
