using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Queued once the backpack window has loaded its cells; the backpack manager then hooks its
    /// listeners and shows the bag.
    /// </summary>
    public class NewBackPackLoadOKCommandData : BaseComandData
    {
        public NewBackPackLoadOKCommandData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_NewBackPackLoadOK; }
    }
}
