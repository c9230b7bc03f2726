using System;
using Xunit;

public class NetworkMatchTests
{
	static void Dump(Harness h, string tag)
	{
		Console.WriteLine("== " + tag + " state " + h.State + " scene " + h.Scene + " popup " + Harness.App.nPopupState + "\n" + h.Screen);
	}

	[Fact]
	public void Scratch()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu("alice");
			h.Tap(760, 390);
			for(int n = 0; n < 6; n++) {
				h.Until(() => h.State == 55 && h.Scene == 1, 150);
				h.Step(60);
				h.Tap(55 + 76 * n, 125);
				h.Until(() => h.State == 56 && h.Scene == 1, 150);
				h.Step(30);
				if(h.Until(() => h.Shows("\"Review\""), 45)) { h.Tap(322, 420); h.Step(30); }
				h.Tap(740, 490);
				h.Until(() => h.State == 20, 150);
				h.Step(60);
				Dump(h, "battle" + n);
				DateTime t0 = DateTime.Now;
				for(int i = 0; i < 300 && h.State == 20; i++) { h.Tap(50, 120 + 71 * (i / 2 % 2)); if(i % 2 == 0) h.Tap(460, 340); else h.Tap(560, 390); h.Step(10); }
				Console.WriteLine("stage " + n + " took " + (DateTime.Now - t0) + " clear " + DataInfo.getInstance.stageClearValue[0, n] + " state " + h.State);
				if(h.State != 55) Dump(h, "end" + n);
			}
			h.Step(60);
			System.IO.Directory.CreateDirectory("/tmp/h2/save5");
			foreach(string f in System.IO.Directory.GetFiles(h.DataDir)) System.IO.File.Copy(f, "/tmp/h2/save5/" + System.IO.Path.GetFileName(f), true);
		}
	}
}
