// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// Answer to UploadFileRequest.
namespace YunvaIM
{
	public class ImUploadFileResp
	{
		// 0 is success; anything else is an error code, with msg telling why.
		public int result;
		public string msg;
	}
}
