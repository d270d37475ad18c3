// Stands in for the Unity engine's WWW, Caching and AssetBundle: a real HTTP GET in the background, a real cache folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Http = new HttpClient();
		static readonly List<Task> s_InFlight = new List<Task>();

		string m_Url;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		volatile bool m_Done;
		long m_Total;
		long m_Received;
		AssetBundle m_Bundle;
		CancellationTokenSource m_Cancel = new CancellationTokenSource();

		public WWW(string url) : this(url, (string)null)
		{
		}

		WWW(string url, string cacheFile)
		{
			m_Url = url;
			Task task = Task.Run(() => Get(cacheFile));
			lock (s_InFlight)
			{
				s_InFlight.Add(task);
			}
		}

		WWW(string url, byte[] cached)
		{
			m_Url = url;
			m_Bytes = cached;
			m_Done = true;
		}

		// "host=127.0.0.1:port[,host2=...]" from UNITY_WWW_HOSTMAP points a host at another.
		static string Mapped(string url)
		{
			string map = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTMAP");
			if (map == null || !url.StartsWith("http"))
			{
				return url;
			}
			UriBuilder b = new UriBuilder(url);
			foreach (string pair in map.Split(',', ';'))
			{
				string[] kv = pair.Split('=');
				if (kv.Length == 2 && (kv[0].Trim() == b.Host || kv[0].Trim() == b.Host + ":" + b.Port))
				{
					string[] hp = kv[1].Trim().Split(':');
					b.Host = hp[0];
					b.Port = hp.Length > 1 ? int.Parse(hp[1]) : 80;
				}
			}
			return b.Uri.ToString();
		}

		async Task Get(string cacheFile)
		{
			try
			{
				if (m_Url.StartsWith("file://"))
				{
					m_Bytes = File.ReadAllBytes(new Uri(m_Url).LocalPath);
				}
				else if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					m_Error = "Cannot resolve destination host";
					return;
				}
				else
				{
					using (HttpResponseMessage r = await s_Http.GetAsync(Mapped(m_Url), HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
					{
						if (!r.IsSuccessStatusCode)
						{
							m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
							return;
						}
						m_Total = r.Content.Headers.ContentLength ?? 0;
						MemoryStream data = new MemoryStream();
						using (Stream s = await r.Content.ReadAsStreamAsync(m_Cancel.Token))
						{
							byte[] buffer = new byte[16384];
							int n;
							while ((n = await s.ReadAsync(buffer, 0, buffer.Length, m_Cancel.Token)) > 0)
							{
								data.Write(buffer, 0, n);
								Interlocked.Add(ref m_Received, n);
							}
						}
						m_Bytes = data.ToArray();
					}
				}
				if (cacheFile != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, m_Bytes);
				}
			}
			catch (Exception e)
			{
				m_Error = e is OperationCanceledException ? "Aborted" : e.Message;
			}
			finally
			{
				m_Done = true;
			}
		}

		// Called each frame: while downloads run, a frame lasts up to its real time, so runs see them finish.
		internal static void Pace()
		{
			Task[] tasks;
			lock (s_InFlight)
			{
				s_InFlight.RemoveAll(t => t.IsCompleted);
				tasks = s_InFlight.ToArray();
			}
			if (tasks.Length > 0)
			{
				Task.WaitAll(tasks, (int)(EngineHost.FrameTime * 1000));
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string file = Caching.FileFor(url, version);
			return File.Exists(file) ? new WWW(url, File.ReadAllBytes(file)) : new WWW(url, file);
		}

		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Total > 0 ? (float)Interlocked.Read(ref m_Received) / m_Total : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Done && m_Error == null)
				{
					m_Bundle = new AssetBundle(m_Bytes);
					m_Bundle.name = m_Url;
				}
				return m_Bundle;
			}
		}

		public void Dispose()
		{
			m_Cancel.Cancel();
		}
	}

	// Versions of downloaded files, kept in UNITY_CACHE_DIR.
	public static class Caching
	{
		static string Folder
		{
			get { return Environment.GetEnvironmentVariable("UNITY_CACHE_DIR") ?? Path.Combine(Path.GetTempPath(), "cowboy-cache"); }
		}

		internal static string FileFor(string url, int version)
		{
			string hash = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url)));
			return Path.Combine(Folder, hash + "_" + version);
		}

		public static bool IsVersionCached(string url, int version)
		{
			return File.Exists(FileFor(url, version));
		}

		public static bool CleanCache()
		{
			if (Directory.Exists(Folder))
			{
				foreach (string f in Directory.GetFiles(Folder))
				{
					File.Delete(f);
				}
			}
			// True is returned in every case, unlike Unity, which returns false when cached files
			// are still in use.
			return true;
		}
	}

	// The downloaded bytes; the scenes inside are built by the host's registered scenes.
	public class AssetBundle : Object
	{
		byte[] m_Bytes;

		internal AssetBundle(byte[] bytes)
		{
			m_Bytes = bytes;
		}

		internal byte[] bytes { get { return m_Bytes; } }
	}
}
