// Stands in for Unity's UnityEngine.iPhoneKeyboardType.
namespace UnityEngine
{
	public enum iPhoneKeyboardType
	{
		EmailAddress = 7
	}
}
