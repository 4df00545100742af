using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Devours the fires listed in devList (position and count each); devSize is their count.
    /// </summary>
    public class Send_DevourFire : BaseComandData
    {
        public byte devSize;
        public List<BFire_SendDev> devList;

        public Send_DevourFire()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterDevourFire; }
    }
}
