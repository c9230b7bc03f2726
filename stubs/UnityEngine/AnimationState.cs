// Stands in for Unity's UnityEngine.AnimationState: one clip's length, speed and play time.
namespace UnityEngine
{
	public class AnimationState : TrackedReference
	{
		public string name;
		public float length;
		public float speed = 1;
		public float time;

		public AnimationState(string name, float length, float speed)
		{
			this.name = name;
			this.length = length;
			this.speed = speed;
		}

		public float normalizedSpeed { get { return speed / length; } }
	}
}
