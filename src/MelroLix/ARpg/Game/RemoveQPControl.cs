using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Removes the chat bubble over a pawn. Made under eCmdType_RemoveQiPaoControl, delivered to
    /// the listeners of eCmdType_ChatPawRemove (the chat bubble window).
    /// </summary>
    public class RemoveQPControl : BaseComandData
    {
        public Pawn p;

        public RemoveQPControl()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ChatPawRemove; }
    }
}
