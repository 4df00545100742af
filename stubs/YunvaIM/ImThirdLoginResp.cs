// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// Answer to YunVaOnLogin. In the global namespace: ChatVoiceManager names it without YunvaIM.
public class ImThirdLoginResp
{
	// 0 is success; anything else is an error code, with msg telling why.
	public int result;
	public string msg;
	public int userId;
	public string thirdUseName;
}
