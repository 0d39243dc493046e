// Stand-in for the Unity engine's WWW (plain replacement, not the real engine): a real HTTP GET on a background task; with no network it ends with an error.
// With the setting WEB_SERVER (such as http://127.0.0.1:8000) the request goes to that server with the address's path and query.
// The game's first look at isDone waits for the answer, so what a run sees does not hang on the machine's speed.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW : IDisposable {
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool done;
		Task request;
		byte[] data = new byte[0];

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { request?.Wait(); return done; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) {
			this.url = url;
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				error = "Cannot connect to destination host";
				done = true;
				return;
			}
			string server = Environment.GetEnvironmentVariable("WEB_SERVER");
			string address = string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
			request = Task.Run(async () => {
				try {
					HttpResponseMessage response = await http.GetAsync(address);
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				} catch (Exception e) {
					error = e.Message;
				}
				done = true;
			});
		}

		public void Dispose() {
			data = new byte[0];
		}

		// A texture the size of the downloaded picture (PNG or JPEG); anything else gives the engine's 8x8 error texture.
		public Texture2D texture {
			get {
				Texture2D t = new Texture2D(8, 8);
				LoadImageIntoTexture(t);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D t) {
			byte[] b = bytes;
			int w = 8, h = 8;
			if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') {
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
			} else if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8) {
				for (int i = 2; i + 9 < b.Length && b[i] == 0xFF; i += 2 + ((b[i + 2] << 8) | b[i + 3])) {
					int m = b[i + 1];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
						h = (b[i + 5] << 8) | b[i + 6];
						w = (b[i + 7] << 8) | b[i + 8];
						break;
					}
				}
			}
			t.Resize(w, h);
		}
	}
}
