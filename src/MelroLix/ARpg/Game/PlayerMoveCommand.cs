using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The joystick moved: the player turns to _rotator and walks along currVecNormalize.
    /// </summary>
    public class PlayerMoveCommand : BaseComandData
    {
        public Quaternion _rotator;
        public Vector3 currVecNormalize;

        public PlayerMoveCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_PlayMove; }
    }
}
