using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A chat line the player sends on a channel.
    /// </summary>
    public class Send_TalkMessageData : BaseComandData
    {
        public byte channels;
        public string msg;

        public Send_TalkMessageData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_SendMessageEnter; }
    }
}
