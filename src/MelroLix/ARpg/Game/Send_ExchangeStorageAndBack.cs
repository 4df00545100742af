using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Moves items between storage and backpack.
    /// </summary>
    public class Send_ExchangeStorageAndBack : BaseComandData
    {
        public Send_ExchangeStorageAndBack()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ExchangeStorageBack; }
    }
}
