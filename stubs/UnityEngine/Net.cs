// Stand-in for Unity's engine (UnityEngine): WWW, a real HTTP request with the caller's headers as given (Content-Length included), to loopback addresses only; any other host fails with "no network".
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		Task<HttpResponseMessage> task;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		byte[] bytes;
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || !Loopback(uri.Host)) { error = "no network"; isDone = true; return; }
			var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers) {
					if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) {
						req.Content.Headers.Remove(h.Key);
						req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
			task = client.SendAsync(req);
			Engine.requests.Add(this);
		}
		static bool Loopback(string host) {
			if (host == "localhost") return true;
			return IPAddress.TryParse(host.Trim('[', ']'), out IPAddress ip) && IPAddress.IsLoopback(ip);
		}
		internal void Finish() {
			if (isDone) return;
			try {
				if (!task.Wait(TimeSpan.FromSeconds(10))) error = "timeout";
				else {
					HttpResponseMessage r = task.Result;
					bytes = r.Content.ReadAsByteArrayAsync().Result;
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) { error = (e.InnerException ?? e).Message; }
			isDone = true;
		}
		/// <summary>
		/// Dispose does nothing here, while Unity's WWW aborts a request still in progress.
		/// </summary>
		public void Dispose() { }
	}
}
