using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Queued when a cell holding an item is clicked in the backpack; the clicked positions are in
    /// NBackPackWindowManager.selectItemPos.
    /// </summary>
    public class NewBackPackItemClickCommandData : BaseComandData
    {
        public NewBackPackItemClickCommandData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_NewBackPackItemClick; }
    }
}
