using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The skills changed (a skill levelled up or was activated); the skill windows refresh.
    /// </summary>
    public class UpdateSkillInfoPanelInfoCommandData : BaseComandData
    {
        public UpdateSkillInfoPanelInfoCommandData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_UpdateSkillPanel; }
    }
}
