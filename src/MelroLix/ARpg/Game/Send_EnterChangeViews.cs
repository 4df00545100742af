using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Opens (1) or closes the view of other players.
    /// </summary>
    public class Send_EnterChangeViews : BaseComandData
    {
        public byte isOpenView;

        public Send_EnterChangeViews()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ChangeViewEnter; }
    }
}
