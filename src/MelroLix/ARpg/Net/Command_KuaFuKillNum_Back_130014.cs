/*
 * Holds one decoded 3v3 kill-count packet: per-player rows, team kill totals, and the killer, dead
 * and leaving player ids. NetKuaFuBack.Recevie130014 fills these fields and hands the row list to
 * KuaFuWindowManager.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    public class Command_KuaFuKillNum_Back_130014 : CommandSys
    {
        #region 357增加
        //玩家数量
        public int player_count;
        //玩家个人信息
        public List<MelroLix.ARpg.Game.KuaFuPalyerBattleData> list_battle_message;
        //A队击杀数
        public int kill_num_a;
        //B队击杀数
        public int kill_num_b;
        //击杀者id
        public int murder_id;
        //死亡玩家id
        public int dier_id;
        //离开玩家id
        public int leave_id;
        #endregion

        public override void DataProcessing()
        {
            base.DataProcessing();
        }
  
    }
}
