/*
 * An empty command that asks for the fire backpack to be sorted; only its command type tells it
 * apart.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Sorts the fire backpack.
    /// </summary>
    public class Send_ArrangementFirePack : BaseComandData
    {
        public Send_ArrangementFirePack()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterFireArrangement; }
    }
}
