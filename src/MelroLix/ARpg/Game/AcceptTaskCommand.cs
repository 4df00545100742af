using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 接取任务: made by the factory and sent to the server by the task net logic, which listens
    /// on eCmdType_TaskAccept.
    /// </summary>
    public class AcceptTaskCommand : BaseComandData
    {
        public int nTaskID;

        public AcceptTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskAccept; }
    }
}
