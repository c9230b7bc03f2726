// Stand-in for the game's server: one mail in an account's mail box (reward type 0-8 and count).
namespace GameServer
{
	public class Mail
	{
		public long Id;
		public int Type, Count;
		public string Sender = "", Text = "";
	}
}
