/*
 * Carries a character change request as command data for the fire personality command type.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Changes the character of the current fire.
    /// </summary>
    public class Send_ChangeCharacter : BaseComandData
    {
        public byte characterId;
        public bool isAutoBuy;

        /// <summary>
        /// The base gets 0.0f, the same value every command here passes.
        /// </summary>
        public Send_ChangeCharacter()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterFireChangePersonality; }
    }
}
