/*
 * Has no fields, so only its command type, eCmdType_DiaoXianMsg, tells listeners that a disconnect
 * notice is due.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 与服务器断开连接的提示。
    /// </summary>
    public class DiaoxianSysMeg : BaseComandData
    {
        public DiaoxianSysMeg()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_DiaoXianMsg; }
    }
}
