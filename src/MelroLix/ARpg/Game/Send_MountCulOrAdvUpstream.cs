using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Trains or advances the mount, buying the items when autoBuy is 1.
    /// </summary>
    public class Send_MountCulOrAdvUpstream : BaseComandData
    {
        public byte type;
        public byte autoBuy;

        public Send_MountCulOrAdvUpstream()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterCulOrAdv; }
    }
}
