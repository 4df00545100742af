using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A field fight request: type 1 to 4 picks the message, intParam its argument.
    /// </summary>
    public class UI_RequestFieldFightInfo : BaseComandData
    {
        public int type;
        public int intParam;

        public UI_RequestFieldFightInfo()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Request_FieldFight; }
    }
}
