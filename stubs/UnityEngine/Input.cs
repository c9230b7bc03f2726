// Stands in for Unity's UnityEngine.Input: one mouse button and the back key, fed by UnityHost.Engine.
namespace UnityEngine
{
	public class Input
	{
		internal static bool held;
		internal static bool down;
		internal static bool up;
		internal static bool escape;

		// Screen pixels, y from the bottom.
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetKey(KeyCode key)
		{
			return key == KeyCode.Escape && escape;
		}

		// Called at the end of every frame: presses, releases and keys last one frame.
		internal static void EndFrame()
		{
			down = false;
			up = false;
			escape = false;
		}
	}
}
