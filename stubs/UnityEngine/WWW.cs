// Stand-in for UnityEngine.WWW and WWWForm: a real HTTP POST of the form fields. A request for any
// host ending in .example goes to the GAME_SERVER setting (default http://127.0.0.1:8080), keeping
// path and query.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static int pending;
		volatile bool done;
		public string text { get; private set; }
		public string error { get; private set; }

		// Requests still under way, so a host can let them finish between frames.
		public static int Pending { get { return pending; } }

		public WWW(string url, WWWForm form)
		{
			Interlocked.Increment(ref pending);
			Task.Run(() => Post(Redirect(url), form));
		}

		public bool isDone { get { return done; } }

		static string Redirect(string url)
		{
			var uri = new Uri(url);
			if (!uri.Host.EndsWith(".example")) {
				return url;
			}
			var server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8080";
			return server.TrimEnd('/') + uri.PathAndQuery;
		}

		async Task Post(string url, WWWForm form)
		{
			try {
				var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
				text = string.Empty;
			}
			done = true;
			Interlocked.Decrement(ref pending);
		}
	}

	public static class JsonUtility
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			return System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
		}

		public static string ToJson(object obj)
		{
			return System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType(), options);
		}
	}
}
