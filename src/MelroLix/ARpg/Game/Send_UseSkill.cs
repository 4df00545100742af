using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A skill use of the own player for LandBattleNetLogic.SendUseSkill: caster, skill, target
    /// point (tile x and z), target and facing.
    /// </summary>
    public class Send_UseSkill : BaseComandData
    {
        public byte srcType;
        public string playerId;
        public int skillId;
        public short targetX;
        public short targetY;
        public byte desttype;
        public string destid;
        public byte orientationType;

        public Send_UseSkill()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_UseSkill; }
    }
}
