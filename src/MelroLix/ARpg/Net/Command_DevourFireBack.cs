/*
 * A CommandSys that carries the devour reply's result code to the logic classes.
 */
namespace MelroLix.ARpg.Net
{
    //异火-吞噬结果，0 成功
    public class Command_DevourFireBack : CommandSys {
        public int m_Result;
    }
}
