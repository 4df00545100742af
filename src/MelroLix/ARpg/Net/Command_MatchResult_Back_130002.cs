/*
 * Decides what to do with a cross-server match result. DataProcessing first updates the personal
 * match buttons when the window is open and type is 0, then routes: result 1 enters battle through
 * EnterBattle, otherwise missionType picks the 3v3 or TianMu handler. Recevie130002 must store the
 * GameKuaFu server ip and port before this runs, since EnterBattle logs them.
 */
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    //命令码=130002 跨服匹配结果
    public class Command_MatchResult_Back_130002 : CommandSys
    {
        public const sbyte RESULT_GOTO_BATTLESETVER = 1;//匹配成功且连接获取完成，进入战场
        public const sbyte RESULT_MATCH_OK = 2;//正在匹配
        public const sbyte RESULT_MATCH_NOT = 3;//匹配失败
        public sbyte missionType = -1;
        public sbyte result = -1;
        public sbyte type = -1;
        public override void DataProcessing()
        {
            base.DataProcessing();

            if (KuaFuWindowManager.GetInst().IsOpen && type == 0)
            {
                // Example: with the window open and type 0, result 3 turns the person flag on, the
                // match flag off and clears OneSelfMatch; result 2 instead turns the person flag
                // off and the match flag on.
                if (result == 3)
                {
                    KuaFuWindowManager.GetInst().SetPerson(true);
                    KuaFuWindowManager.GetInst().SetPersonMatch(false);
                    KuaFuWindowManager.GetInst().OneSelfMatch = false;
                }
                else
                {
                    KuaFuWindowManager.GetInst().SetPerson(false);
                    KuaFuWindowManager.GetInst().SetPersonMatch(true);
                }
            }

            //匹配结果
            if (result == RESULT_GOTO_BATTLESETVER)
            {
                // Result 1 takes priority over missionType, so a completed match never reaches the
                // per-mission handlers below.
                EnterBattle();
            }
            else if (missionType == 0)
            {
                KuaFu_3V3();
            }
            else if (missionType == 1)
            {
                KuaFu_TianMu();
            }
        }


        //  用户获得连接
        public void EnterBattle()
        {
            string ss = result == 1 ? "成功" : "失败";
            KuaFuWindowManager.Message("GameServer->Client: 匹配"+ss+" ip=" + GameKuaFu.GetInst().KuaFuServerIp + " port=" + GameKuaFu.GetInst().KuaFuServerPort.ToString());
            if (missionType == 0)
            {
                KuaFuWindowManager.GetInst().KuaFu_3V3_GoTo(1);
            }
            else if (missionType == 1)
            {
                KuaFuWindowManager.GetInst().KuaFu_TianMu_GoTo(1);
            }
        }

        void KuaFu_3V3()
        {
            if (result == RESULT_MATCH_OK)
            {//正在匹配
                KuaFuWindowManager.Message("GameServer->Client: 匹配中...");
                KuaFuWindowManager.GetInst().KuaFuMatch(type);
            }
            else
            {//匹配失败
                // Every result other than 2 lands here, including 3 and an unset -1, and ends the
                // 3v3 match.
                KuaFuWindowManager.Message("GameServer->Client: 3v3请求匹配失败");
                KuaFuWindowManager.GetInst().KuaFuMatchTimeOut();
            }            
        }

        void KuaFu_TianMu()
        {
            if (result == RESULT_MATCH_OK)
            {//正在匹配
                KuaFuWindowManager.Message("GameServer->Client: 匹配中...");
            }
            else if (result == RESULT_MATCH_NOT)
            {//匹配失败
                KuaFuWindowManager.Message("GameServer->Client: 天墓请求匹配失败");
            }
        }
    }
}
