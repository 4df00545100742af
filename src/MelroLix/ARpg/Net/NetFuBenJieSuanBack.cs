using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Dungeon settlement (副本结算) replies: the instance discussion's pages and posts, which
    /// FuBenTaoLunWindowManager listens for as commands on the command manager. The message ids
    /// answer the requests' (24081 a page, 24077 a post) and are chosen, as no caller pins them.
    /// </summary>
    public class NetFuBenJieSuanBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //副本讨论列表
            24082,
            //副本讨论发言
            24078};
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
