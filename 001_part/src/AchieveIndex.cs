/// <summary>Achievement rows (defText.nQuest order).</summary>
public enum AchieveIndex
{
	CHARACTER_CHANGE_COUNT = 6,	// use 5/6/7 different skills in a game
}
