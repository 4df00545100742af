namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A good that left the player's own stall (Recevie100038).
    /// </summary>
    public class Command_100038 : CommandSys
    {
        public int removeID;
    }
}
