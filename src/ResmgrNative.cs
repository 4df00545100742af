using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LocalVersion;
using MelroLix.ARpg.Config;

/// <summary>
/// The resource version lists and the resource cache on disk. Every listed resource has a group;
/// a packaged one is read from the client package (localurl + name), a downloaded one from
/// cachepath/group/name, a remote one from remoteurl/group/name.
///
/// A version list has one resource per line: "group|name|hash|size". The packaged list is
/// resversion.txt in StreamingAssets, the server's is resversion.txt on the resource host, and
/// each group's saved list is cachepath/group/resversion.txt, with the state (ResState as a
/// number) as fifth field. The file hasCache.txt in cachepath marks a complete cache.
/// </summary>
public class ResmgrNative
{
    public const string VERSION_FILE = "resversion.txt";
    private const string CACHE_MARK_FILE = "hasCache.txt";

    private static ResmgrNative instance = null;

    private readonly Dictionary<string, ResInfo> resInfos = new Dictionary<string, ResInfo>();

    public static ResmgrNative Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResmgrNative();
            }
            return instance;
        }
    }

    /// <summary>
    /// URL of the packaged resources, with a trailing slash.
    /// </summary>
    public string localurl
    {
        get { return ConstantConfig.RESLoaclRootPath(); }
    }

    /// <summary>
    /// Folder of the resource cache.
    /// </summary>
    public string cachepath
    {
        get { return Application.persistentDataPath + "/rescache"; }
    }

    /// <summary>
    /// URL of the resource host from the update info, without a trailing slash.
    /// </summary>
    public string remoteurl
    {
        get { return ResVerMagager.HOST.TrimEnd('/'); }
    }

    public ResInfo GetResInfo(string name)
    {
        lock (resInfos)
        {
            ResInfo info;
            resInfos.TryGetValue(name, out info);
            return info;
        }
    }

    /// <summary>
    /// Reads the packaged list; its entries are packaged resources. Entries already known (from
    /// an unpacked package) stay as they are.
    /// </summary>
    public void ReadLocalVersion(string text)
    {
        foreach (string[] fields in ReadLines(text))
        {
            lock (resInfos)
            {
                if (!resInfos.ContainsKey(fields[1]))
                {
                    resInfos[fields[1]] = new ResInfo(fields[0], fields[1], fields[2], ParseSize(fields[3]), ResState.ResState_UseLocal);
                }
            }
        }
    }

    /// <summary>
    /// Reads the saved list of every group in the cache; they replace what the package says.
    /// </summary>
    public void ReadCacheVersion()
    {
        if (!Directory.Exists(cachepath))
        {
            return;
        }
        foreach (string dir in Directory.GetDirectories(cachepath))
        {
            string file = Path.Combine(dir, VERSION_FILE);
            if (!File.Exists(file))
            {
                continue;
            }
            foreach (string[] fields in ReadLines(File.ReadAllText(file)))
            {
                int state;
                if (fields.Length < 5 || !int.TryParse(fields[4], out state))
                {
                    state = (int)ResState.ResState_UseRemote;
                }
                // An interrupted download is fetched again.
                if (state == (int)ResState.ResState_UseRemote_Downing)
                {
                    state = (int)ResState.ResState_UseRemote;
                }
                lock (resInfos)
                {
                    resInfos[fields[1]] = new ResInfo(fields[0], fields[1], fields[2], ParseSize(fields[3]), (ResState)state);
                }
            }
        }
    }

    /// <summary>
    /// Takes the server's list: every resource that is new or whose hash differs is fetched from
    /// the resource host when it is next used.
    /// </summary>
    public void MergeRemoteVersion(string text)
    {
        foreach (string[] fields in ReadLines(text))
        {
            lock (resInfos)
            {
                ResInfo info;
                if (resInfos.TryGetValue(fields[1], out info) && info.hash == fields[2])
                {
                    continue;
                }
                resInfos[fields[1]] = new ResInfo(fields[0], fields[1], fields[2], ParseSize(fields[3]), ResState.ResState_UseRemote);
            }
        }
    }

    /// <summary>
    /// Records a file that is now in the cache under group/name.
    /// </summary>
    public void SetDownloaded(string group, string name)
    {
        lock (resInfos)
        {
            ResInfo info;
            if (resInfos.TryGetValue(name, out info))
            {
                info.group = group;
                info.state = ResState.ResState_UseDownloaded;
            }
            else
            {
                resInfos[name] = new ResInfo(group, name, string.Empty, 0, ResState.ResState_UseDownloaded);
            }
        }
    }

    /// <summary>
    /// Writes the list of every group into the cache and marks the cache complete. Also called
    /// from the background download thread.
    /// </summary>
    public void SaveAllGROUP()
    {
        Dictionary<string, StringBuilder> groups = new Dictionary<string, StringBuilder>();
        lock (resInfos)
        {
            foreach (ResInfo info in resInfos.Values)
            {
                StringBuilder sb;
                if (!groups.TryGetValue(info.group, out sb))
                {
                    sb = new StringBuilder();
                    groups.Add(info.group, sb);
                }
                sb.AppendFormat("{0}|{1}|{2}|{3}|{4}\n", info.group, info.name, info.hash, info.size, (int)info.state);
            }
        }
        lock (this)
        {
            foreach (KeyValuePair<string, StringBuilder> group in groups)
            {
                string dir = Path.Combine(cachepath, group.Key);
                CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, VERSION_FILE), group.Value.ToString());
            }
            CreateDirectory(cachepath);
            File.WriteAllText(Path.Combine(cachepath, CACHE_MARK_FILE), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    /// <summary>
    /// Writes a file into the cache; path is relative to cachepath (group/name).
    /// </summary>
    public void SaveToCache(string path, byte[] bytes)
    {
        string file = Path.Combine(cachepath, path);
        CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, bytes);
    }

    public void CreateDirectory(string dir)
    {
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
    }

    /// <summary>
    /// The "|" fields of every line with at least group, name, hash and size.
    /// </summary>
    private static List<string[]> ReadLines(string text)
    {
        List<string[]> lines = new List<string[]>();
        if (string.IsNullOrEmpty(text))
        {
            return lines;
        }
        foreach (string line in text.Replace("\r", string.Empty).Split('\n'))
        {
            string[] fields = line.Split('|');
            if (fields.Length >= 4 && fields[1].Length > 0)
            {
                lines.Add(fields);
            }
        }
        return lines;
    }

    private static int ParseSize(string text)
    {
        int size;
        int.TryParse(text, out size);
        return size;
    }
}
