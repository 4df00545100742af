using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Queued when the server sends an equipment upgrade result; the equipment window refreshes
    /// the panel of the equipment it names. Made under eCmdType_IntensifyEquipBack, delivered to
    /// the listeners of eCmdType_UpdateEquipInfo.
    /// </summary>
    public class UpdateEquipInfoBack : BaseComandData
    {
        public Command_UpdateEquipInfo info;

        public UpdateEquipInfoBack()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_UpdateEquipInfo; }
    }
}
