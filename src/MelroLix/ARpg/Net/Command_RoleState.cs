/*
 * State change for one actor from message 15111: actor id, state byte and action flag.
 */
namespace MelroLix.ARpg.Net
{
    public class Command_RoleState : CommandSys
    {
        public int actorId;
        public byte state;
        public bool isAction;
    }
}
