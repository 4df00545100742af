using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Adventure (奇遇) replies: the lamp's counts for QiYuShenDeng.SDShowPanel_69124 (69124), and
    /// the book's, for QiYuBook.RecevieChapterAwards (120001) and QiYuBook.AcceptChapterAwardBack
    /// (120003).
    /// </summary>
    public class NetQiYuBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //神灯数据
            69124,
            //章节奖励信息
            120001,
            //领取章节奖励
            120003};
        }

        //神灯数据: draws used and allowed today (paid, free), the price of one, the free draw's wait
        //in ms, the price of ten (-1: none left); for the lamp page while it shows
        public void Recevie69124()
        {
            QiYuData data = new QiYuData();
            data.nowNum = this.ReadInt();
            data.nowNumF = this.ReadInt();
            data.maxNum = this.ReadInt();
            data.maxNumF = this.ReadInt();
            data.oneMorey = this.ReadInt();
            data.time = this.ReadInt();
            data.tenTimesConsume = this.ReadInt();
            QiYuWindow window = QiYuWindowManager.GetInstance().window;
            if (window != null && window.shenDeng != null)
            {
                window.shenDeng.SDShowPanel_69124(new List<QiYuData> { data });
            }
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
