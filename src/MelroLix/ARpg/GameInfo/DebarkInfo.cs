/*
 * Holds one DebarkAwardInfo per reward tier in a list that starts empty, not null.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 登录奖励（或成长基金）各档奖励的领取情况
    /// </summary>
    public class DebarkInfo
    {
        public List<DebarkAwardInfo> debarkList = new List<DebarkAwardInfo>();
    }
}
