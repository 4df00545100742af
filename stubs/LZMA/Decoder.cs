// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA.Decoder (7-Zip LZMA SDK, C# version).
// It hands the work on to the LZMA decoder of the SharpCompress NuGet package, which decodes
// the same raw LZMA stream (5 property bytes given apart, the data read from the input stream).
using System.IO;

namespace SevenZip.Compression.LZMA
{
	public class Decoder
	{
		private readonly SharpCompress.Compressors.LZMA.Decoder decoder = new SharpCompress.Compressors.LZMA.Decoder();

		/// <summary>
		/// Takes the 5 property bytes (lc/lp/pb and the dictionary size).
		/// </summary>
		public void SetDecoderProperties(byte[] properties)
		{
			decoder.SetDecoderProperties(properties);
		}

		/// <summary>
		/// Decodes from the current position of inStream into outStream until outSize bytes are
		/// written (or, with outSize -1, until the end marker).
		/// </summary>
		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			decoder.Code(inStream, outStream, inSize, outSize, progress == null ? null : new Progress(progress));
		}

		// Passes SharpCompress's progress reports on.
		private class Progress : SharpCompress.Compressors.LZMA.ICodeProgress
		{
			private readonly ICodeProgress target;

			public Progress(ICodeProgress target)
			{
				this.target = target;
			}

			public void SetProgress(long inSize, long outSize)
			{
				target.SetProgress(inSize, outSize);
			}
		}
	}
}
