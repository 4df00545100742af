using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Collect the field-fight object of this actor.
    /// </summary>
    public class PlayerCollectYWCommand : BaseComandData
    {
        public int actorId;

        public PlayerCollectYWCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Collect_YW; }
    }
}
