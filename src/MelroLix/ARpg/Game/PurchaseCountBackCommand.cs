using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A purchase-count reply for the ranking-battle window: model 1 carries the price of one more
    /// challenge, model 2 says the purchase went through.
    /// </summary>
    public class PurchaseCountBackCommand : BaseComandData
    {
        public byte model;
        public int price;

        public PurchaseCountBackCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_PurchaseCount_BACK; }
    }
}
