/*
 * Reacts to the battle-end push after NetKuaFuBack.Recevie130005 has filled the team lists, win
 * flags and rewards. When isOver is true it calls OnBattleOver; otherwise it only logs that a
 * player died or left while the battle goes on.
 */
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    //命令码=130005 Battle服务器推送战斗结束消息
    public class Command_KuaFuBattleOver_Back_130005 : CommandSys
    {
        public bool isOver;
        public int playerCount;
        public override void DataProcessing()
        {
            base.DataProcessing();
            if (isOver)
            {
                KuaFuWindowManager.Message("BattleServer->Client: 战斗结束");
                KuaFuWindowManager.GetInst().OnBattleOver();
            }
            else
            {
                KuaFuWindowManager.Message("BattleServer->Client: 有人死亡或退出，战斗进行中");
            }
        }
    }
}
