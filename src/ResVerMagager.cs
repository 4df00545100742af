using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LocalVersion;
using MelroLix.ARpg.Config;

/// <summary>
/// Brings the resource version lists up to date at start (BeginInit, isCom when done) and loads
/// resources by name from wherever the lists say they are: the cache, the resource host (saved
/// into the cache on arrival) or the client package. Packaged files are looked for in Resources
/// first, then in StreamingAssets. LZMA-packed files are unpacked on arrival.
/// </summary>
public class ResVerMagager : MonoBehaviour
{
    /// <summary>
    /// The resource host, from the update info.
    /// </summary>
    public static string HOST = string.Empty;

    private static ResVerMagager _instance = null;

    /// <summary>
    /// Set once BeginInit has finished.
    /// </summary>
    public bool isCom = false;

    /// <summary>
    /// Finished loads whose callback waits for Update; each frame delivers them all.
    /// </summary>
    private readonly List<Action> finished = new List<Action>();

    public static ResVerMagager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("ResVerMagager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<ResVerMagager>();
            }
            return _instance;
        }
    }

    private void Update()
    {
        if (finished.Count == 0)
        {
            return;
        }
        Action[] current = finished.ToArray();
        finished.Clear();
        for (int i = 0; i < current.Length; i++)
        {
            current[i]();
        }
    }

    public void BeginInit(Action onFinish)
    {
        isCom = false;
        StartCoroutine(InitVersion(onFinish));
    }

    /// <summary>
    /// Reads the packaged list and the cache's lists; when the server has a newer resource
    /// version than this client last took (NEED_COMBE_CONFIGFILES), its list is merged in and
    /// the version is remembered.
    /// </summary>
    private IEnumerator InitVersion(Action onFinish)
    {
        ResmgrNative res = ResmgrNative.Instance;
        WWW local = new WWW(res.localurl + ResmgrNative.VERSION_FILE);
        yield return local;
        res.ReadLocalVersion(local.error == null ? local.text : null);
        local.Dispose();

        if (!ConstantConfig.CacheWasDelete)
        {
            res.ReadCacheVersion();
        }

        if (ConstantConfig.NEED_COMBE_CONFIGFILES && !string.IsNullOrEmpty(HOST))
        {
            WWW remote = new WWW(res.remoteurl + "/" + ResmgrNative.VERSION_FILE);
            yield return remote;
            if (remote.error == null)
            {
                res.MergeRemoteVersion(remote.text);
                PlayerPrefs.SetInt("ResVersion", ConstantConfig.RESOURCE_LAST_VERSION);
            }
            else
            {
                Debug.LogError("resource version list not loaded: " + remote.error);
            }
            remote.Dispose();
        }

        res.SaveAllGROUP();
        isCom = true;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    /// <summary>
    /// Loads a text resource; the callback gets the text (null when missing), where it came
    /// from ("cache", "remote", "local") and the path.
    /// </summary>
    public void loadString(string path, Action<string, string, string> callback)
    {
        TextAsset packaged = IsPackaged(path) ? Resources.Load(ResourcesPath(path), typeof(TextAsset)) as TextAsset : null;
        if (packaged != null)
        {
            string text = packaged.text;
            finished.Add(delegate { callback(text, "local", path); });
            return;
        }
        StartCoroutine(LoadText(path, callback));
    }

    private IEnumerator LoadText(string path, Action<string, string, string> callback)
    {
        Fetched result = new Fetched();
        yield return StartCoroutine(Fetch(path, result));
        callback(result.bytes == null ? null : ToText(result.bytes), result.tag, path);
    }

    /// <summary>
    /// Loads an asset bundle; the callback gets the bundle (null when missing) and where it came
    /// from. With immediately the callback runs as soon as the bundle is there, otherwise in the
    /// next Update.
    /// </summary>
    public void loadAssetBundle(string path, Action<AssetBundle, string> callback, bool immediately)
    {
        StartCoroutine(LoadBundle(path, callback, immediately));
    }

    private IEnumerator LoadBundle(string path, Action<AssetBundle, string> callback, bool immediately)
    {
        AssetBundle bundle = null;
        string tag = "cache";
        ResInfo info = ResmgrNative.Instance.GetResInfo(path);
        if (info != null && info.state == ResState.ResState_UseDownloaded)
        {
            bundle = AssetBundle.CreateFromFile(CacheFile(info));
        }
        else
        {
            Fetched result = new Fetched();
            yield return StartCoroutine(Fetch(path, result));
            tag = result.tag;
            if (result.bytes != null)
            {
                if (result.tag == "remote")
                {
                    bundle = AssetBundle.CreateFromFile(CacheFile(result.info));
                }
                else if (result.unpacked)
                {
                    // A packed packaged bundle is opened from the cache, unpacked.
                    string group = result.info != null ? result.info.group : "local";
                    ResmgrNative.Instance.SaveToCache(group + "/" + path, result.bytes);
                    ResmgrNative.Instance.SetDownloaded(group, path);
                    ResmgrNative.Instance.SaveAllGROUP();
                    bundle = AssetBundle.CreateFromFile(CacheFile(ResmgrNative.Instance.GetResInfo(path)));
                }
                else
                {
                    bundle = result.www.assetBundle;
                }
            }
            result.www.Dispose();
        }

        if (immediately)
        {
            callback(bundle, tag);
        }
        else
        {
            finished.Add(delegate { callback(bundle, tag); });
        }
    }

    /// <summary>
    /// One resource as fetched: its (unpacked) bytes, null when missing.
    /// </summary>
    private class Fetched
    {
        public WWW www;
        public byte[] bytes;
        public bool unpacked;
        public string tag;
        public ResInfo info;
    }

    /// <summary>
    /// Fetches a resource from where its list entry says. A remote one is stored in the cache,
    /// unpacked, and recorded as downloaded.
    /// </summary>
    private IEnumerator Fetch(string path, Fetched result)
    {
        ResmgrNative res = ResmgrNative.Instance;
        ResInfo info = res.GetResInfo(path);
        // The background downloader has this one in hand: wait for it.
        while (info != null && info.state == ResState.ResState_UseRemote_Downing)
        {
            yield return null;
        }

        string url;
        if (info != null && info.state == ResState.ResState_UseDownloaded)
        {
            url = "file://" + CacheFile(info);
            result.tag = "cache";
        }
        else if (info != null && info.state == ResState.ResState_UseRemote)
        {
            url = string.Format("{0}/{1}/{2}", res.remoteurl, info.group, info.name);
            result.tag = "remote";
            info.state = ResState.ResState_UseRemote_Downing;
        }
        else
        {
            url = res.localurl + path;
            result.tag = "local";
        }
        result.info = info;

        WWW www = new WWW(url);
        yield return www;
        result.www = www;
        result.bytes = www.error == null ? www.bytes : null;
        if (result.bytes != null && FileDecompress.IsFileCompress(result.bytes))
        {
            result.bytes = FileDecompress.DecompressFileLZMA(result.bytes);
            result.unpacked = true;
        }

        if (result.tag == "remote")
        {
            if (result.bytes != null)
            {
                res.SaveToCache(info.group + "/" + info.name, result.bytes);
                info.state = ResState.ResState_UseDownloaded;
                res.SaveAllGROUP();
            }
            else
            {
                info.state = ResState.ResState_UseRemote;
            }
        }
        if (result.bytes == null)
        {
            Debug.LogError("resource not loaded: " + url);
        }
    }

    private static string CacheFile(ResInfo info)
    {
        return string.Format("{0}/{1}/{2}", ResmgrNative.Instance.cachepath, info.group, info.name);
    }

    /// <summary>
    /// Whether the resource may come from the package (not downloaded or newer on the server).
    /// </summary>
    private static bool IsPackaged(string path)
    {
        ResInfo info = ResmgrNative.Instance.GetResInfo(path);
        return info == null || info.state == ResState.ResState_UseLocal;
    }

    /// <summary>
    /// The Resources path of a file: without extension.
    /// </summary>
    private static string ResourcesPath(string path)
    {
        int dot = path.LastIndexOf('.');
        return dot > path.LastIndexOf('/') ? path.Substring(0, dot) : path;
    }

    private static string ToText(byte[] bytes)
    {
        string text = Encoding.UTF8.GetString(bytes);
        if (text.Length > 0 && text[0] == '\uFEFF')
        {
            text = text.Substring(1);
        }
        return text;
    }
}
