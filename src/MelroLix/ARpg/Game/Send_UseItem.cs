using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Uses useNum of the item at a grid position.
    /// </summary>
    public class Send_UseItem : BaseComandData
    {
        public short itemPos;
        public int useNum;

        public Send_UseItem()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterUseItem; }
    }
}
