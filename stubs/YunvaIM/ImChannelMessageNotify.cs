// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// A voice or text message broadcast in a channel (IM_CHANNEL_MESSAGE_NOTIFY).
namespace YunvaIM
{
	public class ImChannelMessageNotify
	{
		public uint userId;
		public string nickname;
		public string ext1;
		public uint channel;
		public string wildcard;
		// 1 voice (messageBody is the voice url), 2 text.
		public uint messageType;
		public string messageBody;
		public uint voiceDuration;
		public string attach;
	}
}
