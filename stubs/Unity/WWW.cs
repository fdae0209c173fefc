// Stand-in for the Unity engine: WWW does a real HTTP GET in the background. Its texture is a
// placeholder of the downloaded image's size (read from a PNG header).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient();
		volatile bool m_bDone;
		byte[] m_bytes = new byte[0];

		public WWW(string url)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try { m_bytes = await s_client.GetByteArrayAsync(url); }
				catch (Exception e) { error = e.Message; Debug.Log("WWW " + url + ": " + e.Message); }
				m_bDone = true;
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return m_bDone; } }
		public string error { get; private set; }

		public Texture2D texture
		{
			get
			{
				bool bPng = m_bytes.Length >= 24 && m_bytes[1] == 'P' && m_bytes[2] == 'N' && m_bytes[3] == 'G';
				int nWidth = bPng ? BigEndian(16) : 8, nHeight = bPng ? BigEndian(20) : 8;
				return new Texture2D(nWidth, nHeight) { name = url };
			}
		}

		int BigEndian(int offset)
		{
			return (m_bytes[offset] << 24) | (m_bytes[offset + 1] << 16) | (m_bytes[offset + 2] << 8) | m_bytes[offset + 3];
		}

		// Escapes as a form value: a space becomes '+'.
		public static string EscapeURL(string s, Encoding e) { return HttpUtility.UrlEncode(s, e); }
	}
}
