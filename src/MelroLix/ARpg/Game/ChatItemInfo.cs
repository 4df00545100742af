using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One row of the chat list: channel tag, sender name, the text (a UIMix with emojis) or the
    /// voice bubble, the more-info panel with its buttons, and the chat it shows (sender, team,
    /// voice file, linked item).
    /// </summary>
    public class ChatItemInfo : MonoBehaviour
    {
        public UISprite bg;
        public UISprite posBg;
        public UISprite pos1ChannelBgSpt;           //频道标签
        public UILabel pos2PlayerNameLbl;           //发言人
        public GameObject pos3ChatContentMX;        //文字内容
        public UISprite pos4ChatContentBgSpt;       //内容底框
        public UIMix mix;                           //图文混排
        public GameObject speak;                    //语音
        public GameObject SpeakContent;             //语音点击区
        public UILabel speakTime;
        public UILabel speakText;                   //语音识别文字
        public GameObject sendTip;                  //发送中
        public UISprite voicePos1BgSpt;
        public UISprite voicePos2IconSpt;
        public UILabel voicePos3TimeLbl;
        public BoxCollider voiceBCollider;
        public GameObject moreInfoObj;              //更多操作
        public UISprite moreInfoBg;
        public UITable functionBtnParentTable;
        public GameObject propertiesBtnObj;         //查看属性
        public GameObject privateChatBtnObj;        //私聊
        public GameObject copyNameBtnObj;           //复制名字
        public GameObject teamBtnObj;               //组队
        public UILabel teamBtnDesLbl;
        public GameObject addFriendsBtnObj;         //加为好友
        public GameObject rePortBtnObj;             //举报

        public bool isLeft;                         //别人的发言(左侧)
        public int cachedPlayerID;
        public string cachedPlayerName;
        public int cachedTeamId;
        public bool cachedIsFriend;
        public bool isVoiceLocalPath;
        public string speakUrl;                     //语音地址或本地路径
        public byte[] speakData;                    //自己发送的语音数据
        public string itemInfoStr;                  //发言中的物品链接
    }
}
