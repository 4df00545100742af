namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// An item a reward window shows: the model, the count and the bind state (1 bound, 0 not,
    /// 3 as the item table says).
    /// </summary>
    public class ShowItemsInfo
    {
        public int itemId;
        public int num;
        public int isBind;
    }
}
