using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Dungeon settlement (副本结算) replies: the settlement of a run, kept as the player's
    /// FuBenJieSuanInfo and shown in the settlement window, and the instance discussion's pages
    /// and posts, which FuBenTaoLunWindowManager listens for as commands on the command manager.
    /// The message ids are chosen (the discussion's answer its requests': 24081 a page, 24077 a
    /// post), as no caller pins them.
    /// </summary>
    public class NetFuBenJieSuanBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //副本结算
            24029,
            //副本讨论列表
            24082,
            //副本讨论发言
            24078};
        }

        //副本结算: the FuBenCalcInfo fields in order (the player's, then the best run's), each list
        //as a count and its entries
        public void Recevie24029()
        {
            FuBenCalcInfo info = new FuBenCalcInfo();
            info.fuBenId = this.ReadInt();
            info.passLevelTime = this.ReadLong();
            info.allOutput = this.ReadInt();
            info.score = this.ReadInt();
            info.eventScore = this.ReadInt();
            info.scoreLevel = this.ReadByte();
            info.exp = this.ReadInt();
            info.goldCoins = this.ReadInt();
            info.douQi = this.ReadInt();
            info.isHasRanking = this.ReadBool();
            info.No1_passLevelTime = this.ReadLong();
            info.No1_allOutput = this.ReadInt();
            info.No1_score = this.ReadInt();
            info.No1_Name = this.ReadString();
            info.isDingTouFuben = this.ReadBool();
            info.StarsNum = this.ReadInt();
            info.IsProsonalChallenge = this.ReadBool();
            info.unfriendNum = this.ReadInt();
            for (int i = 0; i < info.unfriendNum; i++)
            {
                info.unfriendID.Add(this.ReadInt());
            }
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                FBReward reward = new FBReward();
                reward.itemModelId = this.ReadInt();
                reward.count = this.ReadInt();
                info.rewardList.Add(reward);
            }
            PlayerGameInfo.GetInst().FuBenJieSuanInfo = info;
            FuBenJieSuanWindowManager.GetInstance().Open();
        }

        //副本讨论列表: the page, the page count, then a count and the comments
        public void Recevie24082()
        {
            FuBenTaoLunCommand command = (FuBenTaoLunCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_FUBEN_TAO_LUN);
            command.calcBack.pageNum = this.ReadShort();
            command.calcBack.totalPageCount = this.ReadShort();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                command.calcBack.pingLunList.Add(ReadTaoLun());
            }
            CommandManager.GetIns().VQueueCommand(command);
        }

        //副本讨论发言: the comment to remove (empty for none), then the new comment
        public void Recevie24078()
        {
            FuBenTaoLunSendMsgBackCommand command = (FuBenTaoLunSendMsgBackCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_FUBEN_TAO_LUN_SEND_MSG_BACK);
            string delId = this.ReadString();
            command.info = ReadTaoLun();
            command.info.delId = delId;
            CommandManager.GetIns().VQueueCommand(command);
        }

        /// <summary>
        /// A comment: id, the role's id and name, friend, family, the text and its likes.
        /// </summary>
        private TaoLunInfo ReadTaoLun()
        {
            TaoLunInfo info = new TaoLunInfo();
            info.id = this.ReadString();
            info.roleId = this.ReadInt();
            info.roleName = this.ReadString();
            info.isFriend = this.ReadBool();
            info.isFamily = this.ReadBool();
            info.content = this.ReadString();
            info.likeNum = this.ReadInt();
            return info;
        }
    }
}
