// Stands in for Unity's UnityEngine.Texture: a picture (no pixels are kept).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
