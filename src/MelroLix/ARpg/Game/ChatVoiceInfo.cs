namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One voice or text chat message. Local recordings have isLocalPath set and a filePath, while
    /// received ones carry a url. voiceTime is in whole seconds, clamped to VOICE_MAX_TIME for
    /// local recordings. Channel 4 marks a private message.
    /// </summary>
    public class ChatVoiceInfo
    {
        /// <summary>
        /// 发送人的精灵ID
        /// </summary>
        public int sendIndexId;

        /// <summary>
        /// 发送人的userId
        /// </summary>
        public int sendUserId;

        /// <summary>
        /// 发送人的名称
        /// </summary>
        public string sendName;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string filePath;

        /// <summary>
        /// 语音链接
        /// </summary>
        public string url;

        /// <summary>
        /// 语音时间
        /// </summary>
        public int voiceTime = 0;

        /// <summary>
        /// 消息频道
        /// </summary>
        public byte channel;

        /// <summary>
        /// 频道通配符
        /// </summary>
        public string wildCard;

        /// <summary>
        /// 是否是本地语音文件
        /// </summary>
        public bool isLocalPath = false;

        /// <summary>
        /// 消息类型
        /// </summary>
        public int type;

        /// <summary>
        /// 文字内容
        /// </summary>
        public string txt;

        /// <summary>
        /// 是否已播放过
        /// </summary>
        public bool isPlayed = false;

        /// <summary>
        /// 是否文字识别
        /// </summary>
        public bool isTextRecognize = false;

        /// <summary>
        /// 私聊目标精灵Id
        /// </summary>
        public int acceptIndexId;

        /// <summary>
        /// 私聊目标语音id
        /// </summary>
        public int acceptUserId;

        /// <summary>
        /// 私聊目标精灵名称
        /// </summary>
        public string acceptName;

        /// <summary>
        /// 是否已经发送出去
        /// </summary>
        public bool isSended = false;
    }
}
