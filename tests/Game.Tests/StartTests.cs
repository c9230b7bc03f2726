// Jobs 1-4: start and login, terms (Korea), name entry, name change; and the start's error path.
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

public class StartTests
{
	// Job 1: login on the title, device id kept in PlayerPrefs, a tap opens the main menu.
	[Fact]
	public void StartLogsInAndTitleTapOpensMainMenu()
	{
		using(Harness h = new Harness()) {
			Assert.True(h.Until(() => h.Shows("sprite 1/title") && MainApp.bLogin, 300));
			Assert.Equal(h.DeviceId, PlayerPrefs.GetString("UUID"));
			h.Step(2);
			h.Tap(512, 300);
			Assert.True(h.Until(() => h.State == 2, 60));
		}
	}

	// Job 1 without a server: the not-connected popup; Retry on the title connects again
	// (it used to stay on a blank loading screen), Quit quits.
	[Fact]
	public void NoServerPopupRetriesThenQuits()
	{
		using(Harness h = new Harness(noServer: true)) {
			Assert.True(h.Until(() => h.Shows("We cannot connect to network."), 150));
			h.Step(2);
			h.Tap(607, 420);
			Assert.True(h.Until(() => !h.Shows("We cannot connect"), 30));
			Assert.True(h.Until(() => h.Shows("We cannot connect to network."), 150), "Retry did not connect again");
			h.Step(2);
			h.Tap(417, 420);
			Assert.True(h.Until(() => Engine.Quit, 30));
		}
	}

	// Job 2: Korea shows the logo, then the terms: agreeing unchecked gives the "didn't agree"
	// popup; checked, it goes to the title and is kept: the next start goes from the logo
	// straight to the title.
	[Fact]
	public void KoreaLogoTermsAndAgreementKept()
	{
		using(Harness h = new Harness(lang: "ko", country: "KR")) {
			Assert.True(h.Until(() => h.State == 978 && h.Shows("sprite 22/Default"), 90));
			Assert.True(h.Until(() => h.State == 9362 && h.Shows("bt_agree"), 150));
			h.Step(2);
			h.Tap(620, 500);
			Assert.True(h.Until(() => h.Shows("모두 동의하지 않으셨습니다.") && h.Shows("Agreement needed"), 30), h.Screen);
			h.Step(5);
			h.Tap(512, 420);
			Assert.True(h.Until(() => Harness.App.nPopupState == 0 && h.Scene == 1 && Harness.App.nLastScene == 1, 30), h.State + " " + h.Scene + " " + Harness.App.nPopupState + "\n" + h.Screen);
			h.Tap(300, 500);
			Assert.True(h.Until(() => h.Shows("39/check"), 5), h.Screen);
			h.Tap(620, 500);
			Assert.True(h.Until(() => h.State == 1, 30));
			h.Restart();
			Assert.True(h.Until(() => h.State == 1, 200));
			Assert.True(Harness.App.bAgree);
		}
	}

	// Job 3: an empty name gives the error popup; a typed name is cut to 7 letters, kept and
	// sent to the server.
	[Fact]
	public void NameEntryRejectsEmptyKeepsSevenLettersAndSends()
	{
		using(Harness h = new Harness()) {
			Assert.True(h.Until(() => h.State == 1 && MainApp.bLogin, 300));
			h.Step(2);
			h.Tap(512, 300);
			Assert.True(h.Until(() => h.State == 21 && h.Scene == 1, 150));
			h.Step(2);
			h.Tap(450, 510);
			Assert.True(h.Until(() => h.Shows("ID is not entered"), 30));
			h.Tap(512, 420);
			h.Tap(500, 430);
			Assert.True(h.Type("Abcdefghij"));
			h.Step(2);
			h.Tap(450, 510);
			Assert.True(h.Until(() => h.State == 2, 60));
			Assert.Equal("Abcdefg", StageInfo.getInstance.getMyID());
			Assert.True(h.Until(() => File.ReadAllText(Path.Combine(h.ServerDir, "state.json")).Contains("\"Abcdefg\""), 60));
		}
	}

	// Job 4: the lobby's name_reset changes the name here and on the server.
	[Fact]
	public void LobbyNameResetChangesName()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu("Dave");
			// The lobby's button shows once stage index 5 is cleared; the menu is rebuilt on
			// coming back from the options.
			DataInfo.getInstance.stageClearValue[0, 5] = 1;
			h.Tap(850, 50);
			Assert.True(h.Until(() => h.State == 3 && h.Scene == 1, 60));
			h.Step(2);
			h.Tap(970, 20);
			Assert.True(h.Until(() => h.State == 2 && h.Shows("23/bt_start "), 60));
			h.Step(2);
			h.Tap(760, 500);
			Assert.True(h.Until(() => h.State == 51 && h.Shows("name_reset"), 90));
			h.Step(2);
			h.Tap(200, 125);
			Assert.True(h.Until(() => h.State == 59 && h.Scene == 1, 60));
			h.Step(2);
			h.Tap(500, 310);
			Assert.True(h.Type("Davidson"));
			h.Step(2);
			h.Tap(460, 395);
			Assert.True(h.Until(() => h.State == 51 && h.Shows("text \"Davidso\" 260,110"), 60));
			Assert.True(h.Until(() => File.ReadAllText(Path.Combine(h.ServerDir, "state.json")).Contains("\"Davidso\""), 60));
		}
	}
}
