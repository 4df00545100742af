/*
 * Wraps the YunVaImSDK singleton for voice chat: it initializes the SDK with a freshly cleared
 * local audio cache, logs in with a hand-built JSON identity, records, plays, uploads, downloads
 * and runs speech recognition on amr files, and sends voice messages to a friend or a channel.
 * Callers store their delegates first through the Add* methods, and SDK callbacks later invoke
 * them. The expected order is InitSpeech, then LoginSpeechSDK. Only a successful login response
 * sets the recognition language and subscribes the friend and channel notifications, which are
 * filtered by type before being forwarded. Cache directories are created lazily and their paths
 * kept in cachePath and downCachePath.
 */
using UnityEngine;
using YunvaIM;
using System;

using System.IO;
namespace Assets.SourceCode.Game.Speech
{
    /// <summary>
    /// 语音SDK管理器
    /// </summary>
    public class SpeechManager
    {
        //定义获取语音SDK的单列
        static SpeechManager instance;
        //CP账户相关的AppID
        uint CPAppId = 1000121;
        //登录回调
        Action<object> OnLoginBack;
        //频道消息回调
        Action<object> OnChannelNotify;
        //私聊消息回调
        Action<object> OnPrivateNotify;
        //播放完毕回调
        Action<object> OnPlayAudioRecordBack;
        //语音扩展名
        string ext = "amr";
        //语音缓存目录
        string cachePath = string.Empty;
        //语音下载缓存目录
        string downCachePath = string.Empty;
        //翻译后的回调
        Action<object> OnTextRecognize;
        //广播监听是否已添加
        bool listenersAdded = false;
        public SpeechManager() { }
        /// <summary>
        /// 获取单列
        /// </summary>
        /// <returns></returns>
        public static SpeechManager GetInst()
        {
            // Creates the shared instance on the first call; later calls return the same object,
            // so delegates registered through one caller are seen by all.
            if (instance == null)
            {
                instance = new SpeechManager();
            }
            return instance;
        }

        /// <summary>
        /// Subscribes the SDK's friend-chat and channel-message notifications at most once per
        /// instance, because a later successful login calls this again.
        /// </summary>
        private void AddListener()
        {
            if (listenersAdded)
            {
                return;
            }
            // The flag is set before registering, so repeated calls return early and never
            // register the lambdas a second time.
            listenersAdded = true;
            //监听私聊广播
            YunvaIM.EventListenerManager.AddListener(ProtocolEnum.IM_CHAT_FRIEND_NOTIFY, (cb) =>
            {
                // Routed through OnPrivateVoidNotify, which drops anything that is not a
                // P2PChatMsg.
                OnPrivateVoidNotify(cb);
            });
            //监听房间广播
            YunvaIM.EventListenerManager.AddListener(ProtocolEnum.IM_CHANNEL_MESSAGE_NOTIFY, (cb) =>
            {
                OnChannelMessageNotify(cb);
            });
        }

        /// <summary>
        /// 添加广播消息（频道或私聊）  ---讯飞暂时不需要
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="pn"></param>
        public void AddMessageNotify(Action<object> cn, Action<object> pn)
        {
            // Replaces any earlier delegates rather than adding to them; passing null silences
            // that kind of notification, because the forwarders check for null.
            OnChannelNotify = cn;
            OnPrivateNotify = pn;
        }

        /// <summary>
        /// 添加登录回调
        /// </summary>
        /// <param name="login"></param>
        public void AddLoginBack(Action<object> login)
        {
            OnLoginBack = login;
        }

        /// <summary>
        /// 添加播放完毕回调
        /// </summary>
        /// <param name="audio"></param>
        public void AddPlayAudioRecordBack(Action<object> audio)
        {
            // Read when playback ends, so whichever delegate is stored at that moment is called,
            // not the one stored when playback started.
            OnPlayAudioRecordBack = audio;
        }

        /// <summary>
        /// 初始化语音SDK
        /// </summary>
        public void InitSpeech()
        {
            //清除初始化目录
            ClearVoice();
            // The audiocache folder is deleted first, so recordings and downloads from an earlier
            // run are gone before the SDK is given the recording path.
            int result = YunVaImSDK.instance.YunVa_Init(0u, CPAppId, GetAudioCachePath(), false);
        }

        //通过IMID登录
        public void LoginSpeechSDK(string name, int indexId, string serverID)
        {
            // The doubled braces produce literal JSON braces, and uid joins server and index with
            // an underscore: name "Ann", serverID "3", indexId 42 gives
            // {"nickname":"Ann","uid":"3_42"}.
            string js = string.Format("{{\"nickname\":\"{0}\",\"uid\":\"{1}\"}}", name, string.Format("{0}_{1}", serverID, indexId));
            string[] channel = new string[] { "world" };
            // Joins only the "world" channel; the response arrives in LoginSpeechEventCb.
            YunVaImSDK.instance.YunVaOnLogin(js, serverID, channel, 1, LoginSpeechEventCb);
        }

        void LoginSpeechEventCb(object obj)
        {
            // A null or wrongly typed response returns here, so OnLoginBack is not called in that
            // case.
            if (obj == null || !(obj is ImThirdLoginResp))
            {
                Debug.LogError("ImThirdLogin Resp is NULL or TypeError");
                return;
            }
            ImThirdLoginResp resp = obj as ImThirdLoginResp;

            // A result of 0 counts as success; only then is the recognition language set and are
            // notifications subscribed.
            if (resp.result == 0)
            {
                //登录成功后设置语音识别的语音系统
                this.SpeechSetLanguage(Yvimspeech_language.im_speech_zn);
                AddListener();
            }
            else
            {
                Debug.LogError("登录语音账号失败，错误信息为：" + resp.msg);
            }

            // Called after both success and failure with the raw response, so the caller has to
            // inspect result itself.
            if (OnLoginBack != null)
            {
                OnLoginBack(obj);
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void SignOut()
        {
            YunVaImSDK.instance.YunVaLogOut();
        }

        #region 语音

        /// <summary>
        /// 开始录制语音
        /// </summary>
        public void StartAudioRecord()
        {
            // The file name is the current local time as a Windows file time, giving a new name on
            // each call, e.g. <cache>/audiocache/audio/<filetime>.amr.
            string filePath = string.Format("{0}/{1}.{2}", GetAudioCachePath(), DateTime.Now.ToFileTime(), ext);
            YunVaImSDK.instance.RecordStartRequest(filePath, ext);
        }

        /// <summary>
        /// 停止语音
        /// </summary>
        public void StopAudioRecord(Action<int, string> callback)
        {
            // callback must be non-null, since it is invoked without a check; it receives the
            // recorded time cast to int and the path the SDK wrote.
            YunVaImSDK.instance.RecordStopRequest((ImRecordStopResp cbData) =>
            {
                callback(((int)cbData.time), cbData.strfilepath);
            });
        }

        /// <summary>
        /// 播放语音（试听）
        /// </summary>
        public bool StartPlayAudio(string filePath, string url)
        {
            // Either a local path or a url is enough; false comes back without any SDK call only
            // when both are empty.
            if (string.IsNullOrEmpty(filePath) && string.IsNullOrEmpty(url))
            {
                return false;
            }
            int result = YunVaImSDK.instance.RecordStartPlayRequest(filePath, url, ext, (ImRecordFinishPlayResp paData) =>
            {
                //调用回调立即关闭显示
                if (OnPlayAudioRecordBack != null)
                {
                    OnPlayAudioRecordBack(paData);

                }
            });
            // True only means the SDK accepted the request with code 0; the end of playback is
            // reported later through OnPlayAudioRecordBack.
            return result == 0;
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void StopPlayAudio()
        {
            YunVaImSDK.instance.RecordStopPlayRequest();
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="filePath"></param>
        public void UpLoadFile(string filePath)
        {
            // An empty path returns silently, and the upload response is not passed on to any
            // caller.
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            YunVaImSDK.instance.UploadFileRequest(filePath, string.Empty, (ImUploadFileResp data) =>
            {

            });
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileId"></param>
        public void DownLoadFile(string url, string fileId)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            // Downloads go into the download subfolder of the recording cache, named by file time
            // just like recordings.
            string path = string.Format("{0}/{1}.{2}", GetAudioDownCachePath(), DateTime.Now.ToFileTime(), ext);
            Debug.LogError(path);
            YunVaImSDK.instance.DownLoadFileRequest(url, path, fileId, (ImDownLoadFileResp data) =>
            {

            });
        }

        #endregion

        #region 讯飞

        /// <summary>
        /// 设置当前语音配置的语言
        /// </summary>
        /// <param name="langueage"></param>
        private void SpeechSetLanguage(Yvimspeech_language langueage = Yvimspeech_language.im_speech_zn)
        {
            YunVaImSDK.instance.SpeechSetLanguage(Yvimspeech_language.im_speech_zn);
        }

        /// <summary>
        /// 开始翻译
        /// </summary>
        /// <returns></returns>
        public void StartTextRecognize(string filePath, string ext, Action<ImSpeechStopResp> callback)
        {
            // The ext parameter shadows the class's "amr" field, so recognition uses whatever
            // extension the caller passes; the result reaches callback only if it is non-null.
            YunVaImSDK.instance.SpeechStartRequest(filePath, ext, (ImSpeechStopResp data)=>
            {
                if (callback != null)
                {
                    callback(data);
                }
            });
        }

        #endregion


        #region 发送消息
        /// <summary>
        /// 发送私聊语音
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="filePath"></param>
        /// <param name="text"></param>
        public bool SendPrivateVoice(int userId, string filePath, int time, string txt, string flag, Action<object> callback, string ext = "")
        {
            // An empty filePath fails fast with false. Otherwise the return value reflects only
            // whether the SDK accepted the send (code 0); the delivery result arrives later in
            // callback as an ImChatFriendResp.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            int result = YunVaImSDK.instance.SendP2PVoiceMessage(userId, filePath, time, txt, (ImChatFriendResp data) =>
            {
                if (callback != null)
                {
                    callback(data);
                }
            }, flag, ext);
            return result == 0;
        }

        /// <summary>
        /// 接收私聊消息
        /// </summary>
        /// <param name="data"></param>
        void OnPrivateVoidNotify(object data)
        {
            // Notifications of any other type are ignored, so OnPrivateNotify only ever receives
            // P2PChatMsg objects.
            if (!(data is P2PChatMsg))
            {
                return;
            }
            if (OnPrivateNotify != null)
            {
                OnPrivateNotify(data);
            }
        }

        /// <summary>
        /// 在指定频道发送语音
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="time"></param>
        /// <param name="wildCard"></param>
        /// <param name="text"></param>
        public bool SendChannelVoice(string filePath, int time, string wildCard, string text, string flag, Action<object> callback)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            // wildCard is passed straight through to the SDK along with flag; as with the private
            // send, true means only that the request was accepted.
            int result = YunVaImSDK.instance.SendChannelVoiceMessage(filePath, time, wildCard, text, (ImChannelSendMsgResp data) =>
            {
                if (callback != null)
                {
                    callback(data);
                }
            }, flag);
            return result == 0;
        }

        /// <summary>
        /// 接收频道消息
        /// </summary>
        /// <param name="data"></param>
        void OnChannelMessageNotify(object data)
        {
            // Only ImChannelMessageNotify objects reach OnChannelNotify; anything else is dropped.
            if (!(data is ImChannelMessageNotify))
            {
                return;
            }
            if (OnChannelNotify != null)
            {
                OnChannelNotify(data);
            }
        }
        #endregion

        #region 频道相关
        /// <summary>
        /// 绑定房间附加属性（附加的property属性等于指定的wildcard时，才可以收到对应频道的消息）
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="wildCard"></param>
        public void AddChannel(int channel, string wildCard)
        {
            // The SDK's response is discarded, so callers get no confirmation that the binding
            // took effect.
            YunVaImSDK.instance.AddChannel(channel, wildCard, (ImChannelMotifyResp data) =>
            {

            });
        }

        /// <summary>
        /// 解除房间附加属性
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="wildCard"></param>
        public void DeleteChannel(int channel, string wildCard)
        {
            // Takes the same arguments as AddChannel; the response is likewise discarded.
            YunVaImSDK.instance.DleteChannel(channel, wildCard, (ImChannelMotifyResp data) =>
            {

            });
        }

        public void GetChannelInfo()
        {
            YunVaImSDK.instance.getChannelInfo((ImChannelGetInfoResp data) =>
            {

            });
        }

        #endregion

        #region 内部私有函数

        /// <summary>
        /// 清除错误缓存中的语音包信息
        /// </summary>
        private void ClearVoice()
        {
            // Recursively removes the whole audiocache tree, including the audio and download
            // subfolders.
            string path = Path.Combine(Application.persistentDataPath, "audiocache");
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// 修改目录结构
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string GetString(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            // Turns Windows separators into forward slashes so the "/"-joined paths stay uniform,
            // e.g. "C:\data\audiocache" becomes "C:/data/audiocache"; null or empty input is
            // returned unchanged.
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// 获取语音录制缓存目录
        /// </summary>
        /// <returns></returns>
        private string GetAudioCachePath()
        {
            // Computed and created only on the first call; after that the stored string is
            // returned without checking the folder again.
            if (string.IsNullOrEmpty(cachePath))
            {
                string path = Path.Combine(Application.persistentDataPath, "audiocache");
                // Yields <persistentDataPath>/audiocache/audio.
                cachePath = string.Format("{0}/{1}", GetString(path), "audio");
                if (!Directory.Exists(cachePath))
                {
                    Directory.CreateDirectory(cachePath);
                }
            }
            return cachePath;
        }

        /// <summary>
        /// 获取下载缓存目录
        /// </summary>
        /// <returns></returns>
        private string GetAudioDownCachePath()
        {
            if (string.IsNullOrEmpty(downCachePath))
            {
                // Builds on GetAudioCachePath, so the audio folder is created first if needed; the
                // result is .../audiocache/audio/download.
                downCachePath = string.Format("{0}/{1}", GetAudioCachePath(), "download");
                if (!Directory.Exists(downCachePath))
                {
                    Directory.CreateDirectory(downCachePath);
                }
            }
            return downCachePath;
        }
        #endregion
    }
}
