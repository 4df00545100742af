using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks for a skill to be activated.
    /// </summary>
    public class Send_ActivateSkill : BaseComandData
    {
        public Send_ActivateSkill()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_SendActivateSkill; }
    }
}
