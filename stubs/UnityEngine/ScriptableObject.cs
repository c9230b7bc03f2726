// Stands in for Unity's UnityEngine.ScriptableObject: a data asset.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
