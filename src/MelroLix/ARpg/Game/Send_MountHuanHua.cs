using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Changes the shown mount to mountId.
    /// </summary>
    public class Send_MountHuanHua : BaseComandData
    {
        public int mountId;

        public Send_MountHuanHua()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterMountHuanHua; }
    }
}
