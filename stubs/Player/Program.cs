// Stands in for the Unity player executable: runs UnityHost.Engine at 30 frames a second and
// plays the commands read from standard input, one a line, each after the previous has finished:
// tap X Y, press X Y, drag X Y, release X Y (virtual 1024x600, origin top left), wait N (frames),
// type TEXT (the on-screen keyboard; waits up to 30 frames for it to open), back, screen, quit.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityHost;

public static class Program
{
	static BlockingCollection<string> lines = new BlockingCollection<string>();
	static int waitFrames;
	static string pending;
	static int tries;

	public static int Main()
	{
		Thread reader = new Thread(delegate() {
			string line;
			while((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		Engine.Start(0);
		Engine.Run(Next);
		// Ends threads the game may have left running (network readers).
		Environment.Exit(0);
		return 0;
	}

	// Called before every frame; false ends the run.
	static bool Next()
	{
		if(waitFrames > 0) {
			waitFrames--;
			return true;
		}
		if(pending != null) return Do(pending);
		string cmd;
		if(!lines.TryTake(out cmd)) return !lines.IsCompleted;
		tries = 0;
		return Do(cmd);
	}

	static bool Do(string cmd)
	{
		pending = null;
		string[] w = cmd.Trim().Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1] : "";
		string[] a = arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch(w[0]) {
		case "tap":
			Engine.Press(int.Parse(a[0]), int.Parse(a[1]));
			pending = "release " + arg;
			break;
		case "press":
			Engine.Press(int.Parse(a[0]), int.Parse(a[1]));
			break;
		case "drag":
			Engine.Drag(int.Parse(a[0]), int.Parse(a[1]));
			break;
		case "release":
			Engine.Release(int.Parse(a[0]), int.Parse(a[1]));
			break;
		case "wait":
			waitFrames = int.Parse(a[0]);
			break;
		case "type":
			if(!Engine.Type(arg)) {
				if(++tries < 30) pending = cmd;
				else Console.WriteLine("type: no keyboard is open");
			}
			break;
		case "back":
			Engine.Back();
			break;
		case "screen":
			Console.Write(Engine.ScreenText());
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + cmd);
			break;
		}
		return true;
	}
}
