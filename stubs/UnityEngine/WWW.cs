// Stands in for the Unity engine: UnityEngine.WWW. file:// URLs are read from disk at construction;
// http:// and https:// are fetched for real with HttpClient (GET, or POST of a WWWForm or bytes),
// started at construction; isDone tells when the answer is in. Reading text or bytes waits for it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly string requestUrl;
		private readonly Task task;
		private byte[] data = new byte[0];
		private string failure;
		private AssetBundle bundle;

		public WWW(string url) : this(url, (HttpContent)null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.Content())
		{
		}

		public WWW(string url, byte[] postData) : this(url, postData == null ? null : new ByteArrayContent(postData))
		{
		}

		private WWW(string url, HttpContent content)
		{
			requestUrl = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile(url.Substring("file://".Length));
				task = Task.CompletedTask;
			}
			else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				task = Fetch(Redirect(url), content);
			else
			{
				ReadFile(url);
				task = Task.CompletedTask;
			}
		}

		private static string Redirect(string url)
		{
			Uri uri = new Uri(url);
			string to;
			// Unlike Unity, which asks the host as given, an authority found in Runtime.Hosts is
			// swapped for its entry, keeping scheme, path and query.
			if (!Runtime.Hosts.TryGetValue(uri.Authority, out to))
				return url;
			return uri.Scheme + "://" + to + uri.PathAndQuery;
		}

		private void ReadFile(string path)
		{
			if (path.Length > 2 && path[0] == '/' && path[2] == ':')
				path = path.Substring(1);
			try
			{
				data = File.ReadAllBytes(path);
			}
			catch (Exception e)
			{
				failure = "Couldn't open file " + path + ": " + e.Message;
			}
		}

		private async Task Fetch(string url, HttpContent content)
		{
			try
			{
				using (HttpResponseMessage response = content == null ? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, content).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					else
						data = body;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		private void Wait()
		{
			try
			{
				task.Wait();
			}
			catch (AggregateException)
			{
			}
		}

		public string url
		{
			get { return requestUrl; }
		}

		public bool isDone
		{
			get { return task.IsCompleted; }
		}

		public float progress
		{
			// Only 0 or 1 here, unlike Unity, whose progress rises through fractions as data
			// arrives.
			get { return task.IsCompleted ? 1f : 0f; }
		}

		public string error
		{
			get
			{
				Wait();
				return failure;
			}
		}

		public byte[] bytes
		{
			get
			{
				Wait();
				return data;
			}
		}

		public string text
		{
			get
			{
				Wait();
				return Encoding.UTF8.GetString(data);
			}
		}

		public Texture2D texture
		{
			get
			{
				Wait();
				// Unlike Unity, which decodes the downloaded image into the texture, this stub
				// always returns an empty 0 by 0 texture.
				return new Texture2D(0, 0) { name = Path.GetFileName(requestUrl) };
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				Wait();
				if (bundle == null && failure == null)
					bundle = AssetBundle.FromBytes(data, Path.GetFileNameWithoutExtension(requestUrl));
				return bundle;
			}
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public void Dispose()
		{
		}
	}
}
