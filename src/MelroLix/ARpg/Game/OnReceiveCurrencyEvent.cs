/*
 * A notification that carries no data itself; listeners on eCmdType_ReceiveCurrencyInfo react to
 * the type id alone.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player's currency info arrived.
    /// </summary>
    public class OnReceiveCurrencyEvent : BaseComandData
    {
        public OnReceiveCurrencyEvent()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ReceiveCurrencyInfo; }
    }
}
