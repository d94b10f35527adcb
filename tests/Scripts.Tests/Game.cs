using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets fresh save data and its own game server stand-in on a free loopback port.
public abstract class Game : IDisposable
{
	protected GameServer.Server server;
	protected readonly string data = Path.Combine(Path.GetTempPath(), "hamster-tests-" + Guid.NewGuid().ToString("N"));

	protected Game()
	{
		// The test thread sleeps between frames; web replies need free pool threads meanwhile.
		System.Threading.ThreadPool.SetMinThreads(16, 16);
		Directory.CreateDirectory(data);
		foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"))) {
			File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(data, "playerprefs.json"));
		Environment.SetEnvironmentVariable("AD_VIDEO", null);
		Environment.SetEnvironmentVariable("LINE_INSTALLED", null);
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		StartServer();
	}

	protected void StartServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer.Server(port, data);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
	}

	// Loads a scene as the example does and runs its commands; gives what the game printed.
	protected string Play(string scene, params string[] commands)
	{
		if (scene != null) {
			Scenes.Load(scene);
		}
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try {
			foreach (var command in commands) {
				Program.Command(command);
			}
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	protected static SaveData.Data Save { get { return SaveData.instance.data; } }

	// Starts the next Title scene as a new session would: CommonService runs its Start again.
	protected static void NewSession(bool value = true)
	{
		typeof(Cross.WebService.CommonService).GetField("init", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
	}

	protected static void SavedData(string json)
	{
		PlayerPrefs.SetString("SaveData", json);
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	protected static T Find<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static int Count(string text, string part)
	{
		return (text.Length - text.Replace(part, string.Empty).Length) / part.Length;
	}

	public void Dispose()
	{
		server.Stop();
		Directory.Delete(data, true);
	}
}
