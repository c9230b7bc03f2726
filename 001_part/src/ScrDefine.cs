/// <summary>Screen definitions.</summary>
public class ScrDefine
{
	/// <summary>MainApp game states of the lobby.</summary>
	public enum LobbyState
	{
		STATE_1_MAIN = 2,	// main menu
	}
}
