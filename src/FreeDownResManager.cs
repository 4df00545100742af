/*
 * Downloads queued resources one at a time on a background thread while the game runs. StartThread
 * launches ThreadMethod, which polls every 20 ms and passes the next queued ResInfo to Down
 * whenever no download is in flight. Down checks the resource's state, looks up its asset entry,
 * marks it as downloading and starts an HttpHelper request. The response and read callbacks stream
 * the body into a cache file through a WebReqState, decompress it when needed, and then update the
 * resource state. The isDowning flag is the handshake between the polling loop and those
 * callbacks, so a path that never clears it stalls the queue.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

public class FreeDownResManager
{
	/// <summary>
	/// Lazily created singleton returned by GetInstance; the callbacks reach the shared flag
	/// through it.
	/// </summary>
	private static FreeDownResManager ins;
    /// <summary>
    /// 是否正在下载
    /// </summary>
    public bool isDowning = false;
    /// <summary>
    /// Asset table entry for the resource most recently handled by Down.
    /// </summary>
    private Table_AssetInfo ass;

    public bool IsDowning
    {
        get { return isDowning; }
        set { isDowning = value; }
    }

    //待下载资源列表
    public System.Collections.Generic.Queue<LocalVersion.ResInfo> downList = new System.Collections.Generic.Queue<LocalVersion.ResInfo>();
    /// <summary>
    /// Queue size recorded by StartThread; it is the denominator of the progress text.
    /// </summary>
    public int totalCount = 0;

    /// <summary>
    /// Progress text as "done/total". With totalCount 10 and 3 items still queued, ThreadMethod
    /// writes "7/10".
    /// </summary>
    public string filedownProgress = string.Empty;

    /// <summary>
    /// Resource name with its first four characters (the length of "Res/") removed, used as the
    /// asset table key. For example, "Res/ui/a.ab" becomes "ui/a.ab".
    /// </summary>
    private string pathHandlerBack = string.Empty;
    public static FreeDownResManager GetInstance()
    {
        if (ins == null)
        {
            ins = new FreeDownResManager();
        }
        return ins;
    }
	
	/// <summary>
	/// Fill downList before calling this, because the thread ends as soon as it finds the queue
	/// empty and nothing downloading.
	/// </summary>
	public void StartThread()
    {
        System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadMethod));
        thread.Start();
        totalCount = downList.Count;
        filedownProgress = string.Format("{0}/{1}", "0", totalCount);
    }

    private void ThreadMethod()
    {
        while (true)
        {
            // Dequeue only when no download is active, so only one HttpHelper request runs at a
            // time.
            if (!isDowning && downList.Count > 0)
            {
                Down(downList.Dequeue());
            }
            filedownProgress = string.Format("{0}/{1}", totalCount -downList.Count, totalCount );
            System.Threading.Thread.Sleep(20);    
            // Exit only when the queue is empty and the last download has cleared the flag, so
            // SaveAllGROUP runs after the final file is written.
            if (downList.Count <= 0 && !isDowning)
            {
                ResmgrNative.Instance.SaveAllGROUP();
                break;
            }
        }
    }

	/// <summary>
	/// 下载单项资源
	/// </summary>
	/// <param name="s">资源引索.</param>
	public void Down( LocalVersion.ResInfo s)
    {
        // Locks on the resource object itself, so this check and the state change below cannot
        // interleave with other code that locks the same ResInfo.
        lock (s)
        {
            // 状态为Downding（主线下载）时跳过该资源
            if (s != null && s.state == LocalVersion.ResState.ResState_UseRemote_Downing)
            {
				Debug.Log("主线程下载，分线程跳过");
				FreeDownResManager.GetInstance().IsDowning = false;
                return;
            }

            // Only resources in the UseRemote state are downloaded. Any other state just clears
            // the flag so the loop moves on.
            if (s != null && s.state == LocalVersion.ResState.ResState_UseRemote)
            {
				pathHandlerBack = s.name.Remove(0,"Res/".Length);
                ass = TableManager.GetAssetInfo(pathHandlerBack);
                // With no table entry, the resource is skipped and left in UseRemote.
                if (ass == null)
                {
					Debug.Log("not found:" + pathHandlerBack);
					FreeDownResManager.GetInstance().IsDowning = false;
                    return;
                }
                // The resource is marked Downing before the request starts, so a main-thread
                // download sees it as taken.
                s.state = LocalVersion.ResState.ResState_UseRemote_Downing;
                HttpHelper helper = new HttpHelper(s,ass);
                helper.AsyDownLoad();
			}
		else
		{
				FreeDownResManager.GetInstance().IsDowning = false;
		}

        }
    }
    #region

	/// <summary>
	/// Per-download state shared by the read callbacks: a 1024-byte buffer, the response and its
	/// stream, and the cache file being written.
	/// </summary>
	internal class WebReqState
	{
		public const int BufferSize = 1024;
        public string pathFile;
        public byte[] Buffer;
		public Stream OrginalStream;
		public HttpWebResponse WebResponse;
		public FileStream fs;
        private LocalVersion.ResInfo info;
        public WebReqState(LocalVersion.ResInfo i, Table_AssetInfo fo)
		{

			try
			{
                info = i;
				Buffer = new byte[BufferSize];
                string item = string.Empty;
                // When isCompress is 1 the bytes go straight to the final cache name. Otherwise
                // they go to the same name with "1" appended, for example "a.ab" becomes "a.ab1",
                // and ReadDataCallback later decompresses that into the plain name.
                if (fo.isCompress == 1)
                {
                    item = string.Format("{0}/{1}/{2}", ResmgrNative.Instance.cachepath, info.group, info.name);
                }
                else
                {
                    item = string.Format("{0}/{1}/{2}1", ResmgrNative.Instance.cachepath, info.group, info.name);
                }
                pathFile = item;
                string path = System.IO.Path.GetDirectoryName(item);
				ResmgrNative.Instance.CreateDirectory(path);
				if (File.Exists(item))
				{
					File.Delete(item);
				}
				fs = new FileStream(item, FileMode.Create);
			}
			catch (Exception e)
			{
				// On failure fs stays null and the error is only logged.
				UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
			}
		}
	}

	/// <summary>
	/// Downloads one resource. The constructor sets IsDowning, so the polling loop waits until a
	/// callback or error path clears it.
	/// </summary>
	public class HttpHelper
	{
		private LocalVersion.ResInfo info;
        private Table_AssetInfo asset;
		public HttpHelper(LocalVersion.ResInfo i,Table_AssetInfo ass)
		{
			info = i;
            asset = ass;
            FreeDownResManager.GetInstance().IsDowning = true;
        }
		
		/// <summary>
		/// Splits group and name on both '/' and '\' and returns true if any segment is exactly
		/// "..". For example "a/../b" gives true, while "a..b" gives false.
		/// </summary>
		private bool HasParentSegment()
		{
			string[] values = { Convert.ToString(info.group), info.name };
			foreach (string value in values)
			{
				if (string.IsNullOrEmpty(value))
				{
					continue;
				}
				foreach (string part in value.Split('/', '\\'))
				{
					if (part == "..")
					{
						return true;
					}
				}
			}
			return false;
		}

		public void AsyDownLoad()
		{
			if (HasParentSegment())
			{
				UnityEngine.Debug.LogError("invalid resource path:" + info.name);
				FreeDownResManager.GetInstance().IsDowning = false;
				return;
			}
			try
			{
                string url = string.Format("{0}/{1}/{2}", ResmgrNative.Instance.remoteurl, info.group, info.name);
                HttpWebRequest http = WebRequest.Create(url) as HttpWebRequest;
				// The response arrives on a thread-pool thread in ResponseCallback, and this
				// method returns immediately.
				http.BeginGetResponse(new AsyncCallback(ResponseCallback), http);
			
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
				FreeDownResManager.GetInstance().IsDowning = false;
			}
		}

        /// <summary>
        /// Blocking variant of the same download: it uses the same path check and target naming,
        /// copies the body in 1024-byte chunks and decompresses when isCompress is 0. It does not
        /// change info.state.
        /// </summary>
        public void NotAsyDownLoad()
        {
            if (HasParentSegment())
            {
                UnityEngine.Debug.LogError("invalid resource path:" + info.name);
                FreeDownResManager.GetInstance().IsDowning = false;
                return;
            }
            string url = string.Format("{0}/{1}/{2}", ResmgrNative.Instance.remoteurl, info.group, info.name);
            string path = string.Empty;
            if (asset.isCompress == 1)
            {
                path = string.Format("{0}/{1}/{2}", ResmgrNative.Instance.cachepath, info.group, info.name);
            }
            else 
            {
                path = string.Format("{0}/{1}/{2}1", ResmgrNative.Instance.cachepath, info.group, info.name);
            }
			
			try
			{
				HttpWebRequest req = (HttpWebRequest) WebRequest.Create(url);
				HttpWebResponse res = (HttpWebResponse) req.GetResponse();
				long totalBytes = res.ContentLength;
				using (Stream stream = res.GetResponseStream())
				{
					string mPath = Path.GetDirectoryName(path);
					ResmgrNative.Instance.CreateDirectory(mPath);
					if (File.Exists(path))
					{
						File.Delete(path);
					}
                    using (Stream fs = new FileStream(path, FileMode.Create))
                    {
						long length = 0;
						byte[] buffer = new byte[1024];
						int chunk = stream.Read(buffer, 0, buffer.Length);
						while (chunk > 0)
						{
							length += chunk;
							fs.Write(buffer, 0, chunk);
							chunk = stream.Read(buffer, 0, buffer.Length);
							UnityEngine.Debug.Log(length);
						}
						// Rewinds the file so decompression reads the downloaded bytes from the
						// start.
						fs.Position = 0;
                        if (asset.isCompress == 0)
                        {
                            FileDecompress.DecompressFileFreeDown(fs, string.Format("{0}/{1}/{2}", ResmgrNative.Instance.cachepath, info.group, info.name));
                        }
						
                        FreeDownResManager.GetInstance().IsDowning = false;
					}
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
                FreeDownResManager.GetInstance().IsDowning = false;
			}
        }
		private void ResponseCallback(IAsyncResult ar)
		{
			try
			{
				HttpWebRequest request = ar.AsyncState as HttpWebRequest;
				if (request == null)
				{
					return;
				}

                HttpWebResponse myHttpWebResponse = request.EndGetResponse(ar) as HttpWebResponse;
                // A non-OK status closes the response and returns without creating a file or
                // changing the state.
                if (myHttpWebResponse.StatusCode != HttpStatusCode.OK)
				{
                    myHttpWebResponse.Close();
					UnityEngine.Debug.LogError("close()");
					return;
				}
				
				// Creating the state object opens (and truncates) the target cache file.
				WebReqState state = new WebReqState(info,asset);
                state.WebResponse = myHttpWebResponse;

                Stream responseStream = myHttpWebResponse.GetResponseStream();
				state.OrginalStream = responseStream;
				// Starts a chain of reads: each ReadDataCallback writes a chunk and queues the
				// next read until the stream ends.
				responseStream.BeginRead(state.Buffer, 0, WebReqState.BufferSize,
					new AsyncCallback(ReadDataCallback), state);
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
				// On failure the state goes back to UseRemote so a later Down call can pick the
				// resource up again.
				info.state = LocalVersion.ResState.ResState_UseRemote;
                FreeDownResManager.GetInstance().IsDowning = false;
			}
		}
		
		private void ReadDataCallback(IAsyncResult ar)
		{
			try
			{
                WebReqState state = ar.AsyncState as WebReqState;
				
				// EndRead returns 0 once the response body is exhausted, which takes the
				// completion branch below.
				int read = state.OrginalStream.EndRead(ar);
				if (read > 0)
				{
					state.fs.Write(state.Buffer, 0, read);
					state.fs.Flush();
					// Reusing the same buffer is safe because the previous chunk has already been
					// written and flushed.
					state.OrginalStream.BeginRead(state.Buffer,
						0,
						1024,
												  new AsyncCallback(ReadDataCallback),
						state);
				}
				else
				{
					// Rewinds so FileDecompress reads the downloaded file from its first byte.
					state.fs.Position = 0;
                    if (asset.isCompress == 0)
                    {
                        FileDecompress.DecompressFileFreeDown(state.fs, string.Format("{0}/{1}/{2}", ResmgrNative.Instance.cachepath, info.group, info.name));
                    }
						
					state.fs.Close();
					state.OrginalStream.Close();
					state.WebResponse.Close();

					// The resource is marked downloaded only after the file, stream and response
					// are closed.
					info.state = LocalVersion.ResState.ResState_UseDownloaded;
                    FreeDownResManager.GetInstance().IsDowning = false;
				}
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError(e.Message + "\n" + e.StackTrace);
				info.state = LocalVersion.ResState.ResState_UseRemote;
                FreeDownResManager.GetInstance().IsDowning = false;
			}
		}
	}
#endregion



}
