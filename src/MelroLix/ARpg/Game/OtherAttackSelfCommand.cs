/*
 * A signal with no data; its eCmdType_OtherAttackSelf id alone tells listeners the hero was
 * attacked.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 其他角色攻击了主角。
    /// </summary>
    public class OtherAttackSelfCommand : BaseComandData
    {
        public OtherAttackSelfCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_OtherAttackSelf; }
    }
}
