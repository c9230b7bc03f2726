// Stands in for Unity's UnityEngine.SystemLanguage (the languages the game offers, and the rest).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10,
		Japanese = 22,
		Korean = 23,
		Unknown = 42
	}
}
