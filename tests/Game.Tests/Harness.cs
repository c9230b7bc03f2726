// HARNESS READY
// The shared harness: a fresh game (every static of Game and Stubs reset) against a fresh server
// stand-in on a free port, driven frame by frame through UnityHost.Engine in real time.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Harness : IDisposable
{
	public GameServer.Server Server;
	public string DataDir, ServerDir, DeviceId;
	public int Port;
	bool ownServer, ownData;
	Stopwatch clock = Stopwatch.StartNew();

	// data: a save folder to reuse (kept); server: one to share (not stopped); noServer: nothing listens.
	public Harness(string device = null, string data = null, string lang = "en", string country = "US", GameServer.Server server = null, bool noServer = false)
	{
		DeviceId = device ?? "dev" + Guid.NewGuid().ToString("N").Substring(0, 12);
		ownData = data == null;
		DataDir = data ?? NewDir();
		if(noServer) {
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
		}
		else if(server != null) Port = (Server = server).Port;
		else {
			ownServer = true;
			Server = new GameServer.Server(ServerDir = NewDir());
			Port = Server.Start(0);
		}
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + Port);
		Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
		Environment.SetEnvironmentVariable("GAME_DEVICE_ID", DeviceId);
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", lang);
		Environment.SetEnvironmentVariable("GAME_COUNTRY", country);
		Environment.SetEnvironmentVariable("GAME_SIGNIN_ACCOUNT", null);
		Environment.SetEnvironmentVariable("GAME_FRIEND", null);
		Restart();
	}

	public static string NewDir()
	{
		string d = Path.Combine(Path.GetTempPath(), "gt_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(d);
		return d;
	}

	// Starts the game again from the logo with the same settings (same player, same server).
	public void Restart()
	{
		if(MainApp.net != null) MainApp.net.Disconnect();
		foreach(Assembly a in new Assembly[] { typeof(MainApp).Assembly, typeof(Engine).Assembly }) {
			foreach(System.Type t in a.GetTypes()) {
				if(t.IsGenericTypeDefinition || t.Name.StartsWith("<")) continue;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
				if(t.TypeInitializer == null) continue;
				// Reflection runs a type initializer only once; a call emitted in IL runs it again.
				DynamicMethod m = new DynamicMethod("cctor", null, System.Type.EmptyTypes, t.Module, true);
				ILGenerator il = m.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				m.Invoke(null, null);
			}
		}
		Engine.Start(0);
	}

	public static MainApp App { get { return MainApp.getInstance; } }
	public int State { get { return App.nGameState; } }
	public int Scene { get { return App.nScene; } }
	public string Screen { get { return Engine.ScreenText(); } }
	public bool Shows(string part) { return Screen.Contains(part); }

	// Frames in real time (the game's timers read the wall clock): ~33 ms each.
	public void Step(int frames = 1)
	{
		for(int i = 0; i < frames; i++) {
			Engine.Step();
			int ms = 33 - (int)clock.ElapsedMilliseconds;
			if(ms > 0) Thread.Sleep(ms);
			clock.Restart();
		}
	}

	public bool Until(Func<bool> cond, int maxFrames = 150)
	{
		for(int i = 0; i < maxFrames; i++) {
			if(cond()) return true;
			Step();
		}
		return cond();
	}

	public void Tap(int x, int y)
	{
		Engine.Press(x, y);
		Step();
		Engine.Release(x, y);
		Step();
	}

	public void Drag(int x0, int y0, int x1, int y1, int steps = 5)
	{
		Engine.Press(x0, y0);
		Step();
		for(int i = 1; i <= steps; i++) {
			Engine.Drag(x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps);
			Step();
		}
		Engine.Release(x1, y1);
		Step();
	}

	// Types into the on-screen keyboard once it is open.
	public bool Type(string text)
	{
		return Until(() => Engine.Type(text), 30);
	}

	// Title (once logged in) → tap → name entry on a first run → the daily gift popup when the
	// server says a new day → the main menu.
	public void ToMainMenu(string name = "Tester")
	{
		Assert.True(Until(() => State == 1 && MainApp.bLogin, 300), "no login on the title");
		Step(2);
		Tap(512, 300);
		Assert.True(Until(() => State == 2 && Scene == 1, 150), "no main menu");
		if(!DataInfo.getInstance.m_bIdInput) {
			Assert.True(Until(() => State == 21 && Scene == 1, 30), "no name entry");
			Step(2);
			Tap(500, 430);
			Assert.True(Type(name), "no keyboard");
			Step(2);
			Tap(450, 510);
		}
		if(Until(() => Shows("Daily Gifts!"), 60)) {
			Step(2);
			Tap(470, 410);
		}
		Assert.True(Until(() => State == 2 && App.nPopupState == 0 && !Shows("Daily Gifts!") && Shows("bt_adventage"), 90), "not on the main menu: " + State + "\n" + Screen);
		Step(5);
	}

	public void Dispose()
	{
		Engine.Quit = true;
		Engine.Running = false;
		MainApp.net.Disconnect();
		if(ownServer) Server.Stop();
		foreach(string d in new string[] { ownData ? DataDir : null, ServerDir }) {
			try { if(d != null) Directory.Delete(d, true); } catch(IOException) { }
		}
	}
}
