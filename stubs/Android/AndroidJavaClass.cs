// Stands in for Unity's AndroidJavaClass (a Java class reached over JNI): only the static field
// com.unity3d.player.UnityPlayer.currentActivity exists, the stand-in activity.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		private string className;

		public AndroidJavaClass(string className) : base(null)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
			{
				throw new System.Exception("No static field " + fieldName + " in " + className);
			}
			return (T)(object)new AndroidJavaObject(UnityPlayerActivity.current);
		}
	}
}
