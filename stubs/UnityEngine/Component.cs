// Stands in for Unity's UnityEngine.Component: something attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
	}
}
