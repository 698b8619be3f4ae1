// Stand-in for the Unity engine: WWW (real HTTP with System.Net.Http on a background task, and file:// reads) and WWWForm.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	// A request starts in the constructor and runs on a background task. isDone turns true when it
	// ends; then error is null on success or says what went wrong ("404 Not Found", "Couldn't
	// connect to host", a file message ...). Reading text/bytes/texture/assetBundle before the end
	// waits for it (the engine would throw; waiting keeps callers that read early working).
	// The coroutine scheduler waits on a yielded WWW through its isDone.
	public sealed class WWW : IDisposable
	{
		/// <summary>
		/// Requests here give up after 60 seconds and finish with the error "Timed out"; Unity's
		/// WWW sets no time limit of its own.
		/// </summary>
		static readonly HttpClient s_Http = new HttpClient(new SocketsHttpHandler { AutomaticDecompression = System.Net.DecompressionMethods.All }) { Timeout = TimeSpan.FromSeconds(60) };

		// How long a read of text/bytes waits for an unfinished request before giving up.
		public static TimeSpan blockingReadTimeout = TimeSpan.FromSeconds(60);

		readonly string m_Url;
		readonly string m_Source;
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		readonly ManualResetEventSlim m_Finished = new ManualResetEventSlim(false);
		readonly Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		volatile bool m_Done;
		volatile float m_Progress;
		volatile string m_Error;
		byte[] m_Bytes;
		long m_Downloaded;
		long m_Size = -1;
		string m_Text;
		AssetBundle m_AssetBundle;
		bool m_Disposed;
		// For LoadFromCacheOrDownload: where a finished download is stored.
		string m_CachePath;

		public WWW(string url) : this(url, null, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null, form != null ? form.headers : null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null, null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers), null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null) { }

		WWW(string url, byte[] postData, Dictionary<string, string> headers, string cachePath) : this(url, postData, headers, cachePath, null) { }

		// readFrom: where the bytes really come from when it is not url (a cached copy).
		WWW(string url, byte[] postData, Dictionary<string, string> headers, string cachePath, string readFrom)
		{
			m_Url = url ?? "";
			m_Source = readFrom ?? m_Url;
			m_CachePath = cachePath;
			threadPriority = ThreadPriority.Normal;
			Task.Run(() => Run(postData, headers));
		}

		static Dictionary<string, string> ToDictionary(Hashtable headers)
		{
			if (headers == null) return null;
			var d = new Dictionary<string, string>();
			foreach (DictionaryEntry e in headers) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
			return d;
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Progress; } }
		public int size { get { return (int)m_Size; } }
		/// <summary>
		/// The value is stored but has no effect on the request, while Unity uses it to set how
		/// much time background loading gets.
		/// </summary>
		public ThreadPriority threadPriority { get; set; }

		public string error
		{
			get
			{
				// Like the engine, error is null while the request runs.
				return m_Done ? m_Error : null;
			}
		}

		public byte[] bytes
		{
			get
			{
				WaitDone();
				return m_Bytes ?? new byte[0];
			}
		}

		public string text
		{
			get
			{
				WaitDone();
				if (m_Text == null) m_Text = Decode(m_Bytes);
				return m_Text;
			}
		}

		// The response as an image: a Texture2D named after the url's file (without extension), sized
		// from the PNG/JPEG header when there is one.
		public Texture2D texture
		{
			get
			{
				WaitDone();
				Texture2D t = new Texture2D(2, 2);
				t.name = NameFromUrl();
				if (m_Bytes != null) t.LoadImage(m_Bytes);
				return t;
			}
		}

		// The response read as a stand-in bundle (see AssetBundle.cs); the same bundle on every read.
		public AssetBundle assetBundle
		{
			get
			{
				WaitDone();
				if (m_AssetBundle == null && m_Error == null && m_Bytes != null)
					m_AssetBundle = AssetBundle.CreateFromMemoryImmediate(m_Bytes, NameFromUrl());
				return m_AssetBundle;
			}
		}

		public void Dispose()
		{
			if (m_Disposed) return;
			m_Disposed = true;
			if (!m_Done) m_Cancel.Cancel();
		}

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		/// <summary>
		/// The encoding argument is ignored and the text is always escaped as UTF-8, while Unity
		/// escapes it with the given encoding.
		/// </summary>
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			if (s == "") return "";
			// Form encoding as the engine does: space becomes '+'.
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		string NameFromUrl()
		{
			string path = m_Url;
			int q = path.IndexOfAny(new[] { '?', '#' });
			if (q >= 0) path = path.Substring(0, q);
			path = path.TrimEnd('/');
			int slash = path.LastIndexOfAny(new[] { '/', '\\' });
			string file = slash >= 0 ? path.Substring(slash + 1) : path;
			return Path.GetFileNameWithoutExtension(file);
		}

		static string Decode(byte[] data)
		{
			if (data == null || data.Length == 0) return "";
			int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(data, start, data.Length - start);
		}

		void WaitDone()
		{
			if (m_Done) return;
			if (!m_Finished.Wait(blockingReadTimeout))
				Debug.LogWarning("WWW: " + m_Url + " is still downloading.");
		}

		void Finish(byte[] data, string error)
		{
			m_Bytes = data;
			m_Error = error;
			m_Progress = 1f;
			m_Done = true;
			m_Finished.Set();
		}

		// A file:// url as a local path: "file:///home/x", "file:////home/x", "file:///C:/x" and "file://C:/x" all work.
		internal static string LocalPath(string url)
		{
			string p = url.Substring("file:".Length);
			if (p.StartsWith("//")) p = p.Substring(2);
			if (p.Length >= 3 && p[0] == '/' && char.IsLetter(p[1]) && p[2] == ':') p = p.Substring(1);
			else if (Path.DirectorySeparatorChar == '/')
			{
				p = "/" + p.TrimStart('/');
			}
			int q = p.IndexOf('?');
			if (q >= 0) p = p.Substring(0, q);
			if (!File.Exists(p) && p.IndexOf('%') >= 0)
			{
				string unescaped = Uri.UnescapeDataString(p);
				if (File.Exists(unescaped)) p = unescaped;
			}
			return p;
		}

		async Task Run(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (m_Source.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					string path = LocalPath(m_Source);
					if (!File.Exists(path))
					{
						Finish(null, "Couldn't open file " + path);
						return;
					}
					byte[] data = await File.ReadAllBytesAsync(path, m_Cancel.Token).ConfigureAwait(false);
					m_Size = data.Length;
					Interlocked.Exchange(ref m_Downloaded, data.Length);
					Finish(data, null);
					return;
				}
				if (!m_Source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !m_Source.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					// A bare path is read as a file, as the engine does on some platforms.
					if (File.Exists(m_Source))
					{
						byte[] data = await File.ReadAllBytesAsync(m_Source, m_Cancel.Token).ConfigureAwait(false);
						Finish(data, null);
					}
					else Finish(null, "<url> malformed");
					return;
				}

				using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, m_Source))
				{
					string contentType = null;
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					}
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
					}
					using (HttpResponseMessage response = await s_Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token).ConfigureAwait(false))
					{
						lock (m_ResponseHeaders)
						{
							m_ResponseHeaders["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
							foreach (var h in response.Headers) m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
							foreach (var h in response.Content.Headers) m_ResponseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						}
						long? length = response.Content.Headers.ContentLength;
						if (length.HasValue) m_Size = length.Value;
						MemoryStream ms = new MemoryStream(length.HasValue && length.Value < int.MaxValue ? (int)length.Value : 0);
						using (Stream s = await response.Content.ReadAsStreamAsync(m_Cancel.Token).ConfigureAwait(false))
						{
							byte[] buffer = new byte[81920];
							int n;
							while ((n = await s.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token).ConfigureAwait(false)) > 0)
							{
								ms.Write(buffer, 0, n);
								long total = Interlocked.Add(ref m_Downloaded, n);
								if (length.HasValue && length.Value > 0) m_Progress = Math.Min(0.99f, (float)total / length.Value);
							}
						}
						byte[] body = ms.ToArray();
						if (!response.IsSuccessStatusCode)
						{
							Finish(body, (int)response.StatusCode + " " + response.ReasonPhrase);
							return;
						}
						if (m_CachePath != null)
						{
							try
							{
								Directory.CreateDirectory(Path.GetDirectoryName(m_CachePath));
								File.WriteAllBytes(m_CachePath, body);
							}
							catch (Exception e)
							{
								Debug.LogWarning("WWW: cannot cache " + m_Source + ": " + e.Message);
							}
						}
						Finish(body, null);
					}
				}
			}
			catch (OperationCanceledException)
			{
				Finish(null, m_Disposed ? "Aborted" : "Timed out");
			}
			catch (HttpRequestException e)
			{
				Finish(null, e.InnerException is System.Net.Sockets.SocketException ? "Couldn't connect to host" : e.Message);
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
			}
		}
	}

	public sealed class WWWForm
	{
		readonly List<byte[]> m_Fields = new List<byte[]>();
		readonly List<string> m_Names = new List<string>();
		readonly List<string> m_FileNames = new List<string>();
		readonly List<string> m_Types = new List<string>();
		readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
		bool m_ContainsFiles;

		public WWWForm() { }

		public Dictionary<string, string> headers
		{
			get
			{
				var h = new Dictionary<string, string>();
				h["Content-Type"] = m_ContainsFiles ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				if (m_ContainsFiles)
				{
					for (int i = 0; i < m_Fields.Count; i++)
					{
						string head = "--" + m_Boundary + "\r\nContent-Type: " + m_Types[i] + "\r\nContent-disposition: form-data; name=\"" + m_Names[i] + "\""
							+ (m_FileNames[i] != null ? "; filename=\"" + m_FileNames[i] + "\"" : "") + "\r\n\r\n";
						byte[] hb = Encoding.UTF8.GetBytes(head);
						ms.Write(hb, 0, hb.Length);
						ms.Write(m_Fields[i], 0, m_Fields[i].Length);
						ms.Write(new byte[] { 13, 10 }, 0, 2);
					}
					byte[] end = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
					ms.Write(end, 0, end.Length);
				}
				else
				{
					for (int i = 0; i < m_Fields.Count; i++)
					{
						if (i > 0) ms.WriteByte((byte)'&');
						byte[] kv = Encoding.UTF8.GetBytes(WWW.EscapeURL(m_Names[i]) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(m_Fields[i])));
						ms.Write(kv, 0, kv.Length);
					}
				}
				return ms.ToArray();
			}
		}
	}
}
