/*
 * Unpacks LZMA data that carries a 5-byte property block and an 8-byte length header, optionally
 * preceded by a 16-byte marker. The result goes to a byte array, to the resource cache through
 * ResmgrNative, or to a file on disk. DecompressFileLZMA is the core path. DecompressFileLZMA1
 * runs it, then splits the output into several files: it reads an entry count and per-entry
 * records with the private Read helpers and saves each entry under a group prefix. Errors are
 * caught and reported through CatchCrash.onCatchLog instead of being thrown to callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FileDecompress
{
    /// <summary>
    /// Marker size in bytes: the marker text "compress" has 8 chars, which take 16 bytes as UTF-16,
    /// and that is the span IsFileCompress compares.
    /// </summary>
    public const int FileCompressFlagLength = 16;
    private const string FileCompressFlag = "compress";

    /// <summary>
    /// Returns the decompressed bytes, or null for null or empty input and for any exception during
    /// decoding.
    /// </summary>
    public static byte[] DecompressFileLZMA(byte[] bytes)
    {
        if (bytes == null || bytes.Length == 0)
        {
            return null;
        }

        MemoryStream inStream = new MemoryStream(bytes);

        MemoryStream outStream = new MemoryStream();
        try
        {
            // When the marker is present the LZMA header starts right after it; otherwise it
            // starts at byte 0.
            int offset = 0;

            //二进制数据开头有特定标记才启用这个功能
            if (IsFileCompress(bytes))
            {
                offset = FileCompressFlagLength;
            }
            // Header layout: 5 LZMA property bytes, then an 8-byte output length decoded with
            // BitConverter in the platform's byte order; the decoder then consumes the rest of the
            // stream from the current position.
            byte[] properties = new byte[5];
            inStream.Position = offset;
            inStream.Read(properties, 0, 5);
            byte[] fileLengthBytes = new byte[8];
            inStream.Read(fileLengthBytes, 0, 8);
            long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
            SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
            coder.SetDecoderProperties(properties);
            coder.Code(inStream, outStream, bytes.Length, fileLength - offset, null);
            bytes = outStream.ToArray();
        }
        catch (Exception e)
        {
            // A failed decode yields null, so callers must treat null as failure rather than as
            // empty content.
            bytes = null;
            CatchCrash.onCatchLog(string.Format("{0} : {1}", e.ToString(), "FileDecompress"));
        }
        finally
        {
            // Runs whether or not decoding succeeded; ToArray has already been taken on success,
            // so closing the output stream loses nothing.
            outStream.Flush();
            outStream.Close();
            inStream.Close();
        }
        return bytes;
    }

    /// <summary>
    /// obj must be a Hashtable holding "bytes" (the packed data) and "path" (the cache
    /// destination); a missing "path" entry throws before any other check. Decoding matches
    /// DecompressFileLZMA, but the result is stored with ResmgrNative.SaveToCache instead of
    /// returned, and the method returns null in every case.
    /// </summary>
    public static object DecompressFileLZMAByThread(object obj)
    {
        Hashtable ht = obj as Hashtable;

        byte[] bytes = ht["bytes"] as byte[];

        string writeCachePath = ht["path"].ToString();

        if (bytes == null || bytes.Length == 0)
        {
            return null;
        }

        MemoryStream inStream = new MemoryStream(bytes);

        MemoryStream outStream = new MemoryStream();
        try
        {
            int offset = 0;

            //二进制数据开头有特定标记才启用这个功能
            if (IsFileCompress(bytes))
            {
                offset = FileCompressFlagLength;
            }
            byte[] properties = new byte[5];
            inStream.Position = offset;
            inStream.Read(properties, 0, 5);
            byte[] fileLengthBytes = new byte[8];
            inStream.Read(fileLengthBytes, 0, 8);
            long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
            SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
            coder.SetDecoderProperties(properties);
            coder.Code(inStream, outStream, bytes.Length, fileLength - offset, null);
            bytes = outStream.ToArray();
        }
        catch (Exception e)
        {
            bytes = null;
            CatchCrash.onCatchLog(string.Format("{0} : {1}", e.ToString(), "FileDecompress"));
        }
        finally
        {
            outStream.Flush();
            outStream.Close();
            inStream.Close();
        }

        // Nothing is written to the cache when the input was empty or decoding failed.
        if (bytes != null)
        {
            ResmgrNative.Instance.SaveToCache(writeCachePath, bytes);
        }

        bytes = null;

        return null;
    }

    /// <summary>
    /// Writes the contents of stream to path, decompressing when the stream starts with the marker
    /// and copying byte for byte otherwise. Any earlier file at path is deleted first. The input
    /// stream is closed here in all cases, so callers must not reuse it. On an exception the error
    /// is logged and whatever was already written stays at path.
    /// </summary>
    public static void DecompressFileFreeDown(Stream stream, string path)
    {
        if (stream == null)
        {
            return;
        }

        string dir = System.IO.Path.GetDirectoryName(path);
        ResmgrNative.Instance.CreateDirectory(dir);

        //先删除之前的缓存
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        FileStream outFileStream = new FileStream(path, FileMode.Create);
        try
        {
            int offset = 0;

            //二进制数据开头有特定标记才启用这个功能
            if (IsFileCompress(stream))
            {
                offset = FileCompressFlagLength;
                byte[] properties = new byte[5];
                // Seeking to the offset makes the header read start right after the 16-byte
                // marker, wherever IsFileCompress left the stream.
                stream.Position = offset;
                stream.Read(properties, 0, 5);

                byte[] fileLengthBytes = new byte[8];
                stream.Read(fileLengthBytes, 0, 8);
                long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);

                SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
                coder.SetDecoderProperties(properties);
                coder.Code(stream, outFileStream, stream.Length, fileLength - offset, null);
            }
            else
            {
                // For unmarked streams longer than 16 bytes, IsFileCompress rewound to 0, so the
                // whole stream is copied through one buffer of stream.Length bytes; for shorter
                // streams the position was not touched.
                byte[] tempBytes = new byte[stream.Length];
                stream.Read(tempBytes, 0, tempBytes.Length);
                outFileStream.Write(tempBytes, 0, tempBytes.Length);
                tempBytes = null;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            CatchCrash.onCatchLog(string.Format("{0} : {1}", e.ToString(), "FileDecompress"));
        }
        finally
        {
            stream.Flush();
            stream.Close();
            outFileStream.Flush();
            outFileStream.Close();
            // Also removes a sibling file named path with "1" appended, e.g. "a/b.dat" gives
            // "a/b.dat1", after the output is closed.
            string tempPath = string.Format("{0}1", path);
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
        }
    }



    /// <summary>
    /// Reads the first 16 bytes as 8 UTF-16 chars and compares them ordinally with the marker text.
    /// Arrays of 16 bytes or fewer return false, and b must not be null.
    /// </summary>
    public static bool IsFileCompress(byte[] b)
    {
        if (b.Length > FileCompressFlagLength)
        {
            byte[] temp = new byte[FileCompressFlagLength];
            Array.Copy(b, temp, FileCompressFlagLength);
            string flag = ReadString(temp);
            if (string.Equals(flag, FileCompressFlag))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same check on a stream, reading from its current position. On a match the position is left
    /// just past the marker, on a mismatch it is reset to 0, and on a stream of 16 bytes or fewer
    /// it is not moved.
    /// </summary>
    public static bool IsFileCompress(Stream strem)
    {
        if (strem.Length > FileCompressFlagLength)
        {
            byte[] temp = new byte[FileCompressFlagLength];
            strem.Read(temp, 0, FileCompressFlagLength);
            string flag = ReadString(temp);
            if (string.Equals(flag, FileCompressFlag))
            {
                return true;
            }
            strem.Position = 0;
        }

        return false;
    }

    /// <summary>
    /// obj must be a Hashtable with "bytes" and "group". Both keys are removed, and the same table
    /// comes back with "paths" set to the list of saved paths, or to null when the input is empty
    /// or decompression fails. The decompressed data begins with an int entry count, followed by
    /// that many entries read by ReadFileInfo.
    /// </summary>
    public static Hashtable DecompressFileLZMA1(object obj)
    {
        Hashtable ht = obj as Hashtable;

        byte[] bytes = ht["bytes"] as byte[];

        string group = ht["group"].ToString();
        ht.Remove("bytes");
        ht.Remove("group");
        if (bytes == null || bytes.Length == 0)
        {
            ht["paths"] = null;
            return ht;
        }
        bytes = DecompressFileLZMA(bytes);
        if (bytes == null)
        {
            ht["paths"] = null;
            return ht;
        }

        MemoryStream inStream = new MemoryStream(bytes);
        //读取几个文件
        int fileCount = ReadInt(inStream);

        ht["paths"] = new List<string>();

        string str = string.Empty;

        //读取每一个文件的消息
        for (int i = 0; i < fileCount; i++)
        {
            str = ReadFileInfo(bytes, group, inStream);
            // Entries that ReadFileInfo rejects come back as empty strings and are left out, so
            // the list can be shorter than fileCount.
            if (!string.IsNullOrEmpty(str))
            {
                ((List<string>)ht["paths"]).Add(str);
            }
        }

        bytes = null;
        if (inStream != null)
        {
            inStream.Close();
        }

        inStream = null;
        //强制一次gc
        GC.Collect();

        return ht;
    }

    /// <summary>
    /// Reads one entry and saves its data under group plus entry path, returning that combined path
    /// or an empty string. Entry layout: 8-byte chunk length, 4-byte path length in bytes, the path
    /// as UTF-16, then the data, with the chunk length covering all four parts. A chunk length of
    /// 120 with a 20-byte path (10 chars) leaves 120 - 8 - 4 - 20 = 88 data bytes.
    /// </summary>
    private static string ReadFileInfo(byte[] bytes, string group, MemoryStream stream)
    {
        string pathWithGroup = string.Empty;

        try
        {
            long fileChunkLength = ReadLong(stream);
            int pathLength = ReadInt(stream);

            //读取路径 前面已经偏移了8为

            string entryPath = ReadString(pathLength, stream);

            //fileChunkLength指文件数据+文件路径
            fileChunkLength = fileChunkLength - 8 - 4 - pathLength;
            byte[] fileChunkBytes = new byte[fileChunkLength];
            stream.Read(fileChunkBytes, 0, (int)fileChunkLength);

            // The data bytes were already consumed above, so a rejected path still leaves the
            // stream at the start of the next entry.
            if (!IsRelativeEntryPath(entryPath))
            {
                CatchCrash.onCatchLog(string.Format("{0} : {1}", "invalid entry path " + entryPath, "FileDecompress"));
                return string.Empty;
            }

            // No separator is inserted: group "ui/" and entry "icon.png" give "ui/icon.png", while
            // group "ui" would give "uiicon.png".
            pathWithGroup = group + entryPath;

            SaveFile(fileChunkBytes, pathWithGroup);
        }
        catch (Exception e)
        {
            CatchCrash.onCatchLog(string.Format("{0} : {1}", e.ToString(), "FileDecompress"));
        }

        return pathWithGroup;
    }

    /// <summary>
    /// Accepts only non-empty relative paths. After backslashes become slashes, it rejects a
    /// leading slash, any colon, and any segment that is exactly "..". For example, "a/../b" and
    /// "..\x" are rejected, while "a/..b" passes.
    /// </summary>
    private static bool IsRelativeEntryPath(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }
        string p = path.Replace('\\', '/');
        if (p.StartsWith("/") || p.IndexOf(':') != -1)
        {
            return false;
        }
        foreach (string part in p.Split('/'))
        {
            if (part == "..")
            {
                return false;
            }
        }
        return true;
    }

    private static void SaveFile(byte[] b, string path)
    {
        ResmgrNative.Instance.SaveToCache(path, b);
        b = null;
    }

    /// <summary>
    /// 读取int（文件个数、路径长度）
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private static int ReadInt(MemoryStream stream)
    {
        byte[] buffer = new byte[4];
        // Byte order follows BitConverter, i.e. the platform's; a short read leaves the rest of
        // the fresh buffer as zeros.
        stream.Read(buffer, 0, 4);
        return BitConverter.ToInt32(buffer, 0);
    }

    /// <summary>
    /// 文件块长度
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private static long ReadLong(MemoryStream stream)
    {
        byte[] buffer = new byte[8];
        stream.Read(buffer, 0, 8);
        return BitConverter.ToInt64(buffer, 0);
    }

    /// <summary>
    /// Reads length bytes and reinterprets them as length / 2 UTF-16 chars in platform byte order.
    /// length must be even: an odd count leaves the char buffer one byte too small, and
    /// Buffer.BlockCopy throws.
    /// </summary>
    private static string ReadString(int length, MemoryStream stream)
    {
        byte[] buffer = new byte[length];
        stream.Read(buffer, 0, length);
        char[] pathChars = new char[length / 2];
        Buffer.BlockCopy(buffer, 0, pathChars, 0, length);
        return new string(pathChars);
    }

    /// <summary>
    /// Same reinterpretation for a whole array; the 16-byte marker buffer becomes 8 chars.
    /// </summary>
    private static string ReadString(byte[] b)
    {
        char[] pathChars = new char[b.Length / 2];
        Buffer.BlockCopy(b, 0, pathChars, 0, b.Length);
        return new string(pathChars);
    }

    /// <summary>
    /// Reads 16 bytes as the marker and rewinds to 0 when they do not match; on a match the stream
    /// stays just past the marker.
    /// </summary>
    private static void ReadFileCompress(MemoryStream stream)
    {
        string flag = ReadString(FileCompressFlagLength, stream);
        if (!string.Equals(flag, FileCompressFlag))
        {
            stream.Position = 0;
        }
    }
}
