/*
 * Handles a matching timeout: battleType 0 ends 3v3 matching through KuaFuMatchTimeOut, battleType
 * 1 does nothing beyond the log, and every battleType is logged as a cancelled match.
 */
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    //命令码=130008 匹配中超时
    public class Command_KuaFuTimeOut_Back_130008:CommandSys
    {
        public sbyte battleType;
        public override void DataProcessing()
        {
            base.DataProcessing();
            if (battleType == 0)
            {   
                //跨服3V3匹配超时并失败
                KuaFuWindowManager.GetInst().KuaFuMatchTimeOut();
            }
            else if (battleType == 1)
            {
                //跨服天墓匹配超时并创建了一个新队伍
            }
            KuaFuWindowManager.Message("取消匹配，battleType=" + battleType.ToString());
        }
    }
}
