/*
 * A CommandSys that carries the growth-line choice's result code to the logic classes.
 */
namespace MelroLix.ARpg.Net
{
    //异火-成长路线选择结果，0 成功
    public class Command_FireGrowUpLine : CommandSys {
        public int m_Result;
    }
}
