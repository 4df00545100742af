using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Queued once the task list from the server has been loaded into PlayerGameInfo.
    /// </summary>
    public class TaskLogicCommand : BaseComandData
    {
        public TaskLogicCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskDataOk; }
    }
}
