// Jobs 8 and 9: the network match (two players paired and relayed to a result, or the AI after
// 20 failed searches) and the Google Play friend match, and the server rules they rest on. The
// game is all statics, so the second player is the game's own csNetwork driven by the test.
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

public class NetworkMatchTests
{
	// A second client on its own thread: the game's csNetwork, logged in as device udid.
	class Peer : IDisposable
	{
		public csNetwork Net = new csNetwork();
		public int Rid;
		public List<csNetwork.typeNotify> Heard = new List<csNetwork.typeNotify>();
		public csNetwork.player P1, P2;
		public int Answers;
		public Action<csNetwork.typeNotify> OnTalk = m => { };
		bool stop;

		public Peer(int port, string udid)
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
			Net.cbTalk = (id, type, src) => { csNetwork.typeNotify m = new csNetwork.typeNotify(src); lock(Heard) Heard.Add(m); OnTalk(m); };
			Net.Connect("", port, null, null);
			new Thread(() => { while(!stop) { lock(this) Net.Poll(); Thread.Sleep(5); } }) { IsBackground = true }.Start();
			Wait(() => Net.isConnected());
			TextFile r = Ask("ACC_HITACK_Login6.asp?UDID=" + udid);
			r.readScene(2);
			Rid = r.getIntArg(0);
		}

		public static void Wait(Func<bool> cond)
		{
			for(int i = 0; i < 500 && !cond(); i++) Thread.Sleep(10);
			Assert.True(cond());
		}

		public TextFile Ask(string url)
		{
			TextFile r = null;
			lock(this) Net.ReqURL(url, t => r = t);
			Wait(() => r != null);
			r.readScene(1);
			return r;
		}

		public void Find(int rp, int bet)
		{
			csNetwork.typeFindMatch c = new csNetwork.typeFindMatch();
			c.MaxRP = c.MinRP = (short)rp;
			c.MinLC = (short)bet;
			lock(this) Net.FindMatch(c, (p1, p2) => { P1 = p1; P2 = p2; Answers++; });
		}

		public void Talk(int type, int p1, int p2 = 0, int p3 = 0)
		{
			lock(this) Net.Talk(type, p1, p2, p3, true);
		}

		public void Dispose()
		{
			stop = true;
			lock(this) Net.Disconnect();
		}
	}

	// A player whose progress on the server has stage index 5 cleared: a fresh install takes it
	// at its first login and writes it to its save.
	static Harness Cleared(GameServer.Server server, string udid)
	{
		using(Peer p = new Peer(server.Port, udid))
			p.Ask("HITACK_Update2.asp?Type=9&Param=3,3,3,3,3,3,0" + string.Concat(System.Linq.Enumerable.Repeat(",-1", 58)));
		return new Harness(udid, server: server);
	}

	// Main menu bt_start → the network lobby (51).
	static void ToLobby(Harness h)
	{
		h.ToMainMenu("alice");
		Assert.True(h.Shows("bt_start 732,472"), "stage 5 not cleared");
		h.Tap(760, 490);
		Assert.True(h.Until(() => h.State == 51 && h.Scene == 1 && h.Shows("gg_start"), 150), "no lobby");
		h.Step(10);
	}

	// The lobby's start: the search popup is up and the game waits for an opponent.
	static void ToSearch(Harness h)
	{
		ToLobby(h);
		h.Tap(740, 490);
		Assert.True(h.Until(() => Harness.App.nPopupState == 4096, 60), "no search popup");
	}

	static GameServer.Server NewServer()
	{
		GameServer.Server s = new GameServer.Server(Harness.NewDir());
		s.Start(0);
		return s;
	}

	// The peer's side of the match: READY back, the shuffle when it is the master, READY_GO on the
	// shuffle, then it declares the game player the winner.
	static void PlayToLose(Peer b, int winner)
	{
		int ready = 0;
		b.OnTalk = m => {
			if(m.nNotifyType == 0 && m.nParam1 != b.Rid) {
				int[] items = { 0, 1, 0, 11, 1, 0, -1, 0, 0, -1, 0, 0, -1, 0, 0, -1, 0, 0, -1, 0, 0 };
				lock(b) b.Net.TalkArray(0, b.Rid, 0, 500, 0, true, 21, items);
			}
			if(m.nNotifyType == 0 && ++ready == 2 && b.Rid > winner) b.Talk(1, 2);
			if(m.nNotifyType == 1) lock(b) b.Net.TalkByteArray(6, b.Rid, 0, 0, true, 9, new byte[9]);
			if(m.nNotifyType == 6 && m.nParam1 == winner) b.Talk(10, winner);
		};
	}

	[Fact]
	public void TwoPlayersArePairedRelayedToAResultAndTheResultIsReported()
	{
		GameServer.Server server = NewServer();
		using(Harness h = Cleared(server, "devA"))
		using(Peer b = new Peer(server.Port, "devB")) {
			ToSearch(h);
			h.Step(30);
			PlayToLose(b, MainApp.my.RID);
			lock(b) b.Net.EnterRoom(1);
			b.Find(1500, 0);
			Peer.Wait(() => b.P1 != null);
			Assert.True(h.Until(() => h.State == 24, 300), "no match");
			Assert.Equal(b.Rid, CtrlNetworkGame.pOther.RID);
			Assert.True(h.Until(() => h.State == 9 && h.Shows("alice's win!"), 450), "no result");
			Assert.True(h.Until(() => h.Shows("main_button") && MainApp.my.Win == 1, 150), "result not read back");
			h.Step(10);
			h.Tap(440, 410);
			Assert.True(h.Until(() => h.State == 51 && h.Shows("1 WIN 0 LOSE"), 300), "lobby without the result");
		}
		server.Stop();
	}

	[Fact]
	public void NobodyComesAndAfterTwentySearchesTheAiIsPlayedToAResult()
	{
		using(Harness h = Cleared(NewServer(), "devA")) {
			ToLobby(h);
			h.Tap(740, 490);
			DateTime t0 = DateTime.Now;
			Assert.True(h.Until(() => h.State == 24 && h.Shows("Auto_off"), 30 * 30), "no AI match");
			Assert.True(DateTime.Now - t0 > TimeSpan.FromSeconds(19), "the AI came before 20 searches");
			Assert.True(DataInfo.getInstance.IsAiMode() && CtrlNetworkGame.pOther.RID == -1);
			h.Tap(860, 450);
			Assert.True(h.Until(() => h.State == 9 && h.Shows("RP"), 30 * 150), "no result");
			Assert.True(h.Until(() => MainApp.my.Win + MainApp.my.Lose == 1, 60), "result not reported");
			h.Server.Stop();
		}
	}

	// Job 9: the game (devB, its friend devA) checks its invitations and accepts devA's from the
	// popup; devA made the room. A third player searching at the same bet is paired with neither.
	[Fact]
	public void GoogleFriendMatchPairsTheInvitedPlayersOnly()
	{
		GameServer.Server server = NewServer();
		using(Harness h = Cleared(server, "devB"))
		using(Peer a = new Peer(server.Port, "devA"))
		using(Peer c = new Peer(server.Port, "devC")) {
			a.Ask("HITACK_Update2.asp?Type=15&UDID=devA&FID=devA");
			Environment.SetEnvironmentVariable("GAME_FRIEND", "devA");
			ToLobby(h);
			h.Tap(300, 490);
			Assert.True(h.Until(() => h.Shows("devA"), 90), "no invitation:\n" + h.Screen);
			h.Step(2);
			h.Tap(600, 410);
			Assert.True(h.Until(() => Harness.App.nPopupState == 4096, 90), "no search after the invitation");
			Assert.Equal(a.Rid, PacketSyncInfo.getInstance.getgpOtherRId());
			a.Ask("HITACK_Update3.asp?Type=16&UDID=devA&FID=devB");
			lock(c) c.Net.EnterRoom(1);
			c.Find(1500, 0);
			Peer.Wait(() => c.Answers == 1);
			Assert.Null(c.P1);
			lock(a) a.Net.EnterRoom(1);
			a.Find(1500, 0);
			Assert.True(h.Until(() => h.State == 24, 300), "no match");
			Assert.Equal(a.Rid, CtrlNetworkGame.pOther.RID);
			Assert.Equal(1, c.Answers);
		}
		server.Stop();
	}

	// The opponent quits mid-match (QUIT, then back to the lobby room) and never reports: the
	// game player sees its win, and its record must say so too, p1 as it waited first.
	[Fact]
	public void TheOneWhoLeavesAMatchLosesIt()
	{
		GameServer.Server server = NewServer();
		using(Harness h = Cleared(server, "devA"))
		using(Peer b = new Peer(server.Port, "devB")) {
			ToSearch(h);
			int rid = MainApp.my.RID;
			PlayToLose(b, rid);
			Action<csNetwork.typeNotify> play = b.OnTalk;
			b.OnTalk = m => {
				if(m.nNotifyType != 6 || m.nParam1 != rid) play(m);
				else new Thread(() => { Thread.Sleep(500); b.Talk(19, b.Rid); lock(b) b.Net.EnterRoom(0); }).Start();
			};
			lock(b) b.Net.EnterRoom(1);
			b.Find(1500, 0);
			Assert.True(h.Until(() => h.State == 9 && h.Shows("main_button"), 300), "no result");
			Assert.Equal(rid, CtrlNetworkGame.p1.RID);
			h.Step(10);
			h.Tap(440, 410);
			Assert.True(h.Until(() => h.State == 51 && h.Shows("1 WIN 0 LOSE"), 300), "the win is not on the record");
		}
		server.Stop();
	}

	// Alone, or with another bet, a search answers "no match"; two waiting with the same bet are
	// paired, and both hear of it. Then every message in the game room goes to both players, the
	// sender too, in one order, and to no one outside.
	[Fact]
	public void MatchmakingPairsSameBetsAndTheRelayEchoesToBothInOneOrder()
	{
		GameServer.Server server = NewServer();
		using(Peer a = new Peer(server.Port, "devA"))
		using(Peer o = new Peer(server.Port, "devO"))
		using(Peer b = new Peer(server.Port, "devB")) {
			foreach(Peer p in new Peer[] { a, o, b }) lock(p) p.Net.EnterRoom(1);
			a.Find(1500, 0);
			Peer.Wait(() => a.Answers == 1);
			o.Find(1500, 500);
			Peer.Wait(() => o.Answers == 1);
			Assert.Null(a.P1);
			Assert.Null(o.P1);
			b.Find(1500, 0);
			Peer.Wait(() => a.Answers == 2 && b.Answers == 1);
			Assert.Equal(new[] { a.Rid, b.Rid }, new[] { a.P1.RID, a.P2.RID });
			Assert.Equal(a.Rid, b.P1.RID);
			foreach(Peer p in new Peer[] { a, b })
				new Thread(() => { for(int n = 0; n < 50; n++) p.Talk(2, p.Rid, n); }).Start();
			Peer.Wait(() => a.Heard.Count == 100 && b.Heard.Count == 100);
			for(int n = 0; n < 100; n++) {
				Assert.Equal(a.Heard[n].nParam1, b.Heard[n].nParam1);
				Assert.Equal(a.Heard[n].nParam2, b.Heard[n].nParam2);
			}
			Assert.Empty(o.Heard);
		}
		server.Stop();
	}

	// The winner's report applies a game once (a later, conflicting one changes nothing), and a
	// login reads RP, wins and losses back; a game against the AI (R=-1) counts for its reporter.
	[Fact]
	public void AResultCountsOnceAndIsReadBackAtLogin()
	{
		GameServer.Server server = NewServer();
		using(Peer a = new Peer(server.Port, "devA"))
		using(Peer b = new Peer(server.Port, "devB")) {
			foreach(Peer p in new Peer[] { a, b }) { lock(p) p.Net.EnterRoom(1); p.Find(1500, 0); Peer.Wait(() => p.Answers == 1); }
			Peer.Wait(() => a.P1 != null && b.P1 != null);
			Assert.Equal(1, a.Ask("GAME_Report.asp?N=2&R=1&P1=1").getIntArg(3));
			Assert.Equal(0, b.Ask("GAME_Report.asp?N=2&R=1&P1=-1").getIntArg(3));
			b.Ask("GAME_Report.asp?N=2&R=-1&P1=1&P3=1");
			foreach(Peer p in new Peer[] { a, b }) {
				TextFile r = p.Ask("ACC_HITACK_Login6.asp?UDID=" + (p == a ? "devA" : "devB"));
				r.readScene(2);
				Assert.Equal(p == a ? new[] { 1516, 1, 0 } : new[] { 1484 + 16, 1, 1 }, new[] { r.getIntArg(1), r.getIntArg(4), r.getIntArg(5) });
			}
		}
		server.Stop();
	}
}
