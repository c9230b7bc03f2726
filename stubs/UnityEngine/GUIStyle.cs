// Stands in for Unity's UnityEngine.GUIStyle: nothing is drawn, so content takes no room.
namespace UnityEngine
{
	public class GUIStyle
	{
		public Vector2 CalcSize(GUIContent content)
		{
			return Vector2.zero;
		}
	}
}
