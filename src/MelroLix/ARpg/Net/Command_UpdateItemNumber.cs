namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The new count of the item in a cell (Recevie16005).
    /// </summary>
    public class Command_UpdateItemNumber : CommandSys
    {
        public short itemPos;
        public int itemNumber;
    }
}
