/*
 * Removal of a sprite from view (message 11220): a type byte and its index id.
 */
namespace MelroLix.ARpg.Net
{
    public class Command_SpriteLeaveView : CommandSys
    {
        public byte type;
        public int indexId;
    }
}
