namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The number of open backpack cells (Recevie16007).
    /// </summary>
    public class Command_BackPackSizeBack : CommandSys
    {
        public int bagCount;
    }
}
