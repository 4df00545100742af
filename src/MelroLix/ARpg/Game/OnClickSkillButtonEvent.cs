using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A skill button of the main window was pressed; the hero uses the skill. Made under
    /// eCmdType_EnterSkillButt, it goes to the hero's listener of eCmdType_InputUseSkill.
    /// </summary>
    public class OnClickSkillButtonEvent : BaseComandData
    {
        public int skillID;

        public OnClickSkillButtonEvent()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_InputUseSkill; }
    }
}
