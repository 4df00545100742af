using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks the main window to refresh its skill buttons. type is a CommandID skill change kind
    /// (ADD_SKILL, LOCK_SKILL) or another value for a level change; isCombat tells whether the
    /// player is in combat.
    /// </summary>
    public class InitMainUISkill : BaseComandData
    {
        public int type;
        public bool isCombat;

        public InitMainUISkill()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)IEngineCommandDataEnum.eCmdType_Update_MainUISKill; }
    }
}
