// Stand-in for the game's server: the console start. Port: the first argument, else
// GAME_SERVER_PORT, else 17470. State folder: GAME_SERVER_DATA. Standard input takes the
// operator's commands, one a line: mail RID TYPE COUNT SENDER TEXT
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			Server server = new Server();
			Console.WriteLine("game server on 127.0.0.1:" + server.Start(string.IsNullOrEmpty(p) ? 17470 : int.Parse(p)));
			string line;
			while ((line = Console.ReadLine()) != null)
				if (line.Trim() != "") Console.WriteLine(server.Command(line));
			Thread.Sleep(Timeout.Infinite);	// no more input: serve on
		}
	}
}
