using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The XuanJi dungeons and the player's entry counts (Recevie69150).
    /// </summary>
    public class Command_XuanInstData : CommandSys
    {
        /// <summary>
        /// Time left until the dungeons refresh.
        /// </summary>
        public long UpdateTime;
        public List<XuanJiInst> inst = new List<XuanJiInst>();
        public int todayCompleteTimes;
        public int todayTimes;
        public int vipCompleteTimes;
        public int vipTimes;
        public int nextVipLevel;
        public int netVipTimes;
        /// <summary>
        /// Crystal price of one more entry.
        /// </summary>
        public int instMoney;
        /// <summary>
        /// Crystal price of a refresh.
        /// </summary>
        public int money;
    }
}
