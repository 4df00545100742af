/*
 * A command with one byte, state, that asks the own player to mount or dismount.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Mounts (1) or dismounts (2).
    /// </summary>
    public class Send_MountChangeRidingType : BaseComandData
    {
        /// <summary>
        /// Set to 1 to mount or 2 to dismount.
        /// </summary>
        public byte state;

        public Send_MountChangeRidingType()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterRidingType; }
    }
}
