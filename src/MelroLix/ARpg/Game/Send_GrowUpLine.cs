using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Asks for the growth line of one fire type.
    /// </summary>
    public class Send_GrowUpLine : BaseComandData
    {
        public int fireTypeId;

        public Send_GrowUpLine()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterFireGrowUpLine; }
    }
}
