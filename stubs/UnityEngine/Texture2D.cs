// Stands in for Unity's UnityEngine.Texture2D: a blank picture.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
