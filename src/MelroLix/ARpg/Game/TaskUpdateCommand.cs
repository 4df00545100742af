using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Queued when one task changed (action result or progress), so listeners refresh it.
    /// </summary>
    public class TaskUpdateCommand : BaseComandData
    {
        /// <summary>
        /// 变化的任务id
        /// </summary>
        public int nTaskID;

        public TaskUpdateCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskDataUpdate; }
    }
}
