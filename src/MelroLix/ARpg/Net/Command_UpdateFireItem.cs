/*
 * A CommandSys carrying one backpack cell's fire change as three ints.
 */
namespace MelroLix.ARpg.Net
{
    //异火-背包一格的异火变化：位置、异火编号与数量
    public class Command_UpdateFireItem : CommandSys {
        public int firePos;
        public int fireId;
        public int fireNum;
    }
}
