using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The FengYunBang challenge screen: the player's rank, prestige and challenges left, the
    /// opponents and combat log, the rank properties, the pending rank reward and the player's
    /// own mount and wing for the 3D model.
    /// </summary>
    public class ChallengeUIInfo
    {
        public int currentRank;
        public int remainChallengeNum;
        public bool isCanGetReward;
        public bool isHasNewCombatLog;
        public int prestige;
        public int prestigeLevel;
        public int upgradePrestige;
        public int reward_exp;
        public int reward_prestige;
        public int reward_honor;
        public int reward_item_id;
        public int reward_item_count;
        public int reward_douQi;
        public int attackerMountModeId;
        public int attackerWingId;
        public List<BeThChallenger> beTheChallengerList = new List<BeThChallenger>();
        public List<FengYunCombatLog> combatLogList = new List<FengYunCombatLog>();
        public List<PropInfo> propertiesList = new List<PropInfo>();
    }
}
