/*
 * Has no fields, so a listener on eCmdType_EndDialogue learns only that the window closed; it must
 * get any task or NPC details from somewhere else.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The NPC talk window closed.
    /// </summary>
    public class EndDialogueTaskCommand : BaseComandData
    {
        public EndDialogueTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EndDialogue; }
    }
}
