/*
 * Pairs a chat entry's data with its on-screen item so that a pending speech-to-text job can write
 * the recognized text into both; Clear drops both references once the job ends.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 语音文字识别类
    /// </summary>
    public class ChatTextRecognizeInfo
    {
        /// <summary>
        /// 聊天语音
        /// </summary>
        public ChatInfo chatInfo;

        public ChatItemInfo chatItemInfo;

        public ChatTextRecognizeInfo(ChatInfo chatInfo, ChatItemInfo chatItemInfo)
        {
            this.chatInfo = chatInfo;
            this.chatItemInfo = chatItemInfo;
        }

        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            chatInfo = null;
            chatItemInfo = null;
        }
    }
}
