// Stands in for Unity's AndroidJavaObject (a Java object reached over JNI): the only object the game
// reaches is the app's activity, so each Call goes by method name to UnityPlayerActivity.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected UnityPlayerActivity activity;

		internal AndroidJavaObject(UnityPlayerActivity activity)
		{
			this.activity = activity;
		}

		public void Call(string methodName, params object[] args)
		{
			activity.Call(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return (T)activity.Call(methodName, args);
		}
	}
}
