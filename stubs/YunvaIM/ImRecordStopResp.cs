// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// Answer to RecordStopRequest: the length of the recording and its file.
namespace YunvaIM
{
	public class ImRecordStopResp
	{
		// 0 is success; anything else is an error code, with msg telling why.
		public int result;
		public string msg;
		public uint time;
		public string strfilepath;
	}
}
