// Jobs 14-18 on the main menu: attendance, rankings, board, video ad, share/store/review.
using System;
using System.IO;
using GameServer;
using Xunit;

public class MenuTests
{
	// What the Java-side and web-view stand-ins print while act runs.
	internal static string Printed(Action act)
	{
		TextWriter o = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(o); }
		return w.ToString();
	}

	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(3);
	}

	// Day 1 gives 3 of item 0; the next weekday by the server gives day 2's reward, 3 of item 1; a
	// missed day starts again from day 1. The earlier day is the weekday the game itself saved,
	// moved back and saved again by the game.
	[Fact]
	public void AttendanceRewardOnNewDay()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			Assert.Equal(3, DataInfo.getInstance.getHaveItem(0));
			Assert.Equal(0, DataInfo.getInstance.m_nSuccessiveAttendance);
			DataInfo.getInstance.m_nAttendanceWeekDay = (DataInfo.getInstance.m_nAttendanceWeekDay + 5) % 7 + 1;
			Harness.App.saveAttendanceData();
			h.Restart();
			h.ToMainMenu();
			Assert.Equal(1, DataInfo.getInstance.m_nSuccessiveAttendance);
			Assert.Equal(3, DataInfo.getInstance.getHaveItem(1));
			DataInfo.getInstance.m_nAttendanceWeekDay = (DataInfo.getInstance.m_nAttendanceWeekDay + 3) % 7 + 1;
			Harness.App.saveAttendanceData();
			h.Restart();
			h.ToMainMenu();
			Assert.Equal(0, DataInfo.getInstance.m_nSuccessiveAttendance);
			Assert.Equal(6, DataInfo.getInstance.getHaveItem(0));
		}
	}

	// After the attendance check the friends' installs the server counted pay 5 cash each, once.
	[Fact]
	public void FriendInviteReward()
	{
		string dir = Harness.NewDir();
		Store s = Store.Load(dir);
		s.Create("invdev").Invites = 2;
		s.Save();
		Server srv = new Server(dir);
		srv.Start(0);
		try {
			using(Harness h = new Harness(device: "invdev", server: srv)) {
				h.ToMainMenu();
				DataInfo.getInstance.SetTutoRial(true);
				Harness.App.saveConfiguration();
				h.Restart();
				Assert.True(h.Until(() => h.State == 1 && MainApp.bLogin, 300));
				h.Step(2);
				h.Tap(512, 300);
				Assert.True(h.Until(() => h.Shows("invitation.\\n       10 Elroro"), 90), h.Screen);
				h.Step(2);
				Tap(h, 512, 410);
				Assert.Equal(10, DataInfo.getInstance.getCash());
				h.Step(5);
				Assert.Equal(0, Store.Load(dir).ByDevice("invdev").Invites);
			}
		} finally {
			srv.Stop();
			Directory.Delete(dir, true);
		}
	}

	// Both lists come from the stored accounts (by RP and by gold), and a drag scrolls them.
	[Fact]
	public void RankListsShowStoredAccounts()
	{
		string dir = Harness.NewDir();
		Store s = Store.Load(dir);
		for(int i = 0; i < 6; i++) {
			Account a = s.Create("rank" + i);
			a.Name = "R" + i;
			a.Rp = 1600 + i * 10;
			a.Gold = 1000 * (6 - i);
		}
		s.Save();
		Server srv = new Server(dir);
		srv.Start(0);
		try {
			using(Harness h = new Harness(server: srv)) {
				h.ToMainMenu("Me");
				Assert.True(h.Until(() => h.Shows("text \"R5\" 236,212"), 60), h.Screen);
				h.Drag(300, 500, 300, 220);
				Assert.True(h.Until(() => h.Shows("text \"Me\" "), 30) && !h.Shows("text \"R5\" 236,212"), h.Screen);
				Tap(h, 380, 150);
				Assert.True(h.Until(() => h.Shows("text \"R0\" 236,212") && h.Shows("text \"6,000\""), 60), h.Screen);
			}
		} finally {
			srv.Stop();
			Directory.Delete(dir, true);
		}
	}

	// The board opens in the web view and a tap outside it closes it; with video ads blocked (as a
	// new player has them) the video ad asks to unblock them, and yes turns them on and answers "no ad".
	[Fact]
	public void BoardAndVideoAd()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			Assert.Contains("WebView: http://bbs.example/MobileBBS/Login.asp", Printed(() => Tap(h, 790, 170)));
			Assert.True(WebView.bShow);
			Tap(h, 20, 20);
			Assert.False(WebView.bShow);
			Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("ViewFullAd"));
			Tap(h, 890, 280);
			Assert.True(h.Until(() => h.Shows("Video ads") && h.Shows("is blocked"), 30), h.Screen);
			h.Step(2);
			Tap(h, 600, 410);
			Assert.True(h.Until(() => h.Shows("no more video ads"), 30), h.Screen);
			Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("ViewFullAd"));
			h.Step(2);
			Tap(h, 512, 410);
			Assert.True(h.Until(() => Harness.App.nPopupState == 0 && !h.Shows("no more video ads"), 30), h.Screen);
		}
	}

	// Share and the store page go to the Java side; after a win the deck asks for a review, and
	// rating gives +5 cash and opens the review page.
	[Fact]
	public void ShareStoreAndReview()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			string p = Printed(() => { Tap(h, 790, 280); Tap(h, 890, 170); });
			Assert.Contains("Share:", p);
			Assert.Contains("Store page:", p);
			PacketSyncInfo.getInstance.setSingleWin(true);
			DataInfo.getInstance.stageClearValue[0, 2] = 1;
			long cash = DataInfo.getInstance.getCash();
			Tap(h, 760, 390);
			Assert.True(h.Until(() => h.State == 55 && h.Scene == 1, 150));
			h.Step(10);
			Tap(h, 55, 125);
			Assert.True(h.Until(() => h.Shows("text \"Review\" 702,420"), 90), h.Screen);
			h.Step(2);
			Assert.Contains("Review page:", Printed(() => Tap(h, 702, 410)));
			Assert.Equal(cash + 5, DataInfo.getInstance.getCash());
			Assert.True(DataInfo.getInstance.IsReivewComplete());
		}
	}
}
