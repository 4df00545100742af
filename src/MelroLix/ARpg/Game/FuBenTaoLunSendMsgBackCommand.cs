/*
 * Carries a single discussion entry for listeners on eCmdType_FUBEN_TAO_LUN_SEND_MSG_BACK.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 副本讨论发言返回：新发的讨论（info.delId 不为空时先删掉那一条）。
    /// </summary>
    public class FuBenTaoLunSendMsgBackCommand : BaseComandData
    {
        /// <summary>
        /// The constructor does not create this, so it stays null until the sender fills it in.
        /// </summary>
        public TaoLunInfo info;

        public FuBenTaoLunSendMsgBackCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_FUBEN_TAO_LUN_SEND_MSG_BACK; }
    }
}
