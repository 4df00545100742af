using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 放弃任务: made by the factory and sent to the server by the task net logic, which listens
    /// on eCmdType_TaskGiveUp.
    /// </summary>
    public class GiveUpTaskCommand : BaseComandData
    {
        public int nTaskID;

        public GiveUpTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskGiveUp; }
    }
}
