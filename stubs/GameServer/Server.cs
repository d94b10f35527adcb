// Stand-in for the game's web API: an HttpListener on 127.0.0.1 that answers every
// URL the scripts call, keeps what it is sent and prints each request. The wheel-game and gacha lists
// come from JSON files in its data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		readonly HttpListener listener = new HttpListener();
		readonly string dataFolder;
		readonly Dictionary<string, string> users = new Dictionary<string, string>();	// device -> serial
		readonly Dictionary<string, int> lineSends = new Dictionary<string, int>();	// device/type -> count
		public readonly List<KeyValuePair<string, Dictionary<string, string>>> Requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public Server(int port, string dataFolder)
		{
			this.dataFolder = dataFolder;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		// The requests to a path ending in name, with their fields.
		public List<Dictionary<string, string>> Received(string name)
		{
			lock (Requests) {
				return Requests.Where(r => r.Key.EndsWith(name)).Select(r => r.Value).ToList();
			}
		}

		void Serve()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;
				}
				try {
					Answer(context);
				} catch (Exception e) {
					Console.Error.WriteLine(e);
					context.Response.StatusCode = 500;
					context.Response.Close();
				}
			}
		}

		void Answer(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath;
			string body;
			using (var reader = new StreamReader(context.Request.InputStream)) {
				body = reader.ReadToEnd();
			}
			var fields = new Dictionary<string, string>();
			foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				var kv = pair.Split('=', 2);
				fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
			}
			lock (Requests) {
				Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(path, fields));
			}
			Console.WriteLine("server: " + path + " " + string.Join(" ", fields.Select(f => f.Key + "=" + f.Value)));
			string device;
			fields.TryGetValue("device_id", out device);
			string reply = null;
			switch (path.Substring(path.LastIndexOf("/rest/") + 1)) {
			case "rest/user/loadWheelGameList":
				reply = File.ReadAllText(Path.Combine(dataFolder, "wheel_game_list.json"));
				break;
			case "rest/user/loadGaccaList":
				reply = File.ReadAllText(Path.Combine(dataFolder, "gacca_list.json"));
				break;
			case "rest/user/register":
				lock (users) {
					if (!users.ContainsKey(device)) {
						users[device] = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
					}
					reply = UserJson(device);
				}
				break;
			case "rest/user/login":
				lock (users) {
					reply = users.ContainsKey(device) ? UserJson(device) : null;
				}
				break;
			case "rest/line/sendMessage":
				lock (lineSends) {
					var key = device + "/" + fields["type"];
					int count;
					lineSends.TryGetValue(key, out count);
					lineSends[key] = ++count;
					reply = JsonSerializer.Serialize(new Dictionary<string, int> { { "count", count } });
				}
				break;
			case "rest/history/insertUserAction":
			case "rest/history/insertUserItems":
			case "rest/history/insertUserDailyHistory":
				reply = "{\"result\":1}";
				break;
			}
			context.Response.StatusCode = reply == null ? 404 : 200;
			var bytes = Encoding.UTF8.GetBytes(reply ?? "{}");
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		string UserJson(string device)
		{
			return JsonSerializer.Serialize(new Dictionary<string, string> { { "id", users[device] }, { "device_id", device } });
		}
	}
}
