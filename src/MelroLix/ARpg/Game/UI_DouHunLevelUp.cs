using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks to raise the fighting-soul node (UIDouHunNetLogic sends 69003).
    /// </summary>
    public class UI_DouHunLevelUp : BaseComandData
    {
        public UI_DouHunLevelUp()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_DouHunLevelUp; }
    }
}
