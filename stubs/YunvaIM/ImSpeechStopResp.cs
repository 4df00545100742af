// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// Answer to SpeechStartRequest: the recognised text, and the ext the request was tagged with.
namespace YunvaIM
{
	public class ImSpeechStopResp
	{
		// 0 is success; anything else is an error code, with msg telling why.
		public int result;
		public string msg;
		public string text;
		public string ext;
	}
}
