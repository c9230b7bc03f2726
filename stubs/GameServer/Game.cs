// Stand-in for the game's server: the record of one matched game; its result is applied once.
namespace GameServer
{
	public class Game
	{
		public int Id, P1, P2, Bet, Winner;
	}
}
