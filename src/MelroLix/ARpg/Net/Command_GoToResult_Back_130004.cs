/*
 * Acts on the server's answer to a request to enter the cross-server battlefield, after
 * Recevie130004 in NetKuaFuBack has filled result and type. A result of 1 logs the success text
 * and, for type 0, opens the confirm window. Any other result with type 0 ends matching through
 * KuaFuMatchTimeOut, and every non-1 result logs the failure message.
 */
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    //命令码=130004 玩家请求进入战场
    public class Command_GoToResult_Back_130004: CommandSys
    {
        public sbyte result = -1;
        public int type = -1;
        public override void DataProcessing()
        {
            base.DataProcessing();
            string s = result==1 ? "成功" :"失败";
            if (result == 1)
            {
                KuaFuWindowManager.Message("GameServer->Client: 请求进入战场" + s);
                if (type == 0)
                {
                    KuaFuWindowManager.GetInst().OpenConfirmWindow();                    
                }
                else if (type == 1)
                {
                }
            }
            else
            {            
                    if (type == 0)
                    {
                        KuaFuWindowManager.GetInst().KuaFuMatchTimeOut();                        
                    }                
                KuaFuWindowManager.Message("弹出进入界面 “失败”");
            }
        }
    }
}
