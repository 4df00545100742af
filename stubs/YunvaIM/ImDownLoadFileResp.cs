// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// Answer to DownLoadFileRequest.
namespace YunvaIM
{
	public class ImDownLoadFileResp
	{
		// 0 is success; anything else is an error code, with msg telling why.
		public int result;
		public string msg;
	}
}
