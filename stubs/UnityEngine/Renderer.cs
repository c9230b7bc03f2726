// Stands in for Unity's UnityEngine.Renderer: holds a material; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material = new Material();
	}
}
