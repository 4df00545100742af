/*
 * Manages the chat panel's state and message flow. GetInstance creates a single manager stored on
 * UIManager. LoadResObjOk binds the loaded prefab to ChatWindowData and a ChatWindow and rebuilds
 * the emoji list, and Close tears all of this down and resets the channels. Outgoing text goes
 * through SendChatContent, which checks length, strips markup, resolves item links against
 * chatContentItem and rewrites backslashes. It then either sends a private message by name or
 * queues a channel command and echoes it locally. Incoming messages are cached per channel in a
 * static dictionary by AddChatInfo, and ReceiveChatAndUpdateChanPanel decides whether the open
 * panel appends them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Lib;

/// <summary>
/// Bundles a chat entry with a row count and side flag, plus an optional callback that CallBack
/// invokes with the stored row count.
/// </summary>
public class ChatHistoryParameter
{
    public int rows;
    public bool isLeft;
    public MelroLix.ARpg.Game.ChatInfo chat;
    public ChatHistoryParameter.ChatHistoryCallBack callBack;
    public ChatHistoryParameter(int rows, bool isLeft, MelroLix.ARpg.Game.ChatInfo chat, ChatHistoryParameter.ChatHistoryCallBack callBack)
    {
        this.rows = rows;
        this.isLeft = isLeft;
        this.chat = chat;
        this.callBack = callBack;
    }

    public void CallBack()
    {
        if (this.callBack != null) this.callBack(rows);
    }
    public delegate void ChatHistoryCallBack(int rows);
}

namespace MelroLix.ARpg.Game
{
    public class ChatWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Created in LoadResObjOk the first time the prefab loads and nulled in Close. Several
        /// methods check it for null because messages can arrive while no window exists.
        /// </summary>
        private ChatWindow m_chatWindow;
        //聊天窗口缓存
        static Dictionary<ChatChannelType, List<ChatInfo>> m_chatDic = new Dictionary<ChatChannelType, List<ChatInfo>>();

        /// <summary>
        /// Rebuilt by InitEmojiDic on every prefab load. Each entry pairs a localised bracketed tag
        /// with a {Texture:n} token.
        /// </summary>
        public List<ChatEmojiInfo> emojiList = new List<ChatEmojiInfo>();

        /// <summary>
        /// Keyed by the tag parsed from an audio message. ChatInfo's tag setter reads it with the
        /// indexer for the local player's own messages, so the entry must be present before such a
        /// message's audio fields are first read.
        /// </summary>
        public Dictionary<int, byte[]> audioDataDict = new Dictionary<int, byte[]>();

        /// <summary>
        /// Null until the prefab loads and again after Clean or Close; DisplayUI does nothing while
        /// it is null.
        /// </summary>
        private ChatWindowData data;

        /// <summary>
        /// Pending item-link descriptors for the current input, looked up by 1-based id in
        /// SendChatContent. The list is cleared after each send, when the panel hides and when the
        /// prefab loads.
        /// </summary>
        public List<string> chatContentItem = new List<string>();
        bool IsConsoleOpen = false;
        GameObject console;

        ///当前聊天频道
        private ChatChannelType watchChannel = ChatChannelType.Complex;

        /// <summary>
        /// Channel the next message is sent to. Close resets it to World, and GetCurrentChannelName
        /// overwrites it as a side effect.
        /// </summary>
        private ChatChannelType currentSpeakChannel;

        private FromWindow currentFromWindow = FromWindow.DEFAULT;

        private string m_sPrivateChatCurrName = string.Empty;

        /// <summary>
        /// Mirrors the last DisplayUI flag, but only for calls made while data existed.
        /// </summary>
        public bool IsShowing;

        /// <summary>
        /// Filled with each child of chatListParentObj on load; Close clears it so the next load
        /// starts empty.
        /// </summary>
        public List<GameObject> chatObjList = new List<GameObject>();

        /// <summary>
        /// Substring match: true when any pending descriptor contains itemFlag anywhere, so "ab"
        /// also matches a descriptor holding "abc". Returns false when the list is empty.
        /// </summary>
        public bool JudgeIsSelectedItem(string itemFlag)
        {
            for (int i = 0; i < chatContentItem.Count; i ++)
            {
                if (chatContentItem[i].IndexOf(itemFlag)!=-1) return true;
            }
            return false;
        }

        public ChatChannelType CurrentSpeakChannel
        {
            get { return currentSpeakChannel; }
            set { currentSpeakChannel = value; }
        }

        public ChatChannelType WatchChannel
        {
            get
            {
                return watchChannel;
            }

            set
            {
                watchChannel = value;
            }
        }

        /// <summary>
        /// Besides returning the localised label, it sets currentSpeakChannel for the five
        /// speakable channels. Any other value, such as Complex or System, returns the World label
        /// and leaves the speak channel unchanged.
        /// </summary>
        public string GetCurrentChannelName(ChatChannelType channle)
        {
            if (ChatChannelType.XiaoLaBa == channle)
            {
                currentSpeakChannel = ChatChannelType.XiaoLaBa;
                return StringUtil.GetText("喇叭");
            }
            else if (ChatChannelType.Team == channle)
            {
                currentSpeakChannel = ChatChannelType.Team;
                return StringUtil.GetText("队伍");
            }
            else if (ChatChannelType.World == channle)
            {
                currentSpeakChannel = ChatChannelType.World;
                return StringUtil.GetText("世界");
            }
            else if (ChatChannelType.Private == channle)
            {
                currentSpeakChannel = ChatChannelType.Private;
                return StringUtil.GetText("私聊");
            }
            else if (ChatChannelType.Family == channle)
            {
                currentSpeakChannel = ChatChannelType.Family;
                return StringUtil.GetText("家族");
            }
            return StringUtil.GetText("世界");
        }

        public string PrivateChatCurrName
        {
            get
            {
                return m_sPrivateChatCurrName;
            }
            set {
                m_sPrivateChatCurrName = value;
            }
        }

        /// <summary>
        /// Stores the target name and passes it to ChatVoiceManager for checking; callers pass -1
        /// or a voice id as indexId.
        /// </summary>
        public void SetPrivateChatInfo(string name, int indexId)
        {
            PrivateChatCurrName = name;
            ChatVoiceManager.GetInst().CheckSpriteYuYinId(name);
        }

        public void ClearPrivateChatInfo()
        {
            PrivateChatCurrName = string.Empty;
        }

        /// <summary>
        /// Returns null, not an empty list, for a channel that has never received a message.
        /// </summary>
        public List<ChatInfo> GetChatInfoList(ChatChannelType channelType)
        {
            List<ChatInfo> chatInfoList = null;
            m_chatDic.TryGetValue(channelType, out chatInfoList);
            return chatInfoList;
        }

        /// <summary>
        /// Toggles the panel and disables the joystick while it shows. Showing reinitialises
        /// channel selection, and hiding discards pending item links.
        /// </summary>
        public void DisplayUI(bool showFlag)
        {
            if (data != null)
            {
                this.IsShowing = showFlag;
                NGUITools.SetActive(data.offsetObj, showFlag);
                MainWindowManager.GetInstance().JoystickActive = !showFlag;
                
                if (showFlag)
                {
                    m_chatWindow.InitSelectChannelUI();
                }
                else
                {
                    chatContentItem.Clear();
                }
            }
        }

        /// <summary>
        /// Returns early unless the window has loaded. It sets the speak channel, private target
        /// and source window before showing the panel and refreshing the speak-channel UI.
        /// </summary>
        public void Open(ChatChannelType channelType, string otherName, object pam = null, FromWindow fromWindow = FromWindow.DEFAULT)
        {
            if (GetInstance().m_chatWindow == null) return;
            currentSpeakChannel = channelType;
            SetPrivateChatInfo(otherName, -1);
            currentFromWindow = fromWindow;
            DisplayUI(true);
            GetInstance().m_chatWindow.InitSpeakChannelUI();
        }

        /// <summary>
        /// Expects the window to be loaded, because m_chatWindow is dereferenced here without a
        /// null check. It only updates the channel, the private target and the speak UI; it does
        /// not show the panel.
        /// </summary>
        public void OpenSpeakChannel(ChatChannelType channelType, string otherName, int yuYinId)
        {
            currentSpeakChannel = channelType;
            SetPrivateChatInfo(otherName, yuYinId);
            GetInstance().m_chatWindow.InitCurrentSpeakChannelUI();
        }

        /// <summary>
        /// Creates the manager on first use and runs VInit before setting its window flags. Later
        /// calls return the same object.
        /// </summary>
        public static ChatWindowManager GetInstance()
        {
            if (UIManager.chatWindowManager == null)
            {
                UIManager.chatWindowManager = new ChatWindowManager();
                UIManager.chatWindowManager.VInit();
                UIManager.chatWindowManager.LoadDiKuangWindow = false;
                UIManager.chatWindowManager.FullScreen = false;
            }
            return UIManager.chatWindowManager;
        }

        /// <summary>
        /// Supplies the prefab path, draw depth 100 and window type that the base loader uses.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/N_ChatWindow1";
            this.nUIdepth = 100;
            this.WindowType = UIWindowType.CHAT;
        }

        /// <summary>
        /// Drops the data binding and cleans the ChatWindow. Unlike Close, it keeps the ChatWindow
        /// object and the cached messages.
        /// </summary>
        public override void Clean()
        {
            data = null;
            if (m_chatWindow != null) m_chatWindow.Clean();
            base.Clean();
        }

        /// <summary>
        /// Full teardown: it clears the shared message cache and row list and resets the channels
        /// to Complex watch and World speak. It also releases chat icons and sounds, then restores
        /// the main window's background sound and joystick.
        /// </summary>
        public override void Close()
        {
            m_chatDic.Clear();
            chatObjList.Clear();

            watchChannel = ChatChannelType.Complex;
            currentSpeakChannel = ChatChannelType.World;
            currentFromWindow = FromWindow.DEFAULT;
            ClearPrivateChatInfo();

            BackPackManager.GetInstance().openPanelType = 5;

            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Chat);

            RemoveWindowFromList(m_chatWindow);
            if (m_chatWindow != null)
            {
                m_chatWindow.Clean();
                m_chatWindow = null;
            }
            data = null;

            SoundManager.UnLoadSoundRes(WindowSoundSource.ChatWinodw);

            if (MainWindowManager.GetInstance().GetWindow()!=null) MainWindowManager.GetInstance().GetWindow().OpenBgSound();
            
            base.Close();
            MainWindowManager.GetInstance().JoystickActive = true;

        }

        /// <summary>
        /// Runs when the prefab finishes loading. It binds ChatWindowData, attaches ChatItemInfo to
        /// every list row, creates the ChatWindow only if none exists, starts the emoji atlas load
        /// and builds the emoji list before InitUI. OnOpenCallBack runs even when no object was
        /// loaded.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                data = UIObject.AddAndCreateConnection<ChatWindowData>(m_aObj, null);
                tm = data;
                UIObject.AddAndCreateConnection<EquipItemData>(data.itemTemplate, null);
                // Each row under chatListParentObj gets a ChatItemInfo, which
                // BiaoQingAtlasLoadOver later gives the emoji atlas.
                int count = data.chatListParentObj.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    chatObjList.Add(data.chatListParentObj.transform.GetChild(i).gameObject);
                    UIObject.AddAndCreateConnection<ChatItemInfo>(data.chatListParentObj.transform.GetChild(i).gameObject, null);
                }

                if (m_chatWindow == null)
                {
                    m_chatWindow = new ChatWindow();
                    m_chatWindow.Init(data);
                    AddWindowToList(m_chatWindow);

                    MelroLix.ARpg.Engine.TTools.SetLayer(m_aObj.transform, 19);
                }

                string biaoqingAtlasPath = "ArtRes/UIRes/Public/Prefab/Atlas/Icon/BiaoqingAtlas";
                ResourceLoad.Load(biaoqingAtlasPath, BiaoQingAtlasLoadOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);

                InitEmojiDic();

                m_chatWindow.windowData.chatContent.transform.FindChild("Label").GetComponent<UILabel>().CustomNewLine = false;
                m_chatWindow.InitUI();
                chatContentItem.Clear();
            }
            OnOpenCallBack();
        }


        /// <summary>
        /// Assigns the loaded atlas as the default atlas of every row's ChatItemInfo mix. If the
        /// asset is missing, or Close has already nulled the window or data, it logs an error and
        /// returns. The loaded object must be a GameObject carrying a UIAtlas.
        /// </summary>
        void BiaoQingAtlasLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || m_chatWindow == null || data == null || data.chatListParentObj == null)
            {
                Debug.LogError("表情资源没有找到！ path:" + path);
                return;
            }
            
            int count = data.chatListParentObj.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                data.chatListParentObj.transform.GetChild(i).gameObject.GetComponent<ChatItemInfo>().mix.defaultAtlas = (obj as GameObject).GetComponent<UIAtlas>();
            }
        }

        /// <summary>
        /// Clears the list first, so repeated loads do not duplicate entries. It adds 30 entries,
        /// where the entry at index n pairs with {Texture:n} for n from 0 to 29.
        /// </summary>
        private void InitEmojiDic()
        {
            emojiList.Clear();
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[流汗]"), "{Texture:0}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[刷牙]"), "{Texture:1}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[委屈]"), "{Texture:2}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[抠鼻]"), "{Texture:3}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[流鼻血]"), "{Texture:4}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[抽烟]"), "{Texture:5}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[发怒]"), "{Texture:6}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[睡觉]"), "{Texture:7}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[鬼脸]"), "{Texture:8}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[偷笑]"), "{Texture:9}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[咒骂]"), "{Texture:10}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[惊呆]"), "{Texture:11}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[开心]"), "{Texture:12}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[生气]"), "{Texture:13}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[无奈]"), "{Texture:14}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[惊恐]"), "{Texture:15}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[高傲]"), "{Texture:16}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[叹气]"), "{Texture:17}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[撇嘴]"), "{Texture:18}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[害羞]"), "{Texture:19}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[腹黑]"), "{Texture:20}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[发呆]"), "{Texture:21}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[严肃]"), "{Texture:22}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[被揍]"), "{Texture:23}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[大笑]"), "{Texture:24}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[难过]"), "{Texture:25}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[傻笑]"), "{Texture:26}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[不开心]"), "{Texture:27}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[卖萌]"), "{Texture:28}"));
            emojiList.Add(new ChatEmojiInfo(StringUtil.GetText("[悠闲]"), "{Texture:29}"));
        }


        /// <summary>
        /// 发送聊天
        /// </summary>
        public void SendChatContent(string content)
        {
            //防外挂:发送\\hide ui 1聊天消息隐藏除技能面板以外的所有UI
            if (content.Equals("\\\\hide ui 1"))
            {
                // These two exact inputs are handled locally and never sent; they return before
                // the length check.
                HideAllUIExceptSkillAndJoykey();
                return;
            }
            //防外挂:发送\\hide ui 2聊天消息隐藏所有UI
            else if (content.Equals("\\\\hide ui 2"))
            {
                HideAllUI();
                return;
            }

            // 检验长度
            if (!IsContentValid(content)) return;

            // Removes the b, i, u, s and sub tags in their [x], [/x] and [\x] forms. Replace is
            // literal and case-sensitive, so a tag such as [B] is kept.
            content = content.Replace("[b]", string.Empty)
                .Replace("[/b]", string.Empty)
                .Replace("[\\b]", string.Empty);

            content = content.Replace("[i]", string.Empty)
                .Replace("[/i]", string.Empty)
                .Replace("[\\i]", string.Empty);

            content = content.Replace("[u]", string.Empty)
                .Replace("[/u]", string.Empty)
                .Replace("[\\u]", string.Empty);

            content = content.Replace("[s]", string.Empty)
                .Replace("[/s]", string.Empty)
                .Replace("[\\s]", string.Empty);


            content = content.Replace("[sub]", string.Empty)
                .Replace("[/sub]", string.Empty)
                .Replace("[\\sub]", string.Empty);

            //去掉超链接
            content = content.Replace("[url=http", string.Empty)
                .Replace("[/url]", string.Empty)
                .Replace("[\\url]", string.Empty);

            // Links typed as {@id_text@} are resolved against chatContentItem by their 1-based id
            // before the message is sent.
            if (content.IndexOf("{@") != -1)
            {
                // Matches {@, optional digits, then letters, digits, underscores, spaces, + - ( )
                // or non-ASCII characters, then @}.
                string pattern = @"\{\@[0-9]*[A-Za-z0-9_\u0080-\uFFFF_\ \+\-\(\)]*\@\}";
                MatchCollection emojisMc = Regex.Matches(content, pattern, RegexOptions.IgnoreCase);
                // The e@equip marker is appended once when at least one link is found, ahead of
                // any descriptors appended in the loop.
                if (emojisMc.Count > 0) content += "e@equip";
                for (int ie = 0; ie < emojisMc.Count; ie++)
                {
                    string em = emojisMc[ie].Value;
                    string me = em.Replace("{@", string.Empty).Replace("@}", string.Empty);

                    int curId = -1;
                    // Parses the text before the first underscore. A non-numeric prefix leaves
                    // curId at 0, which takes the plain-text branch.
                    int.TryParse(me.Split('_')[0], out curId);

                    // Example: {@2_Sword@} with two pending items looks up chatContentItem[1].
                    // With only one pending item, the link becomes the plain text Sword.
                    if (curId <= 0 || curId - 1 >= chatContentItem.Count)
                    {
                        content = content.Replace(em, me.Replace(curId + "_", string.Empty));
                    }
                    else
                    {
                        // Semicolons are removed and the descriptor is split on '_'. Field 5 must
                        // equal curId and field 4 becomes the link id, so a descriptor needs at
                        // least six fields.
                        string value2 = chatContentItem[curId - 1];
                        value2 = value2.Replace(";", string.Empty);
                        int otherId = -1;
                        int.TryParse(value2.Split(new char[] { '_' })[5], out otherId);
                        if (otherId <= 0)
                        {
                            content = content.Replace(em, me.Replace(curId + "_", string.Empty));
                        }
                        else if (curId != otherId)
                        {
                            content = content.Replace(em, me.Replace(curId + "_", string.Empty));
                        }
                        else
                        {
                            string idStr = value2.Split(new char[] { '_' })[4];
                            content = content.Replace(em, "{@" + idStr + "@}");
                            // The matching descriptor, semicolons included, is appended after the
                            // marker, in the order the links appear.
                            content += chatContentItem[curId - 1];
                        }
                    }
                }
            }

            // Backslashes become forward slashes, except that a leading \\ or \\n prefix keeps its
            // own backslashes. Example: \\nA\B becomes \\nA/B, and x\ny becomes x/ny.
            if (content.IndexOf(@"\\") == 0)
            {
                if (content.IndexOf(@"\\n") == 0)
                {
                    string start4 = content.Substring(0, 3);
                    string end4 = content.Substring(3, content.Length - 3).Replace(@"\\n", "//n").Replace(@"\", "/");
                    content = start4 + end4;
                }
                else
                {
                    string start = content.Substring(0, 2);
                    string end = content.Substring(2, content.Length - 2).Replace(@"\\n", "//n").Replace(@"\", "/");
                    content = start + end;
                }
            }
            else
            {
                content = content.Replace(@"\n", "/n").Replace(@"\", "/");
            }



            // Needs "@name ": "@Bob hi" gives start 0, end 4, name Substring(1,
            // 3) = "Bob" and text "hi". The name runs from the first '@' to the first space
            // after it.
            if (currentSpeakChannel == ChatChannelType.Private)
            {
                int start = content.IndexOf("@");
                int end = start == -1 ? -1 : content.IndexOf(" ", start);
                if (start == -1 || end == -1)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("请输入私聊对象名称，格式：@角色名字+空格"), false, false);
                    return;
                }
                SetPrivateChatInfo(content.Substring(start + 1, end - start - 1), -1);
                content = content.Substring(end + 1);

                // Private messages go out by name through Send_12006 and are not echoed locally
                // here. Afterwards the input is refilled with "@name " for the next message.
                Send_12006(PrivateChatCurrName, content);
                m_chatWindow.windowData.chatContent.value = GetPrivateChatNameFormat(PrivateChatCurrName);
                chatContentItem.Clear();
            }
            else
            {
                m_chatWindow.windowData.chatContent.value = string.Empty;
                // For other channels the input is cleared, the message is echoed to the main
                // window via ProcessMyChatInfo, and then it is queued as a command carrying the
                // channel byte.
                Send_TalkMessageData data = (Send_TalkMessageData)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMessageEnter);
                data.channels = (byte)currentSpeakChannel;
                data.msg = content;
                ProcessMyChatInfo(data.channels, data.msg, 0, string.Empty);
                CommandManager.GetIns().VQueueCommand(data);
                chatContentItem.Clear();
            }
        }

        /// <summary>
        /// 防外挂技能， 发送聊天\\hide ui 1隐藏除技能面板以外的所有界面
        /// </summary>
        void HideAllUIExceptSkillAndJoykey()
        {
            // Closes every window except the main, chat and health managers and hides all windows.
            // It then re-shows the main window with range 0 hidden and range 1 shown, and
            // re-enables the joystick.
            List<BaseUIWindowManager> exceptWindow = new List<BaseUIWindowManager>();
            exceptWindow.Add(MainWindowManager.GetInstance());
            exceptWindow.Add(ChatWindowManager.GetInstance());
            exceptWindow.Add(HealthWindowManager.GetInst());
            UIWindowContorl.GetInstance().CloseAllWindow(exceptWindow);
            UIWindowContorl.GetInstance().ShowOrHideAllWindow(false, false);
            DisplayUI(false);
            MainWindowManager.GetInstance().ShowAndHide(true);
            MainWindowManager.GetInstance().ShowHideRange(0, false);
            MainWindowManager.GetInstance().ShowHideRange(1, true);

            MainWindowManager.GetInstance().JoystickActive = true;

            MainWindowManager.GetInstance().ShowOrHideTargetEnemyData(false);

            // Only a null entry is guarded; index 8 must exist in mainUIFunctionButtons.
            if (MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8] != null)
            {
                Transform tf = MainWindowManager.GetInstance().GetWindowData().mainUIFunctionButtons[8].transform;
                tf.parent.gameObject.SetActive(false);
            }
        }

        //防外挂-隐藏所有UI接口
        void HideAllUI()
        {
            // Uses the same exclusions as the previous method, but it does not re-show the main
            // window, call DisplayUI or touch the joystick.
            List<BaseUIWindowManager> exceptWindow = new List<BaseUIWindowManager>();
            exceptWindow.Add(MainWindowManager.GetInstance());
            exceptWindow.Add(ChatWindowManager.GetInstance());
            exceptWindow.Add(HealthWindowManager.GetInst());
            UIWindowContorl.GetInstance().CloseAllWindow(exceptWindow);
            MainWindowManager.GetInstance().ShowOrHideTargetEnemyData(false);
            UIWindowContorl.GetInstance().ShowOrHideAllWindow(false, false);
        }

        /// <summary>
        /// Builds a ChatInfo for the local player's own message and hands it to the main window; it
        /// does nothing when player data is not loaded. The sender name comes from the "[{0}线]{1}"
        /// template, which combines the server line and the player name. Receiver fields are filled
        /// only for the Private channel.
        /// </summary>
        private void ProcessMyChatInfo(byte channelId, string condtent, int receiveId, string receiveName)
        {
            if (PlayerGameInfo.GetInst().Data == null) return;
            ChatInfo smi = new ChatInfo();
            smi.mChannelId = channelId;
            smi.mSenderId = (int)PlayerGameInfo.GetInst().Data.IndexID;
            smi.mSenderTeamId = TeamManager.GetInstance().GetTeamId();
            smi.isFriend = false;
            smi.mSenderName = StringUtil.GetText("[{0}线]{1}", ServerLineManager.GetInstance().serverLine, PlayerGameInfo.GetInst().Data.Name);
            smi.mContent = condtent;
            smi.mSenderBlueDiamondType = 0;
            smi.mSenderBlueDiamondLevel = 0;
            if (smi.mChannelId == (byte)ChatChannelType.Private)
            {
                smi.mReceiverId = receiveId;
                smi.mReceiverName = receiveName;
                smi.mReceiverBlueDiamondType = 0;
                smi.mReceiverBlueDiamondLevel = 0;
            }
            MainWindowManager.GetInstance().ReceiveChatInfo(smi);
        }

        public string GetPrivateChatNameFormat(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return StringUtil.GetText("@角色名字+空格");
            }
            else
            {
                return "@" + name + " ";
            }
        }

        //检验内容长度是否超过了字符限制
        private bool IsContentValid(string content)
        {
            // Computes a weighted length. Each {i@:0} to {i@:13} token counts as 4, link braces
            // are dropped, and each ideograph in U+4E00 to U+9FA5 counts as 2. Example: 30 such
            // characters plus 11 letters weigh 71, which is over the 70 limit, so the input is
            // rejected with a message.
            for (int i = 0; i < 14; i++)
            {
                content = content.Replace("{i@:" + i.ToString() + "}", "aaaa");
            }
            content = content.Replace("{@", string.Empty).Replace("@}", string.Empty);
            string regex = @"[\u4e00-\u9fa5]";
            string s = Regex.Replace(content, regex, "aa", RegexOptions.IgnoreCase);
            if (s.Length > 70)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("输入的内容太长！"), false, false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends directly through Net with the command id, then the target name, then the text.
        /// </summary>
        public void Send_12006(string name, string str)
        {
            RequestCommand cmd = new RequestCommand();
            cmd.add(12006);
            cmd.add(name);
            cmd.add(str);
            this.Net.VSendMessage(cmd);
        }

        /// <summary>
        /// Sends directly; the content field comes before the player id and name.
        /// </summary>
        public void Send_Report(int playerId, string playerName, string content)
        {
            RequestCommand cmd = new RequestCommand();
            cmd.add(110220);
            cmd.add(content);
            cmd.add(playerId);
            cmd.add(playerName);
            this.Net.VSendMessage(cmd);
        }

        /// <summary>
        /// Appends to the channel's cached list, dropping the oldest entry once 50 are held, so
        /// each list stays at 50 or fewer. The first message on a channel creates its list and
        /// plays no sound. Later World or Team messages (ids 1 and 3) play a sound once loading is
        /// over. Any message on a channel other than the watched one lights that channel's notice
        /// on the window.
        /// </summary>
        public void AddChatInfo(ChatInfo chatInfo, byte channelId)
        {
            ChatChannelType currType = (ChatChannelType)channelId;
            //缓存  

            List<ChatInfo> chatInfoList = null;
            m_chatDic.TryGetValue(currType, out chatInfoList);
            if (chatInfoList == null)
            {
                chatInfoList = new List<ChatInfo>();
                chatInfoList.Add(chatInfo);
                m_chatDic.Add(currType, chatInfoList);
            }
            else
            {
                bool flag = false;
                if (currType == ChatChannelType.Complex)
                {
                    if (chatInfoList.Count >= 50)
                        flag = true;
                }
                else
                {
                    if (chatInfoList.Count >= 50)
                        flag = true;
                }
                if (flag)
                    chatInfoList.RemoveAt(0);
                chatInfoList.Add(chatInfo);

                if (LoadOver)
                {
                    if (chatInfo.mChannelId == 1 || chatInfo.mChannelId == 3)
                    {
                        PlayChatSoundRecevie();
                    }
                }
            }
            if (watchChannel != currType)
            {
                if (m_chatWindow != null)
                    m_chatWindow.ProcessMsgNoticeDisplay(currType, true);
            }
        }

        private void PlayChatSoundRecevie()
        {
            SoundManager.Play(1008, WindowSoundSource.ChatWinodw, true);
        }

        /// <summary>
        /// System messages are shown only while watching System. While watching Complex, every
        /// other message is shown; a specific watch channel shows only messages with its own id.
        /// </summary>
        public void ReceiveChatAndUpdateChanPanel(ChatInfo chat)
        {
            if (chat.mChannelId == (byte)ChatChannelType.System)
            {
                if (watchChannel != ChatChannelType.System)
                    return;
            }
            if (watchChannel != ChatChannelType.Complex)
            {
                if (chat.mChannelId != (byte)watchChannel)
                    return;
            }
            if (m_chatWindow != null)
                m_chatWindow.AppendChatContent();
        }

        /// <summary>
        /// A locally recorded clip is tagged with the current speak channel, and a received clip
        /// keeps its own channel. Content is left empty, and isAudioChat reports true because voice
        /// is set.
        /// </summary>
        public void ShowMyChatVoiceInfo(ChatVoiceInfo info)
        {
            ChatInfo chatData = new ChatInfo();
            if (info.isLocalPath) chatData.mChannelId = (byte)CurrentSpeakChannel;
            else chatData.mChannelId = info.channel;
            chatData.voice = info;
            chatData.mSenderId = info.sendIndexId;
            chatData.mSenderName = info.sendName;
            chatData.mContent = string.Empty;
            MainWindowManager.GetInstance().ReceiveChatInfo(chatData);
        }
    }
}
