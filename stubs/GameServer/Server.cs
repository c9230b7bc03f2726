// Stand-in for the game's server: accounts, the *.asp requests, mail, matchmaking and the
// in-match relay, on 127.0.0.1.
//
// Frames, both ways, over one TCP connection per client (001_part/src/csNetwork.cs says the
// same): int32 length of what follows | byte kind | body. Numbers are little-endian int32
// (int16 where said), a string is an int32 byte count and its UTF-8 bytes.
//   client -> server
//     1 LOCALE      int locale
//     2 ENTER_ROOM  int room (0 lobby, 1 matchmaking, -888 parked while paying)
//     3 URL         int seq, string "page.asp?query"
//     4 FIND_MATCH  int16 MaxRP, int16 MinRP, int16 MinLC (bet), int MatchedRID[3]
//                   (MaxRP < 0: a rematch with RID -MaxRP)
//     5 TALK        byte contents type, byte echo, the rest: the message
//   server -> client
//     2 ROOM        int room, byte 1 = answer to ENTER_ROOM, 0 = moved by the server
//     3 URL         int seq (0: pushed, not asked for), string reply in TextFile format
//     4 MATCH       byte n: 0 = no match, 2 = matched, then n x {int RID, string name, int RP, int win}
//     5 TALK        int sender RID, byte contents type, the rest: the message
//     6 LEFT        int RID of a player whose connection to the game room dropped
//     7 SYSNOTIFY   int type, int param1
//     8 NOTICE      string
// A match moves both players into a game room (0x10000000 + game id) and sends each of them
// ROOM, MATCH and the game's Report (kind 1) as a pushed URL reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		public const int GameRoom = 0x10000000;
		public int Port;

		object sync = new object();
		Store store;
		Asp asp;
		TcpListener listener;
		List<Session> sessions = new List<Session>();

		// The state is kept in dir, else in GAME_SERVER_DATA, else in <temp>/game-server.
		public Server(string dir = null)
		{
			if (string.IsNullOrEmpty(dir)) dir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
			if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "game-server");
			store = Store.Load(dir);
			asp = new Asp(store);
		}

		// Listens on 127.0.0.1:port (0 = any free port) and returns the port.
		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true }.Start();
			return Port;
		}

		public void Stop()
		{
			listener.Stop();
			lock (sync) {
				foreach (Session s in sessions) s.Client.Close();
				store.Save();
			}
		}

		// The operator's command: "mail RID TYPE COUNT SENDER TEXT". Returns what to print.
		public string Command(string line)
		{
			string[] w = line.Trim().Split(new char[] { ' ' }, 6, StringSplitOptions.RemoveEmptyEntries);
			int rid, type, count;
			if (w.Length == 6 && w[0] == "mail" && int.TryParse(w[1], out rid) && int.TryParse(w[2], out type) && int.TryParse(w[3], out count))
				return SendMail(rid, type, count, w[4], w[5]) ? "mail sent to " + rid : "no account " + rid;
			return "usage: mail RID TYPE COUNT SENDER TEXT";
		}

		// Puts a mail (reward type 0-8, count) in the box of account rid.
		public bool SendMail(int rid, int type, int count, string sender, string text)
		{
			lock (sync) {
				Account a = store.ByRid(rid);
				if (a == null)
					return false;
				Mail m = new Mail();
				m.Id = ++store.NextMail;
				m.Type = type;
				m.Count = count;
				m.Sender = sender;
				m.Text = text;
				a.Mails.Add(m);
				store.Save();
				return true;
			}
		}

		void Accept()
		{
			try {
				while (true) {
					TcpClient c = listener.AcceptTcpClient();
					c.NoDelay = true;
					Session s = new Session(c);
					lock (sync) sessions.Add(s);
					new Thread(() => Serve(s)) { IsBackground = true }.Start();
				}
			} catch (SocketException) {
			} catch (ObjectDisposedException) {
			}
		}

		void Serve(Session s)
		{
			try {
				BinaryReader r = new BinaryReader(s.Client.GetStream());
				while (true) {
					byte[] f = r.ReadBytes(r.ReadInt32());
					lock (sync) Handle(s, f[0], new BinaryReader(new MemoryStream(f, 1, f.Length - 1)));
				}
			} catch (Exception e) {
				if (!(e is IOException || e is ObjectDisposedException))
					Log(s, "error " + e);
			}
			lock (sync) {
				Log(s, "dropped");
				Left(s, s.Room, true);
				sessions.Remove(s);
				s.Client.Close();
			}
		}

		void Handle(Session s, byte kind, BinaryReader b)
		{
			switch (kind) {
				case 1:
					Log(s, "locale " + b.ReadInt32());
					break;
				case 2:
					int room = b.ReadInt32();
					Log(s, "enter room " + room);
					int old = s.Room;
					s.Room = room;
					s.Bet = -1;
					if (old == 1 && room != 1) s.Partner = 0;
					if (old != room) Left(s, old, false);
					s.Send(2, Body(room, (byte)1));
					break;
				case 3:
					int seq = b.ReadInt32();
					string url = Encoding.UTF8.GetString(b.ReadBytes(b.ReadInt32()));
					Log(s, url);
					string reply = asp.Handle(s, url);
					store.Save();
					s.Send(3, Body(seq, reply));
					break;
				case 4:
					short max = b.ReadInt16(), min = b.ReadInt16(), bet = b.ReadInt16();
					Log(s, "find match RP " + max + " bet " + bet);
					Find(s, max, bet);
					break;
				case 5:
					byte type = b.ReadByte();
					bool echo = b.ReadByte() != 0;
					byte[] msg = b.ReadBytes((int)(b.BaseStream.Length - b.BaseStream.Position));
					Log(s, "talk " + (msg.Length >= 4 ? BitConverter.ToInt32(msg, 0) : -1) + " in room " + s.Room);
					// one order for all: the lock makes every member get the messages in the order sent
					byte[] t = Body(s.Rid, type, msg);
					foreach (Session o in sessions)
						if (o == s ? echo : (s.Room >= GameRoom && o.Room == s.Room))
							o.Send(5, t);
					break;
			}
		}

		// s has left a game room. A game left before its result is lost by the one who left: a
		// dropped client reports nothing, and the one left behind reports its win without the
		// winner's id (P1=-1 even when it is p1). Only a drop is told to the others: a client
		// that leaves has sent its QUIT, and a second QUIT turns the other's win into the
		// "opponent left" popup and pays it twice.
		void Left(Session s, int room, bool dropped)
		{
			if (room < GameRoom)
				return;
			Game g = store.Games.Find(x => GameRoom + x.Id == room);
			if (g != null && g.Winner == 0) {
				asp.Result(g, s.Rid == g.P1 ? g.P2 : g.P1);
				store.Save();
			}
			foreach (Session o in sessions)
				if (dropped && o != s && o.Room == room)
					o.Send(6, Body(s.Rid));
		}

		// Pairs s with another logged-in player waiting in room 1 with the same bet, partners of a
		// Google room only with each other (for a rematch: with RID -maxRp); otherwise answers
		// "no match" and s waits.
		void Find(Session s, int maxRp, int bet)
		{
			Session o = null;
			if (s.Account != null && maxRp < 0) {
				o = sessions.Find(x => x != s && x.Rid == -maxRp);
			} else if (s.Account != null && s.Room == 1) {
				s.Bet = bet;
				o = sessions.Find(x => x.Rid != s.Rid && x.Room == 1 && x.Bet == bet && x.Account != null && (s.Partner == 0 ? x.Partner == 0 : x.Rid == s.Partner && x.Partner == s.Rid));
			}
			if (o == null) {
				s.Send(4, new byte[] { 0 });
				return;
			}
			// a rematch keeps the first game's p1; otherwise the one who waited is p1
			Game last = store.Games.FindLast(g => (g.P1 == s.Rid && g.P2 == o.Rid) || (g.P1 == o.Rid && g.P2 == s.Rid));
			if (maxRp < 0 && last != null && last.P1 == s.Rid)
				Start(s, o, bet);
			else
				Start(o, s, bet);
		}

		void Start(Session a, Session b, int bet)
		{
			Game g = new Game();
			g.Id = ++store.NextGame;
			g.P1 = a.Rid;
			g.P2 = b.Rid;
			g.Bet = bet;
			store.Games.Add(g);
			a.Partner = b.Partner = 0;
			Remember(a.Account, b.Rid);
			Remember(b.Account, a.Rid);
			Account x = a.Account, y = b.Account;
			byte[] match = Body((byte)2, x.Rid, x.Name, x.Rp, x.Win, y.Rid, y.Name, y.Rp, y.Win);
			byte[] report = Body(0, asp.MatchReport(g, x, y));
			foreach (Session s in new Session[] { a, b }) {
				s.Room = GameRoom + g.Id;
				s.Bet = -1;
				s.Send(2, Body(s.Room, (byte)0));
				s.Send(4, match);
				s.Send(3, report);
			}
			store.Save();
			Log(a, "game " + g.Id + ": " + x.Rid + " and " + y.Rid + ", bet " + bet);
		}

		// The last three opponents, newest first (login scene 20).
		static void Remember(Account a, int rid)
		{
			a.Matched[2] = a.Matched[1];
			a.Matched[1] = a.Matched[0];
			a.Matched[0] = rid;
		}

		static byte[] Body(params object[] items)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			foreach (object o in items) {
				if (o is int) w.Write((int)o);
				else if (o is byte) w.Write((byte)o);
				else if (o is byte[]) w.Write((byte[])o);
				else {
					byte[] t = Encoding.UTF8.GetBytes((string)o);
					w.Write(t.Length);
					w.Write(t);
				}
			}
			return m.ToArray();
		}

		static void Log(Session s, string text)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " [" + s.Rid + "] " + text);
		}
	}
}
