namespace MelroLix.ARpg.Net
{
    //异火-一键吞噬完成
    public class Command_OneKeyDevourBack : CommandSys {
    }
}
