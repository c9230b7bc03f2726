// Stands in for Unity's UnityEngine.WrapMode.
namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}
}
