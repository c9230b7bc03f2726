// Stands in for Unity's UnityEngine.Screen: a fixed 1024x600 screen.
namespace UnityEngine
{
	public class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 600; } }
	}
}
