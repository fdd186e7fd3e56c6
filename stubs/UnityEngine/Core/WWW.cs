// Stand-in for the Unity engine: WWW (real HTTP GET/POST through HttpClient, file:// reads) and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error, m_Text;
		Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		readonly System.Threading.CancellationTokenSource m_Cancel = new System.Threading.CancellationTokenSource();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			var hs = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) Task.Run(() => ReadFile(url));
			else Task.Run(() => Fetch(url, postData, hs));
		}

		void ReadFile(string url)
		{
			try
			{
				var path = Uri.UnescapeDataString(url.Substring("file://".Length));
				if (!File.Exists(path) && path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { m_Error = "Couldn't open file " + url + ": " + e.Message; }
			m_Done = true;
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (var client = new HttpClient())
				{
					var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null) req.Content = new ByteArrayContent(postData);
					foreach (var h in headers)
					{
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value))
						{
							if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
							req.Content.Headers.Remove(h.Key);
							req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
					if (postData != null && req.Content.Headers.ContentType == null)
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (var resp = await client.SendAsync(req, m_Cancel.Token).ConfigureAwait(false))
					{
						var hd = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						hd["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (var h in resp.Headers) hd[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (var h in resp.Content.Headers) hd[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						m_Headers = hd;
						if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (Exception e) { m_Error = e is TaskCanceledException ? "Aborted" : e.InnerException != null ? e.InnerException.Message : e.Message; }
			m_Done = true;
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public override bool keepWaiting { get { return !m_Done; } }
		/// <summary>
		/// Reports only 0 until the request ends and 1 after it, unlike Unity, whose progress rises
		/// through the fractions in between.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public float uploadProgress { get { return m_Done ? 1f : 0f; } }
		public int bytesDownloaded { get { return m_Done ? m_Bytes.Length : 0; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text
		{
			get
			{
				if (!m_Done) return "";
				if (m_Text == null)
				{
					int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
					m_Text = Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
				}
				return m_Text;
			}
		}
		public Dictionary<string, string> responseHeaders { get { return m_Done ? m_Headers : new Dictionary<string, string>(); } }
		/// <summary>
		/// Always null in this stub, unlike Unity, which builds an AssetBundle from the downloaded
		/// data.
		/// </summary>
		public AssetBundle assetBundle { get { return null; } }
		/// <summary>
		/// Always null in this stub, unlike Unity, which builds a Texture2D from the downloaded
		/// data.
		/// </summary>
		public Texture2D texture { get { return null; } }
		public ThreadPriority threadPriority { get; set; }
		public void Dispose() { if (!m_Done) m_Cancel.Cancel(); }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		/// <summary>
		/// The Encoding argument is ignored and UTF-8 is always used, unlike Unity, which escapes
		/// with the given encoding.
		/// </summary>
		public static string EscapeURL(string s, Encoding e) { return s == null ? null : WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e) { return s == null ? null : WebUtility.UrlDecode(s); }
		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which reuses a cached copy
		/// of the same version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		/// <summary>
		/// The Encoding argument is dropped, unlike Unity, which encodes the value with it.
		/// </summary>
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
