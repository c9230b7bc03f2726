// Stands in for Unity's UnityEngine.WrapMode.
namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2
	}
}
