/*
 * Decodes cross-server battle packets from the byte stream into command objects or directly into
 * the KuaFuWindowManager, GameKuaFu and MainWindowManager singletons. RegistMsg lists the codes
 * this handler takes, and each Recevie method reads its packet's fields in exact wire order, sets
 * cmd and usually calls DataProcessing. Reads cannot be reordered or skipped: each one consumes
 * bytes, so a change shifts every field after it. The per-player list of the 130014 packet is kept
 * on this object and reused for every such packet.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using System.Collections.Generic;

//跨服相关。
namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Its list_kill_count field holds the per-player rows of the latest 130014 packet and is the
    /// same instance later stored in KuaFuWindowManager.mid_list.
    /// </summary>
    public class NetKuaFuBack : TNetBack
    {
        //击杀详细表
        public List<KuaFuPalyerBattleData> list_kill_count = new List<KuaFuPalyerBattleData>();
        /// <summary>
        /// Message codes routed to this handler; each code listed has a matching Recevie method
        /// below.
        /// </summary>
        public override int[] RegistMsg()
        {
            return new int[] { 130002,130004,130005,130007,130008,16070, 130010, 130014, 110008};
        }
        //命令码=130002 跨服匹配结果
        public void Recevie130002()
        {
            Command_MatchResult_Back_130002 cmd = new Command_MatchResult_Back_130002();
            cmd.cmd = 130002;
            cmd.missionType = ReadSbyte();
            cmd.type = ReadSbyte();
            // The three sbytes come first in this order; the connection fields after them are read
            // only when result is 1.
            cmd.result = ReadSbyte();
            if (cmd.result == 1)
            {
                //可进入战斗角色Id
                GameKuaFu.GetInst().RoleId = PlayerGameInfo.GetInst().Data.IndexID;
                // For a successful match the player's own IndexID is recorded as the role, then
                // rect id, ip and port are stored on GameKuaFu so EnterBattle can log them.
                GameKuaFu.GetInst().KuaFuRectId = ReadInt();
                GameKuaFu.GetInst().KuaFuServerIp = ReadString();
                GameKuaFu.GetInst().KuaFuServerPort = ReadShort();
            }
            else
            {
            }
            cmd.DataProcessing();
        }
        //命令码=130004 玩家主动免费进入战场
        public void Recevie130004()
        {
            Command_GoToResult_Back_130004 cmd = new Command_GoToResult_Back_130004();
            cmd.cmd = 130004;
            cmd.result = ReadSbyte();
            // type is a full int on the wire, unlike the sbyte result before it.
            cmd.type = ReadInt();
            cmd.DataProcessing();
        }
        //命令码=130005 Battle服务器推送战斗结束消息
        public void Recevie130005()
        {
            Command_KuaFuBattleOver_Back_130005 cmd = new Command_KuaFuBattleOver_Back_130005();
            cmd.cmd = 130005;
            cmd.isOver = ReadBool();
            cmd.playerCount = ReadInt();

            // Both team lists and win flags are reset before reading, so rows and results from an
            // earlier battle do not carry over.
            KuaFuWindowManager.GetInst().LeftPlayerDataList.Clear();
            KuaFuWindowManager.GetInst().RightPlayerDataList.Clear();
            KuaFuWindowManager.GetInst().ATeamBattleResult = false;
            KuaFuWindowManager.GetInst().BTeamBattleResult = false;
            string ss = string.Empty;
            // Each player row is seven fields: role id, name, team, kills, deaths, leave flag and
            // win flag. Team 0 goes to the left list and team 1 to the right; any other team index
            // is read but listed on neither side.
            for (int i = 0; i < cmd.playerCount; i++)
            {
                KuaFuPlayerData player = new KuaFuPlayerData(); 
                player.RoleId = ReadInt(); 
                player.Name = ReadString();
                player.TeamIndex = ReadInt(); 
                player.KillNum = ReadInt(); 
                player.DieNum = ReadInt(); 
                player.Leave = ReadBool(); 
                player.IsWin = ReadBool();
                // A team's result flag turns true if any of its players is marked as a winner;
                // rows (team 0, win) and (team 1, lose) give A true and B false.
                if (player.IsWin)
                {
                    if (player.TeamIndex == 0)
                    {
                        KuaFuWindowManager.GetInst().ATeamBattleResult = true;
                    }
                    else if (player.TeamIndex == 1)
                    {
                        KuaFuWindowManager.GetInst().BTeamBattleResult = true;
                    }
                }
                // Builds one log line of each name followed by True or False.
                ss += player.Name + player.IsWin.ToString() + "    " ;
                if (player.TeamIndex == 0)
                {
                    KuaFuWindowManager.GetInst().LeftPlayerDataList.Add(player);
                }
                else if (player.TeamIndex == 1)
                {
                    KuaFuWindowManager.GetInst().RightPlayerDataList.Add(player);
                }
            }

            KuaFuWindowManager.Message(ss);
            // These three trailing ints and is_result_type are all set before DataProcessing, so
            // OnBattleOver runs with this packet's results already stored.
            KuaFuWindowManager.GetInst().JiFen = ReadInt();
            KuaFuWindowManager.GetInst().RongYu = ReadInt();
            KuaFuWindowManager.GetInst().WeiWang = ReadInt();
            KuaFuWindowManager.GetInst().is_result_type = true;            
            cmd.DataProcessing();
        }
        //命令码=130007 跨服UI信息
        public void Recevie130007()
        {
            Command_KuaFuUIData_Back_130007 cmd = new Command_KuaFuUIData_Back_130007 ();
            cmd.cmd = 130007;
            // data and list are created here, so the 130007 handler receives non-null objects.
            cmd.data = new KuaFuUIData();
            cmd.list = new List<KuaFuRewardData>();
            

            cmd.data.Weiwang = ReadInt();
            cmd.data.WeiwangLevel = ReadInt();
            cmd.data.WeiwangMax = ReadInt();
            cmd.data.WinNum = ReadInt();
            cmd.data.LoseNum = ReadInt();
            cmd.data.Jifen = ReadInt();
            cmd.data.Rongyu = ReadInt();
            cmd.data.TodayTimes = ReadInt();
            cmd.data.WinTimesOfWeek = ReadInt();
            cmd.data.WinTimesCountOfWeek = ReadInt();
            cmd.data.Ranking = ReadInt();
            // Two reward sections follow, each a count then that many rows of item id, win count
            // and sbyte state; both are appended to the same list, so the second section's entries
            // follow the first. A count of 0 adds nothing.
            int count = ReadInt();
            for (int i = 0; i < count; i++)
            {
                KuaFuRewardData _data = new KuaFuRewardData ();
                _data.ItemId = ReadInt();
                _data.WinNum = ReadInt();
                _data.state = ReadSbyte();
                cmd.list.Add(_data);
            }
            count = ReadInt();
            for (int j = 0; j < count; j++)
            {
                KuaFuRewardData _data = new KuaFuRewardData();
                _data.ItemId = ReadInt();
                _data.WinNum = ReadInt();
                _data.state = ReadSbyte();
                cmd.list.Add(_data);
            }
            // Five more ints follow the reward rows and must be read after both sections.
            cmd.data.Exp = ReadInt();
            cmd.data.Douqi = ReadInt();
            cmd.data.MaxTimes = ReadInt();
            cmd.data.TodayBuyTimes = ReadInt();
            cmd.data.BuyFare = ReadInt();
            cmd.DataProcessing();
            KuaFuWindowManager.GetInst().MainViewDataRefresh();
        }
        //命令码=130008 匹配中超时
        public void Recevie130008()
        {            
            Command_KuaFuTimeOut_Back_130008 cmd = new Command_KuaFuTimeOut_Back_130008();
            cmd.cmd = 130008;
            cmd.battleType = ReadSbyte();
            cmd.DataProcessing();
        }
        //命令码=130010 广播活动开启关闭
        public void Recevie130010()
        {
            int activity_id = ReadInt();
            byte have_on = ReadByte();
            // The switch state is stored before the main-window check, so it is kept even when no
            // window exists and the method returns early.
            if (MainWindowManager.GetInstance().activitySwitchDic.ContainsKey(activity_id))
            {
                MainWindowManager.GetInstance().activitySwitchDic[activity_id].value = have_on;
            }
            else
            {
                KeyAndValue kav = new KeyAndValue();
                kav.key = activity_id;
                kav.value = have_on;
                MainWindowManager.GetInstance().activitySwitchDic.Add(activity_id, kav);
            }

            if (MainWindowManager.GetInstance().GetWindow() == null)
            {
                return;
            }
            // Activity 1001 also updates YunBiaoWindowManager: have_on 0 clears
            // yunBiaoActivityIsOpen, any other value sets it and isOpenYunBiaoBtn; both paths end
            // by calling ShowHideTActivieyBtn like other activities.
            if (activity_id == 1001) //1001--运镖的
            {
                bool canGo = true;
                if (have_on == 0)///关闭的状态了
                {
                    YunBiaoWindowManager.GetInstance().yunBiaoActivityIsOpen = false;///是否将要开启
                    switch (YunBiaoWindowManager.GetInstance().currentYunBiaoSt)
                    {
                        case YUN_BIAO_STATE.NO_ACTIVITY:
                        case YUN_BIAO_STATE.REACH_LIMIT:
                        case YUN_BIAO_STATE.NOT_START:
                            canGo = false;
                            break;
                        case YUN_BIAO_STATE.PAUSE:
                        case YUN_BIAO_STATE.RUNING:
                        case YUN_BIAO_STATE.CAN_GET_REWARD:
                            canGo = true; 
                            break;
                    }
                }
                else///开启的状态了
                {                    
                    YunBiaoWindowManager.GetInstance().yunBiaoActivityIsOpen = true;///是否将要开启
                    MainWindowManager.GetInstance().isOpenYunBiaoBtn = true;
                    switch (YunBiaoWindowManager.GetInstance().currentYunBiaoSt)
                    {
                        case YUN_BIAO_STATE.NO_ACTIVITY:
                        case YUN_BIAO_STATE.REACH_LIMIT:
                            canGo = false;
                            break;
                        default: 
                            canGo = true;
                            break;
                    }                  
                }
                MainWindowManager.GetInstance().ShowHideTActivieyBtn(activity_id, have_on);
            }
            else
            {
                MainWindowManager.GetInstance().ShowHideTActivieyBtn(activity_id, have_on);
            }
        }
        //命令码=130014 3V3击杀数量
        public void Recevie130014()
        {
            KuaFuWindowManager kfwm = KuaFuWindowManager.GetInst();

            // Per-player id sets and the previous rows are cleared first. mid_list is set below to
            // this same list instance, so clearing either one empties both.
            kfwm.player_has_id.Clear();
            kfwm.player_hasnotoin_id.Clear();
            ///延时发送位置包含id
            if (kfwm.mid_list!=null)
            {
                kfwm.mid_list.Clear();
            }
            list_kill_count.Clear();
             Command_KuaFuKillNum_Back_130014 cmd = new Command_KuaFuKillNum_Back_130014();
             cmd.cmd = 130014;
             cmd.player_count = ReadInt();
            // Each player row is team, role id, kills, deaths, a byte Occ and an in-game flag.
            for (int i = 0; i < cmd.player_count; i++)
            {
                KuaFuPalyerBattleData _data1 = new KuaFuPalyerBattleData();
                 _data1.TeamIndex = ReadInt();;
                _data1.RoleId = ReadInt();
                 _data1.KillNum = ReadInt();
                 _data1.DieNum = ReadInt();
                 _data1.Occ = ReadByte();
                 _data1.is_in_game = ReadBool();
                list_kill_count.Add(_data1);
            }
             // Five ints close the packet: team A and B kill totals, killer id, dead player id and
             // leaving player id.
             cmd.kill_num_a = ReadInt();
             cmd.kill_num_b = ReadInt();
             cmd.murder_id = ReadInt();
             cmd.dier_id = ReadInt();
             cmd.leave_id = ReadInt();
            // Kill totals and the leaver are pushed only when ChangeMyNum returns true; a leave_id
            // of 0 adds no leaver. a_kill_num and b_kill_num below are set either way.
            if (kfwm.ChangeMyNum())
            {
                kfwm.ChangeKillNum(cmd.kill_num_a, cmd.kill_num_b);
                if (cmd.leave_id!=0)
                {
                    kfwm.AddLeaveId(cmd.leave_id);
                }  
            }
            //缓存
            cmd.list_battle_message = list_kill_count;
            //赋值。
            kfwm.mid_list = cmd.list_battle_message;
            //添加头像。
            kfwm.GetPlayerPosition();
            // GetPlayerPosition runs before these two totals are updated.
            kfwm.a_kill_num = cmd.kill_num_a;
            kfwm.b_kill_num = cmd.kill_num_b;
        }

        public void Recevie16070()
        {
            Command_3V3BattleCountDownTime16070 cmd = new Command_3V3BattleCountDownTime16070();
            cmd.cmd = 16070;
            // The packet carries a single int, the countdown value.
            cmd.countTime = ReadInt();

            cmd.DataProcessing();
        }

        //==========================================跨服3V3 购买次数

        public void Recevie110008()
        {
            Command_3v3BattleBuyTimes110008 cmd = new Command_3v3BattleBuyTimes110008();
            cmd.cmd = 110008;
            cmd.type = ReadInt();
            cmd.price = ReadInt();
            KuaFuWindowManager.GetInst().KuaFu_GetData();
        }

    }
    /// <summary>
    /// Holds the type and price ints read by Recevie110008.
    /// </summary>
    public class Command_3v3BattleBuyTimes110008 : CommandSys
    {
        public int type;
        public int price;
    }
}
