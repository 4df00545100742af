using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Devours every fire of the fire backpack at once.
    /// </summary>
    public class Send_OneKeyDevFire : BaseComandData
    {
        public byte devType;

        public Send_OneKeyDevFire()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterOneKyeDevourFire; }
    }
}
