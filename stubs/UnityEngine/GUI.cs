// Stands in for Unity's UnityEngine.GUI (immediate-mode GUI): draws nothing; scroll bars keep
// their value.
namespace UnityEngine
{
	public class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue)
		{
			return value;
		}

		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue)
		{
			return value;
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}
	}
}
