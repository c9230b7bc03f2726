// Stands in for Unity's UnityEngine.Material: keeps the texture it is given.
namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;
	}
}
