// Stands in for Unity's UnityEngine.WWW: a real HTTP GET on a background thread.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(20) };

		volatile bool finished;
		string err;
		byte[] data;

		public WWW(string url)
		{
			Task.Run(async () => {
				try {
					data = await client.GetByteArrayAsync(url);
				}
				catch(Exception e) {
					err = e.Message;
				}
				finished = true;
			});
		}

		public bool isDone { get { return finished; } }

		// null when the request succeeded (or is not done yet).
		public string error { get { return finished ? err : null; } }

		// The picture is not decoded: a blank texture once the bytes arrived.
		public Texture2D texture
		{
			get { return finished && data != null ? new Texture2D() : null; }
		}
	}
}
