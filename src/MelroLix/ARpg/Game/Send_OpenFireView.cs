using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Opens the fire window on a fire type; changeCurrFire 1 also makes it the current fire.
    /// </summary>
    public class Send_OpenFireView : BaseComandData
    {
        public byte fireType;
        public byte changeCurrFire;

        public Send_OpenFireView()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterOpenFireView; }
    }
}
