// Stand-in for the game's server: answers the *.asp requests the client sends over its
// connection, from the stored accounts. Replies are in the client's TextFile format: a line
// "#N a0 a1 ..." opens scene N with its numeric arguments, the lines up to the next '#' line
// are its body (a body line that begins with '#' gets one '#' more). Scene 1 argument 0 is the reply kind (1 LogIn, 2 Report, 3 UpdateInfo,
// 6 RankInfo, 9 HitackDataUpdateInfo, 10 GooglePurchase, 11 MAIL, 117 Error).
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
	public class Asp
	{
		Store store;

		public Asp(Store store)
		{
			this.store = store;
		}

		public string Handle(Session s, string url)
		{
			int q = url.IndexOf('?');
			string page = q < 0 ? url : url.Substring(0, q);
			Dictionary<string, string> p = new Dictionary<string, string>();
			string query = q < 0 ? "" : url.Substring(q + 1);
			foreach (string kv in query.Split('&')) {
				int e = kv.IndexOf('=');
				if (e < 0) continue;
				string k = kv.Substring(0, e);
				if (k == "FFID") {	// raw JSON: the rest of the query
					p[k] = query.Substring(query.IndexOf("FFID=") + 5);
					break;
				}
				p[k] = kv.Substring(e + 1);
			}
			StringBuilder r = new StringBuilder();
			if (page == "ACC_HITACK_Login6.asp") {
				Login(s, p, r);
				return r.ToString();
			}
			Account a = s.Account ?? store.ByDevice(Get(p, "UDID")) ?? store.ByRid(Int(p, "UDID2"));
			if (a == null)
				return Error("Not logged in");
			switch (page) {
				case "INFO_Update.asp": Info(a, p, r); break;
				case "HITACK_Update2.asp":
				case "HITACK_Update3.asp":
				case "HITACK_Update4.asp":
				case "HITACK_Update6.asp":
				case "HITACK_Update7.asp":
				case "HITACK_OtherUpdate.asp": Hitack(s, a, page, p, r); break;
				case "MAIL_LIST.asp": MailList(a, p, r); break;
				case "GAME_Report.asp": Report(a, p, r); break;
				case "HITACK_Rank_Result3.asp": RankList(a, false, p, r); break;
				case "HITACK_MONEY_Rank_Result.asp": RankList(a, true, p, r); break;
				case "Rank_Result.asp": FriendRank(a, p, r); break;
				case "Google_Purchase_MimeRen2.asp": Scene(r, 1, 10, 0); break;	// no receipt is verified here
				default: return Error("Unknown page " + page);
			}
			return r.ToString();
		}

		// LogIn: S1{1, 0, update required 0}, S2{account; name}, S3{data} when DATA or RE is
		// given, S20{recent opponents}. DATA=2/3 with FID2 moves this device to the account
		// linked to that Facebook/Google id; RE=1 resets the account.
		void Login(Session s, Dictionary<string, string> p, StringBuilder r)
		{
			string dev = Get(p, "UDID"), fid = Get(p, "FID2"), data = Get(p, "DATA");
			Account a = store.ByDevice(dev) ?? store.Create(dev);
			if ((data == "2" || data == "3") && fid != "") {
				Account l = store.Accounts.Find(x => fid == (data == "2" ? x.FbId : x.GoogleId));
				if (l != null && l != a) {
					a.Device = "";
					l.Device = dev;
					a = l;
				}
			}
			if (Get(p, "RE") == "1") {
				a.Reset();
			}
			if (p.ContainsKey("LOC")) a.Country = p["LOC"];
			s.Account = a;
			Scene(r, 1, 1, 0, 0);
			Scene(r, 2, a.Rid, a.Rp, a.Lc, a.Gold, a.Win, a.Lose, a.Star, a.Cash, a.Stage, a.Invites, 0);
			Line(r, a.Name);
			if (data != "" || p.ContainsKey("RE")) {
				Scene(r, 3, a.SkillSpend, a.MaxEquip, a.Review);
				foreach (string d in a.Data) Line(r, d);
			}
			Scene(r, 20, a.Matched[0], a.Matched[1], a.Matched[2]);
		}

		// UpdateInfo: S1{3, Type, job to queue, cash, clovers, 0}, S2{A, B; line}.
		void Info(Account a, Dictionary<string, string> p, StringBuilder r)
		{
			int type = Int(p, "Type"), n = Int(p, "Param"), job = 0;
			long x = 0, y = 0;
			string line = "";
			switch (type) {
				case 1: a.Name = line = Unb64(Get(p, "Param")); break;
				case 2:
				case 3:		// a clover used: A is what is left, -1 when there was none
					job = Int(p, "JK");
					if (a.Star >= n) {
						a.Star -= n;
						x = a.Star;
					} else x = -1;
					break;
				case 4: a.Cash += n; x = a.Cash; break;
				case 5: y = a.Stage; a.Stage = n; x = n; break;
				case 7: a.Gold += n; x = a.Gold; break;
				case 8: x = n; break;
			}
			Scene(r, 1, 3, type, job, a.Cash, a.Star, 0);
			Scene(r, 2, x, y);
			Line(r, line);
		}

		// HitackDataUpdateInfo: S1{9, Type}, S2{result; line}.
		void Hitack(Session s, Account a, string page, Dictionary<string, string> p, StringBuilder r)
		{
			int type = Int(p, "Type");
			string fid = Get(p, "FID"), param = Get(p, "Param"), line = "";
			long res = 0;
			if (page == "HITACK_Update7.asp") {
				a.Invites = 0;
				res = 1;
			} else if (page == "HITACK_OtherUpdate.asp") {	// UDID: the code of the player who invited
				Account f = store.ByDevice(Get(p, "UDID")) ?? store.ByRid(Int(p, "UDID"));
				if (f != null && f != a) {
					f.Invites += Int(p, "Param");
					res = 1;
				} else res = 2;
			} else switch (type) {
				case 1: a.SkillSpend = Int(p, "Param"); break;
				case 2: a.MaxEquip = Int(p, "Param"); break;
				case 14: a.Review = Int(p, "Param"); break;
				case 12: res = Link(a, fid, true); break;
				case 15: res = Link(a, fid, false); break;
				case 16:
				case 17:	// the Google room partner: 1 and its RID when it has an account; s then waits for it only
					Account g = fid == "" ? null : store.Accounts.Find(o => o != a && o.GoogleId == fid);
					s.Partner = g == null ? 0 : g.Rid;
					if (g != null) {
						res = 1;
						line = g.Rid.ToString();
					} else res = 2;
					break;
				case 18: a.ImageUrl = fid; break;
				case 19: res = (int)DateTime.Now.DayOfWeek + 1; break;	// weekday 1 (Sunday) .. 7
				case 24: res = a.Mails.Count > 0 ? 1 : 0; break;
				default:
					if (type >= 3 && type <= 11) a.Data[type - 3] = param;
					else if (type == 13) a.Data[9] = param;
					break;
			}
			Scene(r, 1, 9, type);
			Scene(r, 2, res);
			Line(r, line);
		}

		// 1 linked now, 2 already linked to this account, 3 linked to another account.
		long Link(Account a, string id, bool fb)
		{
			if (store.Accounts.Find(o => o != a && id == (fb ? o.FbId : o.GoogleId)) != null)
				return 3;
			if (id == (fb ? a.FbId : a.GoogleId))
				return 2;
			if (fb) a.FbId = id;
			else a.GoogleId = id;
			return 1;
		}

		// MAIL: S1{11, page 1, count}, S1000+i{id, type, count, read 0, expire 0; sender; text}.
		// Type=2 takes the accepted mail out of the box first.
		void MailList(Account a, Dictionary<string, string> p, StringBuilder r)
		{
			if (Int(p, "Type") == 2) {
				long id;
				long.TryParse(Get(p, "Param"), out id);
				a.Mails.RemoveAll(m => m.Id == id);
			}
			Scene(r, 1, 11, 1, a.Mails.Count);
			for (int i = 0; i < a.Mails.Count; i++) {
				Mail m = a.Mails[i];
				Scene(r, 1000 + i, m.Id, m.Type, m.Count, 0, 0);
				Line(r, m.Sender);
				Line(r, m.Text);
			}
		}

		// Report kind 2: S1{2, 2, rank after, 1 if the requester won}, S2{}. A game's result is
		// applied by its first report only; R=-1 is a game against the AI.
		void Report(Account a, Dictionary<string, string> p, StringBuilder r)
		{
			int n = Int(p, "N"), gid = Int(p, "R"), res = Int(p, "P1");
			if (n != 2) {
				Scene(r, 1, 2, n);
				return;
			}
			bool won;
			if (gid == -1) {
				won = res > 0;
				int d = Elo(a.Rp, a.Rp);
				if (won) {
					a.Win++;
					a.Rp += d;
				} else {
					a.Lose++;
					a.Rp = Math.Max(0, a.Rp - d);
				}
			} else {
				Game g = store.Games.Find(x => x.Id == gid);
				if (g != null && (a.Rid == g.P1 || a.Rid == g.P2))
					Result(g, res > 0 ? g.P1 : g.P2);
				won = g != null && g.Winner == a.Rid;
			}
			Scene(r, 1, 2, 2, store.Ranked(false).IndexOf(a) + 1, won ? 1 : 0);
			Scene(r, 2);
		}

		// Applies a game's result, once: RP moves by the Elo step, a win and a loss are counted.
		public void Result(Game g, int winner)
		{
			if (g.Winner != 0)
				return;
			g.Winner = winner;
			Account w = store.ByRid(winner), l = store.ByRid(winner == g.P1 ? g.P2 : g.P1);
			int d = Elo(w.Rp, l.Rp);
			w.Win++;
			w.Rp += d;
			l.Lose++;
			l.Rp = Math.Max(0, l.Rp - d);
		}

		static int Elo(int win, int lose)
		{
			return Math.Max(1, (int)Math.Round(32 / (1 + Math.Pow(10, (win - lose) / 400.0))));
		}

		// Report kind 1, pushed to both players of a new game: S1{2, 1, game id}, S48{bet},
		// one scene per player {RID, win, 0, loss, gold, RP}.
		public string MatchReport(Game g, Account p1, Account p2)
		{
			StringBuilder r = new StringBuilder();
			Scene(r, 1, 2, 1, g.Id);
			Scene(r, 48, g.Bet);
			Scene(r, 100, p1.Rid, p1.Win, 0, p1.Lose, p1.Gold, p1.Rp);
			Scene(r, 101, p2.Rid, p2.Win, 0, p2.Lose, p2.Gold, p2.Rp);
			return r.ToString();
		}

		// RankInfo: S11{my rank}, then rows S..L-1 of the list, each {rank, win, loss, 0, RP or
		// gold, 0; country; name; 9 trophies; image URL}.
		void RankList(Account a, bool money, Dictionary<string, string> p, StringBuilder r)
		{
			List<Account> l = store.Ranked(money);
			Scene(r, 1, 6);
			Scene(r, 11, l.IndexOf(a) + 1);
			for (int i = Math.Max(0, Int(p, "S")); i < Math.Min(l.Count, Int(p, "L")); i++) {
				Account x = l[i];
				Scene(r, 100 + i, i + 1, x.Win, x.Lose, 0, money ? x.Gold : x.Rp, 0);
				Line(r, x.Country);
				Line(r, x.Name);
				Line(r, x.Trophies());
				Line(r, x.ImageUrl);
			}
		}

		// The Facebook friends' list: S11{count}, rows {rank, 0, count, 0, win, stage; country;
		// name; FID} for this account and the accounts whose FID is in FFID.
		void FriendRank(Account a, Dictionary<string, string> p, StringBuilder r)
		{
			string ff = Get(p, "FFID");
			List<Account> l = store.Ranked(false).FindAll(x => x == a || (x.FbId != "" && ff.Contains(x.FbId)));
			Scene(r, 1, 6);
			Scene(r, 11, l.Count);
			for (int i = 0; i < l.Count; i++) {
				Scene(r, 100 + i, i + 1, 0, l.Count, 0, l[i].Win, l[i].Stage);
				Line(r, l[i].Country);
				Line(r, l[i].Name);
				Line(r, l[i].FbId);
			}
		}

		static string Error(string text)
		{
			return "#1 117\nServer\n#10\n" + text + "\n";
		}

		static void Scene(StringBuilder r, int n, params long[] args)
		{
			r.Append('#').Append(n);
			foreach (long v in args) r.Append(' ').Append(v);
			r.Append('\n');
		}

		static void Line(StringBuilder r, string s)
		{
			r.Append(s.StartsWith("#") ? "#" : "").Append(s).Append('\n');
		}

		static string Get(Dictionary<string, string> p, string k)
		{
			string v;
			return p.TryGetValue(k, out v) ? v : "";
		}

		static int Int(Dictionary<string, string> p, string k)
		{
			int v;
			int.TryParse(Get(p, k), out v);
			return v;
		}

		// The name arrives base64url-encoded (UTF-8, padding optional).
		static string Unb64(string s)
		{
			s = s.Replace('-', '+').Replace('_', '/').TrimEnd('=');
			try {
				return Encoding.UTF8.GetString(Convert.FromBase64String(s.PadRight((s.Length + 3) / 4 * 4, '=')));
			} catch (FormatException) {
				return s;
			}
		}
	}
}
