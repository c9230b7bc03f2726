// Job 12, quests and trophies: claiming a finished quest (cash, a puzzle piece, +100 cash for the
// 30th piece), claiming a trophy, and the Google achievements.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class QuestTests
{
	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(3);
	}

	static void ToQuests(Harness h)
	{
		Tap(h, 270, 60);
		Assert.True(h.Until(() => h.State == 52 && h.Scene == 1 && h.Shows("bt_trophy"), 60), "no quests");
		h.Step(3);
	}

	// Taps the first `get` button on the list.
	static void TapGet(Harness h)
	{
		Match m = Regex.Match(h.Screen, @"sprite 25/bt_get (\d+),(\d+)");
		Assert.True(m.Success, h.Screen);
		Tap(h, int.Parse(m.Groups[1].Value) + 30, Math.Min(int.Parse(m.Groups[2].Value) + 20, 575));
	}

	static void Ok(Harness h, string text)
	{
		Assert.True(h.Until(() => h.Shows(text), 30), h.Screen);
		h.Step(2);
		Tap(h, 460, 410);
		Assert.True(h.Until(() => !h.Shows(text) && h.Scene == 1, 30), h.Screen);
	}

	static GameServer.Account Account(Harness h)
	{
		return GameServer.Store.Load(h.ServerDir).ByDevice(h.DeviceId);
	}

	// Quest 9 ("Big money", 500 elroro) is finished; claiming it at the end of the list gives its
	// cash and its puzzle piece (27), saved and reported.
	static void ClaimBigMoney(Harness h)
	{
		DataInfo.getInstance.addElroro(600);
		ToQuests(h);
		h.Drag(750, 570, 750, 120);
		h.Drag(750, 570, 750, 120);
		Assert.True(h.Until(() => h.Shows("sprite 25/bt_get"), 30), h.Screen);
		TapGet(h);
		Ok(h, "Quest reward");
	}

	[Fact]
	public void FinishedQuestClaimed()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			long cash = DataInfo.getInstance.getCash();
			ClaimBigMoney(h);
			Assert.Equal(cash + 1, DataInfo.getInstance.getCash());
			Assert.True(puzzleInfo.getInstance.IsPuzzle(27));
			Assert.Equal(1, puzzleInfo.getInstance.getPuzzleCount());
			Assert.Equal(1, AchievementInfo.getInstance.pAchievement[9].getLevel());
			h.Step(10);
			Assert.Equal("1", Account(h).Data[7].Split(',')[27]);
		}
	}

	[Fact]
	public void ThirtiethPieceGivesHundredCash()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			for(int i = 0; i < 30; i++) puzzleInfo.getInstance.setPuzzle(i, i != 27);
			long cash = DataInfo.getInstance.getCash();
			ClaimBigMoney(h);
			Ok(h, "Puzzle complete");
			Assert.Equal(cash + 1 + 100, DataInfo.getInstance.getCash());
		}
	}

	// A won trophy (state 1) claimed on the trophies tab becomes state 2, reported to the server;
	// a release counts only on the get button pressed.
	[Fact]
	public void TrophyClaimed()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			TrophyInfo.getInstance.m_nComplete[0] = 1;
			TrophyInfo.getInstance.m_nComplete[1] = 1;
			ToQuests(h);
			Tap(h, 860, 80);
			Assert.True(h.Until(() => h.Shows("sprite 25/bt_get"), 30), h.Screen);
			// Pressed on trophy 2's get and released on trophy 1's: neither is claimed.
			h.Drag(946, 323, 946, 183);
			h.Step(10);
			Assert.False(h.Shows("is won"), h.Screen);
			TapGet(h);
			Ok(h, "Trophy 1 is won");
			Assert.Equal(2, TrophyInfo.getInstance.m_nComplete[0]);
			h.Step(10);
			Assert.StartsWith("2,", Account(h).Trophies());
		}
	}

	// Not yet signed in: the achievements button signs in, then sends the achievements, and the
	// screen takes input again.
	[Fact]
	public void AchievementsSentAfterSignIn()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			ToQuests(h);
			TextWriter o = Console.Out;
			StringWriter w = new StringWriter();
			Console.SetOut(w);
			try {
				Tap(h, 800, 30);
				h.Until(() => w.ToString().Contains("achievements:"), 60);
			} finally { Console.SetOut(o); }
			Assert.Contains("signed in as", w.ToString());
			Assert.Contains("Google Play Games achievements:", w.ToString());
			Assert.True(h.Until(() => h.Scene == 1 && !Harness.App.IsShowWait(), 30), "input still blocked: " + h.Scene);
			Tap(h, 860, 80);
			Assert.True(h.Until(() => h.Shows("bg_trophy"), 30), h.Screen);
		}
	}
}
