using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Chat lines from other players (the answer to 12004 and 12006). The chat windows take them
    /// through MainWindowManager.ReceiveChatInfo, as the own lines in ChatWindowManager.
    /// </summary>
    public class NetChatBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //聊天消息
            12005};
        }

        //聊天消息: the ChatInfo fields in order; receiver id and name matter on the private channel
        public void Recevie12005()
        {
            ChatInfo info = new ChatInfo();
            info.mChannelId = this.ReadByte();
            info.mSenderId = this.ReadInt();
            info.mSenderTeamId = this.ReadInt();
            info.isFriend = this.ReadBool();
            info.mSenderName = this.ReadString();
            info.mContent = this.ReadString();
            info.mReceiverId = this.ReadInt();
            info.mReceiverName = this.ReadString();
            info.mSenderBlueDiamondType = this.ReadByte();
            info.mSenderBlueDiamondLevel = this.ReadByte();
            info.mReceiverBlueDiamondType = this.ReadByte();
            info.mReceiverBlueDiamondLevel = this.ReadByte();
            MainWindowManager.GetInstance().ReceiveChatInfo(info);
        }
    }
}
