/*
 * Request data for starting a gather: just two ints, which nothing here validates, and the command
 * type eCmdType_TaskGather that decides who handles it.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 请求采集：任务编号（0 表示没有任务）与采集物实体编号。
    /// </summary>
    public class GatherUpTaskCommand : BaseComandData
    {
        public int taskId;
        public int itemIndexId;

        public GatherUpTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskGather; }
    }
}
