using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SharpCompress.Compressors.LZMA;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// FileDecompress on LZMA data made here with SharpCompress: the 16-byte UTF-16 "compress"
	/// marker (when present), 5 property bytes, an 8-byte length, then the LZMA stream. With the
	/// marker the stored length counts the marker too (FileDecompress decodes length - 16 bytes).
	/// </summary>
	public class LzmaTests
	{
		private static readonly byte[] Original = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("资源 resource data 0123456789\n", 200)));

		[Fact]
		public void MarkedResourceUnpacksToItsOriginalBytes()
		{
			Runtime.PersistentDataPath = FreshFolder();
			byte[] marked = Pack(Original, true);

			// As ResVerMagager loads a resource: only marked bytes are unpacked.
			Assert.True(FileDecompress.IsFileCompress(marked));
			Assert.Equal(Original, FileDecompress.DecompressFileLZMA(marked));
			Assert.False(FileDecompress.IsFileCompress(Original));

			// Broken data is logged and gives null.
			byte[] broken = (byte[])marked.Clone();
			for (int i = 29; i < broken.Length; i++)
			{
				broken[i] = 0xFF;
			}
			Assert.Null(FileDecompress.DecompressFileLZMA(broken));
		}

		[Fact]
		public void PackageUnpacksEachFileIntoTheCache()
		{
			Runtime.PersistentDataPath = FreshFolder();
			byte[] second = { 0, 1, 2, 250, 251 };
			MemoryStream package = new MemoryStream();
			package.Write(BitConverter.GetBytes(3), 0, 4);
			AddEntry(package, "a.txt", Original);
			AddEntry(package, "../outside.txt", second);
			AddEntry(package, "sub/b.bytes", second);

			// As FileUnZipManager hands the package archive to its thread.
			Hashtable ht = new Hashtable();
			ht["bytes"] = Pack(package.ToArray(), false);
			ht["group"] = "base/";
			ht = FileDecompress.DecompressFileLZMA1(ht);

			Assert.Equal(new List<string> { "base/a.txt", "base/sub/b.bytes" }, ht["paths"]);
			string cache = ResmgrNative.Instance.cachepath;
			Assert.Equal(Original, File.ReadAllBytes(Path.Combine(cache, "base/a.txt")));
			Assert.Equal(second, File.ReadAllBytes(Path.Combine(cache, "base/sub/b.bytes")));
			Assert.False(File.Exists(Path.Combine(cache, "outside.txt")));
		}

		[Fact]
		public void DownloadedFileIsUnpackedBesideItsTempFile()
		{
			Runtime.PersistentDataPath = FreshFolder();
			string path = Path.Combine(ResmgrNative.Instance.cachepath, "ui", "a.bytes");
			Directory.CreateDirectory(Path.GetDirectoryName(path));

			// As FreeDownResManager does: the download goes to "<path>1", rewound, then unpacked.
			foreach (bool marked in new[] { true, false })
			{
				FileStream fs = new FileStream(path + "1", FileMode.Create);
				byte[] download = marked ? Pack(Original, true) : Original;
				fs.Write(download, 0, download.Length);
				fs.Position = 0;
				FileDecompress.DecompressFileFreeDown(fs, path);

				Assert.Equal(Original, File.ReadAllBytes(path));
				Assert.False(File.Exists(path + "1"));
			}
		}

		/// <summary>
		/// LZMA-compresses data, with the file header the way FileDecompress reads it.
		/// </summary>
		private static byte[] Pack(byte[] data, bool marked)
		{
			MemoryStream packed = new MemoryStream();
			byte[] properties;
			using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, packed))
			{
				lzma.Write(data, 0, data.Length);
				properties = lzma.Properties;
			}
			byte[] marker = marked ? Encoding.Unicode.GetBytes("compress") : new byte[0];
			byte[] length = BitConverter.GetBytes((long)(data.Length + marker.Length));
			return marker.Concat(properties).Concat(length).Concat(packed.ToArray()).ToArray();
		}

		/// <summary>
		/// A package entry: chunk length (its own 12 header bytes and the path included), path
		/// byte length, UTF-16 path, data.
		/// </summary>
		private static void AddEntry(MemoryStream package, string path, byte[] data)
		{
			byte[] name = Encoding.Unicode.GetBytes(path);
			package.Write(BitConverter.GetBytes((long)(8 + 4 + name.Length + data.Length)), 0, 8);
			package.Write(BitConverter.GetBytes(name.Length), 0, 4);
			package.Write(name, 0, name.Length);
			package.Write(data, 0, data.Length);
		}

		private static string FreshFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "lzma-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
