// Stand-in for the YunvaIM voice SDK (Yunva IM: voice chat, voice messages, speech recognition).
// The language of speech recognition.
namespace YunvaIM
{
	public enum Yvimspeech_language
	{
		im_speech_zn,
	}
}
