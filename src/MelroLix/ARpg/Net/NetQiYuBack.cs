using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Adventure (奇遇) book replies, for QiYuBook.RecevieChapterAwards (120001) and
    /// QiYuBook.AcceptChapterAwardBack (120003).
    /// </summary>
    public class NetQiYuBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //章节奖励信息
            120001,
            //领取章节奖励
            120003};
        }

        //章节奖励信息
        public void Recevie120001()
        {
            RegisterCommand(ReadBookAward(120001));
        }

        //领取章节奖励
        public void Recevie120003()
        {
            RegisterCommand(ReadBookAward(120003));
        }

        /// <summary>
        /// Chapter, the item rewards and the attribute rewards (a count, then id and amount each),
        /// then the taken state.
        /// </summary>
        private Command_QiYuBookAward ReadBookAward(int id)
        {
            Command_QiYuBookAward cmd = new Command_QiYuBookAward();
            cmd.cmd = id;
            cmd.chapterID = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.award.Add(ReadAward());
            }
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.attrAward.Add(ReadAward());
            }
            cmd.haveAccepted = this.ReadInt();
            return cmd;
        }

        private AwardInf ReadAward()
        {
            AwardInf award = new AwardInf();
            award.awardsId = this.ReadInt();
            award.awardCount = this.ReadInt();
            return award;
        }
    }
}
