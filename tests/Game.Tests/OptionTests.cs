// Jobs 13 (options) and 19 (link or restore an account through Google or Facebook).
using System;
using Xunit;

public class OptionTests
{
	internal static void ToOptions(Harness h)
	{
		h.Tap(860, 50);
		Assert.True(h.Until(() => h.State == 3 && h.Scene == 1 && h.Shows("bt_lang_"), 60), "no options");
		h.Step(2);
	}

	// A screen takes input again only once its last notification is handled.
	static void Tap(Harness h, int x, int y)
	{
		h.Tap(x, y);
		h.Step(3);
	}

	static GameServer.Account Account(Harness h, string device)
	{
		return GameServer.Store.Load(h.ServerDir).ByDevice(device);
	}

	// Music, effects, language and the video-ad box changed in the options are saved by the back button
	// and survive a restart.
	[Fact]
	public void SettingsSurviveRestart()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			ToOptions(h);
			Tap(h, 130, 120);
			Tap(h, 330, 120);
			Tap(h, 410, 440);
			Tap(h, 200, 540);
			Assert.True(h.Until(() => h.Shows("bgm_off") && h.Shows("言語設定") && !h.Shows("39/sign "), 30), h.Screen);
			h.Tap(970, 20);
			Assert.True(h.Until(() => h.State == 2, 60), h.Screen);
			h.Restart();
			h.ToMainMenu();
			ToOptions(h);
			Assert.True(h.Shows("bgm_off") && h.Shows("sound_off") && h.Shows("言語設定") && !h.Shows("39/sign "), h.Screen);
			Assert.Equal(0, Ctrl.theSoundMgr.volBGM + Ctrl.theSoundMgr.volFX);
		}
	}

	// Reset: the server account and the local files start again, and the game is back on the title,
	// whose tap opens the first run's name entry.
	[Fact]
	public void DataResetGoesBackToTitleWithFreshData()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			DataInfo.getInstance.stageClearValue[0, 0] = 3;
			DataInfo.getInstance.stageClearValue[0, 1] = 0;
			Harness.App.saveGameData();
			DataInfo.getInstance.addElroro(300);
			h.Step(10);
			Assert.Equal(300, Account(h, h.DeviceId).Gold);
			ToOptions(h);
			h.Tap(770, 20);
			Assert.True(h.Until(() => h.Shows("Reset game data"), 30));
			h.Step(2);
			h.Tap(600, 410);
			Assert.True(h.Until(() => h.State == 1 && h.Shows("1/title"), 60), h.Screen);
			h.Restart();
			h.ToMainMenu("Fresh");
			Assert.Equal("Fresh", StageInfo.getInstance.getMyID());
			Assert.Equal(0, Account(h, h.DeviceId).Gold);
			Assert.Equal(0, DataInfo.getInstance.getElroro());
			Assert.Equal(0, DataInfo.getInstance.stageClearValue[0, 0]);
			Assert.Equal(-1, DataInfo.getInstance.stageClearValue[0, 1]);
		}
	}

	// Job 19: a second device signs in to the first one's Google account (GAME_SIGNIN_ACCOUNT),
	// answers "load it?" with yes and gets the first one's data, the stage it won included.
	// Facebook the same way, answered no: the device keeps its own account and is signed out.
	[Fact]
	public void SecondDeviceRestoresLinkedAccount()
	{
		using(Harness h1 = new Harness()) {
			SingleGameTests.StartStage(h1);
			SingleGameTests.Win(h1);
			SingleGameTests.Go(h1, 970, 20, 2);
			ToOptions(h1);
			Tap(h1, 760, 250);
			Tap(h1, 760, 170);
			Assert.True(h1.Until(() => h1.Shows("Google_logout") && h1.Shows("Facebook_logout"), 60), h1.Screen);
			h1.Step(5);
			// The Google sign-in from the options reaches UpdateGooglePlusLogin.
			Assert.Equal(h1.DeviceId, Account(h1, h1.DeviceId).GoogleId);
			long elroro = DataInfo.getInstance.getElroro();
			int rid = MainApp.my.RID;
			using(Harness h2 = new Harness(server: h1.Server)) {
				h2.ToMainMenu("Second");
				Environment.SetEnvironmentVariable("GAME_SIGNIN_ACCOUNT", h1.DeviceId);
				ToOptions(h2);
				Tap(h2, 760, 170);
				Assert.True(h2.Until(() => h2.Shows("Load account"), 60), h2.Screen);
				h2.Step(2);
				Tap(h2, 420, 410);
				Assert.True(h2.Until(() => h2.Shows("FB_50_btn") && !h2.Shows("Load account"), 60), h2.Screen);
				Assert.NotEqual(rid, MainApp.my.RID);
				Tap(h2, 760, 250);
				Assert.True(h2.Until(() => h2.Shows("Load account"), 60), h2.Screen);
				h2.Step(2);
				Tap(h2, 600, 410);
				Assert.True(h2.Until(() => MainApp.my.RID == rid, 60));
				Assert.Equal(elroro, DataInfo.getInstance.getElroro());
				Assert.Equal("Tester", StageInfo.getInstance.getMyID());
				Assert.Equal(3, DataInfo.getInstance.stageClearValue[0, 0]);
				Assert.Equal(0, DataInfo.getInstance.stageClearValue[0, 1]);
				Assert.Equal(rid, Account(h1, h2.DeviceId).Rid);
			}
		}
	}
}
