// The logo scene, a real button's hit test, the popups of 0.txt, server replies, the data
// tables, the texts of each language and the save files.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

public class FrameworkTests
{
	static DataInfo D { get { return DataInfo.getInstance; } }

	// The logo loads scene 1 on a tap, and by itself after 1.5 s (45 frames), not before.
	[Fact]
	public void LogoGoesOnOnTapOrAfterItsTime()
	{
		using(Harness h = new Harness(noServer: true)) {
			h.Step();
			Assert.Equal(0, Application.loadedLevel);
			h.Tap(512, 300);
			Assert.Equal(1, Application.loadedLevel);
			Engine.Start(0);
			h.Step(40);
			Assert.Equal(0, Application.loadedLevel);
			h.Step(8);
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	// The main menu's shop button (64×64 at 438,30): a tap just left of it and a press
	// inside released just below it do nothing; a tap on its first pixel opens the shop.
	[Fact]
	public void MainMenuButtonHitTest()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			Assert.True(h.Shows("sprite 23/shop 438,30"), h.Screen);
			h.Tap(437, 60);
			Engine.Press(470, 60);
			h.Step();
			Engine.Release(470, 94);
			h.Step(10);
			Assert.Equal(2, h.State);
			h.Tap(438, 30);
			Assert.True(h.Until(() => h.State == 4, 30));
		}
	}

	// The deck's review question after a win (0.txt scene 650: three buttons, def's text
	// put in): a tap beside the buttons keeps it; "Later" (1) only closes it, and it comes again on
	// the next visit; "No thanks" (0) marks the review done, saved and sent, so it comes no more.
	// (Button 2 is MenuTests.ShareStoreAndReview.)
	[Fact]
	public void ReviewPopupAnsweredLaterThenNoThanks()
	{
		using(Harness h = new Harness()) {
			h.ToMainMenu();
			PacketSyncInfo.getInstance.setSingleWin(true);
			D.stageClearValue[0, 2] = 1;
			SingleGameTests.Go(h, 760, 390, 55);
			SingleGameTests.Go(h, 55, 125, 56);
			Assert.True(h.Until(() => h.Shows("No thanks") && h.Shows("Later"), 60), h.Screen);
			Assert.True(h.Shows(def.getString(defText.Type.APPSTORE_REVIEW).Replace("\n", "\\n")), h.Screen);
			D.setAttendance(true);
			h.Step(2);
			h.Tap(512, 300);
			h.Step(5);
			Assert.True(h.Shows("No thanks"));
			h.Tap(512, 420);
			Assert.True(h.Until(() => !h.Shows("No thanks") && h.Scene == 1, 30), h.Screen);
			Assert.Equal(1, Harness.App.nParam);
			Assert.False(D.IsReivewComplete());
			Assert.False(D.IsAttendance());
			SingleGameTests.Go(h, 960, 20, 55);
			SingleGameTests.Go(h, 55, 125, 56);
			Assert.True(h.Until(() => h.Shows("No thanks"), 60), h.Screen);
			h.Step(2);
			h.Tap(322, 420);
			Assert.True(h.Until(() => !h.Shows("No thanks") && h.Scene == 1, 30), h.Screen);
			Assert.Equal(0, Harness.App.nParam);
			D.setReivewComplete(false);
			Harness.App.loadGameData();
			Assert.True(D.IsReivewComplete());
			Assert.Equal(1, GameServer.Store.Load(h.ServerDir).ByDevice(h.DeviceId).Review);
			SingleGameTests.Go(h, 960, 20, 55);
			SingleGameTests.Go(h, 55, 125, 56);
			h.Step(40);
			Assert.False(h.Shows("No thanks"));
		}
	}

	// The login reply of the server stand-in, read scene by scene (1: kind; 2: the
	// account's numbers and its name line; 20: the last opponents), fills the player from the
	// stored account. A name may begin with '#' (it once read as a scene line: no login ever).
	[Fact]
	public void LoginReplyReadSceneByScene()
	{
		string dir = Harness.NewDir();
		GameServer.Store s = GameServer.Store.Load(dir);
		GameServer.Account a = s.Create("replydev");
		a.Name = "#Stored";
		a.Rp = 1650;
		a.Lc = 3;
		a.Gold = 777;
		a.Win = 9;
		a.Lose = 4;
		a.Star = 6;
		a.Cash = 12;
		a.Matched = new int[] { 1001, 1002, 1003 };
		s.Save();
		GameServer.Server srv = new GameServer.Server(dir);
		srv.Start(0);
		try {
			using(Harness h = new Harness(device: "replydev", server: srv)) {
				Assert.True(h.Until(() => MainApp.bLogin, 300));
				Assert.Equal(new int[] { a.Rid, 1650, 3, 9, 4 }, new int[] { MainApp.my.RID, MainApp.my.RP, MainApp.my.LC, MainApp.my.Win, MainApp.my.Lose });
				Assert.Equal("#Stored", StageInfo.getInstance.getMyID());
				Assert.Equal(777, D.getElroro());
				Assert.Equal(12, D.getCash());
				Assert.Equal(6, def.getProtectData(Harness.App.nCloverCount));
				csNetwork.typeFindMatch fm = (csNetwork.typeFindMatch)typeof(MainApp).GetField("fmcon", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				Assert.Equal(a.Matched, fm.MatchedRID);
			}
		} finally {
			srv.Stop();
			Directory.Delete(dir, true);
		}
	}

	static string[] Record(string table, int n)
	{
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", table + ".txt"))[n].Split('\t');
	}

	// Single-player stage 17 (stageset_com0 record 16) as the stage and its readers load
	// it, and every mob record as a creature (level 2, upgraded) reads it from the Stage's lanes.
	[Fact]
	public void StageAndCreaturesReadTheirTables()
	{
		using(Harness h = new Harness(noServer: true)) {
			h.Step(2);
			string[] f = Record("stageset_com0", 16);
			Func<int, int> n = i => int.Parse(f[i]);
			D.selLevel = 0;
			D.selStage = 16;
			D.mySkill = new CtrlSkillList(false);	// as the battle's Loading does first
			Stage st = new Stage(0, true, true);
			st.setEnemy(16);
			Assert.Equal(f[4], Stage.getStageName(16, true));
			Assert.Equal(f[5], Stage.getStageScript(16, true));
			Assert.Equal(n(3) << 8 | n(2), Stage.getStagePieceIndex(16, true));
			Assert.Equal(3, st.laneNum);
			Assert.Equal(new int[] { n(7), n(8), n(9) }, new int[] { st.lane[0].type, st.lane[1].type, st.lane[2].type });
			Assert.Equal(n(0), st.gameType);
			Assert.Equal(n(11), st.enemyHP[0]);
			int k = 0;
			for(; n(12 + 2 * k) != 255; k++) Assert.Equal(new int[] { n(12 + 2 * k), n(13 + 2 * k) }, new int[] { st.ai.skill[k].index, st.ai.skill[k].level });
			Assert.Equal(k, st.ai.skillNum);
			Assert.Equal(new int[] { n(32), n(33), n(34) }, st.stageClearTime);
			for(int i = 0; i < Creature.mobScript.length; i++) {
				string[] m = Record("mob", i);
				Func<int, int> v = j => int.Parse(m[j]);
				Creature c = new Creature(i, 0, Creature.PLAYER, null, 2, 1);
				Assert.Equal(v(1) * 2 + v(3) * 2, c.AP);
				Assert.Equal(v(2) * 2 + v(4) * 2, c.HP);
				Assert.Equal(v(6), c.type);
				Assert.Equal(v(7) == 1 ? 1 : 0, c.flying);
				Assert.Equal(v(7) == 2, c.flycatch);
				Assert.Equal(v(8) > 0, c.ability != null);
				Assert.Equal(v(9) * (100 + st.lane[0].addMV[Creature.PLAYER]) / 100, c.oriMV);
				Assert.Equal(v(10), c.range);
			}
		}
	}

	// The device language picks the texts (first and last of the table in each).
	[Fact]
	public void TextsInEachLanguage()
	{
		using(Harness h = new Harness(noServer: true)) {
			string[,] texts = {
				{ "ko", "네트웍에 연결할 수 없습니다.", "동영상 광고 수신 차단" },
				{ "en", "We cannot connect to network.", "Block to receive the video ads" },
				{ "ja", "ネットワークに接続できません。", "動画広告の受信をブロック" } };
			for(int l = 0; l < 3; l++) {
				Environment.SetEnvironmentVariable("GAME_LANGUAGE", texts[l, 0]);
				Locale.setLocale(Locale.getDefaultLocale());
				Assert.Equal(texts[l, 0], Locale.getLanguage());
				Assert.Equal(texts[l, 1], def.getString(defText.Type.NETWORK_NOT_CONNECT));
				Assert.Equal(texts[l, 2], def.getString(defText.Type.OPTION_AD_TEXT));
			}
		}
	}

	// Amounts are kept protected (a multiple of the key set at start-up) and add up as
	// such; the settings file, written through def.crc, loads back under the next start's key with
	// its language; one changed byte and it is refused, and the defaults are set instead.
	[Fact]
	public void SettingsFileKeepsProtectedAmountsAndRefusesACorruptOne()
	{
		using(Harness h = new Harness(noServer: true)) {
			Engine.Start(1);
			h.Step(2);
			Assert.InRange(def.PROTECTION_DATA, 162, 1151);
			D.setElroro(40);
			D.addElroro(-15);
			D.addElroro(100);
			D.addCash(7);
			Assert.Equal(def.protectData(125), D.myElroro);
			Assert.Equal(125, D.getElroro());
			Locale.setLocale(2);
			Assert.True(Harness.App.saveConfiguration());
			def.PROTECTION_DATA += 13;
			Locale.setLocale(1);
			D.setElroro(0);
			Assert.True(Harness.App.loadConfiguration());
			Assert.Equal(new long[] { 125, 7, 2 }, new long[] { D.getElroro(), D.getCash(), Locale.getLocale() });
			string file = Path.Combine(h.DataDir, def.strCFG);
			byte[] b = File.ReadAllBytes(file);
			b[b.Length / 2] ^= 1;
			File.WriteAllBytes(file, b);
			Ctrl.theSoundMgr.volBGM = 0;
			Assert.False(Harness.App.loadConfiguration());
			Assert.Equal(new long[] { 0, 0, 1, 50 }, new long[] { D.getElroro(), D.getCash(), Locale.getLocale(), Ctrl.theSoundMgr.volBGM });
		}
	}
}
