using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A family: its list entry (id, name, leader, level, member count) and, for the player's own
    /// family, its members, skills, notices and council hall (议事厅) counters.
    /// </summary>
    public class JiaZuInfo
    {
        public int jid;
        public string jName;
        public string shaikhName;                   //族长名字
        public int level;
        public int memberCount;
        public int battlePawer;                     //战斗力
        public string QQ;
        public string YY;
        public string announce;                     //族长公告
        public int bankroll;                        //家族资金
        public int upgradePrestige;                 //升级所需资金，小于0为满级
        public int applyCount;                      //入会申请数
        public bool isApply;                        //已申请加入
        public long inviteCountDownSeconds;         //招募冷却秒数
        public long receiveInfoTimeSeconds;         //收到信息的时间(秒)
        public List<JiaZuMemberInfo> memberList = new List<JiaZuMemberInfo>();
        public List<JiaZuSkillInfo> skillList = new List<JiaZuSkillInfo>();
        public YiShiTingInfo yiShiTingInfo = new YiShiTingInfo();

        /// <summary>
        /// The player's own entry in the member list, or null.
        /// </summary>
        public JiaZuMemberInfo GetMemberOfMyInfo()
        {
            int myId = PlayerGameInfo.GetInst().Data.IndexID;
            for (int i = 0; i < memberList.Count; i++)
            {
                if (memberList[i].roleId == myId)
                {
                    return memberList[i];
                }
            }
            return null;
        }

        public int GetMemberOnLineCount()
        {
            int count = 0;
            for (int i = 0; i < memberList.Count; i++)
            {
                if (memberList[i].isOnLine)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Sets the player's current contribution.
        /// </summary>
        public void SetMemberHonor(int honor)
        {
            JiaZuMemberInfo me = GetMemberOfMyInfo();
            if (me != null)
            {
                me.totalHonor = honor;
            }
        }

        /// <summary>
        /// Council hall: the family event log and the daily counters of invitation (邀请),
        /// recruiting (招募) and donating (捐献).
        /// </summary>
        public class YiShiTingInfo
        {
            public List<string> eventList = new List<string>();
            public int yqCount;
            public int yqLimitCount;
            public long yqCDTime;           //邀请冷却秒数
            public long receiveCDTime;      //收到冷却时的本地毫秒时间
            public int rqCount;
            public int rqLimitCount;
            public int ttCount;
            public int ttLimitCount;
            public int ttConsume;           //捐献消耗钻石
        }
    }
}
