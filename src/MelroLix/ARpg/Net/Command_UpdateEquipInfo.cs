namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The result of an operation on a worn item (Recevie16025): its position, the operation
    /// (0 strengthen, 3 star and so on) and the result rt (0 success).
    /// </summary>
    public class Command_UpdateEquipInfo : CommandSys
    {
        public short equipPositon;
        public byte optionType;
        public byte rt;
    }
}
