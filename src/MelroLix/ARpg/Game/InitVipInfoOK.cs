using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The VIP info arrived (110001); the main window shows the VIP level.
    /// </summary>
    public class InitVipInfoOK : BaseComandData
    {
        public Command_Vip_BaseInfo_110001 vipInfo;

        public InitVipInfoOK()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_RefreshVIPInfo; }
    }
}
