// Stands in for Unity's UnityEngine.KeyCode (only the keys the game reads).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
