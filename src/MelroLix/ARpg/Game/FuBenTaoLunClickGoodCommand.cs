/*
 * Has no fields, so only its command type, eCmdType_FUBEN_TAO_LUN_CLICK_GOOD_BACK, signals that a
 * like on a discussion came back.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 副本讨论点赞返回。
    /// </summary>
    public class FuBenTaoLunClickGoodCommand : BaseComandData
    {
        public FuBenTaoLunClickGoodCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_FUBEN_TAO_LUN_CLICK_GOOD_BACK; }
    }
}
