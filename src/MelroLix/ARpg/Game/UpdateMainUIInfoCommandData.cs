using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Update a part of the main window: updateType is a MainWindowUpdateType, dataObj what it
    /// shows.
    /// </summary>
    public class UpdateMainUIInfoCommandData : BaseComandData
    {
        public int updateType;
        public object dataObj;

        public UpdateMainUIInfoCommandData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_UpdateMainUIInfo; }
    }
}
