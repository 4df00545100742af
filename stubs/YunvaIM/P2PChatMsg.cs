// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// A private (friend to friend) voice or text message (IM_CHAT_FRIEND_NOTIFY); the SDK declares it
// outside its namespace.
public class P2PChatMsg
{
	public int userID;
	// The sender as "name_index".
	public string name;
	// 1 voice (data is the voice url, attach its recognised text), 2 text (data is the text).
	public int type;
	public string data;
	public int audioTime;
	public string attach;
}
