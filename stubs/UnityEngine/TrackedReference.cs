// Stands in for Unity's UnityEngine.TrackedReference: base of engine-tracked handles.
namespace UnityEngine
{
	public class TrackedReference
	{
	}
}
