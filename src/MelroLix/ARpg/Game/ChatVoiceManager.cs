/*
 * Runs voice chat over SpeechManager as a lazily created singleton: speech login, channel
 * membership, recording, sending, playback and voice-to-text. Incoming channel and private
 * messages arrive through the handlers hooked in AddMeeageNotify, are de-duplicated by message
 * body and shown through ChatWindowManager, and channel voices are also queued for automatic
 * playback. Recording time and send cooldown are counted by one-second Tick callbacks, which
 * report the seconds left, or -1 to hide, through OnTimeCountDown and OnVoiceCD. Recognition runs
 * one voice at a time and queues the rest, and a reply sends the voice. Private sends need the
 * recipient's YuYin id, which is fetched by name and cached.
 */
using Assets.SourceCode.Game.Speech;
using System.Collections.Generic;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using UnityEngine;
using ZLib;

namespace MelroLix.ARpg.Game
{
    public class ChatVoiceManager : TBaseClass
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static ChatVoiceManager instance;

        /// <summary>
        /// 语音每秒的倒计时
        /// </summary>
        public ChatVoiceManager.VoidDelegate OnTimeCountDown;

        /// <summary>
        /// 语音CD时间
        /// </summary>
        public ChatVoiceManager.VoidDelegate OnVoiceCD;

        /// <summary>
        /// 结束录音回调
        /// </summary>
        public ChatVoiceManager.ChatVoiceDelegate OnStopAudioRecord;

        /// <summary>
        /// 自动播放回调
        /// </summary>
        public ChatVoiceManager.ChatVoiceDelegate OnAutoPlayVoice;

        /// <summary>
        /// 文字识别回调
        /// </summary>
        public ChatVoiceManager.ChatTextRecognize OnRefreshTextRecoginze;

        /// <summary>
        /// 录制语音时间
        /// </summary>
        public  static int VOICE_MAX_TIME = 10;

        /// <summary>
        /// 发送终止时间
        /// </summary>
        public static int VOICE_MIN_TIME = 100;

        /// <summary>
        /// 语音发送CD
        /// </summary>
        public static int VOICE_CHAT_CD = 5;

        /// <summary>
        /// 当前录像时间
        /// </summary>
        private int m_iCurrRecordTime;

        /// <summary>
        /// 当前语音CD
        /// </summary>
        private int m_iCurrVoiceCD;

        /// <summary>
        /// 取消语音录制
        /// </summary>
        private bool m_bCancelRecord;

        /// <summary>
        /// 是否正在录制
        /// </summary>
        private bool m_bIsRecording;

        /// <summary>
        /// 是否正在播放
        /// </summary>
        private bool m_bIsPlaying;

        /// <summary>
        /// 是否登录成功
        /// </summary>
        private bool m_bIsLoginSuccess;

        /// <summary>
        /// 是否文字识别
        /// </summary>
        private bool m_bIsTextRecognize;

        /// <summary>
        /// 播放语音CD
        /// </summary>
        private SafeTimer m_cPlayAudioRecordCD;

        /// <summary>
        /// 当前自动播放的语音
        /// </summary>
        private ChatVoiceInfo m_cCurrAutoPlayingVoice;

        /// <summary>
        /// 语音dic
        /// </summary>
        private Dictionary<string, ChatVoiceInfo> m_dChatVoiceDic;

        /// <summary>
        /// 精灵语音id dic
        /// </summary>
        private Dictionary<string, int> m_dChatYuYinIdDic;

        /// <summary>
        /// 正在拉取语音id的语音数据
        /// </summary>
        private Dictionary<string, ChatVoicePrivateInfo> m_dChatVoicePriDic;

        /// <summary>
        /// 开启的频道
        /// </summary>
        private Dictionary<int, string> m_dChatChannelDic;

        /// <summary>
        /// 通知过来的数据
        /// </summary>
        private Dictionary<string, int> m_dChatVoiceNotify;

        /// <summary>
        /// 最大文字识别时间
        /// </summary>
        private int m_iMaxTextRecognizeTime = 60;

        /// <summary>
        /// 文字识别超时
        /// </summary>
        private bool m_bIsTextRecognizeTimeOut;

        /// <summary>
        /// 当前文字识别时间
        /// </summary>
        private int m_iCurrTextRecognizeTime;

        /// <summary>
        /// 当前正在识别语音中的
        /// </summary>
        private ChatTextRecognizeInfo m_cTextRecognize;

        /// <summary>
        /// 需要识别语音的list
        /// </summary>
        private List<ChatTextRecognizeInfo> m_lTextRecognizeList = new List<ChatTextRecognizeInfo>();

        /// <summary>
        /// 当前识别中的语音
        /// </summary>
        private string m_sCurrRecoginzeVoice;

        /// <summary>
        /// 世界
        /// </summary>
        private string m_sWildCard = "world";

        /// <summary>
        /// 自动播放语音
        /// </summary>
        private bool m_bIsAutoPlay = true;

        /// <summary>
        /// 自动播放语音的列表
        /// </summary>
        private List<ChatVoiceInfo> m_lAutoPlayAudioList;

        /// <summary>
        /// 获取静态实例
        /// </summary>
        /// <returns></returns>
        public static ChatVoiceManager GetInst()
        {
            // The instance is created on first access and only assigned here; AddMeeageNotify has
            // to be called on it before any speech events reach this class.
            if (instance == null)
            {
                instance = new ChatVoiceManager();
            }
            return instance;
        }

        public void AddMeeageNotify()
        {
            // Hooks the login, incoming message and playback-finished handlers; until this runs,
            // OnLoginBack, OnChannelNotify, OnPrivateNotify and OnPlayAudioRecordBack receive
            // nothing.
            SpeechManager.GetInst().AddLoginBack(OnLoginBack);
            SpeechManager.GetInst().AddMessageNotify(OnChannelNotify, OnPrivateNotify);
            SpeechManager.GetInst().AddPlayAudioRecordBack(OnPlayAudioRecordBack);
        }

        private void OnLoginBack(object obj)
        {
            // A null response returns with IsLoginSuccess unchanged; any other object that is not
            // a login response with result 0 marks the login failed and shows a message.
            if (obj == null)
            {
                return;
            }
            ImThirdLoginResp resp = obj as ImThirdLoginResp;
            if (resp != null && resp.result == 0)
            {
                // On success the returned thirdUseName is mapped to userId, a by-id request goes
                // to the game server, and the channels are rebuilt from scratch. All channels are
                // dropped, World is joined, and Family is joined only when the player's GangID is
                // above 0.
                IsLoginSuccess = true;
                AddSpriteYuYinId(resp.thirdUseName, resp.userId);
                OnSendOrGetYuYinIdReq(string.Empty, resp.userId);
                RemoveAllChannelExceptWorld();
                AddVoiceChannel(ChatChannelType.World);
                SpiritInfo data = PlayerGameInfo.GetInst().Data;
                if (data.GangID > 0)
                {
                    // 有家族时加入家族频道
                    AddVoiceChannel(ChatChannelType.Family);
                }
            }
            else
            {
                IsLoginSuccess = false;
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("登录语音服务器失败，当前不能发送语音！"), false, false);
            }
        }

        private void OnPrivateNotify(object data)
        {
            // Handles a private message. Type 1 is de-duplicated by its data in ChatVocieNotify,
            // and a repeat is logged and dropped. Type 2 stores data as text, while any other type
            // stores data as the url and attach as the text. The name field is split on '_', so
            // "Ann_42" gives sendName "Ann" and sendIndexId 42.
            P2PChatMsg incoming = (P2PChatMsg)data;

            ChatVoiceInfo cvi = new ChatVoiceInfo();
            if (incoming.type == 1)
            {
                if (!ChatVocieNotify.ContainsKey(incoming.data))
                {
                    ChatVocieNotify.Add(incoming.data, incoming.userID);
                }
                else
                {
                    Debug.LogError("  语音数据重复，已经存在此语音  ");
                    return;
                }
            }
            cvi.sendIndexId = GetSpriteIndex(incoming.name);
            cvi.sendName = GetSpriteName(incoming.name);
            cvi.sendUserId = incoming.userID;
            cvi.voiceTime = incoming.audioTime;
            cvi.type = incoming.type;

            if (incoming.type == 2)
            {
                cvi.txt = incoming.data;
            }
            else
            {
                cvi.url = incoming.data;
                cvi.txt = incoming.attach;
            }

            cvi.isLocalPath = false;
            // Channel 4 is the private marker, and OnSendTextRecognize tests the same value to
            // choose SendPrivateVoice. Unlike channel messages, private ones are shown but never
            // added to the auto-play list.
            cvi.channel = 4;
            cvi.isTextRecognize = true;

            ChatWindowManager.GetInstance().ShowMyChatVoiceInfo(cvi);
        }

        private void OnChannelNotify(object data)
        {
            // Handles a channel message. messageType 1 is de-duplicated by messageBody in the same
            // way as private voices. ext1 is parsed as the sender's sprite index (0 when not
            // numeric, see GetIndexId), and the nickname is cut at '_' for the display name.
            YunvaIM.ImChannelMessageNotify notify = (YunvaIM.ImChannelMessageNotify)data;
            if (notify.messageType == 1)
            {
                if (!ChatVocieNotify.ContainsKey(notify.messageBody))
                {
                    ChatVocieNotify.Add(notify.messageBody, (int)notify.userId);
                }
                else
                {
                    Debug.LogError("  语音数据重复，已经存在此语音  ");
                    return;
                }
            }
            ChatVoiceInfo cvi = new ChatVoiceInfo();
            cvi.sendIndexId = GetIndexId(notify.ext1);
            cvi.sendName = GetSpriteName(notify.nickname);
            cvi.sendUserId = (int)notify.userId;
            cvi.channel = (byte)notify.channel;
            cvi.wildCard = notify.wildcard;
            cvi.type = (int)notify.messageType;
            cvi.voiceTime = (int)notify.voiceDuration;
            cvi.txt = notify.attach;
            cvi.url = notify.messageBody;
            cvi.isLocalPath = false;
            cvi.isTextRecognize = true;
            //自动播放
            AddAutoPlayList(cvi);
            // The voice is queued before it is displayed. AddAutoPlayList may drop it because of
            // the per-channel speech switches, but it is shown either way.
            ChatWindowManager.GetInstance().ShowMyChatVoiceInfo(cvi);
        }

        private void OnPlayAudioRecordBack(object data)
        {
            // Runs when a playback ends. A nonzero result only shows a message; in both cases
            // IsPlaying is cleared so that StartAutoPlay can move on to the next queued voice.
            if (data == null || !(data is YunvaIM.ImRecordFinishPlayResp))
            {
                return;
            }
            var res = (YunvaIM.ImRecordFinishPlayResp)data;
            if (res.result != 0)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("语音播放失败，请稍候再试！"), false, false);
            }
            IsPlaying = false;
            StartAutoPlay();
        }

        /// <summary>
        /// 当前录制时间
        /// </summary>
        public int CurrRecordTime
        {
            get
            {
                return this.m_iCurrRecordTime;
            }
            set
            {
                this.m_iCurrRecordTime = value;
            }
        }

        /// <summary>
        /// 当前语音CD
        /// </summary>
        public int CurrVoiceCD
        {
            get
            {
                return this.m_iCurrVoiceCD;
            }
            set
            {
                this.m_iCurrVoiceCD = value;
            }
        }

        /// <summary>
        /// 取消录制状态
        /// </summary>
        public bool CancelRecord
        {
            get
            {
                return this.m_bCancelRecord;
            }
            set
            {
                this.m_bCancelRecord = value;
            }
        }

        /// <summary>
        /// 正在录制
        /// </summary>
        public bool IsRecording
        {
            get
            {
                return this.m_bIsRecording;
            }
            set
            {
                this.m_bIsRecording = value;
            }
        }

        /// <summary>
        /// 正在播放
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return this.m_bIsPlaying;
            }
            set
            {
                this.m_bIsPlaying = value;
            }
        }

        /// <summary>
        /// 是否登录语音服务器成功
        /// </summary>
        public bool IsLoginSuccess
        {
            get
            {
                return this.m_bIsLoginSuccess;
            }
            set
            {
                this.m_bIsLoginSuccess = value;
            }
        }

        /// <summary>
        /// 是否文字识别
        /// </summary>
        public bool IsTextRecognize
        {
            get
            {
                return this.m_bIsTextRecognize;
            }
            set
            {
                this.m_bIsTextRecognize = value;
            }
        }

        /// <summary>
        /// 播放语音CD
        /// </summary>
        public SafeTimer PlayAudioRecordCD
        {
            get
            {
                return this.m_cPlayAudioRecordCD;
            }
            set
            {
                this.m_cPlayAudioRecordCD = value;
            }
        }

        /// <summary>
        /// 当前自动播放语音
        /// </summary>
        public ChatVoiceInfo CurrAutoPlayingVoice
        {
            get
            {
                return this.m_cCurrAutoPlayingVoice;
            }
            set
            {
                this.m_cCurrAutoPlayingVoice = value;
            }
        }

        /// <summary>
        /// 语音字典
        /// </summary>
        public Dictionary<string, ChatVoiceInfo> ChatVoceDic
        {
            get
            {
                // Holds local recordings keyed by file path; OnAudioRecordStop fills it and
                // CleanAudioData empties it.
                if (m_dChatVoiceDic == null)
                {
                    m_dChatVoiceDic = new Dictionary<string, ChatVoiceInfo>();
                }
                return m_dChatVoiceDic;
            }
        }

        /// <summary>
        /// 精灵语音Id字典
        /// </summary>
        public Dictionary<string, int> ChatYuYinIdDic
        {
            get
            {
                // Maps a sprite name to its YuYin id; GetSpriteYuYinId returns -1 for any name
                // that is not present.
                if (m_dChatYuYinIdDic == null)
                {
                    m_dChatYuYinIdDic = new Dictionary<string, int>();
                }
                return this.m_dChatYuYinIdDic;
            }
        }

        /// <summary>
        /// 语音私聊字典
        /// </summary>
        public Dictionary<string, ChatVoicePrivateInfo> ChatVoicePriDic
        {
            get
            {
                // Holds private voices waiting for an id reply, keyed by recipient name, with at
                // most one per name because Add throws on a duplicate key.
                if (m_dChatVoicePriDic == null)
                {
                    m_dChatVoicePriDic = new Dictionary<string, ChatVoicePrivateInfo>();
                }
                return this.m_dChatVoicePriDic;
            }
        }

        /// <summary>
        /// 语音频道字典
        /// </summary>
        public Dictionary<int, string> ChatChannelDic
        {
            get
            {
                // Maps a channel type to the wildcard used when joining it; CheckCurrChannel
                // decides from membership here whether to join.
                if (m_dChatChannelDic == null)
                {
                    m_dChatChannelDic = new Dictionary<int, string>();
                }
                return this.m_dChatChannelDic;
            }
        }

        /// <summary>
        /// 通知回来的语音字典
        /// </summary>
        public Dictionary<string, int> ChatVocieNotify
        {
            get
            {
                // Maps message bodies already received to the sender's userId and is used only to
                // drop repeated voice notifies. RemoveAllChannelExceptWorld and CleanAudioData
                // both clear it, so a repeat that arrives after either is shown again.
                if (m_dChatVoiceNotify == null)
                {
                    m_dChatVoiceNotify = new Dictionary<string, int>();
                }
                return this.m_dChatVoiceNotify;
            }
        }

        /// <summary>
        /// 开始录制语音
        /// </summary>
        public void StartAudioRecord()
        {
            // When not logged in, this only starts the speech login and returns without recording;
            // the user has to start again after OnLoginBack succeeds.
            if (!IsLoginSuccess)
            {
                SpiritInfo data = PlayerGameInfo.GetInst().Data;
                SpeechManager.GetInst().LoginSpeechSDK(data.Name, data.IndexID, ConstantConfig.SERVER_ID.ToString());
                return;
            }
            IsRecording = true;
            CancelRecord = false;
            // Any playback, auto-play included, is stopped first, which also turns IsAutoPlay off,
            // and background sound is paused for the length of the recording.
            StopPlayAudioRecord();
            //暂停播放背景音
            ActorsManager.Instance.PauseOrPlayBackGround(false);
            // The direct call reports the full time at once, and Tick then repeats it every second
            // for VOICE_MAX_TIME rounds; TimeCountDown stops the recording itself when the limit
            // is reached.
            TimeCountDown();
            Tick.AddCallback(TimeCountDown, 1f, (uint)VOICE_MAX_TIME);
            SpeechManager.GetInst().StartAudioRecord();
        }

        /// <summary>
        /// 结束录制语音
        /// </summary>
        /// <param name="cancel">取消发送</param>
        public void StopAudioRecord(bool cancel = false)
        {
            if (IsRecording)
            {
                // This acts only while recording, so a second stop, such as the timer's after a
                // manual stop, does nothing. CancelRecord is set before SpeechManager is asked to
                // stop because OnAudioRecordStop reads it to discard the clip.
                IsRecording = false;
                CancelRecord = cancel;
                SpeechManager.GetInst().StopAudioRecord(OnAudioRecordStop);
                //播放背景音
                ActorsManager.Instance.PauseOrPlayBackGround(true);
                // Resets the counter and removes the per-second callback so that the next
                // StartAudioRecord counts from 0.
                ClearRecordData();
            }
        }

        /// <summary>
        /// 录音停止
        /// </summary>
        /// <param name="time"></param>
        /// <param name="filePath"></param>
        private void OnAudioRecordStop(int time, string filePath)
        {
            // A cancelled recording is dropped here, after the speech side has already finished
            // it.
            if (CancelRecord)
            {
                return;
            }
            // Clips shorter than VOICE_MIN_TIME are rejected. The length is scaled by 0.001 and
            // rounded up, so 2300 gives ceil(2.3) = 3. It is then capped: 12500 would give 13 and
            // is clamped to VOICE_MAX_TIME, 10.
            if (time < VOICE_MIN_TIME)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("录制时间太短！"), false, false);
                return;
            }
            ChatVoiceInfo cvi = new ChatVoiceInfo();
            SpiritInfo data = PlayerGameInfo.GetInst().Data;
            cvi.sendIndexId = data.IndexID;
            // The sender id comes from the name-to-id map filled at login, and it is -1 if the
            // player's name was never mapped.
            cvi.sendUserId = GetSpriteYuYinId(data.Name);
            cvi.sendName = data.Name;
            cvi.voiceTime = Mathf.CeilToInt(time * 0.001f);
            if (cvi.voiceTime > VOICE_MAX_TIME)
            {
                cvi.voiceTime = VOICE_MAX_TIME;
            }
            cvi.filePath = filePath;
            cvi.isLocalPath = true;
            // Dictionary.Add throws on a path that is already stored; OnStopAudioRecord listeners
            // receive the info only after this succeeds.
            ChatVoceDic.Add(filePath, cvi);
            if (OnStopAudioRecord != null)
            {
                OnStopAudioRecord(cvi);
            }
        }

        /// <summary>
        /// 发送私聊语音
        /// </summary>
        /// <param name="voice"></param>
        public void SendPrivateVoiceInfo(ChatVoiceInfo voice, string name, int sendId)
        {
            // When the recipient's id is cached, the id and the sender index are written into the
            // voice and it is handed to ChatWindowManager at once. Otherwise the name is looked up
            // on the game server, and the voice waits in ChatVoicePriDic until OnGetYuYinId
            // answers.
            int yuYinId = GetSpriteYuYinId(name);
            if (yuYinId != -1)
            {
                // 如果已经存在该精灵的yuYinId，那么直接发送语音
                voice.acceptUserId = yuYinId;
                voice.sendIndexId = sendId;
                ChatWindowManager.GetInstance().ShowMyChatVoiceInfo(voice);
            }
            else
            {
                // 如果不存在该精灵的yuYinId，那么保存私聊语音信息，向服务器发起yuYinId请求
                OnSendOrGetYuYinIdReq(name);
                ChatVoicePrivateInfo cvpi = new ChatVoicePrivateInfo();
                cvpi.voice = voice;
                cvpi.sendId = sendId;
                cvpi.name = name;
                // Add throws when a voice for this name is already waiting, so a second private
                // voice to the same uncached name fails here if it comes before the reply.
                ChatVoicePriDic.Add(name, cvpi);
            }
        }

        /// <summary>
        /// 发送私聊语音
        /// </summary>
        /// <param name="voice"></param>
        private void SendPrivateVoice(ChatVoiceInfo voice, int yuYinId, int sendId)
        {
            // Needs a local file. The recipient id, duration and recognized text are sent with it,
            // and the sender's sprite index goes as a string. A false return shows the failure
            // message at once; a later failure arrives through SendPrivateVoiceCallBack.
            if (voice == null || string.IsNullOrEmpty(voice.filePath))
            {
                return;
            }
            bool res = SpeechManager.GetInst().SendPrivateVoice(yuYinId, voice.filePath, voice.voiceTime, voice.txt, string.Empty, SendPrivateVoiceCallBack, sendId.ToString());
            SendVoiceResult(res);
        }

        /// <summary>
        /// 发送语音回调
        /// </summary>
        /// <param name="data"></param>
        private void SendPrivateVoiceCallBack(object data)
        {
            // Ignores anything but a friend chat response. Only a nonzero result is reported;
            // success stays silent.
            if (!(data is YunvaIM.ImChatFriendResp))
            {
                return;
            }
            YunvaIM.ImChatFriendResp info = (YunvaIM.ImChatFriendResp)data;
            if (info.result != 0)
            {
                SendVoiceResult(false);
            }
        }

        /// <summary>
        /// 发送频道语音
        /// </summary>
        /// <param name="voice"></param>
        public void SendChannelVoice(ChatVoiceInfo voice, int sendId)
        {
            // Sends the local file to the channel named by the voice's wildCard, with its text and
            // the sender index as a string. Without a file path nothing is sent and no message is
            // shown.
            if (voice == null || string.IsNullOrEmpty(voice.filePath))
            {
                return;
            }
            bool res = SpeechManager.GetInst().SendChannelVoice(voice.filePath, voice.voiceTime, voice.wildCard, voice.txt, sendId.ToString(), SendChannelVoiceCallBack);
            SendVoiceResult(res);
        }

        /// <summary>
        /// 发送语音回调
        /// </summary>
        /// <param name="data"></param>
        private void SendChannelVoiceCallBack(object data)
        {
            // Ignores anything but a channel send response and reports only a nonzero result.
            if (!(data is YunvaIM.ImChannelSendMsgResp))
            {
                return;
            }
            YunvaIM.ImChannelSendMsgResp info = (YunvaIM.ImChannelSendMsgResp)data;
            if (info.result != 0)
            {
                SendVoiceResult(false);
            }
        }

        /// <summary>
        /// 发送语音结果
        /// </summary>
        /// <param name="result"></param>
        private void SendVoiceResult(bool result)
        {
            // Called with the immediate return value and from both async callbacks, so one send
            // can show a message from each of those sources.
            if (!result)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("发送语音失败，请稍候尝试！"), false, false);
            }
        }

        /// <summary>
        /// 播放语音
        /// </summary>
        public void PlayAudioRecord(string filePath, string url)
        {
            // Stopping comes first and clears the auto-play state, and it happens even when the
            // tap is then throttled. On the first call a SafeTimer built with 1f is created and
            // playback proceeds. Later calls play only when the timer reports IsOK, which also
            // resets it; otherwise they show a message and return.
            StopPlayAudioRecord();
            if (this.PlayAudioRecordCD != null)
            {
                if (this.PlayAudioRecordCD.IsOK())
                {
                    this.PlayAudioRecordCD.Reset();
                }
                else
                {
                    SystemMessageManager.GetInst().Msg("当前语音播放切换过于频繁，请稍后再试！", false, false);
                    return;
                }
            }
            else
            {
                this.PlayAudioRecordCD = new SafeTimer(1f, true);
            }
            // CheckAutoPlay must run before playing so that the queue starts at this voice and
            // IsAutoPlay is set back on when the voice is queued. If playback fails to start,
            // StartAutoPlay still tries the queue, and it proceeds only when IsAutoPlay was turned
            // on again.
            CheckAutoPlay(filePath, url);
            IsPlaying = SpeechManager.GetInst().StartPlayAudio(filePath, url);
            if (!IsPlaying)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("语音播放失败，请稍候再试！"), false, false);
                StartAutoPlay();
            }
        }

        /// <summary>
        /// 结束播放语音
        /// </summary>
        public void StopPlayAudioRecord()
        {
            // The current voice is cleared before StopAutoPlayCallBack so that its last
            // notification passes null and tells listeners nothing is playing. Background sound
            // resumes even when nothing was playing.
            IsAutoPlay = false;
            IsPlaying = false;
            CurrAutoPlayingVoice = null;
            StopAutoPlayCallBack();
            SpeechManager.GetInst().StopPlayAudio();
            ActorsManager.Instance.PauseOrPlayBackGround(true);
        }

        /// <summary>
        /// 开始语音CD
        /// </summary>
        public void OnStartVoiceCD()
        {
            // Starts the cooldown at 0, reports it once right away and then ticks every second.
            // IsVoiceCD treats any nonzero counter as cooling down, and TimeVoiceCD raises the
            // counter on its first call.
            CurrVoiceCD = 0;
            TimeVoiceCD();
            Tick.AddCallback(TimeVoiceCD, 1f, (uint)VOICE_CHAT_CD);
        }

        /// <summary>
        /// 跳过语音识别直接发送
        /// </summary>
        /// <param name="info"></param>
        public void SkipTextRecognize(ChatInfo info, ChatItemInfo cii)
        {
            // Sends a voice without recognizing it. The in-flight recognition is set aside because
            // OnSendTextRecognize sends only m_cTextRecognize, and it is put back afterwards so
            // that its pending reply still finds it.
            info.voice.isSended = true;
            ChatTextRecognizeInfo active = m_cTextRecognize;
            m_cTextRecognize = new ChatTextRecognizeInfo(info, cii);
            OnSendTextRecognize();
            m_cTextRecognize = active;
        }

        /// <summary>
        /// 开始语音文字识别
        /// </summary>
        /// <param name="info"></param>
        public void StartTextRecognize(ChatInfo info, ChatItemInfo cii, ChatTextRecognizeInfo textRecognize = null)
        {
            // Accepts either a new chat entry that has a voice and an item, or a queued info
            // passed back by ClearTextRecognizeTime; when info is null, the queued info supplies
            // the ChatInfo.
            if (((info != null && info.voice != null && cii != null) || textRecognize != null))
            {
                if (info == null)
                {
                    info = textRecognize.chatInfo;
                }
                info.voice.isTextRecognize = true;
                // Only one recognition runs at a time: a new request made while one is in flight
                // is queued, but a passed-in queued info always starts. Each start arms a timeout
                // tick for up to m_iMaxTextRecognizeTime rounds and takes a fresh tag from the
                // current file time; the tag goes out with the request and is compared in
                // OnTextRecognizeCallBack so that a reply for an earlier voice is ignored.
                if (m_cTextRecognize == null || textRecognize != null)
                {
                    m_bIsTextRecognizeTimeOut = false;
                    Tick.AddCallback(OnTextRecognizeTime, 1f, (uint)m_iMaxTextRecognizeTime);
                    if (textRecognize == null)
                    {
                        m_cTextRecognize = new ChatTextRecognizeInfo(info, cii);
                    }
                    else
                    {
                        m_cTextRecognize = textRecognize;
                    }
                    m_sCurrRecoginzeVoice = System.DateTime.Now.ToFileTime().ToString();
                    SpeechManager.GetInst().StartTextRecognize(info.voice.filePath, m_sCurrRecoginzeVoice, OnTextRecognizeCallBack);
                }
                else
                {
                    m_lTextRecognizeList.Add(new ChatTextRecognizeInfo(info, cii));
                }
            }
        }

        /// <summary>
        /// 文字识别回调
        /// </summary>
        /// <param name="data"></param>
        private void OnTextRecognizeCallBack(YunvaIM.ImSpeechStopResp data)
        {
            // Replies that come after a timeout, or whose ext differs from the current tag, are
            // ignored. A success writes the text into both the voice and the visible item, and a
            // failure writes a failure message there instead. The voice is then sent with the text
            // it now has. Sending must come before ClearTextRecognizeTime, which nulls
            // m_cTextRecognize and starts the next queued voice.
            if (m_bIsTextRecognizeTimeOut || !string.Equals(data.ext, m_sCurrRecoginzeVoice))
            {
                return;
            }
            if (data.result == 0)
            {
                if (m_cTextRecognize != null)
                {
                    m_cTextRecognize.chatInfo.voice.txt = data.text;
                    m_cTextRecognize.chatItemInfo.speakText.text = data.text;
                }
            }
            else
            {
                if (m_cTextRecognize != null)
                {
                    m_cTextRecognize.chatInfo.voice.txt = StringUtil.GetText("语音识别失败！");
                    m_cTextRecognize.chatItemInfo.speakText.text = StringUtil.GetText("语音识别失败！");
                }
            }
            if (OnRefreshTextRecoginze != null && m_cTextRecognize != null)
            {
                OnRefreshTextRecoginze(m_cTextRecognize.chatItemInfo);
            }
            OnSendTextRecognize();
            ClearTextRecognizeTime();
        }

        /// <summary>
        /// 语音文字识别超时
        /// </summary>
        private void OnTextRecognizeTime()
        {
            // Runs once a second. With the limit at 60, the call that finds the counter at 59
            // times out. The voice and the item then show a timeout message and the queue moves
            // on; unlike the reply path, this path does not call OnSendTextRecognize.
            if (m_iCurrTextRecognizeTime + 1 >= m_iMaxTextRecognizeTime)
            {
                m_bIsTextRecognizeTimeOut = true;
                if (m_cTextRecognize != null)
                {
                    m_cTextRecognize.chatInfo.voice.txt = StringUtil.GetText("语音识别超时！");
                    m_cTextRecognize.chatItemInfo.speakText.text = StringUtil.GetText("语音识别超时！");
                }
                if (OnRefreshTextRecoginze != null && m_cTextRecognize != null)
                {
                    OnRefreshTextRecoginze(m_cTextRecognize.chatItemInfo);
                }
                ClearTextRecognizeTime();
            }
            else
            {
                m_iCurrTextRecognizeTime++;
            }
        }

        /// <summary>
        /// 发送文字识别语音
        /// </summary>
        private void OnSendTextRecognize()
        {
            if (m_cTextRecognize != null)
            {
                // Entries on channel 4 go privately to the id in acceptUserId; every other channel
                // sends to the voice's wildcard. In both cases the sprite index travels with the
                // send.
                ChatVoiceInfo voice = m_cTextRecognize.chatInfo.voice;
                //判断私聊发送
                if (voice.channel == 4)
                {
                    SendPrivateVoice(voice, voice.acceptUserId, voice.sendIndexId);
                }
                else
                {
                    SendChannelVoice(voice, voice.sendIndexId);
                }
            }
        }

        /// <summary>
        /// 清理语音识别的计时器
        /// </summary>
        private void ClearTextRecognizeTime()
        {
            // Ends the current job by removing the timeout tick, dropping the info's references
            // and resetting the counter and the timeout flag. The oldest queued request is then
            // passed in as textRecognize, which makes StartTextRecognize start it directly rather
            // than queue it again.
            Tick.RemoveCallback(OnTextRecognizeTime);
            m_cTextRecognize.Clear();
            m_cTextRecognize = null;
            m_iCurrTextRecognizeTime = 0;
            m_bIsTextRecognizeTimeOut = false;

            if (m_lTextRecognizeList.Count > 0)
            {
                //识别完了后紧接着发送未识别的其他语音
                ChatTextRecognizeInfo textRecognize = m_lTextRecognizeList[0];
                this.StartTextRecognize(null, null, textRecognize);
                // The entry is removed after it is started: StartTextRecognize does not touch the
                // list for a passed-in info, so index 0 is still this entry.
                m_lTextRecognizeList.RemoveAt(0);
            }
        }

        /// <summary>
        /// 检查当前频道是否都在语音服务器上开启了
        /// </summary>
        public void CheckCurrChannel(ChatChannelType channel)
        {
            // Joins only channels that are not recorded yet. The record is cleared at login, so a
            // channel that login did not rejoin is joined here on its first check.
            if (!ChatChannelDic.ContainsKey((int)channel))
            {
                AddVoiceChannel(channel);
            }
        }

        /// <summary>
        /// 加入语音频道
        /// </summary>
        public void AddVoiceChannel(ChatChannelType channel)
        {
            // SpeechManager is asked to join even when the channel is already recorded, and the
            // stored wildcard is then added or overwritten, so joining again after a team or
            // family change picks up the new id.
            SpiritInfo data = PlayerGameInfo.GetInst().Data;
            string wildCard = GetChannelWildCard(data, channel);
            SpeechManager.GetInst().AddChannel((int)channel, wildCard);
            if (ChatChannelDic.ContainsKey((int)channel))
            {
                ChatChannelDic[(int)channel] = wildCard;
            }
            else
            {
                ChatChannelDic.Add((int)channel, wildCard);
            }
        }

        /// <summary>
        /// 移除语音频道
        /// </summary>
        /// <param name="channel"></param>
        public void RemoveVoiceChannel(ChatChannelType channel)
        {
            // The speech-side delete is sent with an empty wildcard, even when the channel was not
            // recorded.
            if (ChatChannelDic.ContainsKey((int)channel))
            {
                ChatChannelDic.Remove((int)channel);
            }
            SpeechManager.GetInst().DeleteChannel((int)channel, string.Empty);
        }

        /// <summary>
        /// 移除除了世界频道外的所有频道
        /// </summary>
        public void RemoveAllChannelExceptWorld()
        {
            // Clears the channel and notify dictionaries and deletes World, Family and Team on the
            // speech side, World included; OnLoginBack joins World again right after calling this.
            ChatChannelDic.Clear();
            ChatVocieNotify.Clear();
            RemoveVoiceChannel(ChatChannelType.World);
            RemoveVoiceChannel(ChatChannelType.Family);
            RemoveVoiceChannel(ChatChannelType.Team);
        }

        /// <summary>
        /// 获取频道对应的频道字符集
        /// </summary>
        /// <param name="data"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        public string GetChannelWildCard(SpiritInfo data, ChatChannelType channel)
        {
            // World and any unlisted channel use the fixed "world" wildcard. Team uses the current
            // team id and Family the player's GangID, both as decimal strings, so GangID 305 gives
            // "305".
            switch (channel)
            {
                case ChatChannelType.World:
                    return m_sWildCard;
                case ChatChannelType.Team:
                    return TeamManager.GetInstance().GetTeamId().ToString();
                case ChatChannelType.Family:
                    return data.GangID.ToString();
            }
            return m_sWildCard;
        }

        /// <summary>
        /// 检查获取精灵声音id
        /// </summary>
        /// <param name="name"></param>
        public void CheckSpriteYuYinId(string name)
        {
            // Empty names are ignored, and a cached id means no request is sent. Otherwise a
            // lookup by name goes out, and its reply arrives through OnGetYuYinId.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (GetSpriteYuYinId(name) == -1)
            {
                OnSendOrGetYuYinIdReq(name);
            }
        }

        /// <summary>
        /// 添加精灵名称与语音名称的dic
        /// </summary>
        /// <param name="name"></param>
        /// <param name="indexID"></param>
        public void AddSpriteYuYinId(string name, int indexID)
        {
            // Overwrites an existing entry, so a later id for the same name replaces the earlier
            // one.
            if (ChatYuYinIdDic.ContainsKey(name))
            {
                ChatYuYinIdDic[name] = indexID;
            }
            else
            {
                ChatYuYinIdDic.Add(name, indexID);
            }
        }

        /// <summary>
        /// 获取名称对应的语音id
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetSpriteYuYinId(string name)
        {
            // -1 is the not-found value that SendPrivateVoiceInfo and CheckSpriteYuYinId test for.
            if (ChatYuYinIdDic.ContainsKey(name))
            {
                return ChatYuYinIdDic[name];
            }
            return -1;
        }

        /// <summary>
        /// 倒计计数
        /// </summary>
        private void TimeCountDown()
        {
            // Reports the seconds left and then counts up. Starting at 0 with VOICE_MAX_TIME at
            // 10, calls one to ten report 10 down to 1. The eleventh call finds 10 and stops the
            // recording, and ClearRecordData then removes this callback.
            if (CurrRecordTime < VOICE_MAX_TIME)
            {
                // 剩余的时间
                if (OnTimeCountDown != null)
                {
                    OnTimeCountDown(VOICE_MAX_TIME - CurrRecordTime);
                }
                CurrRecordTime++;
            }
            else
            {
                StopAudioRecord();
            }
        }

        /// <summary>
        /// 语音发送CD
        /// </summary>
        private void TimeVoiceCD()
        {
            // Counts the send cooldown the same way as TimeCountDown. With VOICE_CHAT_CD at 5,
            // calls report 5 down to 1 while the counter rises to 5. The next call resets it to 0,
            // sends -1 so listeners hide the timer, and removes itself.
            if (CurrVoiceCD < VOICE_CHAT_CD)
            {
                // 剩余的时间
                if (OnVoiceCD != null)
                {
                    OnVoiceCD(VOICE_CHAT_CD - CurrVoiceCD);
                }
                CurrVoiceCD++;
            }
            else
            {
                CurrVoiceCD = 0;
                if (OnVoiceCD != null)
                {
                    OnVoiceCD(-1);
                }
                Tick.RemoveCallback(TimeVoiceCD);
            }
        }

        /// <summary>
        /// 隐藏所有计数时间
        /// </summary>
        private void HideTimeCountDown()
        {
            // -1 is the hide signal for OnTimeCountDown listeners, matching the -1 that
            // TimeVoiceCD sends to OnVoiceCD.
            if (OnTimeCountDown != null)
            {
                OnTimeCountDown(-1);
            }
        }

        /// <summary>
        /// 清理录制数据
        /// </summary>
        private void ClearRecordData()
        {
            IsRecording = false;
            HideTimeCountDown();
            CurrRecordTime = 0;
            Tick.RemoveCallback(TimeCountDown);
        }

        /// <summary>
        /// 清理所有数据
        /// </summary>
        public void CleanAudioData()
        {
            // Setting CurrVoiceCD to the limit makes TimeVoiceCD take its final branch at once:
            // the counter goes to 0, listeners get -1 and the cooldown tick is removed. Clearing
            // the auto-play list also stops playback.
            ClearRecordData();
            CurrVoiceCD = VOICE_CHAT_CD;
            TimeVoiceCD();
            CancelRecord = false;
            IsPlaying = false;
            ChatVoceDic.Clear();
            ChatVoicePriDic.Clear();
            ChatVocieNotify.Clear();
            ClearAutoPlayList();
        }

        /// <summary>
        /// 字符串转换整形
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int GetIndexId(string str)
        {
            // int.TryParse writes 0 when parsing fails, so the -1 start value is always
            // overwritten: "17" gives 17, and an empty, null or non-numeric string gives 0.
            int id = -1;
            int.TryParse(str, out id);
            return id;
        }

        /// <summary>
        /// 获取ext里的精灵id
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int GetSpriteIndex(string str)
        {
            // Takes the part after the first '_'. "Ann_42" gives 42, "Ann_x" gives 0 from
            // TryParse, and only a string without '_' keeps -1.
            int id = -1;
            string[] strs = str.Split('_');
            if (strs.Length >= 2)
            {
                int.TryParse(strs[1], out id);
            }
            return id;
        }

        /// <summary>
        /// 获取精灵的名称
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string GetSpriteName(string str)
        {
            // Returns the text before the first '_', or the whole string when there is none, so
            // "Ann_42" gives "Ann".
            string[] strs = str.Split('_');
            string name = strs[0];
            return name;
        }

        /// <summary>
        /// 语音CD中
        /// </summary>
        /// <returns></returns>
        public bool IsVoiceCD()
        {
            // Any nonzero counter counts as cooling down, and the check itself shows the remaining
            // seconds: with the counter at 2 and VOICE_CHAT_CD at 5, the message says 3.
            if (CurrVoiceCD == 0)
            {
                return false;
            }
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("语音功能正在冷却中，剩余时间{0}秒!", (VOICE_CHAT_CD - CurrVoiceCD)), false, false);
            return true;
        }

        /// <summary>
        /// 是否自动播放下一条语音
        /// </summary>
        public bool IsAutoPlay
        {
            get
            {
                return this.m_bIsAutoPlay;
            }
            set
            {
                this.m_bIsAutoPlay = value;
            }
        }

        /// <summary>
        /// 自动播放语音列表
        /// </summary>
        public List<ChatVoiceInfo> AutoPlayAudioList
        {
            get
            {
                // The setter may store null; the next get then creates a new empty list.
                if (m_lAutoPlayAudioList == null)
                {
                    m_lAutoPlayAudioList = new List<ChatVoiceInfo>();
                }
                return this.m_lAutoPlayAudioList;
            }
            set
            {
                this.m_lAutoPlayAudioList = value;
            }
        }

        /// <summary>
        /// 开始自动播放回调
        /// </summary>
        private void StartAutoPlayCallBack(int time)
        {
            // Polls every 0.3 for about the voice's length, so OnAutoPlayVoice listeners see the
            // current voice repeatedly while it plays. The count is truncated: a time of 10 gives
            // 33.3, which becomes 33 rounds, and a time of 1 gives 3.
            StopAutoPlayCallBack();
            uint loopCount = (uint)(time / 0.3f);
            Tick.AddCallback(OnAutoPlayingVoice, 0.3f, loopCount);//防止时长不精确导致的自动播放下一条语音延迟
        }

        /// <summary>
        /// 结束自动播放回调
        /// </summary>
        private void StopAutoPlayCallBack()
        {
            // Removes the poll and then fires it once by hand, so listeners get a last
            // notification with the current voice; callers set that voice to null first when
            // stopping.
            Tick.RemoveCallback(OnAutoPlayingVoice);
            OnAutoPlayingVoice();
        }

        /// <summary>
        /// 当前播放的语音
        /// </summary>
        private void OnAutoPlayingVoice()
        {
            // Passes the current voice, which may be null, to listeners; a null voice also removes
            // this tick and ends the poll.
            if (OnAutoPlayVoice != null)
            {
                OnAutoPlayVoice(CurrAutoPlayingVoice);
            }
            if (CurrAutoPlayingVoice == null)
            {
                Tick.RemoveCallback(OnAutoPlayingVoice);
            }
        }

        /// <summary>
        /// 添加至自动播放列表的集合
        /// </summary>
        /// <param name="info"></param>
        private void AddAutoPlayList(ChatVoiceInfo info)
        {
            if (info == null)
            {
                return;
            }
            // Voices on World, Family or Team are queued only when the matching speech switch in
            // SetWindowManager's info is on, and voices on any other channel are queued
            // unconditionally. Each accepted voice tries to start playback at once.
            SetEffectInfo effectInfo = SetWindowManager.GetInstance().Info;
            switch ((ChatChannelType)info.channel)
            {
                case ChatChannelType.World: //世界聊天频道
                    {
                        if (!effectInfo.worldSpeechOnOff)
                        {
                            return;
                        }
                        break;
                    }
                case ChatChannelType.Family: //帮派聊天频道
                    {
                        if (!effectInfo.jiaZuSpeechOnOff)
                        {
                            return;
                        }
                        break;
                    }
                case ChatChannelType.Team: //小队聊天频道
                    {
                        if (!effectInfo.teamSpeechOnOff)
                        {
                            return;
                        }
                        break;
                    }
            }
            AutoPlayAudioList.Add(info);
            StartAutoPlay();
        }

        /// <summary>
        /// 清理自动播放列表
        /// </summary>
        public void ClearAutoPlayList()
        {
            //清理自动播放列表只用于点击全屏界面和场景系统发言的，当前界面发言不能正常播放
            StopPlayAudioRecord();
            AutoPlayAudioList.Clear();
        }

        /// <summary>
        /// 开始自动播放列表中的语音
        /// </summary>
        private void StartAutoPlay()
        {
            // Only resets when auto-play is off, something is already playing or the queue is
            // empty; the reset clears the current voice and sends one null notification.
            if (!IsAutoPlay || IsPlaying || AutoPlayAudioList.Count == 0)
            {
                CurrAutoPlayingVoice = null;
                StopAutoPlayCallBack();
                return;
            }
            // Skips null entries and plays the first real one from its local file or its remote
            // url. IsPlaying takes the result of starting playback, the poll starts for the
            // voice's length, and the entry is removed. OnPlayAudioRecordBack calls back in here
            // when the playback ends.
            while (AutoPlayAudioList.Count > 0)
            {
                ChatVoiceInfo info = AutoPlayAudioList[0];
                if (info != null)
                {
                    if (info.isLocalPath)
                    {
                        //本地路径播放
                        IsPlaying = SpeechManager.GetInst().StartPlayAudio(info.filePath, string.Empty);
                    }
                    else
                    {
                        //远程链接播放
                        IsPlaying = SpeechManager.GetInst().StartPlayAudio(string.Empty, info.url);
                    }
                    CurrAutoPlayingVoice = info;
                    StartAutoPlayCallBack(info.voiceTime);
                    //移除该语音
                    AutoPlayAudioList.RemoveAt(0);
                    return;
                }
                AutoPlayAudioList.RemoveAt(0);
            }
            // Reached only when every remaining entry was null and has been removed.
            CurrAutoPlayingVoice = null;
            StopAutoPlayCallBack();
        }

        /// <summary>
        /// 检查当前播放的语音是否在自动播放表里
        /// 是：播放器播放到的位置为起始位置
        /// 否：IsAutoPlay为false
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="url"></param>
        private void CheckAutoPlay(string filePath, string url)
        {
            // Finds the first queued voice that matches the local path or the url, ignoring empty
            // arguments. With a queue of A, B, C and B chosen, A is removed, leaving B and C, and
            // auto-play is turned on. A voice that is not in the queue turns auto-play off, so the
            // queue waits.
            int currIndex = -1;
            for (int i = 0; i < AutoPlayAudioList.Count; i++)
            {
                ChatVoiceInfo info = AutoPlayAudioList[i];
                if (info != null && ((!string.IsNullOrEmpty(filePath) && string.Equals(filePath, info.filePath)) || (!string.IsNullOrEmpty(url) && string.Equals(url, info.url))))
                {
                    currIndex = i;
                    IsAutoPlay = true;
                    break;
                }
            }
            if (currIndex >= 0)
            {
                AutoPlayAudioList.RemoveRange(0, currIndex);
            }
            else
            {
                IsAutoPlay = false;
            }
        }

        /// <summary>
        /// 发送精灵名或者语音Id请求
        /// 1：发送精灵名 得到语音Id
        /// 0：发送语音Id 得到精灵名
        /// </summary>
        public void OnSendOrGetYuYinIdReq(string name, int yuYinId = -1)
        {
            // Builds message 12009 for the game server: a flag byte of 1 followed by the name when
            // no id is given, otherwise a flag of 0 followed by the id. The -1 default selects the
            // by-name form, so passing -1 explicitly does the same.
            RequestCommand req = new RequestCommand();
            req.add(12009);
            if (yuYinId == -1)
            {
                req.add((byte)1);
                req.add(name);
            }
            else
            {
                req.add((byte)0);
                req.add(yuYinId);
            }
            Net.VSendMessage(req);
        }

        /// <summary>
        /// 获取精灵语音Id回调
        /// </summary>
        /// <param name="name"></param>
        /// <param name="yuYinId"></param>
        public void OnGetYuYinId(string name, int yuYinId)
        {
            // Handles the server reply. An id of -1 means the name has none, so any voice waiting
            // for it is dropped and a message is shown. Otherwise the id is cached, and a waiting
            // voice gets the id and its sender index and is handed to ChatWindowManager, as
            // SendPrivateVoiceInfo does when the id is cached.
            if (yuYinId == -1)
            {
                if (ChatVoicePriDic.ContainsKey(name))
                {
                    ChatVoicePriDic.Remove(name);
                }
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前选择目标已下线或者不存在！"), false, false);
                return;
            }
            //将语音id与精灵名称对应，以和消息里的精灵名称转换
            AddSpriteYuYinId(name, yuYinId);
            if (ChatVoicePriDic.ContainsKey(name))
            {
                ChatVoicePrivateInfo cvpi = ChatVoicePriDic[name];
                cvpi.voice.acceptUserId = yuYinId;
                cvpi.voice.sendIndexId = cvpi.sendId;
                //该语音已经发送
                ChatVoicePriDic.Remove(name);
                ChatWindowManager.GetInstance().ShowMyChatVoiceInfo(cvpi.voice);
            }
        }

        /// <summary>
        /// Receives a count of seconds for the recording and cooldown timers, or -1 to hide them.
        /// </summary>
        public delegate void VoidDelegate(int time);

        public delegate void ChatVoiceDelegate(ChatVoiceInfo voice);

        public delegate void ChatTextRecognize(ChatItemInfo info);
    }
}
