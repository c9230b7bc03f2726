// Stands in for Unity's UnityEngine.AnimationEvent: a method call at a time of a clip.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public string stringParameter;
		public int intParameter;
		public float time;
		public string functionName;
	}
}
