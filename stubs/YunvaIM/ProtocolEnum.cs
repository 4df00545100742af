// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// The notifications that EventListenerManager listeners can be registered for.
namespace YunvaIM
{
	public enum ProtocolEnum
	{
		IM_CHAT_FRIEND_NOTIFY,
		IM_CHANNEL_MESSAGE_NOTIFY,
	}
}
