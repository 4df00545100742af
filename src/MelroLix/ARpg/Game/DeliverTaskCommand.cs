using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 提交任务: made by the factory and sent to the server by the task net logic, which listens
    /// on eCmdType_TaskDeliver.
    /// </summary>
    public class DeliverTaskCommand : BaseComandData
    {
        public int nTaskID;

        public DeliverTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskDeliver; }
    }
}
