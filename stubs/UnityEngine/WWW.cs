// Stand-in for UnityEngine.WWW: a download. A relative URL or a path reads a file under the game server
// stand-in's folder (GAME_SERVER_PATH); http to this machine goes through HttpClient. As a real download, it is done
// at the earliest in the next frame.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable, IAsyncWait
	{
		static readonly HttpClient s_Http = new HttpClient();
		byte[] m_Bytes;
		string m_Error;
		readonly Task m_Task;
		readonly int m_Frame = Time.frameCount;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://127.0.0.1") || url.StartsWith("http://localhost"))
				m_Task = s_Http.GetByteArrayAsync(url).ContinueWith(t => { if (t.IsFaulted) m_Error = t.Exception.InnerException.Message; else m_Bytes = t.Result; });
			else
			{
				string folder = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_SERVER_PATH") ?? "server");
				string file = Path.Combine(folder, url.StartsWith("file://") ? url.Substring(7) : url);
				if (url.Length > 0 && File.Exists(file)) m_Bytes = File.ReadAllBytes(file);
				else m_Error = "404 Not Found: " + url;
			}
		}

		public string url { get; private set; }
		public bool isDone { get { return (m_Task == null || m_Task.IsCompleted) && Time.frameCount > m_Frame; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone ? m_Bytes ?? new byte[0] : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}
}
