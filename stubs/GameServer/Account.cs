// Stand-in for the game's server: one player account, keyed by device id, with a stable RID.
using System.Collections.Generic;

namespace GameServer
{
	public class Account
	{
		public int Rid;
		public string Device = "";
		public string Name = "";
		public string Country = "";
		public int Rp, Lc, Gold, Win, Lose, Star, Cash, Stage, Invites;
		public int SkillSpend, MaxEquip, Review;
		// The ten data strings, stored as the client uploads them (HITACK_Update2 Type 3..11, 13).
		public string[] Data;
		public string FbId = "", GoogleId = "", ImageUrl = "";
		public int[] Matched = new int[3];
		public List<Mail> Mails = new List<Mail>();

		// A new account, or a reset one, starts from the client's own defaults.
		public void Reset()
		{
			Name = ""; Rp = 1500; Lc = 0; Gold = 0; Win = 0; Lose = 0; Star = 5; Stage = 1; Invites = 0;
			SkillSpend = 0; MaxEquip = 2; Review = 0;
			Data = new string[] {
				Csv(40, -1, 0, 0, 3, 7, 8, 11, 13, 21, 23, 31, 33),
				Csv(40, 0, 1, 0, 11, 21, 31),
				Csv(40, -1, 0, 0),
				Csv(5, 0, 0), Csv(10, 0, 0), Csv(50, 0, 0),
				Csv(65, -1, 0, 0),
				Csv(30, 0, 0),
				Csv(13, -1, 0, 0, 1),
				Csv(10, 0, 0)
			};
		}

		// n values of fill, except val at the given indexes.
		static string Csv(int n, int fill, int val, params int[] at)
		{
			string[] v = new string[n];
			for (int i = 0; i < n; i++) v[i] = fill.ToString();
			foreach (int i in at) v[i] = val.ToString();
			return string.Join(",", v);
		}

		// The 9 trophy states: the first 9 values of the net-quest string.
		public string Trophies()
		{
			string[] v = Data[9].Split(',');
			return string.Join(",", v, 0, 9);
		}
	}
}
