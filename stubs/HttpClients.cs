// Replacement for the HttpClient plug-in that share_control calls: a real form POST through System.Net.Http
// and a flat JSON object parsed with System.Text.Json, each value as its text.
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace HttpClient {
	public class ResultResponse {
		byte[] body;
		public ResultResponse(byte[] body) { this.body = body; }
		public string GetContent(string charset) { return Encoding.GetEncoding(charset).GetString(body); }
	}
	public class HttpClients {
		public ResultResponse OpenPostUrl(string url, Dictionary<string, string> headers, Dictionary<string, string> param) {
			using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient()) {
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(param) };
				foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>()) request.Headers.Add(header.Key, header.Value);
				return new ResultResponse(client.Send(request).Content.ReadAsByteArrayAsync().Result);
			}
		}
		public Dictionary<string, string> JsonToDict(string json) {
			return JsonDocument.Parse(json).RootElement.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
		}
	}
}
