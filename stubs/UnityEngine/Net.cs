// Part of the Unity engine stand-in, written for this project (not Unity's code).
/// <summary>WWW and WWWForm: real, asynchronous HTTP (and file://) requests that coroutines can wait for.</summary>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public sealed class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public sealed class WWW : IDisposable {
		static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false });
		internal static int pending;
		readonly string address;
		volatile bool finished;
		byte[] data = Array.Empty<byte>();
		string failure;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			address = url;
			Interlocked.Increment(ref pending);
			List<KeyValuePair<string, string>> fields = form == null ? null : new List<KeyValuePair<string, string>>(form.fields);
			Task.Run(() => Fetch(fields));
		}

		async Task Fetch(List<KeyValuePair<string, string>> fields) {
			try {
				if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
					data = await File.ReadAllBytesAsync(new Uri(address).LocalPath);
				} else {
					using HttpResponseMessage r = fields == null ? await http.GetAsync(address)
						: await http.PostAsync(address, new FormUrlEncodedContent(fields));
					data = await r.Content.ReadAsByteArrayAsync();
					int code = (int)r.StatusCode;
					if (code >= 400) failure = code + " " + (string.IsNullOrEmpty(r.ReasonPhrase) ? r.StatusCode.ToString() : r.ReasonPhrase);
				}
			} catch (Exception e) {
				failure = e.Message;
			} finally {
				finished = true;
				Interlocked.Decrement(ref pending);
			}
		}

		public string url => address;
		public bool isDone => finished;
		public string error => finished ? failure : null;
		public byte[] bytes => finished ? data : Array.Empty<byte>();
		public string text => finished ? Files.Decode(data) : "";
		/// <summary>
		/// Always null in this stub, while Unity builds an AssetBundle from the downloaded bytes.
		/// </summary>
		public AssetBundle assetBundle => null;
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		/// <summary>
		/// Empty in this stub, so a running request carries on, unlike Unity, where disposing
		/// aborts the download.
		/// </summary>
		public void Dispose() { }
	}
}
