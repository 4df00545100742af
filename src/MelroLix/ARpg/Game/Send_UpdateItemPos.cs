using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Swaps the items of two grid positions (backpack or worn equipment).
    /// </summary>
    public class Send_UpdateItemPos : BaseComandData
    {
        public short olditemPos;
        public short newitemPos;

        public Send_UpdateItemPos()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_UpdateItemPos; }
    }
}
