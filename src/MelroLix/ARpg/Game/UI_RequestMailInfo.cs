using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using System.Collections.Generic;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A mail request: type 1 deletes the mails of list, 2 takes the goods of mailId, 3 reads
    /// mailId, 4 sends a mail.
    /// </summary>
    public class UI_RequestMailInfo : BaseComandData
    {
        public int type;
        public List<int> list = new List<int>();
        public int mailId;
        public string receiverName;
        public int goldCoins;
        public List<short> goodsPositionList = new List<short>();
        public string mailContent;

        public UI_RequestMailInfo()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_Request_MailInfo; }
    }
}
