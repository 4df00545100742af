// Stand-in for the LZMA SDK's SevenZip.ICodeProgress: what a coder reports its progress to.
namespace SevenZip
{
	public interface ICodeProgress
	{
		// Bytes read and written so far.
		void SetProgress(long inSize, long outSize);
	}
}
