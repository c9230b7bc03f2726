// Stands in for Unity's UnityEngine.Random: one shared generator that a seed restarts.
namespace UnityEngine
{
	public class Random
	{
		static System.Random gen = new System.Random();

		public static int seed
		{
			set { gen = new System.Random(value); }
		}

		// max is excluded; an empty range gives min.
		public static int Range(int min, int max)
		{
			if(max <= min) return min;
			return gen.Next(min, max);
		}
	}
}
