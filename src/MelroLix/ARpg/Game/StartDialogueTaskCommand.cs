/*
 * A command with no data, queued when an NPC talk window opens; it passes 0 to its base and
 * reports eCmdType_StartDialogue.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The NPC talk window opened.
    /// </summary>
    public class StartDialogueTaskCommand : BaseComandData
    {
        public StartDialogueTaskCommand()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_StartDialogue; }
    }
}
