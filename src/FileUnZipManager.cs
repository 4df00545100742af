using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// The client package's own resource config (Resources/resconfig.txt: client version, build
/// version, then the resources built into the package) and, the first time a package runs, the
/// unpacking of its resource archive (StreamingAssets/respackage.bytes, LZMA) into the cache.
/// Resconfig_ready is set when both are done. Also compares the client version with the newest
/// one the server publishes.
/// </summary>
public class FileUnZipManager
{
    private const string RESCONFIG = "resconfig";
    private const string PACKAGE = "respackage.bytes";
    private const string PACKAGE_GROUP = "base";

    private static FileUnZipManager ins = null;

    /// <summary>
    /// The client version this run reports (from the resource config, or from the launcher).
    /// </summary>
    public string verNum = string.Empty;
    /// <summary>
    /// The client version written in the resource config.
    /// </summary>
    public string versionInFile = string.Empty;
    /// <summary>
    /// The newest client version on the server.
    /// </summary>
    public string NewestVerNum = string.Empty;
    public bool Resconfig_ready = false;

    private WWW packageLoader;

    public static FileUnZipManager GetIns()
    {
        if (ins == null)
        {
            ins = new FileUnZipManager();
        }
        return ins;
    }

    /// <summary>
    /// Reads the resource config. When the package is new to this device (its version differs
    /// from the one the last run read), its archive is unpacked first.
    /// </summary>
    public void CheckResConfig()
    {
        Resconfig_ready = false;
        string lastVerInFile = PlayerPrefs.GetString("lastVerInFile", string.Empty);
        TextAsset config = Resources.Load(RESCONFIG, typeof(TextAsset)) as TextAsset;
        if (config != null)
        {
            TableManager.TableInitLocalConfig(config.text);
        }
        if (versionInFile == lastVerInFile)
        {
            Resconfig_ready = true;
            return;
        }
        packageLoader = new WWW(ResmgrNative.Instance.localurl + PACKAGE);
        ZLib.Tick.AddUpdate(WaitPackage);
    }

    private void WaitPackage()
    {
        if (!packageLoader.isDone)
        {
            return;
        }
        ZLib.Tick.RemoveUpdate(WaitPackage);
        // A package without an archive has nothing to unpack.
        if (packageLoader.error != null)
        {
            packageLoader.Dispose();
            packageLoader = null;
            Resconfig_ready = true;
            return;
        }
        Hashtable ht = new Hashtable();
        ht["bytes"] = packageLoader.bytes;
        ht["group"] = PACKAGE_GROUP + "/";
        packageLoader.Dispose();
        packageLoader = null;
        ThreadsManager.GetInst().CreateThread(UnZip, ht, OnUnZipOver, 0);
    }

    private static object UnZip(object param)
    {
        return FileDecompress.DecompressFileLZMA1(param);
    }

    /// <summary>
    /// The unpacked files are cache files of the archive's group from now on.
    /// </summary>
    private void OnUnZipOver(object result)
    {
        Hashtable ht = result as Hashtable;
        List<string> paths = ht != null ? ht["paths"] as List<string> : null;
        if (paths != null)
        {
            string prefix = PACKAGE_GROUP + "/";
            for (int i = 0; i < paths.Count; i++)
            {
                ResmgrNative.Instance.SetDownloaded(PACKAGE_GROUP, paths[i].Substring(prefix.Length));
            }
            ResmgrNative.Instance.SaveAllGROUP();
        }
        else
        {
            Debug.LogError("resource package not unpacked");
        }
        Resconfig_ready = true;
    }

    /// <summary>
    /// Whether the server publishes a client newer than this one (versions compared number by
    /// number: "1.0.10" is newer than "1.0.9").
    /// </summary>
    public bool hasNewVersion()
    {
        return CompareVersion(NewestVerNum, verNum) > 0;
    }

    private static int CompareVersion(string a, string b)
    {
        string[] pa = (a ?? string.Empty).Trim().Split('.');
        string[] pb = (b ?? string.Empty).Trim().Split('.');
        int count = Math.Max(pa.Length, pb.Length);
        for (int i = 0; i < count; i++)
        {
            int va = 0;
            int vb = 0;
            if (i < pa.Length)
            {
                int.TryParse(pa[i], out va);
            }
            if (i < pb.Length)
            {
                int.TryParse(pb[i], out vb);
            }
            if (va != vb)
            {
                return va.CompareTo(vb);
            }
        }
        return 0;
    }
}
