/*
 * Plain data for one mail: sender, title, body, the read and extracted flags, and attachments. The
 * attachments are kept as two int lists, item ids and counts, and both lists start empty.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 一封邮件，存于 PlayerGameInfo.emailDic
    /// </summary>
    public class MailInfo
    {
        public int mailId;
        public string senderName;
        public string mailName;
        public string content;
        public bool isRead;
        public bool isExtract;
        public List<int> goodsIdList = new List<int>();
        public List<int> goodsCountList = new List<int>();
    }
}
