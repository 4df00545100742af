/*
 * Carries one family request from the UI as a queued command, where a sender fills only the fields
 * its type uses and the rest keep their defaults of 0, false or null.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A family request: type is a JiaZuRequestType and picks which of the fields are sent.
    /// </summary>
    public class UI_RequestJiaInfo : BaseComandData
    {
        public int type;
        public int jiaZuId;
        public int pageNum;
        public string jiaZuName;
        public string createName;
        public string QQ;
        public string YY;
        public string shaikhWord;
        public string inviteContent;
        public int roleId;
        public byte verify_type;
        public byte action;
        public bool isAutoPurchase;
        public int itemKey;
        public int taskId;
        public int skillId;
        public int jxType;

        public UI_RequestJiaInfo()
            : base(0.0f)
        {
        }

        /// <summary>
        /// Every family request, whatever its type, is queued under this one command type.
        /// </summary>
        public override int VGetCommandType() { return (int)CommandType.eCmdType_Request_JiaZuInfo; }
    }
}
