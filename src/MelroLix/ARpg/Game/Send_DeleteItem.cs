using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Throws away the item at a grid position.
    /// </summary>
    public class Send_DeleteItem : BaseComandData
    {
        public short itemPos;

        public Send_DeleteItem()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterDeleteItem; }
    }
}
