using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Buys grid cells: itemType tells backpack or storage, isAutoSell whether the bought cell
    /// sells at once, itemPos the cell.
    /// </summary>
    public class Send_ExpandBackPack : BaseComandData
    {
        public byte itemType;
        public byte isAutoSell;
        public short itemPos;

        public Send_ExpandBackPack()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ExpandBackPack; }
    }
}
