/*
 * Defines chat data types: channel ids, which ChatInfo stores as a byte; emoji tag and sprite
 * pairs; and ChatInfo, a message record. ChatInfo's audio fields are parsed lazily from a
 * '#'-separated content string the first time any audio getter reads them.
 */
using System;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Values are cast to byte wherever a channel is sent or stored. WHOLE, SYSTEM and NEAR share
    /// the values of Complex, System and Normal.
    /// </summary>
    public enum ChatChannelType : int
    {
        /// <summary>
        /// 综合
        /// </summary>
        Complex = 0,
        /// <summary>
        /// 世界
        /// </summary>
        World = 1,
        /// <summary>
        /// 家族
        /// </summary>
        Family = 2,
        /// <summary>
        /// 队伍
        /// </summary>
        Team = 3,
        /// <summary>
        /// 私聊
        /// </summary>
        Private = 4,
        /// <summary>
        /// 系统
        /// </summary>
        System = 7,
        /// <summary>
        /// 平時
        /// </summary>
        Normal = 10,
        /// <summary>
        /// 邀请組隊
        /// </summary>
        Invite = 20,
        /// <summary>
        /// 小喇叭
        /// </summary>
        XiaoLaBa = 30,
        /// <summary>
        /// No channel: clears every notice dot
        /// </summary>
        DEFAULT = -1,
        WHOLE = Complex,
        SYSTEM = System,
        NEAR = Normal
    }

    /// <summary>
    /// Pairs a localised emoji tag with its sprite token.
    /// </summary>
    public class ChatEmojiInfo
    {
        public string emoji;
        public string spriteName;

        public ChatEmojiInfo(string emojiName, string iconName)
        {
            emoji = emojiName;
            spriteName = iconName;
        }
    }

    /// <summary>
    /// One chat message. Voice messages carry a ChatVoiceInfo, and the audio getters share the url,
    /// time and tag fields, which are filled on first parse.
    /// </summary>
    public class ChatInfo
    {
        public bool isAutoPlaying = false;

        /// <summary>
        /// Zero means playback has not started; isPlayOver compares this value with
        /// Time.realtimeSinceStartup.
        /// </summary>
        public float autoStartPlayTime;

        /// <summary>
        /// 渠道ID
        /// </summary>
        public byte mChannelId;
        /// <summary>
        /// 发送者Id
        /// </summary>
        public int mSenderId;
        /// <summary>
        /// 发送者所属队伍Id
        /// </summary>
        public int mSenderTeamId;
        /// <summary>
        /// 是否是好友
        /// </summary>
        public bool isFriend;
        /// <summary>
        /// 发送者名字
        /// </summary>
        public string mSenderName;
        /// <summary>
        /// 内容
        /// </summary>
        public string mContent;
        /// <summary>
        /// 接受者ID **目前只在私聊频道有效**
        /// </summary>
        public int mReceiverId;
        /// <summary>
        /// 接收者名字  -- 在世界和私聊消息左侧显示对方名字
        /// </summary>
        public string mReceiverName;
        /// <summary>
        /// 发起者蓝钻类型
        /// </summary>
        public byte mSenderBlueDiamondType;
        /// <summary>
        /// 发起者蓝钻等级
        /// </summary>
        public byte mSenderBlueDiamondLevel;
        /// <summary>
        /// 被发起者蓝钻类型
        /// </summary>
        public byte mReceiverBlueDiamondType;
        /// <summary>
        /// 被发起者蓝钻等级
        /// </summary>
        public byte mReceiverBlueDiamondLevel;

        public ChatVoiceInfo voice;

        public bool isSystemMessage = false;


        /// <summary>
        /// Empty until an audio getter parses mContent. Content without a url leaves it empty, so
        /// every later access parses again.
        /// </summary>
        private string url = string.Empty;
        private string time = string.Empty;
        private int _tag = 0;
        /// <summary>
        /// Filled only by the tag setter, and only for the local player's own messages.
        /// </summary>
        public byte[] AudioData;


        /// <summary>
        /// 是否播放结束
        /// </summary>
        public bool isPlayOver()
        {
            // Example: started at 10.0 with AudioIntTime 3, it reports finished once
            // realtimeSinceStartup exceeds 13.0.
            if (autoStartPlayTime == 0) return false;
            if (Time.realtimeSinceStartup - autoStartPlayTime > AudioIntTime) return true;
            return false;
        }

        /// <summary>
        /// Returns one colour-tagged character per channel; XiaoLaBa and unknown ids return an
        /// empty string.
        /// </summary>
        public string GetChannelName()
        {
            if (mChannelId == (byte)ChatChannelType.Complex)
                return StringUtil.GetText("[d89743]综[-]");
            if (mChannelId == (byte)ChatChannelType.World)
                return StringUtil.GetText("[7fffb2]世[-]");
            if (mChannelId == (byte)ChatChannelType.Family)
                return StringUtil.GetText("[29cc00]家[-]");
            if (mChannelId == (byte)ChatChannelType.Team)
                return StringUtil.GetText("[48bfff]队[-]");
            if (mChannelId == (byte)ChatChannelType.Private)
                return StringUtil.GetText("[d870ff]私[-]");
            if (mChannelId == (byte)ChatChannelType.System)
                return StringUtil.GetText("[ffe95a]系[-]");
            if (mChannelId == (byte)ChatChannelType.Normal)
                return StringUtil.GetText("[cccccc]普[-]");
            if (mChannelId == (byte)ChatChannelType.Invite)
                return StringUtil.GetText("[1a6fe2]邀[-]");
            return string.Empty;
        }

        public bool isAudioChat
        {
            get
            {
                return voice != null;
            }
        }

        /// <summary>
        /// Splits on '#' and reads index 2 as the url, 3 as the time and 4 as the tag. Example:
        /// "x#y#u#5#7" gives url u, time 5 and tag 7. Here and in AudioIntTime the tag uses
        /// int.Parse, so a non-numeric tag throws.
        /// </summary>
        public string AudioUrl
        {
            get
            {
                if (url == string.Empty)
                {
                    string[] str = mContent.Split('#');//[{TempAudio:#url#time#tag#]" 
                    if (str.Length >= 5)
                    {
                        url = str[2];
                        time = str[3];
                        tag = int.Parse(str[4]);
                    }
                    else
                    {
                        url = string.Empty;
                        time = "0";
                        tag = 0;
                    }
                }
                return url;
            }
        }

        /// <summary>
        /// Appends a seconds mark, so time 5 shows as 5″ and content without audio data shows 0″.
        /// The tag is parsed with TryParse here.
        /// </summary>
        public string AudioTime
        {
            get
            {
                if (url == string.Empty)
                {
                    string[] str = mContent.Split('#');//[{TempAudio:#url#time#tag#]" 
                    if (str.Length >= 5)
                    {
                        url = str[2];
                        time = str[3];
                        int t = 0;
                        int.TryParse(str[4].ToString(), out t);
                        tag = t;
                    }
                    else
                    {
                        url = string.Empty;
                        time = "0";
                        tag = 0;
                    }
                }
                return time + "″";
            }
        }

        /// <summary>
        /// A missing or non-numeric time yields 0, which makes isPlayOver report finished as soon
        /// as any time has passed since playback started.
        /// </summary>
        public int AudioIntTime
        {
            get
            {
                if (url == string.Empty)
                {
                    string[] str = mContent.Split('#');//[{TempAudio:#url#time#tag#]" 
                    if (str.Length >= 5)
                    {
                        url = str[2];
                        time = str[3];
                        tag = int.Parse(str[4]);
                    }
                    else
                    {
                        url = string.Empty;
                        time = "0";
                        tag = 0;
                    }
                }
                if (string.Empty.Equals(time) || time == null) time = "0";
                int t = 0;
                int.TryParse(time, out t);
                return t;
            }
        }

        /// <summary>
        /// Only positive values are stored, so 0 or a negative value keeps the previous tag. For
        /// the local player's own message, the setter also copies AudioData out of
        /// ChatWindowManager.audioDataDict, so that key must already exist.
        /// </summary>
        private int tag
        {
            get { return _tag; }
            set
            {
                if (value > 0)
                {
                    _tag = value;
                    if (ActorsManager.Instance.SelfPawn != null && mSenderId == ActorsManager.Instance.SelfPawn.ActorId)
                    {
                        AudioData = ChatWindowManager.GetInstance().audioDataDict[_tag];
                    }
                }
            }
        }
    }

}
