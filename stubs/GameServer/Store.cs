// Stand-in for the game's server: its whole state (accounts, mail boxes, games), kept in memory
// and saved as JSON to <data folder>/state.json after every change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public class Store
	{
		public int NextRid = 1000, NextGame;
		public long NextMail;
		public List<Account> Accounts = new List<Account>();
		public List<Game> Games = new List<Game>();

		static JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true };
		string file;

		public static Store Load(string dir)
		{
			Directory.CreateDirectory(dir);
			string f = Path.Combine(dir, "state.json");
			Store s = File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), opts) : new Store();
			s.file = f;
			return s;
		}

		public void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(this, opts));
		}

		public Account ByDevice(string device)
		{
			return device == "" ? null : Accounts.Find(a => a.Device == device);
		}

		public Account ByRid(int rid)
		{
			return Accounts.Find(a => a.Rid == rid);
		}

		public Account Create(string device)
		{
			Account a = new Account();
			a.Rid = ++NextRid;
			a.Device = device;
			a.Reset();
			Accounts.Add(a);
			return a;
		}

		// Accounts by RP (or by gold when money), best first; ties by wins, then by age.
		public List<Account> Ranked(bool money)
		{
			List<Account> l = new List<Account>(Accounts);
			l.Sort((x, y) => {
				int c = money ? y.Gold.CompareTo(x.Gold) : y.Rp.CompareTo(x.Rp);
				if (c == 0) c = y.Win.CompareTo(x.Win);
				return c != 0 ? c : x.Rid.CompareTo(y.Rid);
			});
			return l;
		}
	}
}
