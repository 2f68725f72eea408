// Stand-in for Unity's WWW and WWWForm: HTTP through HttpClient, plain and file:// paths from disk.
// A request completes before the constructor returns (the game busy-waits on isDone in places).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<KeyValuePair<string, byte[]>> files = new List<KeyValuePair<string, byte[]>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		/// <summary>
		/// The encoding argument is ignored and the field is added like any other, whereas Unity's
		/// WWWForm encodes the value with the given encoding.
		/// </summary>
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddBinaryData(string fieldName, byte[] contents) { files.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }

		internal HttpContent Content()
		{
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			var multi = new MultipartFormDataContent();
			foreach (var f in fields) multi.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
			foreach (var f in files) multi.Add(new ByteArrayContent(f.Value), f.Key, f.Key + ".dat");
			return multi;
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get { var t = new Texture2D(1, 1) { name = Path.GetFileName(url) }; t.LoadImage(bytes); return t; }
		}

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					// the timeout per request: a shared HttpClient's Timeout cannot change after its first request
					var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(double.Parse(Engine.Setting("WWW_TIMEOUT", "5"))));
					HttpResponseMessage r = form == null ? client.GetAsync(url, cts.Token).Result : client.PostAsync(url, form.Content(), cts.Token).Result;
					bytes = r.Content.ReadAsByteArrayAsync().Result;
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				else
				{
					string path = url.StartsWith("file://") ? url.Substring(7) : url;
					if (File.Exists(path)) bytes = File.ReadAllBytes(path);
					else error = "Couldn't open file " + path;
				}
			}
			catch (Exception ex) { error = (ex.InnerException ?? ex).Message; }
			isDone = true;
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
		/// <summary>
		/// Does nothing, unlike Unity, where Dispose releases the request.
		/// </summary>
		public void Dispose() { }
	}
}
