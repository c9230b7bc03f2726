/// <summary>MainApp game states the main menu and in-game menus go to (MainApp.StateLoop.cs dispatch).</summary>
public enum STATE
{
	Friend = 3,				// options
	Parser = 4,				// shop
	MultiProcessing = 9,	// network game result
	SkillLearn = 51,		// multiplayer deck and lobby
	PieceShopShow = 52,		// quests and trophies
	CharacterChange = 53,	// skill tree
	StageShow = 55,			// world map
	GameInTwoReady = 55,	// back to the world map from a single game
	Shop = 60,				// mail
}
