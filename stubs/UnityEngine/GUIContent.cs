// Stands in for Unity's UnityEngine.GUIContent.
namespace UnityEngine
{
	public class GUIContent
	{
		public static GUIContent none = new GUIContent();
	}
}
