// Stands in for Unity's UnityEngine.GUISkin.
namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
		public GUIStyle horizontalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle();
	}
}
