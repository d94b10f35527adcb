// Stand-in for the game's web API, started by hand: dotnet run --project stubs/GameServer -- [PORT] [DATA]
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
			new Server(port, data).Start();
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ with data from " + data);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
