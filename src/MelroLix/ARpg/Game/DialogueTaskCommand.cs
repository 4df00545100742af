using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 与NPC对话: made by the factory and sent to the server by the task net logic, which listens
    /// on eCmdType_TaskDialogue.
    /// </summary>
    public class DialogueTaskCommand : BaseComandData
    {
        public int nTaskID;
        public int NpcId;

        public DialogueTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_TaskDialogue; }
    }
}
