// Stands in for Unity's UnityEngine.RuntimePlatform.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android = 11
	}
}
