// Stands in for Unity's UnityEngine.Camera: the one orthographic main camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static Camera mainCam = new Camera();

		public float orthographicSize = 5;
		public float aspect = (float)Screen.width / Screen.height;

		public static Camera main { get { return mainCam; } }
		public static Camera mainCamera { get { return mainCam; } }
	}
}
