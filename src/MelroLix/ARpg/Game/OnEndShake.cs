/*
 * A signal with no data; its command type id alone tells the listeners the shake is over.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 镜头震动结束，摄像机回到第三人称模式。
    /// </summary>
    public class OnEndShake : BaseComandData
    {
        public OnEndShake()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EndShake; }
    }
}
