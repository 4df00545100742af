using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks for the fighting-soul data (UIDouHunNetLogic sends 69001).
    /// </summary>
    public class UI_DouHunInit : BaseComandData
    {
        public UI_DouHunInit()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_DouHunInit; }
    }
}
