using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A full-screen window closed; the main camera is shown again.
    /// </summary>
    public class ShowMainCamear : BaseComandData
    {
        public ShowMainCamear()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterShowMainCamear; }
    }
}
