using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A line change request: the line and the field-war byte (Command_ChangeLine.FIELDBATTLE
    /// inside a field war).
    /// </summary>
    public class OnChangeLine : BaseComandData
    {
        public byte lineId;
        public byte fieldWarInfo;

        public OnChangeLine()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_ChangeLine; }
    }
}
