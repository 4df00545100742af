// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// No voice service can be reached here: every call fails the way it would with the service out of
// reach. Calls that return a result return ErrorCode and never call back; the others call back at
// once with result ErrorCode and a message. Nothing is recorded, played, sent or recognised.
using System;

namespace YunvaIM
{
	public class YunVaImSDK
	{
		// The error code of every answer: the service cannot be reached.
		public const int ErrorCode = -1;
		private const string ErrorMsg = "voice service unreachable";

		private static YunVaImSDK sdk;

		public static YunVaImSDK instance
		{
			get
			{
				if (sdk == null)
				{
					sdk = new YunVaImSDK();
				}
				return sdk;
			}
		}

		public int YunVa_Init(uint context, uint appId, string path, bool isTest)
		{
			return ErrorCode;
		}

		// tt is the login json ({"nickname":..,"uid":..}); the answer is an ImThirdLoginResp.
		public void YunVaOnLogin(string tt, string gameServerId, string[] wildCard, int readStatus, Action<object> callback)
		{
			ImThirdLoginResp resp = new ImThirdLoginResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}

		public void YunVaLogOut()
		{
		}

		public void RecordStartRequest(string filePath, string ext)
		{
		}

		public void RecordStopRequest(Action<ImRecordStopResp> callback)
		{
			ImRecordStopResp resp = new ImRecordStopResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}

		public int RecordStartPlayRequest(string filePath, string url, string ext, Action<ImRecordFinishPlayResp> callback)
		{
			return ErrorCode;
		}

		public void RecordStopPlayRequest()
		{
		}

		public void UploadFileRequest(string filePath, string fileId, Action<ImUploadFileResp> callback)
		{
			ImUploadFileResp resp = new ImUploadFileResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}

		public void DownLoadFileRequest(string url, string filePath, string fileId, Action<ImDownLoadFileResp> callback)
		{
			ImDownLoadFileResp resp = new ImDownLoadFileResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}

		public void SpeechSetLanguage(Yvimspeech_language language)
		{
		}

		// The answer carries back the ext the request was tagged with.
		public void SpeechStartRequest(string filePath, string ext, Action<ImSpeechStopResp> callback)
		{
			ImSpeechStopResp resp = new ImSpeechStopResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			resp.ext = ext;
			callback(resp);
		}

		public int SendP2PVoiceMessage(int userId, string filePath, int time, string txt, Action<ImChatFriendResp> callback, string flag, string ext)
		{
			return ErrorCode;
		}

		public int SendChannelVoiceMessage(string filePath, int time, string wildCard, string text, Action<ImChannelSendMsgResp> callback, string flag)
		{
			return ErrorCode;
		}

		public void AddChannel(int channel, string wildCard, Action<ImChannelMotifyResp> callback)
		{
			ImChannelMotifyResp resp = new ImChannelMotifyResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}

		public void DleteChannel(int channel, string wildCard, Action<ImChannelMotifyResp> callback)
		{
			ImChannelMotifyResp resp = new ImChannelMotifyResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}

		public void getChannelInfo(Action<ImChannelGetInfoResp> callback)
		{
			ImChannelGetInfoResp resp = new ImChannelGetInfoResp();
			resp.result = ErrorCode;
			resp.msg = ErrorMsg;
			callback(resp);
		}
	}
}
